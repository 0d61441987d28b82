/*
 * Draws a grid of colour swatches that recolour the item selected in the inventory, and sells
 * locked swatches for coins. Start bakes every grid colour into a one-pixel texture and lays out
 * the rectangles. Each frame, Draw paints the rows and hands every cell to drawColorItem. Clicking
 * a locked cell opens the shared UIDialog, and this panel registers itself to receive the dialog's
 * result. The addingNewColor, selectedDialog and myChasei/myChasej fields carry the purchase from
 * the click through to ConfirmEvent.
 */
using UnityEngine;

public class UIColorPanel : UIMenu 
{
	/// <summary>
	/// selectedDialog holds one of these values from showConfirmDialog until ConfirmEvent, which
	/// uses it to decide what the dialog's single confirm button means.
	/// </summary>
	private const int Dialog_NULL = 0;
	private const int Dialog_COLOR = 1;
	private const int Dialog_NOMONEY = 2;

		
	public Texture2D myTex_ColorPanel;
	private Rect myRect_ColorPanel;
	
	public Texture2D myTex_DefaultBtn;
	private Rect myRect_DefaultBtn;
	
	public Texture2D[] myTex_ColorBg = new Texture2D[8];
	private Rect myRect_ColorBg;

	public Texture2D myTex_lock;
	
	public Texture2D myTex_itemFrame;
	private Rect myRect_itemFrame;
	
	public Texture2D myTex_Back;
	private Rect myRect_Back;
	
	private string myTxt_AreYouSure = string.Empty;
	
	private Item selectItem;
	
	private Rect myMenuRect;
	
	/// <summary>
	/// Both grids are indexed [row, column], giving 7 rows of 6 swatches; each texture is a 1x1
	/// image of the matching colour.
	/// </summary>
	Texture2D[,] texture = new Texture2D[7,6];
	Color[,] myPanelColor = new Color[7,6];
	
	public Material myMat;
	public float _x = 0;
	public float _y = 0;
	public float _w = 0;
	public float _h = 0;
	
	public UIInventory uiInvClass;
	public UIDialog dialogClass;
	/// <summary>
	/// While this is true, every button in Draw and drawColorItem is skipped, so the panel cannot
	/// be clicked behind the open dialog.
	/// </summary>
	public bool addingNewColor = false;
	/// <summary>
	/// These record the locked cell that was clicked, so addedNewColor unlocks that cell once the
	/// purchase is confirmed.
	/// </summary>
	private int myChasei;
	private int myChasej;
	private int selectedDialog = 0;
	/// <summary>
	/// The starting value is replaced in Start by the configured price.
	/// </summary>
	private int addColorCoin = 100;
	
	/// <summary>
	/// initColor must run before anything draws, because drawRect reads the textures it builds;
	/// dialogClass is taken from the same GameObject.
	/// </summary>
	void Start()
	{
		initColor();
		initPos();
		init();
		show();
		dialogClass = this.GetComponent<UIDialog>();
        addColorCoin = otherSettingRes.addColorPrice;
	}
	
