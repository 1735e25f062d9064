/*
 * Room-selection behaviour reached through a static instance. Start raises each room's saved
 * completed level to at least 1. isCheckSlected turns a mouse press on a tagged room collider into
 * a highlighted room, clears it when the held pointer leaves every collider, and starts that room
 * on release. GoToGamePlay switches from this object to the gameplay object and shows the loading
 * screen. Other methods lock or unlock rooms by writing their PlayerPrefs flags and activating the
 * room transforms.
 */
using UnityEngine;

public class levelSelection : MonoBehaviour {
	
	
	public GUIStyle HomeBtnStyle;
 	public GUIStyle ResetBtnStyle;

	
	public GameObject _GamePlay;
	public Transform _menuPage;
	
	public Transform _loadingScreen;
	
	/// <summary>
	/// Highlight renderers indexed garden 0, bed 1, store 2, office 3; at least four entries are
	/// needed.
	/// </summary>
	public Transform[] Clicked;
	
	public GameObject sound;
	
	//reset
	public Transform _ResetBG;
	public Texture2D _ResetPopup;
	public GUIStyle YesStyle;
	public GUIStyle NoStyle;
	
	//level unlocking
	public Transform _UnlockBedRoom;
	public Transform _UnlockStoreRoom;
	public Transform _UnlockofficeRoom;
	
	public Transform _BedRoom;
	public Transform _StoreRoom;
	public Transform _OfficeRoom;
	
	bool startClicking;
	bool mbHallRoom;
	bool mbBedRoom;
	bool mbStoreRoom;
	bool mbOfficeRoom;
	
	bool mbResetFlag;
	bool unlockBedSel;
	bool unlockStoreSel;
	bool unlockOfficeSel;
	
	/// <summary>
	/// Set in Awake; GuiLevelSelection and GuiReset call through it.
	/// </summary>
	public static levelSelection instance = null;
	
	
	void Awake () {
		
		instance = this;
	}
	
	// Use this for initialization
	void Start () {
		
		mbHallRoom 									= false;
		mbBedRoom 									= false;
		mbStoreRoom 								= false;
 		mbOfficeRoom 								= false;
		startClicking 								= false;

		unlockBedSel								= true;
		unlockStoreSel								= true;
		unlockOfficeSel								= true;
		
		// Missing keys read as 0, so each room's completed level is raised to at least 1 on first
		// run; existing higher values are kept.
		int hallCompledLvl							= PlayerPrefs.GetInt("hallCompledLvl");
 		 if( hallCompledLvl < 1) {
			PlayerPrefs.SetInt("hallCompledLvl", 1);
		}
			
		int bedCompledLvl							= PlayerPrefs.GetInt("bedCompledLvl");
 		 if( bedCompledLvl < 1) {
			PlayerPrefs.SetInt("bedCompledLvl", 1);
		}

		int storeCompledLvl							= PlayerPrefs.GetInt("storeCompledLvl");
 		 if( storeCompledLvl < 1) {
			PlayerPrefs.SetInt("storeCompledLvl", 1);
		}

		int officeCompledLvl						= PlayerPrefs.GetInt("officeCompledLvl");
 		 if( officeCompledLvl < 1) {
			PlayerPrefs.SetInt("officeCompledLvl", 1);
		}

		IntialCheckUnlock();
		
		
	}
	
