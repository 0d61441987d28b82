/*
 * Base for the game's GUI panels: init disables the component, show unloads unused assets and
 * turns on the component, drawing and clicking, and hide turns all three off; subclasses override
 * the empty hooks.
 */
using UnityEngine;

/*
 *	Base Class for UI
 */
public class UIMenu : MonoBehaviour
{
	public bool isAbleToDraw;

	protected bool myIsEnableToClick;
	
	// Use this for initialization
	void Awake()
	{
		useGUILayout = false;
	}
		
	public virtual void PreLoad()
	{
	}
	
	public virtual void init()
	{
		enabled = false;
	}
	
	public virtual void show()
	{
		Resources.UnloadUnusedAssets();
		
		enabled = true;
		isAbleToDraw = true;
		myIsEnableToClick = true;
	}
	
	public virtual void hide()
	{
		enabled = false;
		isAbleToDraw = false;
		myIsEnableToClick = false;
	}
	
	public virtual void ConfirmEvent()
	{
	}
	
	public virtual void CancelEvent()
	{
	}
	
	public virtual void Draw()
	{
	}
}
