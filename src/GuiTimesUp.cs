/*
 * Time's-up screen. Home and the back button reset labelManager for the home page and load the
 * main menu. Retry and level selection reset the scaling animation and restart or leave the level.
 * A successful time-extension purchase flips the screen into recovery mode: it enables RecoverNow,
 * hides the extension and blocks Retry and level selection. It also turns the back button into a
 * recover action.
 */
using UnityEngine;

public class GuiTimesUp : GUIItemsManager
{
	public 	GameObject		_TimeExtension		= null;
	
	public	GUIItemButton	_RecoverNow			= null;
	public	GUIItemButton	_RetryBtn			= null;
	public	GUIItemButton	_LevelSelectionBtn	= null;
	
	
	/// <summary>
	/// Set only by TimesReceiver after the time extension is bought; while true, the back button
	/// recovers instead of going home.
	/// </summary>
	public bool				mbDontGoBack		= false;

	// Use this for initialization
	void					Start()
	{
		Init();
		
		// RecoverNow stays disabled until a purchase result enables it.
		_RecoverNow.setDisabled( true );
	}
	
	
	
	public override void	OnBackButton()
	{	
		if( ( meState == eGUI_ITEMS_MANAGER_STATE.Settled ) && ( null != _screenManager ) )
		{	
			if ( !mbDontGoBack ) {
				
				// Go Back
				labelManager.instance.resetForHomePage ( false );
				
				_screenManager.LoadScreen("GuiMainMenu");		
			
			} else {
				
				// As with Retry, the empty screen is loaded first to block repeated presses while
				// labelManager recovers.
				_screenManager.LoadScreen("GuiEmpty");
				
				labelManager.instance.RecoverNow ();
			}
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
			else if( item.name == "Retry" ) {
				
				// To avoid multiclick event, until the screen is completely redirecting
				_screenManager.LoadScreen("GuiEmpty");

				labelManager.instance.resetAniScalingGUI ( );
				
				labelManager.instance.NextlevelButton ();
			} 
			else if( item.name == "levelSelection" ) {
				
				_screenManager.LoadScreen("GuiLevelSelection");
				
				labelManager.instance.resetAniScalingGUI ( );
				
				labelManager.instance.resetForHomePage ( true );
			}
			else if( item.name == "TimeExtension" ) {
				
				// SendRequest : In-App Consumable
				ExternalInterfaceHandler.Instance.SendRequest ( eEXTERNAL_REQ_TYPE.InAppConsumable, "3", TimesReceiver );
				
			} 
			else if( item.name == "RecoverNow" ) {
				
				// Reachable only once TimesReceiver has enabled the button.
				_screenManager.LoadScreen("GuiEmpty");
				
				labelManager.instance.RecoverNow ();
			}
		}
	}
	
	
	
	/// <summary>
	/// Acts only when result is exactly "true", the request is consumable and the data is "3". The
	/// Home button is left enabled. Any other result is only logged.
	/// </summary>
	public void		TimesReceiver ( eEXTERNAL_REQ_TYPE  eRequestType, string strRequestedData, string result )
	{	
		if ( result == "true" )
		{
			switch ( eRequestType )
			{
				case eEXTERNAL_REQ_TYPE.InAppConsumable :
				{
					switch ( strRequestedData )
					{
						case "3" :
						{
							//Enable Recover now
							_RecoverNow.setDisabled( false );
							
							//Disable Time Extension
							_TimeExtension.SetActive ( false );
							
							//Disable Retry
							_RetryBtn.setDisabled( true );
							
							//Disable Level Selection
							_LevelSelectionBtn.setDisabled( true );
								
							
							//Don't Go Back
							mbDontGoBack = true;
							
						}break;
					}
					
				}break;
			}		
		}
		else
		{
			Debug.Log ( "Purchase_Not_Sucessed" );
		}			
	}
}
