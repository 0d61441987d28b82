/*
 * Runs a stage-select screen: a horizontally scrolling strip of stage thumbnails, a preview and
 * auto-scrolling description for the selected stage, arrow and back buttons, and an enter button
 * that starts the chosen stage. On each call, Draw first feeds the current touch to
 * processTouchEvent, then draws inside the menu group, and finally advances processAnimation. A
 * drag scrolls the strip. On release, checkIndex rounds the offset to the nearest stage slot and
 * autoMoveToPosition starts a slide to that slot at a fixed speed. The arrow buttons step the same
 * slot index and reuse that slide, and their textures also record whether each arrow is enabled.
 */
using UnityEngine;

public class UIStageSelect : UIMenu
{
	private Texture2D myTex_MapPreviewImg;
	private Rect myRect_MapPreviewImg;
	public Texture2D myTex_MapPreNoData;
	private Texture2D myTex_MapPreviewBG;
	private Rect myRect_MapPreviewBG;
	private Rect myRect_MapPreview;
	private Texture2D myTex_MapListBG;
	private Rect myRect_MapListBG;
	private Rect myMapListArea;
	private Rect myMapDescArea;
	private Rect rectScrollMenuSize;
	private Rect rectScrollMapDesc;
	private Rect myRect_MapDes;
	public Texture2D myTex_MapNoData;
	private Rect myRect_MapImg;
	//ok
	private Texture2D myTex_EnterArea;
	private Rect myRect_EnterArea;
	
	private Rect myRect_Test;
	public float _x;
	public float _y;
	public float _w;
	public float _h;
	
	// MenuBorder
	public Texture2D myTex_itemBG;
	
	private bool closeFlag = false;
	
	//quit
	public Texture2D myTex_BackBtn;
	private Rect myRect_BackBtn;
	private Rect myMenuRect;
	
	private MainCharStat myCharStat;
	public int myfirstStageIndex = 0;
	/// <summary>
	/// True while the strip slides toward targetPos; touch handling and checkIndex are skipped
	/// until the slide ends.
	/// </summary>
	private bool isAnimate = false;
	/// <summary>
	/// Set when a touch begins inside the list area and cleared when that touch ends; while it is
	/// set, touch movement drags the strip.
	/// </summary>
	private bool isClickStageList = false;
	private float targetPos = 0f;
	
	Vector2 touchPoint = Vector2.zero;
	/// <summary>
	/// Scroll offset at the start of the current drag, which drag deltas are applied against. It is
	/// updated when a drag ends and when a slide snaps to its target.
	/// </summary>
	Vector2 touchPointPos = Vector2.zero;
	
	public Vector2 scrollMapList = Vector2.zero;
	/// <summary>
	/// Indices 0 and 1 are the left and right arrows in their end-of-list look, and 2 and 3 their
	/// movable look. arrowFunction treats a button showing index 0 (left) or 1 (right) as disabled.
	/// </summary>
	public Texture2D[] myTex_Arrow = new Texture2D[4];
	private Texture2D[] myTex_ArrowBtn = new Texture2D[2];
	private Rect[] myRect_ArrowBtn = new Rect[2];
	
	/// <summary>
	/// Direction of the running slide: -1 toward lower offsets, 1 toward higher, 0 idle.
	/// </summary>
	private int moveIndex = 0;
	
	/// <summary>
	/// Stays -1 until a thumbnail is tapped; the preview, the description and the enter button are
	/// drawn only after that.
	/// </summary>
	private int mySelectStageIndex = -1;
	
	private Rect myRect_Desc;
	public Texture2D[] myTex_MapPreview = new Texture2D[GlobalRes.NUM_STAGE];
	private Vector2 autoScrollMapDesc = Vector2.zero;
	public Texture2D[] myTex_MapImg = new Texture2D[GlobalRes.NUM_STAGE];
	/// <summary>
	/// The first NUM_STAGE frames are used for unselected items and the next NUM_STAGE for the
	/// selected one; see drawMapItem.
	/// </summary>
	public Texture2D[] myTex_itemFrame = new Texture2D[GlobalRes.NUM_STAGE*2];
	
	/// <summary>
	/// Set in drawMapItem together with mySelectStageIndex, so drawMapDesc, which only runs once an
	/// index is selected, always finds it filled.
	/// </summary>
	StageRes.Stage_INFO info;
	
