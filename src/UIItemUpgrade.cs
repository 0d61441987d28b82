/*
 * Shows an upgrade screen for the item selected in the inventory, where the player can level the
 * item up or recraft it for credits, and can pick one ingredient to steer the recraft. Start loads
 * textures and calls initPos to lay out every rect, and initPos sets isInit; until then Draw and
 * updateIngredients do nothing. Draw renders the item and the ingredient strip and turns button
 * clicks into confirmation dialogs on dialogClass, which come back through ConfirmEvent or
 * CancelEvent. A confirmed payment starts a timed processing overlay, and when processTimer runs
 * out inside Draw the item is levelled up or recrafted according to mySucessType. Draw reads
 * myCurrentItem, which only show assigns.
 */
using UnityEngine;
using System.Collections;

public class UIItemUpgrade : UIMenu
{
	/// <summary>
	/// Stored in selectDialog so that ConfirmEvent knows which dialog the player accepted.
	/// </summary>
	private const int DIALOG_UPGRADE = 0;
	private const int DIALOG_RECRAFT = 1;
	private const int DIALOG_NOMENY = 2;
	
	private int selectDialog;
	private Texture2D[] myTex_ItemIconUpgrade = new Texture2D[2];
	public Texture2D myTex_BackScreen;
	private Texture2D myTex_UpgradeBg;
	private Rect myRect_UpgradeBg;
	private Rect myRect_Bg;
	
	public UIInventory invClass;
	
	public Texture2D testIMG;
	public int size;
	public float _x , _y , _w , _h;
	private Rect myRect_Test;
	
	public UIDialog dialogClass;
	public Texture2D myTex_Bar;
	private Rect myRect_Bar;

	/// <summary>
	/// Index into myIngredientsList of the chosen ingredient, or -1 when none is chosen;
	/// drawIngredientsList toggles it and a paid confirm resets it.
	/// </summary>
	private int itemSelected = -1;
	/// <summary>
	/// Number taken from the selected ingredient's ID, rebuilt on every Draw and -1 when nothing is
	/// selected; changeReceaftType turns it into a craft chance value.
	/// </summary>
	private int myUseItem = -1;
	private ArrayList myIngredientsList;

	private Texture2D[] myTex_itemFrame;
	private Texture2D[] myTex_itemFrameSelect;
	private float itemWidth, itemHeight;
	
	private Rect myRect_Item_LevelUp;
	private Rect myRect_Item_ReCraft;
	private Rect myRect_Item_AddIngredient;
	
	/// <summary>
	/// Credit price set by the last level-up or recraft dialog; ConfirmEvent charges it and both
	/// confirm and cancel reset it to zero.
	/// </summary>
	private int cost;
	
	
	private Rect myRect_ItemViewer;
	private Rect myRect_LevelUp;
	private Rect myRect_ReCraft;
	private Rect myRect_Ingre;
	/// <summary>
	/// Unscaled x of the first ingredient slot; drawIngredientsList offsets each slot from it by
	/// itemWidth before scaling.
	/// </summary>
	private float myIngreOrgX;
	public Texture2D[] myTex_Load = new Texture2D[4];
	
	private Rect myRect_Exit;
	
	private Item myCurrentItem;
	private int myExpNeed;
	private bool isInit = false;
	
	private Rect myRect_ItemName;
	private Rect myRect_RareLevel;
	private Rect myRect_BonusName;
	private Rect myRect_ItemDesc;
	private Rect myRect_LevelUp_txt;
	private Rect myRect_reCraft_txt;
	private Rect myRect_Ingred_txt;
	
	private Texture2D myTex_upgradeSucess;
	private Rect myRect_UpgradeSucess;
	private float[] itemSucessPosY = new float[3];
	private Rect myRect_Load;
	/// <summary>
	/// Time left on the processing overlay. While it is positive every button in Draw is ignored,
	/// and reaching zero applies the upgrade.
	/// </summary>
	private float processTimer;
	/// <summary>
	/// Rotation angle in degrees for each myTex_Load layer, built up a little on every drawSucess
	/// call.
	/// </summary>
	private float[] loadRotate = new float[4];
	private bool isShowProcess = false;
	
