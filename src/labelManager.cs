/*
 * Runs one find-the-object round per level. It spawns the room prefab for the saved room choice,
 * plays a frame-counted Ready/Go countdown, fills the labels with item names from listOfNames
 * tables, and turns mouse clicks on Id objects into finds. Update drives everything each frame in
 * a fixed order: countdown, one-time setup, timer and label start, click handling, hint arrow,
 * completion check and time-out check. Progress lives in shared fields, chiefly numOfItermClicked
 * for items still to find and miInc as the read position in the name table. Screen changes go
 * through ScreenManager, and saved progress and hint counts go through PlayerPrefs.
 */
using UnityEngine;

public class labelManager : MonoBehaviour  {
	
	public GameObject _InAppHandler;
	public Camera _mainCamera,_hintCamera;
	public Transform _HintProgress, _HintArrow, _menuPage, _levelSelPage,_loadingScreen;
	public GameObject targetText, levelText, timeText, _Ready, _Go;
	public GameObject[] levelPrefabs;
	public GameObject CurrentlevelPrefab, _timeGamePlay;
	/// <summary>
	/// Set by RecoverNow so the next countdown ends by going straight back to gameplay, without
	/// rereading level data or refilling labels.
	/// </summary>
	private bool RecoverNowEntryFlag = false;
	public GameObject [] labels;	
	public Material frizzematerial;
	public ParticleEmitter firework,FinishFirework;
	private Vector2 pivotPoint = new Vector2(Screen.width / 2, Screen.height / 2);
	public string ObjNam;
	bool StartScaling = false;
	float ScaleInSpring = 0.6f;
	float velocity = 0f;
	public GameObject sound;
	public ScreenManager _ScreenMag; 
	public AudioClip _menuTune , _GameplayTune;

	private float mfIntialYpos = 0.0f;
	/// <summary>
	/// miInc is the next column read from the level's name table, targetIterm is how many items the
	/// level asks for, and levelRandomNum picks the table row for the round.
	/// </summary>
	private int levelnum  = 0,miInc = 0,targetIterm = 5, TmeCount = -1 , selectedLevels = 0,
				itermTarget = 1,miNumStar = 0,levelRandomNum;
	private bool levelCompleted = false,instructionPage = false,Once = true,timesUpFlag = false,stageCompletes = false;
	private bool showHint = false, callHintOnce = false;
	private Vector3 prefabsPos;
	/// <summary>
	/// numOfItermClicked counts items still to find. It starts at targetIterm, drops by one per
	/// find, and at zero ends the level. numCounts counts countdown frames.
	/// </summary>
	private int numCounts = 0,numOfItermClicked = 0;
	private bool timePupFlag = true;
	private bool BegainnumCounts = false;
	bool assignTimeLabel = false;
	private bool onceforLevelCompleteFlag = false;
	bool stopMove = false,loadngFlag = true,isHintProgressCompleted = false;
	/// <summary>
	/// Id of the object under the cursor at mouse-down. A release only counts when it hits the same
	/// Id.
	/// </summary>
	private string DownClickedId = string.Empty;
	bool QuickHintFlag = false, RecoverNowFlag = false,mbStoreFlag = false,unlockAllLevelsFlag = true;
	private int  miQuickHintCount = 0,miHintShopCount =0,CurrentHint = 0;
		
	/// <summary>
	/// Set in Awake to the live instance for static access.
	/// </summary>
	public static labelManager instance;	
	
	// Use this for initialization
	
