using UnityEngine;

public class GuiInstruction : GUIItemsManager {
	
	// Use this for initialization
	public GuiInstruction () {
	
	}

	// Use this for initialization
	void Start () {
		Init();		
	}

	public override void OnBackButton()
	{
		// Back works only once this screen has settled. Label state is reset before returning to
		// the main menu.
		if ( meState == eGUI_ITEMS_MANAGER_STATE.Settled && _screenManager != null) {
			labelManager.instance.resetForHomePage(false);
			_screenManager.LoadScreen("GuiMainMenu");
		}
	}
		
	// Item has been selected in the GUI Manager 
	public override void OnSelectedEvent(GUIItem item)
	{
		if ( meState == eGUI_ITEMS_MANAGER_STATE.Settled && _screenManager != null) {
			if(item.name == "Start")
			{				
				// Game state is prepared before the play screen loads.
				labelManager.instance.InstructionStart();
				_screenManager.LoadScreen("GuiGamePlay");
			}
		}
	}
};
