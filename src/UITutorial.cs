/*
 * Runs a step-by-step tutorial overlay driven by one shared integer, Game's myUITutorialCourt,
 * which falls into six ranges (0-13, 14-29, 30-43, 44-51, 52-57, 58-66), each handled by one stage
 * method that picks an image by the counter's offset within its range. Draw calls all six stage
 * methods and then drawTxt on every pass; only the method whose range holds the counter draws
 * anything, and drawTxt lays a text image over it. Most steps place an invisible button that
 * advances the counter on tap, some wait with no button for other code to advance it, and some
 * call hide, which unpauses the game, clears isInTutorial and also advances the counter. Start
 * must load every texture before initPos and initTxtPos run, because each rect takes its size from
 * its texture. Nothing draws while delayTime, set by showMyDialog and counted down in FixedUpdate,
 * is above zero.
 */
using UnityEngine;

public class UITutorial : UIMenu
{
	/// <summary>
	/// Style for the invisible tap buttons; every button here passes an empty label, so this style
	/// alone decides what the tap area looks like.
	/// </summary>
	public GUIStyle btn_button;
	/// <summary>
	/// Counter values at which a step behaves specially: it waits with no full-screen tap, ends the
	/// segment through hide, or runs an action such as a weapon swap or an item grant. Each value
	/// must lie inside the stage range it is named for.
	/// </summary>
	public static  int TUTORIAL_INGAME_FLAG1 = 4;
	public static  int TUTORIAL_INGAME_FLAG2 = 5;
	public static  int TUTORIAL_INGAME_FLAG3 = 7;
	public static  int TUTORIAL_INGAME_FLAG4 = 8;
	public static  int TUTORIAL_INGAME_FLAG5 = 13;
	
	public static  int TUTORIAL_IVENTORY_FLAG1 = 14;
	public static  int TUTORIAL_IVENTORY_FLAG2 = 17;
	public static  int TUTORIAL_IVENTORY_FLAG3 = 18;
	public static  int TUTORIAL_IVENTORY_FLAG4 = 20;
	public static  int TUTORIAL_IVENTORY_FLAG5 = 22;
	public static  int TUTORIAL_IVENTORY_FLAG6 = 24;
	public static  int TUTORIAL_IVENTORY_FLAG7 = 25;
	public static  int TUTORIAL_IVENTORY_FLAG8 = 27;
	public static  int TUTORIAL_IVENTORY_FLAG9 = 29;

	
	public static  int TUTORIAL_SKILL_FLAG1 = 36;
	public static  int TUTORIAL_SKILL_FLAG2 = 38;
	public static  int TUTORIAL_SKILL_FLAG3 = 39;
	public static  int TUTORIAL_SKILL_FLAG4 = 40;
	public static  int TUTORIAL_SKILL_FLAG5 = 41;
	public static  int TUTORIAL_SKILL_FLAG6 = 42;
	public static  int TUTORIAL_SKILL_FLAG7 = 43;
	
	public static  int TUTORIAL_SHOP_FLAG1 = 44;
	public static  int TUTORIAL_SHOP_FLAG2 = 45;
	public static  int TUTORIAL_SHOP_FLAG3 = 50;
	public static  int TUTORIAL_SHOP_FLAG4 = 51;
	
	public static  int TUTORIAL_UPGRADE_FLAG1 = 55;
	public static  int TUTORIAL_UPGRADE_FLAG2 = 56;
	public static  int TUTORIAL_UPGRADE_FLAG3 = 57;
	
	public static  int TUTORIAL_JOURNAL_FLAG1 = 58;
	public static  int TUTORIAL_JOURNAL_FLAG2 = 59;
	
	public static  int TUTORIAL_JOURNAL_FLAG3 = 64;
	public static  int TUTORIAL_JOURNAL_FLAG4 = 65;
	public static  int TUTORIAL_JOURNAL_FLAG5 = 66;
	
	
	/// <summary>
	/// Last counter value of each stage. A stage method handles values above the previous stage's
	/// end up to its own, so inventory covers 14..29 and shop covers 44..51.
	/// </summary>
	public static  int TUTORIAL_INGAME = 13;
	public static  int TUTORIAL_IVENTORY = 29;
	public static  int TUTORIAL_SKILL  = 43;
	public static  int TUTORIAL_SHOP  = 51;
	public static  int TUTORIAL_UPGRADE  = 57;
	public static  int TUTORIAL_JOURNAL  = 66;
	
	/// <summary>
	/// Per-stage images, indexed by counter minus the previous stage's end minus one. For example,
	/// shop counter 46 reads Tex_Tut_Shop[2], and upgrade counter 55 reads Tex_Tut_Upgrade[3].
	/// </summary>
	public Texture[]  Tex_Tut_InGame;
	public Texture[]  Tex_Tut_Inventory;
	public Texture[]  Tex_Tut_Skill;
	public Texture[]  Tex_Tut_Shop;
	public Texture[]  Tex_Tut_Upgrade;
	public Texture[]  Tex_Tut_Journal;
	
	
	/// <summary>
	/// The 2048 x 1536 design area after scaleByPhone centres it on screen. It is the default rect
	/// for stage images and the group origin for text overlays on listed counters.
	/// </summary>
	Rect myRect_frame;
	/// <summary>
	/// Text overlay images, 66 slots filled in Start. drawTxt reads slot = counter below 43 and
	/// slot = counter - 1 above it.
	/// </summary>
	Texture2D[]   Tex_Tut_Txt = new Texture2D[TUTORIAL_JOURNAL];
	/// <summary>
	/// Overlay shown only at counter 16, in place of the regular text slot.
	/// </summary>
	Texture2D     Tex_Tut_Txt_sp;
	Rect[]        myRect_Txt = new Rect[TUTORIAL_JOURNAL];
	Rect          myRect_Txt_sp;
	public int   _x;
	public int   _y;
	public Texture2D myTex_BG;
	
	/// <summary>
	/// Starts as the full screen, but the in-game, inventory and skill methods overwrite it with
	/// the rect of the image they draw. Several stages use it as their tap area, so the region that
	/// can be tapped at a step is whatever rect it last held.
	/// </summary>
	Rect myRect_Test;
	/// <summary>
	/// Tap area for in-game step 8, where a tap swaps the character's weapon before advancing.
	/// </summary>
	Rect myRect_ChangeWeapon;
	/// <summary>
	/// Tap area for counters 14, 25 and 58, which hide this menu and call showTutorial.
	/// </summary>
	Rect myRect_ChangeInv;
	Rect myRect_additem;
	/// <summary>
	/// Rect for the image Start loads into skill slot 13. It is twice that texture's pixel size and
	/// anchored UpperCenter.
	/// </summary>
	Rect myRect_Test_sp;
	public float x;
	public float y;
	public float h;
	public float w;
	 
	/// <summary>
	/// Starts at 0.7 so the first display also waits. Every draw method returns false while this is
	/// positive.
	/// </summary>
	float delayTime = 0.7f;
	/// <summary>
	/// Counter values whose text overlay drawTxt places inside a GUI group at myRect_frame, so that
	/// overlay's rect is measured from the frame's corner rather than the screen's.
	/// </summary>
	int[] myCheckList = new int[]{15,16,17,26,27,28,29,
		30,31,32,33,34,35,36,37,38,39,40,41,45,46,49,50,51,
		52,53,54,55,56,57,59,60,61,62,63,64,65};
	
