/*
 * Draws the in-game HUD with Unity's immediate-mode GUI and answers touch hit-tests for it. The
 * HUD covers the status panel, the two virtual sticks, the weapon-switch panel with gun energy,
 * the skill and consumable buttons, status icons, the combo counter, a hit-flash overlay, level-up
 * banners and the game-over and game-clear screens. Start loads textures, builds every layout rect
 * scaled through GlobalRes and then publishes the stick touch areas, which depend on those rects.
 * OnGUI redraws each GUI event and reveals controls as tutorialCount passes its GlobalRes
 * thresholds, while FixedUpdate advances the timers and pulses the drawing reads. Other code calls
 * the public trigger and touch methods, and these only change fields that the next OnGUI call
 * reads.
 */
using System;
using System.Collections;
using PreviewLabs;
using UnityEngine;

public class UIMainGame : UIMenu
{
	/// <summary>
	/// Longest distance the drawn left knob may move from its resting spot; drawLeftAnalog shortens
	/// longer stick offsets to this length and keeps their direction.
	/// </summary>
	public static float LEFT_ANALOG_BOUND = 30f;

	/// <summary>
	/// Same limit for the right stick's knob, applied in drawRightAnalog.
	/// </summary>
	public static float RIGHT_ANALOG_BOUND = 30f;

	public Texture2D img_portraitFrame;

	public Texture2D img_portraitFrame_yellow;

	public Texture2D img_portraitFrame_yellow_inner;

	public Texture2D img_statusFrame;

	public Texture2D img_lAnalogFrame;

	public Texture2D img_rAnalogFrame;

	public Texture2D img_analog;

	public Texture2D img_changeWeaponFrame;

	public Texture2D img_melee;

	public Texture2D img_range;

	public Texture2D img_hpBar;

	public Texture2D img_expBar;

	public Texture2D img_ppBar;

	public Texture2D img_rAnalogInteract;

	public Texture2D img_rAnalogMelee;

	public Texture2D img_meleeBlack;

	public Texture2D img_rangeBlack;

	public GUIStyle btn_button;

	public Texture2D img_satellite_notice;

	/// <summary>
	/// Screen-space rect of the notice drawn by drawStatusIcon while
	/// MainChar.canDrawSatelliteCannon_notice is set.
	/// </summary>
	private Rect Rect_satelliate_notice;

	/// <summary>
	/// Direction of the AlphaFade pulse: true makes FixedUpdate lower AlphaFade, false raises it;
	/// it flips at 0.7 and 1.
	/// </summary>
	private bool fadeinmode;

	/// <summary>
	/// Latch that lets OnGUI open the tutorial dialog for flag 23 only once.
	/// </summary>
	private bool isEnableTut;

	public Texture2D myHitNotice;

	public Texture2D myTex_ComboNumber;

	/// <summary>
	/// Digit slots for the combo count: index 0 holds ones, 1 tens and 2 hundreds; updateComboPos
	/// rebuilds them on every draw.
	/// </summary>
	private Rect[] myRect_ComboNumber = new Rect[3];

	/// <summary>
	/// Width of one combo digit in layout units; each digit is 1.1176 times as tall, and the digits
	/// are stepped left by this width.
	/// </summary>
	private float numberWidth = 80f;

	private Texture2D myTex_Combo;

	private Rect myRect_Combo;

	/// <summary>
	/// Current x of the combo bar in unscaled layout units; it starts at myOrgComboX (-700) and
	/// slides toward myFinalComboX (40).
	/// </summary>
	public float myComboX;

	public float myComboY;

	public float myOrgComboX;

	public float myFinalComboX;

	/// <summary>
	/// Set through runComboAnimation; while it is true, FixedUpdate slides the bar in, and
	/// hideCombo clears it.
	/// </summary>
	private bool comboAnimted;

	public bool enableCombo;

	/// <summary>
	/// Hit-flash colours: fadeColor is the overlay tint being shown, fadeEnd the alpha it settles
	/// at, and duration the seconds fadeColor is held before it decays.
	/// </summary>
	private Color fadeIn = new Color(1f, 1f, 1f, 0f);

	private Color fadeOut = new Color(1f, 1f, 1f, 0f);

	private float duration = 1f;

	private Color fadeStart = new Color(1f, 1f, 1f, 0f);

	private Color fadeColor = new Color(1f, 1f, 1f, 0f);

	private Color fadeEnd = new Color(1f, 1f, 1f, 0f);

	private static int hitFadeCount = 3;

	private float hitNoticeAlpha;

	/// <summary>
	/// Point the portrait rings rotate around in drawStatus; initPos sets it.
	/// </summary>
	private Vector2 pivotPoint;

	/// <summary>
	/// Ring angle in degrees; it grows 100 per second while attribute points are unspent.
	/// </summary>
	private float rotAngle;

	private Matrix4x4 matrixBackup;

	private int counter;

	private bool warningFlag;

	public bool enableLight;

	public bool enableHitNotice;

	public GameObject MainGameCam;

	public GameObject CharStatusCam;

	private float hpPercent;

	public float _x;

	public float _y;

	public float _w;

	public float _h;

	/// <summary>
	/// Once set, checkMyWeaponType does nothing, so the panel's starting layout is chosen only from
	/// the weapon held at the first draw.
	/// </summary>
	private bool checkWeaponType;

	private Rect myStatusRect;

	private Rect myStatusFrameRect;

	private Rect myPortraitFrameRect;

	private Rect myHPBarRect;

	private Rect myLevelTextRect;

	private Rect myPPBarRect;

	private Rect myExpBarRect;

	private Rect hpTxtRect;

	private Rect PPTxtRect;

	private Rect myCharNameRect;

	private Rect myRect_GunEN;

	private Rect myRect_GunEN_changed;

	private Rect myRect_GunEN_change;

	private Rect myRect_GunENOver;

	private Rect myRect_GunENOverChanged;

	private Rect myRect_GunENOverChange;

	public Texture2D myTex_GunEN;

	public Texture2D myTex_GunENOver;

	private float myGunEnPercentage;

	/// <summary>
	/// Each stick uses three rects: the outer one is scaled and anchored to a screen corner, while
	/// the Frame and Center rects are relative to that outer group's origin. Center is the knob's
	/// resting place.
	/// </summary>
	private Rect myLeftAnalogRect;

	private Rect myLeftAnalogFrameRect;

	private Rect myLeftAnalogCenterRect;

	private Rect myLeftAnalogOffsetRect;

	private Rect myRightAnalogRect;

	private Rect myRightAnalogFrameRect;

	private Rect myRightAnalogCenterRect;

	private Rect myRightAnalogOffsetRect;

	/// <summary>
	/// Weapon panel rects; the Range/Melee button, range frame and gun-energy rects are moved every
	/// draw by drawChangeWeapon, and myChangeWeaponButtonRect and myChangedWeaponButtonRect only
	/// serve as the x targets of that motion.
	/// </summary>
	private Rect myChangeWeaponRect;

	private Rect myDetWeaponRect;

	private Rect myChangeWeaponFrameRect;

	private Rect myChangeWeaponButtonRect;

	private Rect myChangedWeaponButtonRect;

	private Rect myChangedWeaponFrameRect;

	private Rect myChangeMeleeBtnRect;

	private Rect myChangeRangeBtnRect;

	private Rect myChangeRangeFrameRect;

	public Texture2D myTex_IPA_InGame;

	public Texture2D myTex_IPA_InGameGlow;

	private Rect myRect_IPA_InGame;

	private Rect myRect_IPA_InGameGlow;

	/// <summary>
	/// Recomputed on every drawInAppPurchase; isIPAClicked tests against the last value drawn.
	/// </summary>
	private Rect myRect_IPA;

	private bool IAPfadeinmode;

	private float targetFade;

	private float continueFade;

	public Texture2D myTex_StatusIconMask;

	private Rect myRect_Status;

	public UISubTitle myUiSubClass;

	public Texture2D myTex_OverHeatFrame;

	public Texture2D myTex_OverHeat;

	public Texture2D myTex_GunEN_OVerHeat;

	private bool isOverHeat;

	private Texture2D myTex_GameOver;

	private Texture2D myTex_GameClear;