	void Awake()
	{	
		instance = this;	
	}
	
	
	
	
	/// <summary>
	/// Puts every round flag back to its start state and hides the HUD text. The level itself is
	/// built on the first Update through Once.
	/// </summary>
	void Start () {
		
		resetAniScalingGUI();
		
		selectedLevels = 0;
		
		mfIntialYpos = 0.0f;
		
		itermTarget = 1;	
		
		TmeCount = -1;
		
		levelnum = 0;
		
		miNumStar = 0;
		
		ObjNam = string.Empty;
		
		miInc = 0;			
		
		targetIterm = 5;
				
		levelCompleted = false;
		
		stopMove = false;
		
		timesUpFlag = false;		
		
		showHint = false;	
		
		callHintOnce = false;
		
		timePupFlag = true;
		
		BegainnumCounts = false;
		
		assignTimeLabel =  false;
		
		instructionPage = false;
		
		QuickHintFlag = false ;
		
		RecoverNowFlag = false;
		
		mbStoreFlag = false;
		
		isHintProgressCompleted = false;
		
		loadngFlag = true;
		
		onceforLevelCompleteFlag = false;
		
		miQuickHintCount = 0;
		
		numCounts = 0;
		
		numOfItermClicked = 0;
		
		DownClickedId = string.Empty;
		
		Once = true;	
		
		visibleGUIText(false);
		
		unlockAllLevelsFlag = true;
		
		// A saved value of 1 clears unlockAllLevelsFlag, the same change SetUnlockAllLevels makes
		// at runtime.
		if(PlayerPrefs.GetInt("removeUnlockAllLevels")==1)
		{
			
			unlockAllLevelsFlag = false;
			
		}
		
	}
	

	
	/// <summary>
	/// The countdown runs before the one-time setup, so the BegainnumCounts set by setup only
	/// starts counting on the next frame. isCompleted runs after click handling, so a last find
	/// ends the level in the same frame.
	/// </summary>
	void Update() {	
		
		BegainCountDown();
		
		if(Once)
		{
			beginningAssignNameToLabel();
			Once = false;
		}
		startGameTimeAndLabel();
		
		isCheckSlected();
		
		HintEffect(); 
		
		isCompleted();
		
		timesUp();
		
		// Shows the number of items still to find.
		targetText.GetComponent<TextMesh>().text = numOfItermClicked.ToString();
		
	}						
	
				
		
	public void SetUnlockAllLevels()
	{
		
		unlockAllLevelsFlag = false;
		
	}
	
	/// <summary>
	/// Returns true when clicks may register. stopMove is set during the countdown, the hint wait
	/// and the store visit.
	/// </summary>
	public bool stopTransation()
	{
		if(stopMove==false)
		{
			return true;
		}
		else
		{
			return false;
		}
	}
	
