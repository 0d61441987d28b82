/*
 * Draws and runs a bag panel that lists the character's carried items in a grid of 4 columns by 7
 * rows, 28 slots per page. The items are filtered by one of five category tabs and split across up
 * to four pages. activateTag rebuilds myDisplayList from the inventory's bag list for the chosen
 * filter. activatePage then copies the current page's items into the per-slot icon, background and
 * visibility arrays, which Draw renders on every GUI pass. Locked pages open a purchase prompt
 * through UIDialog, whose ConfirmEvent or CancelEvent callbacks either unlock the next page or
 * open the in-app purchase menu. Dragging is shared with invClass: selectItem hands it a slot, and
 * moveItemWithXY, itemBackOrgPos and the point lookups let it move, return or drop items by slot
 * index.
 */
using System;
using System.Collections;
using System.Xml.Serialization;
using UnityEngine;

public class UIItemBag : UIMenu
{
	/// <summary>
	/// Values for selectedDialog, which tell ConfirmEvent whether the open prompt was a page
	/// purchase or a not-enough-credits prompt.
	/// </summary>
	private const int Dialog_NULL = 0;

	private const int Dialog_ADDBAG = 1;

	private const int Dialog_NOMONEY = 2;

	/// <summary>
	/// Tab indexes; each also indexes myTagBg, myTagBgOn, myTagBgOff and myTex_FrameTitle, and
	/// selects the filter used in updateList.
	/// </summary>
	private static int TAG_ALL = 0;

	private static int TAG_WEA = 1;

	private static int TAG_ARM = 2;

	private static int TAG_ACC = 3;

	private static int TAG_MIS = 4;

	private Texture2D myTex_InventoryBG;

	public Texture2D myTex_NewIcon;

	private Rect rectRightBG;

	private int selectedDialog;

	private Texture2D my_FrameTitle;

	public Texture2D[] myTex_FrameTitle = new Texture2D[5];

	private Rect rectFrameTitle;

	public GUIStyle btn_button;

	private ArrayList myDisplayList = new ArrayList();

	private Rect myInventoryRect;

	public UIInventory invClass;

	public float _x;

	public float _y;

	private Rect rectTest;

	private int currentPage;

	private int currentTag;

	public Texture2D[] myTex_ItemIconRare = new Texture2D[5];

	public Texture2D[] myTex_ItemSelectRare = new Texture2D[5];

	public float testValue;

	/// <summary>
	/// Slot arrays are indexed [column, row] with 4 columns and 7 rows, and a slot index is row * 4
	/// + column; for example, index 9 is column 1, row 2.
	/// </summary>
	private Texture2D[,] myTex_ItemIcon = new Texture2D[4, 7];

	private Texture2D[,] myTex_ItemIconBg = new Texture2D[4, 7];

	public Texture2D myTex_ItemIconBgOff;

	private Rect[,] rectIconBg = new Rect[4, 7];

	/// <summary>
	/// Home rectangles of each slot; rectIconBg is offset while an item is dragged and is reset
	/// from these.
	/// </summary>
	private Rect[,] orgItemPos = new Rect[4, 7];

	private bool[,] isItemDisplay = new bool[4, 7];

	public Texture2D[] myTagBgOff = new Texture2D[5];

	public Texture2D[] myTagBgOn = new Texture2D[5];

	private Texture2D[] myTagBg = new Texture2D[5];

	private Rect[] rectTagBag = new Rect[5];

	public Texture2D[] myTex_PageTagBgOn = new Texture2D[4];

	public Texture2D[] myTex_PageTagBgOff = new Texture2D[4];

	private Texture2D[] myTex_PageTagBg = new Texture2D[4];

	private Texture2D[,] myTex_PageTagIconBg = new Texture2D[5, 4];

	private Texture2D[,] myTex_ItemImg = new Texture2D[5, 4];

	private Texture2D[,] myTex_Qty = new Texture2D[5, 4];

	private Rect[] rectPageTag = new Rect[4];