	/// <summary>
	/// 0 means level up and 1 means recraft; it picks the action Draw applies when processTimer
	/// expires.
	/// </summary>
	private int mySucessType;
	
	private Rect myRect_backScreen;
	
	/// <summary>
	/// Set when a level-up or recraft dialog opens and cleared on a paid confirm or on cancel; the
	/// exit button stays blocked while it is set.
	/// </summary>
	private bool isshowDialog = false;
	
	void Start ()
	{
		myTex_UpgradeBg = Game.getInstance().LoadImage("Item Upgrade UI/frame_main");
		myTex_upgradeSucess = Game.getInstance().LoadImage("Item Upgrade UI/frame_processing");
		myTex_ItemIconUpgrade[0] = Game.getInstance().LoadImage("Item Upgrade UI/btn_levelup_on");
		myTex_ItemIconUpgrade[1] = Game.getInstance().LoadImage("Item Upgrade UI/btn_levelup_off");
		
		// The frame textures are shared with the inventory bag, so invClass has to be assigned;
		// the slot size comes from the first frame texture.
		myTex_itemFrame = invClass.itemBagClass.myTex_ItemIconRare;
		myTex_itemFrameSelect = invClass.itemBagClass.myTex_ItemSelectRare;
		
		itemWidth = myTex_itemFrame[0].width;
		itemHeight = myTex_itemFrame[0].height;
		
		myIngredientsList = new ArrayList();
		init ();
		
		// initPos sets isInit, so this updateIngredients call can fill the list, while one made
		// earlier would return at once.
		initPos();
		processTimer = 0;
		isShowProcess = false;
		updateIngredients();
	}
	
	private void initPos()
	{
		// The main frame is centred on x 512 and on SCREEN_H and then scaled with
		// scaleByPhoneiPad2, while most other rects use scaleByPhone coordinates.
		myRect_UpgradeBg = GlobalRes.scaleByPhoneiPad2(new Rect(512 - (myTex_UpgradeBg.width/2f), (TextResources.SCREEN_H - myTex_UpgradeBg.height)/2f, myTex_UpgradeBg.width, myTex_UpgradeBg.height));
		myRect_Bg = GlobalRes.scaleByPhone(new Rect (0,0,2048,1536 ));
		
		
		

		
		myRect_ItemViewer = GlobalRes.scaleByPhone(new Rect(948+240, 263+53, 400 ,400));
		myRect_LevelUp = GlobalRes.scaleByPhone(new Rect(470,1050, 220 ,65 ));
		myRect_ReCraft = GlobalRes.scaleByPhone(new Rect(1091,1050, 220 ,65 ));
		
		// The level-up, recraft and ingredient slots share one row and take the size of the frame
		// texture.
		myRect_Item_LevelUp = GlobalRes.scaleByPhone(new Rect(525,882, itemWidth, itemHeight));
		myRect_Item_ReCraft = GlobalRes.scaleByPhone(new Rect(892,882, itemWidth, itemHeight));
		myRect_Item_AddIngredient = GlobalRes.scaleByPhone(new Rect(1364.2f,882, itemWidth, itemHeight));
		
		myRect_Ingre = GlobalRes.scaleByPhone(new Rect(430f ,1240 , itemWidth, itemHeight));
		myIngreOrgX = 430f;
		
		myRect_Bar = GlobalRes.scaleByPhone(new  Rect(948+241f ,804 + 120, myTex_Bar.width, myTex_Bar.height));
		
		myRect_Exit = GlobalRes.scaleByPhone(new Rect(1575,83,116,100 ));
		
		myRect_ItemName = GlobalRes.scaleByPhone(new Rect(440,333, 710 , 0));
		myRect_RareLevel = GlobalRes.scaleByPhone(new Rect(440,375, 710 , 0));
		myRect_BonusName = GlobalRes.scaleByPhone(new Rect(440,433, 570 , 0));
		myRect_ItemDesc = GlobalRes.scaleByPhone(new Rect(440,635, 710 , 0));
		
		myRect_LevelUp_txt = GlobalRes.scaleByPhone(new Rect(580 ,1030, 0 , 0));
		myRect_reCraft_txt = GlobalRes.scaleByPhone(new Rect(953 ,1025, 0 , 0));
		myRect_Ingred_txt = GlobalRes.scaleByPhone(new Rect(1420 ,1025, 0 , 0));
		
		isInit = true;
		
		itemSucessPosY[0] = -myTex_upgradeSucess.height;
		itemSucessPosY[1] = TextResources.SCREEN_H -(myTex_upgradeSucess.height/2f);
		itemSucessPosY[2] = (TextResources.SCREEN_H* 2) + myTex_upgradeSucess.height;
		
		myRect_UpgradeSucess = GlobalRes.scaleByPhoneiPad2(new Rect(0, 0, myTex_upgradeSucess.width ,myTex_upgradeSucess.height),TextAnchor.MiddleCenter);
		
		for(int i = 0;i<loadRotate.Length;i++)
		{
			loadRotate[i] = 0;
		}
		
		myRect_Load = GlobalRes.scaleByPhoneiPad2(new Rect(0, 0, myTex_Load[0].width ,myTex_Load[0].height),TextAnchor.MiddleCenter);
		
		// Covers the whole physical screen without scaling, so the processing overlay also covers
		// the area outside the menu group.
		myRect_backScreen= new Rect(0,0,Screen.width,Screen.height);
	}
	
