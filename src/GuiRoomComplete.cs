using UnityEngine;

public class GuiRoomComplete : GUIItemsManager
{
	public Texture[] 		_ListStars			= null;
	public GUITexture		_Stars				= null;
	
	private int				miGotStar			= 0;
	
	
	public 	Texture[]		_ListRespectiveRoom	= null;
	public 	GUITexture		_RoomUnlockTexture	= null;
	
	public 	GameObject		_finalTitle			= null;
	public 	GameObject		_Title				= null;
	
	
	// Use this for initialization
	void					Start()
	{
		Init();
		
		miGotStar = labelManager.instance.calculateStars( true );
		
		
		_Stars.texture = _ListStars[ miGotStar ];
		
		// The pattern number minus one picks the room image; for example, pattern 2 gives index 1.
		// Index 3, the office, is the last room, so the final title replaces the unlock image. Any other index
		// must exist in _ListRespectiveRoom.
		int iResPatternNum = ( labelManager.instance.CurrentParternNumber () - 1 );
		
		if ( iResPatternNum != 3 ) {
			
			_RoomUnlockTexture.texture = _ListRespectiveRoom[ iResPatternNum ];
			
		} else {
			
			_finalTitle.gameObject.SetActive ( true );
			_RoomUnlockTexture.gameObject.SetActive ( false );
			_Title.gameObject.SetActive ( false );
		}
	}
	
	public override void	OnBackButton()
	{	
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
			else if( item.name == "LevelSelection" ) {

				// Level selection passes true to resetForHomePage, where Home and Back pass false.
				_screenManager.LoadScreen("GuiLevelSelection");
				
				labelManager.instance.resetAniScalingGUI ( );
				
				labelManager.instance.resetForHomePage ( true );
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
