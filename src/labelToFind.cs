/*
 * Flips its object about the x axis in half turns, using a CRotateFromTo on a helper object that
 * Start creates, so Start must run before RotateOnce.
 */
using UnityEngine;

public class labelToFind : MonoBehaviour {
	
	GameObject actionObj;	
	int miActiveSide = 0;
	bool alreadyRotated = false;
	bool canRotate = true;

	// Use this for initialization
	void Start () {
		
		miActiveSide =  0;
		alreadyRotated = false;
		actionObj = new GameObject();
		actionObj.AddComponent<CRotateFromTo>();
		
	}
		
	// Update is called once per frame
	void Update () {
					
	}
	
	/// <summary>
	/// The first call turns from 0 to -180 and reports side 0; the next turns from -180 to -360 and
	/// reports side 1, alternating from then on.
	/// </summary>
	public void RotateOnce()
	{
		CRotateFromTo act = actionObj.GetComponent<CRotateFromTo>();
		if(!alreadyRotated)
		{
		act.actionWith( gameObject, new Vector3(0, 0, 0), new Vector3(-180, 0, 0), 0.5f);
		canRotate = false;
		alreadyRotated = !alreadyRotated;
		miActiveSide = 0;
		}
		else
		{
		act.actionWith( gameObject, new Vector3(-180, 0, 0), new Vector3(-360, 0, 0), 0.5f);
		alreadyRotated = !alreadyRotated;
		miActiveSide = 1;
		}
		act.runAction();
	}
	
	public int activeSides()
	{
		return miActiveSide;
	}
	

}
