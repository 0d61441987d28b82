/*
 * Shows quest notices in a banner that slides up, holds each queued message for its timer, and
 * slides back down once the queue is empty. setNewMessage only appends to myNoticeList.
 * FixedUpdate drives myStatus through 0 (down), 1 (rising), 2 (up) and 3 (lowering or finished)
 * and moves bgY. OnGUI redraws the banner at bgY with one or two lines of text. After the queue
 * empties, some quest condition IDs leave the banner up with status reset to 0, and OnGUI uses the
 * finished background when a recorded condition reaches status 3 or while QuestManager's
 * checkKillAll is set.
 */
using System.Collections;
using UnityEngine;

/*
 * Display Quest info
 */
public class UIQuestInfo : UIMenu {

    /// <summary>
    /// Names for the myStatus values 0 to 3, which the code below compares as plain numbers.
    /// </summary>
    private const int DOWN = 0;
    private const int MOVE_UP = 1;
    private const int UP = 2;
    private const int MOVE_DOWN = 3;

    // texture
    public Texture2D myTex_QuestBG;

    // texture
    public Texture2D myTex_QuestFinishBG;

    // rect of background
    private Rect myRect_QuestBG;

    // rect of label
    private Rect myRect_Label;

    //1st message
    private Rect myRect1_Label;
	
	//2nd message
	private Rect myRect2_Label;

    //detection label
    private Rect myDetect_label;

    // rect of bg
    private Rect myRect_BG;

    /// <summary>
    /// _x sets the banner's horizontal position; _y only moves the second text line.
    /// </summary>
    public float _x;
    public float _y;
    public float _w;
    public float _h;

    private Rect myRect_Test;

    //boolean if need bg move and have two message
    private bool HaveTwoMessage;

    //bg y pos
    private float bgY;

    public GUIStyle btn;

    // activated quest condition id
    private int activeCondition = -1;

    //id which condition is finished
    private int myQuestFinishCondition = -1;

    // size of quest info
    private float myMaxY = 80;

    /// <summary>
    /// 0 down, 1 rising, 2 up, 3 lowering; both FixedUpdate and OnGUI write it.
    /// </summary>
    private int myStatus;

    // speed
    private float animateSpeed = 500.0f;

    /// <summary>
    /// Text currently shown, copied from the head notice so OnGUI never reads the list.
    /// </summary>
    string myMessage = string.Empty;
	
	string myNextMessage = string.Empty;


    /// <summary>
    /// Queue of NoticInfo; the head is the notice on screen and is removed when its timer runs out.
    /// </summary>
    ArrayList myNoticeList = new ArrayList();
    
    private static int UI_QUEST = 2;
    // Use this for initialization
	void Start () {
		// init disables the component and show re-enables it; initPos must run before OnGUI reads
		// the label rects.
		init ();
        show();
        initPos();
	}

    // calculate bg size
    void initPos() 
    {
        // set position
        myRect_QuestBG = GlobalRes.scaleByPhoneiPad2(new Rect(_x, -myTex_QuestBG.height*5, myTex_QuestBG.width, myTex_QuestBG.height), TextAnchor.LowerCenter);

        // Starts the banner five heights below zero, the lowered position.
        bgY = -myTex_QuestBG.height * 5;

        //detect area of label
        myDetect_label = GlobalRes.scaleByPhoneiPad2(new Rect(80, 19.35f, myTex_QuestBG.width * 0.6f, myTex_QuestBG.height));

        // set label area
        myRect_Label = GlobalRes.scaleByPhoneiPad2(new Rect(24.5f, 19.35f, myTex_QuestBG.width * 0.9f, myTex_QuestBG.height));
				
		myRect1_Label = GlobalRes.scaleByPhoneiPad2(new Rect(24.5f, 0, myTex_QuestBG.width * 0.9f, myTex_QuestBG.height));
		myRect2_Label = GlobalRes.scaleByPhoneiPad2(new Rect(24.5f, 21, myTex_QuestBG.width * 0.9f, myTex_QuestBG.height));
	

	}