	public override void Draw ()
	{
		// Draws nothing until initPos has run.
		if(!isInit)
		{
			return;
		}
		// Everything up to EndGroup is placed relative to the menu rect; the processing overlay is
		// drawn after EndGroup in screen coordinates.
		GUI.BeginGroup(UIInterface.getInstance().myMenuRect);	
		GUI.DrawTexture (myRect_Bg , myTex_BackScreen);
		GUI.DrawTexture (myRect_UpgradeBg , myTex_UpgradeBg);
		
		//draw item info
		GUI.DrawTexture(myRect_ItemViewer ,myCurrentItem.getIconTexture() );
		drawItemInfo();
		
		//draw level up btn
		if(myCurrentItem.myLevel < myCurrentItem.myMaxLevel)
		{
			GUI.DrawTexture( myRect_LevelUp,myTex_ItemIconUpgrade[0]);
		}
		else
		{
			GUI.DrawTexture( myRect_LevelUp,myTex_ItemIconUpgrade[1]);
		}
		
		
		//draw item slot
		drawItem (myRect_Item_LevelUp,myCurrentItem) ;
		drawItem (myRect_Item_ReCraft,myCurrentItem) ;
		
		// Example: when j is 35 the format gives "m035", so a selected ingredient with that ID
		// sets myUseItem to 35.
		if (itemSelected !=-1) 
		{
			Item iTem = (Item)myIngredientsList[itemSelected] ;	
			GUI.DrawTexture (myRect_Bar , myTex_Bar);	
			drawItem (myRect_Item_AddIngredient,iTem) ;
			
			for(int j = 32;j<=40;j++)
			{
				string temp = string.Format("m0{0:00}" , j);
				if(iTem.itemID == temp)
				{
					myUseItem = j;
				}
			}
		}
		else
		{
			myUseItem = -1;
		}
		
		//draw ingedient
		drawIngredientsList();
		

		// Buttons respond only while no processing animation is running; the repeated processTimer
		// checks inside do the same job.
		if(processTimer<=0)
		{
			//click level up
			if(GUI.Button (myRect_LevelUp , string.Empty, GUIStyle.none) && processTimer<=0 &&dialogClass.isShow == false)
			{
				if(myCurrentItem.myLevel < myCurrentItem.myMaxLevel)
				{
					
					if(Game.getInstance().enableTouch == false && Game.getInstance().isInTutorial == true)
					{
						return;
					}
						showLevelUpDialog();
						isshowDialog = true;
				}
				
				SoundManager.getInstance().playSound("UI_07")	;
			}

			//click recraft
			if(GUI.Button (myRect_ReCraft , string.Empty, GUIStyle.none) && processTimer<=0)
			{
				
				Debug.Log ("!!!!") ;
				if(dialogClass.isShow == false)
				{
					Debug.Log ("!!!!1234") ;
					if(Game.getInstance().enableTouch == false && Game.getInstance().isInTutorial == true &&Game.getInstance().myTutiral.checkTutorialFlag() <32)
					{
						return;
					}
					showRecraftDialog();
					isshowDialog = true;
					SoundManager.getInstance().playSound("UI_07");
				}


			}

			//click exit
			if(GUI.Button (myRect_Exit , string.Empty, GUIStyle.none) && processTimer<=0 && !isshowDialog && dialogClass.isShow == false)
			{
			
				if(Game.getInstance().enableTouch == false && Game.getInstance().isInTutorial == true &&Game.getInstance().myTutiral.checkTutorialFlag() <33)
				{
					return;
				}
				if(Game.getInstance().enableTouch == true && Game.getInstance().isInTutorial == false &&Game.getInstance().myTutiral.checkTutorialFlag() == 33)
				{
					Game.getInstance().myUITutorialCourt +=1;
					Game.getInstance().isInTutorial = true;
					Game.getInstance().enableTouch = false;
				}
				SoundManager.getInstance().playSound("UI_07")	;
				hide();
			}

		}
		GUI.EndGroup () ;
		
		// processTimer drops by 0.05 on each Draw call, so the 3 set by runSucess lasts 60 calls.
		if(isShowProcess)
		{
			if(processTimer>0)
			{
				processTimer -= 0.05f;
				// On expiry the rotations are reset and the result is applied once. Recraft also
				// sets the craft chance back to -1, so the next recraft without an ingredient does
				// not reuse it.
				if(processTimer <= 0)
				{
					for(int i = 0;i<loadRotate.Length;i++)
					{
						loadRotate[i] = 0;
					}
					isShowProcess = false;
					
					SoundManager.getInstance().playSound("UI_14");
					
					if(mySucessType == 1)
					{
						myCurrentItem.reCraft();
						ItemBonusRes.getInstance().myItemCraftChance = -1;
					}
					else if(mySucessType == 0)
					{
						myCurrentItem.levelUp();
					}
				}
			}
			// Still drawn on the call where the timer expires; from the next call isShowProcess is
			// false and the overlay stops.
			drawSucess();
		}
	
	}
	
