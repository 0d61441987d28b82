/*
 * Shows a modal popup inside the inventory area, either as a message with confirm and cancel or as
 * a shop transaction with a quantity picker. A caller registers itself with setDialogShow, which
 * makes the popup visible, and the buttons then forward to that UIMenu's ConfirmEvent or
 * CancelEvent. my_UI_type chooses the layout: show forces the message layout and SetType selects a
 * shop mode. isShow gates all drawing, and invClass.isDialogHere mirrors it so the inventory knows
 * a dialog is up.
 */
using UnityEngine;

public class UIDialog : UIMenu 
{
	protected string dialogMessage = string.Empty;
	public Texture2D myTex_BackScreen;
	public Texture2D myTex_Dialog_Bg;
	public Texture2D myTex_Dialog_Confirm;
	public Texture2D myTex_Cancel;
	public Texture2D myTex_BuyDialog_Bg;
	public Texture2D myTex_btn_item;
	public Texture2D myTex_arrow_left_on;
	public Texture2D myTex_arrow_right_on;
	private bool HaveShopItem = false;
	private Item myShopItem;
	private int addQuantity = 0;
	
	/// <summary>
	/// These shop modes select showShopDialog and also decide which price and quantity limit apply.
	/// </summary>
	public static int UI_SHOP_BUY = 1;
	public static int UI_SHOP_SELL = 2;
	public static int UI_SHOP_BUYBACK = 3;
	
	/// <summary>
	/// Nothing here assigns this static, so it stays 0, which is distinct from the shop modes 1 to
	/// 3.
	/// </summary>
	public static int UI_DIALOG;
	private int my_UI_type = 0;
	private Rect rectTestA;
	public UIInventory invClass;
	public UICharStatus chrClass;
	public GUIStyle btn;
	private UIMenu controlClass;
	public bool isShow = false;
	/// <summary>
	/// While false, the message dialog leaves out the confirm button; both Confirm and Cancel set
	/// it back to true.
	/// </summary>
	private bool CanResetPoint = true;
	Rect myInventoryRect;
	public float _x = 0;
	public float _y = 0;
	private int myFontSize = 70;

	/// <summary>
	/// Replaces three of the textures with images loaded at runtime.
	/// </summary>
	public override void PreLoad()
	{
		myTex_Cancel = Game.getInstance().LoadImage("Status UI/btn_cancel");
		myTex_BuyDialog_Bg = Game.getInstance().LoadImage("Status UI/frame_transaction");
		myTex_Dialog_Confirm = Game.getInstance().LoadImage("Status UI/btn_confirm");
		
	}
	void Start()
	{
	}
	/// <summary>
	/// Records the inventory's base rectangle as the group origin and switches to the message
	/// layout; nothing draws until setDialogShow sets isShow.
	/// </summary>
	public override void show()
	{
		myInventoryRect = this.invClass.getBasePos();
		my_UI_type = UI_DIALOG;
		SoundManager.getInstance().playSound("UI_13");
		base.show();
		
	}
	/// <summary>
	/// Drops the receiver and clears both visibility flags.
	/// </summary>
	public override void hide()
	{
		controlClass = null;
		isShow = false;
		this.invClass.isDialogHere = false;
	}
	
	public void setDialogMessage(string msg)
	{
		dialogMessage = msg;
	}
	
	public override void Draw()
	{
		// All dialog coordinates are relative to the inventory rectangle captured in show.
		GUI.BeginGroup(myInventoryRect);
		if (my_UI_type == UI_DIALOG)
		{
			showDialog();
		}
		else
		{
			showShopDialog();
		}
		
		GUI.EndGroup();
	}
	
	public void SetType(int type)
	{
		my_UI_type = type;
	}
	
	public void FontSize(int size)
	{
		this.myFontSize = size;
	}
	
	public void CanResetCoin(bool reset)
	{
		this.CanResetPoint = reset;
	}
	
	
	//dialog for purchase
	public void SetItem(Item item)
	{
		// The quantity starts at 1 for each new item, and HaveShopItem stays true from then on.
		this.myShopItem = item;
		this.HaveShopItem = true;
		this.addQuantity = 1;
	}
	
