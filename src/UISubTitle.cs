/*
 * Shows the lines of a script event as subtitles in a box near the bottom of a 2048 by 1536 design
 * canvas, with the speaker's name above and the text revealed left to right. initDisplaySubTitle
 * loads the event's first line. Update then widens the visible scroll view by 2000 design units
 * per second until it reaches the measured text width, counts down a 1-second input delay, and
 * passes the first touch to touchEvent. A new tap advances to the next line through nextScript;
 * after the last line, hide unpauses the game and may open a tutorial dialog or grant a one-time
 * potion.
 */
using UnityEngine;

public class UISubTitle : UIMenu
{
	
	public Texture2D myTex_SubTitleBg;
	private Rect rectSubTitleBg;
	private int size = 48;
	private float paddingX = 45;
	private float paddingY = 30;
	/// <summary>
	/// Indexed by speakerID. OTHER and NPC get empty names, which OnGUI does not draw.
	/// </summary>
	public string[] mySpeakerName = new string[10];
	
	private float box_height = 350; // 数值可改	
	private float mySpeed = 2000f;
	
	protected Color[] scriptColor = new Color[] {
		new Color(1f, 1f, 1f, 1f),new Color(0f, 1f, 0f, 1f), new Color(239, 249, 145), new Color(0.5f,0,0,1f),	new Color(0,0,0,1f), new Color(0.67f, 0.9f, 0.4f, 1f), new Color(0.8f, 0.8f, 0.8f, 1f)
	};
	private Vector2 scrollPos = Vector2.zero;
	private float delayTime = 1f;			
	public float _x;
	public float _y;
	public float _w;
	public float _h;
	private Rect rectTest;
	private Rect rectSubTitle;
	private Rect rectSubTitleView;
	private int speakerID;
	private float scriptHeight;
	private bool canTouch;
	
	private string myDisplyScript;
	
	private int numOfLine;
	private float lineHeight;
	
	private Rect myMenuRect;
	
		
	
	float startY;
	
	private float  scriptWidth = 1630f;
	private float rectScrollX;
	
	private ScriptEvent myScriptEvent;
	
	public bool isShowFlag = false;	// 显示subtitle
	private bool myInitedFlag = false;
	
	private bool Tutorial_CanAddItem = true;

	private void Start()
	{
		Setup();
	}
	
	private void Setup()
	{		
		// Runs once; later calls return at once. The show() call inside returns without effect,
		// because myInitedFlag is only set after it.
		if (myInitedFlag == true)
		{ return;}
		init();
		
		mySpeakerName[(int)ScriptManager.ScriptSpeaker.MAIN_CHAR] = MainCharStat.getInstance().myCharName;
		mySpeakerName[(int)ScriptManager.ScriptSpeaker.HQ] = "HQ";
		mySpeakerName[(int)ScriptManager.ScriptSpeaker.MILES] = "???";
		mySpeakerName[(int)ScriptManager.ScriptSpeaker.EAGLE_EYE] = "Falcon Eye";
		mySpeakerName[(int)ScriptManager.ScriptSpeaker.BLACK_DOG] = "Death Jackal";
		mySpeakerName[(int)ScriptManager.ScriptSpeaker.SOLUS_FALCON] = "Solar Falcon";
		mySpeakerName[(int)ScriptManager.ScriptSpeaker.OTHER] = string.Empty;
		mySpeakerName[(int)ScriptManager.ScriptSpeaker.NPC] = string.Empty;
				
		show();
		
		initPos();
		myInitedFlag = true;
	}
	
	public void initDisplaySubTitle(int scriptEventID)
	{
		Setup();
		
		myScriptEvent = ScriptManager.getInstance().getScriptEventByID(scriptEventID);
	
		numOfLine = myScriptEvent.getNumOfLine();
		
		myDisplyScript = myScriptEvent.getScriptContentByScriptID(0);
		myScriptEvent.setReadScriptByScriptID(0);
	
		scriptWidth = getScriptWidth(myDisplyScript);
		
		speakerID = myScriptEvent.getCharacterIdByScriptID(0);
	}
	