	void initColor()
	{
		// Rows 0 to 5 get a fixed light and dark pair in columns 0 and 1; setColorByIndex fills
		// columns 2 to 5 below.
		myPanelColor[0,0] = new Color(255/255f, 140/255f, 154/255f);
		myPanelColor[0,1] = new Color(120/255f, 39/255f, 39/255f);
		
		myPanelColor[1,0] = new Color(250/255f, 187/255f, 145/255f);
		myPanelColor[1,1] = new Color(129/255f, 89/255f, 63/255f);
		
		myPanelColor[2,0] = new Color(247/255f, 217/255f, 135/255f);
		myPanelColor[2,1] = new Color(124/255f, 108/255f, 63/255f);
		
		myPanelColor[3,0] = new Color(111/255f, 187/255f, 115/255f);
		myPanelColor[3,1] = new Color(50/255f, 90/255f, 53/255f);

		myPanelColor[4,0] = new Color(147/255f, 218/255f, 255/255f);
		myPanelColor[4,1] = new Color(71/255f, 106/255f, 124/255f);
		
		myPanelColor[5,0] = new Color(206/255f, 148/255f, 255/255f);
		myPanelColor[5,1] = new Color(103/255f, 73/255f, 128/255f);
		
		setColorByIndex(0, 2, 6, new Color(1, 0, 0), new Color(48/255f, 1/255f, 1/255f));
		
		setColorByIndex(1, 2, 6, new Color(1, 102/255f, 0), new Color(59/255f, 24/255f, 0));
		
		setColorByIndex(2, 2, 6, new Color(1, 240/255f, 0), new Color(60/255f, 56/255f, 0));
		
		setColorByIndex(3, 2, 6, new Color(36/255f, 231/255f, 45/255f), new Color(5/255f, 42/255f, 7/255f));
		
		setColorByIndex(4, 2, 6, new Color(27/255f, 177/255f, 1), new Color(3/255f, 30/255f, 44/255f));
		
		setColorByIndex(5, 2, 6, new Color(150/255f, 27/255f, 1), new Color(34/255f, 1/255f, 63/255f));
		
		
		// Row 6 runs from white towards black across all six columns: divS is 6, so column 5 gets
		// 1-5/6 ≈ 0.167 grey.
		setColorByIndex(6, 0, 6, new Color(1, 1, 1), new Color(0, 0, 0));
		
		// Each colour becomes a one-pixel texture so drawRect can paint it as a box background.
		for (int a=0; a < 7; a++)
		{
			for (int b=0; b < 6; b++)
			{
				texture[a,b] = new Texture2D(1, 1);
				texture[a,b].SetPixel(0, 0, myPanelColor[a,b]);
				texture[a,b].Apply();
			}
		}
		
	}
	/// <summary>
	/// Steps linearly from minColor towards maxColor over columns minJ to maxJ-1, one step being
	/// (min-max)/(maxJ-minJ), so the last column stops one step short of maxColor. For row 0 the
	/// red step is (1-48/255)/4 ≈ 0.203, so column 5 gets red ≈ 1-3×0.203 ≈ 0.39.
	/// </summary>
	void setColorByIndex(int i, int minJ, int maxJ, Color minColor, Color maxColor)
	{
		for (int j=minJ; j < maxJ; j++)
		{
			int j2 = j-minJ;
			int divS = maxJ-minJ;
			
			
			// The three-argument Color constructor leaves alpha at 1.
			myPanelColor[i,j] = new Color(minColor.r-(j2*((minColor.r-maxColor.r)/divS)), 
											minColor.g-(j2*((minColor.g-maxColor.g)/divS)), 
											minColor.b-(j2*((minColor.b-maxColor.b)/divS)));
		}
	}
	void initPos()
	{
		myMenuRect = UIInterface.getInstance().myMenuRect;
		
		// The panel sits right-aligned, 10 base units in from the 1024 edge.
		myRect_ColorPanel = GlobalRes.scaleByPhoneiPad2(new Rect(1024-(myTex_ColorPanel.width+10),55,myTex_ColorPanel.width, myTex_ColorPanel.height));	
		
		myRect_ColorBg = GlobalRes.scaleByPhoneiPad2(new Rect(702, 130, myTex_ColorBg[0].width, myTex_ColorBg[0].height));
		
		// Frames are drawn at 0.8 scale; Draw sets their x and y per cell.
		myRect_itemFrame = GlobalRes.scaleByPhone(new Rect(0,0,myTex_itemFrame.width*0.8f, myTex_itemFrame.height*0.8f));
		myRect_Back = GlobalRes.scaleByPhone(new Rect(1910,1310,myTex_Back.width, myTex_Back.height));
	}
	
