/*
 * Runs the character status screen: a frame with an exit button and four tabs (inventory, skill,
 * quest, setting), each showing one of four sub-menus, plus a registry of other menu components on
 * the same GameObject that it draws on every GUI pass. PreLoad lays out the button rectangles,
 * collects the sibling components and preloads them. show and hide then switch the camera light
 * and the active tab, and show freezes the game. OnGUI handles clicks, gated on touch, tutorial
 * flags and pending dialogs, and exitMenu resumes the game.
 */
using UnityEngine;

public class UICharStatus : UIMenu
{
	/// <summary>
	/// Tab indices 0–3 select slots in subMenu, tex_Tag_OFF, tex_Tag_ON and myBtnTex_Tag. They are
	/// a separate numbering from the public menu ids below.
	/// </summary>
	private static int UI_INVENTORY = 0;
	private static int UI_SKILL = 1;
	private static int UI_QUEST = 2;
	private static int UI_SETTING = 3;
	
	/// <summary>
	/// Slots in myMenuList, filled by setUIClass; together with ITM = 0 they cover indices 0 to 11
	/// of the twelve-slot array. They also serve as modes, as in UIInventory.setMode(INV).
	/// </summary>
	public static int SKI = 1;
	public static int CHR = 2;
	public static int REC = 3;
	public static int SHP = 4;
	public static int INV = 5;
	public static int QUE = 6;
	public static int SET = 7;
	public static int COL = 8;
	public static int ITU = 9;
	public static int DIA = 10;
	public static int TUT = 11;
	
	/// <summary>
	/// Tab index (0–3) of the sub-menu being shown; it starts on the inventory tab and is shared by
	/// changeToMenu, enableSubMenu and OnGUI.
	/// </summary>
	public int currentMenu = 0;

    public Rect myTestRect;
    public Texture2D myTex_Exit;
    public Rect rectExit;

    /// <summary>
    /// Indexed by the UI_ tab constants. The OFF widths also size the tab rectangles in initPos, so
    /// these textures must be assigned before PreLoad.
    /// </summary>
    public Texture2D[] tex_Tag_OFF = new Texture2D[4];
    public Texture2D[] tex_Tag_ON = new Texture2D[4];

    public UIItemBag UIItemBagClass;
    public UIColorPanel UIColorPanelClass;
    public UICharacterStatistics UICharacterClass;

    public Texture2D myTex_NewIcon;
    public Rect rectSetting;
    public Rect RectNewIcon;
    public Rect rectQuest;
    public Rect rectSkill;
    public Rect rectInventory;

    /// <summary>
    /// Texture actually drawn for each tab; enableSubMenu and changeToMenu copy the ON or OFF
    /// texture into it.
    /// </summary>
    public Texture2D[] myBtnTex_Tag = new Texture2D[4];

    public GUIStyle btn_button;
	
	//-------------
	
	private float margin = 4.5f;

	public float dt = 0;

	public float _x = 0;
	public float _y = 0;
	public float _w = 0;	//width
	public float _h = 0;	//height

	public Rect myMenuRect;
	
	/// <summary>
	/// The four tab sub-menus, indexed UI_INVENTORY through UI_SETTING; PreLoad, show and hide
	/// expect every slot to be assigned.
	/// </summary>
	public UIMenu[] subMenu = new UIMenu[4];

	public int beAttStatus = 0;

    public Light camLight;

	/// <summary>
	/// Every menu component registered by setUIClass; drawProcess draws each one whose isAbleToDraw
	/// is set, in index order.
	/// </summary>
	private UIMenu[] myMenuList = new UIMenu[12];
	public static int ITM = 0;

	private UIInventory invClass = null;
    private UITutorial myUITutorialClass = null;
	
	//----------------------------------------------------
	//called only on first start
	public override void PreLoad()
	{
		// Layout runs first because setUIClass hands myMenuRect to the inventory.
		initPos();
		init();

		// These cached components are checked by OnGUI for in-progress color or item bag additions
		// and for unconfirmed attribute points.
		UIItemBagClass = gameObject.GetComponent<UIItemBag>() as UIItemBag;
		UIColorPanelClass= gameObject.GetComponent<UIColorPanel>() as UIColorPanel;
		UICharacterClass = gameObject.GetComponent<UICharacterStatistics>() as UICharacterStatistics;

		setUIClass();

		myUITutorialClass = gameObject.GetComponent<UITutorial>();

		for(int i = 0 ; i < subMenu.Length ; i ++) {
			subMenu[i].PreLoad();
		}
	}
	
