/*
 * Holds the game's shared tuning values, id codes, save and lookup keys, colors and per-character
 * defaults as static fields, plus a few helpers that any code can call without an instance. The
 * screen helpers rescale rects written for a fixed reference height to the current screen and can
 * anchor them to an edge or to the center. Each of those calls also overwrites the public scale
 * field it used. The other helpers draw random floats from the shared generator, cache shaders on
 * first lookup, copy one loaded settings record into the balance fields and into the Game and
 * MainCharStat singletons, and fetch an animation state by position.
 */
using UnityEngine;

/// <summary>
/// Every member is static, so callers read GlobalRes.X directly. Fields that are neither const nor
/// readonly can be reassigned at runtime by any code, and every reader sees the new value.
/// </summary>
public class GlobalRes  {
	//difficulty
	public static int LEVEL_EASY = 0;
	public static int LEVEL_NORMAL = 1;
	public static int LEVEL_HARD = 2;

	public static Vector3 CAMERA_LOOK_AT_OFFSET = new Vector3(0, 1, 1);
	public static Vector3 CAMERA_OFFSET = new Vector3(-6, 12.6f, 6);
	
	public static int SCENE_STATUS_MENU = 0;
	public static int SCENE_STATUS_NEW = 1;
	public static int SCENE_STATUS_LOADSAVE = 2;
	public static int SCENE_STATUS_LEVEL = 3;
	public static int SCENE_STATUS_CONTINUE = 4;
	
	public static float MOVE_FORCE = 1500;
	public static float MOVE_SPEED = 10;
	public static float VELOCTIY_MAX = 8;
	/// <summary>
	/// This is 4π, about 12.57, which in radians is two full turns.
	/// </summary>
	public static float ROTATION_SPEED = Mathf.PI * 4;
	
	public static float ATTACK_COOL_DOWN = .25f;
	public static float SLIDING_ANGLE = 30;
	public static float PROPS_FADE_DURATION = 2;
	
	/// <summary>
	/// These are bit masks, not layer indices. 1 &lt;&lt; 8 is 256, which selects only layer 8 in a
	/// layer-mask argument such as a raycast's, and LAYER_PROPS_ID is 1024 for layer 10. Masks
	/// combine with |, so 256 | 1024 = 1280 selects both layers.
	/// </summary>
	public static int LAYER_TERRAIN_ID = (1 << 8);
	public static int LAYER_PROPS_ID = (1 << 10);
	
	/// <summary>
	/// As const values, these five request kinds (0 to 4) can be used as switch case labels.
	/// </summary>
	public const int REQUEST_NUMKILL 				= 0;
	public const int REQUEST_NUMKILL_SPAWNPOINT 	= 1;
	public const int REQUEST_NUMKILL_TYPE 			= 2;
	public const int REQUEST_NUMKILL_SPAWNPOINT_TYPE= 3;
	public const int REQUEST_ITEM_IN_INV			= 4;
	
	public static Rect JOYSTICK_POS = new Rect(0, 300, 200, 200);	
	public static Rect BUTTON1_POS = new Rect(800, 300, 100, 100);	
	public static Rect BUTTON_WEA_POS = new Rect(800, 450, 80, 80);
	
	public static float RESIST_INDEX = 1;
	public static int NUM_STAGE = 9;
	/// <summary>
	/// Tag and layer names must match the ones defined in the Unity project settings exactly,
	/// because Unity looks them up by string.
	/// </summary>
	public static string TAG_RESPAWN = "Respawn";
	public static string TAG_PROPS = "Props";
	public static string TAG_OBSTACLE = "Obstacle";
	public static string LAYER_PLAYER = "Player";
	public static string LAYER_DEATH = "DeathObj";
		
