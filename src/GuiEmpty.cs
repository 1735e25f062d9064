using UnityEngine;

public class GuiEmpty : GUIItemsManager {
	
	// Use this for initialization
	public GuiEmpty () {
	
	}

	// Use this for initialization
	void Start () {
		Init();		
	}
		
	// Item has been selected in the GUI Manager 
	public override void OnSelectedEvent(GUIItem item)
	{
		// Selections count only once this screen has settled and has a screen manager.
		if ( meState == eGUI_ITEMS_MANAGER_STATE.Settled && _screenManager != null) {
			if(item.name == string.Empty)
			{	
					
			}			
			
		}
	}
};
