/*
 * Main menu screen. On start it shows a bottom banner, finds the Sounds object and shows the
 * remove-ads button only if that purchase was never recorded. Play goes to level selection and
 * hides the banner, and Store opens the store with this screen as its return target. On and Off
 * save the music setting and tell the sound component. RemoveAds starts a non-consumable purchase
 * whose result comes back in MenuReceiver. The back button asks the external interface to quit.
 */
using UnityEngine;

public class GuiMainMenu : GUIItemsManager {
	
	public	GameObject			_RemoveAds					= null;
	
	/// <summary>
	/// Found by name in Start; the On and Off branches read its sounds component.
	/// </summary>
	private	GameObject	 		sound						= null;
	
	private	bool				mbRemoveAdsFlag				= false;
	
	// Use this for initialization
	void						Start()
	{
		Init ();
		
		// SendRequest : Show Banner
		ExternalInterfaceHandler.Instance.SendRequest ( eEXTERNAL_REQ_TYPE.Show_Banner_Bottom_Ads, string.Empty, null );
		
		sound									= GameObject.Find("Sounds");
		
		// Only whether the key exists matters. MenuReceiver writes it after a successful purchase,
		// so the button stays hidden on later launches.
		mbRemoveAdsFlag 						= ( !( PlayerPrefs.HasKey ( "removeAdsHiddenObjects" ) ) ) ? true : false ;
		
		if ( mbRemoveAdsFlag ) {
			_RemoveAds.SetActive ( true );
		}
		else {
			_RemoveAds.SetActive ( false );
		}
	}
	
	public override void	OnBackButton()
	{	
		if( ( meState == eGUI_ITEMS_MANAGER_STATE.Settled ) && ( null != _screenManager ) )
		{
			ExternalInterfaceHandler.Instance.SendRequest ( eEXTERNAL_REQ_TYPE.ApplicationQuit, string.Empty, null );
		}		
	}
		
	public override void	OnSelectedEvent ( GUIItem item ) {
		
		if( ( meState == eGUI_ITEMS_MANAGER_STATE.Settled ) && ( null != _screenManager ) )
		{
			if( item.name == "Play" )
			{
				_screenManager.LoadScreen("GuiLevelSelection");
				
				// Hide Banner
				ExternalInterfaceHandler.Instance.SendRequest ( eEXTERNAL_REQ_TYPE.Hide_Banner_Ads, string.Empty, null );
			}
			else if( item.name == "Store" ) {
				
				// GuiStore's back handling loads PreviousScreen, so this makes Back return here.
				_screenManager.PreviousScreen = "GuiMainMenu";
				
				_screenManager.LoadScreen("GuiStore");
			} 
			else if( item.name == "On" ) {
				
				Debug.Log ( "ToggleButton" );
				// On saves 0 and Off saves 1, and the value is written before SetMusicMute runs.
				PlayerPrefs.SetInt("music", 0);
				sound.GetComponent<sounds>().SetMusicMute();
			}
			else if( item.name == "Off" ) {
				
				PlayerPrefs.SetInt("music", 1);
				sound.GetComponent<sounds>().SetMusicMute();
			}
			else if ( item.name == "RemoveAds" ) {
				
				// Product "1" is the remove-ads purchase; MenuReceiver reacts to this same id.
				ExternalInterfaceHandler.Instance.SendRequest ( eEXTERNAL_REQ_TYPE.InAppNonConsumable, "1", MenuReceiver );
			}
		}
	}
	
	/// <summary>
	/// Acts only when result is exactly "true", the request is non-consumable and the data is "1".
	/// It then hides the button and saves the flag that Start checks. Any other result is only
	/// logged.
	/// </summary>
	public void				MenuReceiver ( eEXTERNAL_REQ_TYPE  eRequestType, string strRequestedData, string result )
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
						case "1" :
						{
							mbRemoveAdsFlag = false;
							_RemoveAds.SetActive ( false );
							
							PlayerPrefs.SetInt ( "removeAdsHiddenObjects", 1 );
							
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
