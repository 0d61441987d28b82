/*
 * Draws a zoomable mini map, turned 45 degrees, with the player, the active quest pointer and up
 * to ten checkpoints on it. Start gathers the checkpoints, loads the stage's textures in initMap
 * and sets the frame size in initPos. Each Draw call rebuilds every rect from the current frame
 * size in updatePos. It turns world positions into texture coordinates with calPosOnMiniMap and
 * into offsets from the player with getMiniMapPoint, then draws the map window, markers, arrow and
 * frame. onZoomMApEvent starts a zoom that FixedUpdate animates between the default and maximum
 * frame size, which also widens the visible texture window.
 */
using System.Collections;
using System.Linq;
using UnityEngine;

/*
 *  For Mini map
 */
public class UIMiniMap : UIMenu
{
	/// <summary>
	/// Scaled into TestRect by updatePos on each Draw call.
	/// </summary>
	public float _x;
    public float _y;
    public float _w;
    public float _h;

    /// <summary>
    /// Filled by getActiveQuestInfo with world positions; entries are appended and not cleared in
    /// this class.
    /// </summary>
    ArrayList myQuestPoint;

    /// <summary>
    /// Base offsets of the map background, passed to scaleByPhone with an UpperRight anchor.
    /// </summary>
    float paddingX = 60.0f;
    float paddingY = 50.0f;
    
    //For game map
    float mapSize;
    Rect myRect_MapFrame_R;
    public Texture2D myTex_MapFrame_R;
    public float mapFrame_L_X;
    public float mapFrame_L_Y;
    Rect myRect_MapFrame_L;
    public Texture2D myTex_MapFrame_L;
    /// <summary>
    /// Current frame size in unscaled units; starts at 500 and is grown or shrunk by
    /// processMapAnimation.
    /// </summary>
    float map_W;
    float map_H;

    Rect myRect_MapBG;
    public Texture2D myTex_MapBG_S;

    public Texture2D myTex_MapGrid;
    Rect myRect_MapGrid;

    Rect myRect_Map;
    public Texture2D myTex_MapContent;
    /// <summary>
    /// Nine reveal layers per stage, hidden1 to hidden9; isHiddenMapShown decides which of them
    /// Draw paints before the base map texture.
    /// </summary>
    public Texture2D[] myTex_hiddenArea = new Texture2D[9];
    bool[] isHiddenMapShown = new bool[9];

    public Texture2D myTex_QuestSign;

    public Texture2D myTex_Fr_Close;
    Rect myRect_Fr_Close;


    float MapZoom_Y;
    Rect myRect_MapZoom;
	public Texture2D myTex_MapZoomBtn;
	public Texture2D myTex_MapZoomInBtn;
	public Texture2D myTex_MapZoomOutBtn;

    public Texture2D myTex_characterPoint;
    Rect myRect_characterPoint;
	
	public Rect TestRect;

    /// <summary>
    /// Size limits for the zoom animation, both set in initPos: 500 by 500 at rest and 700 by 700
    /// fully zoomed.
    /// </summary>
    public float myDefault_W;
    public float myDefault_H;

    public float myMax_W;
    public float myMax_H;

	public Vector2 charPos;

    //offset space from close pt
	private float offset = 200.0f;
    /// <summary>
    /// sideOffset pulls the right frame texture outward from the background; zoomValue is the
    /// fraction of the map texture shown at rest; zoomSpeed is frame units changed per second.
    /// </summary>
    float sideOffset = 7.0f;
    float zoomValue = 0.2f;
    float zoomSpeed = 1000.0f;

    /// <summary>
    /// Diagonal of the square stage map, which is the width of the map once it is turned 45
    /// degrees.
    /// </summary>
    float rotatedMapSize;

    public float angle;

	public Vector2 testMap;
	public Vector2 test3;
	
	public GUIStyle btn_button;
	
	bool isZoom;
	bool isAnimated;

    /// <summary>
    /// Holds at most ten checkpoints; unfilled slots stay null and Draw stops at the first null.
    /// </summary>
    private GameObject[] myCheckPointList = new GameObject[10];
    
    public Texture2D myTex_ChekcPoint;
    public Texture2D myTex_QuestArrow;

    /// <summary>
    /// rate is the current frame width over the default width, so 1 at rest and 1.4 at full zoom;
    /// marker sizes are scaled by it.
    /// </summary>
    float mapScale;
	float rate;
	