	/// <summary>
	/// Starts the processing overlay. The item itself changes only when Draw runs the timer down.
	/// </summary>
	private void runSucess()
	{
		processTimer = 3f;
		isShowProcess = true;
		
		SoundManager.getInstance().playSound("UI_13e2");
	}
	
	private void drawSucess()
	{
		GUI.DrawTexture(myRect_backScreen , myTex_BackScreen) ;
		
		for(int i = 0;i<loadRotate.Length;i++)
		{
			// Each layer saves GUI.matrix and restores it afterwards, so one layer's rotation does
			// not carry into the next layer or into later GUI drawing.
			Matrix4x4 savedMatrix = GUI.matrix;
			float mult = 1f;
			// Even layers turn negative and odd layers positive at a speed of 4-i+1: layer 0 moves
			// -5 degrees per call, then +4, -3 and +2.
			if(i%2 == 0)
			{
				mult = -1f;
			}
			loadRotate[i] += mult * (4-i+1);
			Vector2 pivotPoint = new Vector2(Screen.width/2f, Screen.height/2f);
			GUIUtility.RotateAroundPivot( loadRotate[i], pivotPoint);
			GUI.DrawTexture(myRect_Load,myTex_Load[i]);
			GUI.matrix = savedMatrix;
		}
		
		GUI.DrawTexture(myRect_UpgradeSucess,myTex_upgradeSucess);
		
	}
	
	/// <summary>
	/// Takes the inventory's selected item, rebuilds the ingredient list for that item's category
	/// and marks the inventory as having this screen open; hide clears that mark.
	/// </summary>
	public  override void show()
	{
		myCurrentItem = invClass.getCurrentSelectItem();
		updateIngredients();
		myExpNeed =myCurrentItem.getExpNeed();
		invClass.isItemUpHere = true;
		SoundManager.getInstance().PlaySoundEffect("UI_13",MainChar.getInstance().gameObject.transform.position);
		base.show() ;
	}
	