	/// <summary>
	/// Loads textures, then sets up the menu and all rects; the rects read texture sizes, so the
	/// loading has to come first.
	/// </summary>
	void Start()
	{
		// Replaces the image for skill step 43 before initPos reads its width and height.
		Tex_Tut_Skill[13] = Game.getInstance().LoadImage("Tutorials/Ingame04a");
		Tex_Tut_Txt_sp =  Game.getInstance().LoadImage("Tutorials/sp");
		// Fills slots 0..18 from files 01..19, padding single digits with a zero: i = 3 loads
		// "Tutorials/03" into slot 2.
		for(int i = 1; i<20; i++)
        {
            if(i<10)
                Tex_Tut_Txt[i - 1] = Game.getInstance().LoadImage("Tutorials/0" + i);
            else
                Tex_Tut_Txt[i - 1] = Game.getInstance().LoadImage("Tutorials/" + i);
		}
		
        // Slots 19 to 22 all reuse file 19.
        for(int i = 19; i<23; i++)
			Tex_Tut_Txt[i]=Game.getInstance().LoadImage("Tutorials/19");
        // Remaining slots take file number slot - 3, so slot 23 loads "Tutorials/20" and slot 65
        // loads "Tutorials/62".
        for(int i = 23; i < TUTORIAL_JOURNAL; i++)
			Tex_Tut_Txt[i]=Game.getInstance().LoadImage("Tutorials/"+(i-3));
		init();
		initPos();
		
	}
	
	/// <summary>
	/// Turns the step counter into a stage number from 1 to 37 by testing thresholds in order. The
	/// first matching test wins, and the tests mix &lt;=, &lt; and ==. For example, counter 37
	/// passes &lt; 38 and returns 17, and counter 52 fails ==50 and ==51 but passes &lt; 55,
	/// returning 29. Counters 60..63 and any value above 66 match no test and give 0, while a
	/// negative counter gives 1.
	/// </summary>
	public int checkTutorialFlag()
	{
		if(Game.getInstance().myUITutorialCourt <= TUTORIAL_INGAME_FLAG1)
			return 1;
		else if(Game.getInstance().myUITutorialCourt <= TUTORIAL_INGAME_FLAG2)
			return 2;
		else if(Game.getInstance().myUITutorialCourt <= TUTORIAL_INGAME_FLAG3)
			return 3;
		else if(Game.getInstance().myUITutorialCourt <= TUTORIAL_INGAME_FLAG4) 
			return 4;
		else if(Game.getInstance().myUITutorialCourt <= TUTORIAL_INGAME_FLAG5)
			return 5;
		else if(Game.getInstance().myUITutorialCourt <= TUTORIAL_IVENTORY_FLAG1)
			return 6;
		else if(Game.getInstance().myUITutorialCourt <= TUTORIAL_IVENTORY_FLAG2)
			return 7;
		else if(Game.getInstance().myUITutorialCourt <= TUTORIAL_IVENTORY_FLAG3)
			return 8;
		else if(Game.getInstance().myUITutorialCourt <= TUTORIAL_IVENTORY_FLAG4)
			return 9;
		else if(Game.getInstance().myUITutorialCourt <= TUTORIAL_IVENTORY_FLAG5)
			return 10;
		else if(Game.getInstance().myUITutorialCourt <= TUTORIAL_IVENTORY_FLAG6)
			return 11;
		else if(Game.getInstance().myUITutorialCourt <= TUTORIAL_IVENTORY_FLAG7)
			return 12;
		else if(Game.getInstance().myUITutorialCourt <= TUTORIAL_IVENTORY_FLAG8)
			return 13;
		else if(Game.getInstance().myUITutorialCourt <= TUTORIAL_IVENTORY_FLAG9)
			return 14;
		else if(Game.getInstance().myUITutorialCourt < TUTORIAL_SKILL_FLAG1)
			return 15; 
		else if(Game.getInstance().myUITutorialCourt == TUTORIAL_SKILL_FLAG1)
			return 16;
		else if(Game.getInstance().myUITutorialCourt < TUTORIAL_SKILL_FLAG2)
			return 17;
		else if(Game.getInstance().myUITutorialCourt == TUTORIAL_SKILL_FLAG2)
			return 18;
		else if(Game.getInstance().myUITutorialCourt <= TUTORIAL_SKILL_FLAG3)
			return 19;
		else if(Game.getInstance().myUITutorialCourt <= TUTORIAL_SKILL_FLAG4)
			return 20;
		else if(Game.getInstance().myUITutorialCourt <= TUTORIAL_SKILL_FLAG5)
			return 21;
		else if(Game.getInstance().myUITutorialCourt <= TUTORIAL_SKILL_FLAG6)
			return 22;
		else if(Game.getInstance().myUITutorialCourt <= TUTORIAL_SKILL_FLAG7)
			return 23;
		else if(Game.getInstance().myUITutorialCourt <= TUTORIAL_SHOP_FLAG1)
			return 24;
		else if(Game.getInstance().myUITutorialCourt <= TUTORIAL_SHOP_FLAG2)
			return 25;
		else if(Game.getInstance().myUITutorialCourt < TUTORIAL_SHOP_FLAG3)
			return 26;
		else if(Game.getInstance().myUITutorialCourt == TUTORIAL_SHOP_FLAG3)
			return 27;
		else if(Game.getInstance().myUITutorialCourt == TUTORIAL_SHOP_FLAG4)
			return 28;
		else if(Game.getInstance().myUITutorialCourt < TUTORIAL_UPGRADE_FLAG1)
			return 29; 
		else if(Game.getInstance().myUITutorialCourt == TUTORIAL_UPGRADE_FLAG1)
			return 30;
		else if(Game.getInstance().myUITutorialCourt == TUTORIAL_UPGRADE_FLAG2)
			return 31;
		else if(Game.getInstance().myUITutorialCourt == TUTORIAL_UPGRADE_FLAG3)
			return 32;
		else if(Game.getInstance().myUITutorialCourt == TUTORIAL_JOURNAL_FLAG1)
			return 33;
		else if(Game.getInstance().myUITutorialCourt == TUTORIAL_JOURNAL_FLAG2)
			return 34;
		else if(Game.getInstance().myUITutorialCourt == TUTORIAL_JOURNAL_FLAG3)
			return 35;
		else if(Game.getInstance().myUITutorialCourt == TUTORIAL_JOURNAL_FLAG4)
			return 36;
		else if(Game.getInstance().myUITutorialCourt == TUTORIAL_JOURNAL_FLAG5)
			return 37;
		
		return 0;
	}
	