	private Rect[] rectPageLockTag = new Rect[4];

	public Texture2D myTex_lock;

	/// <summary>
	/// Coin price of one more page; Start replaces it with otherSettingRes.addBagPrice.
	/// </summary>
	private int addItemBagCoin = 100;

	public UIDialog dialogClass;

	/// <summary>
	/// True while the purchase prompt is open; Draw ignores tab and unlocked-page presses while it
	/// is set.
	/// </summary>
	public bool addingNewItemBag;

	private string myTxt_AreYouSure = string.Empty;

	private void Start()
	{
		this.myTex_InventoryBG = Game.getInstance().LoadImage("Status UI/frame_inventory 1");
		this.myTex_FrameTitle[0] = Game.getInstance().LoadImage("Status UI/frame_invsort_all 1");
		this.myTex_FrameTitle[1] = Game.getInstance().LoadImage("Status UI/frame_invsort_weapons 1");
		this.myTex_FrameTitle[2] = Game.getInstance().LoadImage("Status UI/frame_invsort_protectives 1");
		this.myTex_FrameTitle[3] = Game.getInstance().LoadImage("Status UI/frame_invsort_accessories 1");
		this.myTex_FrameTitle[4] = Game.getInstance().LoadImage("Status UI/frame_invsort_misc 1");
		// show must run before initPos: it reaches activatePage, which fills myTex_PageTagBg, and
		// initPos reads those textures' widths.
		this.init();
		this.show();
		this.activateTag(UIItemBag.TAG_ALL);
		this.activatePage(0);
		this.initPos();
		this.dialogClass = base.GetComponent<UIDialog>();
		this.addItemBagCoin = otherSettingRes.addBagPrice;
	}

	public void showConfirmDialog(int fontSize)
	{
		this.addingNewItemBag = true;
		this.dialogClass.show();
		// The prompt is chosen by the coins held at call time; for example, 150 coins against a
		// price of 100 leaves 50 and offers the purchase, while 80 coins gives the
		// not-enough-credits prompt.
		if (Game.getInstance().myCoin - this.addItemBagCoin >= 0)
		{
			this.selectedDialog = 1;
			if (Game.getInstance().myLanguage == "ja")
			{
				this.myTxt_AreYouSure = this.addItemBagCoin + " credits required.Continue to purchase new backpack?";
			}
			else
			{
				this.myTxt_AreYouSure = this.addItemBagCoin + " credits required.Continue to purchase new backpack?";
			}
		}
		else
		{
			this.selectedDialog = 2;
			if (Game.getInstance().myLanguage == "ja")
			{
				this.myTxt_AreYouSure = " クレジットが足りません。クレジットを購入しますか？";
			}
			else
			{
				this.myTxt_AreYouSure = " You don't have enough credits! Add more credits?";
			}
		}
		this.dialogClass.setDialogMessage(this.myTxt_AreYouSure);
		this.dialogClass.FontSize(fontSize);
		// Registers this menu as the receiver, so the dialog calls back ConfirmEvent or
		// CancelEvent.
		this.dialogClass.setDialogShow(this);
	}

	public override void ConfirmEvent()
	{
		if (this.selectedDialog == 1)
		{
			this.addedNewItemBag();
		}
		else if (this.selectedDialog == 2)
		{
			Game.getInstance().isOpenIAP = true;
			Game.getInstance().myUIAppPurchaseInMenu.showMyDialog();
		}
		// Cleared so that a later confirm with no new showConfirmDialog does nothing.
		this.selectedDialog = 0;
		this.dialogClass.hide();
		this.addingNewItemBag = false;
	}

	public override void CancelEvent()
	{
		this.dialogClass.hide();
		this.addingNewItemBag = false;
	}

