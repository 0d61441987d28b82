/*
 * Shows the player's lifetime statistics in a panel inside the inventory window, with a return
 * button that switches the window back to the inventory view. Start loads the layout and picks the
 * English or Japanese labels. Draw then reads every figure fresh from MainChar and MainCharStat on
 * each GUI pass. Each value goes through drawText, which puts the label on the left and the
 * formatted value on the right of the same row. The play time, completion and favourite weapon
 * strings are worked out on every Draw call.
 */
using System;
using UnityEngine;

public class UIPlayerRecord:UIMenu
{
	private Texture2D myTex_CharRecordBG;
	private Rect rectRightBG;		
	
	public Texture2D myTex_Return;
	private Rect rectReturn;
	
	public GUIStyle btn_button;
	
	private Rect myInventoryRect;	
	public UIInventory invClass;	
	/**********************************resolution******************/
	public float _x ;
	public float _y ;
	/****************************************************************/
	
	private Rect TotalEnDFpt;
	private Rect GameCompPt;
	private Rect highComboPt;
	private Rect favWeaponPt;
	private Rect TotalPlayTimePt;
	private Rect totalCreditsPt;
	private Rect numSecredsfdPt;
	private Rect diePt;
	private Rect maxDmgPt;
	private Rect missPt;
	private Rect useItemPt;
	private Rect prefectRatePt;
	/// <summary>
	/// Rows for the three chest drop counts, placed after the twelve numbered statistic rows.
	/// </summary>
	private Rect[] mydropItemPt = new Rect[3];
	private int myCom;
	private int myPTHr;
	private int myPTMin;
	private int myPTSec;
	private string myLanguage = "";
	public float padding = 120f;
	public float startY = 334;
	private float com;	
	private string unlockedStage;
	private double myTime;
	#region Language Desc
	//Language
	private string[] myDetailDesc = new string[12];
	
	/// <summary>
	/// The English and Japanese arrays must both keep twelve entries in the same order, because
	/// Draw reads indices 0 to 11 from whichever one Start selects.
	/// </summary>
	private string[] myDetailDescEn = { "Total number of enemies defeated","Game Completion","Highest combo","Favorite weapon","Total played time",
								      "Total credits acuminated","Number of secrets found","Deaths","Maximum Damage",
								      "Miss Times", "Use Item Times", "Prefect Craft" };
	
	private string[] myDetailDescJa = { "倒した敵の総数","ゲームの終了","最大コンボ","お気に入りの武器","プレイ時間合計",
									  "クレジット数累計","秘密発見数","死亡回数","最大ダメージ",
									  "はずれ回数","アイテム使用回数","完全なクラフト"};
	
	//Language
	private string[] myBoxName = new string[3];
	
	private string[] myBoxNameEn = {"Normal Chest","Silver Chest","Gold Chest"};
	
	private string[] myBoxNameJa = { "普通の箱","シルバーの箱","ゴールドの箱" };
	#endregion
	/// <summary>
	/// Loads the background frame. initPos reads its width and height, so it must be loaded before
	/// Start runs initPos.
	/// </summary>
	public override void PreLoad ()
	{
		myTex_CharRecordBG = Game.getInstance().LoadImage("Status UI/frame_play_record");
	}
	
	// Use this for initialization
	void Start () 
	{
		init();
		show();
		
		// Runs after show(), which has already fetched the group rectangle from invClass.
		initPos();
		
		myLanguage = Application.systemLanguage.ToString();
		//if language is jp
		if (myLanguage.CompareTo("jp") == 0 || myLanguage == SystemLanguage.Japanese.ToString())
		{
			myDetailDesc = myDetailDescJa;
			myBoxName = myBoxNameJa;
		}
		else
		{
			myDetailDesc = myDetailDescEn;
			myBoxName = myBoxNameEn;
		}
	}
	
	void initPos()
	{
		// Puts the frame against the right side of a 1024-wide layout with 10 units to spare,
		// before scaling.
		rectRightBG = GlobalRes.scaleByPhoneiPad2(new Rect( 1024 - (myTex_CharRecordBG.width + 10), 55, myTex_CharRecordBG.width, myTex_CharRecordBG.height ));		
		rectReturn = GlobalRes.scaleByPhone(new Rect( 1910, 1310, myTex_Return.width, myTex_Return.height ));
		
		// Every row sits at x 1414 and is padding apart. With the defaults, game completion is at
		// y 334 and enemies defeated at 454. Game completion is placed first even though its label
		// is index 1.
		GameCompPt = new Rect(1414 , startY, 570, 0);
		TotalEnDFpt = new Rect(1414 , startY + padding*1, 570, 0);
		highComboPt = new Rect(1414 , startY + padding*2, 570, 0);
		favWeaponPt = new Rect(1414 , startY + padding*3, 570, 0);
		TotalPlayTimePt = new Rect(1414 , startY + padding*4, 570, 0);
		totalCreditsPt = new Rect(1414 , startY + padding*5, 570, 0);
		numSecredsfdPt = new Rect(1414 , startY + padding*6, 570, 0);
		maxDmgPt = new Rect(1414 , startY + padding*7, 570, 0);
		diePt = new Rect(1414 , startY + padding*8, 570, 0);
		missPt = new Rect(1414 , startY + padding*9, 570, 0);
		useItemPt = new Rect(1414 , startY + padding*10, 570, 0);
		prefectRatePt = new Rect(1414 , startY + padding*11, 570, 0);
		for (int i = 0 ; i < 3 ; i++)
		{
			// The chest rows continue at rows 12 to 14, which is y 1774, 1894 and 2014 with the
			// defaults.
			mydropItemPt[i] =  new Rect(1414 , startY + padding*(12 + i), 570, 0);
		}
	}
	