	/// <summary>
	/// Resets the selected item to its default colour from the ColorRes table for its model and
	/// form; helms and any other category get opaque black. The character preview is refreshed only
	/// when isItemSelectHere is set.
	/// </summary>
	void defaultFunction()
	{
		Item curItem = uiInvClass.getCurrentSelectItem();
		
		Color defaultColor = new Color(0,0,0,1);
		if (curItem.myCategory == ItemRes.ITEM_MELEE)
		{
			defaultColor = ColorRes.myDefaultMeleeColor[curItem.myModelID, curItem.myForm];
		}else
		if (curItem.myCategory == ItemRes.ITEM_RANGE)
		{
			defaultColor = ColorRes.myDefaultGunColor[curItem.myModelID, curItem.myForm];
		}else
		if (curItem.myCategory == ItemRes.ITEM_ARMOR)
		{
			defaultColor = ColorRes.myDefaultArmorColor[curItem.myModelID, curItem.myForm];
		}
		else if (curItem.myCategory == ItemRes.ITEM_HELM)
		{
			defaultColor = new Color(0,0,0,1);
		}
		
		curItem.setitemColor(defaultColor);
		if (uiInvClass.isItemSelectHere)
		{
			uiInvClass.updateUICharItemColor(curItem.myCategory);
		}
	}
	
	public void showConfirmDialog(int fontSize)
	{
		addingNewColor = true;
		dialogClass.show();
		// A total of zero counts as affordable: with 120 coins and a price of 100, total is 20 and
		// the buy prompt shows; with 80 coins, total is -20 and the top-up prompt shows.
		int total = Game.getInstance().myCoin-this.addColorCoin;
		if (total >= 0)
		{
			selectedDialog = Dialog_COLOR;
			if (Game.getInstance().myLanguage == "ja")
			{
				myTxt_AreYouSure = addColorCoin + " credits required.Continue to purchase this color tab?";
			}
			else
			{
				myTxt_AreYouSure = addColorCoin + " credits required.Continue to purchase this color tab?";
			}
		}
		else
		{
			selectedDialog = Dialog_NOMONEY;
			if (Game.getInstance().myLanguage == "ja")
			{
				myTxt_AreYouSure = " クレジットが足りません。クレジットを購入しますか？";
			}
			else
			{
				myTxt_AreYouSure = " You don't have enough credits! Add more credits?";
			}
		}
		dialogClass.setDialogMessage(myTxt_AreYouSure);
		dialogClass.FontSize(fontSize);
		// Registers this panel as the receiver, so the dialog's buttons call back into
		// ConfirmEvent and CancelEvent.
		dialogClass.setDialogShow(this);
	}
	
	/// <summary>
	/// The coins were checked when the prompt opened, so COLOR buys the swatch and NOMONEY opens
	/// the in-app purchase dialog; afterwards the state goes back to Dialog_NULL and the panel is
	/// clickable again.
	/// </summary>
	public override void ConfirmEvent()
	{
		if (selectedDialog == Dialog_COLOR)
		{
			addedNewColor();
		}
		else if (selectedDialog == Dialog_NOMONEY)
		{
			Game.getInstance().isOpenIAP = true;
			Game.getInstance().myUIAppPurchaseInMenu.showMyDialog();
		}
		selectedDialog = 0;
		dialogClass.hide();
		addingNewColor = false;
	}
	
	public override void CancelEvent()
	{
		dialogClass.hide();
		addingNewColor = false;
	}
	
	/// <summary>
	/// Deducts the price and marks the cell unlocked in the global table that drawColorItem reads.
	/// </summary>
	private void addedNewColor()
	{
		Game.getInstance().myCoin -= addColorCoin;
		Game.getInstance().isColorUnlock[myChasei, myChasej] = true;
	}
	