	void OnGUI () {

        // Skips drawing until Game and GameTest exist and are initialised, and while paused;
        // FixedUpdate also stops on pause, so the banner freezes in place.
        if (Game.getInstance() == null)
        {
            return;
        }

        if (!Game.getInstance().isGameTestHere())
        {
	        return;
	    }
    	
	    if (!GameTest.getInstance().myInitFlag)
	    {
	        return;
	    }


        if (Game.getInstance().myGameStatus == Game.STATUS_PAUSE)
        {
            return;
        }

		// Rebuilt each frame from bgY, which FixedUpdate animates.
		myRect_QuestBG = GlobalRes.scaleByPhoneiPad2(new Rect(_x, bgY, myTex_QuestBG.width, myTex_QuestBG.height), TextAnchor.LowerCenter);

		// Shifted 31 units left of the scaled rect; labels and the touch area are placed relative
		// to this rect.
		myRect_BG = new Rect(myRect_QuestBG.x-31, myRect_QuestBG.y , myRect_QuestBG.width, myRect_QuestBG.height);
    
    	// && binds tighter than ||, so the finished background shows either when a recorded
    	// condition has reached status 3 or whenever checkKillAll is set; the recorded condition
    	// is cleared here and status is forced to 3, so without checkKillAll this lasts one frame.
    	if(myQuestFinishCondition != -1 && myStatus == 3 || QuestManager.getInstance().checkKillAll == true)
		{
			myQuestFinishCondition = -1;
			myStatus = 3;
			GUI.DrawTexture(myRect_BG, myTex_QuestFinishBG);
		}
		else
		{
			GUI.DrawTexture(myRect_BG, myTex_QuestBG);
		}
		
		// Label rects are positions inside the banner from here to EndGroup.
		GUI.BeginGroup(myRect_BG);

		// Second line sits at (45 + _y) / 2 before scaling, 22.5 when _y is 0, replacing the 21
		// set in initPos.
		myRect2_Label = GlobalRes.scaleByPhoneiPad2(new Rect(24.5f, (45+_y)/2, myTex_QuestBG.width * 0.9f, myTex_QuestBG.height));
	
								
        //text setting
        if (!HaveTwoMessage)
        {
            //normal case
            GUI.Label(myRect_Label, myMessage, UIInterface.getInstance().getFont(new Color(1.0f, 1.0f, 1.0f, 1.0f), TextAnchor.MiddleCenter, 40));
        }
        else
        {
            //2 message case
            GUI.Label(myRect1_Label, myMessage, UIInterface.getInstance().getFont(new Color(1.0f, 1.0f, 1.0f, 1.0f), TextAnchor.MiddleCenter, 40));

            GUI.Label(myRect2_Label, myNextMessage, UIInterface.getInstance().getFont(new Color(1.0f, 1.0f, 1.0f, 1.0f), TextAnchor.MiddleCenter, 40));
        }
		GUI.EndGroup();
	}

    /*
     * Touch event of the quest info
     */
    public bool isQuestClicked(Vector2 touchPoint)
    {
        // The touch area is myDetect_label placed within the banner rect by getGroupRect, so it
        // moves with the banner.
        return UIInterface.getInstance().isWithinRect(UIInterface.getInstance().getGroupRect(myRect_BG, myDetect_label), touchPoint);
    }


    /// <summary>
    /// One queued notice; timer is the seconds it stays up once the banner has risen.
    /// </summary>
    public class NoticInfo
    {
        public string myContent = string.Empty;
		
		public string myNextContent = string.Empty;
		
		public float timer = 1.5f;
		
		//need 2 message
		public bool IsNeedToAddTwoMessage;
		
		public NoticInfo(string g, string ng, bool nextm)
		{
			myContent = g;
			myNextContent = ng;
			IsNeedToAddTwoMessage = nextm;
			// Overrides the 1.5 initialiser, so every notice made here shows for 0.7 s.
			timer = 0.7f;
		}
    }

    public void setNewMessage(string content, string nextContent, bool haveTwoContent)
    {
        // Only queues; nextContent is shown only when haveTwoContent is true, and FixedUpdate
        // picks the notice up.
        NoticInfo Ninfo = new NoticInfo(content, nextContent, haveTwoContent);
        myNoticeList.Add(Ninfo);
    }

