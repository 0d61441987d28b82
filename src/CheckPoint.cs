using UnityEngine;

/// <summary>
/// Save point (tagged "CheckPoint"): in its area the action button opens the save panel, with the
/// shop where haveShop is set. Using it sets Game.isInCheckPoint, which the inventory needs for
/// item upgrade and colour, until the player leaves the area.
/// </summary>
public class CheckPoint : SceneObject
{
	public bool haveShop;

	void Start()
	{
		init();
	}

	public override void init()
	{
		base.init();
		myType = GlobalRes.AREA_SHOP;
	}

	/// <summary>
	/// Never finishes: the point stays offered while the player is in its area, to save again or
	/// shop after the panel closes.
	/// </summary>
	public override bool doAction()
	{
		Game.getInstance().isInCheckPoint = true;
		Game.getInstance().UICPoint.SetHaveShop(haveShop);
		Game.getInstance().UICPoint.showMyDialog();
		return true;
	}

	void OnTriggerExit(Collider other)
	{
		if (other.gameObject.tag.CompareTo("Player") == 0)
		{
			MainChar.getInstance().disableSceneAction();
			Game.getInstance().isInCheckPoint = false;
		}
	}
}