	/// <summary>
	/// These are storage key strings. Changing one leaves data already stored under the old string
	/// unreachable through the new key.
	/// </summary>
	public static string MYGAMESAVE = "SetGameType";
	public static string MYMAINCHARSTATSAVE = "SetMainCharStatType";
	public static string MYSETTINGSAVE = "SetSettingType";
	public static string MYINDEXSAVE = "SetIndexType";
	public static string MYMAICHARPOSSAVE = "SetMainCharPosType";
	public static string MYGAMEITEMSAVE = "SetMyGameItem";
	public static string MYEQITEMSAVE = "SetMyEqItem";
	public static string SETMYQUESTSAVE = "SetmyQuestEvent";
	public static float COMBO_TIMER = 2;
	public static string KEY_COIN = "KEY_COIN";
	public static string KEY_CHAR = "KEY_CHAR";
	public static string KEY_CHAR_SLOT = "_SLOT";
	public static string KEY_CHAR_STAGE = "_STAGE";
	public static string KEY_CHAR_CLASS = "_CLASS";
	public static string KEY_INVENTORY = "KEY_INV_";
	public static string KEY_HAIR = "KEY_HAIR_ID";
	public static string KEY_UI = "KEY_UI";
	public static string KEY_UI_MAIN = "_MAIN";
	
	public static int MAX_QUEST = 100;
	public static int MAX_STAGE_DROPITEM = 30;
	
	//Attribute 
	public static int B_ATT_STR = 0;
	/// <summary>
	/// These are indices 0 to 6 for the seven base attributes. They follow the STR, WIL, AGI, END,
	/// LUC order of the columns in DEFAULT_ATTRIBUTE, whose sixth column is HP.
	/// </summary>
	public static int B_ATT_WIL = 1;
	public static int B_ATT_AGI = 2;
	public static int B_ATT_END = 3;
	public static int B_ATT_LUC = 4;
	public static int B_ATT_MHP = 5;
	public static int B_ATT_MPP = 6;


	public static int MAX_LV = 99;
	public static int ITEM_MAX_LV = 100;
	
	public static int MAIN_CHAR_SLOT_COUNT = 3;
	
	public static int CLASS_PIONEER_ID = 1;
	public static int CLASS_SURVIVOR_ID = 2;
	
	/// <summary>
	/// This array is indexed like DEFAULT_NAME and CLASS_NAME. Entry 0 is the NONAME entry, so the
	/// class ids 1 and 2 select the other two entries; for example, CLASS_NAME[CLASS_PIONEER_ID] is
	/// "Pioneer".
	/// </summary>
	public static string[] DEFAULT_DESC = 
	{
				"NONAME",
				"He is a Boy TEST TEST TEST TEST TEST TEST "+
				"TEST TEST TEST TEST TEST TEST TEST TEST TEST TEST "+
				"TEST TEST TEST TEST TEST TEST TEST TEST TEST TEST",
				
				"raraRu!raraRu!raraRu!raraRu!raraRu!raraRu!"+
				"raraRu!raraRu!raraRu!raraRu!raraRu!raraRu!"+
				"raraRu!raraRu!raraRu!raraRu!raraRu!raraRu!"+
				"raraRu!raraRu!"
	};
	public static string[] DEFAULT_NAME = {"NONAME","Aaron", "Eslie"};
	public static string[] CLASS_NAME = {"NONAME","Pioneer", "Survivor"};
	/// <summary>
	/// Two rows of six ints, in the column order given by the comment inside. Unlike the name
	/// arrays there is no NONAME row, so row 0 is the first real entry and there is no row at index
	/// 2.
	/// </summary>
	public static int[,] DEFAULT_ATTRIBUTE = 
	{
		//STR WIL AGI END LUC HP
		{  10 , 20 , 20 , 10 , 10 , 90},
		{  20 , 8  , 10 , 20 , 10 , 100},
	};
	
	public static int LEVEL_UP_ATTRIBUTES_POINT = 3;
	
	public static int NUM_EQ = 7;
	
	public static int HP_STRENGTH = 2;
	public static int HP_ENDURANCE = 10;
	public static int PP_WILLPOWER = 10;
	public static int PP_ENDURANCE = 2;
	
	public static int PR_STRENGTH = 2;
	public static int PR_ENDURANCE = 10;
	public static int PR_LUCK = 2;
	public static int BMD_STRENGTH = 5;
	public static int BMD_ENDURANCE = 2;
	
	public static int MR_WILLPOWER = 10;
	public static int MR_ENDURANCE = 3;
	
	public static int MENDB_WILLPOWER = 5;
		