	private void addedNewItemBag()
	{
		Game.getInstance().myCoin -= this.addItemBagCoin;
		// Unlocks only the first locked page in order and sets inventory capacity to 28 slots per
		// unlocked page; for example, unlocking index 2 sets 84.
		for (int i = 0; i < 4; i++)
		{
			if (!Game.getInstance().isItemBagUnlick[i])
			{
				Game.getInstance().isItemBagUnlick[i] = true;
				MainCharStat.getInstance().myInventory.setMaxQuantity(28 * (i + 1));
				break;
			}
		}
	}

	private void initPos()
	{
		// Positions are given in a large reference layout and scaled by GlobalRes; the background
		// is right-aligned so its right edge sits at x = 1014 before scaling.
		this.rectRightBG = GlobalRes.scaleByPhoneiPad2(new Rect(1014f - (float)this.myTex_InventoryBG.width, 55f, (float)this.myTex_InventoryBG.width, (float)this.myTex_InventoryBG.height));
		this.rectFrameTitle = GlobalRes.scaleByPhone(new Rect(1430f, 311f, 228f, 31f));
		for (int i = 0; i < 5; i++)
		{
			// Each tab starts its width minus 4 after the previous one, so neighbouring tabs
			// overlap by 4 pixels.
			this.rectTagBag[i] = GlobalRes.scaleByPhone(new Rect((float)(1430 + (this.myTagBgOff[i].width - 4) * i), 210f, (float)this.myTagBgOff[i].width, (float)this.myTagBgOff[i].height));
		}
		for (int j = 0; j < 4; j++)
		{
			// Page tabs sit 1 pixel apart; the lock icon rectangle is shifted 15 to the right and
			// is 30 narrower than its tab.
			this.rectPageTag[j] = GlobalRes.scaleByPhone(new Rect((float)(1500 + (this.myTex_PageTagBg[j].width + 1) * j), 1300f, (float)this.myTex_PageTagBg[j].width, (float)this.myTex_PageTagBg[j].height));
			this.rectPageLockTag[j] = GlobalRes.scaleByPhone(new Rect((float)(1515 + (this.myTex_PageTagBg[j].width + 1) * j), 1300f, (float)(this.myTex_PageTagBg[j].width - 30), (float)this.myTex_PageTagBg[j].height));
		}
		this.initButtonPos();
	}

	public void initButtonPos()
	{
		for (int i = 0; i < 7; i++)
		{
			for (int j = 0; j < 4; j++)
			{
				// Cells step one background size plus 1 pixel from (1435, 390); rectIconBg and
				// orgItemPos start equal so that a dragged slot can be reset.
				this.rectIconBg[j, i] = GlobalRes.scaleByPhone(new Rect((float)(1435 + (this.myTex_ItemIconBgOff.width + 1) * j), (float)(390 + (this.myTex_ItemIconBgOff.height + 1) * i), (float)this.myTex_ItemIconBgOff.width, (float)this.myTex_ItemIconBgOff.height));
				this.orgItemPos[j, i] = GlobalRes.scaleByPhone(new Rect((float)(1435 + (this.myTex_ItemIconBgOff.width + 1) * j), (float)(390 + (this.myTex_ItemIconBgOff.height + 1) * i), (float)this.myTex_ItemIconBgOff.width, (float)this.myTex_ItemIconBgOff.height));
			}
		}
	}

	private void activatePage(int PageId)
	{
		// Ignored while an item is held, so the grid under a dragged item does not change.
		if (this.invClass.isClickItem)
		{
			return;
		}
		if (this.currentPage != PageId)
		{
			// A change of page clears the selection, because slot indexes refer to the current
			// page.
			this.invClass.itemSelected = -1;
		}
		this.currentPage = PageId;
		this.updateDisplayItem(PageId);
		for (int i = 0; i < 4; i++)
		{
			if (i == PageId)
			{
				this.myTex_PageTagBg[i] = this.myTex_PageTagBgOn[i];
			}
			else
			{
				this.myTex_PageTagBg[i] = this.myTex_PageTagBgOff[i];
			}
		}
	}

	public void refleshTag()
	{
		this.activateTag(this.currentTag);
	}