	public override void Draw()
	{
		// Every rectangle below is relative to the menu group.
		GUI.BeginGroup(myMenuRect);
		
		//draw background
		GUI.DrawTexture(myRect_ColorPanel, myTex_ColorPanel);

		// Unlike the other rectangles, this one is rebuilt every frame.
		myRect_DefaultBtn = GlobalRes.scaleByPhone(new Rect(1780,210,myTex_DefaultBtn.width, myTex_DefaultBtn.height));
		GUI.DrawTexture(myRect_DefaultBtn, myTex_DefaultBtn);
		if (!addingNewColor)
		{
			if (GUI.Button(myRect_DefaultBtn, "", GUIStyle.none))
			{
				defaultFunction();
				SoundManager.getInstance().playSound("UI_07");
			}
		}
		
		for (int i=0; i < 7; i++)
		{
			// Row i starts at 150 plus i×(strip height+10) in base units, then is scaled.
			myRect_ColorBg.y = (150+((10+myTex_ColorBg[0].height)*i))*GlobalRes.myiPad2Scale;
			GUI.DrawTexture(myRect_ColorBg, myTex_ColorBg[i]);
				
			for (int j=0; j < 6; j++)
			{
				// Columns begin 100 units into the strip and are spaced by the 0.8-scaled frame
				// width, so the frames touch.
				myRect_itemFrame.x = myRect_ColorBg.x+(100+j*(myTex_itemFrame.width*0.8f))*GlobalRes.uiScale;
				myRect_itemFrame.y = myRect_ColorBg.y+(45)*GlobalRes.uiScale;
					
				drawColorItem(myRect_itemFrame, myPanelColor[i,j], i, j);
			}
		}
		
		GUI.DrawTexture(myRect_Back, myTex_Back);
		if (!addingNewColor)
		{
			if (GUI.Button(myRect_Back, "", GUIStyle.none))
			{
				backFunction();
				SoundManager.getInstance().playSound("UI_07");
			}
		}
		
		GUI.EndGroup();
	}
	
	void backFunction()
	{
		uiInvClass.changeToInventory();
	}
	
	/// <summary>
	/// Draws one cell: frame, swatch, then either a lock with a purchase button or a button that
	/// applies the colour.
	/// </summary>
	void drawColorItem(Rect rect, Color col, int i, int j)
	{
		GUI.DrawTexture(rect, myTex_itemFrame);
		
		drawRect(rect, col, i, j);
		
		if (!Game.getInstance().isColorUnlock[i,j])
		{
			GUI.BeginGroup(rect);
				// Group-local coordinates put the lock in the bottom-right quarter of the frame.
				Rect lockRect = new Rect(rect.width/2, rect.height/2, rect.width/2, rect.height/2);
				
				GUI.DrawTexture(lockRect, myTex_lock);
			GUI.EndGroup();
			
			if (!addingNewColor)
			{
				if (GUI.Button(rect, "", GUIStyle.none))
				{
					// The dialog opens before the indices are stored, but both happen in the same
					// click, before any confirm can arrive.
					showConfirmDialog(64);
					myChasei = i;
					myChasej = j;
					
					SoundManager.getInstance().playSound("UI_07");
				}
			}
		}
		else
		{
			if (!addingNewColor)
			{
				if (GUI.Button(rect, "", GUIStyle.none))
				{
					Item curItem = uiInvClass.getCurrentSelectItem();
					curItem.setitemColor(col);
					if (uiInvClass.isItemSelectHere)
					{
						bool ok = true;
						// For melee and ranged items, the preview updates only if the item's
						// category matches the equipped weapon's; other categories always update.
						if (curItem.myCategory == ItemRes.ITEM_MELEE || curItem.myCategory == ItemRes.ITEM_RANGE)
						{
							if (curItem.myCategory != MainChar.getInstance().myWeapon.myCategory)//only update wp/arm which is equip on character
							{
								ok = false;
							}	
						}
						if (ok)
						{
							uiInvClass.updateUICharItemColor(curItem.myCategory);
						}
					}
					

					SoundManager.getInstance().playSound("UI_07");
				}
			}
		}
	}
	
	public void setSelectItem(Item item)
	{
		selectItem = item;
	}
	
	private void drawRect(Rect position, Color color, int i, int j)
	{
		// A Unity object converts to false when it is null or destroyed.
		if (!texture[i,j])
		{
			return;
		}
		// The swatch is inset inside the frame: 17% from the left, 25% from the top, 70% wide and
		// 60% tall.
		Rect drawRect = new Rect( position.x+(position.width*0.17f), position.y+(position.height*0.25f), position.width*0.7f, position.height*0.6f);
		// The skin's shared box style is reused as the brush by swapping in this cell's texture
		// before GUI.Box.
		GUI.skin.box.normal.background = texture[i,j];
	    GUI.Box(drawRect, GUIContent.none);
	}
}
