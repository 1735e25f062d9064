/*
 * Keeps a string identifier and a selected flag for its object, and saves the renderer's starting
 * material at Start so getRespectiveMaterial can put it back later.
 */
using UnityEngine;

public class Id : MonoBehaviour {
	public string _id;
	Material initialMat;
	bool isSelected;
	
	// Use this for initialization
	void Start () {
		isSelected = false;
		if(gameObject.renderer)
		{
			initialMat = gameObject.renderer.material;
		}
	}

	public string getID()
	{
		return _id;
	}

	public void getRespectiveMaterial()
	{
		if(gameObject.renderer)
		{
			gameObject.renderer.material = initialMat;
		}
	}

	public bool isClicked()
	{
		return isSelected;
	}

	public void Selected()
	{
		isSelected = true;
	}
}
