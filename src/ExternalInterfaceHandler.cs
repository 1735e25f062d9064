using UnityEngine;

public enum eEXTERNAL_REQ_TYPE
{
	 InAppConsumable = 0
	,InAppNonConsumable
	,Show_Banner_Bottom_Ads
	,Hide_Banner_Ads
	,Show_FullScreen_Ads
	,ApplicationQuit
}

public delegate void ExternalInterfaceCallback ( eEXTERNAL_REQ_TYPE eRequestType, string strRequestedData, string result );

/// <summary>
/// Hands purchases to the phone's store and ad requests to its ad network; the store's "true" or
/// "false" comes back to the callback, which may be null.
/// </summary>
public class ExternalInterfaceHandler : MonoBehaviour
{
	public static ExternalInterfaceHandler Instance = null;
	
	void					Awake()
	{
		Instance = this;
	}
	
	public	void			SendRequest ( eEXTERNAL_REQ_TYPE eRequestType, string strRequestedData, ExternalInterfaceCallback pCallback )
	{
		switch ( eRequestType )
		{
			case eEXTERNAL_REQ_TYPE.InAppConsumable :
			case eEXTERNAL_REQ_TYPE.InAppNonConsumable :
			{
				string result = NativeBridge.Store.Purchase ( strRequestedData, eRequestType == eEXTERNAL_REQ_TYPE.InAppConsumable );
				
				if ( pCallback != null ) {
					
					pCallback ( eRequestType, strRequestedData, result );
				}
			}break;
			
			case eEXTERNAL_REQ_TYPE.Show_Banner_Bottom_Ads :
			{
				NativeBridge.Ads.ShowBanner();
			}break;
			
			case eEXTERNAL_REQ_TYPE.Hide_Banner_Ads :
			{
				NativeBridge.Ads.HideBanner();
			}break;
			
			case eEXTERNAL_REQ_TYPE.Show_FullScreen_Ads :
			{
				NativeBridge.Ads.ShowFullScreen();
			}break;
			
			case eEXTERNAL_REQ_TYPE.ApplicationQuit :
			{
				Application.Quit();
			}break;
		}
	}
}
