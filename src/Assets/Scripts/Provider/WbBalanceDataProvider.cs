/*
 * Loads difficulty-dependent float values from an XML asset into a static dictionary keyed by id.
 * It answers lookups for the currently selected difficulty. The fields between two "data" closing
 * tags form one entry. After each commit they reset to 1, so an entry that lacks one of the
 * difficulty values gets 1 for it. Start must have run before getBalanceValue can find any id,
 * while the difficulty can be set at any time.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class WbBalanceDataProvider : WbBaseBehaviour
{
	/// <summary>
	/// Static and shared by all lookups. It stays Easy until setServerity is called.
	/// </summary>
	private static WbServerity currentServerity = WbServerity.Easy;
	
	private static Dictionary<String, WbBalancingData> balanceDic = new Dictionary<String, WbBalancingData>();
	
	/// <summary>
	/// Holds one id's value for each of the three difficulties.
	/// </summary>
	private class WbBalancingData
	{
		public readonly float easyValue = 1;
		public readonly float mediumValue = 1;
		public readonly float hardValue = 1;

		public WbBalancingData (float easyValue, float mediumValue, float hardValue)
		{
			this.easyValue = easyValue;
			this.mediumValue = mediumValue;
			this.hardValue = hardValue;
		}
	}
	
	public TextAsset balanceData;

	public void Start ()
	{
		DontDestroyOnLoad (this);
		this.initBalanceDataProvider ();
		
		WbStartupSequence.getInstance().nextScreen();
		WbStartLoader.getInstance().registerBalancingProvider(this);
	}
	
	private void initBalanceDataProvider ()
	{
		WbMessageConsole.printMessage ("Initalisiere BalanceDataProvider", WbMessageType.Info);
		WbSimpleXmlParser xmlParser = new WbSimpleXmlParser (this.balanceData.text, true);
		String id = "";
		float easyValue = 1, mediumValue = 1, hardValue = 1;
		foreach (WbXmlElement xmlElement in xmlParser.getXmlElements()) {
			if (xmlElement.type == WbXmlElementType.Data && xmlElement.elementName == "id")
				id = xmlElement.data;
			if (xmlElement.type == WbXmlElementType.Data && xmlElement.elementName == "easy_value")
				easyValue = Convert.ToSingle (xmlElement.data);
			if (xmlElement.type == WbXmlElementType.Data && xmlElement.elementName == "medium_value")
				mediumValue = Convert.ToSingle (xmlElement.data);
			if (xmlElement.type == WbXmlElementType.Data && xmlElement.elementName == "hard_value")
				hardValue = Convert.ToSingle (xmlElement.data);		
			if (xmlElement.type == WbXmlElementType.ClosingTag && xmlElement.elementName == "data") {				
				// Add throws ArgumentException on a repeated id. An entry with no "id" tag is
				// stored under the empty string.
				WbBalanceDataProvider.balanceDic.Add (id, new WbBalancingData (easyValue, mediumValue, hardValue));
				id = "";
				easyValue = 1;
				mediumValue = 1;
				hardValue = 1;
			}					
		}
	}
	
	/// <summary>
	/// For example, with Medium selected and an entry of (0.5, 1, 2), the result is 1. An unknown
	/// id is logged as an error and also yields 1, the same value used for missing fields.
	/// </summary>
	public static float getBalanceValue (String valueId)
	{
		try {
			switch (WbBalanceDataProvider.currentServerity) {
				case WbServerity.Easy:
					return WbBalanceDataProvider.balanceDic [valueId].easyValue;
				case WbServerity.Medium:
					return WbBalanceDataProvider.balanceDic [valueId].mediumValue;
				case WbServerity.Hard:
					return WbBalanceDataProvider.balanceDic [valueId].hardValue;
				default :
					return 1;
			}
		} catch (System.Collections.Generic.KeyNotFoundException) {
			WbMessageConsole.printMessage ("Der Balancingwert zu der ID " + valueId + " konnte nicht gefunden werden!", WbMessageType.Error);
			return 1;
		}
	}
	
	public static void setServerity (WbServerity serverity)
	{
		WbMessageConsole.printMessage ("Setze Schwierigkeitsgrad auf " + serverity + ".", WbMessageType.Info);
		WbBalanceDataProvider.currentServerity = serverity;
	}
	
	public static WbServerity getServerity ()
	{
		return WbBalanceDataProvider.currentServerity;
	}
}
