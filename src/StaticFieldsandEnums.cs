/*
 * Enums for eased animation actions: curve direction, curve family and an action's run state.
 */
using UnityEngine;

public enum EaseType 
{
	EaseIn			= 0,
	EaseOut			= 1,
	EaseInOut		= 2
};

public enum EaseActionType
{
	EaseNone 		= 0,		
	EaseNormal		= 1 ,
	EaseCubic		= 2 ,
	EaseExponential	= 3 , 
	EaseElastic 	= 4 ,
}

public enum ActionState
{
   ActionNotRunning = 0
  ,ActionRun        = 1
  ,ActionPause      = 2
  ,ActionComplete   = 3
}