	/// <summary>
	/// A find needs mouse-down and mouse-up on the same Id object, within 100 units of the main
	/// camera, while the gameplay screen is current and stopMove is clear.
	/// </summary>
	void isCheckSlected()
	{
		if(Input.GetMouseButtonDown(0))
		{
			
			if(_ScreenMag.mcurGUIItemsManager.gameObject.name.Contains("GuiGamePlay"))
			{
			
				Ray ray = _mainCamera.ScreenPointToRay(Input.mousePosition);
				RaycastHit hit;
		
				if (Physics.Raycast(ray, out hit, 100)) 
				{													   	 		
					if( hit.collider.GetComponent<Id>() )
					{						
						DownClickedId = hit.collider.GetComponent<Id>().getID();						
						
					}
				}
			
			}
			
		}
		
		
		if(Input.GetMouseButtonUp(0) && stopTransation())
		{
			
			if(_ScreenMag.mcurGUIItemsManager.gameObject.name.Contains("GuiGamePlay"))
			{
						
				Ray ray = _mainCamera.ScreenPointToRay(Input.mousePosition);
				RaycastHit hit;
		
	
				if (Physics.Raycast(ray, out hit, 100)) 
				{	
											
					if(hit.collider.GetComponent<Id>())
					{	
													
						string  lastHitText = hit.collider.GetComponent<Id>().getID();
						
						// Objects already clicked, and drags that end on a different object, are
						// ignored.
						if(!hit.collider.GetComponent<Id>().isClicked() && (DownClickedId == lastHitText) )  
						{
							
							
							// Only the first label whose current name equals the object's Id is
							// updated, because of the breaks below. An Id that matches no label
							// does nothing.
							for (int i = 0; i < labels.Length; i++) {
								string 	LabelText = labels[i].GetComponent<label>().CurrentItermName();	
													
								if(lastHitText == LabelText)
								{
									
									// On the last item the correct-selection sound is skipped,
									// leaving the level-complete sound that isCompleted plays this
									// frame.
									if(numOfItermClicked != 1)
									{
										sound.GetComponent<sounds>().audioCorrectSelection();
									}
								
									hit.collider.GetComponent<Id>().Selected();
									
									resetHint();
									
									OnClickEffect(hit.collider.transform.position);
								
									// These objects take the frozen material on their child
									// renderers; the rest take it on their own renderer.
									if(lastHitText=="FAN" || lastHitText=="BOOKS" ||  lastHitText=="BULLET")
									{
										foreach(Transform child in hit.collider.transform)
										{														
											child.renderer.material = frizzematerial;							
										}										
									}										
									else
									{																			
										hit.collider.renderer.material = frizzematerial;							
									}				

										
									// Objects with these Ids are destroyed after the material
									// swap.
									if(lastHitText=="COINS" || lastHitText=="BUTTERFLY" || lastHitText=="NUMBER PLATE" || lastHitText=="ROSE" || lastHitText=="REDLEAF" || lastHitText=="EXIT" || lastHitText=="THREE" || lastHitText=="LIZARD"||lastHitText=="SPIDER")
									{
										Destroy(hit.collider.renderer.gameObject);										
									}							
							
									numOfItermClicked--;
								
									// Clears the label first; both branches below refill it.
									if(miInc <= targetIterm)
									{
										labels[i].GetComponent<label>().SetLabelText(string.Empty,1);
									}																				
								
									// A label that still needs more of the same item keeps its
									// name, with the new count from NumToFindIterms. Otherwise it
									// takes the next name from the table. Example: with
									// targetIterm 8 and five labels, columns 0-4 fill the labels
									// at start, columns 5-7 refill labels as they empty, and after
									// that getLevelIndex returns its fixed 40.
									int num = labels[i].GetComponent<label>().NumToFind;
									if(num > 1)
									{
										int NumToFind = labels[i].GetComponent<label>().NumToFindIterms();
										labels[i].GetComponent<label>().SetLabelText(LabelText,NumToFind);															
										break;								
									}
									else
									{							
									itermTarget = 1;	
									int index = getLevelIndex();
									ObjNam = gameObject.GetComponent<listOfNames>().ObjNam[index];
									labels[i].GetComponent<label>().SetText(ObjNam);							
									break;							
									}
						
								}
							}	
						}
					}
				}
			}
		}
	}
	
	
	/// <summary>
	/// Reads the name index at row levelRandomNum, column miInc of the table for levelnum, then
	/// advances miInc. Once targetIterm columns are used, it returns 40 without advancing. A
	/// levelnum outside 1-10 yields 0 but still advances.
	/// </summary>
	int getLevelIndex()
	{
		int index = 0;
			
		if(miInc >= targetIterm)	
		{
			return 40;
		}
			
		if(levelnum == 1)
			index = gameObject.GetComponent<listOfNames>().level1[levelRandomNum,miInc] ;			
		else if(levelnum == 2)
			index = gameObject.GetComponent<listOfNames>().level2[levelRandomNum,miInc] ;
		else if(levelnum == 3)
			index = gameObject.GetComponent<listOfNames>().level3[levelRandomNum,miInc] ;
		else if(levelnum == 4)
			index = gameObject.GetComponent<listOfNames>().level4[levelRandomNum,miInc] ;
		else if(levelnum == 5)
			index = gameObject.GetComponent<listOfNames>().level5[levelRandomNum,miInc] ;
		else if(levelnum == 6)
			index = gameObject.GetComponent<listOfNames>().level6[levelRandomNum,miInc] ;
		else if(levelnum == 7)
			index = gameObject.GetComponent<listOfNames>().level7[levelRandomNum,miInc] ;
		else if(levelnum == 8)
			index = gameObject.GetComponent<listOfNames>().level8[levelRandomNum,miInc] ;
		else if(levelnum == 9)
			index = gameObject.GetComponent<listOfNames>().level9[levelRandomNum,miInc] ;	
		else if(levelnum == 10)
			index = gameObject.GetComponent<listOfNames>().level10[levelRandomNum,miInc] ;				
	
		miInc++;
		
		return index;				
	}
	
	
	/// <summary>
	/// One-time round setup, run from Update while Once is set. It starts the gameplay music, picks
	/// the table row, loads the quick-hint count, starts the countdown and spawns the room prefab.
	/// </summary>
	void beginningAssignNameToLabel()
	{		
    	sound.GetComponent<AudioSource>().audio.clip = _GameplayTune;
		sound.GetComponent<AudioSource>().audio.Play();		
		
		// The int overload of Random.Range excludes the upper bound, so the row is 0 to 14.
		levelRandomNum = Random.Range(0,15);
		
		CurrentQuickHintCount();	
		
		BegainnumCounts = true;
		
		miInc = 0;		
		
		selectedLevels = PlayerPrefs.GetInt("selectedLevel");
		
		// Each room 1-4 has its own spawn position. selectedLevels must be 1-4, since it also
		// indexes levelPrefabs with an offset of one.
		if(selectedLevels == 1)
		{
			prefabsPos = new Vector3(36.0f, 0.5f, 5.0f);
		}
		else if(selectedLevels == 2)
		{
			prefabsPos = new Vector3(30.0f, 0.0f, 0.0f);			
		}
		else if(selectedLevels == 3)
		{	
			prefabsPos = new Vector3(30.0f, 0.0f, 3.8f);	
		}
		else if(selectedLevels == 4)
		{
			prefabsPos = new Vector3(31.23f, -1.2f, 2.175f);						
		}		
		
		CurrentlevelPrefab = Instantiate(levelPrefabs[selectedLevels-1] , prefabsPos , transform.rotation) as GameObject ;
		
		_loadingScreen.gameObject.SetActive(false);
		
		loadngFlag = false;
		
		visibleGUIText(true);
		
		assignTimeLabel = true;
		
		// Sets levelnum, targetIterm and the remaining count now, so the HUD shows them during the
		// countdown. BegainCountDown calls it again when the countdown ends.
		levelAspects();
		
	}
	
