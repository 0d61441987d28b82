using UnityEngine;

/// <summary>
/// An area of the stage the player has to reach for an event condition. The object is tagged
/// "Trigger" and has a trigger collider; myTriggerID is the TriggerID of the event XML.
/// isActive is true while the trigger is enabled and the player stands in its area.
/// </summary>
public class Trigger : MonoBehaviour
{
	public int myTriggerID;
	public bool isActive;

	private bool myIsEnable;
	private bool myIsPlayerIn;

	/// <summary>
	/// Arms or disarms the trigger; a disarmed trigger never reports the player.
	/// </summary>
	public void setIsEnable(bool flag)
	{
		myIsEnable = flag;
		isActive = myIsEnable && myIsPlayerIn;
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag.CompareTo("Player") == 0)
		{
			myIsPlayerIn = true;
			isActive = myIsEnable;
		}
	}

	void OnTriggerExit(Collider other)
	{
		if (other.gameObject.tag.CompareTo("Player") == 0)
		{
			myIsPlayerIn = false;
			isActive = false;
		}
	}
}