	private Rect myRect_BlackBG;

	private Rect myRect_Banner;

	/// <summary>
	/// isGameOver and isGameClear exclude each other: each run method returns early if the other
	/// flag is already set.
	/// </summary>
	private bool isGameOver;

	private bool isGameClear;

	public Texture2D myTex_Empty;

	public Texture2D myTex_Mask;

	/// <summary>
	/// Recomputed by drawItemBtn on every draw; isTouchItem refuses touches while it is false.
	/// </summary>
	private bool myIsEnableTouchItem = true;

	private Texture2D myTex_itemFrame;

	private Rect myRect_itemFrame;

	/// <summary>
	/// Item cooldown in seconds; FixedUpdate lowers it, and its ratio to myMaxCDTimer drives the
	/// mask sweep on the item button.
	/// </summary>
	private float myItemCDTimer;

	private float myMaxCDTimer;

	private Texture2D[] myTex_skill = new Texture2D[3];

	private Rect[] myRect_skill = new Rect[3];

	public GUIStyle myTxtStyle;

	/// <summary>
	/// Level-up banner position in unscaled layout units, set in initPos from the banner texture
	/// size.
	/// </summary>
	private float lvX;

	private float lvY;

	private bool[] skillEnable = new bool[3];

	/// <summary>
	/// Seconds left for each level-up banner; only the first entry above zero is drawn and counted
	/// down, so banners queue and play one after another.
	/// </summary>
	private float[] LevelUpTimer = new float[3];

	private Rect[] myRect_Levelup = new Rect[3];

	/// <summary>
	/// Only index 0 is loaded, in Start.
	/// </summary>
	public Texture2D[] myTex_Levelup = new Texture2D[3];

	public Texture2D myTex_SkillMel;

	public Texture2D myTex_SkillGun;

	/// <summary>
	/// Stops the end-screen button from restarting or advancing more than once.
	/// </summary>
	private bool myIsEndClicked;

	protected bool isEnableMenuClick;

	public Texture2D myTex_continue;

	private Rect myRect_continue;

	private UITutorial myUITutrialClass;

	private UICheckPoint myUICheckClass;

	private UIMiniMap myUIMiniMap;

	/// <summary>
	/// Alpha of pulsing glows, swinging between about 0.7 and 1 in FixedUpdate.
	/// </summary>
	private float AlphaFade = 0.7f;

	private float maskFade = 1f;

	/// <summary>
	/// End-screen fade from 0 to 255; each run method resets it to 0.
	/// </summary>
	private float myFadeValue = 1f;

	private void Start()
	{
		// Loads these before init and layout, because initPos reads the sizes of the game-over and
		// level-up textures.
		this.myTex_Combo = Game.getInstance().LoadImage("combo_bar");
		this.myTex_GameOver = Game.getInstance().LoadImage("icon_game_over");
		this.myTex_GameClear = Game.getInstance().LoadImage("icon_level_finished");
		this.myTex_Levelup[0] = Game.getInstance().LoadImage("Level Up/lv_up_char");
		this.init();
		this.show();
		// A saved-layout flag chooses loadPos; without it, the default layout from initPos is
		// built.
		bool flag = PreviewLabs.PlayerPrefs.GetBool(GlobalRes.KEY_UI + GlobalRes.KEY_UI_MAIN + "_flag", false);
		if (flag)
		{
			this.loadPos();
		}
		else
		{
			this.initPos();
		}
		// Publishes the stick touch areas after the layout exists, since the calculation reads the
		// analog rects.
		this.updateControlPos();
		// Registers this HUD with Game so other code can call its trigger and touch methods.
		Game.getInstance().myUIMainMenu = this;
		this.isGameOver = false;
		this.isGameClear = false;
		// Shared bold style for the HP, PP and name labels; drawStatus toggles its wordWrap and
		// restores it.
		this.myTxtStyle = UIInterface.getInstance().getFont(Color.white, TextAnchor.MiddleCenter, 30);
		this.myTxtStyle.fontStyle = FontStyle.Bold;
		// Sibling components on the same GameObject get PreLoad once here; OnGUI later calls their
		// Draw.
		this.myUITutrialClass = base.GetComponent<UITutorial>();
		this.myUITutrialClass.PreLoad();
		this.myUICheckClass = base.GetComponent<UICheckPoint>();
		this.myUICheckClass.PreLoad();
		this.myUIMiniMap = base.GetComponent<UIMiniMap>();
		this.myUIMiniMap.PreLoad();
	}

	/// <summary>
	/// Turns each stick's rect into a square touch area 1.5 times its smaller side, centred on the
	/// knob's resting centre. For example, a 304 by 293 rect gives a side of 439.5, whose corner
	/// lies 219.75 left of and above that centre.
	/// </summary>
	private void updateControlPos()
	{
		float num = 1.5f;
		float num2 = Mathf.Min(this.myLeftAnalogRect.height, this.myLeftAnalogRect.width) * num;
		// The Center rect is relative to the stick group, so the group's screen position is added
		// to reach screen coordinates.
		GlobalRes.JOYSTICK_POS.x = this.myLeftAnalogRect.x + this.myLeftAnalogCenterRect.center.x - num2 / 2f;
		GlobalRes.JOYSTICK_POS.y = this.myLeftAnalogRect.y + this.myLeftAnalogCenterRect.center.y - num2 / 2f;
		GlobalRes.JOYSTICK_POS.width = num2;
		GlobalRes.JOYSTICK_POS.height = num2;
		num2 = Mathf.Min(this.myRightAnalogRect.height, this.myRightAnalogRect.width) * num;
		GlobalRes.BUTTON1_POS.x = this.myRightAnalogRect.x + this.myRightAnalogCenterRect.center.x - num2 / 2f;
		GlobalRes.BUTTON1_POS.y = this.myRightAnalogRect.y + this.myRightAnalogCenterRect.center.y - num2 / 2f;
		GlobalRes.BUTTON1_POS.width = num2;
		GlobalRes.BUTTON1_POS.height = num2;
	}