	/// <summary>
	/// Positions are in 2048 x 1536 design units, converted by GlobalRes.scaleByPhone. Sizes are
	/// set to twice the texture's pixel size.
	/// </summary>
	void initPos()
	{
		// Full-screen start value; later stage methods replace it.
		myRect_Test = new Rect(0,0,Screen.width,Screen.height);
		myRect_ChangeWeapon = GlobalRes.scaleByPhone(new Rect(51.3f,761.9f,238.0f,432.6f));
		myRect_ChangeInv = GlobalRes.scaleByPhone(new Rect(41.6f,24.8f,184.2f,196.1f));
		myRect_additem = GlobalRes.scaleByPhone(new Rect(1432.1f,391.4f,125f,125f));
		myRect_Test_sp = GlobalRes.scaleByPhone(new Rect(614.6f,245.1f,(float)Tex_Tut_Skill[13].width*2,(float)Tex_Tut_Skill[13].height*2),TextAnchor.UpperCenter);
		initTxtPos();
	}
	
	void initTxtPos()
	{
		// Every text rect below is built relative to this same design area.
		myRect_frame = GlobalRes.scaleByPhone(new Rect(0,0,2048,1536),TextAnchor.MiddleCenter);
		float temp = ((float)Screen.width) / 2048.0f * GlobalRes.uiScale;
		myRect_Txt[0] = GlobalRes.scaleByPhone(new Rect(591.5f,996.3f,(float)Tex_Tut_Txt[0].width*2,(float)Tex_Tut_Txt[0].height*2));
		myRect_Txt[1] = GlobalRes.scaleByPhone(new Rect(284.9f,250f,(float)Tex_Tut_Txt[1].width*2,(float)Tex_Tut_Txt[1].height*2));
		// Right-side rects write x as 2048 minus (right margin + width), so their right edge sits
		// that margin from the design area's right side. A 100 px wide texture here gets width 200
		// and x = 2048 - 1053.5 = 994.5, and the rect is scaled with UpperRight.
		myRect_Txt[2] = GlobalRes.scaleByPhone(new Rect(2048-(853.5f+(float)Tex_Tut_Txt[2].width*2),323.9f,(float)Tex_Tut_Txt[2].width*2,(float)Tex_Tut_Txt[2].height*2), TextAnchor.UpperRight);
		myRect_Txt[3] = GlobalRes.scaleByPhone(new Rect(2048-(1287.8f+(float)Tex_Tut_Txt[3].width*2),551.8f,(float)Tex_Tut_Txt[3].width*2,(float)Tex_Tut_Txt[3].height*2), TextAnchor.UpperRight);
		myRect_Txt[4] = GlobalRes.scaleByPhone(new Rect(2048-(1352.2f+(float)Tex_Tut_Txt[4].width*2),111.22f,(float)Tex_Tut_Txt[4].width*2,(float)Tex_Tut_Txt[4].height*2), TextAnchor.UpperRight);
		myRect_Txt[5] = GlobalRes.scaleByPhone(new Rect(2048-(906.2f+(float)Tex_Tut_Txt[5].width*2),732.9f,(float)Tex_Tut_Txt[5].width*2,(float)Tex_Tut_Txt[5].height*2),TextAnchor.UpperRight);
		myRect_Txt[6] = GlobalRes.scaleByPhone(new Rect(2048-(1146.5f+(float)Tex_Tut_Txt[6].width*2),1015.2f,(float)Tex_Tut_Txt[6].width*2,(float)Tex_Tut_Txt[6].height*2), TextAnchor.UpperRight);
		myRect_Txt[7] = GlobalRes.scaleByPhone(new Rect(523.3f,998f,(float)Tex_Tut_Txt[7].width*2,(float)Tex_Tut_Txt[7].height*2));
		myRect_Txt[8] = GlobalRes.scaleByPhone(new Rect(254.7f,579.3f,(float)Tex_Tut_Txt[8].width*2,(float)Tex_Tut_Txt[8].height*2));
		myRect_Txt[9] = GlobalRes.scaleByPhone(new Rect(2048-(942.8f+(float)Tex_Tut_Txt[9].width*2),1083.4f,(float)Tex_Tut_Txt[9].width*2,(float)Tex_Tut_Txt[9].height*2), TextAnchor.UpperRight);
		
		myRect_Txt[10] = GlobalRes.scaleByPhone(new Rect(536.4f,730f,(float)Tex_Tut_Txt[10].width*2,(float)Tex_Tut_Txt[10].height*2));
		myRect_Txt[11] = GlobalRes.scaleByPhone(new Rect(530.4f,727.7f,(float)Tex_Tut_Txt[11].width*2,(float)Tex_Tut_Txt[11].height*2));
		myRect_Txt[12] = GlobalRes.scaleByPhone(new Rect(530.4f,727.7f,(float)Tex_Tut_Txt[12].width*2,(float)Tex_Tut_Txt[12].height*2));
		myRect_Txt[13] = GlobalRes.scaleByPhone(new Rect(530.4f,727.7f,(float)Tex_Tut_Txt[13].width*2,(float)Tex_Tut_Txt[13].height*2));
		myRect_Txt[14] = GlobalRes.scaleByPhone(new Rect(244.0f,166.5f,(float)Tex_Tut_Txt[14].width*2,(float)Tex_Tut_Txt[14].height*2));
		myRect_Txt[15] = GlobalRes.scaleByPhone(new Rect(866.0f,392.2f,(float)Tex_Tut_Txt[15].width*2,(float)Tex_Tut_Txt[15].height*2));
		myRect_Txt[16] = GlobalRes.scaleByPhone(new Rect(909.9f,190f,(float)Tex_Tut_Txt[16].width*2,(float)Tex_Tut_Txt[16].height*2));
		myRect_Txt[17] = GlobalRes.scaleByPhone(new Rect(1387.1f,526f,(float)Tex_Tut_Txt[17].width*2,(float)Tex_Tut_Txt[17].height*2));
		myRect_Txt[18] = GlobalRes.scaleByPhone(new Rect(1387.1f,526f,(float)Tex_Tut_Txt[18].width*2,(float)Tex_Tut_Txt[18].height*2));
		
		myRect_Txt[25] = GlobalRes.scaleByPhone(new Rect(233.1f,200.7f,(float)Tex_Tut_Txt[25].width*2,(float)Tex_Tut_Txt[25].height*2));
		myRect_Txt[26] = GlobalRes.scaleByPhone(new Rect(564.1f,171.1f,(float)Tex_Tut_Txt[26].width*2,(float)Tex_Tut_Txt[26].height*2));
		myRect_Txt[27] = GlobalRes.scaleByPhone(new Rect(695.1f,98f,(float)Tex_Tut_Txt[27].width*2,(float)Tex_Tut_Txt[27].height*2));
		myRect_Txt[28] = GlobalRes.scaleByPhone(new Rect(695.1f,171.1f,(float)Tex_Tut_Txt[28].width*2,(float)Tex_Tut_Txt[28].height*2));
		myRect_Txt[29] = GlobalRes.scaleByPhone(new Rect(597.9f,171.1f,(float)Tex_Tut_Txt[29].width*2,(float)Tex_Tut_Txt[29].height*2));
		myRect_Txt[30] = GlobalRes.scaleByPhone(new Rect(528f,130.9f,(float)Tex_Tut_Txt[30].width*2,(float)Tex_Tut_Txt[30].height*2));
		myRect_Txt[31] = GlobalRes.scaleByPhone(new Rect(733f,429.5f,(float)Tex_Tut_Txt[31].width*2,(float)Tex_Tut_Txt[31].height*2));
		myRect_Txt[32] = GlobalRes.scaleByPhone(new Rect(1351.9f,429.5f,(float)Tex_Tut_Txt[32].width*2,(float)Tex_Tut_Txt[32].height*2));
		myRect_Txt[33] = GlobalRes.scaleByPhone(new Rect(645.8f,429.5f,(float)Tex_Tut_Txt[33].width*2,(float)Tex_Tut_Txt[33].height*2));
		myRect_Txt[34] = GlobalRes.scaleByPhone(new Rect(715.2f,704.4f,(float)Tex_Tut_Txt[34].width*2,(float)Tex_Tut_Txt[34].height*2));
		myRect_Txt[35] = GlobalRes.scaleByPhone(new Rect(1353.3f,429.5f,(float)Tex_Tut_Txt[35].width*2,(float)Tex_Tut_Txt[35].height*2));
		myRect_Txt[36] = GlobalRes.scaleByPhone(new Rect(158.7f,250.9f,(float)Tex_Tut_Txt[36].width*2,(float)Tex_Tut_Txt[36].height*2));
		
		myRect_Txt[37] = GlobalRes.scaleByPhone(new Rect(1223.6f,656.7f,(float)Tex_Tut_Txt[37].width*2,(float)Tex_Tut_Txt[37].height*2));
		myRect_Txt[38] = GlobalRes.scaleByPhone(new Rect(709.6f,685f,(float)Tex_Tut_Txt[38].width*2,(float)Tex_Tut_Txt[38].height*2));
		myRect_Txt[39] = GlobalRes.scaleByPhone(new Rect(811.7f,274.1f,(float)Tex_Tut_Txt[39].width*2,(float)Tex_Tut_Txt[39].height*2));
		myRect_Txt[40] = GlobalRes.scaleByPhone(new Rect(972.1f,820.8f,(float)Tex_Tut_Txt[40].width*2,(float)Tex_Tut_Txt[40].height*2));
		myRect_Txt[41] = GlobalRes.scaleByPhone(new Rect(2048f - (972.1f + Tex_Tut_Txt[41].width*2f), 820.8f, Tex_Tut_Txt[41].width*2f, Tex_Tut_Txt[41].height*2f),TextAnchor.UpperRight);
		myRect_Txt[42] = GlobalRes.scaleByPhone(new Rect(972.1f,820.8f,(float)Tex_Tut_Txt[42].width*2,(float)Tex_Tut_Txt[42].height*2));
		myRect_Txt[43] = GlobalRes.scaleByPhone(new Rect(769.3f,549.4f,(float)Tex_Tut_Txt[43].width*2,(float)Tex_Tut_Txt[43].height*2),TextAnchor.UpperCenter);
		// After scaling, slot 43 is shifted right by 100 * uiScale. Shop step 44 and in-game step
		// 5 apply the same shift to their centred images.
		myRect_Txt[43].x = myRect_Txt[43].x + 100.0f * GlobalRes.uiScale;
		
		myRect_Txt[44] = GlobalRes.scaleByPhone(new Rect(718.0f, 179.7f, (float)Tex_Tut_Txt[44].width*2, (float)Tex_Tut_Txt[44].height*2));
		myRect_Txt[45] = GlobalRes.scaleByPhone(new Rect(718.0f, 179.7f, (float)Tex_Tut_Txt[45].width*2, (float)Tex_Tut_Txt[45].height*2));
		myRect_Txt[46] = GlobalRes.scaleByPhone(new Rect(792.4f,623.5f,(float)Tex_Tut_Txt[46].width*2,(float)Tex_Tut_Txt[46].height*2));
		myRect_Txt[47] = GlobalRes.scaleByPhone(new Rect(792.4f,623.5f,(float)Tex_Tut_Txt[47].width*2,(float)Tex_Tut_Txt[47].height*2));
		myRect_Txt[48] = GlobalRes.scaleByPhone(new Rect(1064.0f,900.4f,(float)Tex_Tut_Txt[48].width*2,(float)Tex_Tut_Txt[48].height*2));
		myRect_Txt[49] = GlobalRes.scaleByPhone(new Rect(698.4f,64.1f,(float)Tex_Tut_Txt[49].width*2,(float)Tex_Tut_Txt[49].height*2));
		myRect_Txt[50] = GlobalRes.scaleByPhone(new Rect(698.4f,400.3f,(float)Tex_Tut_Txt[50].width*2,(float)Tex_Tut_Txt[50].height*2));
		myRect_Txt[51] = GlobalRes.scaleByPhone(new Rect(1064.0f,900.4f,(float)Tex_Tut_Txt[51].width*2,(float)Tex_Tut_Txt[51].height*2));
		myRect_Txt[52] = GlobalRes.scaleByPhone(new Rect(758.8f,920.9f,(float)Tex_Tut_Txt[52].width*2,(float)Tex_Tut_Txt[52].height*2));
		myRect_Txt[53] = GlobalRes.scaleByPhone(new Rect(758.8f,681.8f,(float)Tex_Tut_Txt[53].width*2,(float)Tex_Tut_Txt[53].height*2));
		
		myRect_Txt[54] = GlobalRes.scaleByPhone(new Rect(466.5f, 1127.3f, (float)Tex_Tut_Txt[54].width*2, (float)Tex_Tut_Txt[54].height*2));
		myRect_Txt[55] = GlobalRes.scaleByPhone(new Rect(612.7f, 1127.3f, (float)Tex_Tut_Txt[55].width*2, (float)Tex_Tut_Txt[55].height*2));
		myRect_Txt[56] = GlobalRes.scaleByPhone(new Rect(832.3f, 640.2f, (float)Tex_Tut_Txt[56].width*2, (float)Tex_Tut_Txt[56].height*2));
		
		myRect_Txt[58] = GlobalRes.scaleByPhone(new Rect(597.9f, 63.2f, (float)Tex_Tut_Txt[58].width*2, (float)Tex_Tut_Txt[57].height*2));
		myRect_Txt[59] = GlobalRes.scaleByPhone(new Rect(761.8f, 194.0f, (float)Tex_Tut_Txt[59].width*2, (float)Tex_Tut_Txt[59].height*2));
		myRect_Txt[60] = GlobalRes.scaleByPhone(new Rect(100.0f, 423.2f, (float)Tex_Tut_Txt[60].width*2, (float)Tex_Tut_Txt[60].height*2));
		myRect_Txt[61] = GlobalRes.scaleByPhone(new Rect(728.3f, 487.0f, (float)Tex_Tut_Txt[61].width*2, (float)Tex_Tut_Txt[61].height*2));
		myRect_Txt[62] = GlobalRes.scaleByPhone(new Rect(728.3f, 487.0f, (float)Tex_Tut_Txt[62].width*2, (float)Tex_Tut_Txt[62].height*2));
		myRect_Txt[63] = GlobalRes.scaleByPhone(new Rect(767.1f, 250.6f, (float)Tex_Tut_Txt[63].width*2, (float)Tex_Tut_Txt[63].height*2));
		myRect_Txt[64] = GlobalRes.scaleByPhone(new Rect(767.1f, 250.6f, (float)Tex_Tut_Txt[64].width*2, (float)Tex_Tut_Txt[64].height*2));
		myRect_Txt[65] = GlobalRes.scaleByPhone(new Rect(664.0f, 250.6f, (float)Tex_Tut_Txt[65].width*2, (float)Tex_Tut_Txt[65].height*2),TextAnchor.UpperRight);
		// Position for the counter-16 overlay drawn in drawTxt.
		myRect_Txt_sp = GlobalRes.scaleByPhone(new Rect(1250.0f, 1098.6f, (float)Tex_Tut_Txt_sp.width*2, (float)Tex_Tut_Txt_sp.height*2));
	}
	
