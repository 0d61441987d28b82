/*
 * Runs the shop tab of the inventory window. It builds a sorted stock from the loot pack chosen by
 * the current stage and difficulty, and shows it in a 4×7 grid filtered by the active category
 * tab. The buy and buy-back buttons choose whether the grid lists shop stock or items the player
 * has sold. Selecting a cell hands the item to invClass, which handles dragging. buyItem, itemSold
 * and buyBackItem change credits and the inventory, and then rebuild the grid. When the player
 * lacks credits or bag space, a shared UIDialog is shown, and its confirm and cancel come back
 * through ConfirmEvent and CancelEvent.
 */
using UnityEngine;
using System.Collections;

public class UIShop : UIMenu 
{
	/// <summary>
	/// Category tab indices. Only tabs 1 to 4 are laid out and drawn, and 0 is handled as a special
	/// case by activateTag.
	/// </summary>
	private static int TAG_ALL = 0;
	private static int TAG_WEA = 1;
	private static int TAG_ARM = 2;
	private static int TAG_ACC = 3;
	private static int TAG_MIS = 4;
	
	public static int BTN_SELL = 1;
	public static int BTN_BUY = 0;
	public static int BTN_BACK = 2;
	
	public Texture2D myTex_FrameBG;
	private Rect rectFrameBG;
	private Texture2D myTex_ItemBorder;
	private Rect rectItemBorder;
	
	private Texture2D[] myTex_ItemBorderBG = new Texture2D[5];
	private Texture2D[] myTagShopBgOff = new Texture2D[5];
	private Texture2D[] myTagShopBgOn = new Texture2D[5];
	
	private Texture2D[] myTagBg = new Texture2D[5];//items tag array
	private Rect[] rectTagBg = new Rect[5];
	
	/// <summary>
	/// Indexed [column, row]. The grid holds at most 28 items, so any further items in the display
	/// list are not shown.
	/// </summary>
	private Texture2D[,] myTex_ItemIconBg = new Texture2D[4, 7]; 
	private Rect[,] rectIconBg = new Rect[4, 7];
	private Texture2D myTex_ItmIcnBgOff ;
	
	private Texture2D[] myTex_BtnOn = new Texture2D[3];
	private Texture2D[] myTex_BtnOff = new Texture2D[3];
	private Texture2D[] my_Btn = new Texture2D[3];
	private Rect[] rectBtn = new Rect[3];
	public GUIStyle btn_button;
	
	private Rect myInventoryRect;
	public UIInventory invClass;
	/// <summary>
	/// Starts on the weapons tab, and activateBtn reapplies it on every mode change.
	/// </summary>
	private int currentTag = 1;
	private int myStatus = 0 ;
	/**********************************resolution******************/
	public float _x ;
	public float _y ;
	/****************************************************************/
	public UIItemBag uiItemClass;
	
	private int myShopListID = 0;
	private ArrayList myShopItemList;
	private ArrayList myDisplayList = new ArrayList();
	private Rect myRect_ShopArea;
	private ArrayList myBuyBackList;
	
	/// <summary>
	/// Stays false until the stock list exists. updateList does nothing before that.
	/// </summary>
	private bool inited = false;
	
	private UIDialog dialogClass;
	private UIItemBag itemBagClass;

	// Use this for initialization
	void Start () 
	{
		myTex_BtnOn[0] = Game.getInstance().LoadImage("Status UI/btn_buy_on");
		myTex_BtnOff[0] = Game.getInstance().LoadImage("Status UI/btn_buy_off");
		
		// Slots 1 and 2 both use the buy-back images.
		for (int i = 1 ; i < 3 ; i++)
		{
			myTex_BtnOn[i] = Game.getInstance().LoadImage("Status UI/btn_buyback_on");
			myTex_BtnOff[i] = Game.getInstance().LoadImage("Status UI/btn_buyback_off");
		}
		
		init();
		
		// The stock is built once, in Start, and is not rebuilt when show() is called again.
		genShopItemList();
		
		inited = true;
		
		show();
		
		// The tab and border textures come from the item bag. activateBtn and activateTag
		// therefore run again after this copy, so the tabs and border pick up the real images.
		myTex_ItemBorderBG = uiItemClass.myTex_FrameTitle;
		myTagShopBgOff = uiItemClass.myTagBgOff;
		myTagShopBgOn = uiItemClass.myTagBgOn;
		myTex_ItmIcnBgOff = uiItemClass.myTex_ItemIconBgOff;
		
		activateBtn(BTN_BUY);
		activateTag(TAG_WEA);
		
		initPos();		
		
		//get inventory base pos
		myInventoryRect = invClass.getBasePos();
		
		// The dialog and item bag components are looked up here, and the popups and ConfirmEvent
		// depend on them.
		dialogClass = gameObject.GetComponent<UIDialog>();
		itemBagClass = gameObject.GetComponent<UIItemBag>();
	}
	
