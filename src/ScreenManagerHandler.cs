/*
 * Keeps a duplicate-free list of screen manager objects in the order they were added. It switches
 * input on each object's ScreenManager component, either by group or only for the last one added.
 */
using UnityEngine;
using System.Collections;

//-------------------------------------------------------------
public class ScreenManagerHandler : MonoBehaviour {
	/// <summary>
	/// Mirrors the list size; only Add and Remove change it.
	/// </summary>
	public int _ScreenManagerCount;
	private ArrayList _ScreenManagerArray = new ArrayList();

	//-------------------------------------------------------------
	private void Start() {
	}

	//-------------------------------------------------------------
	public void AddScreenManager(GameObject pScreenManager) {
		// A linear scan means adding the same object again leaves the list and count unchanged.
		bool aFound = false;
		foreach( GameObject aObject in _ScreenManagerArray) {
			if ( aObject == pScreenManager) {
				aFound = true;
			}
		}
		if ( aFound == false) {
			_ScreenManagerCount ++;
			_ScreenManagerArray.Add(pScreenManager);
		}
	}
	
	//-------------------------------------------------------------
	public void RemoveScreenManager(GameObject pScreenManager) {
		bool aFound = false;
		foreach( GameObject aObject in _ScreenManagerArray) {
			if ( aObject == pScreenManager) {
				aFound = true;
			}
		}
		if ( aFound == true) {
			_ScreenManagerCount --;
			_ScreenManagerArray.Remove(pScreenManager);
		}
	}

	public void SetActiveScreenManagerGroup(string[] pGroups)
	{
		foreach (GameObject aObj in _ScreenManagerArray) {
			ScreenManager aScreenManager = aObj.GetComponent<ScreenManager>();
			bool aActiveGroup = false;
			// A manager matches if its group equals any entry, so an empty array disables input on
			// all of them.
			for(int a=0; a<pGroups.Length; a++)
			{
				if( aScreenManager._ScreenManagerGroup == pGroups[a])
				{
					aActiveGroup = true;
				}
			}
			if(aActiveGroup)
			{
				aObj.GetComponent<ScreenManager>().EnableInput();
			}
			else
			{
				aObj.GetComponent<ScreenManager>().DisableInput();
			}
		}
	}

	public void SetActiveTheLastScreenManager()
	{
		int start=_ScreenManagerArray.Count;
		int aCount=0;
		// Only index Count-1 gets input; with three entries, index 2 is enabled and 0 and 1 are
		// disabled.
		foreach (GameObject aObj in _ScreenManagerArray){
			if(aCount == start-1)
			{
				aObj.GetComponent<ScreenManager>().EnableInput();
			}
			else
			{
				aObj.GetComponent<ScreenManager>().DisableInput();
			}
			aCount++;
		}
	}

	// Update is called once per frame
	private void Update() {
	
	}
}