	/// <summary>
	/// Draws the text image for the current counter over the stage image. Below 43 the slot equals
	/// the counter; above 43 it is counter - 1, so counter 44 shows slot 43 and counter 66 shows
	/// slot 65. Counter 43 draws nothing and returns false, as does any counter above 66.
	/// </summary>
	bool drawTxt(int i)
	{
		if(Game.getInstance().myUITutorialCourt <= TUTORIAL_JOURNAL)
		{
			
			if(delayTime > 0)
				return false;
			if(!Game.getInstance().isInTutorial)
				return false;
			int temp = i;
			// Counter 16 shows the separate sp overlay in place of slot 16.
			if(temp == 16)
			{
				GUI.DrawTexture(myRect_Txt_sp, Tex_Tut_Txt_sp);
				return true;
			}
			else if(temp < TUTORIAL_SKILL_FLAG7)
			{
				// A listed counter draws inside the frame group, which offsets its rect by
				// myRect_frame's position.
				if(IsInList(i))
				{
					GUI.BeginGroup(myRect_frame);
					GUI.DrawTexture(myRect_Txt[temp], Tex_Tut_Txt[temp]);
					GUI.EndGroup();
				}
				else
					GUI.DrawTexture(myRect_Txt[temp], Tex_Tut_Txt[temp]);
				return true;
			}
			else if(i > TUTORIAL_SKILL_FLAG7)
			{
				// The list is checked with the counter value here, not with the slot number temp -
				// 1.
				if(IsInList(temp))
				{
					GUI.BeginGroup(myRect_frame);
					GUI.DrawTexture(myRect_Txt[temp - 1], Tex_Tut_Txt[temp - 1]);
					GUI.EndGroup();
				}
				else
					GUI.DrawTexture(myRect_Txt[temp - 1], Tex_Tut_Txt[temp - 1]);
				
				return true;
			}
			
			
		}
		return false;
		
		
	}
	
