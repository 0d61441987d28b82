/*
 * Draws the skill menu with Unity's immediate-mode GUI: a two-digit skill-point counter, three
 * columns of seven skills each, and, once a skill is clicked, a detail dialog with a level
 * preview, plus/minus buttons, a confirm button and an equip flow into three slots. PreLoad must
 * run first, since Draw does nothing until it has loaded textures, filled the lookup tables and
 * computed the rects. The state these methods share is mySelectedSkillID (-1 shows the tree, any
 * other ID shows the dialog), addedValue (points already taken from the character's pool and held
 * for that skill) and isShowEqList (slot-picking mode). Held points become levels only through the
 * confirm dialog's ConfirmEvent; closing the dialog, CancelEvent and hide return them to the pool.
 */
using System.Linq;
using UnityEngine;

public class UISkill : UIMenu
{
	public int SKILL_MELEE = 0;
	public int SKILL_RANGE = 1;
	public int SKILL_TACTIC = 2;
	public int SKILL_ALL = 3;
	
	private int UI_ON = 1;
	private int UI_OFF = 0;
	
	private int NUM_SKILL_TYPE = 3;
	private int NUM_SKILL_TIER = 3;
	private Rect myRect_SkillPath; 
	
	/// <summary>
	/// Indexed [type, tier - 1], with rows 0, 1 and 2 filled by PreLoad from the melee, gun and
	/// tactic path arrays.
	/// </summary>
	private Texture2D[,] myTex_SkillPath = new Texture2D[3,3];
	private Texture2D[] myTex_SkillPathMelee = new Texture2D[3]; 
	private Texture2D[] myTex_SkillPathRange = new Texture2D[3];
	private Texture2D[] myTex_SkillPathTactic = new Texture2D[3];
	
	private Texture2D myTex_BG;
	private Rect myRect_BG;

	public float _x, _y, _w, _h;
	public float size;
	/// <summary>
	/// Horizontal distance, in unscaled units, between one skill type's column and the next; the
	/// frame, bar and label positions all add type * space.
	/// </summary>
	private float space = 660f;
	private Rect myRect_Test;
	
	private Texture2D myTex_SkillBar;
	private Rect myRect_SkillBar; 
	private Rect myRect_SkillNumber;
	
	/// <summary>
	/// Slots 0 to 5 are a two-row, three-column grid and slot 6 sits below it, giving the seven
	/// skill positions of one type column.
	/// </summary>
	private Rect[] myRect_SkillFrame = new Rect[7];
	public Texture2D[] myTex_SkillFrame = new Texture2D[3]; 

	public Texture2D myTex_Skill_active;
	public Texture2D myTex_SkillFrOff;
	public Texture2D[] myTex_SkillLevelMelee = new Texture2D[5]; 
	public Texture2D[] myTex_SkillLevelRange = new Texture2D[5]; 
	public Texture2D[] myTex_SkillLevelTactic = new Texture2D[5]; 
	public Texture2D[] myTex_SkillLevelUp = new Texture2D[5]; 
	/// <summary>
	/// Rows 0 to 2 hold the level badges for each skill type and row 3 the level-up badges, indexed
	/// [row, level - 1] with levels 1 to 5.
	/// </summary>
	private Texture2D[,] myTex_SkillLevel = new Texture2D[4,5];
	
	private bool initSet = false; 
	public Texture2D myTex_levelBar;
	
	/// <summary>
	/// -1 means no skill is open and the tree is drawn; any other value is the ID of the skill
	/// whose detail dialog is shown.
	/// </summary>
	protected int mySelectedSkillID = -1;
	/// <summary>
	/// Points moved out of the character's pool for the selected skill but not yet spent; while it
	/// is above zero, each exit path has to add it back.
	/// </summary>
	protected int addedValue = 0; 
	private Texture2D myTex_DialogSkillBG; 
	private Rect myRect_DialogSkillBG; 
	private Rect myRect_myDiaLogFrame; 
	private Texture2D myTex_Confirm;
	private Texture2D myTex_Confirm_off;
	
	private Texture2D[] myTex_Assign = new Texture2D[2];
	
	public Texture2D[] myTex_Plu = new Texture2D[2];
	public Texture2D[] myTex_Neg = new Texture2D[2];
	private Rect myRect_Plu; 
	private Rect myRect_Neg;
	private Rect myRect_Name;
	private Rect myRect_Desc;
	private Rect myRect_Sdec;
	private Rect myRect_Desc_Teir3;
	private Rect myRect_infoDesc;
	private Rect myRect_DiaLogExit;
	private Rect myRect_Confirm;
	private Rect myRect_Assign;
	
	private Texture2D[] myTex_skill = new Texture2D[3]; 
	private Rect[] myRect_skill = new Rect[3];
	/// <summary>
	/// While true, the three equip slots act as buttons, and the confirm and assign buttons ignore
	/// clicks.
	/// </summary>
	private bool isShowEqList = false;
	
	public UIDialog dialogClass;
	
	public Texture2D myTex_Empty;
	public Texture2D myTex_Mask;
	public Texture2D myTex_SkillGun;
	public Texture2D myTex_SkillMel;
	
