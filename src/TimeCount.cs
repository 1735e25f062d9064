/*
 * Counts down _CountTimeDelay seconds once startCount or resetTime runs, and writes the remaining
 * whole seconds to the timeText TextMesh every frame. In the last ten seconds it plays the timer
 * sound once for each new value. At zero it sets the time-over flag and stops.
 */
using UnityEngine;

public class TimeCount : MonoBehaviour {

	public GameObject sound;
	// Use this for initialization
	void Start () {
		startTime = 0;
		mbStopTime = true;
		_CountTimeDelay = 20f;
		mbTimeOver = false;
		starTimeFlag = true;
	 	ForTimerAudo = 0;
		 
	}
	
	// Update is called once per frame
	void Update ()
	{
		StartTimeCount();
		timeText.GetComponent<TextMesh>().text = DisplayTime.ToString();
	}
	
	void StartTimeCount()
	{
		if(mbStopTime == false)
		{
			if(starTimeFlag)
			{
				startTime = Time.time;
				starTimeFlag = false;
			}
			// Example: starting at time 5 with a 20 second delay, at time 12.4 this gives |12.4 -
			// 25| = 12.6, truncated to 12.
			DisplayTime = (int)Mathf.Abs(Time.time - (startTime + _CountTimeDelay));
			if(DisplayTime <=10 && DisplayTime !=0 && ForTimerAudo != DisplayTime)
			{
				sound.GetComponent<sounds>().audioTimer();
				ForTimerAudo=DisplayTime;
			}
			if(DisplayTime == 0)
			{
				mbTimeOver = true;	
				mbStopTime = true;
				ForTimerAudo = 0;
			}
		}
	}
	
	public void stopCountTime()
	{
		// Storing the remaining seconds as the delay lets a later resetTime carry on from here
		// instead of the full delay.
		_CountTimeDelay = DisplayTime;
		mbStopTime = true;
	}
	
	public void TimeText()
	{
		DisplayTime = 0;
	}
	
	public int countTime()
	{
		return DisplayTime;
	}

	public void startCount(int delayTime)
	{
		_CountTimeDelay = delayTime;
		resetTime();
	}
	
	public bool isTimeOver()
	{
		return mbTimeOver;
	}

	void OnGUI()
	{
	}
	
	public void resetTime()
	{
		starTimeFlag = true;
		mbTimeOver = false;
		mbStopTime = false;
		ForTimerAudo = 0;
	}
	
	public GameObject timeText;
	
	public float _CountTimeDelay;
	public bool mbTimeOver;
	
	bool starTimeFlag ;
	bool mbStopTime ;
	int DisplayTime;
	int ForTimerAudo;
	float startTime;
}
