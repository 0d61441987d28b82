using UnityEngine;

/// <summary>
/// An object the player uses by standing in its area (a trigger collider) and pressing the
/// attack button: chests, switches. Entering the area offers the action through
/// MainChar.setSceneObjectAction, leaving withdraws it; doAction runs it once. myType is the
/// GlobalRes.AREA_* kind. Its fade runs by itself.
/// </summary>
public class SceneObject : MyGameObject
{
	public int myType;
	public bool isActionFinsihed;

	public override void init()
	{
		base.init();
		myType = GlobalRes.AREA_NONE;
		isActionFinsihed = false;
	}

	/// <summary>
	/// Runs the action once: returns false when it was already done. Either way the player's
	/// action button goes back to attacking.
	/// </summary>
	public virtual bool doAction()
	{
		MainChar.getInstance().disableSceneAction();
		if (isActionFinsihed)
			return false;
		isActionFinsihed = true;
		return true;
	}

	void Update()
	{
		processFade();
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag.CompareTo("Player") == 0 && !isActionFinsihed)
		{
			MainChar.getInstance().setSceneObjectAction(this);
		}
		triggerEnterEvent(other);
	}

	void OnTriggerExit(Collider other)
	{
		if (other.gameObject.tag.CompareTo("Player") == 0)
		{
			MainChar.getInstance().disableSceneAction();
		}
	}

	/// <summary>
	/// Called for every collider that enters the area, after the action is offered; subclasses
	/// add their own reaction here.
	/// </summary>
	protected virtual void triggerEnterEvent(Collider other)
	{
	}
}