	/// <summary>
	/// Fills myMenuList with components from this GameObject, one per id constant, and caches the
	/// inventory as invClass sized to the full menu rectangle. A missing component leaves its slot
	/// null and is skipped for PreLoad, but the inventory cast and setRect need a UIInventory to be
	/// present.
	/// </summary>
	private void setUIClass() {
		myMenuList[INV] = gameObject.GetComponent<UIInventory>() as UIInventory;
		invClass = (UIInventory)myMenuList[INV];
		invClass.setRect(myMenuRect);

		myMenuList[SKI] = gameObject.GetComponent<UISkill>() as UISkill;
		myMenuList[CHR] = gameObject.GetComponent<UICharacterStatistics>() as UICharacterStatistics;
		myMenuList[REC] = gameObject.GetComponent<UIPlayerRecord>() as UIPlayerRecord;
		myMenuList[ITM] = gameObject.GetComponent<UIItemBag>() as UIItemBag;
		myMenuList[SHP] = gameObject.GetComponent<UIShop>() as UIShop;
		myMenuList[QUE] = gameObject.GetComponent<UIQuestMenu>() as UIQuestMenu;
		myMenuList[SET] = gameObject.GetComponent<UISetting>() as UISetting;
		myMenuList[DIA] = gameObject.GetComponent<UIDialog>()  as UIDialog;
		myMenuList[COL] = gameObject.GetComponent<UIColorPanel>() as UIColorPanel;
		myMenuList[ITU] = gameObject.GetComponent<UIItemUpgrade>() as UIItemUpgrade;
		myMenuList[TUT] = gameObject.GetComponent<UITutorial>() as UITutorial;

		for(int i = 0 ; i < myMenuList.Length ; i++) {
			if(myMenuList[i] != null) {
				//for init PreLoad
				myMenuList[i].PreLoad();
			}
		}
	}
	
	private void initPos()
	{
        // Buttons sit right-aligned at y = 20 in a 2048-wide layout, each shifted left by its own
        // texture width plus margin, times its slot number. With every texture 200 wide: exit 2048
        // − 204.5 = 1843.5, setting 1639, quest 1434.5, skill 1230, inventory 1025.5. All rects
        // pass through GlobalRes.scaleByPhone, with myMenuRect anchored at the centre.
        myMenuRect = GlobalRes.scaleByPhone(new Rect(0, 0, 2048, 1536), TextAnchor.MiddleCenter);
        rectExit = GlobalRes.scaleByPhone(new Rect(2048 - (myTex_Exit.width + margin) * 1, 20, myTex_Exit.width, myTex_Exit.height));
        
        rectSetting = GlobalRes.scaleByPhone(new Rect(2048 - (tex_Tag_OFF[UI_SETTING].width + margin) * 2, 20, tex_Tag_OFF[UI_SETTING].width, tex_Tag_OFF[UI_SETTING].height));
        rectQuest = GlobalRes.scaleByPhone(new Rect(2048 - (tex_Tag_OFF[UI_QUEST].width + margin) * 3, 20, tex_Tag_OFF[UI_QUEST].width, tex_Tag_OFF[UI_QUEST].height));
        rectSkill = GlobalRes.scaleByPhone(new Rect(2048 - (tex_Tag_OFF[UI_SKILL].width + margin) * 4, 20, tex_Tag_OFF[UI_SKILL].width, tex_Tag_OFF[UI_SKILL].height));
        rectInventory = GlobalRes.scaleByPhone(new Rect(2048 - (tex_Tag_OFF[UI_INVENTORY].width + margin) * 5, 20, tex_Tag_OFF[UI_INVENTORY].width, tex_Tag_OFF[UI_INVENTORY].height));
        // The new-icon badge uses fixed coordinates rather than the computed skill tab position.
        RectNewIcon = GlobalRes.scaleByPhone(new Rect(1644.5f, 11f, 51.6f, 57.2f));
	}

	//------------------
	public void activateMenu(bool flag) {
		// Only the true case freezes the game; hiding does not resume it, which is left to
		// exitMenu.
		enableSubMenu(flag);

		if(flag) {
			Game.getInstance().freezeGame();
		}
	}
	
	public void changeToMenu(int menuId) {
		
		//if this menu is current, return
		if(currentMenu == menuId) {	return; }
		// menuId must be a tab index 0–3; an empty slot leaves the current tab showing.
		if(subMenu[menuId] == null) { return; }
		
		//disable current
		subMenu[currentMenu].hide();
		// The old tab is hidden and its button turned off before the new one is shown and lit.
		myBtnTex_Tag[currentMenu] = tex_Tag_OFF[currentMenu];
		
		//enable next
		subMenu[menuId].show();
		
		//change current
		currentMenu = menuId;
		myBtnTex_Tag[currentMenu] = tex_Tag_ON[currentMenu];
	}
	
