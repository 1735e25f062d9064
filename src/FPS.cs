using UnityEngine;

public class FPS : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Caps rendering at 60 frames per second for the whole application.
		Application.targetFrameRate = 60;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
