/*
 * Runs the character inventory screen as an immediate-mode GUI menu: a rotatable 3D preview model,
 * the equipment slots, the experience bar, the credit total and a detail panel for the selected
 * item. Draw is the per-frame entry point; it paints everything inside myInventoryRect and then
 * calls UITouchEventProcess, which reads the first touch and moves the selection and drag state
 * through touchEqIcon, touchMovingEvent and touchUpEvent. A press can start on an equipped slot,
 * or the selection can arrive from the bag or shop panels through selectItemFromOtherUI. The drop
 * point then decides whether the item is equipped, swapped, unequipped, sold, bought or discarded.
 * Destructive and shop actions open a UIDialog, which answers through ConfirmEvent or CancelEvent.
 * itemSelected, mySelectedUI_ID, isItemSelectHere and currentSelectedItem form the shared
 * selection state that nearly every method reads or resets.
 */
using UnityEngine;

public class UIInventory : UIMenu {
	
	public Texture2D myTex_addCredit;
	/// <summary>
	/// Screen area of the add-credit button; it is both drawn and hit-tested in Draw.
	/// </summary>
	private Rect myRect_addCredit;
	
	//****************** for item bar **********************
	public Texture2D img_expBar;
	//******************** for custom ******************
	public Texture2D myTex_ColorBG;
	//*****************************************************
	
	public Texture2D[] btn_CharUITex = new Texture2D[ 8 ];
	/// <summary>
	/// Frame texture currently shown for each slot, indexed by the UI_* constants: the placeholder
	/// from btn_CharUITex when the slot is empty, or a rarity frame from the bag when it holds an
	/// item.
	/// </summary>
	private Texture2D[] btn_CharUIBtn = new Texture2D[ 8 ];
	/// <summary>
	/// Icon of the item equipped in each slot, or null when the slot holds the default item.
	/// </summary>
	private Texture2D[] btn_CharUIItemIcon = new Texture2D[ 8 ];
	/// <summary>
	/// Per-slot switch that lets drawCharUiBtn paint the item icon; it is cleared when a slot is
	/// emptied and set again whenever a slot is selected here.
	/// </summary>
	private bool[] isItmIconDisplay = new bool[ 8 ];
	public Texture2D myTex_CharBox;
	private Rect rectCharBox;
	public Texture2D myTex_DecsBox;
	private Rect rectDecsBox;
	public Texture2D myTex_Credit;
	private Rect rectCredit;
	/// <summary>
	/// Hit and draw rectangles for the eight slots, in the same index order as the UI_* constants;
	/// initPos fills every entry.
	/// </summary>
	private Rect[] RectCharUIBtn = new Rect[8];
	/// <summary>
	/// Copy of the starting rectangles for the six equipment slots; the consumable and bin entries
	/// are never filled.
	/// </summary>
	private Rect[] RectCharUIBtnOrg = new Rect[8];
	/// <summary>
	/// Placeholder text that Start replaces with the stored character name.
	/// </summary>
	private string characterName = "CHARACTER NAME";
	
	public UICharacterStatistics statusMenuClass;
	public UIPlayerRecord playerRecordClass;
	public UIItemBag itemBagClass;
	public UIShop shopClass;
	public UIColorPanel colorPanelClass;
	public UITutorial tutorialClass;
	
	/// <summary>
	/// Rectangle built every frame in Draw from the tuning fields _x, _y, _w and _h below.
	/// </summary>
	public Rect rectTest;
	public float _x;
	public float _y;
	public float _w;
	public float _h;
	
	/// <summary>
	/// Slot indices shared by the equipment list, the slot arrays and the drop targets; UI_SHOP is
	/// only a drop-target id and has no entry in the slot arrays.
	/// </summary>
	public static int UI_MELEE = 0;
	public static int UI_RANGE = 1;
	public static int UI_HELM = 2;
	public static int UI_ARMOR = 3;
	public static int UI_ACC_1 = 4;
	public static int UI_ACC_2 = 5;
	public static int UI_CONSUM = 6;
	public static int UI_BIN = 7;
	public static int UI_SHOP = 8;
	
	private UICharacterModel modelClass;
	public UICharStatus MainUIClass;
	private Rect myInventoryRect;
	
	/// <summary>
	/// -1 means nothing is selected; otherwise it is a slot index when isItemSelectHere is true, or
	/// an index supplied by another panel through selectItemFromOtherUI.
	/// </summary>
	public int itemSelected = -1;
	
	public GUIStyle btn_button;
	
	/// <summary>
	/// Current sub-mode of the screen; drawReCraftButton and the upgrade and colour touches act
	/// only when it equals UICharStatus.SHP.
	/// </summary>
	private int myModeID = UICharStatus.INV;
	/// <summary>
	/// True when the selection started on one of this screen's equipment slots rather than in the
	/// bag or shop.
	/// </summary>
	public bool isItemSelectHere = false;
	/// <summary>
	/// Identifies the panel that owns the current selection (INV, ITM or SHP from UICharStatus), or
	/// -1; touchUpEvent branches on it.
	/// </summary>
	private int mySelectedUI_ID;
	private Item currentSelectedItem;
	private Rect rectUIModelArea;
	private Rect myRect_CharUIArea;
	
	/// <summary>
	/// Last pointer position used to compute drag and rotation deltas; Y is stored flipped
	/// (Screen.height - y) so it matches GUI coordinates, whose origin is at the top left.
	/// </summary>
	public float orgMousePosX = -1;
	public float orgMousePosY = -1;
	
	/// <summary>
	/// Set when a press lands on the model area; while it is set, moves rotate the model and the
	/// next release only clears it.
	/// </summary>
	private bool isEnalbeRotateModel = false;
	
	/// <summary>
	/// Either of these flags disables all touch handling through isTouchEnable.
	/// </summary>
	public bool isDialogHere = false;
	public bool isItemUpHere = false;
	
	public static int DIALOG_NULL;
	public static int DIALOG_REMOVE = 1;
	public static int DIALOG_REMOVE_EQUIP = 2;
	public static int DIALOG_SHOP_SELL = 3;
	public static int DIALOG_SHOP_BUY = 4;
	public static int DIALOG_SOLD_QUEST_ITEM = 5;
	public static int DIALOG_REMOVE_SHOP_ITEM = 6;
	/// <summary>
	/// Dialog id that ConfirmEvent and CancelEvent switch on; it is set just before each dialog
	/// opens.
	/// </summary>
	private int selectedDialog = -1;
	/// <summary>
	/// Item held for the remove and character-change dialogs until ConfirmEvent acts on it.
	/// </summary>
	private Item removeItem;
	
	private UIDialog dialogClass;
	
	public UIItemUpgrade uiItemUpgrade;
	
	/// <summary>
	/// True while an item is being dragged; the press handler in UITouchEventProcess is skipped
	/// while it is set.
	/// </summary>
	public bool isClickItem = false;
	public bool isMoving = false;
	/// <summary>
	/// Floating image of the dragged item; it is drawn only while myTex_selectedItem is non-null,
	/// and unSelectItem resets both fields.
	/// </summary>
	private Rect myRect_selectedItem = new Rect(0,0,0,0);
	private Texture2D myTex_selectedItem = null;
	
	public GUISkin	mySkin;
	
	public Texture2D myTex_itemUpgrade;
	public Texture2D myTex_itemUpgradeOn;
	private Rect myRect_itemUpgrade;
	public Texture2D myTex_itemColor;
	private Rect myRect_itemColor;
	
	public Texture2D myTex_CreditIcon;
	
	private Color red = new Color(1.0f,0.0f,0.0f,1.0f);
	private Color green = new Color(0.0f,1.0f,0.0f,1.0f);
	
	public Material myMat;
	/// <summary>
	/// True while the colour panel is open; drops, drags and deselect taps are ignored while it is
	/// set.
	/// </summary>
	private bool isShowColPanel = false;
	/// <summary>
	/// 1x1 texture that drawRect repaints to fill the colour swatch.
	/// </summary>
	private Texture2D texture;
	public Texture2D myTex_creditLogo;
	private Rect myRect_creditLogo;
	
	public void setMode(int modeID){
		myModeID = modeID;
	}
	
	public bool getIsColorPanelShow(){
		return isShowColPanel;
	}
	
	// Use this for initialization
	void Start () {
		init();
		initTextrue();
		show();
		initPos();
		dialogClass = GetComponent<UIDialog>();
		
		characterName = MainCharStat.getInstance().myCharName;
		
		mySelectedUI_ID = -1;
	}
	
	public void setRect(Rect rect){
		// The stored rectangle is the tuning rectangle rectTest; the argument is not read.
		myInventoryRect = rectTest;
	}
	
	/// <summary>
	/// Shows the statistics panel and resets the screen to inventory mode with the bag visible; it
	/// does nothing while the shop is drawing.
	/// </summary>
	private void activateSubMenu(){
		
		if(shopClass.isAbleToDraw){
			return;
		}
		
		statusMenuClass.enabled = true;
		statusMenuClass.show();
		
		mySelectedUI_ID = -1;
		changeToInventory();
		setMode(UICharStatus.INV);
	}
	
