using UnityEngine;

/// <summary>
/// A tappable item on a screen; GUIItemsManager finds it by its object's name.
/// </summary>
public class GUIItem : MonoBehaviour
{
	// A disabled item ignores taps.
	public	bool			mbDisabled			= false;
}
