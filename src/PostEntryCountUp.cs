/*
 * Steps the integer shown in the attached GUIText one unit toward _FinalValue each time the
 * accumulated count reaches _ChangeDuration. At the target it stops and runs the optional
 * callback. BeginAnimation must run first, since it reads the starting value and sets the rate.
 */
using UnityEngine;

public class PostEntryCountUp : PostEntryAnimation 
{
	public delegate void CountCompleted();
	public CountCompleted _CallBack;
	
	public int _FinalValue;
	public float _ChangeDuration = 0.02f;
	
	GUIText mGUIText;
	float mfCount;
	int _CurrentValue;
	
		
	// Use this for initialization
	public override void BeginAnimation ()
	{
		mfCount = 0;
		mfRate = 1.0f / _Duration;
		
		mGUIText = GetComponent<GUIText>();
		// The text must parse as an integer or int.Parse throws; without a GUIText, _CurrentValue
		// keeps whatever it held before.
		if(mGUIText != null)
			_CurrentValue = int.Parse(mGUIText.text);
			
		mAnimationActive = true;
	}
	
	public override void PerformAnimation ()
	{
		if(_CurrentValue != _FinalValue && _CurrentValue < _FinalValue)
			_CurrentValue++;
		else if(_CurrentValue != _FinalValue && _FinalValue < _CurrentValue)
			_CurrentValue--;
		
		if(mGUIText != null)
			mGUIText.text = "" + _CurrentValue;
		if(_CurrentValue == _FinalValue)
			AnimationCompleted();
	}
	
	public override void AnimationCompleted()
	{
		mAnimationActive = false;
		if(_CallBack != null)
			_CallBack();
	}
	
	public void PauseCount()
	{
		mAnimationActive = false;
	}
	
	public void ResumeCount()
	{
		mAnimationActive = true;
	}
	
	void Update()
	{
		if(mAnimationActive)
		{
			if(_FrameRateDependant)
				mfCount += mfRate * Time.deltaTime;
			else
				mfCount += mfRate * 0.02f;
			
			// Example: with _Duration 1 and fixed timing, mfCount gains 0.02 per frame, so it
			// steps once per frame at the default _ChangeDuration.
			if(mfCount >= _ChangeDuration)
			{
				PerformAnimation();
				mfCount = 0;				
			}
		}
	}
}
