/*
 * Level-selection screen. On start it reads the saved unlock flags and disables the bed, store and
 * office buttons whose rooms are still locked; the garden room has no flag here. A room press
 * stores its number as the selected level, then hands off to levelSelection to start gameplay.
 */
using UnityEngine;

public class GuiLevelSelection : GUIItemsManager
{
	public GUIItemButton	_BedRoom		= null;
	public GUIItemButton	_StoreRoom		= null;
	public GUIItemButton	_OfficeRoom		= null;
	
	private bool			mbIsBedRoomUnlock 		= false;
	private bool			mbIsStoreRoomUnlock		= false;
	private bool			mbIsOfficeRoomUnlock	= false;
	
	// Use this for initialization
	void					Start()
	{
		// A missing key reads as 0, so a room counts as locked until something stores a positive
		// value.
		mbIsBedRoomUnlock 		=	( PlayerPrefs.GetInt("isBedRoomUnlock") 	> 0 ) ? true : false;
		mbIsStoreRoomUnlock		=	( PlayerPrefs.GetInt("isStoreRoomUnlock") 	> 0 ) ? true : false;
		mbIsOfficeRoomUnlock	=	( PlayerPrefs.GetInt("isOfficeRoomUnlock") 	> 0 ) ? true : false;
		
		 // Every button is enabled first, so only the flags read just above decide which ones end
		 // up disabled.
		 _BedRoom.setDisabled ( false );
		_StoreRoom.setDisabled ( false );
		_OfficeRoom.setDisabled ( false );
		
		if ( !mbIsBedRoomUnlock ) {
			
			 _BedRoom.setDisabled ( true );
		}
		
		if ( !mbIsStoreRoomUnlock ) { 
			
			_StoreRoom.setDisabled ( true );
		}
		
		if ( !mbIsOfficeRoomUnlock ) { 
			
			_OfficeRoom.setDisabled ( true );		
		}
		
		Init();
	}
	
	public override void	OnBackButton()
	{	
		if( ( meState == eGUI_ITEMS_MANAGER_STATE.Settled ) && ( null != _screenManager ) )
		{
			_screenManager.LoadScreen("GuiMainMenu");		
		}		
	}
		
	public override void	OnSelectedEvent ( GUIItem item ) {
		
		if( ( meState == eGUI_ITEMS_MANAGER_STATE.Settled ) && ( null != _screenManager ) )
		{
			if( item.name == "Home" )
			{
				_screenManager.LoadScreen("GuiMainMenu");
			}
			
			// This is a plain if, not else if, so the chain below is still tested after Home; the
			// names differ, so only one branch acts.
			if( item.name == "Reset" )
			{
				_screenManager.LoadScreen("GuiReset");
			}
			else if( item.name == "GardenRoom" ) {
				
				// Room numbers: garden 1, bed 2, store 3, office 4.
				SetLevels ( 1 );
			} 
			else if( item.name == "BedRoom" ) {
				
				SetLevels ( 2 );
			}
			else if( item.name == "StoreRoom" ) {
				
				SetLevels ( 3 );
			}
			else if( item.name == "OfficeRoom" ) {
				
				SetLevels ( 4 );
			}
		}
	}
	
	/// <summary>
	/// The level number is saved before GoToGamePlay, which deactivates the selection object,
	/// activates gameplay and shows the loading screen; GuiEmpty then replaces this menu.
	/// </summary>
	private	void	SetLevels ( int pLevelNum ) {
		
		PlayerPrefs.SetInt("selectedLevel", pLevelNum);
		
		levelSelection.instance.GoToGamePlay();
		
		_screenManager.LoadScreen("GuiEmpty");
	}
}
