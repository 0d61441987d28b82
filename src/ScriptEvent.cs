using System.Collections;

/// <summary>
/// The lines of one dialogue, shown one after another from line 0; currentLine is the line
/// on screen.
/// </summary>
public class ScriptEvent
{
	public int mySEventID;
	public int currentLine;
	private ArrayList myScriptArray = new ArrayList();

	public void addScript(ScriptManager.MyScript script)
	{
		myScriptArray.Add(script);
	}

	public int getNumOfLine()
	{
		return myScriptArray.Count;
	}

	public string getScriptContentByScriptID(int id)
	{
		return ((ScriptManager.MyScript)myScriptArray[id]).content;
	}

	public int getCharacterIdByScriptID(int id)
	{
		return ((ScriptManager.MyScript)myScriptArray[id]).myCharID;
	}

	/// <summary>
	/// Marks line id as read and makes it the current line, so a dialogue shown again starts
	/// over from the line it is opened at.
	/// </summary>
	public void setReadScriptByScriptID(int id)
	{
		((ScriptManager.MyScript)myScriptArray[id]).isRead = true;
		currentLine = id;
	}

	/// <summary>
	/// Moves to the next line and returns it.
	/// </summary>
	public ScriptManager.MyScript getNextScriptInfo()
	{
		currentLine++;
		return (ScriptManager.MyScript)myScriptArray[currentLine];
	}
}
