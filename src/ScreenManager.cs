using UnityEngine;

/// <summary>
/// Shows one screen at a time: LoadScreen destroys the current screen and instantiates the prefab of
/// that name, which then becomes current. The first prefab is loaded at Start.
/// </summary>
public class ScreenManager : MonoBehaviour
{
	public	GameObject[]			_Screens				= null;
	
	public	ScreenManagerHandler	_ScreenManagerHandler	= null;
	
	public	string					_ScreenManagerGroup		= string.Empty;
	
	public	string					PreviousScreen			= string.Empty;
	
	public	GUIItemsManager			mcurGUIItemsManager		= null;
	
	public	bool					mbInputEnabled			= true;
	
	void					Start()
	{
		_ScreenManagerHandler.AddScreenManager ( gameObject );
		
		LoadScreen ( _Screens[ 0 ].name );
	}
	
	void					OnDestroy()
	{
		_ScreenManagerHandler.RemoveScreenManager ( gameObject );
	}
	
	public	void			LoadScreen ( string pScreenName )
	{
		if ( null != mcurGUIItemsManager ) {
			
			Destroy ( mcurGUIItemsManager.gameObject );
		}
		
		foreach ( GameObject screen in _Screens )
		{
			if ( screen.name == pScreenName ) {
				
				mcurGUIItemsManager = ( Instantiate ( screen ) as GameObject ).GetComponent<GUIItemsManager>();
				
				mcurGUIItemsManager._screenManager = this;
			}
		}
	}
	
	public	void			EnableInput()
	{
		mbInputEnabled = true;
	}
	
	public	void			DisableInput()
	{
		mbInputEnabled = false;
	}
}
