/*
 * Menu helper that keeps music, hint, ad-removal and unlock-all state in PlayerPrefs. Start picks
 * the music icon, seeds three quick hints on first run and reads the remove-ads and unlock-all
 * flags. Hint purchases run in two steps: assingHintCount sets the amount, then setQuickHintCount
 * adds it to the saved total. unlockAllLevels forwards to levelSelection and records that the
 * purchase happened.
 */
using UnityEngine;

public class menus : MonoBehaviour {
	
	//inapp payements
	public Texture2D _Bought;
	public GameObject _InAppHandler;
 	
	
	public GameObject sound;
	
	public GUISkin commonGUISkin;
	
	public Texture2D	musicOn,musicOff;
	Texture2D assignMusic;
	
	public 	Transform		_levelSelection;
	public 	GUIStyle		playStyle;
	
	bool mbStoreFlag = false;
	
	//stores screen purpose
	public Texture2D _ShopBG;
	public	GUIStyle	_BuyStyle;
	public	GUIStyle	_shopStyle;
	public	GUIStyle	_BackStyle;
	
	public	GUIStyle	_RemoveAdsStyle;
	bool mbRemoveFlag;
	
	bool unlockAllLevelsFlag;
	
	int miHintShopCount;
	int CurrentHint;
	
	// Use this for initialization
	void Start () {
		
		mbRemoveFlag = true;
		
		// A missing key reads as 0, so music starts with the musicOn texture.
		int music									= PlayerPrefs.GetInt("music");
		if(music == 0) {
			assignMusic = musicOn;
		} else {
				assignMusic = musicOff;
		}
		
		// coreStart is set right after seeding, so the three hints are written only once.
		int coreStart 								= PlayerPrefs.GetInt("coreStart");
 		 if( coreStart == 0) {
			PlayerPrefs.SetInt("quickHint", 3);
			PlayerPrefs.SetInt("coreStart", 1);
		}
		
		// This reads "removeAds", a different key from the "removeAdsHiddenObjects" key
		// GuiMainMenu checks.
		if(PlayerPrefs.GetInt("removeAds") == 1) {
			mbRemoveFlag = false;
		}
		
		unlockAllLevelsFlag = true;
		
		int	remove_unlock_flag									= PlayerPrefs.GetInt("removeUnlockAllLevels");
 		
		if( remove_unlock_flag == 1) {
			unlockAllLevelsFlag = false;
		}
	}
	
	public void	setRemoveAds() 
	{
		PlayerPrefs.SetInt("removeAds", 1);
		mbRemoveFlag = false;
	}

	public void	assingHintCount(int count) 
	{
		miHintShopCount = count;
	}
	
	/// <summary>
	/// Adds the stored shop count to the saved total, so 3 saved plus a count of 5 saves 8. With no
	/// prior assingHintCount the count is 0 and the total is unchanged.
	/// </summary>
	public void setQuickHintCount() 
	{
		CurrentHint = PlayerPrefs.GetInt("quickHint") + miHintShopCount;
		PlayerPrefs.SetInt("quickHint",CurrentHint);
		
	}
 	
	/// <summary>
	/// _levelSelection must carry a levelSelection component. The saved flag makes Start clear
	/// unlockAllLevelsFlag on later runs.
	/// </summary>
	public void unlockAllLevels()
	{
		_levelSelection.GetComponent<levelSelection>().UnlockAllLevels();
		
		PlayerPrefs.SetInt("removeUnlockAllLevels",1);
		unlockAllLevelsFlag = false;
	}
}
