/*
 * Serves as the scene's UI hub: gotoLoading stores a save slot, scene id and new-game flag and
 * resets a counter that OnGUI advances, freezing the game and resetting the loading screen on the
 * third pass and starting the stage or scene on the fifth. The remaining helpers map between the
 * 2048×1536 design space and screen pixels and supply one shared text style.
 */
using UnityEngine;
using System;

public class UIInterface : MonoBehaviour
{
	public UILoading myUILoading;
	public UIMainGame myUIMainGame;
	public Texture2D myTex_blackScreen;
	public Rect myMenuRect;
	public static UIInterface _instance = null;
	public static int LAYER_LOADING = 0;
	public Font myDefaultFont;
	public Texture2D imageTestControl;
	public Texture2D[] myTex_SkillIcon = new Texture2D[20];
	public GUIStyle fontTest;
	public GUIStyle buttonTest;
	public GUISkin mySkin;

	public Texture2D myTex_ComboNumber;
	/// <summary>
	/// Starts above 5 so OnGUI does nothing until startCounter sets it to 0.
	/// </summary>
	private float myLoadingCount = 99;
	private int myLoadSaveSlot;
	private bool myLoadIsNewGame;
	private int myLoadSceneId;
	public float GUIdt;
	private DateTime lastTime;

	void Awake()
	{
		myMenuRect = GlobalRes.scaleByPhone(new Rect(0,0,2048,1536),TextAnchor.MiddleCenter);
		// The last instance to awaken is the one getInstance returns.
		_instance = this;
		lastTime = DateTime.Now;
	}

	public static UIInterface getInstance()
	{
		return _instance;
	}

	public void init()
	{
		GameObject aLoadingObj = (GameObject)s_bootstrap.loadGameObject("GameObject/UI/UILoading");
		myUILoading = aLoadingObj.GetComponent<UILoading>();
		myUILoading.init();
	}

	public int getLoadedSceneID()

	{
		return myLoadSceneId;
	}

	public void gotoTitleScreen()
	{
	}

	public bool isLoading()
	{
		return myUILoading.isAbleToDraw;
	}

	public void gotoLoading(int saveSlot,int sceneID,bool isNewGame)
	{
		fontTest = new GUIStyle();
		myUILoading.show();
		myLoadSaveSlot = saveSlot;
		myLoadIsNewGame = isNewGame;
		myLoadSceneId = sceneID;
		startCounter();
	}

	public void showLoading(){}

	public void hideLoading(){}

	private void startCounter()
	{
		myLoadingCount = 0;
	}

	public void setLoadProgress(AsyncOperation asyn)
	{
		myUILoading.setAsyn(asyn);
	}

	public void gotoMainGame()
	{
	}

	/// <summary>
	/// Both this and getfontSytle overwrite and return the one fontTest object, so a style returned
	/// earlier changes on the next call.
	/// </summary>
	public GUIStyle getFont(Color fontColor, TextAnchor alignment,int fontSize)
	{
		fontTest.font = myDefaultFont;
		fontTest.normal.textColor = fontColor;
		fontTest.alignment = alignment;
		fontTest.fontSize = (int)((float)fontSize * GlobalRes.uiScale);
		fontTest.wordWrap = true;
		fontTest.clipping = TextClipping.Overflow;
		return fontTest;
	}

	public Rect scaledCharUIRect(Rect rect)
	{
		// Fits the 2048×1536 design area to the screen height and centres it; e.g. 1920×1080 gives
		// scale 0.703125, width 1440, gabW 240, gabH 0. Only the position is shifted; the size is
		// kept.
		float scaleHeight = (Screen.height/1536f);
		float orginaleWidth = 2048f * scaleHeight;
		float orginaleHeight = 1536f * scaleHeight;
		float gabW = (Screen.width - orginaleWidth) / 2f;
		float gabH = (Screen.height - orginaleHeight) / 2f;
		return new Rect(rect.x + gabW, rect.y + gabH, rect.width, rect.height);
	}

	public bool isWithinRect(Rect rect,Vector2 pos)
	{
		// pos uses a bottom-up y, so it is flipped against Screen.height before the test; points
		// on an edge count as inside.
		if (pos.x < rect.x || 
			pos.x > rect.x + rect.width ||
			Screen.height-pos.y < rect.y || 
			Screen.height-pos.y > rect.y + rect.height)
			return false;
		return true;
	}
	public GUIStyle getfontSytle(int fontSize,bool isWrap, Color color, TextAnchor anchor)
	{
		fontTest.font = myDefaultFont;
		fontTest.normal.textColor = color;
		fontTest.alignment = anchor;
		fontTest.fontSize = (int)((float)fontSize * GlobalRes.uiScale);
		fontTest.wordWrap = isWrap;
		if (!isWrap)
			fontTest.clipping = TextClipping.Clip;
		else
			fontTest.clipping = TextClipping.Overflow;
		return fontTest;
	}

	public void drawImageNumber(Rect rect,int i)
	{
		// Treats the texture as a strip of ten equal cells; i = 3 samples u from 0.3 to 0.4.
		GUI.DrawTextureWithTexCoords(rect, myTex_ComboNumber, new Rect(i*.1f,0,.1f,1));
	}

	void OnGUI()
	{
		// OnGUI runs once per GUI event, so this counts events rather than frames.
		if (myLoadingCount < 5)
		{
			myLoadingCount++;
			if (myLoadingCount == 3)
			{
				Game.getInstance().freezeGame();
				myUILoading.reset();
			}
			else if (myLoadingCount >= 5)
			{
				// Ids 1–9 are stages built by Game; any other id goes to SceneManager.
				if(myLoadSceneId >= 1 && myLoadSceneId <= 9)
				{
					Game.getInstance().createGameByStageID(myLoadSaveSlot,myLoadSceneId,myLoadIsNewGame);
				}
				else
				  SceneManager.getInstance().loadScene(myLoadSceneId);
			}
		}

		TimeSpan ts = (DateTime.Now - lastTime);
		float tempGUIdt = (float)ts.TotalMilliseconds;
		if (tempGUIdt < 0.1f)
		GUIdt = tempGUIdt;
		lastTime = DateTime.Now;
		GUIdt = 0.1f;
		if (GUIdt > 2)
		{
			GUIdt = 0;
		}
		lastTime = DateTime.Now;
	}

	public Vector2 transformedPoint(Vector2 point)
	{
		Vector2 newPoint;
		float ptX = point.x - myMenuRect.x;
		// Flips y to top-down GUI space, then makes the point relative to the menu rect origin.
		float ptY = ((float)Screen.height) - point.y - myMenuRect.y;

		newPoint = new Vector2(ptX, ptY);
		return newPoint;
	}

	public Rect getGroupRect(Rect gRect, Rect targetRect)
	{
		return new Rect(gRect.x + targetRect.x,gRect.y + targetRect.y,targetRect.width,targetRect.height);
	}

}