	private void initPos()
	{
		// Every rect is given in unscaled reference units and scaled by GlobalRes; the anchor
		// argument places a rect relative to a screen corner or the centre, and rects used inside
		// a group stay relative to that group.
		this.myStatusRect = GlobalRes.scaleByPhone(new Rect(5f, 5f, 880f, 225f));
		this.myStatusFrameRect = GlobalRes.scaleByPhoneiPad2(new Rect(0f, 0f, (float)this.img_statusFrame.width, (float)this.img_statusFrame.height));
		this.myPortraitFrameRect = GlobalRes.scaleByPhone(new Rect(42f, 13f, 190f, 195f));
		this.myHPBarRect = GlobalRes.scaleByPhone(new Rect(297f, 92.7f, 517f, 15f));
		this.myPPBarRect = GlobalRes.scaleByPhone(new Rect(297f, 140.4f, 517f, 15f));
		this.myExpBarRect = GlobalRes.scaleByPhone(new Rect(318f, 178.6f, 478f, 5f));
		this.myLevelTextRect = GlobalRes.scaleByPhone(new Rect(600f, 36f, 100f, 16f));
		this.hpTxtRect = GlobalRes.scaleByPhone(new Rect(598.2f, 79.8f, 0f, 0f));
		this.PPTxtRect = GlobalRes.scaleByPhone(new Rect(598.2f, 129f, 0f, 0f));
		this.myCharNameRect = GlobalRes.scaleByPhone(new Rect(374.5f, 36.5f, 0f, 0f));
		this.myLeftAnalogRect = GlobalRes.scaleByPhone(new Rect(100f, 100f, 304f, 293f), TextAnchor.LowerLeft);
		this.myLeftAnalogFrameRect = GlobalRes.scaleByPhone(new Rect(0f, 0f, 304f, 293f));
		this.myLeftAnalogCenterRect = GlobalRes.scaleByPhone(new Rect(104f, 86.5f, 104f, 103f));
		this.myRightAnalogRect = GlobalRes.scaleByPhone(new Rect(100f, 100f, 304f, 293f), TextAnchor.LowerRight);
		this.myRightAnalogFrameRect = GlobalRes.scaleByPhone(new Rect(0f, 0f, 304f, 293f));
		this.myRightAnalogCenterRect = GlobalRes.scaleByPhone(new Rect(97.5f, 84f, 104f, 103f));
		this.myChangeWeaponRect = GlobalRes.scaleByPhone(new Rect(30f, 500f, 469f, 305f), TextAnchor.LowerLeft);
		this.myDetWeaponRect = GlobalRes.scaleByPhone(new Rect(60f, 578f, 171f, 171f), TextAnchor.LowerLeft);
		this.myChangeWeaponFrameRect = GlobalRes.scaleByPhone(new Rect(0f, 0f, 419f, 245f));
		this.myChangedWeaponFrameRect = GlobalRes.scaleByPhone(new Rect(30f, 30f, 419f, 245f));
		this.myChangeWeaponButtonRect = GlobalRes.scaleByPhone(new Rect(30f, 78f, 171f, 171f));
		this.myChangedWeaponButtonRect = GlobalRes.scaleByPhone(new Rect(60f, 108f, 171f, 171f));
		this.myRect_GunEN = GlobalRes.scaleByPhone(new Rect(30f, 27f, (float)this.myTex_GunEN.width, (float)this.myTex_GunEN.height));
		this.myRect_GunEN_changed = GlobalRes.scaleByPhone(new Rect(60f, 57f, (float)this.myTex_GunEN.width, (float)this.myTex_GunEN.height));
		this.myRect_GunENOver = GlobalRes.scaleByPhone(new Rect(-8f, -10f, (float)this.myTex_GunENOver.width, (float)this.myTex_GunENOver.height));
		this.myRect_GunENOverChanged = GlobalRes.scaleByPhone(new Rect(22f, 20f, (float)this.myTex_GunENOver.width, (float)this.myTex_GunENOver.height));
		// Both end banners use the game-over texture's size.
		this.myRect_Banner = GlobalRes.scaleByPhoneiPad2(new Rect(0f, 0f, (float)this.myTex_GameOver.width, (float)this.myTex_GameOver.height), TextAnchor.MiddleCenter);
		// The end-screen backdrop spans the whole screen in raw pixels and is not scaled.
		this.myRect_BlackBG = new Rect(0f, 0f, (float)Screen.width, (float)Screen.height);
		// Combo coordinates stay unscaled here because updateComboPos scales them on every draw.
		this.myComboX = (this.myOrgComboX = -700f);
		this.myFinalComboX = 40f;
		this.myComboY = 665f;
		this.myRect_IPA_InGame = GlobalRes.scaleByPhone(new Rect(0f, 0f, (float)this.myTex_IPA_InGame.width, (float)this.myTex_IPA_InGame.height));
		this.myRect_IPA_InGameGlow = GlobalRes.scaleByPhone(new Rect(0f, 0f, (float)this.myTex_IPA_InGameGlow.width, (float)this.myTex_IPA_InGameGlow.height));
		// Skill and item buttons are drawn at 1.2 times the size of the mask or empty-slot
		// texture.
		float d = 1.2f;
		this.myRect_skill[0] = GlobalRes.scaleByPhone(new Rect(100f, 430f, (float)this.myTex_Mask.width * d, (float)this.myTex_Mask.height * d), TextAnchor.LowerRight);
		this.myRect_skill[1] = GlobalRes.scaleByPhone(new Rect(350f, 350f, (float)this.myTex_Mask.width * d, (float)this.myTex_Mask.height * d), TextAnchor.LowerRight);
		this.myRect_skill[2] = GlobalRes.scaleByPhone(new Rect(440f, 100f, (float)this.myTex_Mask.width * d, (float)this.myTex_Mask.height * d), TextAnchor.LowerRight);
		this.myRect_itemFrame = GlobalRes.scaleByPhone(new Rect(100f, 620f, (float)this.myTex_Empty.width * d, (float)this.myTex_Empty.height * d), TextAnchor.LowerRight);
		// Pivot for the portrait ring rotation, taken from the status and portrait rect positions
		// and the portrait's half size, less one unit.
		this.pivotPoint = new Vector2(this.myStatusRect.x / 2f + this.myPortraitFrameRect.x + this.myPortraitFrameRect.width / 2f - 1f, this.myStatusRect.y / 2f + this.myPortraitFrameRect.y + this.myPortraitFrameRect.height / 2f - 1f);
		this.Rect_satelliate_notice = GlobalRes.scaleByPhone(new Rect(895f, 338.5f, (float)this.img_satellite_notice.width, (float)this.img_satellite_notice.height));
		// Places the banner's centre 85 units right of 1024 and 160 units above 768 in layout
		// units.
		this.lvX = 1024f - (float)this.myTex_Levelup[0].width / 2f + 85f;
		this.lvY = 768f - (float)this.myTex_Levelup[0].height / 2f - 160f;
		this.myRect_continue = GlobalRes.scaleByPhone(new Rect(650f, 815f, (float)this.myTex_continue.width, (float)this.myTex_continue.height), TextAnchor.UpperCenter);
	}

	/// <summary>
	/// Digit i is placed at myComboX + 510 - 80*i, 40 units above the bar. With myComboX at 40, the
	/// ones digit sits at 550, the tens at 470 and the hundreds at 390, each about 89.4 tall.
	/// </summary>
	private void updateComboPos()
	{
		this.myRect_Combo = GlobalRes.scaleByPhone(new Rect(this.myComboX, this.myComboY, (float)this.myTex_Combo.width, (float)this.myTex_Combo.height));
		for (int i = 0; i < 3; i++)
		{
			this.myRect_ComboNumber[i] = GlobalRes.scaleByPhone(new Rect(this.myComboX + 510f - this.numberWidth * (float)i, this.myComboY - 40f, this.numberWidth, 1.11764703f * this.numberWidth));
		}
	}

	private void loadPos()
	{
	}

	private void OnGUI()
	{
		// Without a main character nothing is drawn at all.
		if (MainChar.getInstance() == null)
		{
			return;
		}
		// In the game-over and game-clear states, only the end overlay is drawn and the HUD is
		// skipped.
		if (Game.getInstance().myGameStatus == Game.STATUS_GAMEOVER || Game.getInstance().myGameStatus == Game.STATUS_GAMECLEAR)
		{
			if (this.isGameOver)
			{
				this.drawGameOverScreen();
			}
			if (this.isGameClear)
			{
				this.drawGameClearScreen();
			}
			return;
		}
		// Resets the tint that other draw steps and the hit flash leave changed.
		GUI.color = new Color(1f, 1f, 1f, 1f);
		GUI.BeginGroup(UIInterface.getInstance().myMenuRect);
		for (int i = 0; i < 3; i++)
		{
			// Only the first active banner is drawn (break), matching FixedUpdate, which counts
			// down only that one.
			if (this.LevelUpTimer[i] > 0f)
			{
				float factor = (2f - this.LevelUpTimer[i]) / 2f;
				this.myRect_Levelup[i] = GlobalRes.scaleByPhone(new Rect(this.lvX, this.lvY, (float)this.myTex_Levelup[i].width, (float)this.myTex_Levelup[i].height));
				this.drawLevelup(i);
				break;
			}
		}
		GUI.EndGroup();
		float num = MainCharStat.getInstance().myCurrHP / MainCharStat.getInstance().myMaxHP;
		// processFade leaves GUI.color at the hit-flash tint, so the full-screen hit texture is
		// drawn at that alpha; the tint is reset right after.
		this.processFade();
		GUI.DrawTexture(new Rect(0f, 0f, (float)Screen.width, (float)Screen.height), this.myHitNotice);
		GUI.color = new Color(1f, 1f, 1f, 1f);
		this.drawCombo();
		this.drawStatus();
		this.drawLeftAnalog();
		// Tutorial progress reveals controls: each later control appears once tutorialCount
		// reaches its GlobalRes threshold.
		int num2 = MainCharStat.getInstance().tutorialCount;
		if (num2 >= GlobalRes.TUTOR_BATTLE)
		{
			this.drawRightAnalog();
		}
		if (num2 >= GlobalRes.TUTOR_WEAPON)
		{
			this.drawChangeWeapon();
			// While the tutorial flag reads 4, OnGUI marks the game as in tutorial and shows the
			// dialog on each call.
			if (Game.getInstance().myTutiral.checkTutorialFlag() == 4)
			{
				Game.getInstance().isInTutorial = true;
				Game.getInstance().myTutiral.showMyDialog(false);
			}
		}
		this.drawStatusIcon();
		if (this.myUIMiniMap != null)
		{
			this.myUIMiniMap.Draw();
		}
		this.drawInAppPurchase();
		if (num2 >= GlobalRes.TUTOR_EQUIP)
		{
			this.drawItemBtn();
		}
		if (num2 >= GlobalRes.TUTOR_REBON && Game.getInstance().myTutiral.checkTutorialFlag() == 23 && !this.isEnableTut)
		{
			Game.getInstance().isInTutorial = true;
			Game.getInstance().myTutiral.showMyDialog(false);
			this.isEnableTut = true;
		}
		if (num2 >= GlobalRes.TUTOR_SKILL)
		{
			for (int j = 0; j < 3; j++)
			{
				this.drawSKillBtn(this.myRect_skill[j], j);
			}
		}
		// Checkpoint and tutorial overlays are drawn last so they sit above the HUD.
		if (this.myUICheckClass != null)
		{
			this.myUICheckClass.Draw();
		}
		if (this.myUITutrialClass != null)
		{
			this.myUITutrialClass.Draw();
		}
	}