	public static float DC_AGILITY = .2f;
	public static float DC_LUCK = .1f;
	
	public static float RCC_AGILITY = .2f;
	public static float RCC_LUCK = .05f;
	
	public static float MCC_AGILITY = .2f;
	public static float MCC_LUCK = .1f;
	
	public static float BCD_LUCK = .1f;
	public static int F_STRENGTH = 10;
	public static int F_ENDURANCE = 1;
	
	public static float charExpCapIndex = 0;
	public static float KO_TIME = .25f;
	
	public static int LEVELUP_CHAR = 0;
	public static int LEVELUP_WEAP = 1;
	public static int LEVELUP_ARMO = 2;
	
	public static int[] NUM_CUST = {3, 6, 5};
	
	public static Color[] HAIR_COLOR = 
	{
		new Color(.5529412f, .06666667f, .06666667f, 1),
		new Color(.67058825f, .9843137f, .34509805f, 1),
		new Color(.89411765f, .96862745f, 1f, 1),
		new Color(.2f, .17254902f, .17254902f, 1),
		new Color(.20392157f, .34901962f, .7176471f, 1),
		new Color(1f, .7764706f, .43137255f, 1)
	};
	
	/// <summary>
	/// Five colors. The second uses the three-argument Color constructor, which sets alpha to 1, so
	/// all five are opaque.
	/// </summary>
	public static Color[] RARE_COLOR = 
	{
		new Color(1f,1f,1f,1),
		new Color(.23137255f,1f,.32156864f),
		new Color(1f,0f,0f,1),
		new Color(.77254903f,.23137255f,1f),
		new Color(.98039216f,.9098039f,0f,1)	
	};
	
	/// <summary>
	/// Status effect ids. The numbers 13, 15 and 19 are not used, and NUM_STAT equals the highest
	/// id, 23, while 20 ids are defined.
	/// </summary>
	public const int STAT_SLOW = 1;
	public const int STAT_DAZE = 2;
	public const int STAT_STUN = 3;
	public const int STAT_POIS = 4;
	public const int STAT_BURN = 5;
	public const int STAT_HAST = 6;
	public const int STAT_ENRA = 7;
	public const int STAT_SCHA = 8;
	public const int STAT_HULK = 9;
	public const int STAT_INUV = 10;
	public const int STAT_REGE = 11;
	public const int STAT_NEUT = 12;
	public const int STAT_POIT = 14;
	public const int STAT_FASTMOVER = 16;
	public const int STAT_ADSHOT = 17;
	public const int STAT_OPTICCAMO = 18;
	public const int STAT_EROOTS = 20;
	public const int STAT_RAGE = 21;
	public const int STAT_OPTICCAMO_ADDSTATUS = 22;
	public const int STAT_ENOVERRIDE = 23;
	public const int NUM_STAT = 23;
	
	public const int PRO_PHYSIC = 1;
	public const int PRO_MENTAL = 2;
	
	public const int E_TYPE_MIN = 0;
	public const int E_TYPE_MID = 1;
	public const int E_TYPE_BIG = 2;
	
	/// <summary>
	/// Enemy state codes 0 to 16. They must stay const because PLAYER_STATUS below uses them as
	/// enum member values, and C# allows only constant expressions there.
	/// </summary>
	public const int E_IDLE = 0;
	public const int E_MOVE = 1;
	public const int E_ATTACK = 2;
	public const int E_HURT = 3;
	public const int E_DIE = 4;
	public const int E_FADEIN = 5;
	public const int E_BACKHOME = 6;
	public const int E_THINKING = 7;
	public const int E_INVINCIBLE = 8;
	public const int E_ATTACK2 = 9;
	public const int E_SPATTACK = 10;
	public const int E_KO = 11;
	public const int E_GETUP = 12;
	public const int E_IDLE_DOWN = 13;
	public const int E_MOVE_DOWN = 14;
	public const int E_MOVE_UP = 15;
	public const int E_USE_SKILL5 = 16;
	
