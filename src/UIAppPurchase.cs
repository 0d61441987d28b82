/*
 * Shows an in-app purchase screen with six priced product buttons and starts a purchase through
 * OpenIAB when one is tapped. PreLoad loads the textures and then lays out the buttons from their
 * sizes. showMyDialog opens the screen only while Game.isOpenIAP is set and pauses the game; hide
 * unpauses and clears that flag. Index i ties together myProductList[i], myProductPrice[i] and
 * myTex_IPA_Color[i].
 */
using LitJson;
using UnityEngine;
using System.Runtime.InteropServices;

public class UIAppPurchase : UIMenu
{
	
	public static int PRODUCT_COUNT =6;
	public static string[] myProductList ={"exsiliumitem0006","exsiliumitem0005","exsiliumitem0004","exsiliumitem0003","exsiliumitem0002","exsiliumitem0001"};
	public static int[] myProductPrice = {340000,240000,120000,54000,30000,8000};
	
	private Rect[] myRect_IPA = new Rect[6];
	private Rect[] myRect_IPAFont= new Rect[6];
	
	Rect myRect_Test;
	Rect myRect_back;
	
	Texture2D myTex_IPA_BG;
	Texture2D myTex_IPA_FR;
	Rect myRect_IPA_FR;
	
	public float _x=100,_y=200;
	public GUIStyle btn;
	
	Texture2D[] myTex_IPA_Color = new Texture2D[6];
	
	bool isShowIAP =false;
	
	public override void PreLoad(){
		myTex_IPA_BG = Resources.Load("Texture/uiimage/IAP_back")as Texture2D;
		myTex_IPA_FR = Game.getInstance().LoadImage("IPA UI/frame_IAP");
		myTex_IPA_Color[0]= Game.getInstance().LoadImage("IPA UI/btn_credits_06gold");
		myTex_IPA_Color[1]= Game.getInstance().LoadImage("IPA UI/btn_credits_05silver");
		myTex_IPA_Color[2]= Game.getInstance().LoadImage("IPA UI/btn_credits_04bronze");
		myTex_IPA_Color[3]= Game.getInstance().LoadImage("IPA UI/btn_credits_03red");
		myTex_IPA_Color[4]= Game.getInstance().LoadImage("IPA UI/btn_credits_02purple");
		myTex_IPA_Color[5]= Game.getInstance().LoadImage("IPA UI/btn_credits_01green");
		// initPos reads the button and frame texture sizes, so it must come after the loads above.
		initPos();	
		init();
	}
	private void Start() {
	}
	
	public override void show(){
		base.show();
		// Re-arms purchase input; OnGUI clears it after the first tap.
		Game.getInstance().myIsIAPTouch=true;
	}
	public override void hide(){
		Game.getInstance ().isOpenIAP = false;
		isShowIAP = false;
		Game.getInstance().setPauseGame(false);
		base.hide();
	}
	
	public void showMyDialog(){
		
		if(Game.getInstance().isOpenIAP == false)
			return;
		
		isShowIAP = true;
		
		Game.getInstance().setPauseGame(true);
		
		show ();
		
	}
	
	private void  initPos(){
		myRect_Test = new Rect(0,0,Screen.width,Screen.height);
		myRect_back = GlobalRes.scaleByPhone(new Rect(1706.4f,292.1f,150,150)); 
		// Buttons form two rows of three. Slot k in a row sits at x = (479.4 + 375k)/2, so k = 1
		// gives 427.2 before scaleByPhoneiPad2 scales it.
		int spaceBuyBotton = 375;
		for(int i = 0;i < 3; i++){
			int buySpace = spaceBuyBotton * i;
			myRect_IPA[i] =GlobalRes.scaleByPhoneiPad2(new Rect( (479.4f +buySpace)/2,  233.3f,  myTex_IPA_Color[0].width,  myTex_IPA_Color[0].height));
			myRect_IPAFont[i] =GlobalRes.scaleByPhoneiPad2(new Rect( (462.3f+buySpace)/2,295.8f,  myTex_IPA_Color[0].width,  myTex_IPA_Color[0].height));
		}
		for(int i =3;i < 6;i++){
			int buySpace = spaceBuyBotton * (i- 3);
			myRect_IPA[i]= GlobalRes.scaleByPhoneiPad2(new Rect( (479.4f+buySpace)/2,  414.4f,  myTex_IPA_Color[0].width,  myTex_IPA_Color[0].height));	
			myRect_IPAFont[i] =GlobalRes.scaleByPhoneiPad2(new Rect( (462.3f+buySpace)/2,477.3f,  myTex_IPA_Color[0].width,  myTex_IPA_Color[0].height));
		}
		myRect_IPA_FR = GlobalRes.scaleByPhoneiPad2(new Rect(0f,  122,  myTex_IPA_FR.width*2,  myTex_IPA_FR.height*2), TextAnchor.UpperCenter); 
	}
	
	
	void OnGUI() {
		if(isShowIAP ==false)
			return;
		
		GUI.DrawTexture(myRect_Test,myTex_IPA_BG);

		GUI.DrawTexture(myRect_IPA_FR,myTex_IPA_FR);

		// The buttons and the back button are drawn inside this scaled 2048x1536 group centred on
		// screen, so their rects are relative to it. The background and frame above are drawn in
		// screen space.
		Rect anchor = GlobalRes.scaleByPhone (new Rect (0f, 0f, 2048, 1536), TextAnchor.MiddleCenter);

		GUI.BeginGroup (anchor);
		for(int i= 0; i < 6; i++){
			GUI.DrawTexture(myRect_IPA[i],myTex_IPA_Color[i]);
			GUI.Label(myRect_IPAFont[i],myProductPrice[i].ToString(),UIInterface.getInstance().getFont(new Color(253/255f,152/255f,70/255f),TextAnchor.MiddleRight,28));
			// A tap starts a purchase only while myIsIAPTouch is set, so each showing allows a
			// single purchase request.
			if(GUI.Button(myRect_IPA[i],string.Empty,btn)  && Game.getInstance().myIsIAPTouch){
				getClickIPAtype(i);
				SoundManager.getInstance().playSound("UI_07");
				Game.getInstance().myIsIAPTouch=false;
			}
		}
		if(GUI.Button(myRect_back,string.Empty,btn)){
			hide ();
		}
		GUI.EndGroup();
	}

	private void getClickIPAtype(int i){
		// Shows a progress dialog, then requests the product by its ID with an empty payload
		// string.
		EtceteraAndroid.showProgressDialog("In-App Purchase", "Transaction Processing...");
		OnePF.OpenIAB.purchaseProduct( myProductList[i], string.Empty );
		
		
	}
}
