using UnityEngine;

/// <summary>
/// An animation that a screen begins once it has settled (GUIItemsManager.Init).
/// </summary>
public abstract class PostEntryAnimation : MonoBehaviour
{
	public		float	_Duration				= 1.0f;
	public		bool	_FrameRateDependant		= false;
	
	protected	float	mfTime;
	protected	int		miTime;
	protected	float	mfRate;
	protected	bool	mAnimationActive		= false;
	
	public abstract void	BeginAnimation();
	
	public abstract void	PerformAnimation();
	
	public virtual void		AnimationCompleted()
	{
		mAnimationActive = false;
	}
}