	public override void show ()
	{
		base.show();
		// Each reopening goes back to buy mode and clears any selection made in the shop.
		activateBtn(BTN_BUY);
		//clear selectedItem
		invClass.selectItemFromOtherUI(UICharStatus.SHP,-1);
	}
	
	private void genShopItemList()
	{
		//sort items by category and alphabet
		myShopItemList = sortShopList( randomItemList() );
	}
	
	private ArrayList randomItemList()
	{
		int diff = Game.getInstance().getGameDiff();		
		StageRes.Stage_INFO stgInfo = StageRes.getInstance().getStageInfo(Game.getInstance().myGameStage);
		// The loot pack ID is taken per difficulty from the current stage's entry. A loot pack
		// with ID -1 yields null instead of a list.
		myShopListID = stgInfo.myShopID[diff];
		LootPackRes.LootPack_INFO lp = LootPackRes.getInstance().getLootPackInfo(myShopListID);
		
		if (lp.myID == -1)
			return null;
		
		// The clone is a shallow copy, so the loot pack's own ArrayList is not modified here.
		ArrayList shopItems = lp.myItemArray.Clone() as ArrayList;
		
		return shopItems;
	}
	
	private ArrayList sortShopList(ArrayList list)
	{
		ArrayList shopList = new ArrayList();		
		int lpIndex = 0;
		
		ArrayList weaList = new ArrayList();
		ArrayList armList = new ArrayList();
		ArrayList misList = new ArrayList();
		
		// Groups IDs by their first letter: 'm' for consumables, 'w' for weapons and 'a' for
		// armour. IDs starting with any other letter are dropped. For example,
		// ["w2","m1","a1","w1","x9"] comes out as m1, w1, w2, a1.
		foreach (string id in list)
		{
			char c = id[0];
			if (c == 'm')
				misList.Add(id);
			else if (c == 'w')
				weaList.Add(id);
			else if (c == 'a')
				armList.Add(id);
		}
		
		misList.Sort();		
		weaList.Sort();
		armList.Sort();
		
		foreach (string id in misList)
			additemToShopList(id, shopList);

		foreach (string id in weaList)
			additemToShopList(id, shopList);
		
		foreach (string id in armList)
			additemToShopList(id, shopList);
		
		return shopList;
	}
	
	void additemToShopList(string id, ArrayList list )
	{
		Item itm = ItemRes.getInstance().getItemById( id );
		list.Add(itm);
	}
	
