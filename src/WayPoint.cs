using UnityEngine;

/// <summary>
/// The quest pointer: a marker placed at the current goal (prefab
/// "GameObject/Scene Object/props-waypoint01"). It follows a target object when one is set, and
/// its colour tells a goal to reach (main or side quest colour) from a target to destroy. The
/// mini map reads its position and colour while it is active.
/// </summary>
public class WayPoint : MonoBehaviour
{
	public Color myMainQuestColor = new Color(1f, 0.8f, 0f, 1f);
	public Color mySubQuestColor = new Color(0.3f, 0.8f, 1f, 1f);
	public Color myTargetColor = new Color(1f, 0.2f, 0.2f, 1f);

	public bool isActive;

	private Color myColor;
	private bool myIsMainQuest = true;
	private GameObject myTarget;

	void Awake()
	{
		myColor = myMainQuestColor;
	}

	/// <summary>
	/// Shows the pointer at pos, or hides it; isMainQuest picks the default colour.
	/// </summary>
	public void setActive(bool flag, Vector3 pos, bool isMainQuest)
	{
		isActive = flag;
		myIsMainQuest = isMainQuest;
		transform.position = pos;
		gameObject.SetActive(flag);
		setDefaultColor();
	}

	public void inActive()
	{
		isActive = false;
		myTarget = null;
		gameObject.SetActive(false);
	}

	/// <summary>
	/// The pointer moves with target until another target (or null) is set.
	/// </summary>
	public void setTarget(GameObject target)
	{
		myTarget = target;
	}

	public void setDefaultColor()
	{
		if (myIsMainQuest)
			setColor(myMainQuestColor);
		else
			setColor(mySubQuestColor);
	}

	public void setTargetColor()
	{
		setColor(myTargetColor);
	}

	public Color getColor()
	{
		return myColor;
	}

	private void setColor(Color color)
	{
		myColor = color;
		foreach (Renderer r in GetComponentsInChildren<Renderer>())
		{
			r.material.color = color;
		}
	}

	void Update()
	{
		if (myTarget != null)
		{
			transform.position = myTarget.transform.position;
		}
	}
}