	/// <summary>
	/// One raycast of up to 100 units per mouse phase. Press: the hit tag sets one room flag and
	/// its highlight. Hold: missing every collider clears all flags and highlights. Release: the
	/// first set flag picks the level, and everything is cleared.
	/// </summary>
	void isCheckSlected () {
		
		if (Input.GetMouseButtonDown(0)) {
			
			startClicking = true;
			
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
            RaycastHit hit;
			
			if ( Physics.Raycast( ray , out hit , 100 ) ) {

				if ( hit.collider.tag == "garden" ) {

					mbHallRoom = true;
					
					Clicked[0].renderer.enabled = true;
				
				} else if ( hit.collider.tag == "bedroom" ) {
					
					mbBedRoom = true;
					
					Clicked[1].renderer.enabled = true;

				} else if ( hit.collider.tag == "storeroom" ) {
					
					mbStoreRoom = true;
					
					Clicked[2].renderer.enabled = true;
					
				} else if ( hit.collider.tag == "officeroom" ) {
					
					mbOfficeRoom = true;
					
					Clicked[3].renderer.enabled = true;
				
				}
			}
		}
		
		if ( Input.GetMouseButton(0) ) {
			
			Ray ray = Camera.main.ScreenPointToRay ( Input.mousePosition );
            RaycastHit hit;
			
			if ( Physics.Raycast( ray , out hit , 100 ) ) {
			}
			else {

				RestAllRooms ();
				
				resetClicked ();
			}
		}
		
		// startClicking makes a release count only after a press was seen here; GoToGamePlay
		// clears it.
		if ( Input.GetMouseButtonUp(0) &&  startClicking ) {
			
			  if ( mbHallRoom ) {
				
				PlayerPrefs.SetInt("selectedLevel", 1);

				GoToGamePlay();
				
			  } else if ( mbBedRoom ) {
				
				PlayerPrefs.SetInt("selectedLevel", 2);
				
				GoToGamePlay();
			
			  } else if ( mbStoreRoom ) {
				
				PlayerPrefs.SetInt("selectedLevel", 3);

				GoToGamePlay();
				
 			  } else if ( mbOfficeRoom ) {

				PlayerPrefs.SetInt("selectedLevel", 4);
				
				GoToGamePlay();
			  }
			  
			  RestAllRooms ();
			
			  resetClicked ();
		}
	}
	
	void		resetClicked () {
		
		Clicked[0].renderer.enabled = false;
		Clicked[1].renderer.enabled = false;
		Clicked[2].renderer.enabled = false;
		Clicked[3].renderer.enabled = false;
	}
	
	
	public void	GoToGamePlay()
	{
		// Selection is hidden before gameplay is shown, then the loading screen is activated on
		// top.
		gameObject.active = false;
		_GamePlay.active = true;
		
		startClicking = false;
		
		_loadingScreen.gameObject.SetActive ( true );
	} 
	
	void RestAllRooms () {
		
		mbHallRoom 		= false;
		mbBedRoom 		= false;
		mbStoreRoom		= false;
		mbOfficeRoom 	= false;
	}
	
	void OnGUI()
	{	
	}
	
	/// <summary>
	/// Clears the unlock flags, lowers the reset flag and hides the reset background.
	/// </summary>
	public void ResetAll()
	{
		forResetLevels();

		mbResetFlag = false;
		_ResetBG.active = false;
	}
	
	/// <summary>
	/// GuiLevelSelection treats values above 0 as unlocked, so these rooms lock again; the
	/// completed-level keys written in Start are left as they are.
	/// </summary>
	public void		forResetLevels ()
	{
		PlayerPrefs.SetInt("isBedRoomUnlock", 0);
		PlayerPrefs.SetInt("isStoreRoomUnlock", 0);
		PlayerPrefs.SetInt("isOfficeRoomUnlock", 0);
	}
	
	public void IntialCheckUnlock () 
	{
	}
	
	//level unlocking stuff
	
	public void	UnLockBedRoom()
	{		
		// Shows the room's object and saves the flag GuiLevelSelection reads; the store and office
		// methods follow the same steps.
		_BedRoom.active = true;
		PlayerPrefs.SetInt("isBedRoomUnlock", 1);
	}
	
	public void	UnLockStoreRoom()
	{		
		_StoreRoom.active = true;
		PlayerPrefs.SetInt("isStoreRoomUnlock", 1);
	}

	public void UnLockOfficeRoom()
	{
		_OfficeRoom.active = true;
		PlayerPrefs.SetInt("isOfficeRoomUnlock", 1);
	}
	
	/// <summary>
	/// Combines the three unlock methods but does not write the store's purchase key, so GuiStore
	/// keeps Buy1 enabled.
	/// </summary>
	public void		UnlockAllLevels()
	{
		_BedRoom.active = true;
		_StoreRoom.active = true;
		_OfficeRoom.active = true;
		
		PlayerPrefs.SetInt("isBedRoomUnlock", 1);
		PlayerPrefs.SetInt("isStoreRoomUnlock", 1);
		PlayerPrefs.SetInt("isOfficeRoomUnlock", 1);
	}
}
