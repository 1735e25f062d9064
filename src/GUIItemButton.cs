/*
 * Adds a setter for the mbDisabled flag that CommandRunner.Show reports.
 */
using UnityEngine;

public class GUIItemButton : GUIItem
{
	public	void			setDisabled ( bool pDisabled )
	{
		mbDisabled = pDisabled;
	}
}
