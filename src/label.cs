/*
 * Shows an item name on one of two TextMesh children and remembers the last name set. It writes to
 * the first child when labelToFind reports one active side and to the second otherwise. SetText
 * rotates the label once before choosing the side, while SetLabelText does no rotation and does
 * not use its itermTarget argument.
 */
using UnityEngine;

public class label : MonoBehaviour {

	public string _ItermName;
	public int NumToFind;
	string msCurrentItermName;
	public GameObject[] childs;
	int selectedLevels;
	
	// Use this for initialization
	void Start () {
		selectedLevels = 0;
		// childs needs at least two entries that each carry a TextMesh, or this indexing throws.
		childs[0].GetComponent<TextMesh>().text = "";
		childs[1].GetComponent<TextMesh>().text = "";
		NumToFind = 1;
		msCurrentItermName = _ItermName;
	}

	public void SetText(string SetTextToBoard)
	{
		isFindTargetIterms(SetTextToBoard);
		gameObject.GetComponent<labelToFind>().RotateOnce();
		int num = gameObject.GetComponent<labelToFind>().activeSides();
		if(num == 1)			
			childs[0].GetComponent<TextMesh>().text = SetTextToBoard;
		else 			
			childs[1].GetComponent<TextMesh>().text = SetTextToBoard;
		
		msCurrentItermName = SetTextToBoard;		
	}	
	
	public void SetLabelText(string SetTextToBoard,int itermTarget)
	{
		int num = gameObject.GetComponent<labelToFind>().activeSides();
		if(num == 1)			
			childs[0].GetComponent<TextMesh>().text = SetTextToBoard;
		else 			
			childs[1].GetComponent<TextMesh>().text = SetTextToBoard;
		
		msCurrentItermName = SetTextToBoard;
	}	
	
	
	public string CurrentItermName()
	{
		return msCurrentItermName;
	}
	
	/// <summary>
	/// The count is decremented before it is returned, so the first call after Start or SetText
	/// returns 0.
	/// </summary>
	public int NumToFindIterms()
	{
		NumToFind--;
		return NumToFind;
	}	
	
	public void ResetWord()
	{
		childs[0].GetComponent<TextMesh>().text = "";
		childs[1].GetComponent<TextMesh>().text = "";		
	}

	void isFindTargetIterms(string SetTextToBoard)
	{		
		NumToFind = 1;
	}

}