	/// <summary>
	/// Creates the preview model once: the prefab is chosen by character class, spawned 4.2 units
	/// in front of this object and 0.61 units lower, and turned 270 degrees about Y.
	/// </summary>
	private void initCharacterModel(){

		if(modelClass == null){
			
			string path = "GameObject/Character/male_Menu";
			if(MainCharStat.getInstance().myClassID == GlobalRes.CLASS_SURVIVOR_ID){
				path = "GameObject/Character/female_Menu";
			}
			
			GameObject modelObj = (GameObject)Resources.Load(path);
			GameObject temp
				= (GameObject)Instantiate(modelObj, transform.position + (transform.forward * 4.2f) +  new Vector3 (0, -0.61f, 0), Quaternion.identity);
			temp.transform.localEulerAngles = new Vector3(0,270,0);
			modelClass = temp.GetComponent<UICharacterModel>();
			
			if(modelClass != null){
				modelClass.init();
			}
			
		}
		
	}

	/// <summary>
	/// Rebuilds slots 0 through UI_CONSUM from the character's equipment list; the bin slot is left
	/// alone. A slot holding the default item shows its placeholder frame and no icon, and any
	/// other slot shows the item's icon inside a frame chosen by its rarity level.
	/// </summary>
	private void updateEqList(){
		Item[] eqList = MainCharStat.getInstance().getEqList();
		
		for(int i = 0; i <= UI_CONSUM; i++){
			if(ItemRes.getInstance().isDefaultItem(eqList[i])){
				btn_CharUIItemIcon[i] = null;
				btn_CharUIBtn[i] = btn_CharUITex[i];
				isItmIconDisplay[i] = false;
			}else{
				btn_CharUIItemIcon[i] = eqList[i].getIconTexture();
				btn_CharUIBtn[i] = itemBagClass.myTex_ItemIconRare[eqList[i].myRareLevel];
				isItmIconDisplay[i] = true;
			}
		}
		
	}
	
	public void refleshChar(){
		modelClass.refleshHair();
	}
	
	/// <summary>
	/// Destroys the preview model and clears the reference so that show will create it again.
	/// </summary>
	private void deleteModel(){
		if(modelClass == null){
			return;
		}
		
		modelClass.destory();
		modelClass = null;
		
	}
	/// <summary>
	/// Starts every slot on its placeholder frame with no icon, and creates the swatch texture.
	/// </summary>
	private void initTextrue(){
		for(int i = 0; i< 8; i++){
			btn_CharUIBtn[i] = btn_CharUITex[i];
			btn_CharUIItemIcon[i] = null;
			isItmIconDisplay[i] = false;
		}
		
		texture = new Texture2D(1,1);
	}
	
	public Rect getBasePos(){
		return myInventoryRect;
	}
	/// <summary>
	/// Slot sizes come from the textures currently in btn_CharUIBtn, which show may already have
	/// switched to rarity frames. The positions are given in a fixed design layout and scaled
	/// through GlobalRes.
	/// </summary>
	private void initPos(){
		myInventoryRect = MainUIClass.myMenuRect;
		
		myRect_addCredit = GlobalRes.scaleByPhone(
			new Rect(1080f, 190f, 
					myTex_addCredit.width, myTex_addCredit.height)
		);
		
		rectCharBox = GlobalRes.scaleByPhoneiPad2(new Rect(312.5f, 10.5f, myTex_CharBox.width, myTex_CharBox.height));
		rectDecsBox = GlobalRes.scaleByPhoneiPad2(
			new Rect(
				(1024f-myTex_DecsBox.width)/2f+10f, 
				768-(myTex_DecsBox.height+40), 
				myTex_DecsBox.width, 
				myTex_DecsBox.height)
		);
		rectCredit = GlobalRes.scaleByPhone(new Rect(1170f, 165f, myTex_Credit.width, myTex_Credit.height));
		
		RectCharUIBtn[UI_MELEE] = GlobalRes.scaleByPhone(new Rect(715f, 280f, btn_CharUIBtn[UI_MELEE].width, btn_CharUIBtn[UI_MELEE].height));
		RectCharUIBtnOrg[UI_MELEE] = GlobalRes.scaleByPhone(new Rect(715f, 280f, btn_CharUIBtn[UI_MELEE].width, btn_CharUIBtn[UI_MELEE].height));
		
		RectCharUIBtn[UI_RANGE] = GlobalRes.scaleByPhone(new Rect(1255f, 280f, btn_CharUIBtn[UI_RANGE].width, btn_CharUIBtn[UI_RANGE].height));
		RectCharUIBtnOrg[UI_RANGE] = GlobalRes.scaleByPhone(new Rect(1255f, 280f, btn_CharUIBtn[UI_RANGE].width, btn_CharUIBtn[UI_RANGE].height));
		
		RectCharUIBtn[UI_HELM] = GlobalRes.scaleByPhone(new Rect(715f, 440f, btn_CharUIBtn[UI_HELM].width, btn_CharUIBtn[UI_HELM].height));
		RectCharUIBtnOrg[UI_HELM] = GlobalRes.scaleByPhone(new Rect(715f, 440f, btn_CharUIBtn[UI_HELM].width, btn_CharUIBtn[UI_HELM].height));
		
		RectCharUIBtn[UI_ARMOR] = GlobalRes.scaleByPhone(new Rect(1255f, 440f, btn_CharUIBtn[UI_ARMOR].width, btn_CharUIBtn[UI_ARMOR].height));
		RectCharUIBtnOrg[UI_ARMOR] = GlobalRes.scaleByPhone(new Rect(1255f, 440f, btn_CharUIBtn[UI_ARMOR].width, btn_CharUIBtn[UI_ARMOR].height));
		
		RectCharUIBtn[UI_ACC_1] = GlobalRes.scaleByPhone(new Rect(715f, 600f, btn_CharUIBtn[UI_ACC_1].width, btn_CharUIBtn[UI_ACC_1].height));
		RectCharUIBtnOrg[UI_ACC_1] = GlobalRes.scaleByPhone(new Rect(715f, 600f, btn_CharUIBtn[UI_ACC_1].width, btn_CharUIBtn[UI_ACC_1].height));
		
		RectCharUIBtn[UI_ACC_2] = GlobalRes.scaleByPhone(new Rect(1255f, 600f, btn_CharUIBtn[UI_ACC_2].width, btn_CharUIBtn[UI_ACC_2].height));
		RectCharUIBtnOrg[UI_ACC_2] = GlobalRes.scaleByPhone(new Rect(1255f, 600f, btn_CharUIBtn[UI_ACC_2].width, btn_CharUIBtn[UI_ACC_2].height));
		
		// The consumable rectangle uses the same position as UI_ACC_1; drawCharUiBtn never draws
		// the accessory slots.
		RectCharUIBtn[UI_CONSUM] = GlobalRes.scaleByPhone(new Rect(715f, 600f, btn_CharUIBtn[UI_CONSUM].width, btn_CharUIBtn[UI_CONSUM].height));
		RectCharUIBtn[UI_BIN] = GlobalRes.scaleByPhone(new Rect(1225f, 925f, btn_CharUIBtn[UI_BIN].width, btn_CharUIBtn[UI_BIN].height));
		
		myRect_CharUIArea = GlobalRes.scaleByPhone(new Rect(715f, 150f, 630f, 860f));
		rectUIModelArea = GlobalRes.scaleByPhone(new Rect(825f, 250f, 440f, 820f));
		
		myRect_itemUpgrade = GlobalRes.scaleByPhone(new Rect(715f, 753f, myTex_itemUpgrade.width, myTex_itemUpgrade.height));
		
		myRect_itemColor = GlobalRes.scaleByPhone(new Rect(1007f, 1227f, myTex_itemColor.width, myTex_itemColor.height));
		
		myRect_creditLogo = GlobalRes.scaleByPhone(new Rect(752f, 1253f, myTex_creditLogo.width, myTex_creditLogo.height));
	}
	
