using System.Collections;
using UnityEngine;

/// <summary>
/// Holds the dialogue scripts of the current stage (xml/{stage}-{level}/Scripts via ScriptsRes),
/// looked up by event id when an event action shows a subtitle.
/// </summary>
public class ScriptManager
{
	/// <summary>
	/// One line of a script event; myCharID is a ScriptSpeaker value.
	/// </summary>
	public class MyScript
	{
		public string content = string.Empty;
		public bool isRead;
		public int myCharID;
	}

	/// <summary>
	/// Speaker ids of the script lines; UISubTitle indexes its names and colours with them.
	/// </summary>
	public enum ScriptSpeaker
	{
		MAIN_CHAR,
		HQ,
		MILES,
		EAGLE_EYE,
		BLACK_DOG,
		SOLUS_FALCON,
		OTHER,
		NPC
	}

	private static ScriptManager _instance;
	public ArrayList myScriptEventArray = new ArrayList();

	public ScriptManager()
	{
		_instance = this;
	}

	public static ScriptManager getInstance()
	{
		return _instance;
	}

	// call after the stage is set in Game
	public void init()
	{
		_instance = this;
		myScriptEventArray.Clear();

		ScriptsRes sRes = new ScriptsRes();
		sRes.init();
		sRes.loadXML();
	}

	public void addScriptEvent(ScriptEvent sEvent)
	{
		myScriptEventArray.Add(sEvent);
	}

	// return the event or null if not exist ID
	public ScriptEvent getScriptEventByID(int id)
	{
		for (int i = 0; i < myScriptEventArray.Count; i++)
		{
			ScriptEvent sEvent = (ScriptEvent)myScriptEventArray[i];
			if (sEvent.mySEventID == id)
			{
				return sEvent;
			}
		}
		Debug.Log("No script event " + id);
		return null;
	}
}
