/*
 * Runs the save-point menu. Opening it pauses the game by setting timeScale to 0 and offers save,
 * cancel and, when haveShop is set, a shop button. Pressing save calls ResetSaveData, and Draw
 * then runs SavingGame each frame: a saving icon shows while a short timer runs, the game is saved
 * once, then a finished icon is held and faded out before the game unpauses and the menu hides.
 * The textures loaded in PreLoad must be present before Start, because initPos reads their sizes.
 */
using UnityEngine;
public class UICheckPoint : UIMenu
{
	public GUIStyle btn;
	public float _x = 100f;
	public float _y = 200f;
	private Rect myRect_Test;
	private Rect myRect_Bg;
	private Rect myRect_SavePoint;
	private Rect myRect_Shop;
	private Rect myRect_Save;
	private Rect myRect_cancel;
	private Rect myRect_Saving;
	private Rect myRect_Saved;
	private Texture2D myTex_SavePoint;
	private Texture2D myTex_SaveAndShop;
	private Texture2D myTex_Saving;
	private Texture2D myTex_Saved;
	public Texture2D myTex_BackScreen;
	public bool haveShop;
	private bool IsSaving;
	private bool IsSaved;
	private bool MyCheckSave;
	/// <summary>
	/// Seconds, in GUIdt units, that the saving icon shows before the actual save; showMyDialog and
	/// ResetSaveData both set it to 0.3.
	/// </summary>
	private float timerforcheckSaveTime = 0.1f;
	private float fadeOutDelay = 2f;
	private float fadeOutTimer;
	private bool isShowDialog;
	public override void PreLoad()
	{
		this.myTex_SavePoint = Game.getInstance().LoadImage("SavePointUI/save_menu01");
		this.myTex_SaveAndShop = Game.getInstance().LoadImage("SavePointUI/save_menu02");
		this.myTex_Saving = Game.getInstance().LoadImage("SavePointUI/icon_saving");
		this.myTex_Saved = Game.getInstance().LoadImage("SavePointUI/icon_save_finished");
	}
	private void Start()
	{
		this.initPos();
		this.init();
		base.show();
	}
	public void SetHaveShop(bool IsHaveShop)
	{
		this.haveShop = IsHaveShop;
	}
	public override void show()
	{
		base.show();
	}
	public override void hide()
	{
		base.hide();
		// Clearing this makes Draw stop drawing anything.
		this.isShowDialog = false;
	}
	public void showMyDialog()
	{
		// Freezes gameplay while the menu is open; the cancel button and the end of the save
		// sequence set timeScale back to 1.
		Time.timeScale = 0f;
		MainChar.getInstance().resetAttack();
		this.isShowDialog = true;
		this.timerforcheckSaveTime = 0.3f;
		SoundManager.getInstance().playSound("UI_13");
		this.show();
	}
	private void initPos()
	{
		this.myRect_Test = GlobalRes.scaleByPhone(new Rect(0f, 0f, 2048f, 1536f), TextAnchor.MiddleCenter);
		this.myRect_Bg = new Rect(0f, 0f, (float)Screen.width, (float)Screen.height);
		this.myRect_SavePoint = GlobalRes.scaleByPhoneiPad2(new Rect(350f, 250f, (float)this.myTex_SavePoint.width, (float)this.myTex_SavePoint.height));
		this.myRect_Shop = GlobalRes.scaleByPhone(new Rect(872f, 800f, 500f, 100f));
		this.myRect_Save = GlobalRes.scaleByPhone(new Rect(872f, 660f, 500f, 100f));
		this.myRect_Saving = GlobalRes.scaleByPhoneiPad2(new Rect(310f, 316.5f, (float)this.myTex_Saving.width, (float)this.myTex_Saving.height));
		this.myRect_Saved = GlobalRes.scaleByPhoneiPad2(new Rect(310f, 316.5f, (float)this.myTex_Saved.width, (float)this.myTex_Saved.height));
		this.myRect_cancel = GlobalRes.scaleByPhone(new Rect(1478f, 544f, 112f, 112f));
	}
	public void Draw()
	{
		if (!this.isShowDialog)
		{
			return;
		}
		GUI.DrawTexture(this.myRect_Bg, this.myTex_BackScreen);
		GUI.BeginGroup(this.myRect_Test);
		if (this.IsSaving)
		{
			this.SavingGame();
		}
		else
		{
			this.showDialog();
		}
		GUI.EndGroup();
	}
	/// <summary>
	/// Three phases, chosen by the flags. While the timer runs, only the saving icon is drawn. When
	/// it runs out, the save happens in that single frame and IsSaved is set, so it is not
	/// repeated. After that, fadeOutDelay counts down 2 units of GUIdt, then fadeOutTimer grows by
	/// a tenth of GUIdt per frame. So at 1 unit per second the icon holds for 2 s and fades over 10
	/// s, and then the menu closes.
	/// </summary>
	public void SavingGame()
	{
		if (this.IsSaved)
		{
			if (this.fadeOutDelay > 0f)
			{
				this.fadeOutDelay -= UIInterface.getInstance().GUIdt;
			}
			else
			{
				this.fadeOutTimer += UIInterface.getInstance().GUIdt / 10f;
			}
			GUI.color = new Color(1f, 1f, 1f, 1f - this.fadeOutTimer);
			GUI.DrawTexture(this.myRect_Saved, this.myTex_Saved);
			if (this.fadeOutTimer > 1f)
			{
				this.IsSaved = false;
				this.IsSaving = false;
				Time.timeScale = 1f;
				this.isShowDialog = false;
				base.hide();
			}
		}
		else if (this.timerforcheckSaveTime > 0f)
		{
			this.timerforcheckSaveTime -= UIInterface.getInstance().GUIdt;
			GUI.DrawTexture(this.myRect_Saving, this.myTex_Saving);
		}
		else
		{
			if (Game.getInstance().myTutiral.checkTutorialFlag() == 23)
			{
				Game.getInstance().myTutiral.hide();
			}
			// Raises the tutorial progress to at least the save step and never lowers it.
			if (MainCharStat.getInstance().tutorialCount < GlobalRes.TUTOR_SAVE)
			{
				MainCharStat.getInstance().setTutorial(GlobalRes.TUTOR_SAVE);
			}
			if (Game.getInstance().myGameStage == 1 && !MainCharStat.getInstance().getSecretFlag(0))
			{
				MainCharStat.getInstance().setIsSecretFlag(0, true);
			}
			Game.getInstance().saveGame();
			Game.getInstance().savePosition(Game.getInstance().myUsedCharSlot);
			this.IsSaved = true;
		}
	}
	/// <summary>
	/// Starts a fresh save sequence with full timers, so repeated saves each get the whole icon and
	/// fade.
	/// </summary>
	public void ResetSaveData()
	{
		this.IsSaving = true;
		this.timerforcheckSaveTime = 0.3f;
		this.fadeOutTimer = 0f;
		this.fadeOutDelay = 2f;
	}
	/// <summary>
	/// While the tutorial flag reads 24 and the game is in tutorial mode, save and cancel do
	/// nothing. At that flag, the shop button opens the tutorial overlay and turns global touch
	/// off.
	/// </summary>
	private void showDialog()
	{
		this.isShowDialog = true;
		if (this.haveShop)
		{
			GUI.DrawTexture(this.myRect_SavePoint, this.myTex_SaveAndShop);
			if (GUI.Button(this.myRect_Shop, string.Empty, this.btn))
			{
				Game.getInstance().moveToShopMenu();
				if (Game.getInstance().myTutiral.checkTutorialFlag() == 24)
				{
					UITutorial component = Game.getInstance().camUI[1].GetComponent<UITutorial>();
					component.enabled = true;
					Game.getInstance().isInTutorial = true;
					Game.getInstance().enableTouch = false;
					component.showMyDialog(false);
				}
				SoundManager.getInstance().playSound("UI_07");
			}
		}
		else
		{
			GUI.DrawTexture(this.myRect_SavePoint, this.myTex_SavePoint);
		}
		if (GUI.Button(this.myRect_Save, string.Empty, this.btn))
		{
			if (Game.getInstance().myTutiral.checkTutorialFlag() == 24 && Game.getInstance().isInTutorial)
			{
				return;
			}
			this.ResetSaveData();
			SoundManager.getInstance().playSound("UI_07");
		}
		if (GUI.Button(this.myRect_cancel, string.Empty, this.btn))
		{
			if (Game.getInstance().myTutiral.checkTutorialFlag() == 24 && Game.getInstance().isInTutorial)
			{
				return;
			}
			Time.timeScale = 1f;
			base.hide();
			SoundManager.getInstance().playSound("UI_07");
			this.isShowDialog = false;
		}
	}
	public bool isShowing()
	{
		return this.isShowDialog;
	}
}