	public void enableSubMenu(bool flag) {
		// All four buttons are reset so that only currentMenu is lit when flag is true and none
		// are lit when it is false. Only the current sub-menu is then shown or hidden; the others
		// keep the state changeToMenu left them in.
		for(int i = 0 ; i < 4 ; i ++) {
			if(flag && i == currentMenu) {
				myBtnTex_Tag[i] = tex_Tag_ON[i];
			}
			else {
				myBtnTex_Tag[i] = tex_Tag_OFF[i];
			}
		}
		
		//enable the current one
		if(flag) {
			subMenu[currentMenu].show();
		}
		else {
			subMenu[currentMenu].hide();
		}
	}

    void OnGUI() {

        // Unity may call OnGUI several times per frame, and each GUI.Button returns true only on
        // the pass that handles the click. Rects inside the group are relative to myMenuRect, and
        // the early returns on disabled touch end the handler before the later buttons are
        // processed.
        GUI.BeginGroup(myMenuRect);

        GUI.DrawTexture(rectExit, myTex_Exit);

        // Exit is ignored while a new color or item bag is being added, although its icon is still
        // drawn above.
        if (UIColorPanelClass.addingNewColor==false && UIItemBagClass.addingNewItemBag==false)
        {
            if (GUI.Button(rectExit, string.Empty, btn_button) && invClass.isItemUpHere == false)
            {
                if (!Game.getInstance().enableTouch)
                    return;
                // With unassigned attribute points, a confirm dialog appears instead of leaving;
                // its text is Japanese when Game's language code is "ja" and English otherwise.
                if (UICharacterClass.isEnableConfirm() == true)
                {
                    string content;
					if(Game.getInstance().myLanguage == "ja") {
						content = "属性ポイントの確認が完了していません。このページを離れるとこれまでの属性の設定がリセットされます。よろしいですか？";
					}else{
						content = "Attribute points unconfirmed! Leaving this page now will reset all assigned attribute points. Confirm leaving?";
					}
                    UICharacterClass.showConfirmDialog(content, 52, true);
                }
                else
                { 
                    // A pending save runs before the menu closes, and the flag is cleared first.
                    if (Game.getInstance().isNeedSaveFlag == true)
                    {
                        Game.getInstance().isNeedSaveFlag = false;
                        Game.getInstance().UICPoint.showMyDialog();
                        Game.getInstance().UICPoint.ResetSaveData();
                        Game.getInstance().UICPoint.SavingGame();
                    }
                    // Leaving the menu turns off all four kinds of ad.
                    exitMenu();
                    AdvertisementManager.getInstance().setShowHouseAds(false);
                    AdvertisementManager.getInstance().setShowDialogAds(false);
                    AdvertisementManager.getInstance().setShowIconAds(false);
                    AdvertisementManager.getInstance().setShowBanner(false);
                }
                SoundManager.getInstance().playSound("UI_16");
            }
        }
        GUI.DrawTexture(rectSetting, myBtnTex_Tag[UI_SETTING]);
        if (GUI.Button(rectSetting, string.Empty, btn_button))
        {
            // Every tab click needs invClass.isTouchEnable and Game.enableTouch. Setting is the
            // only tab that shows the banner, lowered.
            if (invClass.isTouchEnable())
            {
				if(!Game.getInstance().enableTouch)
					return;
                settingMenu();
                SoundManager.getInstance().playSound("UI_07");
                AdvertisementManager.getInstance().setShowHouseAds(false);
                AdvertisementManager.getInstance().setShowDialogAds(false);
                AdvertisementManager.getInstance().setShowIconAds(false);
                AdvertisementManager.getInstance().setShowBanner(true);
                AdvertisementManager.getInstance().setBannerDown();
            }
        }
        
        GUI.DrawTexture(rectQuest, myBtnTex_Tag[UI_QUEST]);

        if (GUI.Button(rectQuest, string.Empty, btn_button))
        {
            if (invClass.isTouchEnable())
            {
				// During tutorial step FLAG_0034 the quest tab stays clickable even with touch
				// disabled, and the click advances myUITutorialCourt.
				if(!Game.getInstance().enableTouch && Game.getInstance().myTutiral.checkTutorialFlag() != TutorialClass.FLAG_0034) {
					return;
				}
				if(Game.getInstance().myTutiral.checkTutorialFlag() == TutorialClass.FLAG_0034) {
					Game.getInstance().myUITutorialCourt++;
				}
                questMenu();
                SoundManager.getInstance().playSound("UI_07");
                AdvertisementManager.getInstance().setShowHouseAds(false);
                AdvertisementManager.getInstance().setShowDialogAds(false);
                AdvertisementManager.getInstance().setShowIconAds(false);
                AdvertisementManager.getInstance().setShowBanner(false);
            }
        }

        GUI.DrawTexture(rectSkill, myBtnTex_Tag[UI_SKILL]);
        // The badge shows on the skill tab while unspent skill points exist.
        if (MainCharStat.getInstance().getSkillPoint() > 0)
        {
            GUI.DrawTexture(RectNewIcon, myTex_NewIcon);

        }
        if (GUI.Button(rectSkill, string.Empty, btn_button))
        {
            if (invClass.isTouchEnable())
            {
				// Same tutorial bypass as the quest tab, for step FLAG_0014.
				if(!Game.getInstance().enableTouch && Game.getInstance().myTutiral.checkTutorialFlag() != TutorialClass.FLAG_0014) {
					return;
				}
				if(Game.getInstance().myTutiral.checkTutorialFlag() == TutorialClass.FLAG_0014) {
					Game.getInstance().myUITutorialCourt++;
				}
                skillMenu();
                SoundManager.getInstance().playSound("UI_07");
                AdvertisementManager.getInstance().setShowHouseAds(false);
                AdvertisementManager.getInstance().setShowDialogAds(false);
                AdvertisementManager.getInstance().setShowIconAds(false);
                AdvertisementManager.getInstance().setShowBanner(false);
            }
        }

        GUI.DrawTexture(rectInventory, myBtnTex_Tag[UI_INVENTORY]);
        if (GUI.Button(rectInventory, string.Empty, btn_button))
        {
            if (invClass.isTouchEnable())
            {
				if(!Game.getInstance().enableTouch) {
					return;
				}
                inventoryMenu();
                UIInventory inventory = (UIInventory)myMenuList[INV];
                inventory.setMode(INV);
                SoundManager.getInstance().playSound("UI_07");
                AdvertisementManager.getInstance().setShowHouseAds(false);
                AdvertisementManager.getInstance().setShowDialogAds(false);
                AdvertisementManager.getInstance().setShowIconAds(false);
                AdvertisementManager.getInstance().setShowBanner(false);
            }
        }

        GUI.EndGroup();

		// Registered menus draw after EndGroup, outside the tab group's coordinates; the tutorial
		// draws last so it lies on top.
		drawProcess();
		
		if(myUITutorialClass != null) {
			myUITutorialClass.Draw();
		}
	}

