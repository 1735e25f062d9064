/*
 * Moves the object in local x and y from the start position recorded by BeginAnimation. The offset
 * is _MoveDifference times _Curve's value, and the curve is sampled at a time that grows by
 * 1/_Duration per second. The y offset is scaled by the screen's aspect ratio on each
 * BeginAnimation.
 */
using UnityEngine;

public class PostEntryMove : PostEntryAnimation {

	public AnimationCurve _Curve;
	Vector3 _StartPos = new Vector3(0,0,0);
	public Vector3 _MoveDifference = new Vector3(0,0,0);
	Vector3 _CurrentPosition = new Vector3(0,0,0);
	float mfCurrentResolution, mfDefaultResolution = 0.75f, mfResMultiplier = 1;
	
	// Use this for initialization
	void Start () {
	}
	
	public override void BeginAnimation () 
	{
		mfCurrentResolution = (((float)Screen.width) / ((float)Screen.height));
		mfResMultiplier = mfDefaultResolution / mfCurrentResolution;
		
		mfTime = 0;
		miTime = 0;
		mfRate = 1.0f / _Duration;
		
		_StartPos = gameObject.transform.localPosition;
		// Example: on a 1.5 aspect screen the multiplier is 0.75/1.5 = 0.5, so y doubles; the
		// field itself is divided, so each call divides it again.
		_MoveDifference.y /= mfResMultiplier;
		
		_CurrentPosition = _StartPos;
		mAnimationActive = true;
		
		
	}
	
	public override void PerformAnimation ()
	{
		float fAmount = _Curve.Evaluate(mfTime);
		_CurrentPosition.x = _StartPos.x + _MoveDifference.x * fAmount;
		_CurrentPosition.y = _StartPos.y + _MoveDifference.y * fAmount;
		gameObject.transform.localPosition = _CurrentPosition;
	}
	
	// Update is called once per frame
	void Update () {
		if (mAnimationActive)
		{
			//gets the time
			if(_FrameRateDependant)
				mfTime += mfRate * Time.deltaTime;
			else
				mfTime += mfRate * 0.02f;
			
			miTime = (int) mfTime;
			// From 2 on, the whole part is removed (2.3 becomes 0.3), so the curve is sampled over
			// 0 to 2 again and again.
			if(mfTime >= 2)
			{
				mfTime -= miTime;
			}
			PerformAnimation();
		}
	}
}
