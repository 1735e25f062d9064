using UnityEngine;

public class commonDatas : MonoBehaviour {
	
	public bool loadingScreen;
		
	// Use this for initialization
	void Start () {
		// Start clears the flag, overriding any value set in the inspector.
		loadingScreen = false;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public bool getLoadingFlag()
	{
		return loadingScreen;
	}
	
	public void setLoadingFlag(bool staticLoadingBar)
	{
		loadingScreen = staticLoadingBar;
	}
	
}
