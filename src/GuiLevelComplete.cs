/*
 * Shows the level-complete screen and handles its buttons. On start it asks labelManager for the
 * star count and shows the matching star texture. Home and the back button reset labelManager for
 * the home page and load the main menu. Next and Retry first switch to the empty screen and reset
 * the scaling animation, then call labelManager's NextlevelButton; Next also calls
 * canChangeToNextLevel first.
 */
using UnityEngine;

public class GuiLevelComplete : GUIItemsManager
{
	public Texture[] 		_ListStars			= null;
	public GUITexture		_Stars				= null;
	
	private int				miGotStar			= 0;
	
	// Use this for initialization
	void					Start()
	{
		Init();
		
		// The returned count indexes _ListStars directly, so a result of 2 shows _ListStars[2],
		// and the array needs an entry for every count that can come back.
		miGotStar = labelManager.instance.calculateStars( true );
		
		
		_Stars.texture = _ListStars[ miGotStar ];
		Debug.Log ( "NoStars : " + miGotStar );
	}
	
	public override void	OnBackButton()
	{	
		// Input is ignored until the manager has reached Settled and a screen manager is present.
		if( ( meState == eGUI_ITEMS_MANAGER_STATE.Settled ) && ( null != _screenManager ) )
		{
			labelManager.instance.resetForHomePage ( false );
			
			_screenManager.LoadScreen("GuiMainMenu");		
		}		
	}
	
	
	public override void	OnSelectedEvent ( GUIItem item ) {
		
		if( ( meState == eGUI_ITEMS_MANAGER_STATE.Settled ) && ( null != _screenManager ) )
		{
			if( item.name == "Home" )
			{	
				labelManager.instance.resetForHomePage ( false );
				
				_screenManager.LoadScreen("GuiMainMenu");
			}
			else if( item.name == "Next" ) {
					
					// To avoid multiclick event, until the screen is completely redirecting
					_screenManager.LoadScreen("GuiEmpty");
					
					labelManager.instance.resetAniScalingGUI ( );

					// Only Next calls this; Retry goes straight to NextlevelButton.
					labelManager.instance.canChangeToNextLevel ();
					
					labelManager.instance.NextlevelButton ();
				
			} 
			else if( item.name == "Retry" ) {
				
					// To avoid multiclick event, until the screen is completely redirecting
					_screenManager.LoadScreen("GuiEmpty");
					
					labelManager.instance.resetAniScalingGUI ( );
					
					labelManager.instance.NextlevelButton ();
			}
		}
	}
	
}
