using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Base of every screen. With no entry animation, Init settles the screen at once and then begins
/// each PostEntryAnimation under it.
/// </summary>
public class GUIItemsManager : MonoBehaviour
{
	public		ScreenManager				_screenManager		= null;
	
	protected	eGUI_ITEMS_MANAGER_STATE	meState				= eGUI_ITEMS_MANAGER_STATE.Enter;
	
	private		List<GUIItem>				mItems				= new List<GUIItem>();
	
	public	void			Init()
	{
		mItems.Clear();
		
		meState = eGUI_ITEMS_MANAGER_STATE.Settled;
		
		GatherItems ( transform );
	}
	
	private	void			GatherItems ( Transform pParent )
	{
		foreach ( Transform child in pParent )
		{
			if ( child.GetComponent<GUIItem>() ) {
				
				mItems.Add ( child.GetComponent<GUIItem>() );
			}
			
			if ( child.GetComponent<PostEntryAnimation>() ) {
				
				child.GetComponent<PostEntryAnimation>().BeginAnimation();
			}
			
			GatherItems ( child );
		}
	}
	
	public virtual void		OnSelectedEvent ( GUIItem item )
	{
	}
	
	public virtual void		OnBackButton()
	{
	}
	
	/// <summary>
	/// Only a settled screen whose screen manager takes input reacts: the back key, or a release over
	/// an enabled item's GUITexture.
	/// </summary>
	void					Update()
	{
		if( ( meState != eGUI_ITEMS_MANAGER_STATE.Settled ) || ( null == _screenManager ) || !_screenManager.mbInputEnabled )
		{
			return;
		}
		
		if ( Input.GetKeyDown ( KeyCode.Escape ) ) {
			
			OnBackButton();
		}
		else if ( Input.GetMouseButtonUp ( 0 ) ) {
			
			foreach ( GUIItem item in mItems )
			{
				GUITexture texture = item.GetComponent<GUITexture>();
				
				if ( item.gameObject.activeInHierarchy && !item.mbDisabled && texture && texture.HitTest ( Input.mousePosition ) ) {
					
					OnSelectedEvent ( item );
					break;
				}
			}
		}
	}
}