	/// <summary>
	/// Toggled by the close button; when set, Draw shows only the close button texture.
	/// </summary>
	bool myIsClosed;
	
	bool myIsTouchEnable;

	// Use this for initialization
	void Start ()
	{
        // Copies the first ten tagged objects in the order FindGameObjectsWithTag returns them;
        // any beyond ten are not shown on the map.
        GameObject[] objs = GameObject.FindGameObjectsWithTag("CheckPoint");
        for (int i = 0; i < myCheckPointList.Length; i++ )
        {
            if (i < objs.Length)
            {
                myCheckPointList[i] = objs[i];
            }
            else 
            {
                myCheckPointList[i] = null;
            }
        }
		// init disables the component and show enables it again below; initMap needs the stage
		// already set on Game, and initPos must run before the first Draw because it sets the
		// frame size and the close button rect.
		init ();
		initMap ();
		
		setTouchEnable (true);
		
		myQuestPoint = new ArrayList ();

		myTex_MapZoomBtn = myTex_MapZoomInBtn; 
		charPos = new Vector2 (0.0f, 0.0f);
		
		show ();
		initPos ();
	}
  
    void initMap() 
    {

        int stage = Game.getInstance().myGameStage;

        StageRes.Stage_INFO info = StageRes.getInstance().getStageInfo(stage);

		// The folder is built from the stage info's stage and level, so each level needs a basic
		// texture and hidden1 to hidden9 under it.
		myTex_MapContent = (Texture2D)Resources.Load("Texture/map/map" + info.myStage + "-" + info.myLevel + "/basic");

		mapSize = info.myMapSize;

        // sqrt(2·s²) = s·√2, the map's diagonal; a 100-unit map gives about 141.42.
        rotatedMapSize = Mathf.Sqrt(Mathf.Pow(mapSize, 2) * 2);

		mapScale = myTex_MapContent.width/rotatedMapSize;
		
        //hiddenmap
        for (int i = 0; i < 9; i++) 
		{
			myTex_hiddenArea[i] = (Texture2D)Resources.Load("Texture/map/map" + info.myStage + "-" + info.myLevel + "/hidden"+(i+1));
            // Stage numbers are 1-based, so stage 1 reads row 0 of the saved flags.
            isHiddenMapShown[i] = MainCharStat.getInstance().isHiddenMapShown[stage - 1,i];
		}
    }

	/// <summary>
	/// Re-reads the nine shown flags from MainCharStat for the current stage.
	/// </summary>
	void updateInfo()
	{
		for(int i=0;i<9;i++)
		{
			int stage = Game.getInstance().myGameStage;
			isHiddenMapShown[i] = MainCharStat.getInstance().isHiddenMapShown[stage - 1,i];
		}
	}

    /// <summary>
    /// Index runs 0 to 8, matching hiddenN minus one; the local flag makes the layer appear on the
    /// next Draw and MainCharStat keeps the unlock.
    /// </summary>
    public void unLockHiddenMap(int hiddenMapIndex) 
    {
		isHiddenMapShown[hiddenMapIndex] = true;
        MainCharStat.getInstance().unLockHiddenArea(hiddenMapIndex);
    }

    /// <summary>
    /// Moves the position so the map centre is the origin, rotates it by -π/4 radians, mirrors x
    /// and shifts both axes by half the diagonal, then divides by the diagonal to get texture
    /// coordinates from 0 to 1. With a 100-unit map, (50,50) becomes (0.5,0.5) and (100,100)
    /// becomes (0,0.5).
    /// </summary>
    Vector2 calPosOnMiniMap(Vector2 characterPos) 
    {
        Vector2 originPos = (characterPos - new Vector2(mapSize / 2, mapSize / 2));

        float angle = -0.78539816f;
        float x =  (originPos.x * Mathf.Cos(angle)) - (originPos.y * Mathf.Sin(angle));
        float y =  (originPos.x * Mathf.Sin(angle)) + (originPos.y * Mathf.Cos(angle));
        x = (x - rotatedMapSize / 2) * -1;
        y = y + rotatedMapSize / 2;
        x = x / rotatedMapSize;
        y = y / rotatedMapSize;
        return new Vector2(x, y);
    }