	/// <summary>
	/// Runs once after the countdown ends, unless the instruction page is up. It starts TimeCount
	/// at 90 and gives every label its first name. assignTimeLabel is set only by the setup, so a
	/// recovery countdown does not refill the labels.
	/// </summary>
	void startGameTimeAndLabel()
	{
		if(!BegainnumCounts)
		{
			if(!instructionPage)
			{
				if(assignTimeLabel)
				{
					_timeGamePlay.GetComponent<TimeCount>().startCount(90);
					for (int i = 0; i < labels.Length; i++) {
				
						int index = getLevelIndex();
						ObjNam = gameObject.GetComponent<listOfNames>().ObjNam[index];
						labels[i].GetComponent<label>().SetText(ObjNam);
			   
					}					
					timePupFlag = true;
					assignTimeLabel = false;
				}
			}
		}
	}
	
	/// <summary>
	/// Fires once per level. onceforLevelCompleteFlag is set by levelAspects and cleared here, so
	/// the zero count left by Start or a reset does not trigger it.
	/// </summary>
	void isCompleted()
	{
		
		if (numOfItermClicked == 0  && levelCompleted == false &&onceforLevelCompleteFlag) 
		{
			
			sound.GetComponent<sounds>().audioLevelComplete();
			
			// Level 10 of a room goes to the room-complete screen and sets stageCompletes; other
			// levels go to the level-complete screen.
			if(levelnum == 10)
			{
				levelCompleted = false;
				stageCompletes = true;				
				OnClickEffectFinishing();
				_ScreenMag.LoadScreen("GuiRoomComplete");
			}
			else
			{
				_ScreenMag.LoadScreen("GuiLevelComplete");
			}
			
			calculateStars();
			
			OnClickEffectFinishing();
				
			UnlockLevels();
			
			_timeGamePlay.GetComponent<TimeCount>().stopCountTime();
			
			onceforLevelCompleteFlag = false;
			
		}
		
	}
	

	/// <summary>
	/// Acts only after level 10. Finishing room 1, 2 or 3 calls UnLockBedRoom, UnLockStoreRoom or
	/// UnLockOfficeRoom respectively; room 4 unlocks nothing.
	/// </summary>
	void UnlockLevels()
	{
	
		if(levelnum == 10)
		{
			if(selectedLevels == 1)
			{	
				_levelSelPage.GetComponent<levelSelection>().UnLockBedRoom();
			}
			else if(selectedLevels == 2)
			{
				_levelSelPage.GetComponent<levelSelection>().UnLockStoreRoom();
			
			}
			else if(selectedLevels == 3)
			{
				_levelSelPage.GetComponent<levelSelection>().UnLockOfficeRoom();
				
			}
			
		}
		
	}
	
	public int CurrentParternNumber()
	{
		return selectedLevels;		
	}
	
	/// <summary>
	/// Maps TimeCount.countTime to stars: above 50 gives 3, above 30 gives 2, above 15 gives 1, and
	/// anything else gives 0. For example, 42 gives 2, and exactly 50 also gives 2.
	/// </summary>
	void calculateStars()
	{
		int TimeComplete = _timeGamePlay.GetComponent<TimeCount>().countTime();
		
		if(TimeComplete > 50)
		{	
		   // 3 stars
		   miNumStar = 3 ;				   
		}  
		else if(TimeComplete > 30)
		{
			//2 stars
			miNumStar = 2 ;
		}
		else if(TimeComplete > 15)
		{
			//1 stars
			miNumStar = 1 ;
		}
		else
		{
			miNumStar = 0;
		}
		
	}
	