	void initPos()
	{
		rectFrameBG = GlobalRes.scaleByPhoneiPad2(new Rect( 25, 35, myTex_FrameBG.width, myTex_FrameBG.height ));
		rectItemBorder = GlobalRes.scaleByPhone(new Rect( 94, 274, myTex_ItemBorderBG[0].width, myTex_ItemBorderBG[0].height ));		
		
		for (int i = 1 ;i < 5; i++)
		{
			// Tabs 1 to 4 are laid out side by side, each overlapping the one before by 4 units.
			rectTagBg[i] = GlobalRes.scaleByPhone(new Rect( 94 + (myTagShopBgOff[i].width - 4)*(i-1), 176, myTagShopBgOff[i].width, myTagShopBgOff[i].height ));
		}	
		
		for (int h = 0 ; h < 7 ; h++)
		{
			for (int w = 0 ; w < 4 ; w++)
			{
				// Cells step by the icon size plus 1, so the grid has a one-unit gap between
				// cells.
				rectIconBg[w,h] = GlobalRes.scaleByPhone(new Rect( 102 + (myTex_ItmIcnBgOff.width+1)*w, 346 + (myTex_ItmIcnBgOff.height + 1)*h, myTex_ItmIcnBgOff.width, myTex_ItmIcnBgOff.height ));
			}
		}
		
		// Covers the whole 4×7 grid. getShopArea exposes it to other UI so it can tell whether a
		// point is over the shop.
		myRect_ShopArea = GlobalRes.scaleByPhone(new Rect(102, 346, (myTex_ItmIcnBgOff.width + 1)* 4, (myTex_ItmIcnBgOff.height + 1)* 7 ));
		
		for (int i =0 ; i < 3; i++ )
		{
			rectBtn[i] = GlobalRes.scaleByPhone(new Rect( 110 + (myTex_BtnOn[i].width - 2)*i, 1265, myTex_BtnOn[i].width, myTex_BtnOn[i].height ));	
		}
	}
	
	public Rect getShopArea()
	{
		return myRect_ShopArea;
	}
	
	public override void Draw ()
	{		
		GUI.BeginGroup(myInventoryRect);
		
		GUI.DrawTexture(rectFrameBG, myTex_FrameBG);
		GUI.DrawTexture(rectItemBorder, myTex_ItemBorder);
		
		//tag
		for ( int i = 1 ; i < 5 ; i++)
		{
			GUI.DrawTexture(rectTagBg[i], myTagBg[i]);
			if (GUI.Button(rectTagBg[i], "", btn_button))
			{
				activateTag(i);
				SoundManager.getInstance().playSound("UI_07");
			}
		}
		
		for( int h = 0 ; h < 7 ; h++)
		{		
			for( int w = 0 ; w < 4 ; w++ )
			{
				GUI.DrawTexture(rectIconBg[w,h], myTex_ItemIconBg[w,h]);
				// The slot index runs row by row. For example, column 2 in row 1 is 1*4+2 = 6, the
				// seventh item in the display list.
				int id = h*4 + w;
				if (id < myDisplayList.Count)
				{
					Item itm = (Item)myDisplayList[id];
					GUI.DrawTexture(rectIconBg[w,h], itm.getIconTexture());
					if (invClass.itemSelected == id && invClass.getSelectUIID() == UICharStatus.SHP)
						GUI.DrawTexture(rectIconBg[w,h], uiItemClass.myTex_ItemSelectRare[ItemRes.RARE_NORMAL]);
					else
						GUI.DrawTexture(rectIconBg[w,h], uiItemClass.myTex_ItemIconRare[ItemRes.RARE_NORMAL]);
					
					// RepeatButton reports true while the cell is held down. Selection only starts
					// when touch is enabled, no item is already being dragged and the colour panel
					// is hidden.
					if (GUI.RepeatButton(rectIconBg[w,h], "", GUIStyle.none) && invClass.isTouchEnable() && !invClass.isClickItem
						&& !invClass.getIsColorPanelShow() )
					{
						selectItem(id, rectIconBg[w,h]);
					}
				}
			}
		}
		
		// Only the buy and buy-back buttons are drawn. Slot 2 is laid out but has no on-screen
		// button.
		for ( int i = 0 ; i < 2 ; i++)
		{
			GUI.DrawTexture(rectBtn[i], my_Btn[i]);
			if (GUI.Button(rectBtn[i], "", btn_button))
			{
				btnClickEvent(i);
				SoundManager.getInstance().playSound("UI_07");
			}
		}
		
		GUI.EndGroup();
	}
	