	private void drawInAppPurchase()
	{
		// The group rect is rebuilt on every call; the glow is drawn at the pulsing AlphaFade and
		// the icon over it fully opaque.
		this.myRect_IPA = GlobalRes.scaleByPhone(new Rect(982f, -19.9f, 250f, 250f));
		GUI.BeginGroup(this.myRect_IPA);
		Color color = GUI.color;
		GUI.color = new Color(color.r, color.g, color.b, this.AlphaFade);
		GUI.DrawTexture(this.myRect_IPA_InGameGlow, this.myTex_IPA_InGameGlow);
		GUI.color = new Color(color.r, color.g, color.b, 1f);
		GUI.DrawTexture(this.myRect_IPA_InGame, this.myTex_IPA_InGame);
		GUI.EndGroup();
	}

	public bool isIPAClicked(Vector2 touchPoint)
	{
		// getGroupRect combines the group rect and the icon rect inside it into the area to test.
		return UIInterface.getInstance().isWithinRect(UIInterface.getInstance().getGroupRect(this.myRect_IPA, this.myRect_IPA_InGame), touchPoint);
	}

	/// <summary>
	/// Lays buffs along a top row and all other statuses along a row 105 units lower, 100 units
	/// apart, in list order. Entries without a texture are skipped and take no slot.
	/// </summary>
	private void drawStatusIcon()
	{
		this.myRect_Status = GlobalRes.scaleByPhone(new Rect(20f, 230f, 900f, 200f));
		GUI.BeginGroup(this.myRect_Status);
		ArrayList activeStatusList = MainChar.getInstance().getActiveStatusList();
		int num = 0;
		int num2 = 0;
		// myRect_Status is reused here: after opening the group with it, it becomes the rect of
		// the current icon slot.
		this.myRect_Status = GlobalRes.scaleByPhone(new Rect(0f, 0f, 100f, 100f));
		foreach (StatusAttack statusAttack in activeStatusList)
		{
			if (!(statusAttack.getTexture() == null))
			{
				if (statusAttack.isBuff)
				{
					this.myRect_Status.x = (float)(0 + num * 100) * GlobalRes.uiScale;
					this.myRect_Status.y = 0f * GlobalRes.uiScale;
					num++;
				}
				else
				{
					this.myRect_Status.x = (float)(0 + num2 * 100) * GlobalRes.uiScale;
					this.myRect_Status.y = 105f * GlobalRes.uiScale;
					num2++;
				}
				GUI.DrawTexture(this.myRect_Status, statusAttack.getTexture());
				// Each mask shifts up by 100 times the status percentage, and the inner group
				// clips it to the icon. At 0.25, for example, the mask covers the icon's top 75
				// units.
				Rect rect = GlobalRes.scaleByPhone(new Rect(0f, -100f * statusAttack.getPercentage(), 100f, 100f));
				GUI.BeginGroup(this.myRect_Status);
				GUI.DrawTexture(rect, this.myTex_StatusIconMask);
				GUI.EndGroup();
			}
		}
		GUI.EndGroup();
		// The satellite notice is drawn outside the group, in screen space.
		if (MainChar.getInstance().canDrawSatelliteCannon_notice)
		{
			GUI.DrawTexture(this.Rect_satelliate_notice, this.img_satellite_notice);
		}
	}