	/// <summary>
	/// Draws the whole screen inside a GUI group, so every rectangle here is relative to
	/// myInventoryRect. Touch handling runs only after EndGroup, so it uses the isAbleCust value
	/// computed by drawReCraftButton in the same frame.
	/// </summary>
	public override void Draw()
	{
		// for test
		rectTest = GlobalRes.scaleByPhone(new Rect(_x,_y,_w,_h));
		int exp = MainChar.getInstance().myCharStat.myExp;
		
		GUI.BeginGroup(myInventoryRect);
		
		GUI.DrawTexture(rectCharBox, myTex_CharBox);
		GUI.DrawTexture(rectDecsBox, myTex_DecsBox);
		GUI.DrawTexture(rectCredit, myTex_Credit);
		
		GUI.DrawTexture(myRect_addCredit, myTex_addCredit);
		// The add-credit button opens the in-app purchase dialog, but only while the item upgrade
		// panel is not drawing.
		if(GUI.Button(myRect_addCredit, string.Empty, btn_button)){
			if(!uiItemUpgrade.isAbleToDraw){
				Game.getInstance().isOpenIAP = true;
				Game.getInstance().myUIAppPurchaseInMenu.showMyDialog();
				SoundManager.getInstance().playSound("UI_07");
			}
		}
		
		for(int i = 0; i < GlobalRes.NUM_EQ; i++){
			drawCharUiBtn(i);
		}
		// The bin is drawn on its own because drawCharUiBtn is called only for the equipment
		// slots.
		GUI.DrawTexture(RectCharUIBtn[UI_BIN], btn_CharUIBtn[UI_BIN]);
		
		int expNeed = MainChar.getInstance().myCharStat.getExpNeed(MainChar.getInstance().myCharStat.myLevel);
		// Fraction of the current level already earned; for example, exp 30 with expNeed 120 gives
		// 0.25, so the bar is a quarter of its width and the texture coordinates show its left
		// quarter instead of squashing the whole image.
		float expPercentualBarSize = (float)exp / (float)expNeed;
		
		Rect r = GlobalRes.scaleByPhone( new Rect(807, 116.5f, 461, 5) );
		
		r.width = r.width * expPercentualBarSize;
		
		GUI.DrawTextureWithTexCoords(r, img_expBar, new Rect(0,0,expPercentualBarSize,1));
		
		//name box player
		GUI.Label(GlobalRes.scaleByPhone(new Rect(880,60, 0, 0)) ,  characterName , UIInterface.getInstance().getFont( new Color(255,255,255), TextAnchor.MiddleLeft, 35 ));
		
		//level box player
		GUI.Label(GlobalRes.scaleByPhone(new Rect(1243,60, 0, 0)) ,  "Lv "+MainChar.getInstance().myCharStat.myLevel , UIInterface.getInstance().getFont( new Color(255,255,255), TextAnchor.MiddleRight, 35 ));
		
		GUI.Label(GlobalRes.scaleByPhone(new Rect(862,95,242,0)), exp + " / " + expNeed, UIInterface.getInstance().getFont( new Color(255,255,255), TextAnchor.MiddleRight, 32 ));
		
		drawCredit(Game.getInstance().myCoin);
		
		// Paints the dragged item's icon and its rarity selection frame at the drag position.
		if(myTex_selectedItem != null){
			GUI.DrawTexture(myRect_selectedItem, myTex_selectedItem);
			GUI.DrawTexture(myRect_selectedItem, itemBagClass.myTex_ItemSelectRare[currentSelectedItem.myRareLevel]);
		}
		
		//myRect_itemUpgrade
		drawReCraftButton();
		
		drawItemInfo();
		
		GUI.EndGroup();
		
		UITouchEventProcess();
	}
	
	/// <summary>
	/// Set during Draw by drawReCraftButton and read by the touch handlers; it marks the selected
	/// item as one that can be recoloured or upgraded.
	/// </summary>
	protected bool isAbleCust = false;
	
	/// <summary>
	/// Shows the upgrade and colour controls only in shop mode. They are enabled when an item is
	/// selected, its category is not consumable, accessory, ingredient or shop item, and the
	/// selection did not come from the shop. The swatch and the lit upgrade icon appear only at a
	/// checkpoint, while isAbleCust is set even when not at a checkpoint.
	/// </summary>
	private void drawReCraftButton(){
		
		if(myModeID != UICharStatus.SHP)return;
		
		
		if(itemSelected != -1){
			if(currentSelectedItem.myCategory != ItemRes.ITEM_CONSUMABLE 
				&& currentSelectedItem.myCategory != ItemRes.ITEM_ACESSORIES
				&& currentSelectedItem.myCategory != ItemRes.ITEM_INGREDIENTS
				&& currentSelectedItem.myCategory != ItemRes.ITEM_SHOPITEM
				&& mySelectedUI_ID != UICharStatus.SHP
				){
				
				if(Game.getInstance().isInCheckPoint){
					GUI.DrawTexture(myRect_itemColor, myTex_itemColor);
					
					drawRect(myRect_itemColor, 
						currentSelectedItem.color[currentSelectedItem.mainColor]);
					
					GUI.DrawTexture(myRect_itemUpgrade, myTex_itemUpgradeOn);
				}
				
				isAbleCust = true;
				
			}else{
				// The disabled icon is drawn at half alpha, and the previous GUI.color is restored
				// so later drawing is not tinted.
				Color tempColor = GUI.color;
				GUI.color = new Color(tempColor.r, tempColor.g, tempColor.b, 0.5f);
				GUI.DrawTexture(myRect_itemUpgrade, myTex_itemUpgrade);
				GUI.color = tempColor;
				isAbleCust = false;
			}
		}else{
			Color tempColor = GUI.color;
			GUI.color = new Color(tempColor.r, tempColor.g, tempColor.b, 0.5f);
			GUI.DrawTexture(myRect_itemUpgrade, myTex_itemUpgrade);
			GUI.color = tempColor;
			isAbleCust = false;
		}
		
	}

