using UnityEngine;

/// <summary>
/// Fills a hint bar over a given time, then tells labelManager on the same GameObject whether the
/// hint finished (true) or was cancelled (false).
/// </summary>
public class progressBar : MonoBehaviour {

	public Transform _HintProgress;
	public Transform _bar;
	public Transform _AnchorBar;
	private bool mbInitfalg;
	private bool mbStartProgress;
	private float mfInitTime;
	private float mfDelayTime;
	private float mfTimeDiff;
	private float mfProgressNum;
	private float mfOffsetTexture;
	private float mfCurrentSizeScale;
	
	private Vector3 mvAssingVector;
	private Vector3 mvAsgTextureScale;
	private Vector3 mvAssTextureOffset;

	// Use this for initialization
	void Start () {
	
		// Ready to accept a start request; timeProgressInit does nothing while this is false.
		mbInitfalg = true;
		mbStartProgress = false;
		mfInitTime = 0.0f;
		mfDelayTime = 0.0f;
		mfTimeDiff = 0.0f;
		mfProgressNum = 0.0f;
		mfCurrentSizeScale = 0.0f;
		mvAssingVector = Vector3.one;
		// The Vector2 values widen to Vector3 with z at 0; only x and y reach the material.
		mvAsgTextureScale = Vector2.one;
		mvAssTextureOffset = Vector2.zero;
	}
	
	// Update is called once per frame
	void Update () {
	
		StartProgressg();
	}
	
	// public call to start the progress bar
	public void timeProgressInit(float timeTaking)
	{
		// A call made while a run is in progress is ignored and does not restart the timer.
		// timeTaking must be above zero. With zero, the first ratio is NaN or infinity. With a
		// negative value it never reaches 1.
		if(mbInitfalg)
		{
			mfDelayTime = timeTaking;
			// Time.time is scaled time, so a time scale of 0 holds the bar still.
			mfInitTime = Time.time;
			mfCurrentSizeScale = _bar.transform.localScale.x;
			mbStartProgress = true;
			mbInitfalg = false;
		}
	}
	
	// Starting the progress
	// progress done then calling hint funtion of main script
	//..............................
	private void StartProgressg()
	{
		if(mbStartProgress)
		{
			mfTimeDiff = Time.time - mfInitTime; // time difference b/n the start time and current time

			// For example, timeTaking 4 with 1 second gone gives 0.25.
			mfProgressNum = mfTimeDiff/mfDelayTime;
			// Drawn before the full check, so on the last frame the values can go slightly past 1.
			progressWithTexture();
			
			
			// Condition for comparing progress bar to full
			if(mfProgressNum >= 1.0f)
			{
				// Flags are reset before the callback, so labelManager can start a new run from
				// inside processCompletesForHint.
				mbInitfalg = true;
				mbStartProgress = false;
				_HintProgress.active = false;
				gameObject.GetComponent<labelManager>().processCompletesForHint(true);
			}
			
		}
	}
	
	
	// when prpogress is running instead of top selected clicked then
	// this is to reset the progress bar
	public void ResetAndStopProgress()
	{
		mbInitfalg = true;
		mbStartProgress = false;
		_HintProgress.active = false;
		// Reports false even when no run was in progress.
		gameObject.GetComponent<labelManager>().processCompletesForHint(false);
	}
	
	
	// texture progress bar code ....
	private void progressWithTexture()
	{
		// With 0.25, the anchor is scaled to a quarter width and the texture shows only its last
		// quarter (u from 0.75 to 1), so the bar's right-hand end is what appears first.
		mvAssingVector.x = mfProgressNum;
		mvAsgTextureScale.x = mfProgressNum;
		mvAssTextureOffset.x = 1.0f - mfProgressNum;
		_AnchorBar.localScale = mvAssingVector;
		_bar.renderer.material.mainTextureScale = mvAsgTextureScale;
		_bar.renderer.material.mainTextureOffset = mvAssTextureOffset;

		
	}
	// .............................
}
