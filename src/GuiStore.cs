/*
 * Store screen. The background switches to the gameplay texture when the store was opened from
 * gameplay. Buy1 starts a non-consumable purchase, and StoreReceiver unlocks all rooms and
 * disables Buy1 when it succeeds. Buy2 and Buy3 start consumable purchases whose results go to
 * InAppHandler. Back and the back button both return to PreviousScreen, first calling
 * labelManager's GamePlayStoreBack when that screen is gameplay.
 */
using UnityEngine;

public class GuiStore : GUIItemsManager
{
	public GUITexture		_BG				= null;
	
	public Texture			_GamePlayBg		= null;
	
	public GUIItemButton	_Buy1			= null;
	
	// Use this for initialization
	void					Start()
	{
		Init();
		
		// PreviousScreen is set by the screen that opened the store, such as GuiMainMenu.
		if ( _screenManager.PreviousScreen == "GuiGamePlay" ) {
			
			_BG.texture = _GamePlayBg;
		}
		
		// Only the key's existence is checked; IsLevelsUnlocked writes it after a successful
		// purchase.
		if ( PlayerPrefs.HasKey("UnloalAllLevelPurchaseSucess") ) {
		
			_Buy1.setDisabled ( true );
			
		} else {
			
			_Buy1.setDisabled ( false );
		}
	}

	public override void	OnBackButton()
	{
		if( ( meState == eGUI_ITEMS_MANAGER_STATE.Settled ) && ( null != _screenManager ) )
		{
			if ( _screenManager.PreviousScreen == "GuiGamePlay" ) {
				
				// Runs before the screen load so labelManager can restore gameplay; the Back item
				// repeats the same two steps.
				labelManager.instance.GamePlayStoreBack();
			}
			
			_screenManager.LoadScreen( _screenManager.PreviousScreen );		
		}
	}
		
	public override void	OnSelectedEvent ( GUIItem item ) {
		
		if( ( meState == eGUI_ITEMS_MANAGER_STATE.Settled ) && ( null != _screenManager ) )
		{
			if( item.name == "Back" )
			{
				if ( _screenManager.PreviousScreen == "GuiGamePlay" ) {
					
					labelManager.instance.GamePlayStoreBack();
				}
				
				_screenManager.LoadScreen( _screenManager.PreviousScreen );
			}
			else if( item.name == "Buy1" ) {
				
				// SendRequest : In-App Non Consumable
				ExternalInterfaceHandler.Instance.SendRequest ( eEXTERNAL_REQ_TYPE.InAppNonConsumable, "2", StoreReceiver );
			} 
			else if ( item.name == "Buy2" ) {
				
				// Unlike Buy1, these results go to InAppHandler.instance.Receiver, so this screen
				// does not react to them.
				Debug.Log ( "InAppNonConsumable2" );
				
				// SendRequest : In-App Consumable
				ExternalInterfaceHandler.Instance.SendRequest ( eEXTERNAL_REQ_TYPE.InAppConsumable, "1", InAppHandler.instance.Receiver );
			}
			else if ( item.name == "Buy3" ) {
				
				Debug.Log ( "InAppNonConsumable3" );
				
				// SendRequest : In-App Consumable
				ExternalInterfaceHandler.Instance.SendRequest ( eEXTERNAL_REQ_TYPE.InAppConsumable, "2", InAppHandler.instance.Receiver );
			}
		}
	}
	
	/// <summary>
	/// Writes the same three unlock keys that GuiLevelSelection reads, plus the purchase key
	/// checked in Start.
	/// </summary>
	public void				IsLevelsUnlocked () {
		
		PlayerPrefs.SetInt("isBedRoomUnlock", 1);
		PlayerPrefs.SetInt("isStoreRoomUnlock", 1);
		PlayerPrefs.SetInt("isOfficeRoomUnlock", 1);
		
		PlayerPrefs.SetInt ( "UnloalAllLevelPurchaseSucess", 1 );
		
		_Buy1.setDisabled( true );
	}
	
	/// <summary>
	/// Acts only when result is exactly "true", the request is non-consumable and the data is "2";
	/// any other result is only logged.
	/// </summary>
	public void				StoreReceiver ( eEXTERNAL_REQ_TYPE  eRequestType, string strRequestedData, string result )
	{	
		Debug.Log ( "Received" );
		
		if ( result == "true" )
		{
			switch ( eRequestType )
			{
				case eEXTERNAL_REQ_TYPE.InAppNonConsumable :
				{
					switch ( strRequestedData )
					{
						case "2" :
						{
							IsLevelsUnlocked ();
							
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