	/// <summary>
	/// Uses the same thresholds, but also returns the star count to the caller.
	/// </summary>
	public int calculateStars(bool state)
	{
		int TimeComplete = _timeGamePlay.GetComponent<TimeCount>().countTime();
		
		if(TimeComplete > 50)
		{	
		   // 3 stars
		   miNumStar = 3 ;				   
		}  
		else if(TimeComplete > 30)
		{
			//2 stars
			miNumStar = 2 ;
		}
		else if(TimeComplete > 15)
		{
			//1 stars
			miNumStar = 1 ;
		}
		else
		{
			miNumStar = 0;
		}
		
		
		return miNumStar;		
	}
	
	/// <summary>
	/// Adds one to the current room's saved completed-level counter. levelAspects reads that
	/// counter back as levelnum, so it must run before NextlevelButton's rebuild for the next level
	/// to load.
	/// </summary>
	public void canChangeToNextLevel()
	{
		
		Debug.Log("Yep");
		
		int lScoreCount = 0;
		
		if(selectedLevels == 1 )
		{
			lScoreCount = PlayerPrefs.GetInt("hallCompledLvl");                                     
			lScoreCount++;
			
			PlayerPrefs.SetInt("hallCompledLvl",lScoreCount);			
		}
		else if(selectedLevels == 2)
		{
			lScoreCount = PlayerPrefs.GetInt("bedCompledLvl");                                     
			lScoreCount++;
			
			PlayerPrefs.SetInt("bedCompledLvl",lScoreCount);					
		}
		else if(selectedLevels == 3)
		{
			lScoreCount = PlayerPrefs.GetInt("storeCompledLvl");                                     
			lScoreCount++;
			
			PlayerPrefs.SetInt("storeCompledLvl",lScoreCount);			
		}
		else if(selectedLevels == 4)
		{
			lScoreCount = PlayerPrefs.GetInt("officeCompledLvl");                                     
			lScoreCount++;
			
			PlayerPrefs.SetInt("officeCompledLvl",lScoreCount);			
		}
		  
		
	}
	
	/// <summary>
	/// timePupFlag makes the time-up screen load once per timer run. startGameTimeAndLabel and
	/// RecoverNow set it again.
	/// </summary>
	void timesUp()
	{
		if(_timeGamePlay.GetComponent<TimeCount>().isTimeOver() == true && timePupFlag == true)
		{
			sound.GetComponent<sounds>().audioTimeOut();
			_ScreenMag.LoadScreen("GuiTimeUp");
			timePupFlag = false;
		}		
		
	}
	
	
	/// <summary>
	/// levelnum is the room's saved counter, read straight from PlayerPrefs. A room never played
	/// gives 0, which leaves targetIterm unchanged (5 after Start). Level 1 asks for 8 items, level
	/// 2 for 13, then two more per level up to 27 at level 9, and 30 at level 10.
	/// </summary>
	void levelAspects()
	{
	
		if(selectedLevels == 1)
		{
			levelnum = PlayerPrefs.GetInt("hallCompledLvl");					
		}
		else if(selectedLevels == 2)
		{
			levelnum = PlayerPrefs.GetInt("bedCompledLvl");					
		}
		else if(selectedLevels == 3)
		{
			levelnum = PlayerPrefs.GetInt("storeCompledLvl");					
		}
		else if(selectedLevels == 4)
		{
			levelnum = PlayerPrefs.GetInt("officeCompledLvl");					
		}
		
		levelText.GetComponent<TextMesh>().text = levelnum + "/10";
				
			
		if(levelnum == 1)
		{
			targetIterm = 8 ;
		}																						
		else if(levelnum == 2)
		{			
			targetIterm = 13;
		}								
		else if(levelnum == 3)
		{								
			targetIterm = 15;
		}
		else if(levelnum == 4)
		{
			targetIterm = 17;	
		}												
		else if(levelnum == 5)
		{			
			targetIterm = 19;					
		}
		else if(levelnum == 6)
		{				
			targetIterm = 21;															
		}											
		else if(levelnum == 7)
		{			
			targetIterm = 23;								
		}
		else if(levelnum == 8)
		{			
			targetIterm = 25;						
		}
		else if(levelnum == 9)
		{
			targetIterm = 27;
		}
		else if(levelnum == 10)
		{
			targetIterm = 30;
		}							
				
		
		// Resets the remaining count and arms the one-shot completion check.
		numOfItermClicked = targetIterm;  
		
		onceforLevelCompleteFlag = true;
		
	}
	
	void OnClickEffect(Vector3 pos) {
    	Instantiate(firework, pos, Quaternion.identity);
	}