	/// <summary>
	/// Draws the name and stats of the selected item. Equipment also shows its level and
	/// familiarity, and then the rarity, attack or resistances and bonus rows. The description,
	/// cost and consumable effect follow for every category.
	/// </summary>
	private void drawItemInfo(){
		if(itemSelected == -1){
			return;
		}
		if(currentSelectedItem.myName == null){
			return;
		}
		
		// This runs on each Draw call made while an item is selected, the tutorial flag equals 7
		// and the tutorial is active.
		if(Game.getInstance().myTutiral.checkTutorialFlag() == 7
			&& Game.getInstance().isInTutorial){
			Game.getInstance().enableTouch = true;
			Game.getInstance().myUITutorialCourt ++;
		}
		
		Rect r = GlobalRes.scaleByPhone(new Rect(758,1115,0,0));
		Rect r1 = GlobalRes.scaleByPhone(new Rect(758,1178,0,0));
		Rect r2 = GlobalRes.scaleByPhone(new Rect(_x,_y,_w,_h));
		Rect r3 = GlobalRes.scaleByPhone(new Rect(758,1205,0,0));
		
		if(currentSelectedItem.myCategory != ItemRes.ITEM_INGREDIENTS 
			&& currentSelectedItem.myCategory != ItemRes.ITEM_CONSUMABLE
			&& currentSelectedItem.myCategory != ItemRes.ITEM_QUEST
			&& currentSelectedItem.myCategory != ItemRes.ITEM_SHOPITEM
			){
			GUI.Label(r, currentSelectedItem.myName , UIInterface.getInstance().getFont(GlobalRes.RARE_COLOR[currentSelectedItem.myRareLevel], TextAnchor.UpperLeft, 34));
			GUI.Label(r1, "Lv " + currentSelectedItem.myLevel + "/" + currentSelectedItem.myMaxLevel , UIInterface.getInstance().getFont(GlobalRes.RARE_COLOR[currentSelectedItem.myRareLevel], TextAnchor.UpperLeft, 28));
			GUI.Label(r3, "( " + currentSelectedItem.myFamiliarity + "/" + currentSelectedItem.getExpNeed() + " ) " , UIInterface.getInstance().getFont(GlobalRes.RARE_COLOR[currentSelectedItem.myRareLevel], TextAnchor.UpperLeft, 28));
		}else{
			GUI.Label(r, currentSelectedItem.myName , UIInterface.getInstance().getFont(GlobalRes.RARE_COLOR[currentSelectedItem.myRareLevel], TextAnchor.UpperLeft, 34));
		}
			
		r.width = 355 * GlobalRes.uiScale;
		
		int minDmg = 0;
		int maxDmg = 0;
		float canSync = 0;
		
		if(currentSelectedItem.myCategory != ItemRes.ITEM_CONSUMABLE 
			&& currentSelectedItem.myCategory != ItemRes.ITEM_SHOPITEM
		){
		
			// The Y change is overwritten before r is used again, at the description step.
			r.y = 1160 * GlobalRes.uiScale;
			string msg = string.Empty;
			Rect r7 = GlobalRes.scaleByPhone(new Rect(758,1149,0,0));
			GUIStyle rareLevelStyle = UIInterface.getInstance().getFont(GlobalRes.RARE_COLOR[currentSelectedItem.myRareLevel], TextAnchor.UpperLeft, 24);
			rareLevelStyle.fontStyle = FontStyle.BoldAndItalic;
			if(Game.getInstance().myLanguage == "ja"){
				GUI.Label(r7 , ItemRes.RARE_NAME_JP[currentSelectedItem.myRareLevel] , rareLevelStyle);
			}else{
				GUI.Label(r7 , ItemRes.RARE_NAME[currentSelectedItem.myRareLevel] , rareLevelStyle);
			}
			rareLevelStyle.fontStyle = FontStyle.Bold;
			
			if(currentSelectedItem.myCategory == ItemRes.ITEM_MELEE
				|| currentSelectedItem.myCategory == ItemRes.ITEM_RANGE){
				
				Rect r4 = GlobalRes.scaleByPhone(new Rect(1116f,1160f,210f,0));
				Weapon w = (Weapon)currentSelectedItem;
				minDmg = w.getMinDamage();
				maxDmg = w.getMaxDamage();
				// Three-digit zero padding, so 7 and 45 show as "007 - 045".
				msg = string.Format("{0:000} - {1:000}", minDmg, maxDmg);
				
				if(Game.getInstance().myLanguage == "ja"){
					GUI.Label(r4, "攻撃 " , UIInterface.getInstance().getFont( GlobalRes.RARE_COLOR[ItemRes.RARE_NORMAL], TextAnchor.UpperLeft, 27 ));
				}else{
					GUI.Label(r4, "ATK " , UIInterface.getInstance().getFont( GlobalRes.RARE_COLOR[ItemRes.RARE_NORMAL], TextAnchor.UpperLeft, 27 ));
				}
				GUI.Label(r4, msg , UIInterface.getInstance().getFont( GlobalRes.RARE_COLOR[ItemRes.RARE_NORMAL], TextAnchor.UpperRight, 27 ));
			}
			
			minDmg = 0;
			maxDmg = 0;
			if(currentSelectedItem.myCategory == ItemRes.ITEM_HELM){
				Armor armor = (Armor)currentSelectedItem;
				// Helm resistances are cast to int, which truncates: 3.9 shows as "3".
				minDmg = (int) armor.getPResist();
				maxDmg = (int) armor.getMResist();
				Rect r5 = GlobalRes.scaleByPhone(new Rect(1116f, 1160f, 210f, 0));
				
				msg = string.Format("{0:0}", minDmg);
				GUI.Label(r5, "Phy.Reduce" , UIInterface.getInstance().getFont( GlobalRes.RARE_COLOR[ItemRes.RARE_NORMAL], TextAnchor.UpperLeft, 27 ));
				GUI.Label(r5, msg , UIInterface.getInstance().getFont( GlobalRes.RARE_COLOR[ItemRes.RARE_NORMAL], TextAnchor.UpperRight, 27 ));
				
				r5.y = 1190 * GlobalRes.uiScale;
				msg = string.Format("{0:0}", maxDmg);
				GUI.Label(r5, "Men.Reduce" , UIInterface.getInstance().getFont( GlobalRes.RARE_COLOR[ItemRes.RARE_NORMAL], TextAnchor.UpperLeft, 27 ));
				GUI.Label(r5, msg , UIInterface.getInstance().getFont( GlobalRes.RARE_COLOR[ItemRes.RARE_NORMAL], TextAnchor.UpperRight, 27 ));
				
			}else if(currentSelectedItem.myCategory == ItemRes.ITEM_ARMOR){
				Armor armor = (Armor)currentSelectedItem;
				// Armor resistances are scaled by 1000 and padded to two digits: 0.035 shows as
				// "35" and 0.005 as "05".
				float f1 = armor.getPResist() * 1000;
				float f2 = armor.getMResist() * 1000;
				Rect r5 = GlobalRes.scaleByPhone(new Rect(1116f, 1160f, 210f, 0));

				msg = string.Format("{0:00}", f1);
				GUI.Label(r5, "Phy.Resist " , UIInterface.getInstance().getFont( GlobalRes.RARE_COLOR[ItemRes.RARE_NORMAL], TextAnchor.UpperLeft, 27 ));
				GUI.Label(r5, msg , UIInterface.getInstance().getFont( GlobalRes.RARE_COLOR[ItemRes.RARE_NORMAL], TextAnchor.UpperRight, 27 ));
				
				r5.y = 1190 * GlobalRes.uiScale;
				msg = string.Format("{0:00}", f2);
				GUI.Label(r5, "Men.Resist " , UIInterface.getInstance().getFont( GlobalRes.RARE_COLOR[ItemRes.RARE_NORMAL], TextAnchor.UpperLeft, 27 ));
				GUI.Label(r5, msg , UIInterface.getInstance().getFont( GlobalRes.RARE_COLOR[ItemRes.RARE_NORMAL], TextAnchor.UpperRight, 27 ));
			}
			
			
			// Each non-zero bonus takes a new row 22 design units below the last, starting at
			// 1220. The row counter grows before the info id is checked, so a bonus whose id is
			// not positive still takes up a row.
			int r0Count = 0;
			Rect r6 = GlobalRes.scaleByPhone(new Rect(1116f,1160f + _y,210f,0));
			for(int i = 0 ; i < currentSelectedItem.myBonusValueList.Length ; i++){
				float bonus = currentSelectedItem.myBonusValueList[i];
				if(bonus != 0){
					
					canSync = bonus;
					
					r6.y = (1220 + (r0Count*22)) * GlobalRes.uiScale;
					r0Count++;
					
					ItemBonusRes.ItemBonusInfo optInfo = ItemBonusRes.getInstance().getItemBonusInfoByID(i);
					if(optInfo.id > 0){
						
						// 6 ~ 11 : 小数点第2位まで
						if(optInfo.id < 6)
							msg = ((int)canSync).ToString();
						else
							msg = string.Format("{0:0.00}", canSync);
						
						if(Game.getInstance().myLanguage == "ja"){
							GUI.Label(r6, optInfo.myName , UIInterface.getInstance().getFont( GlobalRes.RARE_COLOR[ItemRes.RARE_PERFECT], TextAnchor.UpperLeft, 20 ));
						}else{
							GUI.Label(r6, optInfo.myName , UIInterface.getInstance().getFont( GlobalRes.RARE_COLOR[ItemRes.RARE_PERFECT], TextAnchor.UpperLeft, 27 ));
						}
						GUI.Label(r6, msg , UIInterface.getInstance().getFont( GlobalRes.RARE_COLOR[ItemRes.RARE_PERFECT], TextAnchor.UpperRight, 27 ));
					}
				}
			}
			
		}
		
		//***********************
		GUI.skin = mySkin;
		
		r.y = 1315 * GlobalRes.uiScale;
		r.width = 341 * GlobalRes.uiScale;
		r.height = 160 * GlobalRes.uiScale;
		
		GUI.Label(r, currentSelectedItem.myDesc , UIInterface.getInstance().getFont( new Color(255,255,255), TextAnchor.UpperLeft, 25 ));
		
		
		r.x = 804 * GlobalRes.uiScale;
		r.y = 1265 * GlobalRes.uiScale;
		r.width = 120 * GlobalRes.uiScale;
		r.height = 0;
		
		GUI.DrawTexture(myRect_creditLogo,myTex_creditLogo);
		
		GUI.Label(r , currentSelectedItem.getCost().ToString() , UIInterface.getInstance().getFont( GlobalRes.RARE_COLOR[ItemRes.RARE_NORMAL], TextAnchor.UpperLeft, 32 ));
		
		/// ********************************
		// for consum
		
		r.x = 1114.3f * GlobalRes.uiScale;
		// The consumable effect block reuses r at the right-hand column of the detail box.
		r.y = 1155 * GlobalRes.uiScale;
		r.width = 220 * GlobalRes.uiScale;
		r.height = 160 * GlobalRes.uiScale;
		
		if(currentSelectedItem.myCategory == ItemRes.ITEM_CONSUMABLE){
			Consumable comsumItem = (Consumable)currentSelectedItem;
			StatusRes.Status_Info info = StatusRes.getInstance().getStatusInfoByID(comsumItem.myEffID);
			
			GUI.Label(r , info.myName , UIInterface.getInstance().getFont( GlobalRes.RARE_COLOR[ItemRes.RARE_NORMAL], TextAnchor.UpperLeft, 27 ));
			//value
			if(comsumItem.myEffID != 34){
				GUI.Label(r , info.myValue.ToString() , UIInterface.getInstance().getFont( GlobalRes.RARE_COLOR[ItemRes.RARE_NORMAL], TextAnchor.UpperRight, 27 ));
			}
			
		}
		
		/// ********************************
		
	}
	
	/// <summary>
	/// Only hides the bag; the colour panel itself is opened by changeToColorPanel.
	/// </summary>
	private void showColorPanel(){
		itemBagClass.hide();
	}
	private void showItemUpgradeMenu(){
		if(Game.getInstance().isInCheckPoint){
			uiItemUpgrade.show();
		}
	}
	
	/// <summary>
	/// Draws one slot as an icon with a frame over it, and skips both accessory slots. The icon is
	/// hidden for the slot being dragged so that only the floating copy shows. The frame switches
	/// to the rarity highlight for the selected slot while it is not moving.
	/// </summary>
	private void drawCharUiBtn(int UI_Id){
		if(UI_Id == UI_ACC_1 || UI_Id == UI_ACC_2){
			return;
		}
		
		Item[] tempEqList = MainChar.getInstance().getEqItemList();
		
		if(btn_CharUIItemIcon[UI_Id] != null && isItmIconDisplay[UI_Id]){
			if(isItemSelectHere){
				if(itemSelected == UI_Id && isMoving){
					;
				}else{
					GUI.DrawTexture(RectCharUIBtn[UI_Id], btn_CharUIItemIcon[UI_Id]);
				}
			}else{
				GUI.DrawTexture(RectCharUIBtn[UI_Id], btn_CharUIItemIcon[UI_Id]);
			}
		}
		
		if(isItemSelectHere){
			if(UI_Id == itemSelected && !isMoving){
				GUI.DrawTexture(RectCharUIBtn[UI_Id], itemBagClass.myTex_ItemSelectRare[currentSelectedItem.myRareLevel]);
			}else{
				GUI.DrawTexture(RectCharUIBtn[UI_Id], btn_CharUIBtn[UI_Id]);
			}
		}else{
			GUI.DrawTexture(RectCharUIBtn[UI_Id], btn_CharUIBtn[UI_Id]);
		}
		
		// A frame different from the placeholder means the slot holds an item; the consumable slot
		// then shows its stack count in the lower right, inside 92% of the slot size.
		if(btn_CharUIBtn[UI_Id] != btn_CharUITex[UI_Id]){
			if(UI_Id == UI_CONSUM){
				Rect r = new Rect(RectCharUIBtn[UI_Id].x, RectCharUIBtn[UI_Id].y, RectCharUIBtn[UI_Id].width*0.92f, RectCharUIBtn[UI_Id].height*0.92f );
				GUI.Label(r, MainCharStat.getInstance().getEqList()[UI_CONSUM].myQuantity.ToString() , UIInterface.getInstance().getFont( new Color(1,1,1,1), TextAnchor.LowerRight, 35 ));
			}
		}
		
	}
	
