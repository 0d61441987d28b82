/*
 * Runs the character-statistics page: a frame with the remaining-point counter, plus and minus
 * buttons for each attribute, and a block of derived stats that previews pending changes. Pending
 * points are kept in addedValue. addValue takes them out of myRemainAttributePoints at once, so
 * the counter already shows what is left, but myBasicAttri only changes when the confirm dialog is
 * accepted. The confirm and reset buttons open the shared UIDialog and record which dialog is open
 * in selectedDialog. The dialog then calls ConfirmEvent or CancelEvent, which act on that value.
 * Start must run before Draw, because initPos reads the sizes of the loaded textures.
 */
using UnityEngine;
public class UICharacterStatistics : UIMenu
{
	private const int BTN_OFF = 0;
	private const int BTN_ON = 1;
	private string myTxt_AreYouSureAddPoint = string.Empty;
	private string myTxt_AreYouSure = string.Empty;
	private const int Dialog_NULL = 0;
	private const int Dialog_ATTRI = 1;
	private const int Dialog_RESET = 2;
	private const int Dialog_NOMONEY = 3;
	public GUISkin mySkin;
	private int remindPoint;
	private Texture2D myTex_CharStatBG;
	public Rect rectLeftBG;
	/// <summary>
	/// Pending, unconfirmed points per attribute index; a positive entry has already been
	/// subtracted from the remaining pool. The five-step loops here read and write only the first
	/// five entries, while isEnableConfirm scans the whole array.
	/// </summary>
	private int[] addedValue = new int[6];
	public Texture2D myTex_Detail;
	private Rect rectDetail;
	private Texture2D myTex_Confirm;
	private Rect rectConfirm;
	public Texture2D myTex_Reset;
	private Rect rectReset;
	/// <summary>
	/// Index 0 is the disabled look and index 1 the enabled look; myTex_Neg uses the same order.
	/// </summary>
	public Texture2D[] myTex_Plus = new Texture2D[2];
	/// <summary>
	/// Indexed by drawn row, not by attribute id, because drawAttributeBtn skips one attribute when
	/// it lays out rows.
	/// </summary>
	private Rect[] rectPlus = new Rect[5];
	private Texture2D myBtn_Plus;
	private bool[] enablePlus = new bool[5];
	public Texture2D[] myTex_Neg = new Texture2D[2];
	private Rect[] rectNeg = new Rect[5];
	private Texture2D myBtn_Neg;
	private bool[] enableNeg = new bool[5];
	public bool enableConfirm;
	/// <summary>
	/// Unscaled vertical step between attribute rows: row i starts at 287 + 73 * i, so row 2 starts
	/// at 433.
	/// </summary>
	private float marginY = 73f;
	public GUIStyle btn_button;
	private Rect myInventoryRect;
	public UIInventory invClass;
	/// <summary>
	/// padding and startY place the derived-stat lines at startY + padding * k, that is 825, 875,
	/// 925 and so on with the defaults.
	/// </summary>
	public float padding = 50f;
	public float startY = 825f;
	public float _x;
	public float _y;
	public float _w;
	public float _h;
	private Rect rectTest;
	/// <summary>
	/// Holds which dialog the shared UIDialog is showing; ConfirmEvent branches on it, and both
	/// callbacks set it back to Dialog_NULL.
	/// </summary>
	private int selectedDialog;
	public UIDialog dialogClass;
	private bool isDialogShow;
	/// <summary>
	/// When true, answering the attribute dialog also resumes the game and switches the camera
	/// back.
	/// </summary>
	public bool isExitBtnClicked;
	private void Start()
	{
		this.myTex_CharStatBG = Game.getInstance().LoadImage("Status UI/frame_char_stats");
		this.myTex_Confirm = Game.getInstance().LoadImage("Status UI/btn_confirm_yellow");
		for (int i = 0; i < 5; i++)
		{
			this.enableNeg[i] = false;
			this.enablePlus[i] = false;
		}
		// init runs first, then initPos, which needs the two textures loaded above and the public
		// myTex_Plus and myTex_Neg arrays already assigned.
		this.init();
		this.initPos();
		// The dialog component must sit on the same GameObject; every dialog method here goes
		// through it.
		this.dialogClass = base.GetComponent<UIDialog>();
		if (Game.getInstance().myLanguage == "ja")
		{
			this.myTxt_AreYouSureAddPoint = "属性ポイントを使用しますか？";
		}
		else
		{
			this.myTxt_AreYouSureAddPoint = "Confirm spending attribute points?";
		}
	}
	private void initPos()
	{
		this.rectLeftBG = GlobalRes.scaleByPhoneiPad2(new Rect(25f, 35f, (float)this.myTex_CharStatBG.width, (float)this.myTex_CharStatBG.height));
		this.rectDetail = GlobalRes.scaleByPhone(new Rect(90f, 1350f, 215f, 60f));
		this.rectConfirm = GlobalRes.scaleByPhone(new Rect(458f, 605f, (float)this.myTex_Confirm.width, (float)this.myTex_Confirm.height));
		this.rectReset = GlobalRes.scaleByPhone(new Rect(594f, 211f, 84f, 53f));
		for (int i = 0; i < 5; i++)
		{
			this.rectPlus[i] = GlobalRes.scaleByPhone(new Rect(515f, 287f + this.marginY * (float)i, (float)this.myTex_Plus[0].width, (float)this.myTex_Plus[0].height));
			this.rectNeg[i] = GlobalRes.scaleByPhone(new Rect(590f, 287f + this.marginY * (float)i, (float)this.myTex_Neg[0].width, (float)this.myTex_Neg[0].height));
		}
	}
	/// <summary>
	/// All rects inside the group are relative to myInventoryRect, which show() sets, so show must
	/// have run before the first Draw.
	/// </summary>
	public override void Draw()
	{
		this.rectTest = GlobalRes.scaleByPhone(new Rect(this._x, 287f + this.marginY * 0f, this._w, this._h));
		GUI.BeginGroup(this.myInventoryRect);
		GUI.DrawTexture(this.rectLeftBG, this.myTex_CharStatBG);
		// The detail button needs both the inventory's touch check and the global enableTouch
		// flag; when the global flag is off, Draw returns here and draws nothing after this point
		// in the frame.
		if (GUI.Button(this.rectDetail, string.Empty, this.btn_button) && this.invClass.isTouchEnable())
		{
			if (!Game.getInstance().enableTouch)
			{
				return;
			}
			this.invClass.changeToDetail();
			SoundManager.getInstance().playSound("UI_07");
		}
		this.drawAttributeRemain();
		// The confirm button exists only while some pending value is nonzero.
		if (this.isEnableConfirm())
		{
			GUI.DrawTexture(this.rectConfirm, this.myTex_Confirm);
			if (GUI.Button(this.rectConfirm, string.Empty, this.btn_button) && this.invClass.isTouchEnable())
			{
				// Passing false means the dialog's answer does not resume the game or switch
				// cameras.
				this.showConfirmDialog(this.myTxt_AreYouSureAddPoint, 70, false);
				SoundManager.getInstance().playSound("UI_07");
			}
		}
		if (GUI.Button(this.rectReset, string.Empty, this.btn_button) && this.invClass.isTouchEnable())
		{
			this.showResetDialog(70);
			SoundManager.getInstance().playSound("UI_07");
		}
		this.drawAttributeBtn();
		this.showPlayStatistic();
		GUI.EndGroup();
	}
	public override void show()
	{
		base.show();
		this.myInventoryRect = GlobalRes.scaleByPhone(new Rect(0f, 0f, 2048f, 1536f), TextAnchor.MiddleCenter);
	}
	/// <summary>
	/// Draws four attribute rows and skips B_ATT_WIL. Here j is the attribute id and num the row
	/// actually drawn, so every attribute after the skipped one moves up a row. The plus button is
	/// enabled while the shown value (confirmed plus pending) is below 99 and the pool is positive.
	/// The minus button is enabled only while this attribute has pending points, so a value can
	/// never drop below its confirmed level.
	/// </summary>
	private void drawAttributeBtn()
	{
		// pos is scaled once here; its width is one digit image, and its y is recomputed per row
		// below with uiScale applied directly.
		Rect pos = GlobalRes.scaleByPhone(new Rect(385f, 287f + this.marginY * 1f, 55.5f, 59f));
		int num = 0;
		for (int i = 0; i < 5; i++)
		{
			// The button rects are rebuilt every frame with the same formula initPos uses.
			this.rectPlus[i] = GlobalRes.scaleByPhone(new Rect(515f, 287f + this.marginY * (float)i, (float)this.myTex_Plus[0].width, (float)this.myTex_Plus[0].height));
			this.rectNeg[i] = GlobalRes.scaleByPhone(new Rect(590f, 287f + this.marginY * (float)i, (float)this.myTex_Neg[0].width, (float)this.myTex_Neg[0].height));
		}
		for (int j = 0; j < 5; j++)
		{
			if (j != GlobalRes.B_ATT_WIL)
			{
				pos.y = (287f + this.marginY * (float)num) * GlobalRes.uiScale;
				int num2 = MainChar.getInstance().myCharStat.myBasicAttri[j] + this.addedValue[j];
				int num3 = MainChar.getInstance().myCharStat.myRemainAttributePoints;
				this.drawAttibuteValue(pos, num2);
				if (num2 < 99 && num3 > 0)
				{
					this.enablePlus[j] = true;
					this.myBtn_Plus = this.myTex_Plus[1];
				}
				else
				{
					this.enablePlus[j] = false;
					this.myBtn_Plus = this.myTex_Plus[0];
				}
				GUI.DrawTexture(this.rectPlus[num], this.myBtn_Plus);
				if (this.enablePlus[j] && GUI.Button(this.rectPlus[num], string.Empty, this.btn_button) && this.invClass.isTouchEnable())
				{
					this.addValue(j, 1);
					SoundManager.getInstance().playSound("UI_07");
				}
				if (num2 > 0 && this.addedValue[j] > 0)
				{
					this.enableNeg[j] = true;
					this.myBtn_Neg = this.myTex_Neg[1];
				}
				else
				{
					this.enableNeg[j] = false;
					this.myBtn_Neg = this.myTex_Neg[0];
				}
				GUI.DrawTexture(this.rectNeg[num], this.myBtn_Neg);
				if (this.enableNeg[j] && GUI.Button(this.rectNeg[num], string.Empty, this.btn_button) && this.invClass.isTouchEnable())
				{
					this.addValue(j, -1);
					SoundManager.getInstance().playSound("UI_07");
				}
				num++;
			}
		}
	}
	/// <summary>
	/// Melee result = weapon max damage × (1 + bonus melee damage, counting pending points) ×
	/// myRate[2] for the weapon's model and form, cut to an int. For example, 100 × 1.2 × 1.5 gives
	/// 180. The ranged result is the weapon's max damage unchanged. The equipment slot must hold a
	/// Weapon, because the as cast gives null otherwise.
	/// </summary>
	private int getMaxDamageByAll(bool ismelee)
	{
		if (ismelee)
		{
			Weapon weapon = MainChar.getInstance().myCharStat.getEqList()[UIInventory.UI_MELEE] as Weapon;
			float bonusMeleeDamage = MainChar.getInstance().myCharStat.getBonusMeleeDamage(this.addedValue[GlobalRes.B_ATT_STR], this.addedValue[GlobalRes.B_ATT_END]);
			MeleeRateRes.MeleeRateInfo classInfoByModelAndForm = MeleeRateRes.getInstance().getClassInfoByModelAndForm(weapon.myModelID, weapon.myForm);
			float num = classInfoByModelAndForm.myRate[2];
			int maxDamage = weapon.getMaxDamage();
			return (int)((float)maxDamage * (1f + bonusMeleeDamage) * num);
		}
		Weapon weapon2 = MainChar.getInstance().myCharStat.getEqList()[UIInventory.UI_RANGE] as Weapon;
		return weapon2.getMaxDamage();
	}
	/// <summary>
	/// The nine line rects are unscaled here; drawText scales them. The resistances use pos8 and
	/// pos9, so on screen they follow the bonus critical damage line. notFirmValue turns a number
	/// green when a pending attribute change could alter it.
	/// </summary>
	private void showPlayStatistic()
	{
		Rect pos = new Rect(90f, this.startY, 570f, 0f);
		Rect pos2 = new Rect(90f, this.startY + this.padding * 1f, 570f, 0f);
		Rect pos3 = new Rect(90f, this.startY + this.padding * 2f, 570f, 0f);
		Rect pos4 = new Rect(90f, this.startY + this.padding * 3f, 570f, 0f);
		Rect pos5 = new Rect(90f, this.startY + this.padding * 4f, 570f, 0f);
		Rect pos6 = new Rect(90f, this.startY + this.padding * 5f, 570f, 0f);
		Rect pos7 = new Rect(90f, this.startY + this.padding * 6f, 570f, 0f);
		Rect pos8 = new Rect(90f, this.startY + this.padding * 7f, 570f, 0f);
		Rect pos9 = new Rect(90f, this.startY + this.padding * 8f, 570f, 0f);
		bool notFirmValue = false;
		Armor armor = MainChar.getInstance().myCharStat.getEqList()[UIInventory.UI_ARMOR] as Armor;
		// Resistances are shown multiplied by 1000 with two decimals and ignore pending points.
		float num = armor.getPResist() * 1000f;
		float num2 = armor.getMResist() * 1000f;
		string text = string.Empty;
		if (Game.getInstance().myLanguage == "ja")
		{
			text = "最大HP (MHP)";
		}
		else
		{
			text = "MAXIMUM HP (MHP)";
		}
		notFirmValue = !(this.isAddedValueZero(GlobalRes.B_ATT_STR) && this.isAddedValueZero(GlobalRes.B_ATT_END));
		this.drawText(pos, text, (float)MainChar.getInstance().myCharStat.getHP(this.addedValue[GlobalRes.B_ATT_STR], this.addedValue[GlobalRes.B_ATT_END]), notFirmValue, false);
		if (Game.getInstance().myLanguage == "ja")
		{
			text = "最大PP (MPP)";
		}
		else
		{
			text = "MAXIMUM PP (MPP)";
		}
		notFirmValue = !this.isAddedValueZero(GlobalRes.B_ATT_END);
		this.drawText(pos2, text, (float)MainChar.getInstance().myCharStat.getPowerPoint(this.addedValue[GlobalRes.B_ATT_WIL], this.addedValue[GlobalRes.B_ATT_END]), notFirmValue, false);
		if (Game.getInstance().myLanguage == "ja")
		{
			text = "体力的な耐久性";
		}
		else
		{
			text = "PHYSICAL RESISTANCE";
		}
		notFirmValue = !this.isAddedValueZero(GlobalRes.B_ATT_END);
		this.drawText(pos8, text, num, notFirmValue, false);
		notFirmValue = !this.isAddedValueZero(GlobalRes.B_ATT_STR);
		float num3 = MainChar.getInstance().myCharStat.getBonusMeleeDamage(this.addedValue[GlobalRes.B_ATT_STR], this.addedValue[GlobalRes.B_ATT_END]) * 100f;
		if (Game.getInstance().myLanguage == "ja")
		{
			text = "ボーナス乱戦ダメージ (BMD)";
		}
		else
		{
			text = "BOUNS MELEE DAMAGE (BMD)";
		}
		this.drawText(pos3, text, num3, notFirmValue, true);
		if (Game.getInstance().myLanguage == "ja")
		{
			text = "精神的な耐久性";
		}
		else
		{
			text = "MENTAL RESISTANCE";
		}
		notFirmValue = !this.isAddedValueZero(GlobalRes.B_ATT_END);
		this.drawText(pos9, text, num2, notFirmValue, false);
		if (Game.getInstance().myLanguage == "ja")
		{
			text = "避けるチャンス (DC)";
		}
		else
		{
			text = "DODGE CHANCE (DC)";
		}
		notFirmValue = !this.isAddedValueZero(GlobalRes.B_ATT_AGI);
		this.drawText(pos4, text, (float)MainChar.getInstance().myCharStat.getDodgeChance(this.addedValue[GlobalRes.B_ATT_AGI], this.addedValue[GlobalRes.B_ATT_LUC]), notFirmValue, true);
		if (Game.getInstance().myLanguage == "ja")
		{
			text = "乱戦致命的ヒットチャンス (MCC)";
		}
		else
		{
			text = "MELEE CRITICAL CHANCE (MCC)";
		}
		notFirmValue = !this.isAddedValueZero(GlobalRes.B_ATT_AGI);
		this.drawText(pos5, text, (float)MainChar.getInstance().myCharStat.getMeleeCriticalChance(this.addedValue[GlobalRes.B_ATT_AGI], this.addedValue[GlobalRes.B_ATT_LUC]), notFirmValue, true);
		if (Game.getInstance().myLanguage == "ja")
		{
			text = "レンジ致命的ヒットチャンス (RCC)";
		}
		else
		{
			text = "RANGE CRITICAL CHANCE (RCC)";
		}
		notFirmValue = !this.isAddedValueZero(GlobalRes.B_ATT_AGI);
		this.drawText(pos6, text, (float)MainChar.getInstance().myCharStat.getRangeCriticalChance(this.addedValue[GlobalRes.B_ATT_AGI], this.addedValue[GlobalRes.B_ATT_LUC]), notFirmValue, true);
		if (Game.getInstance().myLanguage == "ja")
		{
			text = "ボーナス致命的ダメージ (BCD)";
		}
		else
		{
			text = "BOUNS CRITICAL DAMAGE (BCD)";
		}
		notFirmValue = !this.isAddedValueZero(GlobalRes.B_ATT_LUC);
		this.drawText(pos7, text, (float)MainChar.getInstance().myCharStat.getBonusCriticalDamage(this.addedValue[GlobalRes.B_ATT_LUC]), notFirmValue, true);
	}
	private bool isAddedValueZero(int attID)
	{
		return this.addedValue[attID] == 0;
	}
	/// <summary>
	/// The label is drawn left-aligned and the value right-aligned in the same rect. Percent values
	/// use val.ToString() with "%" appended; other values use two decimals, so 12.5 shows as 12.50.
	/// Pending values use the green font.
	/// </summary>
	private void drawText(Rect rect, string text, float val, bool isNotFirmValue, bool needShowPresent)
	{
		Color color = new Color(255f, 255f, 255f);
		Color color2 = new Color(0f, 255f, 0f);
		GUI.Label(GlobalRes.scaleByPhone(rect), text, UIInterface.getInstance().getFont(color, TextAnchor.MiddleLeft, 28));
		string text2 = string.Empty;
		if (needShowPresent)
		{
			text2 = val.ToString() + "%";
		}
		else
		{
			text2 = string.Format("{0:0.00}", val);
		}
		if (isNotFirmValue)
		{
			GUI.Label(GlobalRes.scaleByPhone(rect), text2, UIInterface.getInstance().getFont(color2, TextAnchor.MiddleRight, 28));
		}
		else
		{
			GUI.Label(GlobalRes.scaleByPhone(rect), text2, UIInterface.getInstance().getFont(color, TextAnchor.MiddleRight, 28));
		}
	}
	/// <summary>
	/// While the tutorial flag reads 13, opening this dialog clears isInTutorial. confirmAttribute
	/// and CancelEvent set it back.
	/// </summary>
	public void showConfirmDialog(string mytxt, int fontSize, bool isExitBtn)
	{
		this.dialogClass.show();
		this.dialogClass.setDialogMessage(mytxt);
		this.dialogClass.FontSize(fontSize);
		this.selectedDialog = UICharacterStatistics.Dialog_ATTRI;
		this.dialogClass.setDialogShow(this);
		this.isExitBtnClicked = isExitBtn;
		if (Game.getInstance().myTutiral.checkTutorialFlag() == 13)
		{
			Game.getInstance().isInTutorial = false;
		}
	}
	/// <summary>
	/// Uses the negated Dialog_ATTRI as its marker, which matches no branch in ConfirmEvent, so
	/// confirming only closes the dialog.
	/// </summary>
	public void showResetDialog2(string mytxt, int fontSize, bool isExitBtn)
	{
		this.dialogClass.show();
		this.dialogClass.setDialogMessage(mytxt);
		this.dialogClass.FontSize(fontSize);
		this.selectedDialog = -UICharacterStatistics.Dialog_ATTRI;
		this.dialogClass.setDialogShow(this);
		this.isExitBtnClicked = isExitBtn;
	}
	/// <summary>
	/// Moves pending points into the basic attributes; the pool is left alone because addValue
	/// already took them out. Max HP is recomputed and current HP rises by the same amount: a max
	/// going from 200 to 230 takes a current 150 to 180. PP does the same through the MainCharStat
	/// instance.
	/// </summary>
	private void confirmAttribute()
	{
		for (int i = 0; i < 5; i++)
		{
			MainChar.getInstance().myCharStat.myBasicAttri[i] += this.addedValue[i];
			this.addedValue[i] = 0;
		}
		int myMaxHP = MainChar.getInstance().myCharStat.myMaxHP;
		MainChar.getInstance().updateMaxHP();
		MainChar.getInstance().myCharStat.myCurrHP += MainChar.getInstance().myCharStat.myMaxHP - myMaxHP;
		int myMaxPP = MainCharStat.getInstance().myMaxPP;
		MainCharStat.getInstance().updateMaxPP();
		MainCharStat.getInstance().myCurrPP += MainCharStat.getInstance().myMaxPP - myMaxPP;
		this.enableConfirm = false;
		// At tutorial flag 13, an emptied pool also advances the tutorial step counter.
		if (MainChar.getInstance().myCharStat.myRemainAttributePoints <= 0 && Game.getInstance().myTutiral.checkTutorialFlag() == 13)
		{
			Game.getInstance().isInTutorial = true;
			Game.getInstance().myUITutorialCourt++;
		}
		else if (Game.getInstance().myTutiral.checkTutorialFlag() == 13)
		{
			Game.getInstance().isInTutorial = true;
		}
		SoundManager.getInstance().playSound("UI_14");
	}
	/// <summary>
	/// Does nothing while global touch is disabled. The cost is myAddedValue() × myResetAttCoin
	/// from setting 1; for example, 6 points above defaults at 10 coins each costs 60. If the coins
	/// cover it, the reset dialog opens. Otherwise the dialog is marked 3, the same value as
	/// Dialog_NOMONEY, and offers to buy credits.
	/// </summary>
	private void showResetDialog(int fontSize)
	{
		if (!Game.getInstance().enableTouch)
		{
			return;
		}
		this.dialogClass.show();
		otherSettingRes.OtherSetting_INFO otherSettingInfo = otherSettingRes.getInstance().getOtherSettingInfo(1);
		int num = this.myAddedValue() * otherSettingInfo.myResetAttCoin;
		if (Game.getInstance().myCoin - num >= 0)
		{
			this.selectedDialog = UICharacterStatistics.Dialog_RESET;
			if (Game.getInstance().myLanguage == "ja")
			{
				this.myTxt_AreYouSure = num + " credits required.Continue to reset all attribute point?";
			}
			else
			{
				this.myTxt_AreYouSure = num + " credits required.Continue to reset all attribute point?";
			}
		}
		else
		{
			this.selectedDialog = 3;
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
		this.dialogClass.setDialogShow(this);
	}
	/// <summary>
	/// Attribute confirmation can also leave the menu when it came from the exit button. The reset
	/// branch spends coins, and branch 3 opens the purchase menu. Every branch then clears the
	/// flags and hides the dialog.
	/// </summary>
	public override void ConfirmEvent()
	{
		if (this.selectedDialog == UICharacterStatistics.Dialog_ATTRI)
		{
			this.confirmAttribute();
			if (this.isExitBtnClicked)
			{
				Game.getInstance().reumeGame();
				Game.getInstance().switchCameraEvent(0);
			}
		}
		else if (this.selectedDialog == UICharacterStatistics.Dialog_RESET)
		{
			this.resetAttribute();
		}
		else if (this.selectedDialog == 3)
		{
			Game.getInstance().isOpenIAP = true;
			Game.getInstance().myUIAppPurchaseInMenu.showMyDialog();
		}
		this.isExitBtnClicked = false;
		this.selectedDialog = UICharacterStatistics.Dialog_NULL;
		this.dialogClass.hide();
	}
	public override void CancelEvent()
	{
		this.selectedDialog = UICharacterStatistics.Dialog_NULL;
		// Cancelling from the exit button throws away pending points, returning them to the pool,
		// before the game resumes.
		if (this.isExitBtnClicked)
		{
			this.CancelAddedAttribute();
			Game.getInstance().reumeGame();
			Game.getInstance().switchCameraEvent(0);
		}
		this.isExitBtnClicked = false;
		this.dialogClass.hide();
		if (Game.getInstance().myTutiral.checkTutorialFlag() == 13)
		{
			Game.getInstance().isInTutorial = true;
		}
	}
	/// <summary>
	/// Total points above the defaults, pending ones included: basic 12, pending 2 and default 10
	/// add 4.
	/// </summary>
	private int myAddedValue()
	{
		int num = 0;
		for (int i = 0; i < 5; i++)
		{
			num += MainChar.getInstance().myCharStat.myBasicAttri[i] + this.addedValue[i] - MainChar.getInstance().myCharStat.getDefaultAttribute(i);
		}
		return num;
	}
	private void CancelAddedAttribute()
	{
		int num = 0;
		for (int i = 0; i < 5; i++)
		{
			num += this.addedValue[i];
			this.addedValue[i] = 0;
		}
		MainChar.getInstance().myCharStat.myRemainAttributePoints += num;
		this.enableConfirm = false;
	}
	/// <summary>
	/// Sets every attribute back to its default. num counts both confirmed and pending points above
	/// the defaults. The pending points were already deducted by addValue, so adding num back
	/// returns each point once.
	/// </summary>
	private void resetAttribute()
	{
		int num = 0;
		for (int i = 0; i < 5; i++)
		{
			num += MainChar.getInstance().myCharStat.myBasicAttri[i] + this.addedValue[i] - MainChar.getInstance().myCharStat.getDefaultAttribute(i);
			MainChar.getInstance().myCharStat.myBasicAttri[i] = MainChar.getInstance().myCharStat.getDefaultAttribute(i);
			this.addedValue[i] = 0;
		}
		// The charge is what the reset dialog showed. Every refunded point returns to the remaining pool.
		Game.getInstance().myCoin -= num * otherSettingRes.getInstance().getOtherSettingInfo(1).myResetAttCoin;
		MainChar.getInstance().myCharStat.myRemainAttributePoints += num;
		this.enableConfirm = false;
	}
	/// <summary>
	/// val is +1 or -1 and moves one point between the pool and this attribute's pending entry.
	/// enableConfirm is set even when the entry returns to zero; Draw checks isEnableConfirm
	/// instead.
	/// </summary>
	private void addValue(int attributeID, int val)
	{
		this.addedValue[attributeID] += val;
		MainChar.getInstance().myCharStat.myRemainAttributePoints -= val;
		this.enableConfirm = true;
	}
	/// <summary>
	/// Clamps the value to 0–99 and draws two digit images side by side, so 7 shows as 0 then 7.
	/// rect is a struct copy, so shifting x does not affect the caller.
	/// </summary>
	private void drawAttibuteValue(Rect rect, int val)
	{
		int num = val;
		float x = rect.x;
		if (num > 99)
		{
			num = 99;
		}
		if (num < 0)
		{
			num = 0;
		}
		int[] array = new int[]
		{
			num / 10,
			num % 10
		};
		for (int i = 0; i < 2; i++)
		{
			rect.x = x + (float)i * rect.width;
			UIInterface.getInstance().drawImageNumber(rect, array[i]);
		}
		rect.x = x;
	}
	/// <summary>
	/// Splits the pool into ones, tens and hundreds. Drawing goes right to left: ones at x 176,
	/// tens at 123, hundreds at 70. So 125 shows as 1, 2, 5.
	/// </summary>
	private void drawAttributeRemain()
	{
		int[] array = new int[3];
		int myRemainAttributePoints = MainChar.getInstance().myCharStat.myRemainAttributePoints;
		array[2] = myRemainAttributePoints / 100;
		array[1] = myRemainAttributePoints % 100 / 10;
		array[0] = myRemainAttributePoints % 10;
		for (int i = 0; i < 3; i++)
		{
			UIInterface.getInstance().drawImageNumber(GlobalRes.scaleByPhone(new Rect((float)(176 - i * 53), 205f, 53f, 55f)), array[i]);
		}
	}
	/// <summary>
	/// True as soon as any pending entry is nonzero; this is what shows the confirm button.
	/// </summary>
	public bool isEnableConfirm()
	{
		for (int i = 0; i < this.addedValue.Length; i++)
		{
			if (this.addedValue[i] != 0)
			{
				return true;
			}
		}
		return false;
	}
}