	/// <summary>
	/// MainChar.Status values, the same numbers as E_*.
	/// </summary>
	public enum PLAYER_STATUS { IDLE = E_IDLE, HIT = E_HURT, DIE = E_DIE, AIRBORNE = E_KO, GETUP = E_GETUP, SKILL5_LOOP = E_USE_SKILL5 }
	/// <summary>
	/// These character action codes continue after E_USE_SKILL5 (16), so they don't share a number
	/// with any E_ state code.
	/// </summary>
	public const int CHAR_JUMP_FIRE = 17;
	public const int CHAR_JUMP_BACK = 18;
	public const int CHAR_REVIVE = 19;
	
	
	
	public const int DIS_SHORT = 0;
	public const int DIS_MEDIUM = 1;
	public const int DIS_LONG = 2;
	public const int DIS_OUTDETECT = 3;
	
	public const int ATT_MELEE = 0;
	public const int ATT_RANGE = 1;
	public const int ATT_SP = 2;
	public const int ATT_NONE = 3;
	public const int ATT_IDLE = 4;
	
	//main character
	public static int ATTACK_STATUS_ATTACK = 1;
	public static int FINAL_ATTACK = 3;
	public static int HP_POTION = 1;
	public static int PP_POTION = 2;
	/// <summary>
	/// Added attribute points passed to the MainCharStat getters; 0 gives the character's own values.
	/// </summary>
	public static int RACE_ALL = 0;
	public static int RACE_NORMAL = 0;
	public static int DEBUFF_ALL = 0;
	public static int CHAR_TYPE_GROUND = 0;
	public static float PUSH_FORCE = 2;
	public static float GRID_SIZE = 1;
	public static float GUN_SP_EN = 100;
	public static float GUN_ANIM_DEFINE_ATTACK = .5f;
	/// <summary>
	/// Animation layers and weight of shots and of the hit animation over them.
	/// </summary>
	public static int LAYER_ATTACK = 1;
	public static int LAYER_HIT = 2;
	public static float HIT_WEIGHT = 1;
	public static int NORMAL_SHAKE_LV = 0;
	/// <summary>
	/// Effect duration that EffectManager never expires.
	/// </summary>
	public static float EFF_FOREVER = -999f;
	public static string LIGHT_BLUE_GUN_FIRE = "light-blue-gun-fire";
	public static string BONE_ATTACH_WEAPON = "Bip001 R Hand";
	public static string BONE_ATTACH_HELM = "Bip001 Head";
	
	/// <summary>
	/// Melee weapon model ids (item modelID, the MeleeNN script on the model) and forms.
	/// </summary>
	public static int WEAPON_MODEL_MELEE_BLADE = 1;
	public static int WEAPON_MODEL_MELEE_DOUBLE_SWORD = 2;
	public static int WEAPON_MODEL_MELEE_HEAVY_BLADE_FAST = 3;
	public static int WEAPON_MODEL_MELEE_HEAVY_BLADE_SLOW = 4;
	public static int WEAPON_MODEL_MELEE_BAT = 5;
	public static int WEAPON_MODEL_MELEE_MEAT_CLEAVER = 6;
	public static int WEAPON_FORM_SWORD = 2;
	public static string WEAPON_SOUND_MELEE_HIT01 = "Melee01";
	public static string WEAPON_SOUND_MELEE_HIT03 = "Melee03";
	
	public const int UI_MAINGAME = 0;
	public const int UI_CHARSTATUS = 1;
	
	public static float uiScale;
	public static float myiPad2Scale;
	public static float mySellRate;
	public static float EnemyByDifficulty;
	public static float EnemyByLV;
	public static float ItemDisappearTime;
	public static float ItemCostByLv;
	public static int ForceRateKoEnemy;
	public static int EnemyLVUPByStage;
	public static int EnemyLvUpByDiff;
	public static float ExpUpByLV;
	
	public static float BACK_HOME_TIME = 5;
	public static int INVENTORY_SLOT_COUNT = 112;
	
	
	/// <summary>
	/// One generator shared by every random helper here and in the resource classes. It is seeded
	/// with the millisecond part of the current time, a value from 0 to 999.
	/// </summary>
	public static System.Random m_rand = new System.Random(System.DateTime.Now.Millisecond);
	
	/// <summary>
	/// Caches filled on first use by getTransparentShader and getNormalShader.
	/// </summary>
	public static Shader myTransparent = null;
	public static Shader myNoramlShader = null;
	