	public UISkill ()
	{
	}
	
	public override void PreLoad ()
	{
		// PreLoad runs its body only once, since initSet is set at the end.
		if(initSet)
			return; 
		
		// texture loaded
		myTex_BG = Game.getInstance ().LoadImage ("Skill UI/frame_skill_tree");
		myTex_SkillBar = Game.getInstance ().LoadImage ("Skill UI/frame_skill_pts");
		myTex_DialogSkillBG = Game.getInstance ().LoadImage ("Skill UI/Skill Dialog/frame_skill_details"); 
		myTex_Confirm = Game.getInstance ().LoadImage ("Status UI/btn_confirm");
		myTex_Confirm_off = Game.getInstance ().LoadImage ("Status UI/btn_confirm_off");
		
		for (int type = 0; type < NUM_SKILL_TIER; type++) {
			myTex_SkillPathMelee[type] = Game.getInstance().LoadImage("Skill UI/melee_teir" + (type+1) + "_path"); 
			myTex_SkillPathRange[type] = Game.getInstance().LoadImage("Skill UI/gun_teir" + (type+1) + "_path"); 
			myTex_SkillPathTactic[type] = Game.getInstance().LoadImage("Skill UI/tactic_teir" + (type+1) + "_path"); 
		}
		
		myTex_Assign[0] = Game.getInstance().LoadImage("Skill UI/Skill Dialog/btn_assign_off"); 
		myTex_Assign[1] = Game.getInstance().LoadImage("Skill UI/Skill Dialog/btn_assign_on"); 
		
		// initPos reads the width and height of textures for its rect sizes, so it has to run
		// after the texture loading above.
		init();
		show();
		initPos();
		
		// The loop bound is the tier count, and each pass copies one tier's path for all three
		// types into the 2D table that drawSkillPath indexes by [type, tier - 1].
		for (int type = 0; type < NUM_SKILL_TIER; type++) {
			myTex_SkillPath[0, type] = myTex_SkillPathMelee[type]; 
			myTex_SkillPath[1, type] = myTex_SkillPathRange[type]; 
			myTex_SkillPath[2, type] = myTex_SkillPathTactic[type]; 
		}
		
		for(int level =0; level < 5; level++)
		{
			myTex_SkillLevel[0, level] = myTex_SkillLevelMelee[level];
			myTex_SkillLevel[1, level] = myTex_SkillLevelRange[level];
			myTex_SkillLevel[2, level] = myTex_SkillLevelTactic[level];
			myTex_SkillLevel[3, level] = myTex_SkillLevelUp[level];
		}
		
		// initSet is raised before hide so the menu finishes closed but ready; addedValue is still
		// 0 here, so hide returns no points.
		initSet = true; 
		hide ();
		Debug.Log("JapLoad");
	}
	
	private void initPos()
	{
		myRect_BG = GlobalRes.scaleByPhoneiPad2( 
                              new Rect(20f, 
                                       67.5f,
                                       myTex_BG.width, 
                                       myTex_BG.height) );
		
		myRect_SkillBar = GlobalRes.scaleByPhone( 
                                 new Rect(95f, 
                                          15f,
                                          myTex_SkillBar.width, 
                                          myTex_SkillBar.height) );
		
		myRect_SkillNumber = GlobalRes.scaleByPhone(
                                    new Rect(830f,
                                             30f, 
                                             55f,
                                             55f)); 
		
		// Index is row * 3 + col, so for example slot 4 (row 1, col 1) starts at (77.5 + 200, 365
		// + 355) = (277.5, 720) before scaling.
		for (int row = 0; row < 2; row++) {
			for (int col = 0; col < 3; col++) {
				myRect_SkillFrame[(row*3) + col] = 
						GlobalRes.scaleByPhone( 	
											new Rect(77.5f + (col * 200), 
															(365f + (row * 355)), 
															myTex_SkillFrame[0].width, 
															myTex_SkillFrame[0].height) ); 
			}
		}
			
		// Slot 6 uses the same x as the middle column, one row step further down (720 + 355 =
		// 1075).
		myRect_SkillFrame[6] = GlobalRes.scaleByPhone( 	
											new Rect(277.5f, 
															1075, 
															myTex_SkillFrame[0].width, 
															myTex_SkillFrame[0].height) ); 
		
		// The dialog background is centered on screen; the dialog's other rects are offsets inside
		// it, because drawSkillAssign draws them within a GUI group on this rect.
		myRect_DialogSkillBG = GlobalRes.scaleByPhoneiPad2( 
                                       new Rect(0,
                                                0,
                                                myTex_DialogSkillBG.width, 
                                                myTex_DialogSkillBG.height), 
                                                TextAnchor.MiddleCenter); 
		
		myRect_myDiaLogFrame = GlobalRes.scaleByPhone( 	
										new Rect(45f, 150f, 
														myTex_SkillFrame[0].width, 
														myTex_SkillFrame[0].height) ); 
		
		myRect_Plu = GlobalRes.scaleByPhone( 	
										new Rect(50f, 375f, 
														myTex_Plu[0].width, 
														myTex_Plu[0].height) ); 
		myRect_Neg = GlobalRes.scaleByPhone( 	
								new Rect(125f, 375f, 
												myTex_Neg[0].width, 
												myTex_Neg[0].height) ); 
		
		myRect_Name = GlobalRes.scaleByPhone(
								new Rect(245f, 145f, 
											550f,
											0f)); 
		myRect_Sdec = GlobalRes.scaleByPhone(
								new Rect(245f, 200f, 
											500f,
											0f)); 
		myRect_Desc = GlobalRes.scaleByPhone(
								new Rect(245f, 260f, 
											500f,
											0f)); 
		myRect_Desc_Teir3 = GlobalRes.scaleByPhone(
								new Rect(245f, 400f, 
											500f,
											0f)); 
		
		
		myRect_DiaLogExit = GlobalRes.scaleByPhone(
								new Rect(1040f, 35f,  
											123f, 120f)); 
		
		// The equip slots are drawn 1.2 times the size of the mask texture and anchored to the
		// lower right.
		float _scale = 1.2f;
		
		myRect_skill[0] = GlobalRes.scaleByPhone(
									new Rect(100f, 
														430f,
														myTex_Mask.width*_scale, 
														myTex_Mask.height*_scale),
														TextAnchor.LowerRight); 
		
		myRect_skill[1] = GlobalRes.scaleByPhone(
									new Rect(350f, 350f, 
														myTex_Mask.width*_scale, 
														myTex_Mask.height*_scale),
														TextAnchor.LowerRight); 
		
		myRect_skill[2] = GlobalRes.scaleByPhone(
									new Rect(440f, 
														100f,
														myTex_Mask.width*_scale, 
														myTex_Mask.height*_scale),
														TextAnchor.LowerRight); 
	}
	
