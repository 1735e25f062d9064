/*
 * Confirmation screen for resetting room progress. Yes clears the bed, store and office unlock
 * flags through levelSelection and then returns to level selection. No and the back button return
 * without changing anything.
 */
using UnityEngine;

public class GuiReset : GUIItemsManager
{

	// Use this for initialization
	void					Start()
	{
		Init();
	}
	
	public override void	OnBackButton()
	{	
		if( ( meState == eGUI_ITEMS_MANAGER_STATE.Settled ) && ( null != _screenManager ) )
		{
			_screenManager.LoadScreen("GuiLevelSelection");		
		}		
	}
		
	public override void	OnSelectedEvent ( GUIItem item ) {
		
		if( ( meState == eGUI_ITEMS_MANAGER_STATE.Settled ) && ( null != _screenManager ) )
		{
			if( item.name == "Yes" )
			{
				levelSelection.instance.forResetLevels();
				
				_screenManager.LoadScreen("GuiLevelSelection");
			}
			else if( item.name == "No" ) {
				
				_screenManager.LoadScreen("GuiLevelSelection");
			} 
		}
	}
}