	/// <summary>
	/// Same turn and shift as calPosOnMiniMap but left in world units, so the difference of two
	/// results is a distance along the rotated map.
	/// </summary>
	Vector2 calPosOnMM(Vector2 characterPos) 
	{
		Vector2 originPos = (characterPos - new Vector2(mapSize / 2, mapSize / 2));
		
		float angle = -0.78539816f;
		float x =  (originPos.x * Mathf.Cos(angle)) - (originPos.y * Mathf.Sin(angle));
		float y =  (originPos.x * Mathf.Sin(angle)) + (originPos.y * Mathf.Cos(angle));
		x = (x - rotatedMapSize / 2) * -1;
		y = y + rotatedMapSize / 2;
		
		return new Vector2(x, y);
	}

    // 지도상의 케릭터 위치 갱신하기 
    void updatePos()
    {
		// Rebuilt on each Draw call because map_W and map_H change during the zoom animation.
		TestRect = GlobalRes.scaleByPhone(new Rect(_x,_y, _w, _h), TextAnchor.UpperRight);
		
        myRect_MapBG = GlobalRes.scaleByPhone(new Rect(paddingX, paddingY, map_W, map_H), TextAnchor.UpperRight);
        // 1 at the default width, 1.4 at the 700 maximum.
        rate = map_W / myDefault_W;

        // for map texture
        float tmpOffset = 20.0f*rate;

        // The map picture is inset from the background by 20 units times rate on every side, so
        // the inset grows with the zoom.
        myRect_Map = GlobalRes.scaleByPhone(new Rect(paddingX + tmpOffset, paddingY + tmpOffset, map_W - tmpOffset * 2, map_H - tmpOffset * 2), TextAnchor.UpperRight);
    
		//맵 줌 인/아웃 버튼
        myRect_MapZoom = GlobalRes.scaleByPhone(new Rect(paddingX-20, paddingY + map_H - myTex_MapZoomOutBtn.height+30, myTex_MapZoomOutBtn.width, myTex_MapZoomOutBtn.height), TextAnchor.UpperRight);

        // Shifted by sideOffset so the frame overlaps the background edge.
        myRect_MapFrame_R = GlobalRes.scaleByPhone(new Rect(paddingX - sideOffset, paddingY - sideOffset, myTex_MapFrame_R.width, myTex_MapFrame_R.height), TextAnchor.UpperRight);

        // Places the second frame texture so its far corner meets the background's far corner,
        // then shifts it 14 units past that.
        mapFrame_L_X = paddingX + map_W - myTex_MapFrame_L.width;
        mapFrame_L_Y = paddingY + map_H - myTex_MapFrame_L.height;
        myRect_MapFrame_L = GlobalRes.scaleByPhone(new Rect(mapFrame_L_X + 14, mapFrame_L_Y + 14, myTex_MapFrame_L.width, myTex_MapFrame_L.height), TextAnchor.UpperRight);

		//케릭터위치
        float tmpLUCornerX = paddingX + tmpOffset + (map_W - tmpOffset * 2) / 2 - myTex_characterPoint.width / 2;
        // Centres the player marker in the inset map rect; Draw uses that centre as the pivot and
        // as the origin for all other markers.
        float tmpLUCornerY = paddingY + tmpOffset + (map_H - tmpOffset * 2) / 2 - myTex_characterPoint.height / 2;

		//미니지도의 분할선.
        tmpOffset = 20;
        // The grid keeps a fixed 20-unit inset, unlike the map picture, so the two differ once
        // zoomed.
        myRect_MapGrid = GlobalRes.scaleByPhone(new Rect(paddingX + tmpOffset, paddingY + tmpOffset, (map_W - (tmpOffset * 2)), (map_H - (tmpOffset * 2))), TextAnchor.UpperRight);
        
        myRect_characterPoint = GlobalRes.scaleByPhone(new Rect(tmpLUCornerX, tmpLUCornerY, myTex_characterPoint.width, myTex_characterPoint.height), TextAnchor.UpperRight);

    }

    // calculate bg size
    void initPos() 
    {
        // Start size of the frame; offset adds 200, giving a 700 maximum, and rate is 1 here.
        myDefault_W = map_W = 500;
        myDefault_H = map_H = 500;

        myMax_W = myMax_H = 500+ offset;

        rate = myDefault_W / map_W;

        // Close button rect is set once here, unlike the rects rebuilt in updatePos.
        myRect_Fr_Close = GlobalRes.scaleByPhone(new Rect(60, 45, myTex_Fr_Close.width, myTex_Fr_Close.height), TextAnchor.UpperRight);
    }
    
