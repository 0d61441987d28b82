using UnityEngine;

/// <summary>
/// Save point (tagged "CheckPoint"): in its area the action button opens the save panel, with the
/// shop where haveShop is set. While the player stays in the area Game.isInCheckPoint is true,
/// which the inventory needs for item upgrade and colour.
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

	public override bool doAction()
	{
		base.doAction();
		// A check point serves every visit, so entering the area again offers it again.
		isActionFinsihed = false;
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