	private bool IsDescMoveToTop = false;
	/// <summary>
	/// Cleared as soon as a drag moves, so releasing over a thumbnail does not also select it. It
	/// is set again when the following slide finishes.
	/// </summary>
	private bool isSelectOk = true;
	
	/// <summary>
	/// drawMapDesc counts this down at 10 per second, so 10 is a 1-second pause and 30 a 3-second
	/// one.
	/// </summary>
	private float myDescdelayTime = 10f;
	
	public int mySelectSave;
	
	/// <summary>
	/// Textures are loaded and the arrow textures chosen before initPos, because initPos sizes its
	/// rects from their width and height. Starting with arrows 0 and 3 leaves the left arrow
	/// disabled and the right one active, which matches index 0.
	/// </summary>
	void Start(){
		myTex_MapPreviewBG = Game.getInstance().LoadImage("Level select/frame_map_preview");
		myTex_MapListBG = Game.getInstance().LoadImage("Level select/frame_map_list");
		myTex_EnterArea = Game.getInstance().LoadImage("Menu UI/btn_start_on");
	
		init();
		myTex_ArrowBtn[0] = myTex_Arrow[0];
		myTex_ArrowBtn[1] = myTex_Arrow[3];
		myCharStat = MainCharStat.getInstance();
		closeFlag = false;
		Debug.Log("Quinn Stage Select Start");
		
		initPos();
	}

	private void startGameByStageID(int stageID){
		hide();
		Game.getInstance().LoadScene (stageID+1, GlobalRes.SCENE_STATUS_LEVEL);
	}
	
	/// <summary>
	/// Moves only when the button does not show its disabled texture. Example: with an item frame
	/// 260 wide and scale 1, stepping from index 1 to 2 sets targetPos to (260 + 40) * 2 = 600, and
	/// processAnimation slides there.
	/// </summary>
	private void arrowFunction(int arrowID){
		if (myTex_ArrowBtn[arrowID] != myTex_Arrow[arrowID]){
			//MOVE
			if (arrowID == 0){
				myfirstStageIndex--;
				moveIndex = -1;
			} else {
				myfirstStageIndex++;
				moveIndex = 1;
			}
			isAnimate = true;
			targetPos = (myTex_itemFrame[0].width+40f)*myfirstStageIndex * GlobalRes.myiPad2Scale;
		}
	}
	
	/// <summary>
	/// Also clears isAbleToDraw; closeFlag stays false, so Draw is not blocked if the menu is shown
	/// again.
	/// </summary>
	private void backFunction(){
		isAbleToDraw = false;
		hide();
		closeFlag = false;
	}
	
	private void initPos() {
		myMenuRect = UIInterface.getInstance().myMenuRect;
		
		myRect_MapPreviewBG = GlobalRes.scaleByPhoneiPad2(new Rect(30f, 66f, myTex_MapPreviewBG.width, myTex_MapPreviewBG.height));
		myRect_MapListBG = GlobalRes.scaleByPhoneiPad2(new Rect(30f, 415f, myTex_MapListBG.width, myTex_MapListBG.height));
		
		myRect_BackBtn = GlobalRes.scaleByPhone(new Rect(1890f, 20f, myTex_BackBtn.width, myTex_BackBtn.height));
		
		myRect_ArrowBtn[0] = GlobalRes.scaleByPhone(new Rect(180f, 945f,
			myTex_ArrowBtn[0].width, myTex_ArrowBtn[0].height));
		myRect_ArrowBtn[1] = GlobalRes.scaleByPhone(new Rect(1815f, 945f,
			myTex_ArrowBtn[1].width, myTex_ArrowBtn[1].height));
			
		myMapListArea = GlobalRes.scaleByPhone(new Rect(260f, 935f, 1540f, 310f)); 
		myMapDescArea = GlobalRes.scaleByPhone(new Rect(0,243,600, 437));
		
		
		// The content width holds NUM_STAGE slots, each one frame width plus a 40-unit gap,
		// matching the x positions that drawMapList gives the items.
		rectScrollMenuSize = GlobalRes.scaleByPhoneiPad2(new Rect(0f, 0f, (myTex_itemFrame[0].width+40) * GlobalRes.NUM_STAGE, 
			myTex_itemFrame[0].height));
			
		rectScrollMapDesc = GlobalRes.scaleByPhone(new Rect(0f, 0f, 460f, 415f));
		
		myRect_MapImg = GlobalRes.scaleByPhoneiPad2(new Rect(0f, 0f, 
			myTex_itemFrame[0].width, myTex_itemFrame[0].height));
			
		myRect_MapPreview = GlobalRes.scaleByPhoneiPad2(new Rect(321.5f,105f,myTex_MapPreNoData.width,myTex_MapPreNoData.height));
		
		myRect_Desc = GlobalRes.scaleByPhone(new Rect(131f, 0f, 460f, 415f));
		
		// ok
		myRect_EnterArea = GlobalRes.scaleByPhone(new Rect(1538f, 90f, myTex_EnterArea.width, myTex_EnterArea.height), 
			TextAnchor.LowerLeft);
	}
	