    /// <summary>
    /// A request while a zoom is still running is dropped, so the direction can change only after
    /// processMapAnimation stops.
    /// </summary>
    void runZoomAnimation(bool isZoomIn) 
    {
		if(isAnimated==true)
			return;

        isZoom = isZoomIn;
        // The button shows the opposite action once the zoom starts.
        if (isZoomIn)
		{
			//toggle 버튼 샤인.
            myTex_MapZoomBtn = myTex_MapZoomOutBtn;
		}
		else
		{
			myTex_MapZoomBtn = myTex_MapZoomInBtn;
		}
	
		isAnimated = true;
    }

    /// <summary>
    /// Inside FixedUpdate Time.deltaTime gives the fixed step, so the change per step is constant.
    /// </summary>
    void FixedUpdate() 
    {
        processMapAnimation();
    }

    void processMapAnimation() 
    {
        if (isAnimated) 
        {
            // At a 0.02 s fixed step the frame changes by 20 units per step, so 500 to 700 takes
            // ten steps.
            float value = Time.deltaTime * zoomSpeed;
            if (isZoom)
            {
                // The size is checked before the step is added, so it stops at the first value at
                // or past the limit rather than exactly on it.
                if (map_H < myMax_H)
                {
                    map_H += value;
                    map_W += value;
                }
                else
                {
                    isAnimated = false;
                }
            }
            else if (!isZoom)
            {
                if (map_H > myDefault_H)
                {
                    map_H -= value;
                    map_W -= value;
                }
                else 
                {
                    isAnimated = false;
                }
            }
        }
    }

    /// <summary>
    /// Appends the world position of each active quest event's pointer object to myQuestPoint.
    /// </summary>
    private void getActiveQuestInfo()
    {
        ArrayList activeQuest = QuestManager.getInstance().myCurrentQuest.getActiveEvents();

        foreach (QuestEvent quest in activeQuest)
        {
            myQuestPoint.Add(quest.getActiveCondition().obj_Pointer.transform.position);
        }

    }

	/// <summary>
	/// Returns the target's offset from the player in rotated world units, with world z as the
	/// first map axis and world x as the second, the same way Draw reads the player.
	/// </summary>
	Vector2 getMiniMapPoint(GameObject targetObj, float zoomValueAdjust)
	{
        Vector3 targetPos = targetObj.transform.position;
		
		//남북은 xy반대
		Vector2 targetCharPos =  new Vector2(targetPos.z, targetPos.x);
		Vector2 myCharPos = new Vector2(MainChar.getInstance().transform.position.z, MainChar.getInstance().transform.position.x);
		
		Vector2 calTargetPos = calPosOnMM(targetCharPos);
		Vector2 calMyPos = calPosOnMM(myCharPos);
		
		// 지도 끝점 기준으로 길이 계산. (ctr point - char point )
		Vector2 pointLengthVec = (calTargetPos - calMyPos);
		
		return pointLengthVec;
	}