	private void selectItem(int id, Rect rect)
	{
		//checkTuT
		if (Game.getInstance().myTutiral.checkTutorialFlag() >= 27 && Game.getInstance().myTutiral.checkTutorialFlag() <= 28
			&& Game.getInstance().isInTutorial == true 	)
			return;
		
		if (Game.getInstance().myTutiral.checkTutorialFlag() >= 24 && Game.getInstance().myTutiral.checkTutorialFlag() < 27 
			&& Game.getInstance().isInTutorial == true )
		{
			Game.getInstance().myUITutorialCourt++;
			return;
		}
		
		invClass.selectItemFromOtherUI(UICharStatus.SHP,id);
		invClass.orgMousePosX = Input.mousePosition.x;
		// Input.mousePosition measures y from the bottom of the screen, while GUI measures from
		// the top, so y is flipped before being stored.
		invClass.orgMousePosY = Screen.height - Input.mousePosition.y;
		Item itm = (Item)myDisplayList[id];
		invClass.setSelectItem(itm.getIconTexture(),rect);
		invClass.setCurrentSelectItem(itm);
		invClass.isClickItem = true;
	}
	
	private void activateTag(int tagID)
	{
		// For tab 0, currentTag becomes weapons, but the highlight, the border and the filter
		// below still use 0. No category in updateList matches 0.
		if (tagID == TAG_ALL)
		{
			currentTag = TAG_WEA;
		}
		else
		{
			currentTag = tagID;
		}
		
		for (int i = 0 ; i < 5 ; i++ )
		{
			if (i == tagID)
			{
				myTagBg[i] = myTagShopBgOn[i];
			}
			else
			{
				myTagBg[i] = myTagShopBgOff[i];
			}
		}
		
		myTex_ItemBorder = myTex_ItemBorderBG[tagID];
		
		updateList(tagID);
	}
	
	private void updateList(int catergoryId)
	{
		if ( !inited )
			return;
		
		//clear first
		myDisplayList.Clear();
		
		// In buy-back mode, an empty list is created on first use, so the loop below never sees
		// null.
		ArrayList target;
		if (myStatus == BTN_BUY)
			target = myShopItemList;
		else	//show buy back item
		{
			if (myBuyBackList == null)
				myBuyBackList = new ArrayList();
			target = myBuyBackList;
		}
		
		for (int i =0 ; i < target.Count ; i++)
		{
			Item itm = (Item) target[i];
			
			// Consumables go to the misc tab, melee and ranged to weapons, and armour and helms to
			// armour. Any other category goes to accessories.
			if (itm.myCategory == ItemRes.ITEM_CONSUMABLE)
			{
				if (catergoryId == TAG_MIS)
					myDisplayList.Add(itm);
			}
			else if ( itm.myCategory == ItemRes.ITEM_MELEE || itm.myCategory == ItemRes.ITEM_RANGE )
			{
				if (catergoryId == TAG_WEA)
					myDisplayList.Add(itm);
			}
			else if (itm.myCategory == ItemRes.ITEM_ARMOR || itm.myCategory == ItemRes.ITEM_HELM )
			{
				if (catergoryId == TAG_ARM)
					myDisplayList.Add(itm);
			}
			else
			{
				if (catergoryId == TAG_ACC)
					myDisplayList.Add(itm);
			}
		}
		
		updateDisplayItem();
	}
	
	private void updateDisplayItem()
	{
		int num = myDisplayList.Count;
		int total = 0;
		
		for (int h = 0 ; h < 7  ; ++h)
		{
			// Resets all 28 cell backgrounds to the unselected texture.
			for (int w = 0 ; w < 4 ; ++w)
			{
				myTex_ItemIconBg[w,h] = myTex_ItmIcnBgOff;
			}
		}
	}
	
	private void activateBtn(int btnId)
	{
		myStatus = btnId;
		// This first rebuild uses the button ID as a category. activateTag right after rebuilds
		// with currentTag, and that result is what is displayed.
		updateList(btnId);
		
		activateTag(currentTag);
		for (int i = 0 ; i < 3 ; i++ )
		{
			if (i == btnId)
			{
				my_Btn[i] = myTex_BtnOn[i];
			}
			else
			{
				my_Btn[i] = myTex_BtnOff[i];
			}
		}
	}
	
	private void btnClickEvent(int btnId)
	{
		activateBtn(btnId);	
		
		switch(btnId)
		{
		case 0:
			break;
		case 1:
			break;
		case 2:
			break;
		}
	}
	
	public int getStatus()
	{
		return myStatus;
	}
	