	public override void Draw ()
	{
		if(!initSet){
			return; 
		}
		
		// The counter and the tree use coordinates relative to the menu rect, while the dialog and
		// equip slots are drawn after EndGroup in screen coordinates.
		GUI.BeginGroup (UIInterface.getInstance ().myMenuRect);

		drawSkillBar ();
		
		// The tree and the detail dialog never show together; selecting a skill hides the tree
		// until mySelectedSkillID returns to -1.
		if (mySelectedSkillID == -1) {
			drawSkillTree ();
		}
		
		GUI.EndGroup ();
		if (mySelectedSkillID != -1) {
			drawSkillAssign();
			showEqSkillUI(); 
		}
	}
	
	private void drawSkillTree ()
	{
		GUI.DrawTexture (myRect_BG, myTex_BG);
		drawSkillPath ();
		for(int typeID = 0; typeID < NUM_SKILL_TYPE; typeID++) {
			drawSkillFrame (typeID);
		}
	}
	
	private void drawSkillAssign ()
	{
		Skill tmp = SkillManager.getInstance ().getSkillByID (mySelectedSkillID);
		
		GUI.DrawTexture (myRect_DialogSkillBG, myTex_DialogSkillBG);
		
		GUI.BeginGroup (myRect_DialogSkillBG); 
		
		drawDialogFrame (myRect_myDiaLogFrame, tmp);
		drawPlusNegBTn (tmp); 
		
		drawSkillDesc(tmp); 
		
		drawSkillInfoList(tmp);
		
		// The exit button is invisible (empty label, no style) and sits over the close mark of the
		// dialog background.
		if (GUI.Button(myRect_DiaLogExit, "", GUIStyle.none)) {
			// When touch is disabled during the tutorial, the checks run in order: step 18 or 20
			// swallows the click, a step below 18 advances the tutorial counter and swallows it,
			// and step 19 sets the counter before closing as usual.
			if ( !Game.getInstance().enableTouch && Game.getInstance().isInTutorial && Game.getInstance().myTutiral.checkTutorialFlag() == 18){
				return;
			}
			else if ( !Game.getInstance().enableTouch && Game.getInstance().isInTutorial && Game.getInstance().myTutiral.checkTutorialFlag() == 20){
				return;
			}
			
			else if ( !Game.getInstance().enableTouch && Game.getInstance().isInTutorial && Game.getInstance().myTutiral.checkTutorialFlag() < 18){
				Game.getInstance().myUITutorialCourt++;
				return;
			}	
			else if ( !Game.getInstance().enableTouch && Game.getInstance().isInTutorial && Game.getInstance().myTutiral.checkTutorialFlag() == 19){
				Game.getInstance().myUITutorialCourt = UITutorial.TUTORIAL_SKILL_FLAG1; 
			}
			
			// Closing returns to the tree, leaves slot-picking mode and gives back any held points
			// so the pool is whole again.
			mySelectedSkillID = -1;
			isShowEqList = false; 
			// reset option
			if (addedValue > 0) {
				MainCharStat.getInstance ().setSkillPoint (MainCharStat.getInstance ().getSkillPoint () + addedValue);
				addedValue = 0;
			}
			
			SoundManager.getInstance().playSound("UI_07");
		}
		
		// confrim btn
		myRect_Confirm = GlobalRes.scaleByPhone(new Rect(505, 455, myTex_Confirm.width, myTex_Confirm.height)); 
		if (addedValue > 0) {
			GUI.DrawTexture(myRect_Confirm, myTex_Confirm); 
			// Clicks count only when no dialog is already open and the equip list is closed.
			if (!dialogClass.isShow && GUI.Button(myRect_Confirm, "", GUIStyle.none) && !isShowEqList) {
				
				if(addedValue > 0)
				{
					if(Game.getInstance().myLanguage == "ja"){
						showConfirmDialog(" スキルに " + addedValue + " CPを使用しますか？", 70); 
					}else{
						showConfirmDialog(" Confirm spending " + addedValue + " CPs to the skill?", 70);
						
					}
				}
				// If the confirm dialog is not showing after the request, the held points go
				// straight back to the pool and no level is gained.
				if (!dialogClass.isShow)
				{
					MainCharStat.getInstance().setSkillPoint(MainCharStat.getInstance().getSkillPoint() + addedValue); 
					addedValue = 0; 
				}
				
				SoundManager.getInstance().playSound("UI_07");
			}
		}
		else{
			GUI.DrawTexture(myRect_Confirm, myTex_Confirm_off); 
		}
			
		// Only active skills get an assign button; it is enabled when the skill passes isOkay and
		// no points are held, so levels must be confirmed or dropped first.
		if (tmp.getIsActive()) {
			myRect_Assign = GlobalRes.scaleByPhone(new Rect(280, 455, myTex_Assign[0].width, myTex_Assign[0].height)); 
			
			if (tmp.isOkay()) {
				if (addedValue <= 0) {
					GUI.DrawTexture (myRect_Assign, myTex_Assign[1]); 	
				}
				else {
					GUI.DrawTexture (myRect_Assign, myTex_Assign[0]); 		
				}
				
				// Assigning does not equip by itself: it opens slot-picking mode, and drawSKillBtn
				// performs the equip when a slot is clicked.
				if (GUI.Button(myRect_Assign, "", GUIStyle.none) && !dialogClass.isShow && !isShowEqList && addedValue <= 0) {
					if ( !Game.getInstance().enableTouch && Game.getInstance().isInTutorial && Game.getInstance().myTutiral.checkTutorialFlag() == 20){
						Game.getInstance().myUITutorialCourt++;
					}
					
					isShowEqList = true;
					SoundManager.getInstance().playSound("UI_07");
				}
			}
			else {
				GUI.DrawTexture (myRect_Assign, myTex_Assign[0]); 
				}
			}
		
		GUI.EndGroup(); 
		
	}
	