    public void Draw()
	{
        // Nothing is drawn, and the close button does not respond, until the player exists and the
        // quest manager is initialised, or at any time on stage 9.
        if (!MainChar.getInstance())
        {
            return;
        }

		if(!QuestManager.getInstance().isInited)
		{
			return;
		}

        if (Game.getInstance().myGameStage == 9)
        {
            return;
        }

        // The close button is handled before the closed check so the same button also reopens the
        // map; clicks are ignored while a tutorial or the checkpoint UI is showing, or after
        // setTouchEnable(false).
        if (GUI.Button(myRect_Fr_Close, string.Empty, GUIStyle.none))
        {
            if (Game.getInstance().myIsShowingTutotrial == false
                && Game.getInstance().UICPoint.isShowing() == false
				&& myIsTouchEnable == true)
            {
				MainChar.getInstance().PlaySoundEffect("UI_15");
                myIsClosed = !myIsClosed;
            }
        }
        
        if(myIsClosed==true)
        {
            GUI.DrawTexture(myRect_Fr_Close, myTex_Fr_Close);
            return;
        }
        Vector2 currentPos = new Vector2(MainChar.getInstance().gameObject.transform.position.z, MainChar.getInstance().gameObject.transform.position.x);

        // Saved so the rotations made for the arrow and the player marker can be undone.
        Matrix4x4 backup = GUI.matrix;
		// Player position as 0 to 1 texture coordinates, the centre of the visible window.
		testMap = calPosOnMiniMap(currentPos);

        updatePos();
        GUI.DrawTexture(myRect_MapBG, myTex_MapBG_S);

        GUI.DrawTexture(myRect_MapGrid, myTex_MapGrid);
		
		
		// Width of the visible window in texture coordinates, growing with the cube of the zoom:
		// 0.2 at 500 and 0.2 × 1.4³ ≈ 0.549 at 700.
		float scaledMapSize = zoomValue * Mathf.Pow(map_H / myDefault_H, 3f);
		// Lower corner of the window, centred on the player; at (0.5,0.5) with width 0.2 it is
		// (0.4,0.4).
		test3 = new Vector2(testMap.x - scaledMapSize/2, testMap.y - scaledMapSize/2);
		
		// Revealed hidden layers are drawn first and the base map texture over them, each through
		// the same texture window.
		for(int i=0;i<9;i++)
   		{
            if (isHiddenMapShown[i])
            {
				GUI.DrawTextureWithTexCoords(myRect_Map,myTex_hiddenArea[i],new Rect(test3.x, test3.y, scaledMapSize, scaledMapSize));
            }
        }
		
		GUI.DrawTextureWithTexCoords(myRect_Map, myTex_MapContent, new Rect(test3.x, test3.y, scaledMapSize, scaledMapSize));

        // Stays zero when the pointer is inactive.
        Vector2 pointPos = Vector2.zero;

		if(QuestManager.getInstance().myPointer.isActive)
		{
			pointPos = getMiniMapPoint(QuestManager.getInstance().myPointer.gameObject, scaledMapSize);
		}
 
        Rect signRect = GlobalRes.scaleByPhone(new Rect(0, 0, myTex_QuestSign.width*rate, myTex_QuestSign.height*rate));

		//화살표 set
		float rotatedMapRatio = myRect_Map.width / rotatedMapSize;
		// Half the size change caused by rate, so a marker scaled by rate stays centred; 40 wide
		// at rate 1.4 gives (40 − 56) / 2 = −8 before uiScale.
		float standardOffsetX = (myTex_QuestSign.width - (myTex_QuestSign.width*rate))/2*GlobalRes.uiScale;
		float standardOffsetY = (myTex_QuestSign.height - (myTex_QuestSign.height*rate))/2*GlobalRes.uiScale;

        // World offset divided by the diagonal gives a fraction of the texture, divided by
        // scaledMapSize a fraction of the window, and times the map rect width a pixel offset; y
        // is subtracted because GUI y grows downward.
        signRect.x = myRect_characterPoint.x + pointPos.x * rotatedMapRatio / scaledMapSize + standardOffsetX;
        signRect.y = myRect_characterPoint.y - pointPos.y * rotatedMapRatio / scaledMapSize + standardOffsetY;

        // Centre of the player marker: the pivot for rotations and the origin for markers.
        Vector2 myPivotPoint = new Vector2(myRect_characterPoint.x + (myRect_characterPoint.width/2), myRect_characterPoint.y + (myRect_characterPoint.height / 2));

		Color backupColor = GUI.color;
		Color questPointerColor = QuestManager.getInstance().myPointer.getColor();
		// Tints the sign and arrow with the pointer's colour at full opacity; restored after the
		// arrow.
		GUI.color = new Color(questPointerColor.r, questPointerColor.g, questPointerColor.b, 1.0f);
		
		Vector2 ptPoint;
		if(QuestManager.getInstance().myPointer.isActive)
		{		
			float posX = signRect.x;
			float posY = signRect.y;
			
			ptPoint = new Vector2(posX,posY);
	        ptPoint = ptPoint - myPivotPoint;

			// Inside the group, rects are relative to the map rect and anything outside it is
			// clipped, so the offset from the pivot is added to the group's centre.
			GUI.BeginGroup(myRect_Map);			
			Rect questRC = signRect;
			questRC.x = ptPoint.x + (myRect_Map.width / 2);
	        questRC.y = ptPoint.y + (myRect_Map.height / 2);
	        
			GUI.DrawTexture(questRC, myTex_QuestSign);
	        GUI.EndGroup();

		}



		// Pixel distance from the player to the quest target; past half the background width the
		// target lies off the map, so a rotated arrow is drawn as well.
		Vector2 relDistance = (pointPos * rotatedMapRatio) / scaledMapSize;
		
		float mag = Vector2.Distance(new Vector2(0,0), relDistance);
		if(QuestManager.getInstance().myPointer.isActive && Mathf.Abs(mag) > myRect_MapBG.width/2)
        {
			Vector3 relVecter = QuestManager.getInstance().myPointer.gameObject.transform.position - MainChar.getInstance().gameObject.transform.position;
			
			// Angle from the world x and z differences, turned to degrees and shifted by 45 to
			// match the map's turn; the arrow texture covers the whole map rect and turns about
			// the player.
			float rot = Mathf.Atan2(-relVecter.z, + relVecter.x);

			GUIUtility.RotateAroundPivot(rot * Mathf.Rad2Deg - 45, myPivotPoint);
			
			GUI.DrawTexture(myRect_Map, myTex_QuestArrow);			
			// Reset at once so the checkpoints are not rotated.
			GUI.matrix = backup;
		}

		GUI.color = backupColor;

        //find checkpoints
        for (int i = 0; i < myCheckPointList.Length; i++)
        {
            // Start fills the list in order, so the first null marks the end.
            if (myCheckPointList[i] == null)
            {
                break;
            }
			
			Vector2 ctrPoint = getMiniMapPoint(myCheckPointList[i], scaledMapSize);
			drawPoint(myTex_ChekcPoint, ctrPoint, myPivotPoint, scaledMapSize);
		}


		//캐릭터 point
		GUIUtility.RotateAroundPivot(MainChar.getInstance().gameObject.transform.eulerAngles.y + 45, myPivotPoint);
        // The player marker is turned by the character's yaw plus 45 degrees about its own centre.
        GUI.DrawTexture(myRect_characterPoint, myTex_characterPoint);

		// Restored so the zoom button and frames are drawn upright and on top of the map.
		GUI.matrix = backup;

		//이미지 부분 최종 Focus
		GUI.DrawTexture (myRect_MapZoom, myTex_MapZoomBtn);
	
		GUI.DrawTexture(myRect_MapFrame_R, myTex_MapFrame_R);
		GUI.DrawTexture(myRect_MapFrame_L, myTex_MapFrame_L);
	}
	