	public  override void hide()
	{
		invClass.isItemUpHere = false;
		base.hide() ;
	}
	
	/// <summary>
	/// Rebuilds the list from the bag on every call, keeping bag order, so itemSelected indexes
	/// follow the bag. Bag entries are UIDs looked up with getItemByUID, and only ITEM_INGREDIENTS
	/// with a listed ID are kept.
	/// </summary>
	public void updateIngredients()
	{
		if(!isInit)
		{
			return;
		}
		int i = 0;
		myIngredientsList.Clear();
		for(i = 0; i < MainCharStat.getInstance().myInventory.myBagList.Count;i++)
		{
			Item iTem = MainCharStat.getInstance().myInventory.getItemByUID((int) MainCharStat.getInstance().myInventory.myBagList[i]);
			if(iTem.myCategory == ItemRes.ITEM_INGREDIENTS)
			{
				// Ranged and melee items accept one fixed set of IDs and every other category
				// accepts a second set; m040 appears in both.
				if(myCurrentItem.myCategory == ItemRes.ITEM_RANGE || myCurrentItem.myCategory == ItemRes.ITEM_MELEE)
				{
					if(iTem.itemID =="m032" || iTem.itemID =="m033" || iTem.itemID =="m034" || iTem.itemID =="m035"|| iTem.itemID =="m040")
					{
						myIngredientsList.Add(iTem);
					}
					
				}
				else
				{
					if(iTem.itemID =="m036" || iTem.itemID =="m037" || iTem.itemID =="m038" || iTem.itemID =="m039" || iTem.itemID =="m040")
					{
						myIngredientsList.Add(iTem);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// The icon is drawn first and the rarity frame goes over it, with myRareLevel as the index
	/// into the frame array.
	/// </summary>
	void drawItem(Rect rect ,Item itm )
	{
		GUI.DrawTexture (rect , itm.getIconTexture());
		GUI.DrawTexture (rect , myTex_itemFrame[itm.myRareLevel] );
	}
	
	void drawIngredientsList()
	{
		for( int i = 0;i< myIngredientsList.Count;i++)
		{
			Item iTem =(Item)myIngredientsList[i];
			// Slots run left to right: with itemWidth 100, slot i=2 sits at 430+200=630 before
			// scaling by uiScale.
			myRect_Ingre.x = (myIngreOrgX + (i* itemWidth))*GlobalRes.uiScale;
			GUI.DrawTexture(myRect_Ingre , iTem.getIconTexture())	;
			if(itemSelected == i)
			{
				GUI.DrawTexture (myRect_Ingre , myTex_itemFrameSelect[iTem.myRareLevel] );
				// The selected slot shows its quantity minus one, which is the count left once a
				// recraft uses one.
				GUI.Label(myRect_Ingre , string.Empty + (iTem.myQuantity-1) , UIInterface.getInstance().getFont(GlobalRes.RARE_COLOR[ItemRes.RARE_NORMAL],TextAnchor.UpperRight,27));
			}
			else
			{
				GUI.DrawTexture (myRect_Ingre , myTex_itemFrame[iTem.myRareLevel] );
				GUI.Label(myRect_Ingre , string.Empty + (iTem.myQuantity) , UIInterface.getInstance().getFont(GlobalRes.RARE_COLOR[ItemRes.RARE_NORMAL],TextAnchor.UpperRight,27));
			}

			if(GUI.Button (myRect_Ingre , string.Empty , GUIStyle.none) && processTimer <=0)
			{
				
				// A second click on the selected slot clears the selection, except in the tutorial
				// with touch disabled. Selecting while the tutorial flag is 31 moves the tutorial
				// on.
				if(itemSelected == i)
				{
					
					if(Game.getInstance().enableTouch == false && Game.getInstance().isInTutorial == true)
					{
						return;
					}
					
					itemSelected = -1	;
				}
				else
				{
					if(Game.getInstance().enableTouch == false && Game.getInstance().isInTutorial == true && Game.getInstance().myTutiral.checkTutorialFlag() == 31)
					{
							Game.getInstance().myUITutorialCourt +=1;
					}
					itemSelected = i	;
				}
				SoundManager.getInstance().playSound("UI_07")	;
			}
		}
	}
	
	private void showLevelUpDialog()
	{
		
		selectDialog = DIALOG_UPGRADE;
		dialogClass.show();
		dialogClass.FontSize(70);
		
		int expNeed = myCurrentItem.getExpNeed();
		otherSettingRes.OtherSetting_INFO otherSettingInfo = otherSettingRes.getInstance().getOtherSettingInfo(1);
		
		// Pays for the XP still missing: with 100 XP needed, 40 familiarity and myUgradeCoin 5,
		// the cost is 60*5=300 credits.
		cost = (expNeed- myCurrentItem.myFamiliarity )* otherSettingInfo.myUgradeCoin;
		
		

		// With Game's isCheat set and the character name equal to either of the two listed names,
		// the upgrade is free.
		if(MainCharStat.getInstance().myCharName.CompareTo("Dorin") == 0 || MainCharStat.getInstance().myCharName.CompareTo("Velta") == 0)
		{
			if (Game.getInstance().isCheat) {
				cost = 0;
			}
		}
		if(Game.getInstance().myLanguage == "ja")
		{
			dialogClass.setDialogMessage(cost+ "クレジットが必要です。武器をアップグレードしますか？");
		}
		else
		{
			dialogClass.setDialogMessage(cost+ " credits required. Continue to upgrade weapon?");
		}
        // Registers this menu with the dialog before showing it; ConfirmEvent then uses
        // selectDialog to decide what to do.
        dialogClass.setDialogShow(this);
		dialogClass.show();
	}
	
	private void showRecraftDialog()
	{
		
		selectDialog = DIALOG_RECRAFT;
		dialogClass.FontSize(70);
		
		otherSettingRes.OtherSetting_INFO otherSettingInfo = otherSettingRes.getInstance().getOtherSettingInfo(1);
		
		// Example: max level 10 and myRecaftCoin 50 give a cost of 500 credits.
		cost= myCurrentItem.myMaxLevel * otherSettingInfo.myRecaftCoin;
		
		// At tutorial flag 32 with touch disabled, the tutorial overlay is hidden, its counter
		// goes back one step and the recraft is free.
		if(Game.getInstance().enableTouch == false && Game.getInstance().isInTutorial == true && Game.getInstance().myTutiral.checkTutorialFlag() == 32)
		{
			Game.getInstance().myTutiral.hide() ;
			Game.getInstance().myUITutorialCourt --;
			cost=0;
		}
		
		
		if(Game.getInstance().myLanguage == "ja")
		{
			dialogClass.setDialogMessage(cost+ "クレジットが必要です。武器のクラフトを続けますか？");
		}
		else
		{
			dialogClass.setDialogMessage(cost+ " credits required.Continue to recraft weapon?");
		}
        dialogClass.setDialogShow(this);
		dialogClass.show();
	}
	
	/// <summary>
	/// Opened when useCredit fails; confirming it goes to the DIALOG_NOMENY branch of ConfirmEvent,
	/// which opens the purchase dialog.
	/// </summary>
	private void showNoMoneyDialog()
	{
		
		selectDialog = DIALOG_NOMENY;
		dialogClass.FontSize(70);
		
		
		if(Game.getInstance().myLanguage == "ja")
		{
			dialogClass.setDialogMessage("クレジットが足りません。クレジットを購入しますか？");
		}
		else
		{
			dialogClass.setDialogMessage("You don't have enough credits! Add more credits?");
		}
        dialogClass.setDialogShow(this);
		dialogClass.show();
	}
	
	
	/// <summary>
	/// Maps myUseItem to myItemCraftChance: 32 or 36 gives 0, 33 or 37 gives 1, 34 or 38 gives 2,
	/// 35 or 39 gives 3, 40 gives 4, and no ingredient gives -1. The value stays set until Draw
	/// resets it right after reCraft.
	/// </summary>
	private void changeReceaftType()
	{
		if(myUseItem !=-1)
		{
			if(myUseItem ==32 || myUseItem==36)
			{
				ItemBonusRes.getInstance().myItemCraftChance = 0;
			}
			else if(myUseItem ==33  || myUseItem ==37)
			{
				ItemBonusRes.getInstance().myItemCraftChance = 1;
			}
			else if(myUseItem ==34 || myUseItem==38)
			{
				ItemBonusRes.getInstance().myItemCraftChance = 2;
			}
			else if(myUseItem ==35 || myUseItem ==39)
			{
				ItemBonusRes.getInstance().myItemCraftChance = 3;
			}
			else if(myUseItem ==40)
			{
				ItemBonusRes.getInstance().myItemCraftChance = 4;
			}
			
		}
		else
		{
			ItemBonusRes.getInstance().myItemCraftChance = -1;
		}
		
		
	}
	
	public override void ConfirmEvent()
	{
		bool isUseCreditSuccess = false;
		
		mySucessType = 0;
		if(selectDialog == DIALOG_RECRAFT)
		{
			// A recraft charges the cost, sets the craft chance, starts the overlay and then uses
			// up the selected ingredient.
			isUseCreditSuccess = Game.getInstance().useCredit(cost);
			if(isUseCreditSuccess)
			{
				if(Game.getInstance().enableTouch == false && Game.getInstance().isInTutorial == false && Game.getInstance().myTutiral.checkTutorialFlag() == 32)
				{
					Game.getInstance().enableTouch = true ;
					Game.getInstance().myUITutorialCourt ++; 
				}
				
				changeReceaftType();
				
				runSucess();
				mySucessType = 1;
				if(itemSelected!=-1)
				{
					// The ingredient is used up at confirm time, not when the animation ends. At
					// zero quantity it is removed from the inventory, and the list and bag tags
					// are refreshed.
					Item iTem = (Item) myIngredientsList[itemSelected];
					iTem.myQuantity -- ;
					if(iTem.myQuantity <= 0)
					{
						MainCharStat.getInstance().myInventory.removeItem(iTem);
					}
					updateIngredients();
					UIInventory uiiv = Game.getInstance().camUI[1].GetComponent<UIInventory>();
					uiiv.itemBagClass.refleshTag();
				}
				
			}
		}
		else if(selectDialog == DIALOG_UPGRADE)
		{
			isUseCreditSuccess = Game.getInstance().useCredit(cost);
			if(isUseCreditSuccess)
			{
				runSucess();
				mySucessType = 0;
			}
		}
		else if(selectDialog == DIALOG_NOMENY)
		{
			//open shop
			base.ConfirmEvent();
			Game.getInstance().isOpenIAP = true;
			Game.getInstance().myUIAppPurchaseInMenu.showMyDialog();
			dialogClass.hide();
			return;
		}
		
		// Only a successful payment marks the game for saving and resets the selection, the cost
		// and isshowDialog.
		if(isUseCreditSuccess)
		{
			Game.getInstance().isNeedSaveFlag = true;
		}
		else
		{
			// Returns early, so itemSelected, cost and isshowDialog keep their values while the
			// no-money dialog takes over.
			showNoMoneyDialog();
			return ;
		}
		
		itemSelected = -1;
		base.ConfirmEvent();
		
		isshowDialog = false;
		
		cost = 0;
		dialogClass.hide();
	}
	
	public override void CancelEvent()
	{
		// At tutorial flag 32 with touch disabled, cancelling puts the player back in the tutorial
		// and shows its dialog again, which undoes the hide in showRecraftDialog.
		if(Game.getInstance().enableTouch == false && Game.getInstance().myTutiral.checkTutorialFlag() == 32)
		{
			Game.getInstance().isInTutorial = true;
			Game.getInstance().myTutiral.showMyDialog(false);
		}
		
		base.CancelEvent();
		cost = 0;
		isshowDialog = false;
		
		dialogClass.hide();
	}
	
	void drawItemInfo()
	{
		GUI.Label (myRect_ItemName , myCurrentItem.myName + " Lv."+ myCurrentItem.myLevel , UIInterface.getInstance().getFont(GlobalRes.RARE_COLOR[myCurrentItem.myRareLevel] ,TextAnchor.MiddleLeft ,45));
		myExpNeed =myCurrentItem.getExpNeed();
		
		// Pads both numbers to three digits: 7 familiarity with 120 needed gives "XP 007 / 120".
		// It shares the rarity row, aligned right.
		string familiarityStr =  string.Format("XP {0:000} / {1:000}", myCurrentItem.myFamiliarity, myExpNeed);
		
		if(Game.getInstance().myLanguage == "ja")
		{
			GUI.Label (myRect_RareLevel, ItemRes.RARE_NAME_JP[myCurrentItem.myRareLevel] , UIInterface.getInstance().getFont(GlobalRes.RARE_COLOR[myCurrentItem.myRareLevel] ,TextAnchor.MiddleLeft ,35));	
		}
		else
		{
			GUI.Label (myRect_RareLevel, ItemRes.RARE_NAME[myCurrentItem.myRareLevel] , UIInterface.getInstance().getFont(GlobalRes.RARE_COLOR[myCurrentItem.myRareLevel] ,TextAnchor.MiddleLeft ,35));	
		}
		GUI.Label (myRect_RareLevel, familiarityStr ,UIInterface.getInstance().getFont(GlobalRes.RARE_COLOR[myCurrentItem.myRareLevel] ,TextAnchor.MiddleRight ,35));	
		
		int displayIdx = 0;
		string  displayValue = familiarityStr;
		// Starts at index 1 and skips zero bonuses. Each shown bonus goes on a new row 37 units
		// apart, so the third one sits at 430+2*37=504 before scaling.
		for(int i = 1;i<myCurrentItem.myBonusValueList.Length;i++)
		{
			float value = myCurrentItem.myBonusValueList[i];
			
			if( value!=0)
			{
				myRect_BonusName.y = (430 + (displayIdx*37))*GlobalRes.uiScale;
				displayIdx++;
				ItemBonusRes.ItemBonusInfo itemBonusInfo = ItemBonusRes.getInstance().getItemBonusInfoByID(i) ;
				
				// Bonus IDs 1 to 5 are shown as plain values; higher IDs are shown with two
				// decimals.
				if(itemBonusInfo.id < 6 && itemBonusInfo.id >0)
				{
					displayValue = value.ToString();
				}
				else if(itemBonusInfo.id >0)
				{
					displayValue = string.Format("{0:0.00}" , value);
				}
				GUI.Label (myRect_BonusName, itemBonusInfo.myName, UIInterface.getInstance().getFont(GlobalRes.RARE_COLOR[ItemRes.RARE_NORMAL] ,TextAnchor.MiddleLeft ,40));
				GUI.Label (myRect_BonusName, displayValue , UIInterface.getInstance().getFont(GlobalRes.RARE_COLOR[ItemRes.RARE_NORMAL] ,TextAnchor.MiddleRight ,40));
			}
		}
		GUI.Label (myRect_ItemDesc ,myCurrentItem.myDesc, UIInterface.getInstance().getFont(GlobalRes.RARE_COLOR[ItemRes.RARE_NORMAL] ,TextAnchor.MiddleLeft ,40));	
		// Shows "Lv Max" at or above max level; otherwise it shows the next step, for example "Lv
		// 3 > Lv 4".
		if(myCurrentItem.myLevel >= myCurrentItem.myMaxLevel)
		{
			displayValue = "Lv Max";
		}
		else
		{
			displayValue = "Lv "+ myCurrentItem.myLevel + " > Lv " + (myCurrentItem.myLevel+1);
		}
		GUI.Label (myRect_LevelUp_txt , displayValue , UIInterface.getInstance().getFont(GlobalRes.RARE_COLOR[ItemRes.RARE_NORMAL] ,TextAnchor.MiddleCenter ,40));
		GUI.Label (myRect_reCraft_txt , myCurrentItem.myName , UIInterface.getInstance().getFont(GlobalRes.RARE_COLOR[ItemRes.RARE_NORMAL] ,TextAnchor.MiddleCenter ,30));
		if(itemSelected!=-1)
		{
			Item iTem = (Item)myIngredientsList[itemSelected];
			GUI.Label (myRect_Ingred_txt , iTem.myName , UIInterface.getInstance().getFont(GlobalRes.RARE_COLOR[ItemRes.RARE_NORMAL] ,TextAnchor.MiddleCenter ,30));	
		}
	
	}
}
