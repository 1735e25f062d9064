using UnityEngine;

/// <summary>
/// Turns a target from one set of Euler angles to another over a duration in seconds, once
/// runAction is called.
/// </summary>
public class CRotateFromTo : MonoBehaviour
{
	GameObject		mTarget;
	Vector3			mvFrom, mvTo;
	float			mfDuration, mfElapsed;
	ActionState		meActionState		= ActionState.ActionNotRunning;
	
	public void		actionWith ( GameObject target, Vector3 from, Vector3 to, float duration )
	{
		mTarget			= target;
		mvFrom			= from;
		mvTo			= to;
		mfDuration		= duration;
		mfElapsed		= 0;
		meActionState	= ActionState.ActionNotRunning;
	}
	
	public void		runAction()
	{
		meActionState = ActionState.ActionRun;
	}
	
	void			Update()
	{
		if ( meActionState == ActionState.ActionRun )
		{
			mfElapsed += Time.deltaTime;
			
			mTarget.transform.eulerAngles = Vector3.Lerp ( mvFrom, mvTo, mfElapsed / mfDuration );
			
			if ( mfElapsed >= mfDuration ) {
				
				meActionState = ActionState.ActionComplete;
			}
		}
	}
}
