using UnityEngine;

/*
 * This class is made for all sounds in this game.
 * Every function is per sound.
 * 
 * */

public class sounds : MonoBehaviour {

	// public audio clips
	/// <summary>
	/// Each clip below is played by one method, and only when mbMute is false.
	/// </summary>
	public AudioClip _audioTimer;
	public AudioClip _audioLevelBoardChange;
	public AudioClip _audioCorrectSelection;
	public AudioClip _audioLevelWorngSelection;
	public AudioClip _audioHint;
	public AudioClip _audioLevelComplete;
	public AudioClip _audioTimeOut;
	public AudioClip _audioClicked;
	
	// Private Members
	private bool mbMute;			// mute sounds

	// Use this for initialization
	void Start () {
	
		// condition to play the sound
		int flag = PlayerPrefs.GetInt("music");
		// PlayerPrefs returns 0 for a missing key, so sound is on until "music" is set to a
		// non-zero value. Needs an AudioSource on this GameObject.
		if(flag == 0){
			mbMute = false;
			gameObject.GetComponent<AudioSource>().mute = false;
		}
		else
		{
			mbMute = true;
			gameObject.GetComponent<AudioSource>().mute = true;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Start reads the preference only once; call this after changing "music" so the flag and the
	/// AudioSource follow it.
	/// </summary>
	public void SetMusicMute(){
		int flag = PlayerPrefs.GetInt("music");
		if(flag == 0){
			mbMute = false;
			gameObject.GetComponent<AudioSource>().mute = false;
		}
		else
		{
			mbMute = true;
			gameObject.GetComponent<AudioSource>().mute = true;
		}
	}
	
	// ----------------------------------------
	// sound 1
	public void audioTimer()
	{
		// PlayClipAtPoint plays through its own temporary AudioSource, which muting this object's
		// AudioSource does not affect, so this flag is what silences these clips.
		if(!mbMute)
		{
			AudioSource.PlayClipAtPoint(_audioTimer, gameObject.transform.position);
		}
		
	}
	
	// sound 2
	public void audioLevelBoardChange()
	{
		if(!mbMute)
		{
			AudioSource.PlayClipAtPoint(_audioLevelBoardChange, gameObject.transform.position);
		}
	}
	
	// sound 3
	public void audioCorrectSelection()
	{
		if(!mbMute)
		{
			AudioSource.PlayClipAtPoint(_audioCorrectSelection, gameObject.transform.position);
		}
	}
	
	// sound 4
	public void audioLevelWorngSelection()
	{
		if(!mbMute)
		{
			AudioSource.PlayClipAtPoint(_audioLevelWorngSelection, gameObject.transform.position);
		}
	}
	
	// sound 5
	public void audioHint()
	{
		if(!mbMute)
		{
			AudioSource.PlayClipAtPoint(_audioHint, gameObject.transform.position);
		}
	}
	
	// sound 6
	public void audioLevelComplete()
	{
		if(!mbMute)
		{
			AudioSource.PlayClipAtPoint(_audioLevelComplete, gameObject.transform.position);
		}
	}
	
	// sound 7
	public void audioTimeOut()
	{
		if(!mbMute)
		{
			AudioSource.PlayClipAtPoint(_audioTimeOut, gameObject.transform.position);
		}
	}
	
	// sound 8
	public void audioClicked()
	{
		if(!mbMute){
			AudioSource.PlayClipAtPoint(_audioClicked, gameObject.transform.position);
		}
	}
	
	
}