    void FixedUpdate()
    {
        // Pausing stops the timers and the slide.
        if (Game.getInstance().myGameStatus == Game.STATUS_PAUSE)
		{
			return ;
        }

        if (myNoticeList.Count > 0)
        {
            NoticInfo Ninfo = myNoticeList[0] as NoticInfo;
            // At status 0 the head's text is copied and the sound plays once; status 1 then keeps
            // raising bgY until it passes 80 × uiScale, where it is clamped and status becomes 2.
            // At 500 units per second and a 0.02 s fixed step the banner moves 10 units a step.
            if (myStatus == 0 || myStatus == 1)
            {
                // first get, animation up.    
                if (myStatus == 0)
                {
                    HaveTwoMessage = Ninfo.IsNeedToAddTwoMessage;
                    if (HaveTwoMessage)
                    {
						myMessage=Ninfo.myContent;
						myNextMessage=Ninfo.myNextContent;
                    }
                    else
                    {
						myMessage=Ninfo.myContent;
                    }
					SoundManager.getInstance().playSound("UI_10b");
                }

                myStatus = 1;
                // animationg up
                bgY += Time.deltaTime * animateSpeed;

                if (bgY > myMaxY * GlobalRes.uiScale)
                {
                    bgY = myMaxY * GlobalRes.uiScale;
                    myStatus = 2;
                }
            }
            else if (myStatus == 2 || myStatus == 3)
            {
                // show message
                Ninfo.timer -= Time.deltaTime;
                // Timers only run at status 2 or 3; when one runs out the head is removed and the
                // next notice's text replaces it at once, with no new slide or sound. A notice
                // queued while lowering at status 3 is shown without raising the banner again.
                if (Ninfo.timer < 0)
                {
                    //done! next message
                    Ninfo.timer = 0;
                    myNoticeList.RemoveAt(0);
                }

                if (myNoticeList.Count > 0)
                {
                    Ninfo = myNoticeList[0] as NoticInfo;
                    HaveTwoMessage = Ninfo.IsNeedToAddTwoMessage;
                    if (HaveTwoMessage)
                    {
						myMessage=Ninfo.myContent;
						myNextMessage=Ninfo.myNextContent;
                    }
                    else
                    {
						myMessage=Ninfo.myContent;
                    }
                }
            }
        }
        else
        {
            // Empty queue with the banner up or lowering: either hold it or keep lowering it.
            if (myStatus == 2 || myStatus == 3)
            {
              	int myQuestID = QuestManager.getInstance().myCurrentQuest.myConditionID;
				
				//skip special case.
				if(myQuestID==1 && myStatus != 3)
				{
					myStatus = 0;
					myQuestFinishCondition = myQuestID;
					return;
				}
				else if(myQuestID==2 && myStatus != 3)
				{
					myStatus = 0;
					myQuestFinishCondition = myQuestID;
					return;			
				}
				else if(myQuestID==6 && myStatus != 3)
				{
					myStatus = 0;
					myQuestFinishCondition = myQuestID;
					return;			
				}
				else if(myQuestID==7 && myStatus != 3)
				{
					myStatus = 0;
					myQuestFinishCondition = myQuestID;
					return;			
				}
				else if(myQuestID==10 && myStatus != 3)
				{
					myStatus = 0;
					myQuestFinishCondition = myQuestID;
					return;			
				}
                //처음 스테이지 8번 미션에서는 현재 MiniMap에 의해서 받아질 수 없으므로 여기에서 한번 더 해줌.
                if (Game.getInstance().myGameStage == 1 && myQuestID == 8 && myStatus != 3)
                {
                    myStatus = 0;
					myQuestFinishCondition = myQuestID;
                    return;			
                }

                // Otherwise lower it; past five banner heights below zero it is clamped, the
                // recorded condition and checkKillAll are cleared, and status returns to 0.
                myStatus = 3;
                // animationg down
                bgY -= Time.deltaTime * animateSpeed;
                if (bgY < -myTex_QuestBG.height * 5 * GlobalRes.uiScale)
                {
                    bgY = -myTex_QuestBG.height * 5 * GlobalRes.uiScale;
					myQuestFinishCondition=-1;
					QuestManager.getInstance().checkKillAll=false;
                    myStatus = 0;
                }
            }
        }
    }
}