	private void activateTag(int tagID)
	{
		if (this.invClass.isClickItem)
		{
			return;
		}
		if (this.currentTag != tagID)
		{
			this.invClass.itemSelected = -1;
		}
		this.currentTag = tagID;
		for (int i = 0; i < 5; i++)
		{
			if (i == tagID)
			{
				this.myTagBg[i] = this.myTagBgOn[i];
			}
			else
			{
				this.myTagBg[i] = this.myTagBgOff[i];
			}
		}
		this.my_FrameTitle = this.myTex_FrameTitle[tagID];
		// The filtered list is rebuilt before the page refresh that reads it; the current page is
		// kept, so a page past the end of the filtered list shows only empty slots.
		this.updateList(tagID);
		this.activatePage(this.currentPage);
	}

	public override void Draw()
	{
		this.rectTest = GlobalRes.scaleByPhone(new Rect(this._x, this._y, 228f, 31f));
		// Everything below is drawn relative to myInventoryRect, which show takes from invClass.
		GUI.BeginGroup(this.myInventoryRect);
		GUI.DrawTexture(this.rectRightBG, this.myTex_InventoryBG);
		GUI.DrawTexture(this.rectFrameTitle, this.my_FrameTitle);
		for (int i = 0; i < 5; i++)
		{
			GUI.DrawTexture(this.rectTagBag[i], this.myTagBg[i]);
			// Buttons are invisible overlays on the drawn textures; a press counts only when no
			// prompt is open and invClass allows touch.
			if (!this.addingNewItemBag && GUI.Button(this.rectTagBag[i], string.Empty, this.btn_button) && this.invClass.isTouchEnable())
			{
				this.activateTag(i);
				SoundManager.getInstance().playSound("UI_13");
			}
		}
		for (int j = 0; j < 4; j++)
		{
			GUI.DrawTexture(this.rectPageTag[j], this.myTex_PageTagBg[j]);
			if (Game.getInstance().isItemBagUnlick[j])
			{
				if (!this.addingNewItemBag && GUI.Button(this.rectPageTag[j], string.Empty, this.btn_button) && this.invClass.isTouchEnable())
				{
					this.activatePage(j);
					SoundManager.getInstance().playSound("UI_07");
				}
			}
			else
			{
				GUI.DrawTexture(this.rectPageLockTag[j], this.myTex_lock);
				// Locked page tabs stay pressable even while a prompt is open, and pressing one
				// opens the purchase prompt.
				if (GUI.Button(this.rectPageTag[j], string.Empty, this.btn_button) && this.invClass.isTouchEnable())
				{
					this.showConfirmDialog(64);
					SoundManager.getInstance().playSound("UI_07");
				}
			}
		}
		for (int k = 0; k < 7; k++)
		{
			for (int l = 0; l < 4; l++)
			{
				// Empty slots get a blank Item from getItemFromList, so itemFromList is never null
				// here.
				Item itemFromList = this.getItemFromList(k * 4 + l);
				if (this.myTex_ItemIcon[l, k] != null && this.isItemDisplay[l, k])
				{
					GUI.DrawTexture(this.rectIconBg[l, k], this.myTex_ItemIcon[l, k]);
				}
				// The selected slot shows the held item's rarity highlight instead of its
				// background when the item is neither moving nor dropped here and the status UI
				// has this bag as its selection source.
				if (k * 4 + l == this.invClass.itemSelected && !this.invClass.isMoving && !this.invClass.isItemSelectHere && this.invClass.getSelectUIID() == UICharStatus.ITM)
				{
					GUI.DrawTexture(this.rectIconBg[l, k], this.myTex_ItemSelectRare[this.invClass.getCurrentSelectItem().myRareLevel]);
				}
				else
				{
					GUI.DrawTexture(this.rectIconBg[l, k], this.myTex_ItemIconBg[l, k]);
					if (this.myTex_ItemIcon[l, k] != null && this.isItemDisplay[l, k])
					{
						// Stack counts are shown only for consumables, ingredients and quest
						// items, anchored to the lower right within 92% of the cell.
						if (itemFromList.myCategory == ItemRes.ITEM_CONSUMABLE || itemFromList.myCategory == ItemRes.ITEM_INGREDIENTS || itemFromList.myCategory == ItemRes.ITEM_QUEST)
						{
							Rect position = new Rect(this.rectIconBg[l, k].x, this.rectIconBg[l, k].y, this.rectIconBg[l, k].width * 0.92f, this.rectIconBg[l, k].height * 0.92f);
							GUI.Label(position, itemFromList.myQuantity.ToString(), UIInterface.getInstance().getFont(new Color(1f, 1f, 1f, 1f), TextAnchor.LowerRight, 35));
						}
					}
					if (itemFromList.myItemIsNew == 1)
					{
						Rect newIconPosition = new Rect(this.rectIconBg[l, k].x + this.rectIconBg[l, k].width * 0.5f, this.rectIconBg[l, k].y * 0.98f, this.rectIconBg[l, k].width * 0.55f, this.rectIconBg[l, k].height * 0.55f);
						GUI.DrawTexture(newIconPosition, this.myTex_NewIcon);
					}
				}
				GUI.skin = UIInterface.getInstance().mySkin;
				// Only filled slots respond, since empty ones carry the off background.
				// RepeatButton is true on every pass while pressed, and the touch must not be
				// ending, so a press starts a drag. Pressing also clears the item's new marker.
				if (this.myTex_ItemIconBg[l, k] != this.myTex_ItemIconBgOff && GUI.RepeatButton(this.orgItemPos[l, k], string.Empty, GUIStyle.none) && this.invClass.isTouchEnable() && !this.invClass.isClickItem && Input.touches[0].phase != TouchPhase.Ended)
				{
					itemFromList.myItemIsNew = 0;
					this.selectItem(l, k);
				}
			}
		}
		GUI.EndGroup();
	}