	public override void Draw ()
	{
		// All rectangles below are relative to the inventory's base rectangle set in show().
		GUI.BeginGroup(myInventoryRect);
		GUI.DrawTexture(rectRightBG, myTex_CharRecordBG);
		
		drawText(TotalEnDFpt, myDetailDesc[0], MainChar.getInstance().myCharStat.numEnKill , "", false );
		
		//myGameCompletion
		drawText(GameCompPt, myDetailDesc[1], myGameCompletion() , "%", true );
		
		drawText(highComboPt, myDetailDesc[2], MainChar.getInstance().myCharStat.highCombo , "", false );
		// Passing -1 as the value makes drawText show only the supplied string, so the weapon name
		// and play time skip number formatting.
		drawText(favWeaponPt, myDetailDesc[3], -1, myFavWeapon() , false );
		
		drawText(TotalPlayTimePt, myDetailDesc[4], -1, myPlayTime() , false );
		drawText(totalCreditsPt, myDetailDesc[5], MainCharStat.getInstance().usedOthercoin , "", false );
		drawText(numSecredsfdPt, myDetailDesc[6], MainCharStat.getInstance().hiddenAreaFound , "", false );
		drawText(diePt, myDetailDesc[7], MainCharStat.getInstance().mydieTimer , "", false );
		drawText(maxDmgPt, myDetailDesc[8], MainCharStat.getInstance().myMaxDmg , "", false );
		drawText(missPt, myDetailDesc[9], MainCharStat.getInstance().myMissTimer , "", false );
		drawText(useItemPt, myDetailDesc[10], MainCharStat.getInstance().useItemTimer , "", false );
		drawText(prefectRatePt, myDetailDesc[11], MainCharStat.getInstance().prefectRare , "", false );
		for (int i = 0 ; i < 3 ; i++)
			drawText(mydropItemPt[i], myBoxName[i], MainCharStat.getInstance().myBoxDropTimer[i] , "", false );		
		
		GUI.DrawTexture(rectReturn, myTex_Return);
		// The return texture is drawn first, then an invisible button on the same rectangle
		// catches the click.
		if (GUI.Button(rectReturn, "", btn_button))
		{
			returnToInventory();
		}
		GUI.EndGroup();
	}
	
	string myPlayTime()
	{		
		myTime = MainCharStat.getInstance().myPlayingTime;
		// Splits seconds into hours, minutes and seconds. For example, 3725 gives 1 h,
		// (3725-3600)/60 = 2 min and 125%60 = 5 s, shown as "001:02:05".
		myPTHr = (int)(myTime/60/60);
		myPTMin = (int)((myTime - (myPTHr*60*60))/60);
		myPTSec = (int)((myTime - (myPTHr*60*60))%60);
		
		return string.Format("{0:000}:{1:00}:{2:00}",myPTHr,myPTMin,myPTSec);
	}
	
	string myFavWeapon()
	{
		Item fav;
		Item myW1 = MainCharStat.getInstance().getEqList()[UIInventory.UI_MELEE];
		Item myW2 = MainCharStat.getInstance().getEqList()[UIInventory.UI_RANGE];
		// Starts from whichever equipped melee or ranged weapon has the higher level. A tie goes
		// to the ranged one.
		if (myW1.myLevel > myW2.myLevel)
			fav = myW1;
		else
			fav = myW2;
		
		// MyeqList and myEqLevel are indexed together, so myEqLevel needs at least as many entries
		// as MyeqList. Only a strictly higher level replaces the current choice.
		for (int i = 0 ; i < MainCharStat.getInstance().myInventory.MyeqList.Length ; i++ )
		{
			if (MainCharStat.getInstance().myInventory.myEqLevel[i] > fav.myLevel)
			{
				fav = MainCharStat.getInstance().myInventory.MyeqList[i];
			}
		}
		
		return fav.myName;
	}
	
	float myGameCompletion()
	{		
		myCom = 0;
		for ( int i = 0 ; i < GlobalRes.NUM_STAGE ; i++ )
		{
			if (MainChar.getInstance().myCharStat.isUnlockStage[i])
				myCom++;
		}
		
		// This is the percentage of unlocked stages. For example, 3 unlocked out of 4 gives 75,
		// which Draw shows as "75.00%".
		com = (((float)myCom)/GlobalRes.NUM_STAGE)*100;
		return com;
	}
	
	void drawText(Rect rect, string text, float val,string mycontext , bool needFloat)
	{
		Color textColor = new Color(255,255,255);
		Color textColor2 = new Color(0,255,0);
		GUI.Label(GlobalRes.scaleByPhone(rect), text, UIInterface.getInstance().getFont(textColor, TextAnchor.MiddleLeft,28));
		string context;
		// The value -1 acts as a marker meaning "text only". A real statistic equal to -1 would
		// show the suffix string instead of the number.
		if (val == -1)
			context = mycontext;
		else
		{
			// For example, 37.5 with needFloat gives "37.50%", and 12 without it gives "12".
			if (needFloat)
				context = string.Format("{0:0.00}",val) + mycontext ;
			else
				context = string.Format("{0:0}",val) + mycontext ;
		}
		
		GUI.Label(GlobalRes.scaleByPhone(rect), context, UIInterface.getInstance().getFont(textColor, TextAnchor.MiddleRight,28));
	}

	public override void show ()
	{
		// Gets the group rectangle each time the panel opens, so it follows the inventory's
		// current position.
		myInventoryRect = invClass.getBasePos();
		base.show();
	}
	
	private void returnToInventory()
	{
		invClass.changeToInventory();
	}
}