    /// <summary>
    /// Spawns three finishing fireworks at fixed world positions.
    /// </summary>
    void OnClickEffectFinishing() {
		Instantiate(FinishFirework, new Vector3(19.0f,  2.0f,0.0f), Quaternion.identity);
		Instantiate(FinishFirework, new Vector3(25.0f,  2.0f,0.0f), Quaternion.identity);
		Instantiate(FinishFirework, new Vector3(22.0f,  2.0f,0.0f), Quaternion.identity);
	}

	/// <summary>
	/// Once the hint wait is done, finds the first label with a name other than "-" that matches an
	/// unclicked Id child of the level prefab. It puts the arrow one unit above that child facing
	/// the camera, and zooms both cameras to 35. Setting callHintOnce to false ends the search in
	/// both loops.
	/// </summary>
	void HintEffect()
	{
		if(showHint)
		{					
   
			if(callHintOnce && !StartScaling && isHintProgressCompleted)
			{
				
				// Clears the click lock that HintBtn set for the wait.
				stopMove = false;
       			
				for (int i = 0; i < labels.Length && callHintOnce; i++) {
					
					string CheckLabel =  labels[i].GetComponent<label>().CurrentItermName();
					
					if(CheckLabel != "-")
					{
					foreach(Transform child in CurrentlevelPrefab.transform)
					{
					
						if (child.GetComponent<Id>()) 
						{
						
							if(child.GetComponent<Id>().isClicked())
							{
								continue;
							}
						
							string ObjectId = child.GetComponent<Id>().getID();
						
							if(CheckLabel == ObjectId)
							{
														
								sound.GetComponent<sounds>().audioHint();
								
								_HintArrow.renderer.enabled = true;
								Vector3 Position = child.position;
								Position.y = Position.y + 1.0f; 
								_HintArrow.transform.position =  Position;
								mfIntialYpos = Position.y;
								_HintArrow.transform.LookAt(_mainCamera.transform.position);
								callHintOnce = false;
								_mainCamera.transform.LookAt(_HintArrow.transform);
								_mainCamera.fieldOfView = 35.0f;
								_hintCamera.fieldOfView = 35.0f;
								break;
							}
						}
					}
					}
				}
				 
			}
			
			// Bobs the arrow every frame while the hint is shown. PingPong of time*0.5 over 0.3
			// moves it between its base height and 0.3 above, one round trip every 1.2 seconds.
			_HintArrow.transform.position = new Vector3(_HintArrow.transform.position.x, mfIntialYpos + Mathf.PingPong (Time.time*0.5f, 0.3f), _HintArrow.transform.position.z);
			
		}
		
	}
	/// <summary>
	/// HintEffect places no arrow until this flag is true.
	/// </summary>
	public void processCompletesForHint(bool state)
	{
		isHintProgressCompleted = state;
	}
	
	/// <summary>
	/// Called on every find, so any hint on screen ends when the player finds an item.
	/// </summary>
	void resetHint()
	{
        _HintArrow.renderer.enabled = false;
		
        showHint = false;		
		
	    callHintOnce = false;	
		
		isHintProgressCompleted = false;
			
	}
	
	/// <summary>
	/// Caches the saved quick-hint count. QuickHintFlag is true when at least one is left.
	/// </summary>
	public void CurrentQuickHintCount()
	{
		
		miQuickHintCount = PlayerPrefs.GetInt("quickHint");
		
		if(miQuickHintCount < 1)
		{
			QuickHintFlag = false;
			 			
		}
		else
		{
			QuickHintFlag = true;
		}
	}
	
	/// <summary>
	/// Adds miHintShopCount to the saved quick-hint count and refreshes the cache.
	/// </summary>
	public void setQuickHintCount()
	{
		
		CurrentHint = PlayerPrefs.GetInt("quickHint") +  miHintShopCount;
			
		PlayerPrefs.SetInt("quickHint",CurrentHint);
		
		CurrentQuickHintCount();
		
		
	}
	