	/// <summary>
	/// The caller reads the chosen quantity here, typically from its ConfirmEvent.
	/// </summary>
	public int myQuantity()
	{
		return this.addQuantity;
	}
	
	private void drawShopItemDesc()
	{
		if (!this.HaveShopItem)
		{
			return;
		}
		
		GUI.DrawTexture(rectTestA, myShopItem.getIconTexture());
		rectTestA = GlobalRes.scaleByPhone(new Rect(1204, 747, 125, 125));
		GUIStyle font = UIInterface.getInstance().getfontSytle(40, true, new Color(1,1,1,1), TextAnchor.MiddleCenter);
		
		if (my_UI_type == UI_SHOP_BUY || my_UI_type == UI_SHOP_BUYBACK)
		{
			// The total is the unit price times the quantity, so a cost of 30 with quantity 3
			// shows 90.
			GUI.Label(rectTestA, ""+(myShopItem.getCost()*this.addQuantity), font);//price for buy
		}
		else if (my_UI_type == UI_SHOP_SELL)
		{
			GUI.Label(rectTestA, ""+(myShopItem.getSellPrice()*this.addQuantity), font);//price for sell  
		}
		//now quantity
		rectTestA = GlobalRes.scaleByPhone(new Rect(684 ,796, 125, 125));
		GUIStyle font2 = UIInterface.getInstance().getfontSytle(80, true, new Color(1,1,1,1), TextAnchor.MiddleCenter);
		font2.fontStyle = FontStyle.Bold;
		GUI.Label(rectTestA, ""+this.addQuantity, font2);
		font2.fontStyle = FontStyle.Normal;
	
		rectTestA = GlobalRes.scaleByPhone(new Rect(616.5f, 826, 65, 65));
		// The left arrow appears only above 1, so the quantity can never drop below 1.
		if (this.addQuantity > 1)
		{	
			GUI.DrawTexture(rectTestA, myTex_arrow_left_on);
		
			if (GUI.Button(rectTestA, "", btn))
			{
				this.addQuantity--;
				SoundManager.getInstance().playSound("UI_07");
			}
		}
		
		rectTestA = GlobalRes.scaleByPhone(new Rect(807.5f, 826, 65, 65));
		// The right arrow's cap depends on the mode: buying is limited by the item's
		// myMaxQuantity, while selling and buy-back are limited by the quantity the item holds.
		if (my_UI_type == UI_SHOP_BUY)
		{	
			if (this.addQuantity < this.myShopItem.myMaxQuantity)
			{
				GUI.DrawTexture(rectTestA, myTex_arrow_right_on);
			
				if (GUI.Button(rectTestA, "", btn))
				{
					this.addQuantity++;
					
					SoundManager.getInstance().playSound("UI_07");
				}
			}
		}
		else if (my_UI_type == UI_SHOP_SELL)
		{
			if (this.addQuantity < this.myShopItem.myQuantity)
			{
				GUI.DrawTexture(rectTestA, myTex_arrow_right_on);
			
				if (GUI.Button(rectTestA, "", btn))
				{
					this.addQuantity++;
					
					SoundManager.getInstance().playSound("UI_07");
				}
			}
		}
		else if (my_UI_type == UI_SHOP_BUYBACK)
		{
			if (this.addQuantity < this.myShopItem.myQuantity)
			{
				GUI.DrawTexture(rectTestA, myTex_arrow_right_on);
			
				if (GUI.Button(rectTestA, "", btn))
				{
					this.addQuantity++;
					
					SoundManager.getInstance().playSound("UI_07");
				}
			}
		}
	}