	/* ****************** TOUCH ********************* */
	private bool touchEqIcon(Vector2 touchPosition){
		
		if(Game.getInstance().enableTouch 
			&& Game.getInstance().isInTutorial){
			return false;
		}
		
		for(int i = RectCharUIBtn.Length-1; i >= 0 ; i--){
			
			if(i == UI_BIN){
				continue;
			}
			
			if( UIInterface.getInstance().isWithinRect( UIInterface.getInstance().scaledCharUIRect(RectCharUIBtn[i]) , touchPosition)){
				Item[] eqList = MainChar.getInstance().getEqItemList();
				if(ItemRes.getInstance().isDefaultItem( eqList[i] )){
					continue;
				}
				selectItemHere(i, eqList[i]);
				return true;
			}
			
		}
		
		return false;
	}
	/* ********************************************** */
	
	public override void show(){
		if(modelClass == null){
			initCharacterModel();
		}
		setCharVisible(true);
		base.show();
		activateSubMenu();
		modelClass.updateEquipment();
		updateEqList();
	}
	
	/// <summary>
	/// Formats credits with thousands separators: 1234567 gives temp2 = 234567 and "1,234,567", and
	/// 4205 gives "4,205". A negative amount leaves the label empty.
	/// </summary>
	private void drawCredit(int credits){
		string temp = string.Empty;
		if(credits > 999999){
			int temp2 = credits%1000000;
			temp = credits/1000000+","+string.Format("{0:000}", temp2/1000)+","+string.Format("{0:000}", temp2%1000);
		}else if(credits > 999){
			temp = credits/1000+","+(string.Format("{0:000}", credits%1000));
		}else if(credits >= 0){
			temp = string.Empty + credits%1000;
		}
		
		// A zero-width rectangle with right alignment makes the text end at this X position.
		GUI.Label(GlobalRes.scaleByPhone(new Rect(1380.5f, 207.5f, 0, 0)) , temp , UIInterface.getInstance().getFont( new Color(255,255,255), TextAnchor.MiddleRight, 26 ));
	}
	
	/// <summary>
	/// Hides all sub-panels and the model's renderers; the model object is kept for the next show.
	/// </summary>
	public override void hide(){
		statusMenuClass.hide();
		playerRecordClass.hide();
		itemBagClass.hide();
		shopClass.hide();
		colorPanelClass.hide();
		base.hide();
		
		MainCharStat.getInstance().myInventory.refleshList();
		
		setCharVisible(false);
		
	}
	
	
	public void changeToTutorial(){
		tutorialClass.enabled = true;
		tutorialClass.showMyDialog(false);
	}
	
	/// <summary>
	/// Switches the main menu before opening the shop and bag side by side.
	/// </summary>
	public void changeToShop(){
		
		MainUIClass.changeToMenu(0);
		
		statusMenuClass.hide();
		playerRecordClass.hide();
		
		shopClass.enabled = true;
		shopClass.show();
		itemBagClass.enabled = true;
		itemBagClass.show();
	}
	
	public void changeToCharacterStatus(){
		
		shopClass.hide();
		
		statusMenuClass.enabled = true;
		
		Debug.Log("ChangetoCharStat");
		statusMenuClass.show();
	}
	
	/// <summary>
	/// Leaving the colour panel here also clears isShowColPanel, which re-enables drops and drags.
	/// </summary>
	public void changeToInventory(){
		playerRecordClass.hide();
		colorPanelClass.hide();
		isShowColPanel = false;
		
		itemBagClass.enabled = true;
		itemBagClass.show();
	}
	
	public void changeToDetail(){
		itemBagClass.hide();
		colorPanelClass.hide();
		isShowColPanel = false;
		
		playerRecordClass.enabled = true;
		playerRecordClass.show();
	}
	
	/// <summary>
	/// Clears the drag flag so that an item pressed just before the panel opens is not dropped.
	/// </summary>
	public void changeToColorPanel(){
		itemBagClass.hide();
		playerRecordClass.hide();
		isClickItem = false;
		
		colorPanelClass.enabled = true;
		colorPanelClass.show();
		
		isShowColPanel = true;
	}
	
	public void closeColorPanel(){
		itemBagClass.show();
		playerRecordClass.hide();
		isClickItem = false;
		
		colorPanelClass.enabled = false;
		colorPanelClass.hide();
		
		isShowColPanel = false;
	}
	
	/// <summary>
	/// The upgrade panel opens only at a checkpoint, but slot icons and bag tags are refreshed
	/// either way, so changes made elsewhere show up.
	/// </summary>
	public void changeToItemUpgrade(){
		
		if(Game.getInstance().isInCheckPoint){
			
			isClickItem = false;
			
			uiItemUpgrade.enabled = true;
			uiItemUpgrade.show();
			
		}
		
		updateEqList();
		itemBagClass.refleshTag();
	}
	
