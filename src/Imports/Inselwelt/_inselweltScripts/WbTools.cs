using UnityEngine;

public class WbTools : WbTimeObject, WbPersistanceable, WbStateable {
	
	// Use this for initialization
	public override void wbStart () {
		
		base.wbStart();
		
		// Placing the tool marks its base content as bought.
		WbContentData contentData = WbContentProvider.getContentData(getFullPrefabPath());
		
		if (contentData != null) {
			
			contentData.contentBought();
			
		}
		
	}
	
	
	#region WbPersistanzeable Member

	#region WbStateable Member
	
	public virtual void setState(WbObjectState stateObject) {
		
		// wenn Premium Tool schon gekauft wurde, dann Content Data setzen
		try {
			// The "_Premium" content is marked bought only when the saved flag is true. getState
			// leaves the flag out when there is no premium content data.
			if (stateObject.getBoolAttribute("PREMIUM_TOOL_BUYED") == true) {
				
				WbContentData contentData = WbContentProvider.getContentData(getFullPrefabPath() + "_Premium");
				
				if (contentData != null) {
					
					contentData.contentBought();
				
				}
				
			}
		} catch (System.Collections.Generic.KeyNotFoundException) {
			
			WbMessageConsole.printMessage("WbTools: Fehler beim setzen des Status", WbMessageType.Error);
			
		}
		
	}

	public virtual WbObjectState getState() {
		
		WbObjectState rtc = new WbObjectState(getFullPrefabPath());
		
		// Persistierende Daten
		
		// es soll persisitert werden, ob das premium Tool gekauft wurde, also die ContentData vorhanden ist oder nicht
		WbContentData contentData = WbContentProvider.getContentData(getFullPrefabPath() + "_Premium");
				
		if (contentData != null) {
				
			rtc.addBoolAttribute("PREMIUM_TOOL_BUYED", contentData.getAvailability() == WbContentAvailability.Bought ? true : false);
				
		}
	
		return rtc;
	}
	#endregion
	#endregion
}
