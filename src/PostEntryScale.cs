/*
 * Scales the object's x and y by _Curve's value times the scale it had at BeginAnimation, which
 * Start calls. Once the time reaches 1 it stops, makes one last evaluation and sends a full-screen
 * ad request to ExternalInterfaceHandler.
 */
using UnityEngine;

public class PostEntryScale : PostEntryAnimation {

	public AnimationCurve _Curve;
	Vector3 _Scale = new Vector3(0,0,0);
	Vector3 _CurrentScale = new Vector3(0,0,0);
	float ConstantTime;
	// Use this for initialization
	void Start ()
	{
		BeginAnimation();
	}
	
	public override void BeginAnimation () 
	{

		mfTime = 0;
		miTime = 0;
		mfRate = 1.0f / _Duration;

		_Scale = gameObject.transform.localScale;

		_CurrentScale = _Scale;
		mAnimationActive = true;
		
		
	}
	
	public override void PerformAnimation ()
	{
		float fAmount = _Curve.Evaluate(mfTime);
		_CurrentScale.x = _Scale.x * fAmount;
		_CurrentScale.y = _Scale.y * fAmount;
		gameObject.transform.localScale = _CurrentScale;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (mAnimationActive)
		{
			//gets the time
			if(_FrameRateDependant)
				ConstantTime = mfRate * Time.deltaTime;
			else
				ConstantTime = mfRate * 0.02f;
	
			mfTime += ConstantTime;
			// The last PerformAnimation samples the curve at a time of 1 or slightly past it.
			if(mfTime >= 1)
			{
				mAnimationActive=false;
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_FullScreen_Ads,string.Empty,null);
			}
			PerformAnimation();
		}
	}
}