	public override void Draw()
	{
		if (closeFlag){
			return;
		}
		
		// Nothing is drawn or handled while a scene is loading.
		if (UIInterface.getInstance().isLoading()){
			return;
		}
		
		myRect_Test = GlobalRes.scaleByPhone(new Rect(_x, _y, _w, _h));
		
		Vector2 myTouchPoint = Vector2.zero;
		if (Input.touches.Length > 0) {
			myTouchPoint = Input.touches[0].position;
		}
		
		// The touch is converted into menu coordinates before it is hit-tested against the list
		// area.
		Vector2 touchPointLocation = UIInterface.getInstance().transformedPoint(myTouchPoint);
		processTouchEvent(touchPointLocation);
		
		GUI.BeginGroup(myMenuRect);//內部以原本的座標為準
			//background
			GUI.DrawTexture(myRect_MapPreviewBG, myTex_MapPreviewBG);
			GUI.DrawTexture(myRect_MapListBG, myTex_MapListBG);
			// description
			if (mySelectStageIndex != -1){
				// Locked stages show the no-data preview instead of their own image.
				if (MainCharStat.getInstance().isUnlockStage[mySelectStageIndex]){
					GUI.DrawTexture(myRect_MapPreview, myTex_MapPreview[mySelectStageIndex]);
				} else {
					GUI.DrawTexture(myRect_MapPreview, myTex_MapPreNoData);
				}
				drawMapDesc();
			}
			
			//button
			GUI.DrawTexture(myRect_BackBtn, myTex_BackBtn);
			// Leaving turns house, dialog and icon ads back on and keeps the banner off, undoing
			// what the enter button set.
			if (GUI.Button(myRect_BackBtn, "", UIInterface.getInstance().fontTest))
			{
				backFunction();
				SoundManager.getInstance().playSound("UI_07");
				AdvertisementManager.getInstance().setShowHouseAds(true);
				AdvertisementManager.getInstance().setShowDialogAds(true);
				AdvertisementManager.getInstance().setShowIconAds(true);
				AdvertisementManager.getInstance().setShowBanner(false);
				AdvertisementManager.getInstance().setBannerDown();
			}
			
			// arrow button
			for (int i = 0;i < 2;i++){
				GUI.DrawTexture(myRect_ArrowBtn[i], myTex_ArrowBtn[i]);
				if (GUI.Button(myRect_ArrowBtn[i], "", UIInterface.getInstance().fontTest))
				{
					arrowFunction(i);
					SoundManager.getInstance().playSound("UI_07");
				}
			}
			
			// list
			drawMapList();
			
			// The enter button exists only for a selected stage that is unlocked.
			if (mySelectStageIndex != -1 && MainCharStat.getInstance().isUnlockStage[mySelectStageIndex]){
				GUI.DrawTexture(myRect_EnterArea, myTex_EnterArea);
				if (GUI.Button(myRect_EnterArea, "", GUIStyle.none))
				{
					
					// myIsEnableToClick is cleared on the first accepted tap, so the stage is
					// started once; closeFlag then makes Draw return early on later calls.
					if (myIsEnableToClick && !UIInterface.getInstance().isLoading()) {
						// Stage IDs are 1-based, so index 0 is stage 1; startGameByStageID applies
						// the same +1 to the scene number.
						MainCharStat.getInstance().myCurStageID = mySelectStageIndex+1;
						MainCharStat.getInstance().resetStage();
						SoundManager.getInstance().playSound("UI_07");
						myIsEnableToClick = false;
						closeFlag = true;
						
						
						Debug.Log ("Quinn Click");

						AdvertisementManager.getInstance().setShowHouseAds(false);
						AdvertisementManager.getInstance().setShowDialogAds(false);
						AdvertisementManager.getInstance().setShowIconAds(false);
						AdvertisementManager.getInstance().setShowBanner(false);
						Debug.Log ("Quinn disabled advertisment");
						startGameByStageID(mySelectStageIndex);
						
					}
				}
			}
			
		GUI.EndGroup();
		// Runs once per Draw after the group ends, so a slide advances each time Draw is called.
		processAnimation();
	}
	
	
	private void drawMapDesc(){
		GUI.BeginScrollView(myMapDescArea, autoScrollMapDesc, rectScrollMapDesc, GUIStyle.none, GUIStyle.none);
		
		float mySpeed = 0f;
		
		// Pauses, then scrolls at 40 units per second. At the end it holds for 3 seconds, jumps
		// back to the top, and holds another 3 seconds before scrolling again.
		if (myDescdelayTime > 0f) {
			myDescdelayTime -= Time.deltaTime*10;
		} else {
			if (IsDescMoveToTop){
				autoScrollMapDesc.y = 0f;
				myDescdelayTime = 30f;
				IsDescMoveToTop = false;
			} else {
				autoScrollMapDesc.y += Time.deltaTime*40;
			}
		}
		
		
		
		// The limit uses the character count. Example: a 500-character description may scroll to
		// 150, while one of 350 characters or fewer does not scroll at all.
		if (autoScrollMapDesc.y >  Mathf.Max(0f, info.desc.Length-350)) {
			autoScrollMapDesc.y = Mathf.Max(0f, info.desc.Length-350);
			myDescdelayTime = 30f;
			IsDescMoveToTop = true;
		}
		
		// The label's own y is moved up by the current scroll amount every frame.
		myRect_Desc = GlobalRes.scaleByPhone(new Rect(131f, -autoScrollMapDesc.y, 460, 415));
		
		GUI.Label(myRect_Desc, info.desc, UIInterface.getInstance().getFont(new Color(255,255,255), TextAnchor.UpperLeft, 28));
				
		GUI.EndScrollView();
	}
	private void drawMapList(){
		GUI.BeginScrollView(myMapListArea, scrollMapList, rectScrollMenuSize,GUIStyle.none, GUIStyle.none);
		
		for (int i = 0;i < GlobalRes.NUM_STAGE;i++){
			// Slot i sits at (frame width + 40) * i * myiPad2Scale; with width 260 and scale 1,
			// item 3 is at x 900.
			myRect_MapImg.x = (myTex_itemFrame[0].width+40)*i * GlobalRes.myiPad2Scale;
			drawMapItem(myRect_MapImg, i);
		}

		GUI.EndScrollView();
	}
	