	private void drawSkillDesc(Skill tmp)
	{
		GUI.Label (myRect_Name, tmp.getMyName (), UIInterface.getInstance().getFont(new Color(1f, 1f, 1f, 1f), TextAnchor.UpperLeft, 50)); 
		
		GUIStyle tmpStyle = UIInterface.getInstance().getFont(new Color(1f, 1f, 1f, 1f), TextAnchor.UpperLeft, 30); 
		// The short description is italic and prefixed with a dash.
		tmpStyle.fontStyle = FontStyle.Italic; 
		GUI.Label (myRect_Sdec, "-" + tmp.getShortDesc (), tmpStyle); 
		tmpStyle.fontStyle = FontStyle.Normal; 
		
		GUI.Label (myRect_Desc, tmp.getDesc (), UIInterface.getInstance().getFont(new Color(1f, 1f, 1f, 1f), TextAnchor.UpperLeft, 40)); 
		
		tmpStyle.fontStyle = FontStyle.Bold; 
		// The hint appears only for active tier-3 skills with a level from 1 to 4.
		if (tmp.getTeirLevel () == 3 && tmp.getIsActive() && tmp.getLevel() < 5 && tmp.getLevel() > 0) {
			GUI.Label (myRect_Desc_Teir3, "Reach Lv5 To Unleash True Power", UIInterface.getInstance().getFont(new Color(1f, 1f, 1f, 1f), TextAnchor.UpperLeft, 30)); 	
		}
	}