	/// <summary>
	/// Frame-counted countdown, so its length depends on frame rate. Frames 1-30 show Ready, from
	/// frame 61 Go replaces it, and after frame 90 both hide and play begins. Frames 31-60 change
	/// nothing, so Ready stays up. stopMove blocks clicks throughout.
	/// </summary>
	void BegainCountDown()
	{
		if(BegainnumCounts)
		{
			stopMove = true;
			
			numCounts++;						
			
			if(numCounts <= 30)
			{
				
				if(!_Ready.activeSelf)
				_Ready.SetActive(true);    
				if(_Go.activeSelf)
					_Go.SetActive(false);
       
			}
			
			if(numCounts > 60)
			{
				
       			if(!_Go.activeSelf)			
					_Go.SetActive(true);        		
				if(_Ready.activeSelf)
					_Ready.SetActive(false);
			}		
			
			
			if(numCounts > 90)
			{
				
				_Go.SetActive(false);
				
				_Ready.SetActive(false);
				
				// After RecoverNow the round resumes as it was: levelAspects is skipped, so the
				// remaining count and labels are kept.
				if(RecoverNowEntryFlag)
				{
					RecoverNowEntryFlag = false;
					numCounts = 0;
					BegainnumCounts = false;					
				    stopMove = false;
					Debug.Log("GuiGamePlay");
					_ScreenMag.LoadScreen("GuiGamePlay");
					return ;
				}
				
				// Rereads level data, which also resets the remaining count to targetIterm.
				levelAspects();
				
				// Room 1 level 1 shows the instruction page first. InstructionStart releases it,
				// and startGameTimeAndLabel then starts the timer.
				if(selectedLevels == 1 && levelnum == 1)
       			{
       				
					
					stopMove = true;
					instructionPage = true;
					_ScreenMag.LoadScreen("GuiInstruction");
					Debug.Log("GuiInstruction");
					BegainnumCounts = false;				
					numCounts = 0 ;
					
				
				}
				else
				{
					numCounts = 0;
					BegainnumCounts = false;															
				    	stopMove = false;
				    	Debug.Log("GuiGamePlay");
					_ScreenMag.LoadScreen("GuiGamePlay");
				}
				
				
			}
		}
	}
	
	/// <summary>
	/// Restarts TimeCount at 90 and replays the countdown, which then returns to gameplay through
	/// RecoverNowEntryFlag. timePupFlag is rearmed so a second time-out is caught.
	/// </summary>
	public void RecoverNow()
	{
		_timeGamePlay.GetComponent<TimeCount>().startCount(90);
		RecoverNowEntryFlag = true;
		RecoverNowFlag = false;
		timesUpFlag =  false;
		stopMove  = false;
		timePupFlag = true;
		StartScaling = false;
		ScaleInSpring = 0.6f;
		velocity = 0f;
		numCounts = 0;
		BegainnumCounts = true;		
	}
	
	/// <summary>
	/// Ignored while a hint is showing. Locks clicks, shows the progress object and starts a 15
	/// progressBar wait. The arrow appears only after processCompletesForHint(true).
	/// </summary>
	public void HintBtn()
	{
		if(showHint == false)
		{
			
			stopMove = true;
			showHint = true;
			callHintOnce = true;
			_HintProgress.active = true;
			gameObject.GetComponent<progressBar>().timeProgressInit(15f);
							
		}
	}
	
	/// <summary>
	/// Skips the wait by marking hint progress done, then spends one saved quick hint and refreshes
	/// QuickHintFlag.
	/// </summary>
	public void QuickHintBtn()
	{
		if(showHint==false)
		{
			
			
			showHint = true;
			callHintOnce = true;
			isHintProgressCompleted = true;
			miQuickHintCount--;
			PlayerPrefs.SetInt("quickHint",miQuickHintCount);
			CurrentQuickHintCount();			
		}
	}
	
	/// <summary>
	/// Pauses the timer and locks clicks, then opens the store with gameplay recorded as the screen
	/// to return to. GamePlayStoreBack undoes the lock.
	/// </summary>
	public void QuickHintDisableBtn()
	{
		if(showHint==false)
		{
			stopMove = true;
			mbStoreFlag = true;
			_timeGamePlay.GetComponent<TimeCount>().stopCountTime();
			_ScreenMag.PreviousScreen = "GuiGamePlay";
			_ScreenMag.LoadScreen("GuiStore");
			
			
		}
	}
	
	public int GetExistingQuickHintCount()
	{
		miQuickHintCount = PlayerPrefs.GetInt("quickHint");		
		return miQuickHintCount;
	}
	
	void OnGUI()
	{
		if(loadngFlag)
		{
	
		}
		
	}
	
	/// <summary>
	/// Returning from the store clears the lock and calls TimeCount.resetTime.
	/// </summary>
	public void GamePlayStoreBack()
	{
		mbStoreFlag = false;
		stopMove = false;		
		_timeGamePlay.GetComponent<TimeCount>().resetTime();
	
	}
	
	
	/// <summary>
	/// Ends the instruction-page hold, so startGameTimeAndLabel can start the timer and fill the
	/// labels on the next frame.
	/// </summary>
	public void InstructionStart()
	{
		numCounts = 0;
		BegainnumCounts = false;
		stopMove = false;																				
		instructionPage = false;
		
				
	}
	