	private void processTouchEvent(Vector2 touchPointLocation){
		if (isAnimate){
			return;
		}
		// Only the first touch is read.
		if (Input.touches.Length > 0){
			if (!isClickStageList){
				if (Input.touches[0].phase == TouchPhase.Began){
					if (myMapListArea.Contains(touchPointLocation)){
						touchPoint = touchPointLocation;
						isClickStageList = true;
					}
				}
			} else {
				if (Input.touches[0].phase == TouchPhase.Ended){
					if (isClickStageList){
						isClickStageList = false;
						touchPointPos = scrollMapList;
						checkIndex();
						autoMoveToPosition();
					}
				} else {
					if (isClickStageList){
						Vector2 deltaPos = touchPointLocation - touchPoint;
						// Any horizontal movement of one unit or more counts as a drag.
						if (Mathf.Abs(deltaPos.x) >= 1f){
							isSelectOk = false;
						}
						// Moving the finger right lowers the offset. The result is clamped to
						// between 0 and the content width minus the view width, or to 0 when the
						// content fits in the view.
						scrollMapList = new Vector2(touchPointPos.x - deltaPos.x, 0f);
					
						//fix screen
						if (scrollMapList.x < 0){
							scrollMapList.x = 0;
						}
						float tempWidth = (rectScrollMenuSize.width - myMapListArea.width);
						if (tempWidth < 0){
							tempWidth = 0;
						}
					
						if (scrollMapList.x > tempWidth){
							scrollMapList.x = tempWidth;
						}
					
					}
				}
			}
		}
		
	}
	private void autoMoveToPosition(){
		if (isClickStageList){
			return;
		}
		// The direction comes from the sign of the remaining distance. When the offset is already
		// at the target, moveIndex becomes -1 and processAnimation finishes on its first call,
		// because offset <= target already holds.
		targetPos = (myTex_itemFrame[0].width+40f)*myfirstStageIndex* GlobalRes.myiPad2Scale;
		
		float pos = scrollMapList.x - targetPos;
		if (pos < 0){
			moveIndex = 1;
		} else {
			moveIndex = -1;
		}
		
		isAnimate = true;
	}
	