	private void drawSkillInfoList (Skill tmp)
	{
		string[] infoDesc = tmp.getInfoDesc (); 
		
		string[] mySymbol = tmp.getmyDescByInfo (); 
		
		
		// Stats are read at the preview level (current level plus held points), so the panel shows
		// what confirming would give.
		float[] mySkill = tmp.getMySKill (tmp.getLevel () + addedValue); 
		
		Color colorT = new Color (1f, 1f, 1f, 1f); 
		
		// Green text marks the values as a preview that includes held points.
		if (addedValue != 0) {
			colorT = new Color (0f, 1f, 0f, 1f); 
		}
		
		int row = 0; 
		int fontSize = 30; 
		float step = 40f; 
		
		// The Level row starts at y 185 and later rows at 195 + 40 * row, so row 1 is at 235, row
		// 2 at 275, and so on.
		myRect_infoDesc = GlobalRes.scaleByPhone(new Rect(795f, 185 + (step * row), 230f, 0));

		if(Game.getInstance().myLanguage == "ja"){
			GUI.Label (myRect_infoDesc, "レベル", UIInterface.getInstance().getFont(colorT, TextAnchor.UpperLeft, fontSize + 10)); 
		}else{
			GUI.Label (myRect_infoDesc, "Level", UIInterface.getInstance().getFont(colorT, TextAnchor.UpperLeft, fontSize + 10)); 
		}
		
		GUI.Label (myRect_infoDesc, (tmp.getLevel () + addedValue).ToString (), UIInterface.getInstance().getFont(colorT, TextAnchor.UpperRight, fontSize + 10)); 
		
		row += 1; 
		
		// At a preview level of 0 or below, only the Level row is drawn.
		if ((tmp.getLevel () + addedValue) <= 0)
			return; 
		
		for (int i = 0; i < infoDesc.Length; i++) {
			// Null names are skipped without taking a row, so the rows stay packed; mySymbol and
			// mySkill are read at the same index i.
			if (infoDesc [i] == null)
				continue; 
			
			myRect_infoDesc = GlobalRes.scaleByPhone(new Rect(795f, 195 + (step * row), 230f, 0));
			GUI.Label (myRect_infoDesc, infoDesc [i], UIInterface.getInstance().getFont(colorT, TextAnchor.UpperLeft, fontSize)); 
			if (mySymbol [i] != null) {
				GUI.Label (myRect_infoDesc, mySkill [i].ToString () + mySymbol [i].ToString (), UIInterface.getInstance().getFont(colorT, TextAnchor.UpperRight, fontSize)); 
			}
			else {
				GUI.Label (myRect_infoDesc, mySkill [i].ToString (), UIInterface.getInstance().getFont(colorT, TextAnchor.UpperRight, fontSize)); 
			}
			row += 1; 	
		}
		
		// Active skills get two more rows, cooldown time and PP, both at the preview level.
		if (tmp.getIsActive ()) {
			myRect_infoDesc = GlobalRes.scaleByPhone(new Rect(795f, 195 + (step * row), 230f, 0));
			string sTmp; 
			
			if(Game.getInstance().myLanguage == "ja"){
				sTmp = "CD時間";
			}else{
				sTmp = "CD Time";
			}
			
			GUI.Label (myRect_infoDesc, sTmp, UIInterface.getInstance().getFont(colorT, TextAnchor.UpperLeft, fontSize));
			GUI.Label (myRect_infoDesc, tmp.getCDTime (tmp.getLevel () + addedValue).ToString (), UIInterface.getInstance().getFont(colorT, TextAnchor.UpperRight, fontSize)); 
			row += 1; 
			
			
			myRect_infoDesc = GlobalRes.scaleByPhone(new Rect(795f, 195 + (step * row), 230f, 0));
			GUI.Label (myRect_infoDesc, "PP", UIInterface.getInstance().getFont(colorT, TextAnchor.UpperLeft, fontSize)); 
			GUI.Label (myRect_infoDesc, tmp.getPP (tmp.getLevel () + addedValue).ToString (), UIInterface.getInstance().getFont(colorT, TextAnchor.UpperRight, fontSize));
			row += 1;
		}
	}
	
	private void drawPlusNegBTn (Skill tmp)
	{
		int teirLevel = SkillManager.getInstance ().getTierLevel (tmp.getMyType ()); 
		int skillLevel = tmp.getTeirLevel (); 
		
		// The skill's tier is open once its type's unlocked tier level is at least the skill's own
		// tier.
		bool isOpen = teirLevel >= skillLevel; 
		
		// Plus is enabled only with points left in the pool, a preview level below 5 and an open
		// tier, so the preview can never go past level 5.
		if (MainCharStat.getInstance ().getSkillPoint () > 0 && (tmp.getLevel () + addedValue) < 5 && isOpen) {
			GUI.DrawTexture (myRect_Plu, myTex_Plu[1]); 
			if (GUI.Button (myRect_Plu, "", GUIStyle.none)) {
				// With touch disabled during the tutorial, step 19 swallows the click, a step
				// below 18 advances the counter and swallows it, and step 18 advances the counter
				// and then lets the change through.
				if (!Game.getInstance().enableTouch && Game.getInstance().isInTutorial && Game.getInstance().myTutiral.checkTutorialFlag() == 19){
					return;
				}			
				else if (!Game.getInstance().enableTouch && Game.getInstance().isInTutorial && Game.getInstance().myTutiral.checkTutorialFlag() < 18){
					Game.getInstance().myUITutorialCourt += 1;
					return;
				}
				else if (!Game.getInstance().enableTouch && Game.getInstance().isInTutorial && Game.getInstance().myTutiral.checkTutorialFlag() == 18){
					Game.getInstance().myUITutorialCourt += 1;
				}
				changeVal(1); 

				SoundManager.getInstance().playSound("UI_07");
			}
		}
		else {
			GUI.DrawTexture (myRect_Plu, myTex_Plu[0]); 
		}
		
		// Minus is enabled only while points are held, so it can return at most what plus took.
		if (addedValue > 0 && isOpen) {
			GUI.DrawTexture (myRect_Neg, myTex_Neg[1]); 
			if (GUI.Button (myRect_Neg, "", GUIStyle.none)) {
				if (!Game.getInstance().enableTouch && Game.getInstance().isInTutorial && Game.getInstance().myTutiral.checkTutorialFlag() == 19){
					return;
				}			
				else if (!Game.getInstance().enableTouch && Game.getInstance().isInTutorial && Game.getInstance().myTutiral.checkTutorialFlag() < 18){
					Game.getInstance().myUITutorialCourt += 1;
					return;
				}
				else if (!Game.getInstance().enableTouch && Game.getInstance().isInTutorial && Game.getInstance().myTutiral.checkTutorialFlag() == 18){
					Game.getInstance().myUITutorialCourt += 1;
				}
				changeVal(-1); 
				SoundManager.getInstance().playSound("UI_07");
			}
		}
		else {
			GUI.DrawTexture (myRect_Neg, myTex_Neg[0]); 
		}
	}
	