	/// <summary>
	/// Handles only the first touch. A press with no drag in progress is routed by position in this
	/// order: equipment slot, colour swatch, upgrade button, model area, description box, and
	/// otherwise a tap on empty space. A release ends a rotation or runs the drop handling, and a
	/// move or hold either drags the item or rotates the model.
	/// </summary>
	public void UITouchEventProcess(){
		
		if(!isTouchEnable()){
			return;
		}
		
		if(Input.touches.Length <= 0){
			return;
		}
		
		Touch touch = Input.touches[0];
		
		if( touch.phase == TouchPhase.Began && !isClickItem){
			
			if(touchEqIcon(touch.position)){
				
			}else if(
				itemSelected != -1 && 
				UIInterface.getInstance().isWithinRect(UIInterface.getInstance().scaledCharUIRect(myRect_itemColor),
						touch.position
				)
			){
				
				// While the tutorial has touch disabled, the remaining branches stop here without
				// acting.
				if(!Game.getInstance().enableTouch 
					&& Game.getInstance().isInTutorial){
					return;
				}
				
				if(Game.getInstance().isInCheckPoint && myModeID == UICharStatus.SHP && isAbleCust){
					changeToColorPanel();
				}
				
			}else if(
				itemSelected != -1 &&
				UIInterface.getInstance().isWithinRect(
					UIInterface.getInstance().scaledCharUIRect(myRect_itemUpgrade), 
					Input.mousePosition
				) 
				&& myModeID == UICharStatus.SHP
				&& isAbleCust
			){
					
					// During the tutorial with touch disabled, the upgrade button stays blocked
					// until flag 28; at 28 the tutorial counter advances and the upgrade opens.
					if(!Game.getInstance().enableTouch 
						&& Game.getInstance().isInTutorial
						&& Game.getInstance().myTutiral.checkTutorialFlag() < 28){
						return;
					}
					
					if(!Game.getInstance().enableTouch 
						&& Game.getInstance().isInTutorial
						&& Game.getInstance().myTutiral.checkTutorialFlag() == 28){
						
						Game.getInstance().myUITutorialCourt ++;
						
					}
					
					changeToItemUpgrade();
			}else if( touchModelEvent(Input.mousePosition) ){
				if(!Game.getInstance().enableTouch 
					&& Game.getInstance().isInTutorial){
					return;
				}
				
			}else if( UIInterface.getInstance().isWithinRect( 
					UIInterface.getInstance().scaledCharUIRect(rectDecsBox) , 
					Input.mousePosition )){
				if(!Game.getInstance().enableTouch 
					&& Game.getInstance().isInTutorial){
					return;
				}
			}else{
				// A tap on empty space clears the whole selection, unless the colour panel is
				// open.
				if(!isShowColPanel){
					if(!Game.getInstance().enableTouch 
						&& Game.getInstance().isInTutorial){
						return;
					}
					itemSelected = -1;
					mySelectedUI_ID = -1;
					isItemSelectHere = false;
					unSelectItem();
				}
			}
			
		}else if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled){
			
			// A release after rotating only ends the rotation and never counts as a drop.
			if(isEnalbeRotateModel){
				isEnalbeRotateModel = false;
			}else{
				if(!isShowColPanel){
					touchUpEvent(touch.position);
				}
			}

		}else if(touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary){
			if(isClickItem){
				if(!isShowColPanel){
					touchMovingEvent(touch.position);
				}
			}else if(isEnalbeRotateModel){
				touchRotModelEvent(Input.mousePosition);
				
			}
		}
	}
	
	/// <summary>
	/// Starts model rotation when the press is inside the model area and records X as the starting
	/// point.
	/// </summary>
	private bool touchModelEvent(Vector2 point){
		
		if(UIInterface.getInstance().isWithinRect(
					UIInterface.getInstance().scaledCharUIRect( rectUIModelArea ) , 
					point
				)
		){
			isEnalbeRotateModel = true;
			orgMousePosX = point.x;
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Each move rotates by half the horizontal delta, with the sign reversed: moving 40 pixels
	/// right turns the model -20 degrees about Y.
	/// </summary>
	private void touchRotModelEvent(Vector2 point){
		float temp = point.x - orgMousePosX;
		modelClass.gameObject.transform.Rotate(0,-temp/2,0);
		orgMousePosX = point.x;
		
	}
	
	/// <summary>
	/// Moves the floating icon by the pointer delta since the last call. Weapons picked from their
	/// own slots are not draggable. Once an equipped item moves, its slot falls back to the
	/// placeholder frame.
	/// </summary>
	private void touchMovingEvent(Vector2 point){
		
		if(itemSelected == -1){
			return;
		}
		
		if(isItemSelectHere && itemSelected <= UI_RANGE){
			return;
		}
		
		float temp_x = point.x - orgMousePosX;
		orgMousePosX = point.x;
		
		// The pointer Y is flipped into GUI space before the delta is taken, matching how
		// selectItemHere seeded orgMousePosY.
		float temp_y = (Screen.height - point.y) - orgMousePosY;
		orgMousePosY = (Screen.height - point.y);
		
		moveItemWithXYHere( itemSelected, temp_x, temp_y );
		isMoving = true;
		
		if(isItemSelectHere){
			btn_CharUIBtn[itemSelected] = btn_CharUITex[itemSelected];
		}
		
	}
	
	/// <summary>
	/// Resolves a drop according to where the selection came from: an equipment slot, the bag (ITM)
	/// or the shop (SHP). Every path that does not return early ends with the drag and move flags
	/// cleared.
	/// </summary>
	private void touchUpEvent(Vector2 point){
		
		if(isClickItem && itemSelected != -1){
			if(isItemSelectHere){
				
				int tempSelectedItem = itemSelected;
				
				isClickItem = false;
				
				if(UIInterface.getInstance().isWithinRect(
						UIInterface.getInstance().scaledCharUIRect(RectCharUIBtn[UI_BIN]),
						point
				)){
					
					// Tutorial flag 8, and flags 25 through 28, block this drop.
					if(Game.getInstance().myTutiral.checkTutorialFlag() == 8){
						return;
					}
					if(Game.getInstance().myTutiral.checkTutorialFlag() > 24 
					&& Game.getInstance().myTutiral.checkTutorialFlag() <= 28){
						return;
					}
					
					// itemSelected is still the slot index here, which unEquip needs when
					// ConfirmEvent runs.
					Item ttt = MainCharStat.getInstance().getEqList()[itemSelected];
					
					showRemoveDialog(ttt, DIALOG_REMOVE_EQUIP);
					
				}else{
				
					if(Game.getInstance().myTutiral.checkTutorialFlag() == 8){
						return;
					}
					if(Game.getInstance().myTutiral.checkTutorialFlag() > 24 
					&& Game.getInstance().myTutiral.checkTutorialFlag() <= 28){
						return;
					}
					
					// Weapons cannot be moved out of their slots, so dropping one only clears the
					// floating image.
					if(itemSelected <= UI_RANGE){
						
						unSelectItem();
						return;
						
					}else{
						Item tempItm = itemBagClass.getItemWithPoint(point, currentSelectedItem);
					
						// Dropping onto a bag item of the same category swaps it with the equipped
						// one; dropping onto empty bag space unequips; anywhere else restores the
						// slot's rarity frame.
						if(tempItm.myInventoryID != -1
							&& currentSelectedItem.myCategory == tempItm.myCategory
						){
							changeEqItem(currentSelectedItem, tempItm, tempSelectedItem );
						}else if(itemBagClass.isOverItemBag(point)){
							btn_CharUIBtn[itemSelected] = btn_CharUITex[itemSelected];
							unEquip(currentSelectedItem);
							itemBackOrgPosHere();
							itemSelected = -1;
							mySelectedUI_ID = -1;
							isItemSelectHere = false;
						}else{
							btn_CharUIBtn[itemSelected] = itemBagClass.myTex_ItemIconRare[currentSelectedItem.myRareLevel];
							
							itemBackOrgPosHere();
							mySelectedUI_ID = -1;
							unSelectItem();
						}
					}
				}
				
			}else if(mySelectedUI_ID == UICharStatus.ITM){
				// For a bag item, the target is chosen by drop area in this order: bin, shop area
				// (only while the shop is drawing), then the character area, where the slot is
				// chosen from the item's category.
				int targetUIID = -1;
				Item tempItm = itemBagClass.getItemFromList(itemSelected);
				
				if(UIInterface.getInstance().isWithinRect(
						UIInterface.getInstance().scaledCharUIRect(RectCharUIBtn[UI_BIN]),
						point
				)){
					
					targetUIID = UI_BIN;
					
				}else if(UIInterface.getInstance().isWithinRect(
						UIInterface.getInstance().scaledCharUIRect(shopClass.getShopArea()), point
					) && shopClass.isAbleToDraw
				){
					targetUIID = UI_SHOP;
					currentSelectedItem = tempItm;
				}else if(UIInterface.getInstance().isWithinRect(
						UIInterface.getInstance().scaledCharUIRect(myRect_CharUIArea), point
				)){
					if(tempItm.myCategory == ItemRes.ITEM_MELEE){
						targetUIID = UI_MELEE;
					}else if(tempItm.myCategory == ItemRes.ITEM_RANGE){
						targetUIID = UI_RANGE;
					}else if(tempItm.myCategory == ItemRes.ITEM_HELM){
						targetUIID = UI_HELM;
					}else if(tempItm.myCategory == ItemRes.ITEM_ARMOR){
						targetUIID = UI_ARMOR;
					}else if(tempItm.myCategory == ItemRes.ITEM_ACESSORIES){
						// An accessory goes to the first empty accessory slot; when both are full,
						// it replaces the item in UI_ACC_1.
						Item[] tempEqList = MainChar.getInstance().getEqItemList();
						if(ItemRes.getInstance().isDefaultItem(tempEqList[UI_ACC_1])){
							targetUIID = UI_ACC_1;
						}else if(ItemRes.getInstance().isDefaultItem(tempEqList[UI_ACC_2])){
							targetUIID = UI_ACC_2;
						}else{
							targetUIID = UI_ACC_1;
						}
					}else if(tempItm.myCategory == ItemRes.ITEM_CONSUMABLE){
						Item[] tempEqList = MainChar.getInstance().getEqItemList();
						targetUIID = UI_CONSUM;
					}else if(tempItm.myCategory == ItemRes.ITEM_SHOPITEM){
						// Dropping a shop item on the character opens the character-change dialog
						// instead of equipping.
						showRemoveShopItemDialog(tempItm, DIALOG_REMOVE_SHOP_ITEM);
					}
				}
				
				if(targetUIID != -1){
					charUIEventWithItem(targetUIID, tempItm);
				}
				
				// Equipping clears itemSelected, so this returns the bag item to its place only
				// when the drop did not equip it.
				if(itemSelected != -1){
					
					if(Game.getInstance().myTutiral.checkTutorialFlag() == 8){
						return;
					}
					if(Game.getInstance().myTutiral.checkTutorialFlag() > 24 
					&& Game.getInstance().myTutiral.checkTutorialFlag() <= 28){
						return;
					}
					
					itemBagClass.itemBackOrgPos(itemSelected); // back orgPos
				}
				
			}else if(mySelectedUI_ID == UICharStatus.SHP){
				if(Game.getInstance().myTutiral.checkTutorialFlag() == 8){
					return;
				}
				if(Game.getInstance().myTutiral.checkTutorialFlag() > 24 
				&& Game.getInstance().myTutiral.checkTutorialFlag() <= 28){
					return;
				}
				
				// A shop item dropped on the bag opens the buy dialog; the floating image is
				// cleared whether or not it does.
				if(itemBagClass.isOverItemBag(point)){
					showShopDialog(currentSelectedItem , DIALOG_SHOP_BUY);
				}
				
				unSelectItem();
			}
			
			itemBagClass.refleshTag();
		}
		
		isMoving = false;
		isClickItem = false;
	}
	
	/// <summary>
	/// Applies a character-change item by its id: "m042" to "m044" set hair styles 0 to 2, "m045"
	/// to "m050" set hair colours 0 to 5, and "m051" to "m055" set clothes 0 to 4. Any other id
	/// changes nothing.
	/// </summary>
	private void changeMyCharInfo(Item tmp){
		for(int i = 42 ; i <= 44 ; i++){
			// With i = 42 the format gives "m042", because {0:00} pads to two digits after the
			// fixed "m0".
			string itemID2 = string.Format("m0{0:00}", i);
			if(tmp.itemID == itemID2)
			{
				MainCharStat.getInstance().myHairIndex = i - 42;
				modelClass.refleshHair();
				MainChar.getInstance().refleshHair();
				return;
			}
		}
		for(int i = 45; i <= 50 ; i ++){
			string itemID2 = string.Format("m0{0:00}", i);
			if(tmp.itemID == itemID2)
			{
				MainCharStat.getInstance().setHairColor( i - 45 );
				MainCharStat.getInstance().refleshAllCust();
				return;
			}
		}
		for(int i = 51; i <= 55; i ++){
			string itemID2 = string.Format("m0{0:00}", i);
			if(tmp.itemID == itemID2)
			{
				MainCharStat.getInstance().setCloth( i - 51 );
				MainCharStat.getInstance().refleshAllCust();
				return;
			}
		}
	}
	
	/// <summary>
	/// Bin and shop targets open their dialogs. Any other slot id is mapped to the category it
	/// accepts, and the item is equipped only when its category matches, so a mismatched drop
	/// leaves the slot unchanged.
	/// </summary>
	private void charUIEventWithItem(int UI_Id, Item itm){
		
		MainChar mc = MainChar.getInstance();
		
		int tempKind = -1;
		Item equipedItem = null;
		
		if(UI_Id == UI_BIN){
			showRemoveDialog(itm, DIALOG_REMOVE);
			return;
		}else if(UI_Id == UI_SHOP){
			showShopDialog(itm, DIALOG_SHOP_SELL);
			return;
		}
		equipedItem = MainCharStat.getInstance().getEqList()[UI_Id];
		
		switch(UI_Id){
		case 0:
			tempKind = ItemRes.ITEM_MELEE;
			break;
		case 1:
			tempKind = ItemRes.ITEM_RANGE;
			break;
		case 2:
			tempKind = ItemRes.ITEM_HELM;
			break;
		case 3:
			tempKind = ItemRes.ITEM_ARMOR;
			break;
		case 4:
			tempKind = ItemRes.ITEM_ACESSORIES;
			break;
		case 5:
			tempKind = ItemRes.ITEM_ACESSORIES;
			break;
		case 6:
			tempKind = ItemRes.ITEM_CONSUMABLE;
			break;
		}
		if(itm.myCategory == tempKind){
			
			changeEqItem(equipedItem , itm , UI_Id);
			btn_CharUIBtn[UI_Id] = itemBagClass.myTex_ItemIconRare[itm.myRareLevel];
		}
	}
	
	/// <summary>
	/// Swaps the items in the bag at index itemSelected, equips the new item, and updates the
	/// slot's icon and rarity frame. It then clears the whole selection and drag state.
	/// </summary>
	public void changeEqItem(Item equipedItem , Item newItem, int CharUI_Id ){
		
		// With optic camo in use, each active status of type 18 marks the item change and turns
		// the outgoing item's rendering back on.
		if(MainChar.getInstance().useOpticCamo){
			for(int i = MainChar.getInstance().myCharStat.myStatusManager.myActiveStatusList.Count-1; i >= 0 ; i--){
				StatusAttack sa = (StatusAttack)MainChar.getInstance().myCharStat.myStatusManager.myActiveStatusList[i];
				if(sa.myType == 18){
					
					MainChar.getInstance().changeItem = true;
					equipedItem.setRender(true);
					
				}
			}
		}
		
		itemBagClass.changeItemWithIndex(itemSelected, newItem, equipedItem); // equip
		equipItem(newItem);
		
		SoundManager.getInstance().playSound("UI_06");
		
		btn_CharUIItemIcon[CharUI_Id] = newItem.getIconTexture();
		btn_CharUIBtn[CharUI_Id] = itemBagClass.myTex_ItemIconRare[newItem.myRareLevel];
		isItmIconDisplay[CharUI_Id] = true;
		
		unSelectItem();
		
		itemSelected = -1;
		mySelectedUI_ID = -1;
		
		isClickItem = false;
		isItemSelectHere = false;
	}
	
	/// <summary>
	/// Tutorial flags 25 through 28 return before anything is equipped. Flag 8 during the tutorial
	/// closes the tutorial overlay, resumes the game and sets the tutorial counter to 24.
	/// </summary>
	private void equipItem(Item newItem){
		if(Game.getInstance().myTutiral.checkTutorialFlag() > 24 
			&& Game.getInstance().myTutiral.checkTutorialFlag() <= 28
		){
			return;
		}
		if(Game.getInstance().myTutiral.checkTutorialFlag() == 8 
		&& Game.getInstance().isInTutorial){
			UITutorial ttt = Game.getInstance().camUI[1].GetComponent<UITutorial>();
			ttt.hide();
			Game.getInstance().enableTouch = true;
			Game.getInstance().reumeGame();
			Game.getInstance().canUpdateTutorialTime = true;
			Game.getInstance().closeMenuCamera();
			
			Game.getInstance().myUITutorialCourt = 24;
		}
			
		MainChar mc = MainChar.getInstance();
		
		// The new item's main colour is saved first, then copied into the item that ItemRes
		// returns for the same id, so the preview model shows the colour the equipped item has.
		UnityEngine.Color tempColor = newItem.color[newItem.mainColor];
		
		mc.equipItem(newItem);
		
		Item tempItem = ItemRes.getInstance().getItemById(newItem.itemID);
		tempItem.color[tempItem.mainColor] = tempColor;
		
		modelClass.equipItem(tempItem);
		
	}
	
	private void soldItem(Item itm, int Quantity){
		shopClass.itemSold(itm, Quantity);
		unSelectItem();
	}
	
	/// <summary>
	/// Shows the slot's icon again and drops the floating image; itemSelected must still be a valid
	/// slot index.
	/// </summary>
	private void itemBackOrgPosHere(){
		isItmIconDisplay[itemSelected] = true;
		unSelectItem();
	}
	
	/// <summary>
	/// Entry point for the bag and shop panels: it records which panel and index are selected, and
	/// marks that the selection did not start on a slot here.
	/// </summary>
	public void selectItemFromOtherUI(int uiID, int itemSelectedID){
		
		SoundManager.getInstance().playSound("UI_07");
		
		mySelectedUI_ID = uiID;
		itemSelected = itemSelectedID;
		isItemSelectHere = false;
	}
	
	public int getSelectUIID(){
		return mySelectedUI_ID;
	}
	
	public void setCurrentSelectItem(Item item){
		currentSelectedItem = item;
	}
	
	public Item getCurrentSelectItem(){
		return currentSelectedItem;
	}
	
	/// <summary>
	/// Selecting a slot that is already selected does nothing. During the tutorial with touch
	/// disabled, slots are locked until flag 27.
	/// </summary>
	private void selectItemHere(int itemCategory, Item item){
		if(itemSelected == itemCategory){
			return;
		}
		
		if(!Game.getInstance().enableTouch 
			&& Game.getInstance().isInTutorial
			&& Game.getInstance().myTutiral.checkTutorialFlag() < 27){
			
			return;
			
		}
		
		itemSelected = itemCategory;
		isItemSelectHere = true;
		mySelectedUI_ID = UICharStatus.INV;
		
		
		// Picking a weapon slot also switches the active weapon on both the character and the
		// preview model.
		if(itemSelected == UI_MELEE){
			MainChar.getInstance().changeWeaponByClick(ItemRes.ITEM_MELEE);
			modelClass.changeWeaponByClick(ItemRes.ITEM_MELEE);
		}else if(itemSelected == UI_RANGE){
			MainChar.getInstance().changeWeaponByClick(ItemRes.ITEM_RANGE);
			modelClass.changeWeaponByClick(ItemRes.ITEM_RANGE);
		}
		
		currentSelectedItem = item;
		// Every slot's icon is shown again and each frame is reset to its rarity frame or its
		// placeholder, which clears the highlight left by an earlier selection.
		for(int i = 0 ; i < isItmIconDisplay.Length ; i++){
			isItmIconDisplay[i] = true;
			if(btn_CharUIItemIcon[i] != null){
				Item ttt = MainChar.getInstance().myCharStat.getEqList()[i];
				btn_CharUIBtn[i] = itemBagClass.myTex_ItemIconRare[ttt.myRareLevel];
			}else{
				btn_CharUIBtn[i] = btn_CharUITex[i];
			}
			
		}
		
		if(!Game.getInstance().enableTouch 
			&& Game.getInstance().isInTutorial
			&& Game.getInstance().myTutiral.checkTutorialFlag() == 27){
				
			// At tutorial flag 27 only the weapon slots count; picking another slot returns here
			// with the selection set but no drag started.
			if(itemSelected != UI_MELEE && itemSelected != UI_RANGE)
				return;
			
			Game.getInstance().myUITutorialCourt ++;
			
		}
		
		setSelectItem(btn_CharUIItemIcon[itemSelected],
			RectCharUIBtn[itemSelected]);
		
		// closeColorPanel clears isShowColPanel, so the drag flag below is set after this call.
		closeColorPanel();
		
		// Seeds the drag origin in GUI coordinates for the deltas computed in touchMovingEvent.
		orgMousePosX = Input.mousePosition.x;
		orgMousePosY = Screen.height - Input.mousePosition.y;
		
		if(!isShowColPanel){
			isClickItem = true;
		}
		
	}
	
	/// <summary>
	/// The itemId argument is not read; only the floating rectangle moves.
	/// </summary>
	private void moveItemWithXYHere(int itemId, float _x, float _y){
		myRect_selectedItem.x = myRect_selectedItem.x + _x;
		myRect_selectedItem.y = myRect_selectedItem.y + _y;
	}
	
	/// <summary>
	/// Returns the first slot, bin included, whose rectangle holds the current mouse position, or
	/// -1 when none does.
	/// </summary>
	private int getCharUIClickByPoint(Vector2 point){
		
		for(int i = 0; i < btn_CharUITex.Length ; i++){
			if(UIInterface.getInstance().isWithinRect(UIInterface.getInstance().scaledCharUIRect(RectCharUIBtn[i]), Input.mousePosition)){
				
				return i;
			}
		}
		
		return -1;
	}
	
	private void UnEquipItem(int eqPartID){
		MainChar.getInstance().unEquip(eqPartID);
		modelClass.unEquip(eqPartID);
	}
	
	/// <summary>
	/// Puts the slot's default item on the character and returns the item to the inventory with the
	/// unequip flag set before addItem. The slot's visuals are then reset, so itemSelected must
	/// still hold the slot index.
	/// </summary>
	private void unEquip(Item item){
		if(MainChar.getInstance().useOpticCamo){
			for(int i = MainChar.getInstance().myCharStat.myStatusManager.myActiveStatusList.Count-1; i >= 0 ; i--){
				StatusAttack sa = (StatusAttack)MainChar.getInstance().myCharStat.myStatusManager.myActiveStatusList[i];
				if(sa.myType == 18){
					
					MainChar.getInstance().changeItem = true;
					item.setRender(true);
					
				}
			}
		}
		
		int targetId = ItemRes.getInstance().CatID2UIID(item.myCategory);
		equipItem( ItemRes.getInstance().getDeflautItem(targetId) );
		
		MainCharStat.getInstance().myInventory.isUnEquip = true;
		MainCharStat.getInstance().myInventory.addItem( item );
		btn_CharUIBtn[itemSelected] = btn_CharUITex[itemSelected];
		isClickItem = false;
		
		itemBagClass.refleshTag();
		
		btn_CharUIItemIcon[itemSelected] = null;
		isItmIconDisplay[itemSelected] = false;
	}
	
	/// <summary>
	/// Confirming this dialog consumes the item and applies it through changeMyCharInfo.
	/// </summary>
	private void showRemoveShopItemDialog(Item itm, int cmd){
		removeItem = itm;
		dialogClass.show();
		dialogClass.FontSize(70);
		if(Game.getInstance().myLanguage == "ja"){
			dialogClass.setDialogMessage(itm.myName + " を使ってキャラクターを変更できます。変更しますか？");
		}else{
			dialogClass.setDialogMessage("Use " + itm.myName + " to change your charactor. Are you sure?");
		}
		
		selectedDialog = cmd;
		
		dialogClass.setDialogShow(this);
	}
	
	private void showRemoveDialog(Item itm, int cmd){
		removeItem = itm;
		dialogClass.show();
		dialogClass.FontSize(70);
		if(Game.getInstance().myLanguage == "ja"){
			dialogClass.setDialogMessage("このまま続けるとこのアイテムは永遠に戻ってきません。削除しますか？");
		}else{
			dialogClass.setDialogMessage("The item will be lost permanently. Continue to discard?");
		}
		
		selectedDialog = cmd;
		
		dialogClass.setDialogShow(this);
	}
	/// <summary>
	/// For a buy, the dialog type follows the shop tab: on the sell tab it becomes a buy-back, and
	/// on the buy tab a normal purchase.
	/// </summary>
	private void showShopDialog(Item itm, int cmd){
		dialogClass.show();
		dialogClass.FontSize(70);
		dialogClass.SetItem(itm);
		
		if(cmd == DIALOG_SHOP_SELL){
			dialogClass.SetType(UIDialog.UI_SHOP_SELL);
		}else if(cmd == DIALOG_SHOP_BUY){
			
			if(shopClass.getStatus() == UIShop.BTN_SELL){
				dialogClass.SetType(UIDialog.UI_SHOP_BUYBACK);
			}else if(shopClass.getStatus() == UIShop.BTN_BUY){
				dialogClass.SetType(UIDialog.UI_SHOP_BUY);
			}
			
		}
		
		selectedDialog = cmd;
		
		dialogClass.setDialogShow(this);
	}
	
	private void showSoldQuestDialog(){
		dialogClass.show();
		dialogClass.FontSize(70);
		if(Game.getInstance().myLanguage == "ja"){
			dialogClass.setDialogMessage("You Cannot Sell/Delete this item!!");
		}else{
			dialogClass.setDialogMessage("You Cannot Sell/Delete this item!!");
		}
		
		selectedDialog = DIALOG_SOLD_QUEST_ITEM;
		
		dialogClass.setDialogShow(this);
	}
	
	/* *************** GLOBAL ACTION ************** */
	
	public override void ConfirmEvent(){
		if(selectedDialog == DIALOG_REMOVE){
			MainCharStat.getInstance().myInventory.removeItem( removeItem );
			SoundManager.getInstance().playSound("UI_17b");
		}else if(selectedDialog == DIALOG_REMOVE_SHOP_ITEM){
			MainCharStat.getInstance().myInventory.removeItem( removeItem );
			changeMyCharInfo(removeItem);
		}else if(selectedDialog == DIALOG_REMOVE_EQUIP){
			
			// Unequipping first returns the item to the inventory, and it is then removed from
			// there.
			unEquip(removeItem);
			
			MainCharStat.getInstance().myInventory.removeItem( removeItem );
			
			
			unSelectItem();
		}else if(selectedDialog == DIALOG_SHOP_SELL){
			SoundManager.getInstance().PlaySoundEffect("UI_16", transform.position);
			soldItem( currentSelectedItem, dialogClass.myQuantity() );
		}else if(selectedDialog == DIALOG_SHOP_BUY){
			
			SoundManager.getInstance().PlaySoundEffect("UI_16", transform.position);
			if(shopClass.getStatus() == UIShop.BTN_SELL){
				if(!shopClass.buyBackItem( 
				currentSelectedItem, dialogClass.myQuantity() )){
					return;
				}
			}else if(shopClass.getStatus() == UIShop.BTN_BUY){
				if(!shopClass.buyItem( currentSelectedItem, dialogClass.myQuantity() )){
					return;
				}
			}
			
		}
		
		itemSelected = -1;
		mySelectedUI_ID = -1;
		currentSelectedItem = null;
		removeItem = null;
		
		base.ConfirmEvent();
		dialogClass.hide();
		
		itemBagClass.refleshTag();
		
		isItemSelectHere = false;
	}
	
	/// <summary>
	/// Only a cancelled equipment discard needs cleanup: the slot gets its rarity frame back and
	/// the selection is cleared. Every dialog is hidden.
	/// </summary>
	public override void CancelEvent(){
		
		if(selectedDialog == DIALOG_REMOVE_EQUIP){
			if(isItemSelectHere){
				btn_CharUIBtn[itemSelected] = itemBagClass.myTex_ItemIconRare[currentSelectedItem.myRareLevel];
			}
			
			itemSelected = -1;
			mySelectedUI_ID = -1;
			currentSelectedItem = null;
			removeItem = null;
			
			isItemSelectHere = false;
			isClickItem = false;
			unSelectItem();
		}
		
		base.CancelEvent();
		
		dialogClass.hide();
		
	}
	
	/* ****************** GLOBAL GUI ********************* */
	
	public void setSelectItem( Texture2D tex, Rect rect ){
		
		SoundManager.getInstance().playSound("UI_07");
		
		myTex_selectedItem = tex;
		myRect_selectedItem.x = rect.x;
		myRect_selectedItem.y = rect.y;
		myRect_selectedItem.width = rect.width;
		myRect_selectedItem.height = rect.height;
	}
	
	public void unSelectItem(){
		myTex_selectedItem = null;
		myRect_selectedItem.x = 0;
		myRect_selectedItem.y = 0;
		myRect_selectedItem.width = 0;
		myRect_selectedItem.height = 0; 
	}
	
	/// <summary>
	/// Fills the centre of the swatch with a colour. The box starts 17% in from the left and 25%
	/// down, and is 70% wide and 60% tall, so a 100x40 swatch at (0,0) gets a 70x24 box at (17,10).
	/// </summary>
	private void drawRect(Rect position, Color color){
		
		Rect r = new Rect(position.x + position.width * 0.17f, 
					position.y + position.height * 0.25f, 
					position.width * 0.7f, 
					position.height * 0.6f);
		
		// Apply uploads the changed pixel; the texture becomes the box background of the current
		// skin, and it stays there for later boxes drawn with that skin.
		texture.SetPixel(0, 0, color);
        texture.Apply();

        GUI.skin.box.normal.background = texture;
        GUI.Box(r, GUIContent.none);
		
	}
	
	/// <summary>
	/// Hides or shows the model by toggling every child renderer, and refreshes the hair whenever
	/// it is shown.
	/// </summary>
	private void setCharVisible(bool flag){
		Renderer[]children = modelClass.gameObject.GetComponentsInChildren<Renderer>();
	    foreach (Renderer r in children) {
	        r.enabled = flag;
	    }
		
		if(flag){
			modelClass.refleshHair();
		}
	}
	
	
	/// <summary>
	/// Takes an ItemRes category and reapplies the equipped item's main colour to the matching
	/// model part; consumable and accessory categories are ignored.
	/// </summary>
	public void updateUICharItemColor(int itemIndex){
		if(itemIndex == ItemRes.ITEM_MELEE){
			modelClass.myMelee.setitemColor(
				MainCharStat.getInstance().getEqList()[UI_MELEE].color[
					MainCharStat.getInstance().getEqList()[UI_MELEE].mainColor
				]);
		}else if(itemIndex == ItemRes.ITEM_RANGE){
			modelClass.myRange.setitemColor(
				MainCharStat.getInstance().getEqList()[UI_RANGE].color[
					MainCharStat.getInstance().getEqList()[UI_RANGE].mainColor
				]);
		}else if(itemIndex == ItemRes.ITEM_ARMOR){
			modelClass.myArmor.setitemColor(
				MainCharStat.getInstance().getEqList()[UI_ARMOR].color[
					MainCharStat.getInstance().getEqList()[UI_ARMOR].mainColor
				]);
		}else if(itemIndex == ItemRes.ITEM_HELM){
			modelClass.myHelm.setitemColor(
				MainCharStat.getInstance().getEqList()[UI_HELM].color[
					MainCharStat.getInstance().getEqList()[UI_HELM].mainColor
				]);
			
		}
	}
	
	public bool isTouchEnable(){
		// Touch is blocked while a dialog or the upgrade panel is flagged as open.
		return !(isDialogHere || isItemUpHere);
	}
}