	public void itemSold(Item item, int myQuan)
	{		
		// Pays the sell price for each unit sold before the stacks are changed.
		Game.getInstance().addCredit(item.getSellPrice() * myQuan);
		
		if (myBuyBackList == null)
			myBuyBackList = new ArrayList();
		
		int newQuan = item.myQuantity - myQuan;		
		// The buy-back entry is a fresh item from ItemRes, raised by myQuan-1, so it holds myQuan
		// if it starts at one.
		Item newItm = ItemRes.getInstance().getItemById(item.itemID);		
		newItm.addQuantity(myQuan-1);		
		
		myBuyBackList.Add(newItm);
		
		// For example, selling 2 from a stack of 5 leaves newQuan 3 and shrinks the stack. Selling
		// all 5 gives 0, and the item is removed from the inventory.
		if (newQuan > 0)
		{
			item.addQuantity(-myQuan);
		}
		else
		{
			MainCharStat.getInstance().myInventory.removeItem(item);
		}
		
		updateList(currentTag);
	}
	
	public delegate bool predicate(int i);
	
	
	public bool buyItem(Item itm, int Quantity)
	{
		//check money!
		if (Game.getInstance().getCredit() < itm.getCost() * Quantity)
		{
			//not enough money!
			showNoMoneyDialog();
			return false;
		}
		
		//check space
		if (MainCharStat.getInstance().myInventory.isFull())
		{
			showNoSpaceDialog();
			return false;
		}
		
		// A fresh item is created instead of the shop entry being added, so the shop stock object
		// stays untouched.
		Item newItm = ItemRes.getInstance().getItemById(itm.itemID);
		newItm.addQuantity(Quantity - 1);
		MainCharStat.getInstance().myInventory.addItem(newItm);			
		Game.getInstance().useCredit(itm.getCost() * Quantity);

		Game.getInstance().isNeedSaveFlag = true; //save all setting when popup store	
		
		updateList(currentTag);
		
		return true;
	}
	
	public bool buyBackItem(Item itm, int Quan)
	{
		//search id in buyBackList		
		int id = myBuyBackList.IndexOf(itm);		
		
		//check money		
		if (Game.getInstance().getCredit() < itm.getCost() * Quan)
		{
			//not enough money!
			showNoMoneyDialog();
			return false;
		}
		
		// Sets the stack to exactly Quan, whatever it held before. It is then charged at the
		// item's buy cost.
		itm.addQuantity(-itm.myQuantity);
		itm.addQuantity(Quan);
		MainCharStat.getInstance().myInventory.addItem(itm);					
		Game.getInstance().useCredit(itm.getCost() * Quan);
		
		Game.getInstance().isNeedSaveFlag = true; //save all setting when use store
	
		myBuyBackList.RemoveAt(id);
		
		updateList(currentTag);
		
		return true;
	}
	
	
	//popup dialog show
	private void showNoMoneyDialog()
	{
		dialogClass.show();
		dialogClass.FontSize(70);
		// The message language comes from Game.myLanguage, not from the system language.
		if (Game.getInstance().myLanguage == "ja")
			dialogClass.setDialogMessage( "クレジットが足りません。クレジットを購入しますか？" );
		else
			dialogClass.setDialogMessage( "You don't have enough credits! Add more credits?" );
		dialogClass.setDialogShow(this);
	}
	
	private void showNoSpaceDialog()
	{
		dialogClass.show();
		dialogClass.FontSize(70);
		// A full bag: the text the pick-up shows, and only the way back.
		dialogClass.CanResetCoin(false);
		dialogClass.setDialogMessage( "Bag Full!!" );
		dialogClass.setDialogShow(this);
	}

	public override void ConfirmEvent ()
	{
		// Confirming the no-credits dialog opens the in-app credit purchase dialog, then hides this
		// dialog and refreshes the item bag tags.
		Game.getInstance().isOpenIAP = true ;
		Game.getInstance().myUIAppPurchaseInMenu.showMyDialog();
		base.ConfirmEvent ();
		dialogClass.hide();
		itemBagClass.refleshTag();
	}
	
	public override void CancelEvent ()
	{
		// Cancelling only closes the dialog, with no purchase prompt.
		base.CancelEvent ();
		dialogClass.hide();
	}
}