	private void changeVal(int val)
	{
		// The pool changes in the same call as the held count, so their sum stays constant: with 4
		// points, plus twice leaves addedValue 2 and the pool 2.
		addedValue += val;
		
		MainCharStat.getInstance ().setSkillPoint (MainCharStat.getInstance ().getSkillPoint() - val);
	}
	
	private void drawDialogFrame (Rect rect, Skill tmp)
	{
		drawSkillItem(rect, tmp); 
		
		// With points held, the badge comes from the level-up row (3) at the preview level;
		// otherwise it comes from the skill type's own row at the current level.
		if (addedValue > 0) {
			drawSkillLevel(rect, 3, tmp.getLevel () + addedValue); 
		}
		else {
			drawSkillLevel(rect, tmp.getMyType (), tmp.getLevel ()); 
		}
	}
	
	private void drawSkillBar ()
	{
		int sPoint = MainCharStat.getInstance ().getSkillPoint (); 
		
		// bar
		GUI.DrawTexture (myRect_SkillBar, myTex_SkillBar); 
		
		// Two image digits are drawn, tens at x 830 and units at x 885 (times uiScale); for 27
		// points, 27 / 10 = 2 and 27 % 10 = 7.
		int number = sPoint; 
		for (int i = 0; i < 2; i++) {
			if (i >= 1) {
				number = sPoint % 10; 
				myRect_SkillNumber.x= 885 * GlobalRes.uiScale;
			}
			else {
				number = sPoint / 10; 
				myRect_SkillNumber.x = 830 * GlobalRes.uiScale;
				}
			
			UIInterface.getInstance().drawImageNumber(myRect_SkillNumber, number);
		}		
	}
	
	private void drawSkillPath ()
	{
		for (int type = 0; type < NUM_SKILL_TYPE; type++) {
			// Columns are spaced by half of space here; type 1 starts at (152.5 + 660) / 2 =
			// 406.25 before scaling.
			myRect_SkillPath = GlobalRes.scaleByPhoneiPad2(
                                       new Rect(((152.5f + (type*(space))) / 2), 
                                                135f,
                                                myTex_SkillPath[0,0].width, 
                                                myTex_SkillPath[0,0].height) ); 
			
			int skillLevel = SkillManager.getInstance().getTierLevel(type);
			// The tier level is clamped to 1 to 3, so a type with no unlocked tier still shows its
			// first-tier path.
			skillLevel = Mathf.Max(skillLevel, 1); 
			skillLevel = Mathf.Min(skillLevel, 3); 
			GUI.DrawTexture(myRect_SkillPath, myTex_SkillPath[type, skillLevel-1]); 
			
			drawSkillTypeInfo(myRect_SkillPath, type, skillLevel); 
		}		
	}
	
	private void drawSkillTypeInfo(Rect rect, int typeID, int  tierLevel)
	{
		GUI.BeginGroup(rect); 
		// One label is drawn for each locked tier, counted from the top tier down: tierLevel 1
		// gives labels for tier indexes 2 and 1 at y 750 and 391.
		for (int teirCounter = 0; teirCounter < (3-tierLevel); teirCounter++) {
			Rect bianTmp = GlobalRes.scaleByPhone(new Rect(180, 750 - (teirCounter * 359), 0, 0)); 
			int itemPoint = SkillManager.getInstance().reqOfTeir[typeID, 2-teirCounter]; 
			// The label shows how many more levels in this type are needed to reach the tier
			// requirement, never below 0.
			int remainPoint = itemPoint - SkillManager.getInstance().getTotalSkillLevel(typeID); 
			remainPoint = Mathf.Max(remainPoint, 0); 
			
			GUI.Label(bianTmp, "" + remainPoint, UIInterface.getInstance().getFont(new Color(1f, 1f, 1f, 1f), TextAnchor.MiddleCenter, 47)); 
			}
		GUI.EndGroup(); 
		
		float tmp = SkillManager.getInstance ().getTotalSkillLevel (typeID);
		// 35 matches seven skills per type times the level cap of 5 set by the plus button; for
		// example, 14 levels give 0.4, a bar 153.6 units wide showing 0.4 * 0.457 of the texture
		// width.
		float percent = (float) tmp / 35f; 
		
		
		Rect myRectSkillLevelBar = GlobalRes.scaleByPhone(new Rect(134 + (typeID * space), 
				                                           1377f, 
				                                           384f * percent, 
														   14f)); 
		
		GUI.DrawTextureWithTexCoords (myRectSkillLevelBar, myTex_levelBar, 
				new Rect(0, 0, 0.457f * percent, 1)); 
		
		Rect bianTmp2 = GlobalRes.scaleByPhone(new Rect(580+ (typeID * space), 1372.5f, 0, 0)); 
		GUI.Label(bianTmp2, "" + tmp,	UIInterface.getInstance().getFont(new Color(1f, 1f, 1f, 1f), TextAnchor.MiddleCenter, 47)); 
	}
	