	public virtual void showShopDialog()
	{
		if (!isShow)
		{
			return;
		}
		
		//draw back screen
		rectTestA = GlobalRes.scaleByPhone(new Rect(0, 0, 2048, 1536));
		// A full-screen backdrop in the 2048x1536 base space covers whatever lies behind the
		// dialog.
		GUI.DrawTexture(rectTestA, myTex_BackScreen);
		//draw back ground
		rectTestA = GlobalRes.scaleByPhoneiPad2(new Rect((1024-myTex_BuyDialog_Bg.width)/2,(768-this.myTex_BuyDialog_Bg.height)/2, myTex_BuyDialog_Bg.width, myTex_BuyDialog_Bg.height));
		GUI.DrawTexture(rectTestA, myTex_BuyDialog_Bg);

		rectTestA = GlobalRes.scaleByPhone(new Rect(520,666, 1000,70));
		
		rectTestA = GlobalRes.scaleByPhone(new Rect(684 ,683, 125, 125));
		GUI.DrawTexture(rectTestA, myTex_btn_item);
		
		
		drawShopItemDesc();
		//confirm btn
		rectTestA = GlobalRes.scaleByPhone(new Rect(1047, 911, myTex_Dialog_Confirm.width, myTex_Dialog_Confirm.height));
		GUI.DrawTexture(rectTestA, myTex_Dialog_Confirm);
		if (GUI.Button(rectTestA, "", btn))
		{
			Confirm();
			
			SoundManager.getInstance().playSound("UI_07");
		}
		//cancel btn
		rectTestA = GlobalRes.scaleByPhone(new Rect(1270, 911, myTex_Cancel.width, myTex_Cancel.height));
		GUI.DrawTexture(rectTestA, myTex_Cancel);
		if (GUI.Button(rectTestA, "", btn))
		{
			Cancel();
			
			SoundManager.getInstance().playSound("UI_07");
		}
	}
	public virtual void showDialog()
	{
		if (!isShow)
		{
			return;
		}
		
		//draw back screen
		rectTestA = GlobalRes.scaleByPhone(new Rect(0, 0, 2048, 1536));
		GUI.DrawTexture(rectTestA, myTex_BackScreen);
		
		//draw back ground
		rectTestA = GlobalRes.scaleByPhoneiPad2(new Rect((1024-myTex_Dialog_Bg.width)/2,(768-this.myTex_Dialog_Bg.height)/2, myTex_Dialog_Bg.width, myTex_Dialog_Bg.height));
		GUI.DrawTexture(rectTestA, myTex_Dialog_Bg);
		
		rectTestA = GlobalRes.scaleByPhone(new Rect(520,666, 1000,70));
		
		// The size comes from FontSize: the colour panel passes 64, and the default is 70.
		GUIStyle font = UIInterface.getInstance().getfontSytle(myFontSize, true, new Color(1,1,1,1), TextAnchor.MiddleCenter);
		string txt = this.dialogMessage;
		GUI.Label(rectTestA, txt, font);
		
		//confirm btn
		if (CanResetPoint)
		{
			// This button is drawn only when CanResetPoint allows it; the cancel button below is
			// always shown.
			rectTestA = GlobalRes.scaleByPhone(new Rect(1087, 945, myTex_Dialog_Confirm.width, myTex_Dialog_Confirm.height));
			GUI.DrawTexture(rectTestA, myTex_Dialog_Confirm);
			if (GUI.Button(rectTestA, "", btn))
			{
				Confirm();
				
				SoundManager.getInstance().playSound("UI_07");
			}
		}
		
		//cancel btn
		rectTestA = GlobalRes.scaleByPhone(new Rect(1310, 945, myTex_Cancel.width, myTex_Cancel.height));
		GUI.DrawTexture(rectTestA, myTex_Cancel);
		if (GUI.Button(rectTestA, "", btn))
		{
			Cancel();
			
			SoundManager.getInstance().playSound("UI_07");
		}
	}
	
	protected void Confirm()
	{
		// controlClass must already be set by setDialogShow. Both buttons call it without a null
		// check.
		// Reset before the receiver runs, so a dialog it opens in turn can hide the confirm button.
		CanResetPoint = true;
		controlClass.ConfirmEvent();
	}
	
	/// <summary>
	/// The receiver's CancelEvent runs first; then the dialog clears its own state even if the
	/// receiver has already hidden it.
	/// </summary>
	protected void Cancel()
	{
		controlClass.CancelEvent();
		CanResetPoint = true;
		this.controlClass = null;
		this.isShow = false;
		this.invClass.isDialogHere = false;
		
	}
	
	/// <summary>
	/// This must be called after show for the buttons to work, because Confirm and Cancel call
	/// through controlClass.
	/// </summary>
	public virtual void setDialogShow(UIMenu menuClass)
	{
		this.controlClass = menuClass;
		this.isShow = true;
		this.invClass.isDialogHere = true;
	}
}
