/*
 * Adapts an orthographic scene laid out for a reference aspect ratio to the current screen, once,
 * in Start. It derives mfMultiplier as the current width over height divided by
 * mfOriginalScreenRatio, and shrinks every listed camera's orthographic size by it. It then moves
 * or rescales each assigned group of objects so that edge-anchored objects keep their distance
 * from their own edge. All boundaries are read from _ReferenceCamera before any camera is resized,
 * so _ReferenceCamera must be assigned.
 */
using UnityEngine;

public class ScreenAdjust : MonoBehaviour {

	public Camera[] _CameraArray;
	public GameObject[] _GameObjectArrayUp;
	public GameObject[] _GameObjectArrayCenter;
	public GameObject[] _GameObjectArrayDown;
	public GameObject[] _GameObjectArrayLeft;
	public GameObject[] _GameObjectArrayRight;
	public GameObject[] _GameObjectScaleCenter;
	public GameObject[] _GameObjectScaleYAndSetTile;

	public Camera _ReferenceCamera;

	private float mfOriginalScreenRatio					= 1.3333334f;
	private float mfMultiplier							= 1.0f;

	private float RefYUpperBoundary						= 7.0f;
	private float RefYLowerBoundary						= 7.0f;
	private float RefXLeftBoundary						= 7.0f;
	private float RefXRightBoundary						= 7.0f;

	// Use this for initialization
	void Start () 
	{
		// The reference half-height seeds every boundary, so the reference view starts as a square
		// of plus or minus that size before the horizontal pair is widened by the multiplier.
		RefYUpperBoundary 		= _ReferenceCamera.orthographicSize;
		RefYLowerBoundary 		= -1 * RefYUpperBoundary;
		RefXLeftBoundary 		= -1 * RefYUpperBoundary;
		RefXRightBoundary 		= RefYUpperBoundary;

		float lfCurrScreenRatio					= (float)Screen.width /(float)Screen.height;

		// Example: on a 1920x1080 screen the ratio is about 1.778, giving a multiplier of about
		// 1.333. A screen matching the reference ratio gives exactly 1 and leaves everything
		// unchanged.
		mfMultiplier							= lfCurrScreenRatio / mfOriginalScreenRatio;

		RefXLeftBoundary 						*= mfMultiplier;
		RefXRightBoundary 						*= mfMultiplier;


		// Collect all Camera and update the Orthographic size
		for(int i = 0; i < _CameraArray.Length;i++)
		{
			_CameraArray[i].orthographicSize	/=  mfMultiplier;
		}

		// Game Object UP
		for (int i = 0; i < _GameObjectArrayUp.Length; i++)
		{
			Vector3 lvtempPos 					= _GameObjectArrayUp[i].transform.localPosition;

			float lfValu 						= RefYUpperBoundary - lvtempPos.y ;
			float lfNewRefUpperBoundary 		= RefYUpperBoundary / mfMultiplier;

			// Keeps the gap to the top edge. With size 5, y 4 and multiplier 1.333, the gap is 1
			// and the new top is 3.75, so y becomes 2.75.
			lvtempPos.y 						= (lfNewRefUpperBoundary - lfValu);
			_GameObjectArrayUp[i].transform.localPosition 	= lvtempPos;
		}

		// Game Object Down
		for (int i = 0; i < _GameObjectArrayDown.Length; i++)
		{
			Vector3 lvtempPos 					= _GameObjectArrayDown[i].transform.localPosition ;

			float lfValu 						= lvtempPos.y - RefYLowerBoundary;
			float lfNewRefYLowerBoundary 		= RefYLowerBoundary / mfMultiplier;

			lvtempPos.y 						= lfNewRefYLowerBoundary + lfValu;
			_GameObjectArrayDown[i].transform.localPosition 	= lvtempPos;
		}

		// Game Object Left
		for (int i = 0; i < _GameObjectArrayLeft.Length; i++)
		{
			Vector3 lvtempPos 					= _GameObjectArrayLeft[i].transform.position;

			// The offset from the already widened left boundary is kept and re-applied against
			// that boundary times the multiplier. This group works in world space, unlike the Up
			// and Down groups.
			float lfValu 						= lvtempPos.x - RefXLeftBoundary;
			float lfNewRefXLeftBoundary 		= RefXLeftBoundary * mfMultiplier;

			lvtempPos.x 						= lfNewRefXLeftBoundary + lfValu;
			_GameObjectArrayLeft[i].transform.position 	= lvtempPos;
		}

		// Game Object Right
		for (int i = 0; i < _GameObjectArrayRight.Length; i++)
		{
			Vector3 lvtempPos 					= _GameObjectArrayRight[i].transform.position;

			float lfValu 						= RefXRightBoundary -  lvtempPos.x;
			float lfNewRefXLeftBoundary 		= RefXRightBoundary * mfMultiplier;

			lvtempPos.x 						= lfNewRefXLeftBoundary - lfValu;
			_GameObjectArrayRight[i].transform.position 	= lvtempPos;
		}


		// Game Object Center
		for (int i = 0; i < _GameObjectArrayCenter.Length; i++)
		{
			Vector3 lvtempPos 					= _GameObjectArrayCenter[i].transform.localPosition;

			lvtempPos 							/= mfMultiplier;

			_GameObjectArrayCenter[i].transform.localPosition 	= lvtempPos;
		}


		// Game Object Scale Center
		for (int i = 0; i < _GameObjectScaleCenter.Length; i++)
		{
			Vector3 lvtempPos 					= _GameObjectScaleCenter[i].transform.localScale;

			lvtempPos.x 						= lvtempPos.x * mfMultiplier;

			_GameObjectScaleCenter[i].transform.localScale 	= lvtempPos;
		}

		// Game Object Scale Y and set tiling
		for (int i = 0; i < _GameObjectScaleYAndSetTile.Length; i++)
		{
			Vector3 lvtempPos 					= _GameObjectScaleYAndSetTile[i].transform.localScale;

			// The texture's vertical tiling below is divided by the same factor, so tiling follows
			// the new Y scale.
			lvtempPos.y 						= lvtempPos.y / mfMultiplier;

			_GameObjectScaleYAndSetTile[i].transform.localScale  	= lvtempPos;


			Vector2 lvtempMatPos;
			lvtempMatPos = _GameObjectScaleYAndSetTile[i].renderer.material.mainTextureScale;
			lvtempMatPos.y = lvtempMatPos.y / mfMultiplier;
			_GameObjectScaleYAndSetTile[i].renderer.material.mainTextureScale = lvtempMatPos;
		}
	}
}