	/// <summary>
	/// Runs once per GUI pass. Each stage call and drawTxt rereads the counter, so if a tap in an
	/// earlier call advances it, drawTxt already shows the next step's text in the same pass.
	/// drawTxt runs last, so its text draws over the stage image.
	/// </summary>
	public void Draw()
	{
		
		if(!Game.getInstance().isGameTestHere())
			return;
		
		bool tempBool0=drawInGameTutorial(Game.getInstance().myUITutorialCourt);
		bool tempBool1=drawIventoryTutorial(Game.getInstance().myUITutorialCourt);
		bool tempBool2=drawSkillTutorial(Game.getInstance().myUITutorialCourt);
		bool tempBool3=drawShopTutorial(Game.getInstance().myUITutorialCourt);	
		bool tempBool4=drawUpgradeTutorial(Game.getInstance().myUITutorialCourt);
		bool tempBool5=drawJournalTutorial(Game.getInstance().myUITutorialCourt);
		bool tempBool6=drawTxt(Game.getInstance().myUITutorialCourt);
		// Records whether any stage or the text overlay reported drawing on this pass.
		if( tempBool0 || tempBool1 || tempBool5 || tempBool3 || tempBool2 || tempBool6 || tempBool4)
		{
			Game.getInstance().myIsShowingTutotrial=true;
		}else
		{
			Game.getInstance().myIsShowingTutotrial=false;
		}
	}
	
	/// <summary>
	/// Journal stage for counters 58..66; the image index is counter - 58.
	/// </summary>
	bool drawJournalTutorial(int i)
	{
		if(!isAbleToDraw)
			return false;
		if(Game.getInstance().myUITutorialCourt <= TUTORIAL_UPGRADE)
			return false;
		if(Game.getInstance().myUITutorialCourt > TUTORIAL_JOURNAL)
			return false;
		if(delayTime > 0)
			return false;
		if(!Game.getInstance().isInTutorial)
			return false;
		int temp = i - TUTORIAL_UPGRADE-1;
		if(temp == 0)
		{
			// First journal image sits at the top left, and myTex_BG fills the rest of that strip
			// to the right edge at the same height.
			Rect topylayRect = GlobalRes.scaleByPhoneiPad2(new Rect(0,0,Tex_Tut_Journal[temp].width,Tex_Tut_Journal[temp].height));
			GUI.DrawTexture(topylayRect,Tex_Tut_Journal[temp]);
			Rect topRect1 = new Rect(topylayRect.width,0,Screen.width-topylayRect.width,topylayRect.height);
			GUI.DrawTexture(topRect1,myTex_BG);
		}
		else if(temp == 8)
		{
			// Last journal image, index 8, sits at the top right, and the background strip fills
			// the space to its left.
			Rect topylayRect = GlobalRes.scaleByPhoneiPad2(new Rect(0,0,Tex_Tut_Journal[temp].width,Tex_Tut_Journal[temp].height),TextAnchor.UpperRight);
			GUI.DrawTexture(topylayRect,Tex_Tut_Journal[temp]);
			Rect topRect1 = new Rect(0,0,Screen.width - topylayRect.width,topylayRect.height);
			GUI.DrawTexture(topRect1,myTex_BG);
		}
		else
			GUI.DrawTexture(myRect_frame ,Tex_Tut_Journal[temp]);
		
		// Counters 58, 59 and 64 get no tap over myRect_Test. Counter 58 has its own button below,
		// while 59 and 64 wait for other code to move the counter.
		if((i != TUTORIAL_JOURNAL_FLAG1) && (i != TUTORIAL_JOURNAL_FLAG2) && (i != TUTORIAL_JOURNAL_FLAG3)){ 
			if(GUI.Button(myRect_Test,string.Empty,btn_button))
			{
				if((i != TUTORIAL_JOURNAL_FLAG4) && (i !=TUTORIAL_JOURNAL_FLAG5)){
					Game.getInstance().myUITutorialCourt++;
				}
				else if(i == TUTORIAL_JOURNAL_FLAG4){
					
					// Counter 65 ends the segment through base.hide, so the override's counter
					// increment and unpause are skipped. The game is resumed with reumeGame
					// instead, and the save flag is cleared.
					base.hide();
					Game.getInstance().enableTouch = true;
					Game.getInstance().reumeGame();
					Game.getInstance().isInTutorial = false;
					Game.getInstance().canUpdateTutorialTime = true;
					Game.getInstance().isNeedSaveFlag = false;
					Game.getInstance().closeMenuCamera();

					
					
				}else if(i == TUTORIAL_JOURNAL_FLAG5)
				{
					// The override advances counter 66 to 67, which lies past every stage range,
					// so no stage draws after this.
					hide();
				}
				
			}
		}else  if( i == TUTORIAL_JOURNAL_FLAG1){
			if(GUI.Button(myRect_ChangeInv,string.Empty,btn_button))
			{
				// hide moves the counter to 59 before showTutorial is called.
				hide();
				Game.getInstance().showTutorial();
				
			}
		}
		// Returns true for every counter that passes the checks above, whether or not a button was
		// placed.
		return true;
	}
	