	public void SetExtra90Sec()
	{
		
		RecoverNowFlag = true;
		
		
	}
	
	public void resetAniScalingGUI()
	{
		
		StartScaling = false;
		ScaleInSpring = 0.6f;
		velocity = 0f;
		numOfItermClicked = 0;
		
	}
	
	void visibleGUIText(bool _State)
	{
		timeText.renderer.enabled = _State;
		
		targetText.renderer.enabled = _State;
		
		levelText.renderer.enabled = _State;	
	}
	
	/// <summary>
	/// Tears down the round: menu music, timer stopped, HUD zeroed, cameras back to their default
	/// view, prefab destroyed, and labels and hint cleared. It deactivates this object, so Update
	/// stops until it is enabled again, and sets Once so the next activation builds a new round.
	/// The argument picks the level selection page or the menu page.
	/// </summary>
	public void resetForHomePage(bool isLevelselection)
	{
		
		RecoverNowFlag = false;
		
		RecoverNowEntryFlag = false;
		
    	sound.GetComponent<AudioSource>().audio.clip = _menuTune;
		sound.GetComponent<AudioSource>().audio.Play();		
				
		_timeGamePlay.GetComponent<TimeCount>().stopCountTime();
				
		_timeGamePlay.GetComponent<TimeCount>().TimeText();
		
		targetText.GetComponent<TextMesh>().text = "0";
			
		timeText.GetComponent<TextMesh>().text = "0";
					
		_mainCamera.transform.rotation = Quaternion.Euler(14.0f, -180.0f, -3.051758e-05f);
		
		_mainCamera.fieldOfView = 75.0f;
		
		_hintCamera.fieldOfView = 75.0f;
		
		Destroy(CurrentlevelPrefab);
				
		miInc = 0;
	
		_HintArrow.renderer.enabled = false;

		Once = true;
		
		gameObject.active = false;
		
		resetGUIs();
		
		if(isLevelselection)
		{
			_levelSelPage.active = true;
		}
		else
		{				
			_menuPage.active = true;
		}
		
		for (int i = 0; i < labels.Length; i++) {
							
			labels[i].GetComponent<label>().ResetWord();				
			
		}
			
		gameObject.GetComponent<progressBar>().ResetAndStopProgress();
		
		resetHint();
		
		numCounts = 0;
		
		onceforLevelCompleteFlag = false;	
		
		resetAniScalingGUI();
		
		instructionPage = false;
		
		visibleGUIText(false);
		
		loadngFlag = true;
		
	}
	
	/// <summary>
	/// Clearing BegainnumCounts stops any countdown in progress.
	/// </summary>
	void resetGUIs()
	{
			
		BegainnumCounts = false;
	
		stageCompletes = false;
		
		timesUpFlag =  false;	
		
		levelCompleted =  false;
	
		mbStoreFlag = false;
		
	}
	
	/// <summary>
	/// Clears the current level but leaves this object active. Setting Once makes the next Update
	/// run the full setup again, with levelnum reread from PlayerPrefs.
	/// </summary>
	public void NextlevelButton()
	{
	
		_timeGamePlay.GetComponent<TimeCount>().TimeText();
				
		onceforLevelCompleteFlag = false;
				
		_mainCamera.transform.rotation = Quaternion.Euler(14.0f, -180.0f, -3.051758e-05f);
		
		_mainCamera.fieldOfView = 75.0f;
		
		_hintCamera.fieldOfView = 75.0f;
		
		Destroy(CurrentlevelPrefab);
				
		miInc = 0;
		
		_HintArrow.renderer.enabled = false;
		
		gameObject.GetComponent<progressBar>().ResetAndStopProgress();
		
		resetHint();
		
		Once = true;
		
		for (int i = 0; i < labels.Length; i++) {
							
			labels[i].GetComponent<label>().ResetWord();				
			
		}
		
		
		
	}
	
	/// <summary>
	/// Calls getRespectiveMaterial on every Id child of the level prefab.
	/// </summary>
	void assignRespectiveMatToAll()
	{		
	
	
		foreach(Transform child in CurrentlevelPrefab.transform)
		{
		
			if (child.GetComponent<Id>()) 
			{
					
				child.GetComponent<Id>().getRespectiveMaterial();
						
			}
		}
	
	}
	
	
	
	
}
