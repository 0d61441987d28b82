/*
 * Switch object: a successful doAction animates it on and performs one of five actions chosen by
 * switchDoorFunction. It may also record a stage and item pair so that Start replays the action
 * later. Case 0 opens MyDoor; case 1 shows enableProps and hides disableProps; case 2 marks this
 * switch on and opens MyDoor once the paired OtherDoorActive switch is also on. Case 3 toggles
 * each door in OtherDoor, and case 4 sends closeEnable and enableEffect(false) to OtherDoorActive
 * and disables the OtherDoor colliders. With isLoopType set, FixedUpdate counts down MyCloseTime
 * and then closes MyDoor.
 */
using UnityEngine;

public class Door : SceneObject
{

    public Animation mythisAnim;
    public GameObject MyDoor;
    private float MyLoopTime;
    private bool myLoopingType;
    public bool isLoopType;
    public float MyCloseTime = 5f;
    public int myDropItemID;
    public int myDropItemStage;

    public int switchDoorFunction;

    public GameObject[] OtherDoor;
    public GameObject OtherDoorActive;
    private Door myOtherDoorActiveClass;
    public GameObject enableProps;
    public GameObject disableProps;

    private bool myIsDoorOpen;

    public bool mySwitchON;

    private static string OPEN = "props032-on-idle";
    private static string OPENING = "props032-on";
    private static string CLOSE = "props032-off-idle";
    private static string CLOSEING = "props032-off";

    private static string DOOROPEN = "prop031-open-idle";
    private static string DOOROPENING = "prop031-open";
    private static string DOORCLOSE = "prop031-close-idle";
    private static string DOORCLOSEING = "prop031-close";

    public override void init()
    {
        base.init();
        myType = GlobalRes.AREA_EVENT;
        // Caches the paired switch's Door component; case 2 reads its mySwitchON.
        if (OtherDoorActive != null)
        {
            myOtherDoorActiveClass = OtherDoorActive.GetComponent<Door>();
        }
    }

	/// <summary>
	/// Activates tmp and each direct child first, because GetComponentsInChildren skips inactive
	/// objects by default. Visibility and collision are then set from flag through the enabled
	/// state of renderers and colliders, not through active state.
	/// </summary>
	public void ChangeProps(GameObject tmp,bool flag){
		if(!tmp.gameObject.activeSelf){
			tmp.gameObject.SetActive(true);	
		}
		
		bool enableRender=false;
		
		for(int i=0;i<tmp.gameObject.transform.childCount;i++){
			enableRender= tmp.gameObject.transform.GetChild(i).gameObject.activeSelf;
			if(!enableRender){
				tmp.gameObject.transform.GetChild(i).gameObject.SetActive(true);	
			}
		}
		
		Renderer[] renders = tmp.GetComponentsInChildren<Renderer>();

		foreach(Renderer render in renders){
			render.enabled = flag;
		}
		
		Collider[] cols = tmp.GetComponentsInChildren<Collider>();
		foreach(Collider col in cols){
			col.enabled = flag;
		}
	}

	void Start () {
		mythisAnim = (Animation)GetComponent("Animation");
        mythisAnim.CrossFade(CLOSE);
        init();
        // The saved state is replayed only when both the stage and item IDs are non-zero; the same
        // check in doAction means a switch with a zero in either is never saved.
        if (myDropItemStage != 0 && myDropItemID != 0)
        {
            if (MainCharStat.getInstance().checkDropItem(myDropItemStage, myDropItemID))
            {
                mythisAnim.CrossFade(OPEN);
                // Applies the same actions as doAction, at load time, for a switch that was
                // already used.
                switch (switchDoorFunction)
                {
                    case 0:
                        MyDoor.gameObject.animation.Play(DOOROPENING);
                        myIsDoorOpen = true;
                        break;
                    case 1:
						ChangeProps(enableProps,true);
						ChangeProps(disableProps,false);
                        break;
                    case 2:
                        checkActive();
                        break;
                    case 3:
                        for (int i = 0; i < OtherDoor.Length; i++)
                        {
                            // A door showing its open idle clip is closed and any other door is
                            // opened, so each use flips every listed door.
                            if (OtherDoor[i].gameObject.animation.IsPlaying(DOOROPEN))
                            {
                                OtherDoor[i].gameObject.animation.Play(DOORCLOSEING);
                                myIsDoorOpen = false;
                            }
                            else
                            {
                                OtherDoor[i].gameObject.animation.Play(DOOROPENING);
                                myIsDoorOpen = true;
                            }
                        }
                        break;
                    case 4:
                        OtherDoorActive.gameObject.SendMessage("closeEnable");
                        OtherDoorActive.gameObject.SendMessage("enableEffect", false);

                        for (int i = 0; i < OtherDoor.Length; i++)
                        {
                            OtherDoor[i].gameObject.collider.enabled = false;
                        }
                        break;
                }
            }
            else
            {
                // An unused switch of kind 1 starts with enableProps hidden and disableProps
                // shown.
                if (switchDoorFunction == 1)
                {
					ChangeProps(enableProps,false);
					ChangeProps(disableProps,true);
                }
            }
        }
	}
	