	/// <summary>
	/// Upgrade stage for counters 52..57; the image index is counter - 52.
	/// </summary>
	bool drawUpgradeTutorial(int i)
	{
		if(!isAbleToDraw)
			return false;
		if(Game.getInstance().myUITutorialCourt <= TUTORIAL_SHOP)
			return false;
		if(Game.getInstance().myUITutorialCourt > TUTORIAL_UPGRADE)
			return false;
		if(delayTime > 0)
			return false;
		if(!Game.getInstance().isInTutorial)
			return false;
		int temp = i - TUTORIAL_SHOP-1;
		GUI.DrawTexture(myRect_frame,Tex_Tut_Upgrade[temp]);
		

		// Counters 56 and 57 place no button and wait for other code to advance them.
		if((i != TUTORIAL_UPGRADE_FLAG2) && (i != TUTORIAL_UPGRADE_FLAG3)){ 
				
			if(GUI.Button(myRect_Test,string.Empty,btn_button))
			{
				// Counters 52 to 54 just advance by one.
				if(i != TUTORIAL_UPGRADE_FLAG1)
					Game.getInstance().myUITutorialCourt++;
				else if(i == TUTORIAL_UPGRADE_FLAG1)
				{
					// Counter 55 advances to 56 and gives the player item m032, unless ItemRes
					// reports it as the default item. It then refreshes the inventory and upgrade
					// views.
					Game.getInstance().myUITutorialCourt++;
					Consumable citem = (Consumable)ItemRes.getInstance().getItemById("m032");
					
					if(!ItemRes.getInstance().isDefaultItem(citem))
						MainCharStat.getInstance().myInventory.ForceAddItem(citem);
					Game.getInstance().updateInvAndUpgrade();
					
				}
				
			}
			
		}
		return true;
	}
	
	/// <summary>
	/// Shop stage for counters 44..51; the image index is counter - 44.
	/// </summary>
	bool drawShopTutorial(int i)
	{
		if(!isAbleToDraw)
			return false;
		if(Game.getInstance().myUITutorialCourt <= TUTORIAL_SKILL)
			return false;
		if(Game.getInstance().myUITutorialCourt > TUTORIAL_SHOP)
			return false;
		if(delayTime > 0)
			return false;
		if(!Game.getInstance().isInTutorial)
			return false;
		int temp = i - TUTORIAL_SKILL-1;
		
		if(temp == 0)
		{
			// The first shop image is centred, then shifted right by 100 * uiScale. Two background
			// strips of the same height cover the gap from the left edge to the image and from the
			// image's right edge to the screen edge.
			Rect topylayRect = GlobalRes.scaleByPhoneiPad2(new Rect(0,0,Tex_Tut_Shop[temp].width,Tex_Tut_Shop[temp].height),TextAnchor.MiddleCenter);
			topylayRect.x = topylayRect.x + 100.0f * GlobalRes.uiScale;
			GUI.DrawTexture(topylayRect,Tex_Tut_Shop[temp]);
			Rect topRect1 = new Rect(0,0,topylayRect.x,topylayRect.height);
			GUI.DrawTexture(topRect1,myTex_BG);
			Rect topRect2 = new Rect(topylayRect.x+topylayRect.width,0,Screen.width-(topylayRect.x+topylayRect.width),topylayRect.height);
			GUI.DrawTexture(topRect2,myTex_BG);
		}
		else
			GUI.DrawTexture(myRect_frame,Tex_Tut_Shop[temp]);
		
		// Only counters 45 to 49 advance on a tap; 44, 50 and 51 wait.
		if(i != TUTORIAL_SHOP_FLAG1 && i != TUTORIAL_SHOP_FLAG3 && i != TUTORIAL_SHOP_FLAG4)
		{
			if(GUI.Button(myRect_Test,string.Empty,btn_button))
			{
				Game.getInstance().myUITutorialCourt++;
				
			}
		}
		return true;
	}
	
	
	
	//skill===================
	bool drawSkillTutorial(int i)
	{
		if(!isAbleToDraw)
			return false;
		if(Game.getInstance().myUITutorialCourt <= TUTORIAL_IVENTORY)
			return false;
		if(Game.getInstance().myUITutorialCourt > TUTORIAL_SKILL)
			return false;
		if(delayTime > 0)
			return false;
		if(!Game.getInstance().isInTutorial)
			return false;
		int temp = i - TUTORIAL_IVENTORY-1;
		if(i == TUTORIAL_SKILL_FLAG7)
		{
			// Step 43 draws the image Start placed in slot 13, at myRect_Test_sp.
			GUI.DrawTexture(myRect_Test_sp,Tex_Tut_Skill[temp]);
		}
		else if(temp == 11 || temp == 12)
		{
			// Counters 41 and 42 overwrite myRect_Test with an upper-right image rect. Later
			// stages that tap on myRect_Test inherit that rect.
			myRect_Test = GlobalRes.scaleByPhoneiPad2(new Rect(0,0,Tex_Tut_Skill[temp].width,Tex_Tut_Skill[temp].height),TextAnchor.UpperRight);
			GUI.DrawTexture(myRect_Test,Tex_Tut_Skill[temp]);
			Rect topRect = new Rect(0,0,Screen.width-myRect_Test.width,myRect_Test.height);
			GUI.DrawTexture(topRect,myTex_BG);
		}
		else
			GUI.DrawTexture(myRect_frame,Tex_Tut_Skill[temp]);

		
		// A button appears only on counters 30 to 35, 37 and 42. Only those counters return true;
		// on 36, 38 to 41 and 43 the image is drawn but false is returned.
		if((i != TUTORIAL_SKILL_FLAG1) 
			&& (i != TUTORIAL_SKILL_FLAG2)
			&& (i != TUTORIAL_SKILL_FLAG3) 
			&& (i != TUTORIAL_SKILL_FLAG4)
			&& (i != TUTORIAL_SKILL_FLAG5)
			&& (i != TUTORIAL_SKILL_FLAG7))
		{ 
		
			// Uses a fresh full-screen rect rather than myRect_Test, which steps 41 and 42 shrink.
			if(GUI.Button(new Rect(0,0,Screen.width,Screen.height),string.Empty,btn_button))
			{
				if(i != TUTORIAL_SKILL_FLAG6)
					Game.getInstance().myUITutorialCourt ++;
				else if(i == TUTORIAL_SKILL_FLAG6)
				{
					// Counter 42 re-enables touch and calls hide, which moves the counter to 43
					// and clears isInTutorial. Step 43 therefore draws only after isInTutorial is
					// set again.
					Game.getInstance().enableTouch = true;
					hide();
				}
			}
			return true;
		}
		return false;
	}
	//=======================
	