	/*
	 * 지도위에 찍는 하나의 포인트 그리는 부분.
	 */
	protected void drawPoint(Texture2D tex, Vector2 tPos, Vector2 pivot, float zoomValueAdjust)
	{
        // Same placement as the quest sign in Draw: scaled by rate, centred by the standard
        // offset, positioned from the world offset and clipped to the map rect group.
        Rect signRect = GlobalRes.scaleByPhone(new Rect(0, 0, tex.width * rate, tex.height * rate));

		//화살표 set
		
		float ratio = myRect_Map.width / rotatedMapSize;
		float standardOffsetX = (tex.width - (tex.width*rate))/2*GlobalRes.uiScale;
		float standardOffsetY = (tex.height - (tex.height*rate))/2*GlobalRes.uiScale;

        signRect.x = myRect_characterPoint.x + tPos.x * ratio / zoomValueAdjust + standardOffsetX ;
        signRect.y = myRect_characterPoint.y - tPos.y * ratio / zoomValueAdjust + standardOffsetY ;

		Vector2 ptPoint;

		float posX = signRect.x;
		float posY = signRect.y;
		
		ptPoint = new Vector2(posX,posY);
        ptPoint = ptPoint - pivot;

		GUI.BeginGroup(myRect_Map);			
		Rect questRC = signRect;
        questRC.x = ptPoint.x + (myRect_Map.width / 2);
        questRC.y = ptPoint.y + (myRect_Map.height / 2);

		GUI.DrawTexture(questRC, tex);
        GUI.EndGroup();
	}
	
	public bool isClickZoomButton(Vector2 pos)
	{
		// Uses the rect from the last Draw call, so the hit area follows the drawn button.
		return UIInterface.getInstance().isWithinRect(myRect_MapZoom, pos);
	}
	
	public void onZoomMApEvent()
	{

        // Only runs when the game status is normal; each accepted call flips the zoom direction.
        if (Game.getInstance().myGameStatus == Game.STATUS_NORMAL &&
            Game.getInstance().myGameStatus != Game.STATUS_GAMECLEAR)
        {
			runZoomAnimation (!isZoom);
        }
    }

    public void setTouchEnable(bool flag)
    {
        // Gates only the close button in Draw.
        myIsTouchEnable = flag;
    }
}