	/// <summary>
	/// Works in three phases. It holds fadeColor for duration seconds, then lowers the alpha by
	/// GUIdt/10 per call until it reaches fadeEnd's alpha, then disables the effect. Even when
	/// disabled it leaves GUI.color at fadeEnd, so a nonzero resting alpha keeps the overlay
	/// tinted.
	/// </summary>
	private void processFade()
	{
		GUI.color = this.fadeEnd;
		if (!this.enableHitNotice)
		{
			return;
		}
		if (this.duration > 0f)
		{
			GUI.color = this.fadeColor;
			this.duration -= Time.deltaTime;
		}
		else if (this.fadeColor.a > this.fadeEnd.a)
		{
			float num = this.fadeColor.a - UIInterface.getInstance().GUIdt / 10f;
			if (num < this.fadeEnd.a)
			{
				num = this.fadeEnd.a;
			}
			// Keeps the current rgb and stores the new alpha both in fadeColor and in the live GUI
			// tint.
			this.fadeColor = (GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, num));
		}
		else
		{
			this.enableHitNotice = false;
			GUI.color = this.fadeEnd;
		}
	}

	/// <summary>
	/// Splits the combo count into three digits; 237, for example, gives [7, 3, 2]. The bar is
	/// drawn on every frame and stays off screen at x -700 until the slide moves it in.
	/// </summary>
	private void drawCombo()
	{
		this.updateComboPos();
		int[] array = new int[3];
		int comboCount = Game.getInstance().getComboCount();
		array[2] = comboCount / 100;
		array[1] = comboCount % 100 / 10;
		array[0] = comboCount % 10;
		for (int i = 0; i < 3; i++)
		{
			UIInterface.getInstance().drawImageNumber(this.myRect_ComboNumber[i], array[i]);
		}
		GUI.DrawTexture(this.myRect_Combo, this.myTex_Combo);
	}

	public void runComboAnimation(bool isPlay)
	{
		// Once playing, later calls are ignored until hideCombo resets the state; calling with
		// false while idle leaves it idle.
		if (this.comboAnimted)
		{
			return;
		}
		this.comboAnimted = isPlay;
		this.enableCombo = isPlay;
	}

	public void hideCombo()
	{
		this.myComboX = this.myOrgComboX;
		this.comboAnimted = false;
		this.enableCombo = false;
	}

	private void processComboAnimation()
	{
		// Moves 3000 layout units per second, so the 740 units from -700 to 40 take about a
		// quarter second; the slide stops once x reaches or passes 40.
		if (this.comboAnimted && this.myComboX < this.myFinalComboX)
		{
			this.myComboX += Time.deltaTime * 3000f;
		}
	}

	private void drawStatus()
	{
		// Unity's object check; the panel is skipped while no character is controlled.
		if (!CharacterControl.getInstance().myControlChar)
		{
			return;
		}
		MainChar controlChar = CharacterControl.getInstance().myControlChar;
		GUI.BeginGroup(this.myStatusRect);
		GUI.DrawTexture(this.myStatusFrameRect, this.img_statusFrame);
		// The plain frame shows when no attribute points are left; otherwise the outer yellow ring
		// turns one way and the inner ring the other. GUI.matrix is restored after each ring so
		// that later draws are not rotated.
		if (controlChar.myCharStat.myRemainAttributePoints == 0)
		{
			GUI.DrawTexture(this.myPortraitFrameRect, this.img_portraitFrame);
		}
		else
		{
			this.rotAngle += Time.deltaTime * 100f;
			this.matrixBackup = GUI.matrix;
			GUIUtility.RotateAroundPivot(this.rotAngle, this.pivotPoint);
			GUI.DrawTexture(this.myPortraitFrameRect, this.img_portraitFrame_yellow);
			GUI.matrix = this.matrixBackup;
			GUIUtility.RotateAroundPivot(-this.rotAngle, this.pivotPoint);
			GUI.DrawTexture(this.myPortraitFrameRect, this.img_portraitFrame_yellow_inner);
			GUI.matrix = this.matrixBackup;
		}
		// Bar width and texture u are scaled by the same fraction, so the image is cropped rather
		// than squeezed. With 30 of 120 HP, the left quarter of the texture fills a quarter of the
		// width.
		float num = (float)controlChar.myCharStat.myCurrHP / (float)controlChar.myCharStat.myMaxHP;
		Rect position = new Rect(this.myHPBarRect.x, this.myHPBarRect.y, this.myHPBarRect.width * num, this.myHPBarRect.height);
		GUI.DrawTextureWithTexCoords(position, this.img_hpBar, new Rect(0f, 0f, num, 1f));
		float num2 = (float)controlChar.myCharStat.myCurrPP / (float)controlChar.myCharStat.myMaxPP;
		Rect position2 = new Rect(this.myPPBarRect.x, this.myPPBarRect.y, this.myPPBarRect.width * num2, this.myPPBarRect.height);
		GUI.DrawTextureWithTexCoords(position2, this.img_ppBar, new Rect(0f, 0f, num2, 1f));
		GUI.Label(this.myLevelTextRect, "Lv " + controlChar.myCharStat.myLevel, UIInterface.getInstance().getFont(new Color(255f, 255f, 255f), TextAnchor.MiddleLeft, 32));
		// EXP fraction measured against getExpNeed for the current level.
		float num3 = (float)controlChar.myCharStat.myExp / (float)controlChar.myCharStat.getExpNeed(controlChar.myCharStat.myLevel);
		Rect myExpBarRect = this.myExpBarRect;
		myExpBarRect.width *= num3;
		GUI.DrawTextureWithTexCoords(myExpBarRect, this.img_expBar, new Rect(0f, 0f, num3, 1f));
		GUI.Label(this.hpTxtRect, string.Concat(new object[]
		{
			controlChar.myCharStat.myCurrHP,
			" / ",
			controlChar.myCharStat.myMaxHP
		}), this.myTxtStyle);
		GUI.Label(this.PPTxtRect, string.Concat(new object[]
		{
			controlChar.myCharStat.myCurrPP,
			" / ",
			controlChar.myCharStat.myMaxPP
		}), this.myTxtStyle);
		// Wrapping is turned off only for the name label, which is _w wide, and then turned back
		// on because the style is shared with the HP and PP labels.
		this.myTxtStyle.wordWrap = false;
		this.myCharNameRect = GlobalRes.scaleByPhone(new Rect(374.5f, 36.5f, this._w, 0f));
		GUI.Label(this.myCharNameRect, controlChar.myCharStat.myCharName, this.myTxtStyle);
		this.myTxtStyle.wordWrap = true;
		GUI.EndGroup();
	}

	public bool isChangeWeaponClicked(Vector2 touchPoint)
	{
		// Tests the touch against myDetWeaponRect combined with the status group rect through
		// getGroupRect.
		return UIInterface.getInstance().isWithinRect(UIInterface.getInstance().getGroupRect(this.myStatusRect, this.myDetWeaponRect), touchPoint);
	}

	public void setEnalbeMenuCheck(bool enableClick)
	{
		this.isEnableMenuClick = enableClick;
	}

	public bool isMenuItemClicked(Vector2 touchPoint)
	{
		// The portrait acts as a menu button only in normal game status and after
		// setEnalbeMenuCheck(true).
		return Game.getInstance().myGameStatus == Game.STATUS_NORMAL && this.isEnableMenuClick && UIInterface.getInstance().isWithinRect(UIInterface.getInstance().getGroupRect(this.myStatusRect, this.myPortraitFrameRect), touchPoint);
	}

	/// <summary>
	/// Sets the starting positions of the animated weapon-panel rects once. The ranged layout
	/// starts the range button at (30, 78) and the melee layout at (60, 108), which are the
	/// positions drawChangeWeapon treats as rest for each weapon.
	/// </summary>
	private void checkMyWeaponType()
	{
		if (this.checkWeaponType)
		{
			return;
		}
		MainChar controlChar = CharacterControl.getInstance().myControlChar;
		if (controlChar.myWeapon.myCategory == ItemRes.ITEM_RANGE)
		{
			this.myChangeRangeBtnRect = GlobalRes.scaleByPhone(new Rect(30f, 78f, 151f, 151f));
			this.myChangeMeleeBtnRect = GlobalRes.scaleByPhone(new Rect(64f, 102f, 171f, 171f));
			this.myChangeRangeFrameRect = GlobalRes.scaleByPhone(new Rect(0f, 0f, 419f, 245f));
			this.myRect_GunEN_change = GlobalRes.scaleByPhone(new Rect(30f, 27f, (float)this.myTex_GunEN.width, (float)this.myTex_GunEN.height));
			this.myRect_GunENOverChange = GlobalRes.scaleByPhone(new Rect(-8f, -10f, (float)this.myTex_GunENOver.width, (float)this.myTex_GunENOver.height));
		}
		else
		{
			this.myChangeRangeBtnRect = GlobalRes.scaleByPhone(new Rect(60f, 108f, 151f, 151f));
			this.myChangeMeleeBtnRect = GlobalRes.scaleByPhone(new Rect(24f, 72f, 171f, 171f));
			this.myChangeRangeFrameRect = GlobalRes.scaleByPhone(new Rect(30f, 30f, 419f, 245f));
			this.myRect_GunEN_change = GlobalRes.scaleByPhone(new Rect(60f, 57f, (float)this.myTex_GunEN.width, (float)this.myTex_GunEN.height));
			this.myRect_GunENOverChange = GlobalRes.scaleByPhone(new Rect(22f, 20f, (float)this.myTex_GunENOver.width, (float)this.myTex_GunENOver.height));
		}
		this.checkWeaponType = true;
	}

	private void drawChangeWeapon()
	{
		MainChar controlChar = CharacterControl.getInstance().myControlChar;
		if (controlChar == null)
		{
			return;
		}
		this.checkMyWeaponType();
		GUI.BeginGroup(this.myChangeWeaponRect);
		// Gun energy fraction; it is clamped at 0 but not capped above.
		float num = controlChar.myGunEN / controlChar.myMaxGunEN;
		float num2 = Mathf.Max(0f, num);
		if (controlChar.myWeapon.myCategory == ItemRes.ITEM_RANGE)
		{
			// While the range button is still right of its front position, each call moves the
			// melee button down-right by 20*GUIdt and the range parts up-left by 15*GUIdt. Once it
			// gets there, all of them snap to the exact ranged rest layout.
			if (this.myChangeRangeBtnRect.x > this.myChangeWeaponButtonRect.x)
			{
				this.myChangeMeleeBtnRect.x = this.myChangeMeleeBtnRect.x + UIInterface.getInstance().GUIdt * 20f;
				this.myChangeMeleeBtnRect.y = this.myChangeMeleeBtnRect.y + UIInterface.getInstance().GUIdt * 20f;
				this.myChangeRangeBtnRect.x = this.myChangeRangeBtnRect.x - UIInterface.getInstance().GUIdt * 15f;
				this.myChangeRangeBtnRect.y = this.myChangeRangeBtnRect.y - UIInterface.getInstance().GUIdt * 15f;
				this.myChangeRangeFrameRect.x = this.myChangeRangeFrameRect.x - UIInterface.getInstance().GUIdt * 15f;
				this.myChangeRangeFrameRect.y = this.myChangeRangeFrameRect.y - UIInterface.getInstance().GUIdt * 15f;
				this.myRect_GunEN_change.x = this.myRect_GunEN_change.x - UIInterface.getInstance().GUIdt * 15f;
				this.myRect_GunEN_change.y = this.myRect_GunEN_change.y - UIInterface.getInstance().GUIdt * 15f;
				this.myRect_GunENOverChange.x = this.myRect_GunENOverChange.x - UIInterface.getInstance().GUIdt * 15f;
				this.myRect_GunENOverChange.y = this.myRect_GunENOverChange.y - UIInterface.getInstance().GUIdt * 15f;
			}
			else
			{
				this.myChangeRangeBtnRect = GlobalRes.scaleByPhone(new Rect(30f, 78f, 151f, 151f));
				this.myChangeMeleeBtnRect = GlobalRes.scaleByPhone(new Rect(64f, 102f, 171f, 171f));
				this.myChangeRangeFrameRect = GlobalRes.scaleByPhone(new Rect(0f, 0f, 419f, 245f));
				this.myRect_GunEN_change = GlobalRes.scaleByPhone(new Rect(30f, 27f, (float)this.myTex_GunEN.width, (float)this.myTex_GunEN.height));
				this.myRect_GunENOverChange = GlobalRes.scaleByPhone(new Rect(-8f, -10f, (float)this.myTex_GunENOver.width, (float)this.myTex_GunENOver.height));
			}
			// Energy bar width is scaled by the fraction, and its texture u is scaled to match.
			Rect myRect_GunEN_change = this.myRect_GunEN_change;
			myRect_GunEN_change.width *= num2;
			// Melee is drawn first here, with a dark overlay, so it sits behind the active range
			// button.
			GUI.DrawTexture(this.myChangeMeleeBtnRect, this.img_melee);
			GUI.DrawTexture(this.myChangeMeleeBtnRect, this.img_meleeBlack);
			// Overheat swaps the frame, button and energy textures.
			if (controlChar.isGunOverHeat)
			{
				GUI.DrawTexture(this.myChangeRangeFrameRect, this.myTex_OverHeatFrame);
				GUI.DrawTexture(this.myChangeRangeBtnRect, this.myTex_OverHeat);
				GUI.DrawTextureWithTexCoords(myRect_GunEN_change, this.myTex_GunEN_OVerHeat, new Rect(0f, 0f, num2, 1f));
			}
			else
			{
				GUI.DrawTexture(this.myChangeRangeFrameRect, this.img_changeWeaponFrame);
				// While status 23 is active, a glow pulsing with AlphaFade replaces the energy
				// bar.
				if (!MainChar.getInstance().myCharStat.myStatusManager.isStatusActivate(23))
				{
					GUI.DrawTextureWithTexCoords(myRect_GunEN_change, this.myTex_GunEN, new Rect(0f, 0f, num2, 1f));
				}
				else
				{
					Color color = GUI.color;
					GUI.color = new Color(color.r, color.g, color.b, this.AlphaFade);
					GUI.DrawTexture(this.myRect_GunENOverChange, this.myTex_GunENOver);
					GUI.color = new Color(color.r, color.g, color.b, 1f);
				}
			}
		}
		else
		{
			// Mirror of the ranged branch: parts move toward the melee rest layout until the range
			// button reaches x 60 scaled, then snap.
			if (this.myChangeRangeBtnRect.x < this.myChangedWeaponButtonRect.x)
			{
				this.myChangeMeleeBtnRect.x = this.myChangeMeleeBtnRect.x - UIInterface.getInstance().GUIdt * 20f;
				this.myChangeMeleeBtnRect.y = this.myChangeMeleeBtnRect.y - UIInterface.getInstance().GUIdt * 20f;
				this.myChangeRangeBtnRect.x = this.myChangeRangeBtnRect.x + UIInterface.getInstance().GUIdt * 15f;
				this.myChangeRangeBtnRect.y = this.myChangeRangeBtnRect.y + UIInterface.getInstance().GUIdt * 15f;
				this.myChangeRangeFrameRect.x = this.myChangeRangeFrameRect.x + UIInterface.getInstance().GUIdt * 15f;
				this.myChangeRangeFrameRect.y = this.myChangeRangeFrameRect.y + UIInterface.getInstance().GUIdt * 15f;
				this.myRect_GunEN_change.x = this.myRect_GunEN_change.x + UIInterface.getInstance().GUIdt * 15f;
				this.myRect_GunEN_change.y = this.myRect_GunEN_change.y + UIInterface.getInstance().GUIdt * 15f;
				this.myRect_GunENOverChange.x = this.myRect_GunENOverChange.x + UIInterface.getInstance().GUIdt * 15f;
				this.myRect_GunENOverChange.y = this.myRect_GunENOverChange.y + UIInterface.getInstance().GUIdt * 15f;
			}
			else
			{
				this.myChangeRangeBtnRect = GlobalRes.scaleByPhone(new Rect(60f, 108f, 151f, 151f));
				this.myChangeMeleeBtnRect = GlobalRes.scaleByPhone(new Rect(24f, 72f, 171f, 171f));
				this.myChangeRangeFrameRect = GlobalRes.scaleByPhone(new Rect(30f, 30f, 419f, 245f));
				this.myRect_GunEN_change = GlobalRes.scaleByPhone(new Rect(60f, 57f, (float)this.myTex_GunEN.width, (float)this.myTex_GunEN.height));
				this.myRect_GunENOverChange = GlobalRes.scaleByPhone(new Rect(22f, 20f, (float)this.myTex_GunENOver.width, (float)this.myTex_GunENOver.height));
			}
			Rect myRect_GunEN_change2 = this.myRect_GunEN_change;
			myRect_GunEN_change2.width *= num2;
			if (controlChar.isGunOverHeat)
			{
				GUI.DrawTexture(this.myChangeRangeFrameRect, this.myTex_OverHeatFrame);
				GUI.DrawTexture(this.myChangeRangeBtnRect, this.myTex_OverHeat);
				GUI.DrawTextureWithTexCoords(myRect_GunEN_change2, this.myTex_GunEN_OVerHeat, new Rect(0f, 0f, num2, 1f));
			}
			else
			{
				GUI.DrawTexture(this.myChangeRangeFrameRect, this.img_changeWeaponFrame);
				if (!MainChar.getInstance().myCharStat.myStatusManager.isStatusActivate(23))
				{
					GUI.DrawTextureWithTexCoords(myRect_GunEN_change2, this.myTex_GunEN, new Rect(0f, 0f, num2, 1f));
				}
				else
				{
					Color color2 = GUI.color;
					GUI.color = new Color(color2.r, color2.g, color2.b, this.AlphaFade);
					GUI.DrawTexture(this.myRect_GunENOverChange, this.myTex_GunENOver);
					GUI.color = new Color(color2.r, color2.g, color2.b, 1f);
				}
			}
			// Drawn last, so the darkened range frame and the melee button appear in front.
			GUI.DrawTexture(this.myChangeRangeFrameRect, this.img_rangeBlack);
			GUI.DrawTexture(this.myChangeMeleeBtnRect, this.img_melee);
		}
		GUI.EndGroup();
	}

	private void drawLeftAnalog()
	{
		CharacterControl instance = CharacterControl.getInstance();
		// The whole stick group is shifted by CharacterControl's myControlOffset.
		Rect position = new Rect(this.myLeftAnalogRect.x + instance.myControlOffset.x, this.myLeftAnalogRect.y + instance.myControlOffset.y, this.myLeftAnalogRect.width, this.myLeftAnalogRect.height);
		GUI.BeginGroup(position);
		GUI.DrawTexture(this.myLeftAnalogFrameRect, this.img_lAnalogFrame);
		Vector2 myControlStickOffset = instance.myControlStickOffset;
		float num = Mathf.Sqrt(instance.myControlStickOffset.x * instance.myControlStickOffset.x + instance.myControlStickOffset.y * instance.myControlStickOffset.y);
		// Clamps the knob offset to the bound while keeping its direction. An offset of (60, 80)
		// has length 100 and becomes (18, 24) with a bound of 30.
		if (num > UIMainGame.LEFT_ANALOG_BOUND)
		{
			myControlStickOffset *= UIMainGame.LEFT_ANALOG_BOUND / num;
		}
		Rect myLeftAnalogCenterRect = this.myLeftAnalogCenterRect;
		myLeftAnalogCenterRect.x += myControlStickOffset.x;
		myLeftAnalogCenterRect.y += myControlStickOffset.y;
		GUI.DrawTexture(myLeftAnalogCenterRect, this.img_analog);
		GUI.EndGroup();
	}

	private void drawRightAnalog()
	{
		CharacterControl instance = CharacterControl.getInstance();
		Rect position = new Rect(this.myRightAnalogRect.x + instance.myButton1Offset.x, this.myRightAnalogRect.y + instance.myButton1Offset.y, this.myRightAnalogRect.width, this.myRightAnalogRect.height);
		MainChar controlChar = CharacterControl.getInstance().myControlChar;
		GUI.BeginGroup(position);
		// Frame choice by priority: the interact frame inside an action area, then the melee
		// frame, then the normal frame.
		if (controlChar.inActionArea != GlobalRes.AREA_NONE)
		{
			GUI.DrawTexture(this.myRightAnalogFrameRect, this.img_rAnalogInteract);
		}
		else if (controlChar.myWeapon.myCategory == ItemRes.ITEM_MELEE)
		{
			GUI.DrawTexture(this.myRightAnalogFrameRect, this.img_rAnalogMelee);
		}
		else
		{
			GUI.DrawTexture(this.myRightAnalogFrameRect, this.img_rAnalogFrame);
		}
		Vector2 myButton1StickOffset = instance.myButton1StickOffset;
		float num = Mathf.Sqrt(instance.myButton1StickOffset.x * instance.myButton1StickOffset.x + instance.myButton1StickOffset.y * instance.myButton1StickOffset.y);
		if (num > UIMainGame.RIGHT_ANALOG_BOUND)
		{
			myButton1StickOffset *= UIMainGame.RIGHT_ANALOG_BOUND / num;
		}
		Rect myRightAnalogCenterRect = this.myRightAnalogCenterRect;
		myRightAnalogCenterRect.x += myButton1StickOffset.x;
		myRightAnalogCenterRect.y += myButton1StickOffset.y;
		// The knob is drawn only for a ranged weapon outside action areas.
		if (controlChar.myWeapon.myCategory != ItemRes.ITEM_MELEE && controlChar.inActionArea == GlobalRes.AREA_NONE)
		{
			GUI.DrawTexture(myRightAnalogCenterRect, this.img_analog);
		}
		GUI.EndGroup();
	}

	/// <summary>
	/// Resets the hold to 1 second and fadeStart/fadeEnd to transparent; fadeColor is not changed,
	/// so processFade holds whatever tint it last had.
	/// </summary>
	public void setEnableHitAnimation(bool flag)
	{
		this.enableHitNotice = flag;
		this.duration = 1f;
		this.fadeStart = this.fadeIn;
		this.fadeEnd = this.fadeOut;
		this.counter = -1;
	}

	/// <summary>
	/// Peak alpha is 0.2 at 80% HP or more, 0.8 at 20% or less, and 1 - hp in between (0.6 gives
	/// 0.4). Resting alpha is 0.5 at 20% or less, 0.7 - hp up to 50% (0.4 gives 0.3), and 0 above
	/// that; the peak is held for 0.5 s.
	/// </summary>
	public void runHitEffect2(float hpPercentage)
	{
		this.enableHitNotice = true;
		this.fadeStart = GUI.color;
		if (hpPercentage >= 0.8f)
		{
			this.fadeColor = new Color(1f, 1f, 1f, 0.2f);
		}
		else if (hpPercentage <= 0.2f)
		{
			this.fadeColor = new Color(1f, 1f, 1f, 0.8f);
		}
		else
		{
			this.fadeColor = new Color(1f, 1f, 1f, 1f - hpPercentage);
		}
		if (hpPercentage <= 0.2f)
		{
			this.fadeEnd = new Color(1f, 1f, 1f, 0.5f);
		}
		else if (hpPercentage <= 0.5f)
		{
			this.fadeEnd = new Color(1f, 1f, 1f, 0.7f - hpPercentage);
		}
		else
		{
			this.fadeEnd = new Color(1f, 1f, 1f, 0f);
		}
		this.duration = 0.5f;
		this.counter = 1;
	}

	/// <summary>
	/// Changes only the resting alpha, using lower values than runHitEffect2: 0.3 at 20% HP or
	/// less, 0.5 - hp up to 50% (0.4 gives 0.1), and 0 above. processFade applies it even while the
	/// flash is disabled.
	/// </summary>
	public void updateFadeEnd(float hpPercentage)
	{
		if (hpPercentage <= 0.2f)
		{
			this.fadeEnd = new Color(1f, 1f, 1f, 0.3f);
		}
		else if (hpPercentage <= 0.5f)
		{
			this.fadeEnd = new Color(1f, 1f, 1f, 0.5f - hpPercentage);
		}
		else
		{
			this.fadeEnd = new Color(1f, 1f, 1f, 0f);
		}
	}

	public void stopHitEffect()
	{
		// Returns early when both colours are already transparent white.
		if (this.fadeEnd == this.fadeStart && this.fadeStart == new Color(1f, 1f, 1f, 0f))
		{
			return;
		}
		this.fadeEnd = (this.fadeStart = new Color(1f, 1f, 1f, 0f));
		this.enableHitNotice = false;
	}

	private void FixedUpdate()
	{
		this.processComboAnimation();
		// Item cooldown pauses during STATUS_PAUSE and runs faster with the SkillQuickHand
		// multiplier.
		if (Game.getInstance().myGameStatus != Game.STATUS_PAUSE && this.myItemCDTimer > 0f)
		{
			this.myItemCDTimer -= Time.deltaTime * MainChar.getInstance().myCharStat.SkillQuickHand;
		}
		for (int i = 0; i < 3; i++)
		{
			// Only the first running banner timer is counted down, so queued banners each play
			// their full 2 seconds in turn.
			if (this.LevelUpTimer[i] > 0f)
			{
				this.LevelUpTimer[i] -= Time.deltaTime;
				break;
			}
		}
		// The direction is checked before stepping, so AlphaFade may cross a bound by one step
		// before it turns.
		if (this.AlphaFade <= 0.7f)
		{
			this.fadeinmode = false;
		}
		else if (this.AlphaFade >= 1f)
		{
			this.fadeinmode = true;
		}
		if (this.fadeinmode)
		{
			this.AlphaFade -= Time.deltaTime;
		}
		else
		{
			this.AlphaFade += Time.deltaTime;
		}
	}

	private bool isWithinRect(Rect rect, Vector2 pos)
	{
		// Flips the touch y, which counts up from the screen bottom, into GUI's top-down y before
		// the test; with a screen height of 768, a touch at y 700 tests GUI y 68.
		return pos.x >= rect.x && pos.x <= rect.x + rect.width && (float)Screen.height - pos.y >= rect.y && (float)Screen.height - pos.y <= rect.y + rect.height;
	}

	public void startScript(int ScriptEventID)
	{
		// Puts the character in its idle animation, then shows the subtitle sequence for the event
		// id.
		MainChar.getInstance().idleAnim();
		this.myUiSubClass.initDisplaySubTitle(ScriptEventID);
		this.myUiSubClass.isShowFlag = true;
		this.myUiSubClass.show();
	}

	public void runGameOverScreen()
	{
		// Ignored while the clear screen is active; otherwise it resets the fade and freezes the
		// game, and OnGUI draws this overlay while the status is game-over or game-clear.
		if (this.isGameClear)
		{
			return;
		}
		this.myFadeValue = 0f;
		this.isGameOver = true;
		Game.getInstance().freezeGame();
		this.isGameClear = false;
	}

	private void drawGameOverScreen()
	{
		// The fade rises by 1 per OnGUI call rather than per second, so it takes 255 calls to
		// reach full opacity.
		if (this.myFadeValue < 255f)
		{
			this.myFadeValue += 1f;
			if (this.myFadeValue > 255f)
			{
				this.myFadeValue = 255f;
			}
		}
		GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, this.myFadeValue / 255f);
		GUI.DrawTexture(this.myRect_BlackBG, UIInterface.getInstance().myTex_blackScreen);
		GUI.DrawTexture(this.myRect_Banner, this.myTex_GameOver);
		GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 1f);
		// A full-screen invisible button accepts input only after the fade completes; the first
		// click flags the death and restarts the game.
		if (this.myFadeValue >= 255f)
		{
			if (GUI.Button(this.myRect_BlackBG, string.Empty, GUIStyle.none) && !this.myIsEndClicked)
			{
				Game.getInstance().isCharDie = true;
				Game.getInstance().ReStartGame();
				this.myIsEndClicked = true;
			}
			GUI.DrawTexture(this.myRect_continue, this.myTex_continue);
		}
	}

	public void runGameClearScreen()
	{
		// Ignored while the game-over screen is active.
		if (this.isGameOver)
		{
			return;
		}
		this.myFadeValue = 0f;
		this.isGameOver = false;
		Game.getInstance().freezeGame();
		this.isGameClear = true;
	}

	private void drawGameClearScreen()
	{
		if (this.myFadeValue < 255f)
		{
			this.myFadeValue += 1f;
			if (this.myFadeValue > 255f)
			{
				this.myFadeValue = 255f;
			}
		}
		GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, this.myFadeValue / 255f);
		GUI.DrawTexture(this.myRect_BlackBG, UIInterface.getInstance().myTex_blackScreen);
		GUI.DrawTexture(this.myRect_Banner, this.myTex_GameClear);
		GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 1f);
		if (this.myFadeValue >= 255f)
		{
			// After the fade, the first click advances to the next stage; myIsEndClicked blocks
			// any further clicks.
			if (GUI.Button(this.myRect_BlackBG, string.Empty, GUIStyle.none) && !this.myIsEndClicked)
			{
				Game.getInstance().PassStage();
				this.myIsEndClicked = true;
			}
			GUI.DrawTexture(this.myRect_continue, this.myTex_continue);
		}
	}

	private void drawSKillBtn(Rect skillRect, int index)
	{
		int num = MainCharStat.getInstance().getEqSkill(index);
		// -1 marks an empty slot, which is drawn as a masked empty frame.
		if (num == -1)
		{
			GUI.DrawTexture(skillRect, this.myTex_Empty);
			GUI.DrawTexture(skillRect, this.myTex_Mask);
			return;
		}
		Skill skillByID = SkillManager.getInstance().getSkillByID(num);
		// Skill type 0 gets the melee background, and any other type the gun background; the icon
		// is indexed by skill ID.
		if (skillByID.getMyType() == 0)
		{
			GUI.DrawTexture(skillRect, this.myTex_SkillMel);
		}
		else
		{
			GUI.DrawTexture(skillRect, this.myTex_SkillGun);
		}
		GUI.DrawTexture(skillRect, UIInterface.getInstance().myTex_SkillIcon[num]);
		// During cooldown the button is fully masked, and a second mask is drawn starting 1 -
		// timerPercentage of the height down. A timer percentage of 0.75, for example, starts it a
		// quarter of the way down.
		if (skillByID.isSkillCoolDown())
		{
			GUI.DrawTexture(skillRect, this.myTex_Mask);
			float num2 = skillByID.getTimerPercentage();
			num2 = 1f - num2;
			Rect position = new Rect(skillRect.x, skillRect.y + num2 * skillRect.height, skillRect.width, skillRect.height);
			GUI.DrawTextureWithTexCoords(position, this.myTex_Mask, new Rect(0f, -num2, 1f, 1f));
		}
		else if (MainChar.getInstance().playingSpSkill || MainChar.getInstance().myCharStat.myCurrPP < skillByID.getPP(skillByID.getLevel()))
		{
			GUI.DrawTexture(skillRect, this.myTex_Mask);
		}
	}

	private bool IsEnableTouchItem(Consumable item)
	{
		// While status 12 is active, items whose effect type is 9, 11, 13, 14 or 19 are blocked.
		if (MainCharStat.getInstance().myStatusManager.isStatusActivate(12))
		{
			StatusRes.Status_Info statusInfoByID = StatusRes.getInstance().getStatusInfoByID(item.myEffID);
			if (statusInfoByID.myType == 9 || statusInfoByID.myType == 11 || statusInfoByID.myType == 13 || statusInfoByID.myType == 14 || statusInfoByID.myType == 19)
			{
				return false;
			}
		}
		return true;
	}

	private void drawItemBtn()
	{
		Consumable consumable = MainCharStat.getInstance().getEqList()[UIInventory.UI_CONSUM] as Consumable;
		GUI.DrawTexture(this.myRect_itemFrame, this.myTex_Empty);
		// Item id "m009" gets only the masked empty frame and no quantity.
		if (consumable.itemID.CompareTo("m009") == 0)
		{
			GUI.DrawTexture(this.myRect_itemFrame, this.myTex_Mask);
			return;
		}
		GUI.DrawTexture(this.myRect_itemFrame, consumable.getBtnTexture());
		this.myIsEnableTouchItem = true;
		// A blocked item restarts a 0.2 s cooldown on every draw, which keeps the mask up and
		// touches refused until the block ends.
		if (!this.IsEnableTouchItem(consumable))
		{
			this.myItemCDTimer = (this.myMaxCDTimer = 0.2f);
			this.myIsEnableTouchItem = false;
		}
		if (this.myItemCDTimer > 0f)
		{
			GUI.DrawTexture(this.myRect_itemFrame, this.myTex_Mask);
			// Fraction of the cooldown elapsed; with a maximum of 4 and 3 left it is 0.25, and the
			// second mask starts a quarter of the way down.
			float num = (this.myMaxCDTimer - this.myItemCDTimer) / this.myMaxCDTimer;
			Rect position = new Rect(this.myRect_itemFrame.x, this.myRect_itemFrame.y + num * this.myRect_itemFrame.height, this.myRect_itemFrame.width, this.myRect_itemFrame.height);
			GUI.DrawTextureWithTexCoords(position, this.myTex_Mask, new Rect(0f, -num, 1f, 1f));
		}
		GUI.BeginGroup(this.myRect_itemFrame);
		// The quantity label is a zero-sized rect centred at (120, 125) inside the item frame
		// group.
		Rect position2 = GlobalRes.scaleByPhone(new Rect(120f, 125f, 0f, 0f));
		GUI.Label(position2, string.Empty + consumable.myQuantity, UIInterface.getInstance().getFont(new Color(1f, 1f, 1f, 1f), TextAnchor.MiddleCenter, 60));
		GUI.EndGroup();
	}

	public void runLevelupAnimation(int i)
	{
		// Starts a 2-second banner for index i; the timers queue in FixedUpdate.
		this.LevelUpTimer[i] = 2f;
	}

	private void drawLevelup(int i)
	{
		GUI.DrawTexture(this.myRect_Levelup[i], this.myTex_Levelup[i]);
	}

	public bool isTouchSkill(int index, Vector2 pos)
	{
		// Uses UIInterface's hit-test rather than this class's private one.
		return UIInterface.getInstance().isWithinRect(this.myRect_skill[index], pos);
	}

	public void touchSkillEvent(int index)
	{
		// Ignored when HP is 0 or less, the slot is empty, or the skill is cooling down.
		if (MainCharStat.getInstance().myCurrHP <= 0)
		{
			return;
		}
		int num = MainCharStat.getInstance().getEqSkill(index);
		if (num == -1)
		{
			return;
		}
		Skill skillByID = SkillManager.getInstance().getSkillByID(num);
		if (skillByID.isSkillCoolDown())
		{
			return;
		}
		skillByID.useSkill();
	}

	public bool isTouchItem(Vector2 pos)
	{
		// False while drawItemBtn has marked the current item as blocked.
		return this.myIsEnableTouchItem && UIInterface.getInstance().isWithinRect(this.myRect_itemFrame, pos);
	}

	public void touchItemEvent()
	{
		if (MainCharStat.getInstance().myCurrHP <= 0)
		{
			return;
		}
		Consumable consumable = MainCharStat.getInstance().getEqList()[UIInventory.UI_CONSUM] as Consumable;
		if (consumable.itemID.CompareTo("m009") == 0)
		{
			return;
		}
		if (this.myItemCDTimer <= 0f)
		{
			// When useItem returns false, the slot is replaced with ItemRes's default consumable.
			// The cooldown still starts from the old item's myCoolDown either way.
			if (!consumable.useItem())
			{
				MainCharStat.getInstance().getEqList()[UIInventory.UI_CONSUM] = ItemRes.getInstance().getDeflautItem(ItemRes.ITEM_CONSUMABLE);
			}
			this.myItemCDTimer = (this.myMaxCDTimer = consumable.myCoolDown);
		}
	}
}