	bool drawIventoryTutorial(int i)
	{
		if(!isAbleToDraw)
			return false;
		if(Game.getInstance().myUITutorialCourt <= TUTORIAL_INGAME)
			return false;
		if(Game.getInstance().myUITutorialCourt > TUTORIAL_IVENTORY)
			return false;
		if(delayTime > 0)
			return false;
		if(!Game.getInstance().isInTutorial)
			return false;
		int temp = i - TUTORIAL_INGAME-1;
		// Images 0 and 11, at counters 14 and 25, sit at the top left with a background strip to
		// the right. Each of them also resets myRect_Test, which later inventory steps use as
		// their tap area.
		if(temp == 0 || temp == 11)
		{
			myRect_Test = GlobalRes.scaleByPhoneiPad2(new Rect(0,0,Tex_Tut_Inventory[temp].width,Tex_Tut_Inventory[temp].height));
			GUI.DrawTexture(myRect_Test ,Tex_Tut_Inventory[temp]);
			Rect topRect = new Rect(myRect_Test.width,0,Screen.width-myRect_Test.width,myRect_Test.height);
			GUI.DrawTexture(topRect,myTex_BG);
		}
		else
			GUI.DrawTexture(myRect_frame ,Tex_Tut_Inventory[temp]);
		
		// A tap over myRect_Test appears only on counters 15, 16, 19, 21, 23, 24, 26 and 28.
		if(i != TUTORIAL_IVENTORY_FLAG1 && i != TUTORIAL_IVENTORY_FLAG2
			&& i != TUTORIAL_IVENTORY_FLAG7 && i != TUTORIAL_IVENTORY_FLAG8
			&& i != TUTORIAL_IVENTORY_FLAG9 && i != TUTORIAL_IVENTORY_FLAG3
			&& i != TUTORIAL_IVENTORY_FLAG4 && i!=TUTORIAL_IVENTORY_FLAG5)
		{ 
		if(GUI.Button(myRect_Test,string.Empty,btn_button))
			{
			// Counter 24 ends the segment through base.hide, with no counter increment or
			// setPauseGame call, and resumes play. Every other counter that reaches this check
			// advances by one.
			if(i != TUTORIAL_IVENTORY_FLAG2 && i != TUTORIAL_IVENTORY_FLAG6){
					Game.getInstance().myUITutorialCourt++;
			}else 
			if(i == TUTORIAL_IVENTORY_FLAG6){
				
					base.hide();
				
					Game.getInstance().enableTouch = true;
				Game.getInstance().reumeGame();
					Game.getInstance().isInTutorial = false;
				Game.getInstance().canUpdateTutorialTime = true;
				Game.getInstance().closeMenuCamera();
			}
		}
	
		}else  if( i == TUTORIAL_IVENTORY_FLAG1 || i == TUTORIAL_IVENTORY_FLAG7){
			// At counters 14 and 25 the tap re-enables menu clicks, then hide moves the counter to
			// 15 or 26 before showTutorial runs.
			if(GUI.Button(myRect_ChangeInv,string.Empty,btn_button))
			{
				Game.getInstance().setMenuEnableClick(true);
				hide();
				Game.getInstance().showTutorial();
				
			}
		}
		
		return true;
	}
	
