/*
 * Chooses whether ads are spaced by elapsed time or by a counter.
 */
using UnityEngine;

public enum eADS_DISPLAY_INTERVAL_TYPE
{ 
	TimeDelay	= 0 ,
	Counter
}