	private void processAnimation(){
		if (!isAnimate || moveIndex == 0){
			return;
		}
		
		float mySpeed = 500f;
		if (moveIndex < 0 ){
			// Moves 500 units per second; any overshoot is removed by snapping both the offset and
			// the drag base to the target.
			scrollMapList.x -= Time.deltaTime * mySpeed;
			if (scrollMapList.x <= targetPos)
			{
				isAnimate = false;
				moveIndex = 0;
				scrollMapList = touchPointPos = new Vector2(targetPos,0f);
				isSelectOk = true;
			}
		} else {
			scrollMapList.x += Time.deltaTime * mySpeed;
			if (scrollMapList.x >= targetPos)
			{
				isAnimate = false;
				moveIndex = 0;
				scrollMapList = touchPointPos = new Vector2(targetPos,0f);
				isSelectOk = true;
			}
		}
		
		// check animation done,to update the arrow button
		if (myfirstStageIndex == 0) {
			myTex_ArrowBtn[0] = myTex_Arrow[0];
		} else {
			myTex_ArrowBtn[0] = myTex_Arrow[2];
		}
		
		
		if (myfirstStageIndex == 5) {
			myTex_ArrowBtn[1] = myTex_Arrow[1];
		} else {
			myTex_ArrowBtn[1] = myTex_Arrow[3];
		}
	}
	
	private void checkIndex(){
		if (isAnimate){
			return;
		}
		// The formula reduces to offset / myiPad2Scale / (frame width + 40), rounded. Example:
		// offset 400, scale 1 and slot 300 give 1.33, so the index is 1. Mathf.Round sends a value
		// of exactly .5 to the even neighbour.
		myfirstStageIndex = (int)Mathf.Round((scrollMapList.x/GlobalRes.myiPad2Scale) / ((myTex_itemFrame[0].width+40f)*GlobalRes.NUM_STAGE)*GlobalRes.NUM_STAGE);
	}
	
	private void drawMapItem(Rect rect, int index){
		int myIndex = index;
		// The selected item draws the background under its thumbnail and uses a second-half frame;
		// unselected items draw the background over the thumbnail.
		if (mySelectStageIndex == index){
			myIndex = index + GlobalRes.NUM_STAGE;
			GUI.DrawTexture(rect, myTex_itemBG);
			if (MainCharStat.getInstance().isUnlockStage[index]){
				// item icon
				GUI.DrawTexture(rect, myTex_MapImg[index]);
			} else {
				// item Mask
				GUI.DrawTexture(rect, myTex_MapNoData);
			}
		} else {
			if (MainCharStat.getInstance().isUnlockStage[index]){
				// item icon
				GUI.DrawTexture(rect, myTex_MapImg[index]);
			} else {
				// item Mask
				GUI.DrawTexture(rect, myTex_MapNoData);
			}
			GUI.DrawTexture(rect, myTex_itemBG);
		}
		// item frame
		GUI.DrawTexture(rect, myTex_itemFrame[myIndex]);
		
		
		// Taps are ignored while isSelectOk is false, that is, from a drag until the slide after
		// it finishes.
		if (GUI.Button(rect, "", UIInterface.getInstance().fontTest) && isSelectOk)
		{
			// Selecting resets the description to the top with a 3-second pause before scrolling,
			// and loads the info by the 1-based stage ID.
			autoScrollMapDesc.y = 0f;
			myDescdelayTime = 30f;
			IsDescMoveToTop = false;
			mySelectStageIndex = index;
			info = StageRes.getInstance().getStageInfo(index+1);
			SoundManager.getInstance().playSound("UI_07");
		}
	}
}