	private void drawSKillBtn (Rect skillRect, int index)
	{
		int skillID = MainCharStat.getInstance ().getEqSkill (index); 
		
		// -1 marks an empty slot; otherwise the background depends on the skill type (type 0 gets
		// the melee image, any other the gun image) and the icon is drawn on top.
		if (skillID == -1) {
			GUI.DrawTexture (skillRect, myTex_Empty); 
		}
		else {
			Skill tmp = SkillManager.getInstance ().getSkillByID (skillID); 
			
			if (tmp.getMyType () == 0) {
				GUI.DrawTexture (skillRect, myTex_SkillMel); 
			}
			else {
				GUI.DrawTexture (skillRect, myTex_SkillGun); 
				}
			
			GUI.DrawTexture (skillRect, UIInterface.getInstance().myTex_SkillIcon[skillID]); 
			}
			
		if (isShowEqList) {
			// In slot-picking mode a click equips the selected skill into this slot only if it is
			// active and passes isOkay, but the mode is closed either way.
			if (GUI.Button (skillRect, "", GUIStyle.none)) {
				Skill tmp = SkillManager.getInstance().getSkillByID(mySelectedSkillID); 
				if (tmp.getIsActive() && tmp.isOkay()) {
					MainCharStat.getInstance().equipSkill(index, mySelectedSkillID); 
					
					SoundManager.getInstance().playSound("UI_07");
				}
				
				isShowEqList = false; 
				
				// At tutorial step 21, equipping ends the guided sequence: the game resumes, touch
				// is enabled again and the camera event is switched to 0.
				if ( !Game.getInstance().enableTouch && Game.getInstance().isInTutorial && Game.getInstance().myTutiral.checkTutorialFlag() == 21)
				{
					Game.getInstance().myTutiral.hide();
					Game.getInstance().reumeGame();
					Game.getInstance().enableTouch = true;
					Game.getInstance().switchCameraEvent(0);
					Game.getInstance().isInTutorial = true;
					Game.getInstance().myTutiral.showMyDialog( false );
				}
				
				}
			}
		else {
			// Outside slot-picking mode the mask covers each slot, so the slots are shown but
			// cannot be clicked.
			GUI.DrawTexture (skillRect, myTex_Mask); 
		}
	}
	
	private void drawSkillFrame (int typeID)
	{
		// Skill IDs run in blocks of seven per type, ID = typeID * 7 + tier, so type 1's fourth
		// skill is ID 10.
		for (int tier = 0; tier < 7; tier++) {
			int indexID = typeID * 7 + tier; 
			Skill tmp = SkillManager.getInstance().getSkillByID(indexID); 
			int skillLevel = tmp.getLevel();
			Color colorTmp = GUI.color; 
			
			int open = SkillManager.getInstance().getTierLevel(typeID); 
			if (tmp.getTeirLevel () > open) {
				// Skills above the unlocked tier are drawn at half opacity but stay clickable, so
				// their details can still be opened.
				GUI.color = new Color (colorTmp.r, colorTmp.g, colorTmp.b, 0.5f); 
			}
			
			Rect skillFrameTmp = myRect_SkillFrame[tier]; 
			// The stored frame rects describe the first column; each other type is shifted right
			// by space * typeID, scaled by uiScale because the stored rect is already scaled.
			skillFrameTmp.x = myRect_SkillFrame[tier].x + space * typeID * GlobalRes.uiScale;
		
			drawSkillItem (skillFrameTmp, tmp); 
			
			if (GUI.Button(skillFrameTmp, "", GUIStyle.none)) {
				// With touch disabled, a step below 16 advances the counter and swallows the
				// click, and step 16 accepts only IDs 0, 2, 7 and 9, advancing the counter for
				// those.
				if ( !Game.getInstance().enableTouch && Game.getInstance().myTutiral.checkTutorialFlag() < 16){
					Game.getInstance().myUITutorialCourt++;
					return;
				}
				else if ( !Game.getInstance().enableTouch && Game.getInstance().myTutiral.checkTutorialFlag() == 16 && indexID != 0 && indexID != 2 && indexID != 7 && indexID != 9){
					return;
				}
				else if ( !Game.getInstance().enableTouch && Game.getInstance().myTutiral.checkTutorialFlag() == 16){
					Game.getInstance().myUITutorialCourt++;
				}
				
				mySelectedSkillID = indexID; 
				SoundManager.getInstance().playSound("UI_13");
			}
			// The color is restored before the level badge is drawn, so the badge shows at full
			// opacity even on locked skills.
			GUI.color = colorTmp; 
			
			drawSkillLevel(skillFrameTmp, typeID, skillLevel); 
		}
	}
	
