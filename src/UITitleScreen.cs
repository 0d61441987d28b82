/*
 * Runs the title screen: FixedUpdate configures the ads once, eases maskFade toward targetFade,
 * reveals a tap prompt after 2.5 seconds and pulses its alpha between 0 and 1. OnGUI draws the
 * prompt under a full-screen invisible button; the first accepted tap loads scene 10 in menu
 * status and disables further clicks and drawing.
 */
using UnityEngine;

public class UITitleScreen : UIMenu
{
	private float maskFade = 1;
	private bool enableClick;
	private bool fadeinmode;
	private bool CanShowTapIcon;
	private float targetFade;
	private float continueFade;
	private float timerFordelay;

	public  Texture2D myTex_continue;

	private Rect myRect_Fade;
	private Rect myRect_continue;

	public float x,y,w,h;

	void Awake()
	{
		enableClick = true;
		targetFade = maskFade = 1;
		myRect_Fade = new Rect (0, 0, Screen.width, Screen.height);
		myRect_continue = GlobalRes.scaleByPhone(new Rect(650,850,myTex_continue.width,myTex_continue.height),TextAnchor.UpperCenter);
		BGMManager.getInstance().changeBGM("Main_menu_b");
		BGMManager.getInstance().playBGM();

		myInitFlag = true;
	}

	// Use this for initialization
	void Start () {
		// Registers one dialog count each time the title screen starts.
		AdvertisementManager.getInstance().addDialogCount();
	}
	
	void FixedUpdate () {
		if (!myInitFlag) {return;}
		// myAdsFlag limits this ad setup to the first FixedUpdate after Awake.
		if (!myAdsFlag) 
		{ 
			AdvertisementManager.getInstance().setShowHouseAds(true);
			AdvertisementManager.getInstance().setShowDialogAds(true);
			AdvertisementManager.getInstance().setShowIconAds(true);
			AdvertisementManager.getInstance().setShowBanner(true);
			AdvertisementManager.getInstance().setBannerDown();
			AdvertisementManager.getInstance().setIconPosXY(60,50);
			myAdsFlag = true;
		}
			if (targetFade != maskFade)
			{
				float distance = targetFade - maskFade;
				if (distance > 0)
				{
					// Inside FixedUpdate, Time.deltaTime is the fixed step; the value is clamped
					// so it never passes targetFade.
					maskFade += Time.deltaTime;
					if (maskFade >= targetFade) maskFade = targetFade;
				} else {
					maskFade -= Time.deltaTime;
					if (maskFade <= targetFade) maskFade = targetFade;
				}
			}
		if (!CanShowTapIcon)
		{
		if (timerFordelay < 2.5f)
			timerFordelay += Time.deltaTime;
		else
			CanShowTapIcon=true;
			
		}
		// Reverses direction at the bounds: at 1 or above it starts fading out, at 0 or below it
		// fades back in.
		if (continueFade<=0)
		fadeinmode= false;
		else if (continueFade >=1)
		fadeinmode= true;
		
		
		if(fadeinmode)
		continueFade-=Time.deltaTime;
		else
		continueFade+=Time.deltaTime;
		
		
	}
	private bool myInitFlag;
	private bool myAdsFlag;
	void OnGUI ()
	{
		if (!myInitFlag) {return;}
		if (!enableClick) {return;}
		Color originalColor = GUI.color;
		GUI.color = new Color(originalColor.r, originalColor.g, originalColor.b, maskFade);

		// This alpha replaces the maskFade one just set, so the prompt is drawn with continueFade.
		GUI.color = new Color(originalColor.r, originalColor.g, originalColor.b,continueFade);

		if (CanShowTapIcon)
		GUI.DrawTexture(myRect_continue, myTex_continue);
		if (GUI.Button(new Rect(0, 0, Screen.width, Screen.height), "", GUIStyle.none))
		{
			// canUITouch lets the ad manager block the tap; once a tap passes, enableClick false
			// makes OnGUI return early from then on.
			if (enableClick && AdvertisementManager.getInstance().canUITouch())
			{
				Game.getInstance().LoadScene(10,GlobalRes.SCENE_STATUS_MENU);
				Debug.Log("Title enter Loading");
				enableClick = false;
				AdvertisementManager.getInstance().setShowHouseAds(true);
				AdvertisementManager.getInstance().setShowDialogAds(true);
				AdvertisementManager.getInstance().setShowIconAds(true);
				AdvertisementManager.getInstance().setShowBanner(false);
			}
		}
	}
	
	private void startGame ()
	{
		Game.getInstance().loadGame();
		// The slot is read after loadGame has run, and the same slot feeds the quest, inventory
		// and loading calls.
		int saveSlot = Game.getInstance().myUsedCharSlot;
		MainCharStat.getInstance().loadQuestEvent(saveSlot);
		MainCharStat.getInstance().loadInventory(saveSlot);
		UIInterface.getInstance().gotoLoading(saveSlot,Game.getInstance().myGameStage,false);
		UIInterface.getInstance().myUILoading.setTargetPercentage(100);
		Debug.Log("GAme ReSTart!!");
	}
}
