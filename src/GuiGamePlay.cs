/*
 * Runs the gameplay screen. On start it shows the stored quick-hint count and makes one of two
 * quick-hint objects active. It then sends button presses to labelManager, and Home or back
 * returns to the main menu. Input is ignored unless the state is Settled and a screen manager is
 * set.
 */
using UnityEngine;

public class GuiGamePlay : GUIItemsManager {
	public GameObject _QuickHint;
	public GameObject _QuickHintDisable;
	public GUIText _HintCount;
	// Use this for initialization
	public GuiGamePlay () {
	
	}
	
	// Use this for initialization
	void Start () { 
		SetQuickHintCount();
		Init();
	}	

	private void SetQuickHintCount(){
		_HintCount.text = labelManager.instance.GetExistingQuickHintCount().ToString ();
		if (labelManager.instance.GetExistingQuickHintCount () <= 0) {
			_QuickHint.SetActive(false);
			_QuickHintDisable.SetActive(true);
		}else {
			_QuickHint.SetActive(true);
			_QuickHintDisable.SetActive(false);
		}
	}

	public override void OnBackButton()
	{
		if ( meState == eGUI_ITEMS_MANAGER_STATE.Settled && _screenManager != null) {
			labelManager.instance.resetForHomePage(false);
			_screenManager.LoadScreen("GuiMainMenu");
		}
	}

	// Item has been selected in the GUI Manager 
	public override void OnSelectedEvent(GUIItem item)
	{
		if ( meState == eGUI_ITEMS_MANAGER_STATE.Settled && _screenManager != null) {
			if(item.name == "Home")
			{
				labelManager.instance.resetForHomePage(false);		
				_screenManager.LoadScreen("GuiMainMenu");
			}
			else if(item.name == "Hint")
			{
				labelManager.instance.HintBtn();
			}
			else if(item.name == "QuickHint")
			{
				labelManager.instance.QuickHintBtn();
				// Refresh after use so the count label and the active button match the new count;
				// zero or less swaps to the disabled object.
				SetQuickHintCount();
			}		
			else if(item.name == "QuickHintDisable")
			{
				labelManager.instance.QuickHintDisableBtn();
			}				
		}
	}
};
