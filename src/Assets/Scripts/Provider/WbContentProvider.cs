/*
 * Builds a static catalog of WbContentData from an XML asset at Start and handles buying, bulk
 * availability changes and observer notification. Parsing is sequential. A group opening tag such
 * as "books" or "pens" sets the type for every following object until the next group tag. Each
 * "object" closing tag commits the fields gathered since the last commit. Buying updates money,
 * activates the 3D object if needed, and marks the entry bought before observers are told.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class WbContentProvider : WbBaseBehaviour {
	public TextAsset contentData;
	
	/// <summary>
	/// Keyed by object name. Static, so any class can query it once Start has run.
	/// </summary>
	private static Dictionary<String, WbContentData> contentDic = new Dictionary<String, WbContentData>();
	
	private static List<WbContentObserver> observer = new List<WbContentObserver>();
	
	public void Start () {
		DontDestroyOnLoad (this);
		this.initContentProvider ();
		WbStartupSequence.getInstance().nextScreen();
		WbStartLoader.getInstance().registerContentProvider(this);
	}
	
	private void initContentProvider ()
	{
		WbMessageConsole.printMessage ("Initalisiere ContentProvider", WbMessageType.Info);
		WbSimpleXmlParser xmlParser = new WbSimpleXmlParser (this.contentData.text, true);
		int price = 0;
		String name = "", dependence = "", replace = "";
		// Not reset per object, so the last group tag applies. Objects before any group tag count
		// as HouseObject.
		WbContentType type = WbContentType.HouseObject;
		bool load3DModell = false;
		foreach(WbXmlElement xmlElement in xmlParser.getXmlElements()) {
			if(xmlElement.type == WbXmlElementType.Data && xmlElement.elementName == "name") {
				name = xmlElement.data;
			}
			if(xmlElement.type == WbXmlElementType.Data && xmlElement.elementName == "load3DModell") {
				load3DModell = Convert.ToBoolean (xmlElement.data);
			}
			if(xmlElement.type == WbXmlElementType.Data && xmlElement.elementName == "price") {
				price = Convert.ToInt32 (xmlElement.data);
			}
			if(xmlElement.type == WbXmlElementType.Data && xmlElement.elementName == "dependence") {
				dependence = xmlElement.data;
			}
			if(xmlElement.type == WbXmlElementType.Data && xmlElement.elementName == "replace") {
				replace = xmlElement.data;
			}
			if(xmlElement.type == WbXmlElementType.OpeningTag) {
				if(xmlElement.elementName == "instruments") {
					type = WbContentType.Instrument;
				} else if (xmlElement.elementName == "books") {
					type = WbContentType.Book;
				} else if (xmlElement.elementName == "feed") {
					type = WbContentType.Feed;
				} else if (xmlElement.elementName == "keeper") {
					type = WbContentType.Keeper;
				} else if (xmlElement.elementName == "pens") {
					type = WbContentType.Pen;
				} else if (xmlElement.elementName == "toys") {
					type = WbContentType.Toy;
				} else if (xmlElement.elementName == "garden_objects") {
					type = WbContentType.GardenObject;
				} else if (xmlElement.elementName == "house_objects") {
					type = WbContentType.HouseObject;
				} else if (xmlElement.elementName == "scl") {
					type = WbContentType.Scl;
				} else if (xmlElement.elementName == "bcl") {
					type = WbContentType.Bcl;
				}
			}
			if(xmlElement.type == WbXmlElementType.ClosingTag && xmlElement.elementName == "object") {
				try {					
					// A repeated name is logged and the first entry is kept.
					WbContentProvider.contentDic.Add(name,new WbContentData (name,load3DModell,price,dependence,replace,type));
				} catch(System.ArgumentException) {
					WbMessageConsole.printMessage("Objekt "+name+" befindet sich schon in der Contentliste.", WbMessageType.Error);
				}
				// Type is left unchanged so that the next object stays in the same group.
				price = 0;
				name = "";
				dependence = "";
				replace = "";
				load3DModell = false;
			}
		}
	}
	
	public static void buyContent (String contentName)
	{
		buyContent(contentName,true);
	}
	
	/// <summary>
	/// Unknown names return silently after getContentData logs them. Money is reduced by the price
	/// without comparing it to the current balance. With reduceMoney false the content is granted
	/// for free.
	/// </summary>
	public static void buyContent (String contentName, bool reduceMoney)
	{
		WbContentData content = getContentData (contentName); 
		if (content == null)
			return;
		WbMessageConsole.printMessage ("Kaufe Contentobjekt " + contentName, WbMessageType.Info);
		if(reduceMoney) {			
			WbVet.getInstance().setMoney(WbVet.getInstance().getMoney()-content.price);
		}

		if(content.load3DModell) {
			WbGameObjectManager.activateGameObject(contentName);
		}
				
		content.contentBought ();
		
		// Observers run after contentBought, so they already see the Bought state.
		foreach(WbContentObserver oberserver in WbContentProvider.observer ) {
			oberserver.contentChange(contentName);
		}
	}
	
	/// <summary>
	/// Returns null, with an info log, instead of throwing for unknown names.
	/// </summary>
	public static WbContentData getContentData (String contentName)
	{
		WbContentData cData;
		try {
			cData = WbContentProvider.contentDic [contentName];
		} catch (System.Collections.Generic.KeyNotFoundException) {
			WbMessageConsole.printMessage ("Das Contentobjekt " + contentName + " konnte nicht gefunden werden!", WbMessageType.Info);
			cData = null;
		}	
		return cData;
	}
	
	/// <summary>
	/// Linear scan over the catalog. The result is a new list, possibly empty.
	/// </summary>
	public static List<WbContentData> getContentData (WbContentType contentType)
	{
		List<WbContentData> tmpList = new List<WbContentData> ();		
		foreach (KeyValuePair<String,WbContentData> pair in WbContentProvider.contentDic) {
			if (pair.Value.type == contentType) {
				tmpList.Add (pair.Value);
			}
		}	
		return tmpList;
	}
	
	public static void makeContentObjectAvailable(String contentObject) {
		// Uses the indexer directly, so an unknown name throws KeyNotFoundException, unlike
		// getContentData.
		WbContentProvider.contentDic[contentObject].contentAvailbale();
	}
	
	/// <summary>
	/// Blocked is returned by getAvailability before any money or dependency check.
	/// </summary>
	public static void blockAllContent ()
	{
		foreach (KeyValuePair<String,WbContentData> pair in WbContentProvider.contentDic) {
			pair.Value.blockContent ();
		}
	}
	
	/// <summary>
	/// Resets every entry, including bought ones, to Available.
	/// </summary>
	public static void availableAllContent ()
	{
		foreach (KeyValuePair<String,WbContentData> pair in WbContentProvider.contentDic) {
			pair.Value.contentAvailbale ();
		}
	}
	
	public static void registerContentObserver (WbContentObserver observer)
	{
		// Registering the same observer twice has no effect, so each observer is notified once per
		// purchase.
		if (!WbContentProvider.observer.Contains (observer))
			WbContentProvider.observer.Add (observer);
	}

	public static void removeContentObserver (WbContentObserver observer)
	{
		WbContentProvider.observer.Remove (observer);
	}
}