	//AREA
	public static int AREA_NONE = 0;
	public static int AREA_SHOP = 1;
	public static int AREA_CHEST = 2;
	public static int AREA_EVENT = 3;
	
	public static int TUTOR_START = 0;
	public static int TUTOR_MOVE = 1;
	public static int TUTOR_BATTLE = 2;
	public static int TUTOR_WEAPON = 3;
	public static int TUTOR_EQUIP = 4;
	public static int TUTOR_SKILL = 5;
	public static int TUTOR_SAVE = 6;
	public static int TUTOR_REBON = 7;
	
	public static float MaxRebounceForce = 30;
	//Font SIZE
	public static int FONT_SIZE = 20;
	//IAP
	public static string KEY_IAP = "YOUR_STORE_LICENSE_PUBLIC_KEY";
	//PlayHaven
	public static string KEY_PlayHavenToken = "YOUR_PLAYHAVEN_TOKEN";
	public static string KEY_PlayHavenSecret = "YOUR_PLAYHAVEN_SECRET";
	public static string KEY_PlayHavenInterPlacement = "exsiliumads";
	public static string KEY_PlayHavenMoreGame = "exsiliummoregames";
	/// <summary>
	/// Scales every side of the rect by Screen.height / 1536 and stores that factor in uiScale as a
	/// side effect. Rect is a struct, so the caller's value stays unchanged and the scaled copy is
	/// returned. For example, on a 768-pixel-high screen the factor is 0.5, and BUTTON1_POS (800,
	/// 300, 100, 100) becomes (400, 150, 50, 50).
	/// </summary>
	public static Rect scaleByPhone(Rect inRect)
	{
		uiScale = Screen.height/1536f;
		inRect.x *= uiScale;
		inRect.y *= uiScale;
		inRect.width *= uiScale;
		inRect.height *= uiScale;
		
		return inRect;
	}
	
	/// <summary>
	/// Lower anchors measure y from the bottom edge and right anchors measure x from the right
	/// edge. Center and middle anchors ignore the given offset and center the rect on that axis.
	/// </summary>
	public static Rect scaleByPhone(Rect inRect, TextAnchor align)
	{
		Rect rt = scaleByPhone(inRect);
		// The four tests are independent, so one anchor can change both axes. LowerCenter flips y
		// from the bottom and centers x, MiddleRight mirrors x and centers y, and UpperLeft keeps
		// both scaled values as they are. For example, on a 1024 x 768 screen JOYSTICK_POS scales
		// to (0, 150, 100, 100), and with LowerLeft its y becomes 768 - 150 - 100 = 518, keeping a
		// 150-pixel gap to the bottom edge.
		if(align == TextAnchor.LowerCenter || 
			align == TextAnchor.LowerLeft || 
			align == TextAnchor.LowerRight)
			rt.y = Screen.height-rt.y-rt.height;
		// Right anchors mirror x the same way: a 50-wide rect at x 400 on a 1024-wide screen moves
		// to 1024 - 400 - 50 = 574.
		if(align == TextAnchor.UpperRight || 
			align == TextAnchor.MiddleRight || 
			align == TextAnchor.LowerRight)
			rt.x = Screen.width-rt.x-rt.width;
		// Screen.width / 2 is integer division done before the float subtraction, so an odd width
		// such as 1025 centers on 512.
		if(align == TextAnchor.UpperCenter || 
			align == TextAnchor.MiddleCenter || 
			align == TextAnchor.LowerCenter)
			rt.x = Screen.width/2-rt.width/2;
		if(align == TextAnchor.MiddleCenter || 
			align == TextAnchor.MiddleLeft || 
			align == TextAnchor.MiddleRight)
			rt.y = Screen.height/2-rt.height/2;
		
		return rt;
	}
	
	/// <summary>
	/// Works like scaleByPhone but against a 768-pixel reference height, so the factor is twice as
	/// large on the same screen, and it writes myiPad2Scale instead of uiScale. On a 768-high
	/// screen the rect comes back unchanged.
	/// </summary>
	public static Rect scaleByPhoneiPad2(Rect inRect)
	{
		myiPad2Scale = Screen.height/768f;
		inRect.x *= myiPad2Scale;
		inRect.y *= myiPad2Scale;
		inRect.width *= myiPad2Scale;
		inRect.height *= myiPad2Scale;
		
		return inRect;
	}
	