	private void drawProcess() {
		// Every slot is read directly, so every slot needs a component here.
		for(int i = 0 ; i < myMenuList.Length ; i ++) {
			if(myMenuList[i].isAbleToDraw) {
				myMenuList[i].Draw();
			}
		}
	}
	
	//enable, not destroy
	public override void show() {
		// The camera light goes on, then activateMenu re-lights the current tab and freezes the
		// game.
		base.show();
		
		camLight.enabled = true;
		
		activateMenu(true);
	}
	
	//disable, not destroy
	public override void hide() {
		base.hide();
		
		camLight.enabled = false;
		
		activateMenu(false);
	}
	
	//for process
	protected virtual void exitMenu() {
		// Resumes the game frozen by activateMenu(true). Like the tab handlers it is virtual, so
		// subclasses can replace it.
		Game.getInstance().reumeGame();

		Game.getInstance().switchCameraEvent(0);
		
		SoundManager.getInstance().playSound("UI_16");
	}
	
	protected virtual void settingMenu() {
		// The tab handlers only map to a UI_ index; OnGUI plays the sounds and sets the ads around
		// them.
		changeToMenu(UI_SETTING);
	}
	
	protected virtual void questMenu() {
		changeToMenu(UI_QUEST);
	}
	
	protected virtual void skillMenu() {
		changeToMenu(UI_SKILL);
	}
	
	protected virtual void inventoryMenu() {
		changeToMenu(UI_INVENTORY);
	}

	public void refleshUIModelHair() {
		// Forwards to the inventory's refleshChar and needs setUIClass to have run. The local
		// shares its name with the field and holds the same component.
		UIInventory invClass = (UIInventory)myMenuList[INV];
		invClass.refleshChar();
	}
}