	private void drawSkillItem (Rect rect, Skill tmp)
	{
		GUI.DrawTexture (rect, tmp.getIconTexture ()); 
		GUI.DrawTexture (rect, myTex_SkillFrame[tmp.getMyType ()]); 
		if (tmp.getIsActive ()) {
			GUI.DrawTexture (rect, myTex_Skill_active); 	
		}
	}

	private void drawSkillLevel (Rect rect, int typeID, int skillLevel)
	{
		// Level 0 draws no badge; otherwise skillLevel must be 1 to 5 and typeID 0 to 3 to index
		// the badge table.
		if (skillLevel == 0) 
		return; 
		GUI.BeginGroup(rect); 
		Rect myRectTmp = GlobalRes.scaleByPhone(new Rect(85, 
                                                     177, 
                                                     myTex_SkillLevelUp[0].width, 
                                                     myTex_SkillLevelUp[0].height)); 
		GUI.DrawTexture(myRectTmp, myTex_SkillLevel[typeID, skillLevel-1]); 
				
		GUI.EndGroup(); 
	}
	
	private void showEqSkillUI()
	{
		if (mySelectedSkillID == -1) {
			return; 
		}
		
		if (isShowEqList) {
			// A full-screen black image is drawn behind the slots in slot-picking mode and covers
			// the dialog drawn before it.
			GUI.DrawTexture( new Rect(0, 0, 
			                          Screen.width, 
			                          Screen.height), UIInterface.getInstance().myTex_blackScreen); 	
		}
		
		for (int i = 0; i < 3; i++) {
			drawSKillBtn (myRect_skill [i], i);
		}
		
	}
	
	private void confirmLevelUpEvent()
	{
		if (addedValue <= 0)
			return; 
		
		if (mySelectedSkillID == -1) {
			Debug.Log("NO Select SKill!!!"); 
			return; 
		}
		
		Skill tmp = SkillManager.getInstance().getSkillByID(mySelectedSkillID);
		int remainVal = addedValue;
		
		// Each successful levelUp uses one held point; points that do not become a level are
		// returned, so with 3 held and two successes, 1 point goes back to the pool.
		for (int i = 0; i < addedValue; i++) {
			if(tmp.levelUp() == true)
			{
				remainVal--;
			}
		}
		
		MainCharStat.getInstance().setSkillPoint(MainCharStat.getInstance().getSkillPoint() + remainVal); 
		addedValue = 0; 
	}
	
	public void showConfirmDialog(string mytxt, int fontSize)
	{
		// At step 19 the tutorial flag is cleared while the dialog is open; ConfirmEvent and
		// CancelEvent look for that cleared flag to restore it.
		if ( !Game.getInstance().enableTouch && Game.getInstance().isInTutorial && Game.getInstance().myTutiral.checkTutorialFlag() == 19){
			Game.getInstance().isInTutorial = false;
		}
		
		dialogClass.show();
		dialogClass.setDialogMessage(mytxt);
		dialogClass.FontSize(fontSize);
		dialogClass.setDialogShow(this);
	}
	
	public override void ConfirmEvent()
	{
		// Restores the tutorial flag cleared by showConfirmDialog and advances the counter before
		// the level-up is applied.
		if (!Game.getInstance().enableTouch && !Game.getInstance().isInTutorial && Game.getInstance().myTutiral.checkTutorialFlag() == 19){
			Game.getInstance().isInTutorial = true;
			Game.getInstance().myUITutorialCourt++;
		}
		
		confirmLevelUpEvent();

		SoundManager.getInstance().playSound("UI_14"); 
		dialogClass.hide();
	}
	
	public override void CancelEvent()
	{
		// Cancelling at tutorial steps 16 to 19 restores the flag and sends the tutorial counter
		// back to its first skill step.
		if (!Game.getInstance().enableTouch && !Game.getInstance().isInTutorial && 
			(Game.getInstance().myTutiral.checkTutorialFlag() >= 16 && Game.getInstance().myTutiral.checkTutorialFlag() <= 19)){
			Game.getInstance().myUITutorialCourt = UITutorial.TUTORIAL_SKILL_FLAG1;
			Game.getInstance().isInTutorial = true;
		}
		
		// Cancel drops the held points back into the pool and also leaves the detail dialog,
		// returning to the tree.
		MainCharStat.getInstance().setSkillPoint(MainCharStat.getInstance().getSkillPoint() + addedValue); 
		addedValue = 0; 
		mySelectedSkillID = -1; 
		dialogClass.hide();
	}
	
	public override void hide ()
	{
		base.hide(); 
		
		// Hiding always deselects, leaves slot-picking mode and refunds held points, so reopening
		// the menu starts from the tree with a whole pool.
		mySelectedSkillID = -1; 
		isShowEqList = false; 
		
		if (addedValue > 0) {
			MainCharStat.getInstance().setSkillPoint(MainCharStat.getInstance().getSkillPoint() + addedValue); 
			addedValue = 0; 
		}
	}
}