	/// <summary>
	/// In-game stage for counters 0..13; the counter is used directly as the image index.
	/// </summary>
	bool drawInGameTutorial(int i)
	{
		if(!isAbleToDraw)
			return false;
		if(Game.getInstance().myUITutorialCourt > TUTORIAL_INGAME)
		   return false;
		
		if(delayTime > 0)
			return false;
		if(!Game.getInstance().isInTutorial)
			return false;
		
		// Steps 0, 1, 7, 8 and 10 to 13 anchor the image at the top left with a background strip
		// to its right. Steps 2, 3, 4, 6 and 9 mirror this from the top right.
		if(i == 0)
		{
			myRect_Test = GlobalRes.scaleByPhoneiPad2(new Rect(0,0,Tex_Tut_InGame[i].width,Tex_Tut_InGame[i].height));
			GUI.DrawTexture(myRect_Test ,Tex_Tut_InGame[i]);
			Rect topRect = new Rect(myRect_Test.width,0,Screen.width-myRect_Test.width,myRect_Test.height);
			GUI.DrawTexture(topRect,myTex_BG);
		}
		else if(i == 1)
		{
			myRect_Test = GlobalRes.scaleByPhoneiPad2(new Rect(0,0,Tex_Tut_InGame[i].width,Tex_Tut_InGame[i].height));
			GUI.DrawTexture(myRect_Test ,Tex_Tut_InGame[i]);
			Rect topRect = new Rect(myRect_Test.width,0,Screen.width-myRect_Test.width,myRect_Test.height);
			GUI.DrawTexture(topRect,myTex_BG);	
		}
		else if(i == 2)
		{
			myRect_Test = GlobalRes.scaleByPhoneiPad2(new Rect(0,0,Tex_Tut_InGame[i].width,Tex_Tut_InGame[i].height),TextAnchor.UpperRight);
			GUI.DrawTexture(myRect_Test ,Tex_Tut_InGame[i]);
			Rect topRect = new Rect(0,0,Screen.width - myRect_Test.width,myRect_Test.height);
			GUI.DrawTexture(topRect,myTex_BG);	
		}
		else if(i == 3)
		{
			myRect_Test = GlobalRes.scaleByPhoneiPad2(new Rect(0,0,Tex_Tut_InGame[i].width,Tex_Tut_InGame[i].height),TextAnchor.UpperRight);
			GUI.DrawTexture(myRect_Test ,Tex_Tut_InGame[i]);
			Rect topRect = new Rect(0,0,Screen.width - myRect_Test.width,myRect_Test.height);
			GUI.DrawTexture(topRect,myTex_BG);
		}
        else if(i == 4)
		{
			 myRect_Test = GlobalRes.scaleByPhoneiPad2(new Rect(0,0,Tex_Tut_InGame[i].width,Tex_Tut_InGame[i].height),TextAnchor.UpperRight);
			GUI.DrawTexture(myRect_Test ,Tex_Tut_InGame[i]);
			Rect topRect = new Rect(0,0,Screen.width - myRect_Test.width,myRect_Test.height);
			GUI.DrawTexture(topRect,myTex_BG);
		}
		else if(i == 5)
		{
			 myRect_Test = GlobalRes.scaleByPhoneiPad2(new Rect(0,0,Tex_Tut_InGame[i].width,Tex_Tut_InGame[i].height),TextAnchor.UpperRight);
			GUI.DrawTexture(myRect_Test ,Tex_Tut_InGame[i]);
			// Loads a shading image from Resources on every pass that step 5 draws. The image is
			// centred and shifted right by 100 * uiScale, and background strips fill from the left
			// edge to it and from it to the upper-right image.
			Texture2D shadyTex = Resources.Load("Texture/uiimage/Ingame01f_01") as Texture2D;
			Rect topShadyRect = GlobalRes.scaleByPhoneiPad2(new Rect(0,0,shadyTex.width,shadyTex.height),TextAnchor.MiddleCenter);
			topShadyRect.x = topShadyRect.x + 100.0f * GlobalRes.uiScale;
			GUI.DrawTexture(topShadyRect,shadyTex);
			Rect topRect = new Rect(0,0,topShadyRect.x,myRect_Test.height);
			GUI.DrawTexture(topRect,myTex_BG);
			Rect topRect1 = new Rect(topShadyRect.x+topShadyRect.width,0,myRect_Test.x-(topShadyRect.x+topShadyRect.width),myRect_Test.height);
			GUI.DrawTexture(topRect1,myTex_BG);
		}
        else if(i == 6)
		{
			myRect_Test = GlobalRes.scaleByPhoneiPad2(new Rect(0,0,Tex_Tut_InGame[i].width,Tex_Tut_InGame[i].height),TextAnchor.UpperRight);
			GUI.DrawTexture(myRect_Test ,Tex_Tut_InGame[i]);
			Rect topRect = new Rect(0,0,Screen.width - myRect_Test.width,myRect_Test.height);
			GUI.DrawTexture(topRect,myTex_BG);
		}
		else if(i == 7)
		{
			myRect_Test = GlobalRes.scaleByPhoneiPad2(new Rect(0,0,Tex_Tut_InGame[i].width,Tex_Tut_InGame[i].height));
			GUI.DrawTexture(myRect_Test ,Tex_Tut_InGame[i]);
			Rect topRect = new Rect(myRect_Test.width,0,Screen.width-myRect_Test.width,myRect_Test.height);
			GUI.DrawTexture(topRect,myTex_BG);	
		}
		else if(i == 8)
		{
			myRect_Test = GlobalRes.scaleByPhoneiPad2(new Rect(0,0,Tex_Tut_InGame[i].width,Tex_Tut_InGame[i].height));
			GUI.DrawTexture(myRect_Test ,Tex_Tut_InGame[i]);
			Rect topRect = new Rect(myRect_Test.width,0,Screen.width-myRect_Test.width,myRect_Test.height);
			GUI.DrawTexture(topRect,myTex_BG);
		}
		else if(i == 9)
		{
			myRect_Test = GlobalRes.scaleByPhoneiPad2(new Rect(0,0,Tex_Tut_InGame[i].width,Tex_Tut_InGame[i].height),TextAnchor.UpperRight);
			GUI.DrawTexture(myRect_Test ,Tex_Tut_InGame[i]);
			Rect topRect = new Rect(0,0,Screen.width - myRect_Test.width,myRect_Test.height);
			GUI.DrawTexture(topRect,myTex_BG);
		}
		else if(i == 10)
		{
			myRect_Test = GlobalRes.scaleByPhoneiPad2(new Rect(0,0,Tex_Tut_InGame[i].width,Tex_Tut_InGame[i].height));
			GUI.DrawTexture(myRect_Test ,Tex_Tut_InGame[i]);
			Rect topRect = new Rect(myRect_Test.width,0,Screen.width-myRect_Test.width,myRect_Test.height);
			GUI.DrawTexture(topRect,myTex_BG);
		}
		
		else if(i == 11)
		{
			myRect_Test = GlobalRes.scaleByPhoneiPad2(new Rect(0,0,Tex_Tut_InGame[i].width,Tex_Tut_InGame[i].height));
			GUI.DrawTexture(myRect_Test ,Tex_Tut_InGame[i]);
			Rect topRect = new Rect(myRect_Test.width,0,Screen.width-myRect_Test.width,myRect_Test.height);
			GUI.DrawTexture(topRect,myTex_BG);
		}
		else if(i == 12)
		{
			myRect_Test = GlobalRes.scaleByPhoneiPad2(new Rect(0,0,Tex_Tut_InGame[i].width,Tex_Tut_InGame[i].height));
			GUI.DrawTexture(myRect_Test ,Tex_Tut_InGame[i]);
			Rect topRect = new Rect(myRect_Test.width,0,Screen.width-myRect_Test.width,myRect_Test.height);
			GUI.DrawTexture(topRect,myTex_BG);
		}
		else if(i == 13)
		{
			myRect_Test = GlobalRes.scaleByPhoneiPad2(new Rect(0,0,Tex_Tut_InGame[i].width,Tex_Tut_InGame[i].height));
			GUI.DrawTexture(myRect_Test ,Tex_Tut_InGame[i]);
			Rect topRect = new Rect(myRect_Test.width,0,Screen.width-myRect_Test.width,myRect_Test.height);
			GUI.DrawTexture(topRect,myTex_BG);
		}
		else {
			myRect_Test = new Rect(0,0,Screen.width,Screen.height);
			GUI.DrawTexture(myRect_Test ,Tex_Tut_InGame[i]);
		}
		
		// Step 8 waits for a tap on the weapon area; every other step takes a tap anywhere.
		if(i != TUTORIAL_INGAME_FLAG4)
		{
			if(GUI.Button(new Rect(0,0,Screen.width,Screen.height),string.Empty,btn_button))
			{
				// Steps 4, 5, 7 and 13 call hide, which advances the counter and leaves tutorial
				// mode. At counter 4, a tap gives counter 5 and nothing draws until isInTutorial
				// is set again. The other steps just advance by one.
				if(i != TUTORIAL_INGAME_FLAG1 
					&& i != TUTORIAL_INGAME_FLAG2
					&& i != TUTORIAL_INGAME_FLAG3
					&& i != TUTORIAL_INGAME_FLAG5)
				{
					
					Game.getInstance().myUITutorialCourt += 1;
				}
				
				
				else hide();
			}
		}
		else
		{
			if(GUI.Button(myRect_ChangeWeapon,string.Empty,btn_button))
			{
				MainChar.getInstance().changeWeapon();
				Game.getInstance().myUITutorialCourt += 1;
			}

		}
		return true;
	}
	
	/// <summary>
	/// Inside FixedUpdate, Time.deltaTime returns the fixed timestep, so with a 0.02 s step the 0.7
	/// s delay ends after 35 fixed updates.
	/// </summary>
	void FixedUpdate()
	{
		if(delayTime > 0)
		{
			delayTime -= Time.deltaTime;
		}
	}
	
	
	//----------------
	public void showMyDialog(bool needDelay)
	{
		if(needDelay)
			delayTime =0.7f;
		else delayTime =0;
		show();
	}
	
	/// <summary>
	/// The isInTutorial guard makes a repeated call a no-op, so one step cannot advance the counter
	/// twice. A first call at counter 13, for example, unpauses the game, clears the flag and
	/// leaves the counter at 14.
	/// </summary>
	public override void hide ()
	{
		if(!Game.getInstance().isInTutorial)
			return;
		base.hide ();
		Game.getInstance().setPauseGame(false);
		Game.getInstance().isInTutorial = false;
		Game.getInstance().myUITutorialCourt++;
		
	}
	/// <summary>
	/// Opens only while the game is in tutorial mode, and pauses the game before showing the menu.
	/// </summary>
	public override void show ()
	{
		if(!Game.getInstance().isInTutorial)
			return;
		Game.getInstance().setPauseGame(true);
		base.show ();	
	}
	
	/// <summary>
	/// Linear scan of myCheckList; the argument is compared as a counter value.
	/// </summary>
	bool IsInList(int checkNum)
	{
		for(int i = 0;i < myCheckList.Length;i++)
		{
			if(checkNum == myCheckList[i])
				return true;
		}
		return false;
	}
}