	private float getScriptWidth(string content)
	{
		GUIStyle myNewFont = UIInterface.getInstance().getfontSytle(size, false,new Color(255,255,255),TextAnchor.UpperLeft);
		// Dividing by uiScale gives the width in design units, the same units rectScrollX uses
		// before scaleByPhone.
		return (myNewFont.CalcSize(new GUIContent(content)).x / GlobalRes.uiScale * 1f);
	}
	
	public override void show()
	{
		if (myInitedFlag == false)
		{ return;}
		
		if (isShowFlag == false) {return;}

		SoundManager.getInstance().playSound("UI_15");
		
		// Taps are ignored for 1 second after showing; Update sets canTouch once this reaches 0.
		delayTime = 1f;
		
		canTouch = false;
		Game.getInstance().setPauseGame(true);
		
		GameTest.getInstance().resetControl();
		
		base.show();
	}

	public override void hide()
	{
		Game.getInstance().setPauseGameAfterTime(false, 0.5f);
		Game.getInstance().setPauseGame(false);
		
		base.hide();
		
		isShowFlag = false;
		
		// Tutorial step 1 reopens its dialog with true; step 33 does so with false, and only on
		// stage 2.
		if (Game.getInstance().myTutiral.checkTutorialFlag() == 1)
		{
			Game.getInstance().isInTutorial = true;
			Game.getInstance().myTutiral.showMyDialog(true);
		}
		else if (Game.getInstance().myTutiral.checkTutorialFlag() == 33 && Game.getInstance().myGameStage == 2)
		{
			Game.getInstance().isInTutorial = true;
			Game.getInstance().myTutiral.showMyDialog(false);
		}
		
		Quest quest01 = QuestManager.getInstance().getQuestByID(1); 
		
		// Grants potion m020 at most once per instance: on stage 1, with quest 1 finished,
		// tutorial step 6 and secret flag 0 unset. The potion is not added if the lookup returned
		// the default item.
		if ((MainCharStat.getInstance().getSecretFlag(0) == false) && Game.getInstance().myGameStage == 1 && quest01.isFinished 
			&& Game.getInstance().myTutiral.checkTutorialFlag() == 6 && Tutorial_CanAddItem)
		{
			Tutorial_CanAddItem = false;
			Consumable itemPotion = (Consumable)ItemRes.getInstance().getItemById("m020");
			if (!(ItemRes.getInstance().isDefaultItem(itemPotion)))
			{
				MainCharStat.getInstance().myInventory.addItem(itemPotion);
			}

			Game.getInstance().isInTutorial = true;
			Game.getInstance().myTutiral.showMyDialog(false);
		}
		
	}
	
	
	
	private void initPos()
	{
		myMenuRect = GlobalRes.scaleByPhone(new Rect(0, 0, 2048, 1536), TextAnchor.MiddleCenter);
		
	
		// With the defaults, the box spans x 45 to 2003 and y 1156 to 1506 in design units.
		rectSubTitleBg = GlobalRes.scaleByPhone(new Rect(paddingX, 1536 - box_height - paddingY, 2048 - paddingX * 2, box_height));
		
		
		GUIStyle myNewFont = UIInterface.getInstance().getFont(new Color(255, 255, 255), TextAnchor.UpperLeft,size);
		float lineWidth = 1480f;
		// Measured with whatever text is current when Setup runs; the height is computed once, not
		// per line.
		float height = myNewFont.CalcHeight(new GUIContent(myDisplyScript), lineWidth);
		lineHeight = (myNewFont.lineHeight / GlobalRes.uiScale);
		float lines = height / myNewFont.lineHeight;
		
		// Three times the wrapped height, with 5% extra line spacing.
		scriptHeight = lineHeight * lines * 1.05f * 3f;
		
	
		rectSubTitleView = GlobalRes.scaleByPhone(new Rect(0f, 0f, 1630f, scriptHeight));
		
		
		rectSubTitle = GlobalRes.scaleByPhone(new Rect(270f, 1320f, 1630f, scriptHeight));
			
	}
	private void OnGUI()
	{
		if (myInitedFlag == false)
		{ return;}
	
		rectTest = GlobalRes.scaleByPhone(new Rect(_x,_y,_w,_h));

		GUI.BeginGroup(myMenuRect);
		GUI.DrawTexture(rectSubTitleBg, myTex_SubTitleBg);
		
		GUIStyle myNewFont = UIInterface.getInstance().getFont(new Color(255, 0, 0), TextAnchor.UpperLeft, size + 5);
		Rect rectSubTitleName = GlobalRes.scaleByPhone(new Rect(145f, 1240f, 0f, 0f));
		if (mySpeakerName[speakerID].Length > 0)
		{
			GUI.Label (rectSubTitleName, mySpeakerName[speakerID] + ":", myNewFont);
		}
		
		// The text colour follows the speaker, so speakerID has to fit scriptColor's 7 entries as
		// well as mySpeakerName.
		myNewFont = UIInterface.getInstance().getFont(scriptColor[speakerID], TextAnchor.UpperLeft,size);
		// The view is only rectScrollX wide, so text beyond it is clipped; that clipping is what
		// reveals the line.
		rectSubTitle = GlobalRes.scaleByPhone(new Rect(227f, 1305f, rectScrollX, scriptHeight));
		GUI.BeginScrollView(rectSubTitle, scrollPos, rectSubTitleView, GUIStyle.none, GUIStyle.none);
		Rect rectLabel = GlobalRes.scaleByPhone(new Rect(0f, 0f, 1480f + _w, scriptHeight));
		  
		// Every "@PC" in the line is replaced with the character's name on each pass.
		myDisplyScript = myDisplyScript.Replace ("@PC", MainCharStat.getInstance().myCharName);
		GUI.Label (rectLabel, myDisplyScript, myNewFont);
		GUI.EndScrollView();
	
		GUI.EndGroup();
		
	}
	
