/*
 * Camera control for a 3D view. A two-finger pinch changes the main camera's field of view, which
 * is mirrored to the hint camera, and a mouse or single-finger drag rotates the main camera.
 * Everything runs only while labelManager.stopTransation on _levelManager returns true. Pinch
 * state, meaning the start distance and start FOV, is captured on the first moving frame and reset
 * when any touch ends. During a drag, the speed and yaw limits are recomputed from the current FOV
 * before the rotation is clamped.
 */
using UnityEngine;

public class threeDimessionView : MonoBehaviour 
{
	public Camera _mainCamera;
	public Camera _hintCamera;
	public GameObject _levelManager;

	public float _TransYSpeed											= 30.0f;
	public float _RotateXSpeed											= 30.0f;

	public float _maxiumZoomIn											= 75.0f;
	public float _minumZoomIn											= 30.0f;
	
	public float _maxiumTransIn											= 5.0f;
	public float _minumTransIn											= 0.0f;
	
	public float _minumRotateIn											= 130.0f;
	public float _maxiumRotateIn										= 232.0f;

	public float _zoomSpeed												= 0.3f;

	public float _controlTransMove										= 0.5f;

	private float	_CheckDistance, mfbeginTouchDistance, mfCameraIntialFieldOfView, disBetTwoTouch; 
	private float	cameraFOV, differenceMinMaxZoom;
	private bool	clickedForTransRotate, mbClickedForScale,mbForZoomIntialDis;

	// Use this for initialization
	void Start () 
	{
		clickedForTransRotate 							= false;
		mbClickedForScale 								= false;
		mfbeginTouchDistance 							= 0.0f;
		disBetTwoTouch 									= 0.0f;
		
		mfCameraIntialFieldOfView 						= 0.0f;
		
		cameraFOV 										= 0.0f;
		differenceMinMaxZoom 							= 0.0f;

		mbForZoomIntialDis								= true;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(_levelManager.GetComponent<labelManager>().stopTransation())
		{

		#region Touch Section
		Touch[] myTouches 									= Input.touches;
		
		for(int i = 0 ; i < Input.touchCount ; i++)
		{
			// Two or more touches switch to pinch mode, which blocks the drag branch below until a
			// touch ends.
			if(Input.touchCount >=2)
			{
				mbClickedForScale							= true ;
				clickedForTransRotate						= false;
			}
			if(Input.touchCount >=2)
			{
				Touch firstTouch 							= Input.GetTouch(0);
				Touch SecondTouch 							= Input.GetTouch(1);
				
				if(firstTouch.phase == TouchPhase.Moved || SecondTouch.phase == TouchPhase.Moved)
				{
						if(mbForZoomIntialDis)
						{
							mfbeginTouchDistance 				= Vector2.Distance(Input.GetTouch(0).position,Input.GetTouch(1).position);
							mfCameraIntialFieldOfView 			= _mainCamera.fieldOfView;
							mbForZoomIntialDis					= false;
						}
						
						disBetTwoTouch		 						= Vector2.Distance(Input.GetTouch(0).position,Input.GetTouch(1).position);
						float finalDistance 						= mfbeginTouchDistance - disBetTwoTouch;
						
						// Spreading the fingers lowers the FOV. Starting at 200 px and FOV 60, a
						// distance of 300 px with speed 0.3 gives 60 - 30 = 30, which is then
						// clamped to 30..75.
						float  updatedFieldOfView = mfCameraIntialFieldOfView + finalDistance * _zoomSpeed;
						
						updatedFieldOfView = Mathf.Clamp(updatedFieldOfView, _minumZoomIn, _maxiumZoomIn);						
						
						// Mathf.Lerp clamps its t to 0..1, so once Time.time exceeds 1 this
						// assigns the clamped target directly.
						_mainCamera.fieldOfView 					= Mathf.Lerp(_mainCamera.fieldOfView, updatedFieldOfView, Time.time);
						_hintCamera.fieldOfView 					= _mainCamera.fieldOfView;
					
				}
			}
			// Any touch ending clears pinch mode and re-arms the start capture. The return skips
			// the drag code for this frame.
			if(myTouches[i].phase == TouchPhase.Ended)
			{
				mbClickedForScale 							= false;
				mbForZoomIntialDis							= true;
				return;
			}
		}		
		#endregion
		if(!mbClickedForScale)
		{
			if(Input.GetMouseButtonDown(0))								
			{
				clickedForTransRotate							= true;
				return;
			}
			else if(clickedForTransRotate && Input.GetMouseButton(0))
			{
				SpeedAfterZooming();
				
				float mouseY 					= _TransYSpeed * Input.GetAxis("Mouse Y");
				float mouseX 					= _RotateXSpeed * Input.GetAxis("Mouse X");
				
				mouseY 							*= Time.deltaTime ;
				mouseX 							*= Time.deltaTime ;

				// Pitch comes from vertical movement and yaw from horizontal, both in self space.
				// The limits are enforced after the turn rather than before it.
				_mainCamera.transform.Rotate (-mouseY, -mouseX , 0, Space.Self);

				ClampXAngle();
				rotateControlAfterZoom();

				_mainCamera.transform.position = new Vector3(_mainCamera.transform.position.x, 
				                                             Mathf.Clamp(_mainCamera.transform.position.y, _minumTransIn, _maxiumTransIn),  
				                                             _mainCamera.transform.position.z)  ;

				_mainCamera.transform.eulerAngles = new Vector3(_mainCamera.transform.eulerAngles.x, 
				                                                Mathf.Clamp(_mainCamera.transform.eulerAngles.y, _minumRotateIn, _maxiumRotateIn), 
				                                                0)  ;
			}
			
			//Releasing the finger from the screen
			if (Input.GetMouseButtonUp(0))
			{
				clickedForTransRotate = false;		
			}
		}
		}
	}
	
	void ClampXAngle()
	{
		Vector3 mycameraTemp ;
		
		mycameraTemp 						= _mainCamera.transform.eulerAngles;
		
		
		// eulerAngles.x lies in 0..360, so 60..180 is pitched too far one way and 180..300 the
		// other. Each range snaps to 60 or 300, keeping pitch within 60 degrees of level.
		if(mycameraTemp.x >= 60 && mycameraTemp.x <= 300)
		{
			if(mycameraTemp.x <= 180 )
			{
				mycameraTemp.x 				= 60;
				_mainCamera.transform.eulerAngles = mycameraTemp;
			}
			if(mycameraTemp.x > 180 )
			{
				mycameraTemp.x 				= 300;
				_mainCamera.transform.eulerAngles = mycameraTemp;
			}
		}
	}
	
	void rotateControlAfterZoom()
	{
		cameraFOV 											= _mainCamera.fieldOfView;
		
		differenceMinMaxZoom 								= Mathf.Abs(25 - cameraFOV) ;
		
		// Example: FOV 30 gives a difference of 5 and yaw limits of 85..270, while FOV 75 gives 50
		// and 130..225, so a wider view allows less yaw.
		_minumRotateIn 										= 80 + differenceMinMaxZoom ;
		_maxiumRotateIn 									= 275 - differenceMinMaxZoom ;
	}

	void SpeedAfterZooming()
	{
		cameraFOV 											= _mainCamera.fieldOfView;
		
		float value											= cameraFOV - 10;
		float valuDevidedBy	 								= value / 2.95f;
		
		// Example: FOV 69 gives 8 + 59 / 2.95 = 28 for both speeds.
		_TransYSpeed    									= 8 +	valuDevidedBy					;
		_RotateXSpeed    									= 8 +	valuDevidedBy					;
	}

	void OnGUI () 
	{
		
	}
}