	private void updateList(int catergoryId)
	{
		this.myDisplayList.Clear();
		ArrayList myBagList = MainCharStat.getInstance().myInventory.myBagList;
		// The bag list holds unique IDs; each one is resolved to its Item, and bag order is kept.
		for (int i = 0; i < myBagList.Count; i++)
		{
			Item itemByUID = MainCharStat.getInstance().myInventory.getItemByUID((int)myBagList[i]);
			if (catergoryId == UIItemBag.TAG_ALL)
			{
				this.myDisplayList.Add(itemByUID);
			}
			else if (catergoryId == UIItemBag.TAG_WEA)
			{
				if (itemByUID.myCategory == ItemRes.ITEM_MELEE || itemByUID.myCategory == ItemRes.ITEM_RANGE)
				{
					this.myDisplayList.Add(itemByUID);
				}
			}
			else if (catergoryId == UIItemBag.TAG_ARM)
			{
				if (itemByUID.myCategory == ItemRes.ITEM_ARMOR || itemByUID.myCategory == ItemRes.ITEM_HELM)
				{
					this.myDisplayList.Add(itemByUID);
				}
			}
			else if (catergoryId == UIItemBag.TAG_MIS)
			{
				if (itemByUID.myCategory == ItemRes.ITEM_CONSUMABLE)
				{
					this.myDisplayList.Add(itemByUID);
				}
			}
			else if (catergoryId == UIItemBag.TAG_ACC)
			{
				// As in the shop, every category but weapons, armour and consumables.
				if (itemByUID.myCategory == ItemRes.ITEM_ACESSORIES || itemByUID.myCategory > ItemRes.ITEM_CONSUMABLE)
				{
					this.myDisplayList.Add(itemByUID);
				}
			}
		}
	}