	private void checkActive()
	{
		// Each switch sets only its own flag, so the door opens when the second switch of the pair
		// is used; the first one sees the other still off. A null OtherDoorActive short-circuits
		// before the cached component is read.
		mySwitchON = true;		
		
		if (OtherDoorActive && myOtherDoorActiveClass.mySwitchON && mySwitchON)
		{
            Debug.Log("Opening Door");
            MyDoor.SendMessage("OpenDoorEvent", SendMessageOptions.DontRequireReceiver);
            myIsDoorOpen = true;
		}
	}
	
	void FixedUpdate () {
		// A successful doAction raises myLoopingType; with a MyCloseTime of 5, for example, the
		// switch turns back off about 5 seconds later and isActionFinsihed is cleared.
		if(isLoopType && myLoopingType){
			if(MyLoopTime > 0f){
				MyLoopTime -= Time.deltaTime;
			}else{
                // Case 3 switches leave their doors as they are when the timer runs out.
                if (switchDoorFunction != 3)
                {
                    MyDoor.gameObject.animation.Play(DOORCLOSEING);
                    myIsDoorOpen = false;
                }
                mythisAnim.CrossFade(CLOSE);
                myLoopingType = false;
                isActionFinsihed = false;
            }
        }
    }
	
    void OnCollisionEnter(Collision collision)
    {
	}
	
	protected virtual void chestOpenEvent(){
		mythisAnim.CrossFade(OPENING);
	}
	
	/// <summary>
	/// Plays the on idle clip, starts fading and calls dropItem, which does nothing here unless a
	/// subclass overrides it.
	/// </summary>
	public void enableOpen(){
		mythisAnim.CrossFade(OPEN);
		startFade();
		dropItem();
	}
	
	protected virtual void dropItem(){

	}

	protected override void fadeOutEvent(){
		base.fadeOutEvent();
	}

	public override bool doAction(){
		// The base doAction decides whether the use counts; the sound plays either way, but the
		// actions, the timer and the saving happen only on success.
		bool result = base.doAction();
        SoundManager.getInstance().PlaySoundEffect("BG_Props11", transform.position);
		if(result){
			chestOpenEvent();
            switch (switchDoorFunction)
            {
                case 0:
                    MyDoor.gameObject.animation.Play(DOOROPENING);
                    myIsDoorOpen = true;
                    break;
                case 1:
					ChangeProps(enableProps,true);
					ChangeProps(disableProps,false);
                    break;
                case 2:
                    checkActive();
                    break;
                case 3:
                    for (int i = 0; i < OtherDoor.Length; i++)
                    {
                        if (OtherDoor[i].gameObject.animation.IsPlaying(DOOROPEN))
                        {
                            OtherDoor[i].gameObject.animation.Play(DOORCLOSEING);
                        }
                        else
                        {
                            OtherDoor[i].gameObject.animation.Play(DOOROPENING);
                        }
                    }
                    break;
                case 4:
                    OtherDoorActive.gameObject.SendMessage("closeEnable");
                    OtherDoorActive.gameObject.SendMessage("enableEffect", false);
                    for (int i = 0; i < OtherDoor.Length; i++)
                    {
                        OtherDoor[i].gameObject.collider.enabled = false;
                    }
                    break;
            }

			// Starts the close countdown; FixedUpdate acts on it only when isLoopType is set.
			myLoopingType = true;
			MyLoopTime = MyCloseTime;

            
            if (myDropItemStage != 0 && myDropItemID != 0)
            {
                MainCharStat.getInstance().SetDropItem(myDropItemStage, myDropItemID);
            }
        }
        return result;
    }
}