	public static Rect scaleByPhoneiPad2(Rect inRect, TextAnchor align)
	{
		// Applies the same four anchor rules as the anchored scaleByPhone overload, only on the
		// 768-based scale.
		Rect rt = scaleByPhoneiPad2(inRect);
		if(align == TextAnchor.LowerCenter || 
			align == TextAnchor.LowerLeft || 
			align == TextAnchor.LowerRight)
			rt.y = Screen.height-rt.y-rt.height;
		if(align == TextAnchor.UpperRight || 
			align == TextAnchor.MiddleRight || 
			align == TextAnchor.LowerRight)
			rt.x = Screen.width-rt.x-rt.width;
		if(align == TextAnchor.UpperCenter || 
			align == TextAnchor.MiddleCenter || 
			align == TextAnchor.LowerCenter)
			rt.x = Screen.width/2-rt.width/2;
		if(align == TextAnchor.MiddleCenter || 
			align == TextAnchor.MiddleLeft || 
			align == TextAnchor.MiddleRight)
			rt.y = Screen.height/2-rt.height/2;
		
		return rt;
	}
	
	public static float randomizeFloat(float max)
	{
		// Next() is non-negative, and the remainder picks one of 100000 steps that the division
		// maps into [0, 1), so the result runs from 0 up to max * 0.99999. For example, max 2 with
		// a remainder of 25000 gives 0.5. A negative max gives a result between max and 0.
		return max*(m_rand.Next()%100000)/100000.0f;
	}
	
	public static Shader getTransparentShader()
    {
    	// Shader.Find runs only while the cache is null. If it finds nothing it returns null, the
    	// cache stays null, and the next call searches again.
    	if(myTransparent != null)
    		return myTransparent;
    	
    	myTransparent = Shader.Find("Transparent/Diffuse");
    	
    	return myTransparent;
    }
    
    public static Shader getNormalShader()
    {
    	// The same lazy lookup and caching as getTransparentShader, for the shader named Diffuse.
    	if(myNoramlShader != null)
    		return myNoramlShader;
    	
    	myNoramlShader = Shader.Find("Diffuse");
    	return myNoramlShader;
    }
    
    public static void getotherSetting()
    {
    	otherSettingRes.OtherSetting_INFO tmpInf;
    	// Copies settings record 1 from otherSettingRes into the static balance fields above, the
    	// cheat flag on Game and the armor exp value on MainCharStat. Until this runs, those
    	// statics keep their default of 0. EnemyLvUpByDiff, uiScale and myiPad2Scale are not set
    	// here.
    	tmpInf = otherSettingRes.getInstance().getOtherSettingInfo(1);
    	Debug.Log("Get Other Setting!!");
    	Game.getInstance().isCheat = tmpInf.myisCheat;
    	EnemyByDifficulty = tmpInf.EnemyByDIF;
    	EnemyLVUPByStage = tmpInf.EnemyByStage;
    	EnemyByLV = tmpInf.EnemyByLV;
    	mySellRate = tmpInf.mySellRate;
    	ForceRateKoEnemy = tmpInf.ForceRateKoEnemy;
    	ItemDisappearTime = tmpInf.ItemDisappearTime;
    	ItemCostByLv = tmpInf.ItemCostByLv;
    	MainCharStat.getInstance().MyArmorExp = tmpInf.myArmorExp;
    	ExpUpByLV = tmpInf.myExpUpByLV;
    }
    
    public static AnimationState getAnimationClipByIndex(Animation anim,int index)
    {
    	// Walks the Animation's states in enumeration order and returns the one at position index,
    	// counting from 0. A negative index, or one past the last state, logs a message and
    	// returns null, so callers must check the result.
    	int i = 0;
    	foreach(AnimationState animState in anim)
    	{
    		if(i == index)
    		{
    			return animState;
    		}
    		i++;
    	}
    	Debug.Log("Out index!!!");
    	return null;
    }
}