	private void updateDisplayItem(int pageID)
	{
		// The number of items on this page is clamped to 0..28. For example, 40 items give 28 on
		// page 0, 12 on page 1, and 0 on page 2, where the raw value is -16.
		int pageCount = this.myDisplayList.Count - 28 * pageID;
		if (pageCount > 28)
		{
			pageCount = 28;
		}
		else if (pageCount < 0)
		{
			pageCount = 0;
		}
		int shownCount = 0;
		for (int i = 0; i < 7; i++)
		{
			for (int j = 0; j < 4; j++)
			{
				if (shownCount < pageCount)
				{
					Item item = (Item)this.myDisplayList[28 * pageID + shownCount];
					this.myTex_ItemIcon[j, i] = item.getIconTexture();
					Item itemFromList = this.getItemFromList(i * 4 + j);
					// getItemFromList reads currentPage, which activatePage sets before calling
					// here, so it returns the same item as the line above.
					this.myTex_ItemIconBg[j, i] = this.myTex_ItemIconRare[itemFromList.myRareLevel];
					this.isItemDisplay[j, i] = true;
					shownCount++;
				}
				else
				{
					this.myTex_ItemIcon[j, i] = null;
					this.myTex_ItemIconBg[j, i] = this.myTex_ItemIconBgOff;
					this.isItemDisplay[j, i] = false;
				}
			}
		}
	}

	public override void show()
	{
		// The base rectangle is read again on each show, and the current filter is reapplied so
		// the list reflects inventory changes made since the panel was last open.
		this.myInventoryRect = this.invClass.getBasePos();
		this.activateTag(this.currentTag);
		base.show();
	}

	public void selectItem(int i, int j)
	{
		// Selection is blocked during some tutorial steps; in a further range, each press only
		// advances myUITutorialCourt.
		if (Game.getInstance().myTutiral.checkTutorialFlag() >= 6 && Game.getInstance().myUITutorialCourt < 17 && Game.getInstance().isInTutorial)
		{
			return;
		}
		if (Game.getInstance().myTutiral.checkTutorialFlag() >= 27 && Game.getInstance().myTutiral.checkTutorialFlag() <= 28 && Game.getInstance().isInTutorial)
		{
			return;
		}
		if (Game.getInstance().myTutiral.checkTutorialFlag() >= 24 && Game.getInstance().myTutiral.checkTutorialFlag() < 27 && Game.getInstance().isInTutorial)
		{
			Game.getInstance().myUITutorialCourt++;
			return;
		}
		// Parameters are (column, row), and the slot index is row * 4 + column. The slot is hidden
		// and given the off background so that only the dragged copy is drawn. The press position
		// is stored with y flipped into GUI coordinates, which have a top-left origin.
		this.invClass.selectItemFromOtherUI(UICharStatus.ITM, j * 4 + i);
		this.isItemDisplay[i, j] = false;
		this.invClass.orgMousePosX = Input.mousePosition.x;
		this.invClass.orgMousePosY = (float)Screen.height - Input.mousePosition.y;
		this.myTex_ItemIconBg[i, j] = this.myTex_ItemIconBgOff;
		this.invClass.setSelectItem(this.myTex_ItemIcon[i, j], this.rectIconBg[i, j]);
		this.invClass.setCurrentSelectItem(this.getItemFromList(j * 4 + i));
		// isClickItem blocks tab changes, page changes and new selections until invClass releases
		// it.
		this.invClass.isClickItem = true;
	}

	public void itemBackOrgPos(int itemID)
	{
		// Reverses selectItem for this slot: it restores the home rectangle, visibility and rarity
		// background, then tells invClass that nothing is selected.
		int column = itemID % 4;
		int row = itemID / 4;
		this.rectIconBg[column, row] = this.orgItemPos[column, row];
		this.isItemDisplay[column, row] = true;
		Item itemFromList = this.getItemFromList(row * 4 + column);
		this.myTex_ItemIconBg[column, row] = this.myTex_ItemIconRare[itemFromList.myRareLevel];
		this.invClass.unSelectItem();
	}