	private void Update()
	{
		if (myInitedFlag == false)
		{ return;}
		
		if (rectScrollX < scriptWidth)
		{
			
			rectScrollX += Time.deltaTime * mySpeed;
		}
		else if (rectScrollX > scriptWidth)
		{
			rectScrollX = scriptWidth;
		}
		
		if (delayTime > 0f)
		{
			delayTime -= Time.deltaTime;
			canTouch = false;
		}
		else
		{
			canTouch = true;
		}

		Vector2 myTouchPoint = Vector2.zero;
		if (Input.touches.Length > 0) {
			myTouchPoint = Input.touches[0].position;
		}
		touchEvent(transformedPoint(myTouchPoint));
	}

	private Vector2 transformedPoint(Vector2 point)
	{
		Vector2 tempPoint;
		
		float xPoint = point.x - myMenuRect.x;
		// Touch y counts up from the bottom of the screen while GUI y counts down from the top;
		// subtracting the menu rect's origin puts the point in the group's space.
		float yPoint =  Screen.height-point.y - myMenuRect.y;
		
		tempPoint = new Vector2(xPoint, yPoint);
		
		return tempPoint;
	}
	
	private bool nextScript()
	{
		if (myScriptEvent.currentLine < numOfLine - 1)
		{	
			ScriptManager.MyScript myTempScript = myScriptEvent.getNextScriptInfo();
			
			myDisplyScript = myTempScript.content;
			
			myTempScript.isRead = true;
			
			// Restarts the reveal for the new line.
			rectScrollX = 0f;
			scriptWidth = getScriptWidth(myDisplyScript);
			
			speakerID = myTempScript.myCharID;
				
			SoundManager.getInstance().playSound("UI_07");
			
			return true;
		}
		
		return false;
		
	}
	
	private void touchEvent(Vector2 touchPointLocation)
	{
		
		// Input is ignored until all of these systems are ready.
		if (Game.getInstance().isGameTestHere() == false) { return; }
		if (GameTest.getInstance().myInitFlag == false) { return; }
		if (QuestManager.getInstance().isInited == false) { return; }
		if (MainChar.getInstance() == null) { return; }
		if (canTouch == false) { return; }
			
		// A tap is accepted only once 300 units are revealed, or the whole line if it is shorter.
		// Only TouchPhase.Began counts, so a held finger advances just one line.
		float tempDelay = 300f;
		if (scriptWidth < 300f)
		{
			tempDelay = scriptWidth;
		}
		if (Input.touches.Length > 0 && Input.touches[0].phase == TouchPhase.Began){
  			if (rectScrollX >= tempDelay)
				if (!nextScript()){
					hide();
				}
		}
		
	}
}
