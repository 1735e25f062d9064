/*
 * Shared GUI enums: screen-manager lifecycle states, item kinds and fade modes.
 */
using UnityEngine;

public enum eGUI_ITEMS_MANAGER_STATE
{
	 Enter = 0
	,Settled
	,Exiting
	,ExitComplete
}

public enum eGUI_ITEM_TYPE
{
	 Image = 0
	,Text
	,Button
}

public enum eFadeConditions
{
	NoFade		= 0,
	FadeInOnly,
	FadeOutOnly,
	FadeInAndOut
}