	public Rect getItemRectInfo(int itemID)
	{
		return new Rect(this.rectIconBg[itemID % 4, itemID / 4].x, this.rectIconBg[itemID % 4, itemID / 4].y, this.rectIconBg[itemID % 4, itemID / 4].width, this.rectIconBg[itemID % 4, itemID / 4].height);
	}

	public Texture2D getItemRectTexture(int itemID)
	{
		int column = itemID % 4;
		int row = itemID / 4;
		if (this.myTex_ItemIcon[column, row] != null)
		{
			return this.myTex_ItemIcon[column, row];
		}
		return null;
	}

	public void moveItemWithXY(int itemID, float _x, float _y)
	{
		int column = itemID % 4;
		int row = itemID / 4;
		// Offsets add up, so callers pass per-step deltas; itemBackOrgPos removes them all at
		// once.
		this.rectIconBg[column, row].x = this.rectIconBg[column, row].x + _x;
		this.rectIconBg[column, row].y = this.rectIconBg[column, row].y + _y;
	}

	public Item getItemFromList(int ItemID)
	{
		// Slots past the end of the filtered list yield a new Item, so callers never index beyond
		// the list.
		if (28 * this.currentPage + ItemID >= this.myDisplayList.Count)
		{
			return new Item();
		}
		return (Item)this.myDisplayList[28 * this.currentPage + ItemID];
	}

	public void changeItemWithIndex(int index, Item bagItem, Item newItem)
	{
		Debug.Log(string.Concat(new object[]
		{
			"bagItem: ",
			bagItem.myName,
			" UID ",
			bagItem.myUniqueID,
			" NewItem ",
			newItem.myName,
			" UID ",
			newItem.myUniqueID
		}));
		// When isDefaultItem holds for newItem, the bag item is removed; otherwise the inventory
		// swaps the two items.
		if (ItemRes.getInstance().isDefaultItem(newItem))
		{
			MainCharStat.getInstance().myInventory.RemoveFromBag(bagItem.myUniqueID);
		}
		else
		{
			MainCharStat.getInstance().myInventory.changeItem(newItem, bagItem);
		}
	}

	public Item getItemWithPoint(Vector2 point, Item inBagItem)
	{
		int checkedCount = 0;
		for (int i = 0; i < 7; i++)
		{
			for (int j = 0; j < 4; j++)
			{
				// This break leaves only the column loop, and the row loop carries on with the
				// next row.
				if (checkedCount >= this.myDisplayList.Count)
				{
					break;
				}
				if (UIInterface.getInstance().isWithinRect(UIInterface.getInstance().scaledCharUIRect(this.rectIconBg[j, i]), point))
				{
					if (i * 4 + j + 28 * this.currentPage >= this.myDisplayList.Count)
					{
						break;
					}
					Item item = (Item)this.myDisplayList[i * 4 + j + 28 * this.currentPage];
					// A hit counts only when the categories match, so an item can land only on one
					// of its own category; otherwise the method returns a freshly initialized
					// Item.
					if (inBagItem.myCategory == item.myCategory)
					{
						return item;
					}
				}
				checkedCount++;
			}
		}
		Item result = new Item();
		result.init();
		return result;
	}

	public Vector2 getItemWithPointTest(Vector2 point, Item inBagItem)
	{
		int checkedCount = 0;
		for (int i = 0; i < 7; i++)
		{
			for (int j = 0; j < 4; j++)
			{
				if (UIInterface.getInstance().isWithinRect(UIInterface.getInstance().scaledCharUIRect(this.rectIconBg[j, i]), point))
				{
					// Returns (column, row) of the first cell that contains the point, or (0, 0)
					// when none does, which is also a real cell.
					return new Vector2((float)j, (float)i);
				}
				checkedCount++;
			}
		}
		return new Vector2(0f, 0f);
	}

	public bool isOverItemBag(Vector2 point)
	{
		// Hit test against the whole panel background, in the same scaled space as the slot
		// checks.
		return UIInterface.getInstance().isWithinRect(UIInterface.getInstance().scaledCharUIRect(this.rectRightBG), point);
	}
}
