using System.Collections;
using UnityEngine;

/// <summary>
/// Collects every Trigger in the loaded scene (objects tagged "Trigger") for the event
/// conditions.
/// </summary>
public class TriggerManager
{
	public static TriggerManager _instance;
	public static string TAG_TRIGGER = "Trigger";
	public ArrayList myTriggerArray = new ArrayList();

	public static TriggerManager getInstance()
	{
		return _instance;
	}

	// call after map is loaded
	public void init()
	{
		GameObject[] triggerList = GameObject.FindGameObjectsWithTag(TAG_TRIGGER);

		foreach (GameObject currentObj in triggerList)
		{
			Trigger currentTrigger = currentObj.GetComponent("Trigger") as Trigger;
			myTriggerArray.Add(currentTrigger);
		}

		_instance = this;
	}

	/// <summary>
	/// A missing ID returns a new Trigger with ID -1 and no game object instead of null, like
	/// SpawnPointManager.getSpawnPointByID.
	/// </summary>
	public Trigger getTriggetByID(int id)
	{
		for (int i = 0; i < myTriggerArray.Count; i++)
		{
			Trigger currentTrigger = (Trigger)myTriggerArray[i];
			if (currentTrigger.myTriggerID == id)
			{
				return currentTrigger;
			}
		}

		Trigger result = new Trigger();
		result.myTriggerID = -1;

		return result;
	}
}
