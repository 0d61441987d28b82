using UnityEngine;
using System.Collections;


public class MainChar : MonoBehaviour
{
    public static MainChar _instance = null;	
	
    private void OnDestroy () {
        _instance = null;
    }
	
    private void Awake ()
    {
        _instance = this;
    }
	
    public static MainChar getInstance() {
        return _instance;
    }

    //Animation Status
    public bool canDrawSatelliteCannon_notice = false;
    public Vector3 BBLaserPos;
    public bool BBLaserIsShort = false;
    public bool checkIsShort = false;
    public bool Type10IsShort = false;
    public bool checkisGetHit = false;
    private bool checkENCon = false;
    private float lastEnCon = 0;

    public float RocketBullet;

    public Animation myAnim;
    public CharacterController myCharController;
    public float myCurrRotation;
    public float myTargetRotation;
    public float mySavedRotation;

    public Vector3 myPreferDirection;
	
    public bool Gun012IsFire = false;
    public int enablefire012Gun = 1;
	
    //Skill 1 Effect var
    private Shader[] OpticCamoShader = new Shader[30];
	
    public float SkillOCaddAtk = 0;
    public float SkillOCaddDef = 0;
    public bool useOpticCamo;
    public bool changeItem = true;
	
    public float skillAdrenalinShot = 0;
    public float skillChargeAtk = 0;
    public float skillChargeStun = 0;
    public float FastMoverMeleeSpeed = 0;
    public float FastMoverMoveSpeed = 0;
	
    private float skillHPTimer = 0;

    public float SkillForceRepulser = 10;
	
    public int skillCMLV;

    public int myOpticCamoLV;
	
    public bool playingSpSkill;
    private bool PSkill04;
    private bool PSkill01;
    private bool SetPSkill01Eff;
    private int canbemoving;
    private GameObject cloneSkill01Eff;
    private float skillTimer;
    private float thinktimer;



    public int myCurrAnimID;
    private float myCurrAnimDuration;
    private float myAttackCoolDownDuration;
    private bool isAttack;
    private bool isShoot;

    private int myClassID;
    private bool isEquipedWeapon = false;
    private GameObject meleeObj;
    private GameObject rangeObj;

    Weapon myEQWeapon;
    public Weapon myWeapon;
    GameObject helmObj;
    private string weaponId = "null";
    private string amrId = "null";
    private ArrayList armorParts = new ArrayList();
    private string helmId = "null";

    public Transform[] myHairList = new Transform[3];
	
    Inventory myInventory;

    private AnimationState[] attAnimate = new AnimationState[3];
    private AnimationState runAnimation;
    private AnimationState idleAnimation;
    private AnimationState hitAnimation;
    private AnimationState koAnimation;
    private AnimationState getupAnimation;

    private static float hpRegTimer = 0;
    private static float ppRegTimer = 0;
    private int cloneEff = -1;
    public int myAttrMaxHp = 100;
    public float myMoveSpeed = 10;
    private float timer = 0;
    public bool isEnalbeRotate = true;
    private bool isRuning;
    private bool isMaxTransHere = false;
    private Vector3 bulletPos = new Vector3(0, 0, 0);
    private Transform root;
    public int currentAttIndex = 0;
    private bool haveNextAttack = false;
    private GameObject cloneEffObj;

    public MainCharStat myCharStat = new MainCharStat();
    public int Status = 0;
    public enum PlayerStatus { JUMPING = GlobalRes.E_MOVE_UP, DROPING = GlobalRes.E_MOVE_DOWN }
    public float hurtTimer = 0f;
    private bool isCrush = false;
    private Vector3 crushDirection;
    private float knockBackPwr;
    private float meleeRangeBouns;
    private float changeWeaponTimer = 0f;
    private MeleeTrailEffect meleeEff;
    public UIMainGame mainMenuClass;
    public bool isEnalbeFire = false;
    public float myMaxGunEN = 100;
    public float myGunEN = 100;
    private bool isAbleKoFlag = false;
    private StatusManager myStatusManager;
    protected float myStatusPoisTimer = 0;
    protected float myStatusBurnTimer = 0;
    private float mySKill5Timer = 0f;
    protected Collider[] surroundColliders;
    protected bool enableMove = true;
    protected bool isEnableAttack = true;
    protected float[] myStatusValue = new float[23];
    GameObject[] statusEff = new GameObject[23];
    protected ArrayList myEnemyList = new ArrayList();
    protected ArrayList myObstacleList = new ArrayList();
    protected ArrayList myPropsList = new ArrayList();
    protected ArrayList myActivePropsList = new ArrayList();
    Item[] eqList;
    public bool isGunOverHeat = false;
    public int inActionArea = 0;
    SceneObject myScreenObjClass;
    private bool meleeEffFlag = false;
    private GameObject myNoticeObj = null;
	
    public Light myPointLight;
    public Light myPointTouch;
	
    public Renderer[] OpticCamoRend;
	
    protected AudioSource myAudioSource;
    protected AudioSource myWeaponSource;

    public void init() {
        GetComponent<Rigidbody>().mass = 1;
        GameObject tempCam = Game.getInstance().camUI[0];
        if (tempCam && mainMenuClass == null)
            mainMenuClass = tempCam.GetComponent<UIMainGame>();

        myAnim = GetComponent<Animation>();
        myCharController = GetComponent<CharacterController>();
        root = transform.Find("Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1");

        initRotation(-90f * Mathf.Deg2Rad);

        myAnim["run-backwards01"].layer = 0;
        myAnim["run-gun01"].layer = 0;
        myAnim["gun-single-shotA"].layer = 1;
        myAnim["gun-rapid-fireA"].layer = 1;

        myAnim["gun-single-shotA"].weight = 1;
        myAnim["gun-rapid-fireA"].weight = 1;

        myAnim["run-backwards01"].weight = 0;
        myAnim["run-gun01"].weight = 0;

        myAttrMaxHp = 100;
        myGunEN = myMaxGunEN;


        meleeEff = GetComponent<MeleeTrailEffect>();
        myCharStat = MainCharStat.getInstance();
        eqList = myCharStat.getEqList();
        myInventory = myCharStat.myInventory;
        myStatusManager = myCharStat.myStatusManager;
        myCharStat.SkillQuickHand = 1;

        Game.getInstance().myPosSave = true;

        //check newgame or load game
        StageRes.Stage_INFO stageInfo = StageRes.getInstance().getStageInfo(Game.getInstance().myGameStage);
        if (Game.getInstance().myLoadSceneStatus == GlobalRes.SCENE_STATUS_LEVEL || Game.getInstance().myLoadSceneStatus == GlobalRes.SCENE_STATUS_NEW) {
            Debug.Log("new Game");
            Game.getInstance().myCharPos = stageInfo.myStartPos;

        } else {
            if (Game.getInstance().myLoadSceneStatus == GlobalRes.SCENE_STATUS_CONTINUE || Game.getInstance().myLoadSceneStatus == GlobalRes.SCENE_STATUS_LOADSAVE) {
                Debug.Log("Load GAme");
                Game.getInstance().loadPosition(Game.getInstance().myUsedCharSlot);
                if (Game.getInstance().myCharPos == Vector3.zero) {
                    Game.getInstance().myCharPos = stageInfo.myStartPos;
                }
            } else
                Debug.Log(" ??? " + Game.getInstance().myLoadSceneStatus);
        }
        gameObject.transform.position = Game.getInstance().myCharPos;

        Game.getInstance().savePosition(Game.getInstance().myUsedCharSlot);
        Game.getInstance().saveGame();

        PreviewLabs.PlayerPrefs.Flush();

        myScreenObjClass = new SceneObject();
        myScreenObjClass.myType = (int)GlobalRes.AREA_NONE;

        //get current weapon
        for (int i = 0; i < GlobalRes.NUM_EQ; i++)
        {
            if (eqList[i].myCategory == ItemRes.ITEM_RANGE) {
                myEQWeapon = (Weapon) eqList[i];
            }
        }

        int mSpeedBouns = 1;
        myMoveSpeed *= mSpeedBouns;

        // Init Optic Camo Shader
        for (int i = 0; i < 30; i++)
        {
            OpticCamoShader[i] = null;
        }

        myPointLight.intensity = stageInfo.myPointLight;
        myPointTouch.intensity = stageInfo.myPointTouch;
		
        myAudioSource = (AudioSource) gameObject.AddComponent ("AudioSource");
        myAudioSource.loop = false;
        myAudioSource.playOnAwake = false;
		
        myWeaponSource = (AudioSource) gameObject.AddComponent ("AudioSource");
        myWeaponSource.loop = false;
        myWeaponSource.playOnAwake = false;
    }

    void OnCollisionEnter(Collision collision) {
        if (collision.gameObject.tag.CompareTo("Enemy") == 0)
        {
            Enemy e = collision.gameObject.GetComponent<Enemy>();
            if (collision.relativeVelocity.magnitude <= 4f || (e.Status != 11 && e.Status != 12)) {
                return;
            }
        }
        if (collision.relativeVelocity.magnitude > 5f) {
            getHit(Vector3.zero, (int)(collision.relativeVelocity.magnitude * myCharStat.skillNoRefund), false); 
        }
    }

    void OnCollisionStay(Collision collision) {
    }


    public void initNewChar(int classID) {
    }

    public void saveData(int slot) {
    }

    public void loadData(int slot)
    {
    }



    public void initRotation(float rot) {
        myCurrRotation = boundRotation(rot);
        myTargetRotation = boundRotation(rot);
        gameObject.transform.RotateAround(new Vector3(0, 1, 0), rot);
    }


    public float boundRotation(float rotation) {
        float modVal = Mathf.Floor(Mathf.Abs(rotation / (Mathf.PI * 2f)));
        float res;
        if (rotation > 0f)
        {
            res = rotation - modVal * Mathf.PI * 2f;
        }
        else
        {
            res = rotation + modVal * Mathf.PI * 2f;
        }

        if (res > Mathf.PI)
            res -= Mathf.PI * 2;
        else if (res < -Mathf.PI)
            res += Mathf.PI * 2;

        return res;
    }

    public void refleshHair() {
        Armor hldHelm = (Armor) eqList[UIInventory.UI_HELM];

        foreach (Transform t in myHairList) {
            t.renderer.enabled = false;
        }
		
        if (Game.getInstance ().myVal_ShowHelmFlag) {
            if (helmObj) {
                hldHelm.setRender (true);
				
                Transform tempH = myHairList [getInstance ().myCharStat.myHairIndex];
                tempH.renderer.enabled = hldHelm.isShowHair;
            } else {
                Transform tempH = myHairList [getInstance ().myCharStat.myHairIndex];
                tempH.renderer.enabled = true;
            }
        } else {
            if (helmObj) {
                hldHelm.setRender (false);
            }
            Transform tempH = myHairList [getInstance ().myCharStat.myHairIndex];
            tempH.renderer.enabled = true;
        }
    }

    public void process()
    {
        GameObject tempCam = Game.getInstance().camUI[0];
        if (tempCam && mainMenuClass == null)
            mainMenuClass = tempCam.GetComponent<UIMainGame>();

        processGunENReg();
        processHPReg();
        processRotate();
        processAnim();
        processAttack();
        processStatusDamage();
        processOpticCamo();
        //Check for attack ready
        if (changeWeaponTimer > 0) {
            changeWeaponTimer -= Time.deltaTime;
        }
        skill5TimerEvent ();
    }
	
    void processOpticCamo() {
        if (!useOpticCamo)
            return;
		
        for (int i = myStatusManager.myActiveStatusList.Count - 1; i >= 0; i--) {
            StatusAttack sa = (StatusAttack)myStatusManager.myActiveStatusList [i];
            if (sa.myType == (int)StatusRes.STATUS_TYPE.STATUS_TYPE_HIDING) {
                if (changeItem) {
                    Item _meleeL = MainCharStat.getInstance ().getEqList () [UIInventory.UI_MELEE];
                    _meleeL.setRender (false);
                    Item _rangeL = MainCharStat.getInstance ().getEqList () [UIInventory.UI_RANGE];
                    _rangeL.setRender (false);
                    Item _helmL = MainCharStat.getInstance ().getEqList () [UIInventory.UI_HELM];
                    _helmL.setRender (false);
                    if (MainCharStat.getInstance ().getEqList () [UIInventory.UI_ARMOR] != null) {
                        Item _amrL = MainCharStat.getInstance ().getEqList () [UIInventory.UI_ARMOR];
                        _amrL.setRender (false);
                    }
                }
                return;
            }
        }
        useOpticCamo = false;
        OpticCamoSkill (true);
    }

    public void ENOverride() {
        myEQWeapon = (Weapon)myCharStat.getEqList()[UIInventory.UI_RANGE];
        myEQWeapon.myGunEN = myMaxGunEN;
        myEQWeapon.isGunOverHeat = false;
        SoundManager.getInstance().PlaySoundEffect("UI_12b", getInstance().gameObject.transform.position);
    }

    void processGunENReg()
    {
        if (Status == (int)GlobalRes.PLAYER_STATUS.DIE) {
            return;
        }

        myEQWeapon = (Weapon)myCharStat.getEqList()[UIInventory.UI_RANGE];
        myGunEN = myEQWeapon.myGunEN;
        isGunOverHeat = myEQWeapon.isGunOverHeat;
        if (myWeapon.myCategory == ItemRes.ITEM_MELEE) {
            myEQWeapon.MyENUpdate(true);
        } else {
            myEQWeapon.MyENUpdate(false);
        }
    }



    void processStatusDamage() {

        if (Status == (int)GlobalRes.PLAYER_STATUS.DIE) {
            return;
        }
		
        if (playingSpSkill)
            return;

        if (myStatusManager.isStatusActivate(GlobalRes.STAT_POIS)) {
            if (myStatusPoisTimer <= 0) {
                int dmg = (int)(-myCharStat.myMaxHP * myStatusValue[3] * 0.5f);
                if (myCharStat.changeHP(dmg)) {
                    Status = (int)GlobalRes.PLAYER_STATUS.DIE;
                    myAnim.Play(koAnimation.name, PlayMode.StopAll);
                }
                myStatusPoisTimer = 0.5f;
            } else {
                myStatusPoisTimer -= Time.deltaTime;
            }
        }

        if (myStatusManager.isStatusActivate(GlobalRes.STAT_BURN)) {
            if (myStatusBurnTimer <= 0) {
                int dmg = (int)(myCharStat.myMaxHP * myStatusValue[4] * 0.5f);
                getHit(Vector3.zero, dmg, true);
                myStatusBurnTimer = 0.5f;
            } else {
                myStatusBurnTimer -= Time.deltaTime;
            }
        }
    }

    public virtual void heal(int val, int type) {
        if (val == 0) return;

        if (Status == (int)GlobalRes.PLAYER_STATUS.DIE) {
            return;
        }

        if (myStatusManager.isStatusActivate(StatusRes.STATUS_HACKING)) {
            return;
        }

        if (type == GlobalRes.HP_POTION) {
            if (myCharStat.changeHP(val)) {
                Status = (int)GlobalRes.PLAYER_STATUS.DIE;
                myAnim.Play(koAnimation.name, PlayMode.StopAll);
            }
            EffectManager.getInstance().createDamageText(transform.position, val, gameObject, false, new Color(0, 1, 0, 1));
            mainMenuClass.updateFadeEnd((float)myCharStat.myCurrHP / (float)myCharStat.myMaxHP);
        } else if (type == GlobalRes.PP_POTION) {
            if (myCharStat.myCurrPP + val > MainCharStat.getInstance().myMaxPP)
                myCharStat.myCurrPP = MainCharStat.getInstance().myMaxPP;
            else
                myCharStat.myCurrPP += val;
        }
    }

    public void updateHitNotice() {
        mainMenuClass.updateFadeEnd((float)myCharStat.myCurrHP / (float)myCharStat.myMaxHP);
    }


    private void HandleDie() {
        playHitSound(false);
        Game.getInstance().GameOver();
    }

    void processHPReg() {
        if (Status == (int)GlobalRes.PLAYER_STATUS.DIE ||
		    Status == (int)GlobalRes.PLAYER_STATUS.AIRBORNE ||
		    Status == (int)GlobalRes.PLAYER_STATUS.HIT) {
            return;
        }
        if (myCharStat.myCurrHP >= myCharStat.myMaxHP) {
            hpRegTimer = 0.5f;
            return;
        }
        if (myCharStat.myCurrHP >= myCharStat.myMaxHP * 0.5f)
            mainMenuClass.stopHitEffect();
    }

    void processDropItem() {
        if (Status == (int)GlobalRes.PLAYER_STATUS.DIE) {
            return;
        }
        for (int i = DropItemManager.getInstance().myDropItemArray.Count - 1; i >= 0; i--) {
            DropItem d = (DropItem)DropItemManager.getInstance().myDropItemArray [i];
            if (d.isOverlap(transform.position, myCharController.radius)) {
				
                bool pickup = false;
                if (d.myContainItemType == DropItemManager.DROP_ITEM_TYPE_COIN) {
                    Game.getInstance().addCredit(d.myContainItemPara1);
					
                    Game.getInstance().setFloatMessage(d.myContainItemPara1 + " Credits", d.gameObject.transform.position + new Vector3(0, 1.5f, 0), new Color(1f, 0.9f, 0f, 1), GlobalRes.FONT_SIZE);
                    pickup = true;
                } else if (d.myContainItemID != null && !MainCharStat.getInstance().myInventory.isFull()) {
                    Item newItem = ItemRes.getInstance().getItemById(d.myContainItemID);
                    pickup = myInventory.addItem(newItem);
                    Game.getInstance().setFloatMessage(newItem.myName + "", d.gameObject.transform.position + new Vector3(0, 1.5f, 0), GlobalRes.RARE_COLOR[newItem.myRareLevel], GlobalRes.FONT_SIZE);
                } else {
                    Game.getInstance().setFloatMessage("Bag Full!!", d.gameObject.transform.position + new Vector3(0, 1.5f, 0), new Color(0 / 255, 0 / 255, 0 / 255, 1), GlobalRes.FONT_SIZE);
                }
				
                if (pickup) {
                    DropItemManager.getInstance().delItem(i);
                    DestroyObject(d.gameObject);
                }
            }
        }
    }



    public float getCurAttDefineTime(float percentage) {
        if (currentAttIndex - 1 < 0)
            return -1;

        if (myWeapon.myCategory != ItemRes.ITEM_MELEE) {
            return -1;
        }

        AnimRes.AttackInfo attInfo = AnimRes.attInfoArray [((Weapon)myWeapon).myType - 1, currentAttIndex - 1];
        float time = attInfo.attackTime + percentage;
        if (time < 0)
            time = 0;
        else if (time > 1)
            time = 1;
		
        return attAnimate [currentAttIndex - 1].length / myWeapon.mySpeed * (1 - time);
    }

    protected virtual void AttackFunction()
    {
        if (Status == (int)GlobalRes.PLAYER_STATUS.DIE) {
            return;
        }
        if (myWeapon.myCategory != ItemRes.ITEM_MELEE) {
            return;
        }

        if (!isAttack)
            return;
		
        myEnemyList.Clear();
        myPropsList.Clear();
        myObstacleList.Clear ();

        if (!isEnableAttack)
            return;
        if (myWeapon.myCategory == ItemRes.ITEM_MELEE)
        {
            int index = (currentAttIndex - 1);
            index = Mathf.Max(0, index);
            index = Mathf.Min(AnimRes.ATTACK_ANIM_NUM - 1, index);

            AnimRes.AttackInfo attInfo = AnimRes.attInfoArray [((Weapon)myWeapon).myType - 1, index];
            float range = myWeapon.myMaxRange + attInfo.bounsRange + meleeRangeBouns;


            surroundColliders = Physics.OverlapSphere(transform.position + new Vector3(0, GlobalRes.GRID_SIZE, 0), range);
        }

        foreach (Collider cd in surroundColliders)
        {
            if (cd.gameObject.tag.CompareTo("Enemy") == 0)
            {
                myEnemyList.Add(cd);
            }
            else if (cd.gameObject.tag.CompareTo(GlobalRes.TAG_PROPS) == 0)
            {
                myPropsList.Add(cd);
            }
            else if (cd.gameObject.tag.CompareTo(GlobalRes.TAG_OBSTACLE) == 0)
            {
                myObstacleList.Add(cd);
            }
        }

        //check new effect trigger
        bool ret = true;
        if (currentAttIndex == 3 && myWeapon.myModelID >= 2) {
            MeleeWeapon mw = myWeapon.getModel().GetComponent<MeleeWeapon>();
            mw.myForm = myWeapon.myForm;
            ret = mw.playEffect();
        }

        if (ret) {
            attackProps();
            attackEnemy();
            attackObstacle();
        }

        if (currentAttIndex >= 3)
        {
            isEnalbeRotate = false;
        }

        string soundName = string.Empty;
        if( MainCharStat.getInstance().myClassID == GlobalRes.CLASS_PIONEER_ID ) {
            soundName = "Char02";

            if (currentAttIndex >= 3) {
                soundName = "Char03";
            }
        } else {
            soundName = "Char06";

            if (currentAttIndex >= 3) {
                soundName = "Char07";
            }
        }

        PlaySoundEffect(soundName);
    }

    void processAttack()
    {
        if (Status == (int)GlobalRes.PLAYER_STATUS.DIE ||
            Status == (int)GlobalRes.PLAYER_STATUS.AIRBORNE ||
            Status == (int)GlobalRes.PLAYER_STATUS.HIT) {
            return;
        }
		
		if (playingSpSkill)
			return;
		
        if (timer > 0)
        {
            timer -= Time.deltaTime;
            if (timer <= 0)
            {
                timer = 0;
                if (!haveNextAttack)
                {
                    currentAttIndex = 0;
                    idleAnim();
                    myCurrAnimID = AnimRes.ANIM_IDLE;
                }
                else
                {
                    haveNextAttack = false;
                    attack();
                }
            }
        }

        if (isPlayingAnim(AnimRes.ANIM_ATTACK_MELEE) && myWeapon.myCategory == ItemRes.ITEM_MELEE) {
        } else if (isPlayingAnim(AnimRes.ANIM_ATTACK_ONE_SHOT) && myWeapon.myCategory == ItemRes.ITEM_RANGE && isEnalbeFire) {
            isEnalbeFire = false;
        }

    }

    //called by animation
    private void enableFire()
    {
        isEnalbeFire = true;
        gunFire();
    }


    void processAnim()
    {
        if (Status == (int)GlobalRes.PLAYER_STATUS.DIE) {
            return;
        }

        if (isCrush && !myStatusManager.isStatusActivate(StatusRes.STATUS_BACK_ATTACK)) {
            myCharController.Move(crushDirection * Time.deltaTime * knockBackPwr);
        }

        if (myCurrAnimID == AnimRes.ANIM_NONE) return;
        myCurrAnimDuration -= Time.deltaTime;
        if (myAttackCoolDownDuration > 0)
        {
            myAttackCoolDownDuration -= Time.deltaTime;
        }
        else
        {
            myAttackCoolDownDuration = 0;
        }

        if (AnimRes.ANIM_INFO_ARRAY[myCurrAnimID - 1].myLoopFlag) return;


        if (timer <= 0)
        {
            if (Status != (int)GlobalRes.PLAYER_STATUS.HIT || Status != (int)GlobalRes.PLAYER_STATUS.AIRBORNE) {
                if (!haveNextAttack)
                {
                    isAttack = false;
                    myCurrAnimID = AnimRes.ANIM_IDLE;
                }
            }
        }
    }

    public void processRotate()
    {
        if (Status == (int)GlobalRes.PLAYER_STATUS.DIE) {
            return;
        }
		
		if (playingSpSkill)
			return;
		
        if (checkIsShort)
        {
            myCurrRotation = myTargetRotation;
            checkIsShort = false;
        }

        if (!isEnalbeRotate)
            return;
        float deltaRotation = boundRotation((myTargetRotation - myCurrRotation));
        if (Mathf.Abs(deltaRotation) > 0)
        {
            float rotationSpeed;
            if (BBLaserIsShort && myWeapon.myType == ItemRes.RANGE_CANNON)
            {
                rotationSpeed = 1;
            }
            else if (checkIsShort && myWeapon.myType == ItemRes.RANGE_CANNON)
            {
                rotationSpeed = 0;
                checkIsShort = false;
            }
            else
            {
                rotationSpeed = GlobalRes.ROTATION_SPEED; ;
            }

            if (timer > 0 && myWeapon.myCategory == ItemRes.ITEM_MELEE)
                rotationSpeed *= 0.3f;

            if (deltaRotation > 0)
            {
                myCurrRotation = Mathf.Min(myCurrRotation + rotationSpeed * Time.deltaTime, myCurrRotation + deltaRotation);
            }
            else
            {
                myCurrRotation = Mathf.Max(myCurrRotation - rotationSpeed * Time.deltaTime, myCurrRotation + deltaRotation);
            }

            myCurrRotation = boundRotation(myCurrRotation);
            gameObject.transform.rotation = new Quaternion(0, 0, 0, 0);
            gameObject.transform.RotateAround(new Vector3(0, 1, 0), myCurrRotation);
        }
    }

    public float getTargetRotationByVelocty()
    {
        Vector3 velocity = gameObject.GetComponent<Rigidbody>().velocity;
        float targetRotation = Mathf.PI / 2 + Mathf.Atan2(velocity.x, velocity.z);

        if (velocity.magnitude > 0.5f)
        {
            return boundRotation(targetRotation);
        }
        else
        {
            return myTargetRotation;
        }
    }


    public void setTargetRotation(float targetRotation)
    {
        myTargetRotation = targetRotation;
    }

    public void setEnableMove()
    {
        if (checkIsShort)
        {
            checkIsShort = false;
        }

        enableMove = true;
    }

    public void setDisenableMove()
    {
        enableMove = false;
        isRuning = false;
        isEnalbeFire = false;
    }

    public bool canMove() {
        if (myStatusManager.isStatusActivate(StatusRes.STATUS_ANIMATION_ROOT))
            return false;

        if (Status == (int)GlobalRes.PLAYER_STATUS.DIE ||
		    Status == (int)GlobalRes.PLAYER_STATUS.AIRBORNE ||
		    Status == (int)GlobalRes.PLAYER_STATUS.HIT) {
            return false;
        }

        if (MainCamera.getInstance().myStatus == MainCamera.STATUS_MOVING)
            return false;

        if (BBLaserIsShort && myWeapon.myType == ItemRes.RANGE_CANNON)
            return false;
		
        if (PSkill01) {
            return false;
        }
		
        if (Status == (int)GlobalRes.PLAYER_STATUS.SKILL5_LOOP)
            return false;
		
        if (Type10IsShort)
            return false;

        if (haveNextAttack || (myCurrAnimID == AnimRes.ANIM_ATTACK_MELEE && myWeapon.myCategory == ItemRes.ITEM_MELEE))
        {
            return false;
        }
        else
        {
            if (myWeapon.myCategory == ItemRes.ITEM_MELEE && timer > 0)
                return false;
            return enableMove;
        }
    }

    public bool canAttack()
    {
        if (Status == (int)GlobalRes.PLAYER_STATUS.DIE ||
            Status == (int)GlobalRes.PLAYER_STATUS.AIRBORNE ||
            Status == (int)GlobalRes.PLAYER_STATUS.HIT) {
            return false;
        }
		
        if (myAttackCoolDownDuration > 0)
        {
            if (isPlayingAnim(AnimRes.ANIM_RUN) || isPlayingAnim(AnimRes.ANIM_IDLE))
            {
                return false;
            }
        }

        if (myStatusManager.isStatusActivate(StatusRes.STATUS_ANIMATION_ROOT))
            return false;
        
        if (MainCharStat.getInstance().tutorialCount < GlobalRes.TUTOR_BATTLE)
            return false;
		
        if (Status == (int)GlobalRes.PLAYER_STATUS.SKILL5_LOOP)
            return false;
		
        if (MainCamera.getInstance().myStatus == MainCamera.STATUS_MOVING)
        {
            return false;
        }
        else
        {
            return true;
        }
    }
	
    void OpticCamoSkill(bool myOption) {
		
        Item _meleeL = MainCharStat.getInstance().getEqList()[UIInventory.UI_MELEE];
        _meleeL.setRender(myOption);
        Item _rangeL = MainCharStat.getInstance().getEqList()[UIInventory.UI_RANGE];
        _rangeL.setRender(myOption);
        Item _helmL = MainCharStat.getInstance().getEqList()[UIInventory.UI_HELM];
        _helmL.setRender(myOption);

        if (MainCharStat.getInstance().getEqList()[UIInventory.UI_ARMOR] != null) {
            Item _amrL = MainCharStat.getInstance().getEqList()[UIInventory.UI_ARMOR];
            _amrL.setRender(myOption);
        }
		
        int loop = 0;
        int index = 18;
		
        foreach (Renderer eff in OpticCamoRend) {
            if (myOption) {
                eff.material.color = new Color(eff.material.color.r, eff.material.color.g, eff.material.color.b, 1);
                if (index > 0) {
                    eff.material.shader = OpticCamoShader [18 - index];
                } else {
                    eff.material.shader = Shader.Find("Transparent/Diffuse");
                }
                index--;
            } else {
                addmyShader(eff.material.shader, loop);
                loop++;
                eff.material.color = new Color(eff.material.color.r, eff.material.color.g, eff.material.color.b, 0.3f);
                eff.material.shader = Shader.Find("Transparent/Diffuse");
            }
        }
    }

    void addmyShader(Shader mysh, int i) {
        OpticCamoShader [i] = mysh;
    }



    public bool canUseSkill() {
        if (Status == (int)GlobalRes.PLAYER_STATUS.DIE ||
		    Status == (int)GlobalRes.PLAYER_STATUS.AIRBORNE ||
		    Status == (int)GlobalRes.PLAYER_STATUS.HIT) {
            return false;
        }

        if (myStatusManager.isStatusActivate(StatusRes.STATUS_ANIMATION_ROOT))
            return false;

        if (Status == (int)GlobalRes.PLAYER_STATUS.SKILL5_LOOP)
            return false;
		
        if (playingSpSkill) {
            return false;
        }
		
        return true;
    }

    public bool canRotate()
    {
        return true;
    }

    public void attack()
    {
        if (playingSpSkill)
            return;

        if (Status == (int)GlobalRes.PLAYER_STATUS.DIE ||
            Status == (int)GlobalRes.PLAYER_STATUS.AIRBORNE ||
            Status == (int)GlobalRes.PLAYER_STATUS.HIT) {
            return;
        }

        if (changeWeaponTimer > 0) {
            return;
        }

        if (inActionArea != GlobalRes.AREA_NONE) {
            haveNextAttack = false;
            doSceneObjectAction();
            myAttackCoolDownDuration = timer = 0.3f;
            return;
        }


        if (ItemRes.getInstance().isDefaultItem(myWeapon)) {
            return;
        }

        if (currentAttIndex > 2) {
            return;
        }

        //Check opticCamo
        for (int i = myStatusManager.myActiveStatusList.Count - 1; i >= 0; i--) {
            StatusAttack sa = (StatusAttack)myStatusManager.myActiveStatusList [i];
            if (sa.myType == (int)StatusRes.STATUS_TYPE.STATUS_TYPE_HIDING) {
				
                OpticCamoSkill(true);
                useOpticCamo = false;
                sa.clearStatus();
                addStatus(myOpticCamoLV + 67);
            }
        }

        if (myWeapon.myCategory == ItemRes.ITEM_MELEE) {
            if (haveNextAttack) {
                return;
            }

            if (timer > 0 && !haveNextAttack) {
                haveNextAttack = true;
                return;
            }
        } else if (myWeapon.myCategory == ItemRes.ITEM_RANGE) {
            haveNextAttack = false;
            if (timer > attAnimate [currentAttIndex].length / myWeapon.mySpeed * GlobalRes.GUN_ANIM_DEFINE_ATTACK) {
                return;
            }
        }
        attAnimate [currentAttIndex].time = 0;

        if (myWeapon.myCategory == ItemRes.ITEM_RANGE) {
            if (isRuning && isRunShooting()) {
                if (!isMaxTransHere) {
                    attAnimate [currentAttIndex].AddMixingTransform(root);
                    isMaxTransHere = true;
                }
            } else {
                if (isMaxTransHere) {
                    attAnimate [currentAttIndex].RemoveMixingTransform(root);
                    isMaxTransHere = false;
                    myAnim.Play(idleAnimation.name, PlayMode.StopAll);
                }
            }

            attAnimate [currentAttIndex].layer = GlobalRes.LAYER_ATTACK;

            if (myGunEN >= GlobalRes.GUN_SP_EN) {
                checkENCon = false;
            }

			
            if (myWeapon.myType != ItemRes.RANGE_CANNON && isEnalbeRotate) {
                if (isGunOverHeat) {
                    myAnim.CrossFade(idleAnimation.name);
                } else {
                    myAnim.CrossFade(attAnimate [currentAttIndex].name);
                }
            } else {
                myAnim.Play(attAnimate [currentAttIndex].name, PlayMode.StopAll);
            }

            timer = attAnimate [currentAttIndex].length / myWeapon.mySpeed;
            isShoot = true;
            myCurrAnimID = AnimRes.ANIM_ATTACK_ONE_SHOT;
        } else {
            isEnalbeRotate = true;
            float _sKill16M = 0;
			
            if (myStatusManager.isStatusActivate(StatusRes.STATUS_ATTACK_SPEED))
                _sKill16M = FastMoverMeleeSpeed;
            else
                _sKill16M = 0;
			
            attAnimate [currentAttIndex].speed = myWeapon.mySpeed * (1 + _sKill16M);
            myAnim.CrossFade(attAnimate [currentAttIndex].name);
            timer = myAnim [attAnimate [currentAttIndex].name].length / (myWeapon.mySpeed * (1 + _sKill16M));
            currentAttIndex++;

            //program effect
            isEnableAttack = true;
            meleeEffFlag = true;
            MeleeWeaponTrail mwt = myWeapon.getModel().GetComponent<MeleeWeaponTrail>();
            mwt.setColor(myWeapon.color[myWeapon.mainColor]);

            if (currentAttIndex == GlobalRes.FINAL_ATTACK) {
                if (myWeapon.myModelID == 2 || myWeapon.myModelID == 1) {
                    MeleeWeapon mw = myWeapon.getModel().GetComponent<MeleeWeapon>();
                    mw.myForm = myWeapon.myForm;
                    isEnableAttack = mw.playEffect();
                    meleeEffFlag = false;
                    if (myWeapon.myModelID == 1) {
                        meleeRangeBouns = 1;
                    } else {
                        meleeRangeBouns = 0;
                    }
                }
            }

            myCurrAnimID = AnimRes.ANIM_ATTACK_MELEE;
        }

        isAttack = true;
        if (currentAttIndex < AnimRes.ATTACK_ANIM_NUM)
        {
            myCurrAnimDuration = myAnim[attAnimate[currentAttIndex].name].length / myWeapon.mySpeed;
            if (myWeapon.myCategory == ItemRes.ITEM_MELEE)
            {
                myAttackCoolDownDuration = myCurrAnimDuration;
            }
            else
            {
                myAttackCoolDownDuration = 0;
            }
        }
    }

    public float getWeaponFinalSpeed() {
        float _sKill16M = 0;
		
        if (myStatusManager.isStatusActivate(StatusRes.STATUS_ATTACK_SPEED))
            _sKill16M = FastMoverMeleeSpeed;
        else
            _sKill16M = 0;
		
        return myWeapon.mySpeed * (1 + _sKill16M);
    }

    public void rocketBulletFire () {
        //Add Bullet
        Weapon tempRange = (Weapon)eqList [UIInventory.UI_RANGE];	//fire for rocket launcher
        Transform tempTip = tempRange.getModel().transform.Find("Gun-tip");
        bulletPos = tempTip.transform.position;
			
        if (myWeapon.myType == ItemRes.RANGE_ROCKETGUN && Gun012IsFire && enablefire012Gun < 5) {
            setDisenableMove();
            cloneEffObj = EffectManager.getInstance().createEffectAtPoint("eff-gun-fire01", bulletPos, 0.5f);
            cloneEffObj.transform.Rotate(new Vector3(90, gameObject.transform.eulerAngles.y, -90));
            cloneEffObj.transform.parent = tempTip;
            enablefire012Gun ++;

            Effect myEff = (Effect)cloneEffObj.GetComponent("Effect");
            if (myEff) {
                myEff.myBulletName = tempRange.myBulletName;
                myEff.angle = gameObject.transform.eulerAngles.y;

                myEff.setAttacker(gameObject);
            }

            if (myWeapon.myType == ItemRes.RANGE_ROCKETGUN && enablefire012Gun >= 5) {
                Gun012IsFire = false;
                enablefire012Gun = 0;
                setEnableMove();
            }
        }
    }

    void gunFire()
    {
        if (isGunOverHeat)
            return;
        Weapon tempRange = (Weapon)eqList[UIInventory.UI_RANGE];
        Transform tempTip = tempRange.getModel().transform.Find("Gun-tip");
        bulletPos = tempTip.transform.position;


        if (myWeapon.myType != ItemRes.RAGNE_RIFLE &&
            myWeapon.myType != ItemRes.RANGE_SHOT &&
            myWeapon.myType != ItemRes.RANGE_CANNON &&
            myWeapon.myType != ItemRes.RANGE_SCATTER &&
            myWeapon.myType != ItemRes.RANGE_ARC02 &&
            myWeapon.myType != ItemRes.RANGE_ARC01)
        {
            myAnim.Stop(runAnimation.name);
            myAnim.CrossFade(idleAnimation.name);
        }

        if (myWeapon.myType == ItemRes.RANGE_CANNON)
        {
            checkisGetHit = false;
            if (!cloneEffObj)
            {
                GameObject go = GeneralResourceManager.getInstance().getBulletObject(GlobalRes.LIGHT_BLUE_GUN_FIRE);
                cloneEffObj = (GameObject)Instantiate(go, bulletPos, Quaternion.identity);
                BulletBigLaser myE = cloneEffObj.GetComponent<BulletBigLaser>();
                myE.setAttacker(gameObject);
                BBLaserIsShort = true;
                cloneEffObj.transform.parent = tempTip;
                myEQWeapon.myGunEN = -1;
            }

            if (!myStatusManager.isStatusActivate(StatusRes.STATUS_BBGUN_EN_LOCKED) && myWeapon.myType != ItemRes.RANGE_CANNON) {
                myEQWeapon.myGunEN -= tempRange.myENCon;
            }

            // overheat if less then 0
            if (myEQWeapon.myGunEN < 0) {
                lastEnCon = myEQWeapon.myGunEN;
                myEQWeapon.isGunOverHeat = true;
                SoundManager.getInstance().PlaySoundEffect("UI_01e", transform.position);
            }
            return;
        }

        if (myWeapon.myType == ItemRes.RANGE_ROCKETGUN && !Gun012IsFire) {
            Gun012IsFire = true;
            enablefire012Gun ++;
        }

        //Add Bullet
        cloneEffObj = EffectManager.getInstance().createEffectAtPoint("eff-gun-fire01", bulletPos, 0.5f);
        cloneEffObj.transform.Rotate(new Vector3(90, gameObject.transform.eulerAngles.y, -90));
        cloneEffObj.transform.parent = tempTip;

        Effect myEff = (Effect)cloneEffObj.GetComponent("Effect");
        if (myEff)
        {
            myEff.myBulletName = tempRange.myBulletName;
            myEff.angle = gameObject.transform.eulerAngles.y;

            myEff.setAttacker(gameObject);
        }

        if (!myStatusManager.isStatusActivate(StatusRes.STATUS_BBGUN_EN_LOCKED)) {
            myEQWeapon.myGunEN -= tempRange.myENCon;
        }

        // overheat if less then 0
        if (myEQWeapon.myGunEN < 0) {
            lastEnCon = myEQWeapon.myGunEN;
            myEQWeapon.isGunOverHeat = true;
            SoundManager.getInstance().PlaySoundEffect("UI_01e", transform.position);
        }
    }

    public void resetAttack() {
        if (Status == (int)GlobalRes.PLAYER_STATUS.AIRBORNE ||
            Status == (int)GlobalRes.PLAYER_STATUS.GETUP ||
            Status == (int)GlobalRes.PLAYER_STATUS.DIE) {
            return;
        }
        
        if (playingSpSkill)
            return;

        if ( isMaxTransHere)
        {
            attAnimate[currentAttIndex].RemoveMixingTransform(root);
            isMaxTransHere = false;

        }
        if (myWeapon.myCategory == ItemRes.ITEM_RANGE)
        {
            myAnim.Stop();
            timer = 0;
            currentAttIndex = 0;
            
        }
        if (cloneEffObj)
        {
            if (myWeapon.myType != ItemRes.RANGE_CANNON)
            {
                EffectManager.getInstance().removeEff(cloneEffObj);
            }
            cloneEffObj = null;
        }
        enableMove = true;
    }

    public void removeMatrix() {
        if (isMaxTransHere) {
            attAnimate [currentAttIndex].RemoveMixingTransform(root);
            isMaxTransHere = false;
        }
    }

    public void backAnim() {
        if (Status == (int)GlobalRes.PLAYER_STATUS.DIE ||
            Status == (int)GlobalRes.PLAYER_STATUS.AIRBORNE ||
            Status == (int)GlobalRes.PLAYER_STATUS.HIT) {
            return;
        }
		
        if (playingSpSkill)
            return;
        if (myCurrAnimID == AnimRes.ANIM_ATTACK_ONE_SHOT && !isMaxTransHere && isRunShooting())
        {
            attAnimate[currentAttIndex].AddMixingTransform(root);
            isMaxTransHere = true;

        }
        myAnim.CrossFade("run-backwards01");
        myCurrAnimDuration = myAnim["run-backwards01"].length;
        isRuning = true;
    }

    public void runAnim() {
        if (Status == (int)GlobalRes.PLAYER_STATUS.DIE ||
            Status == (int)GlobalRes.PLAYER_STATUS.AIRBORNE ||
            Status == (int)GlobalRes.PLAYER_STATUS.HIT) {
            return;
        }
		
        if (playingSpSkill)
            return;
        if (myCurrAnimID == AnimRes.ANIM_ATTACK_ONE_SHOT && !isMaxTransHere && isRunShooting())
        {
            attAnimate[currentAttIndex].AddMixingTransform(root);
            isMaxTransHere = true;

        }
        isEnalbeRotate = true;

        myAnim.CrossFade(runAnimation.name);
        isRuning = true;
        myCurrAnimDuration = myAnim[runAnimation.name].length;
    }

    public bool isRunning()
    {
        return isRuning;
    }

    public void idleAnimForGun() {
        if (Status == (int)GlobalRes.PLAYER_STATUS.AIRBORNE ||
            Status == (int)GlobalRes.PLAYER_STATUS.DIE || 
            Status == (int)GlobalRes.PLAYER_STATUS.HIT) {
            return;
        }	
		
		if (playingSpSkill)
			return;
        isCrush = false;
        if (haveNextAttack) {
            return;
        }

        meleeEff.enableEmit(false);
        myAnim.CrossFade(idleAnimation.name);
        removeMatrix();
        if (myWeapon.myCategory == ItemRes.ITEM_RANGE) {
            attAnimate [currentAttIndex].layer = 0;
        }
        myAnim.Play(attAnimate [currentAttIndex].name);
        isRuning = false;

    }



    public void idleAnim() {
        if (Status == (int)GlobalRes.PLAYER_STATUS.AIRBORNE ||
            Status == (int)GlobalRes.PLAYER_STATUS.DIE || 
            Status == (int)GlobalRes.PLAYER_STATUS.HIT) {
            return;
        }
		
		if (playingSpSkill)
			return;

        isCrush = false;
        if (haveNextAttack) {
            return;
        }

        removeMatrix();
        if (myWeapon.myCategory == ItemRes.ITEM_RANGE) {
            attAnimate [currentAttIndex].layer = 0;
        }

        meleeEff.enableEmit(false);
        myAnim.CrossFade(idleAnimation.name);
        myCurrAnimID = AnimRes.ANIM_IDLE;
        myCurrAnimDuration = myAnim[idleAnimation.name].length;
        Status = (int)GlobalRes.PLAYER_STATUS.IDLE;
        isRuning = false;
        if (isAttack)
            isAttack = false;
		
    }

    public bool isPlayingAnim(int type)
    {
        if (myCurrAnimID == AnimRes.ANIM_NONE)
            return false;
        if (AnimRes.ANIM_INFO_ARRAY[myCurrAnimID - 1].myType == type)
            return true;
        if (type == AnimRes.ANIM_ATTACK_ONE_SHOT && AnimRes.ANIM_INFO_ARRAY[myCurrAnimID - 1].myType == AnimRes.ANIM_IDLE)
            return true;

        return false;
    }

    public void playAnim(int type)
    {
        if (Status == (int)GlobalRes.PLAYER_STATUS.AIRBORNE ||
            Status == (int)GlobalRes.PLAYER_STATUS.DIE ||
            Status == (int)GlobalRes.PLAYER_STATUS.HIT) {
            return;
        }

        AnimRes.ANIM_INFO aS = AnimRes.findAnimByType(type);
        if (aS == null)
            return;
        if (aS.myID == myCurrAnimID)
            return;
		
        if (playingSpSkill)
            return;
        myAnim.CrossFade(aS.myAnimName);
        myCurrAnimID = aS.myID;
        myCurrAnimDuration = myAnim[aS.myAnimName].length;
    }

    public void stopRun() {
        isRuning = false;
    }

    public void equipArmor(Armor armor) {
        GameObject armorModel = armor.getModel();
        for (int i = 0; i < GameRes.EQUIPMENT_BONE_MAPPING_COUNT; i++) {
            GameRes.EQUIPMENT_BONE_MAPPING_INFO info = GameRes.EQUIPMENT_BONE_MAPPING_RES[i];
            foreach (Transform go in armorModel.transform) {
                string[] components = go.gameObject.name.Split(new char[] { '-' });
                if (components.Length < 3) {
                    break;
                }
                string partName = components[2];
                if (components.Length > 3) {
                    for (int j = 3; j < components.Length; j++) {
                        partName = partName + '-' + components[j];
                    }
                }
                if (partName.CompareTo(info.myEquipmentName) == 0) {
                    attachOnePartEquipmentRecur(gameObject, go.gameObject, info.myBoneName);
                    break;
                }
            }
        }


        if (armor.myCategory == ItemRes.ARMOR_HELM) {
            refleshHair();
        }

    }

    public void unEquip(int eqPartId) {
        Item eqPart = ItemRes.getInstance().getDeflautItem(eqPartId);
        equipItem(eqPart);
    }

    public void equipItem(Item item) {
        string myBoneName = string.Empty;
        GameObject ret = null;

        if (item.myCategory <= ItemRes.ITEM_ARMOR) {
            item.loadModel();
        }


        if (item.myCategory > ItemRes.ITEM_CREDIT && item.myCategory <= ItemRes.ITEM_RANGE)
        {
            currentAttIndex = 0;
            myBoneName = GlobalRes.BONE_ATTACH_WEAPON;
            weaponId = item.itemID;
            Weapon wp = (Weapon)item;
            if (item.myCategory == ItemRes.ITEM_MELEE)
            {
                string animName = "attack-m0"+wp.myType+"a_m";
                attAnimate[0] = gameObject.animation[animName];
                gameObject.animation[animName].speed = wp.mySpeed;
                animName = "attack-m0" + wp.myType + "b_m";
                attAnimate[1] = gameObject.animation[animName];
                gameObject.animation[animName].speed = wp.mySpeed;
                animName = "attack-m0" + wp.myType + "c_m";
                attAnimate[2] = gameObject.animation[animName];
                gameObject.animation[animName].speed = wp.mySpeed;
                runAnimation = gameObject.animation["run-melee01"];
                idleAnimation = gameObject.animation["idle-melee01"];
                hitAnimation = gameObject.animation["hit-melee01_m"];
                koAnimation = gameObject.animation["ko-melee01_m"];
                getupAnimation = gameObject.animation["getup-melee01_m"];
                getupAnimation.speed = 1.5f;

                
            }
            else
            {
                if (item.myType == ItemRes.RAGNE_RIFLE ||
                    item.myType == ItemRes.RANGE_SHOT ||
                    item.myType == ItemRes.RANGE_CANNON ||
                    item.myType == ItemRes.RANGE_SCATTER ||
                    item.myType == ItemRes.RANGE_ARC02 ||
                    item.myType == ItemRes.RANGE_ARC01)
                {
                    attAnimate[0] = gameObject.animation["gun-rapid-fireA"];
                    gameObject.animation["gun-rapid-fireA"].speed = wp.mySpeed;
                }
                else
                {
                    attAnimate[0] = gameObject.animation["gun-single-shotA"];
                    gameObject.animation["gun-single-shotA"].speed = wp.mySpeed;
                }
                
                runAnimation = gameObject.animation["run-gun01"];
                idleAnimation = gameObject.animation["idle-gun01"];
                hitAnimation = gameObject.animation["hit-gun01_m"];
                koAnimation = gameObject.animation["ko-gun01_m"];
                getupAnimation = gameObject.animation["getup-gun01_m"];
            }
			
            if (ItemRes.getInstance ().isDefaultItem (item)) {
                runAnimation = gameObject.animation ["run01"];
                idleAnimation = gameObject.animation ["idle-melee01"];
                item.getModel ().renderer.enabled = false;
            }
        }
        else if (item.myCategory == ItemRes.ITEM_ARMOR)
        {
            Armor amr = (Armor)eqList[UIInventory.UI_ARMOR];
            if (armorParts.Count > 0)
            {
                Destroy(amr.getModel());
            }
            unEquipArmor();
            amr = null;
            eqList[UIInventory.UI_ARMOR] = (Armor)item;
            amrId = item.itemID;     
            equipArmor((Armor)eqList[UIInventory.UI_ARMOR]);
            return;
        }
        else if (item.myCategory == ItemRes.ITEM_HELM)
        {
            Armor helm = (Armor)eqList[UIInventory.UI_HELM];
            if (helmObj)
            {
                Destroy(helmObj);
                helmObj = null;
                helm = null;
            }
            myBoneName = GlobalRes.BONE_ATTACH_HELM;
            eqList[UIInventory.UI_HELM] = (Armor)item;
            helmId = item.itemID;
            helmObj = eqList[UIInventory.UI_HELM].getModel();
            refleshHair();
        }
        else if (item.myCategory == ItemRes.ITEM_CONSUMABLE)
        {
            eqList[UIInventory.UI_CONSUM] = item;
            return;
        }
        else if (item.myCategory == ItemRes.ITEM_ACESSORIES)
        {
            if (eqList[UIInventory.UI_ACC_1] == null)
            {
                eqList[UIInventory.UI_ACC_1] = item;
            }
            else
            {
                eqList[UIInventory.UI_ACC_2] = item;
            }

            return;
        }
        if (item.myCategory > ItemRes.ITEM_CREDIT && item.myCategory <= ItemRes.ITEM_RANGE)
        {
            if (item.myCategory == ItemRes.ITEM_MELEE)
            {
                if (meleeObj != item.getModel())
                {
                }
                eqList[UIInventory.UI_MELEE] = (Weapon)item;
                meleeObj = item.getModel();
            }
            else
            {
                if (rangeObj != item.getModel())
                {
                }
                eqList[UIInventory.UI_RANGE] = (Weapon)item;
                rangeObj = item.getModel();
            }

            if (!isEquipedWeapon)
            {
                ret = item.getModel();
                attachOnePartEquipmentRecur(gameObject, ret, myBoneName);
                isEquipedWeapon = true;
            }
            else
            {
                GameObject removeKata = myWeapon.getModel();
                removeKata.transform.parent = null;
                removeKata.transform.localPosition = new Vector3(0, 0, 0);
                removeKata.transform.localRotation = new Quaternion(0, 0, 0, 0);

                ret = item.getModel();
                attachOnePartEquipmentRecur(gameObject, ret, myBoneName);				

            }
            myWeapon = (Weapon)item;
            if (myWeapon.myCategory == ItemRes.ITEM_MELEE)
            {
                Weapon _eqW = (Weapon)eqList[UIInventory.UI_MELEE];
                MeleeWeaponTrail mwt = _eqW.getModel().GetComponent<MeleeWeaponTrail>();
                meleeEff.init(mwt);
            }
            isAttack = false;
            resetAttack();
        }
        else
        {
            ret = item.getModel();
            attachOnePartEquipmentRecur(gameObject, ret, myBoneName);
        }

        if (item.myUniqueID == 0)
        {
            Item _item = item;
            Inventory _myCharStat = myCharStat.myInventory;
            _item.myUniqueID = _myCharStat.myRegItemID = _myCharStat.myRegItemID + 1;
        }


        MainCharStat.getInstance().updateAttribute();
        resetAttack();
        idleAnim();
    }

    public void changeWeapon()
    {
        if (Status == (int)GlobalRes.PLAYER_STATUS.HIT || (Status == (int)GlobalRes.PLAYER_STATUS.AIRBORNE)) {
            return;
        }

        if (MainCharStat.getInstance().tutorialCount < GlobalRes.TUTOR_WEAPON)
            return;

        if (changeWeaponTimer > 0)
            return;
		
		if (playingSpSkill)
			return;
		
        currentAttIndex = 0;
        haveNextAttack = false;
        timer = 0f;

        resetAttack();
        changeWeaponTimer = 0.6f;


        GameObject removeKata = myWeapon.getModel();

        if (myWeapon.myCategory == ItemRes.ITEM_MELEE)
        {
            removeKata.transform.parent = null;
            removeKata.transform.localPosition = new Vector3(0, 0, 0);
            removeKata.transform.localRotation = new Quaternion(0, 0, 0, 0);
			
            myCharStat.myInventory.myWeaponType = true;
            equipItem(eqList[UIInventory.UI_RANGE]);
            isEnalbeRotate = true;
        }
        else
        {
            removeMatrix();
            removeKata.transform.parent = null;
            removeKata.transform.localPosition = new Vector3(0, 0, 0);
            removeKata.transform.localRotation = new Quaternion(0, 0, 0, 0);
			
            myCharStat.myInventory.myWeaponType = false;
            equipItem(eqList[UIInventory.UI_MELEE]);
        }
		
        myAttackCoolDownDuration = 0.15f;

        if (myStatusManager.isStatusActivate(StatusRes.STATUS_ENHANCED_METABOLISM))
            Hulking();

        SoundManager.getInstance().PlaySoundEffect("UI_17b", getInstance().gameObject.transform.position);
    }

    public void changeWeaponByClick(int categoryID) {
        if (categoryID == myWeapon.myCategory) {
            return;
        }
        changeWeaponTimer = 0f;
        changeWeapon();
        resetAttack();
        idleAnim();
    }

    protected bool isRunShooting() {
        if (myWeapon.myCategory == ItemRes.ITEM_MELEE)
            return false;
        if (((Weapon)myWeapon).myType == 1 || ((Weapon)myWeapon).myType == 5 ||
            ((Weapon)myWeapon).myType == 6 || ((Weapon)myWeapon).myType == 9) {
            return true;
        }

        return false;
    }

    public void unEquipArmor()
    {
        for (int i = 0; i < armorParts.Count; i++)
        {
            Destroy((GameObject)armorParts[i]);
        }
        armorParts.Clear();
    }

    private bool attachOnePartEquipmentRecur(GameObject character, GameObject equipmentPart, string boneName)
    {
        if (equipmentPart == null)
        {
            Debug.Log("noItemFound");
            return false;
        }
        foreach (Transform go in character.transform)
        {
            if (go.gameObject.name.CompareTo(boneName) == 0)
            {
                equipmentPart.transform.parent = go;
                equipmentPart.transform.localPosition = new Vector3(0, 0, 0);
                equipmentPart.transform.localRotation = new Quaternion(0, 0, 0, 0);
                if (equipmentPart.tag.CompareTo("Armor") == 0)
                {
                    armorParts.Add(equipmentPart);
                }
                else if (equipmentPart.tag.CompareTo("Helmet") == 0)
                {
                    helmObj = equipmentPart;
                }
                return true;
            }
            bool ret = attachOnePartEquipmentRecur(go.gameObject, equipmentPart, boneName);
            if (ret)
            {
                return ret;
            }
        }
        return false;
    }

    public void crushByOther(Vector3 direction, float kbp)
    {
        if (playingSpSkill) {
            return;
        }
		
        if (isCrush)
            return;
        if (MainCharStat.getInstance().myCharName.CompareTo("DevTester") == 0 && Game.getInstance().isCheat && MainCharStat.getInstance().myClassID == GlobalRes.CLASS_SURVIVOR_ID) {
            return;
        }

        if (myStatusManager.isStatusActivate(StatusRes.STATUS_HACKING)) {
            return;
        }

        if (myStatusManager.isStatusActivate(StatusRes.STATUS_BACK_ATTACK)) {
            return;
        }

        isCrush = true;
        crushDirection = direction;
        knockBackPwr = kbp;
        if (MainCharStat.getInstance().myCurrHP > 0)
            Status = (int)GlobalRes.PLAYER_STATUS.AIRBORNE;
        hurtTimer = 0.1f;
        myAnim.Play(koAnimation.name, PlayMode.StopAll);
        gameObject.layer = LayerMask.NameToLayer(GlobalRes.LAYER_DEATH);

        playHitSound(true);

    }

    protected virtual void statusProcess() {

        if (Status == (int)GlobalRes.PLAYER_STATUS.DIE) {
            return;
        }

        for (int i = myStatusManager.myActiveStatusList.Count - 1; i >= 0; i--) {
            StatusAttack s = (StatusAttack)myStatusManager.myActiveStatusList[i];
            if (!s.process()) {
                myStatusManager.myActiveStatusList.RemoveAt(i);
                myStatusValue[s.myType - 1] = 0f;
                if (s.myType == StatusRes.STATUS_TYPE_SPEED_BONUS || s.myType == StatusRes.STATUS_TYPE_SLOW) {
                    s.clearStatus();
                    updateSpeed();
                } else if (s.myType == StatusRes.STATUS_TYPE_ENHANCED_METABOLISM) {
                    s.clearStatus();
                    updateMaxHP();
                } else {
                    s.clearStatus();
                }
                statusEff[s.myType - 1] = null;
            }
        }
    }

    protected void enableMeleeEffectEmit() {
        string soundName = string.Empty;
        switch (myWeapon.myModelID) {
            case 1:
                soundName = "melee03";
                break;
            case 2:
                soundName = "Melee02b3";
                break;

            case 3:
                soundName = "Melee01";
                break;

            case 4:
                soundName = "Melee02b";
                break;

            case 5:
                soundName = "Melee01";
                break;

            case 6:
                soundName = "Melee02b3";
                break;
        }

        PlaySoundEffect(soundName);

        if (!meleeEffFlag)
            return;
        meleeEff.enableEmit(true);
    }

    protected void disableMeleeEffectEmit() {
        meleeEff.enableEmit(false);
    }

    void FixedUpdate()
    {
        myCharStat.myPlayingTime += Time.deltaTime;
        if (!myStatusManager.isStatusActivate(StatusRes.STATUS_ENHANCED_METABOLISM_NEGATIVE)) {
            if (myCharStat.skillEnhancedMetabolism > 0 && MainCharStat.getInstance().myCurrHP > 0 && MainCharStat.getInstance().myCurrHP < MainCharStat.getInstance().myMaxHP) {
                skillHPTimer += Time.deltaTime;
                float _healHP = MainCharStat.getInstance().myMaxHP*myCharStat.skillEnhancedMetabolism/10 * skillHPTimer;
                float _healHPUp = Mathf.Floor(_healHP);

                if (skillHPTimer >= 0.25f && _healHPUp > 0) {
                    float _hhtRemain = _healHPUp * skillHPTimer / _healHP;
                    if (MainCharStat.getInstance().myCurrHP + _healHPUp <= MainCharStat.getInstance().myMaxHP)	//if not Max HP
                        MainCharStat.getInstance().changeHP((int)_healHPUp);				
                    else
                        MainCharStat.getInstance().myCurrHP = MainCharStat.getInstance().myMaxHP;
					
                    skillHPTimer -= _hhtRemain;
                }
            }
        } else if (myStatusManager.isStatusActivate(StatusRes.STATUS_ENHANCED_METABOLISM_NEGATIVE)) {
            float _healHP1 = myStatusManager.getValuebyType(StatusRes.STATUS_TYPE_ENHANCED_METABOLISM_NEGATIVE)/10 * 0.25f;
            float _healHPUp1 = Mathf.Floor(_healHP1);
            hpRegTimer += Time.deltaTime;

            if (hpRegTimer >= 0.25f && _healHPUp1 > 0) {
                float _hhtRemain1 = _healHPUp1 * 0.25f / _healHP1;
                if (MainCharStat.getInstance().myCurrHP + _healHPUp1 <= MainCharStat.getInstance().myMaxHP) {
                    heal((int)_healHPUp1, 1);
                } else {
                    MainCharStat.getInstance().myCurrHP = MainCharStat.getInstance().myMaxHP;
                }
                hpRegTimer -= _hhtRemain1;
            }
        }
		
        if (myStatusManager.isStatusActivate(StatusRes.STATUS_PSIONIC_REGEN)) {
            int _psiON = (int)(myStatusManager.getValuebyType(StatusRes.STATUS_ENHANCED_MENTAL_IMPLANT) / 10);
            ppRegTimer += Time.deltaTime;
            if (ppRegTimer >= 1) {
                heal(_psiON, 2);
                ppRegTimer = 0;
            }
        }
		
	SkillAction();
		
        if (myCharController == null) {
            return;
        }

        if (Status == (int)GlobalRes.PLAYER_STATUS.DIE) {
            return;
        }

        statusProcess();

        myCharController.SimpleMove(new Vector3(0, -30, 0));
        setTargetRotation(mySavedRotation);

        if (Status == (int)GlobalRes.PLAYER_STATUS.HIT) {
            if (hurtTimer > 0 ) {
                hurtTimer -= Time.deltaTime;
                if (hurtTimer <= 0) {
                    gameObject.layer = LayerMask.NameToLayer(GlobalRes.LAYER_PLAYER);
                    Status = (int)GlobalRes.PLAYER_STATUS.IDLE;
                    resetStatus();
                }
            }
        }

        if (Status == (int)GlobalRes.PLAYER_STATUS.AIRBORNE) {
            if (hurtTimer > 0 && isAbleKoFlag) {
                hurtTimer -= Time.deltaTime;
                if (hurtTimer <= 0 && isAbleKoFlag) {
                    isAbleKoFlag = false;
					
                    getUpAnime();
                }
            }
            if (myAnim.IsPlaying(koAnimation.name)) {
                if (koAnimation.time <= koAnimation.length * 0.4f) {
                    Game.getInstance().shakeCamera(GlobalRes.NORMAL_SHAKE_LV);
                }
                else if ( koAnimation.time >= koAnimation.length * 0.7f && isCrush) {
                    isCrush = false;
                }
            }		
			
			
        }
    }
	
    protected void startkoTimer() {
        if( Status == (int)GlobalRes.PLAYER_STATUS.DIE ) {
            HandleDie();
            return;
        }
        isAbleKoFlag = true;
        isCrush = false;
    }
	
    protected void koAnime() {
        if (myStatusManager.isStatusActivate(StatusRes.STATUS_BACK_ATTACK)) {
            return;
        }

        hurtTimer = 0.1f;
        myAnim.Play(koAnimation.name, PlayMode.StopAll);
        Status = (int)GlobalRes.PLAYER_STATUS.AIRBORNE;
        gameObject.layer = LayerMask.NameToLayer(GlobalRes.LAYER_DEATH);

        playHitSound(true);
    }

    protected void getUpAnime() {
        myAnim.Play(getupAnimation.name, PlayMode.StopAll);
    }
	
    protected void forceIdleAnime() {
        gameObject.layer = LayerMask.NameToLayer(GlobalRes.LAYER_PLAYER);
        Status = (int)GlobalRes.PLAYER_STATUS.IDLE;
        resetStatus();
    }

    protected void resetStatus()
    {
        isEnalbeFire = false;
        myCurrAnimID = AnimRes.ANIM_IDLE;
        idleAnim();
        currentAttIndex = 0;
        timer = 0f;
        myCurrAnimDuration = 0f;
        myAttackCoolDownDuration = 0f;
        haveNextAttack = false;
        enableMove = true;
    }

    private void attackObstacle()
    {
        foreach (Collider cd in myObstacleList)
        {
            GameObject ob = cd.gameObject;
            ob.SendMessage("getHit");
        }
    }

    private void attackProps()
    {
        foreach (Collider cd in myPropsList)
        {
            GameObject props = cd.gameObject;
            if (isInAttackArea(props.transform.position)) {
                props.SendMessage("getHit", GlobalRes.ATTACK_STATUS_ATTACK);		
            }
        }
    }

    private void attackEnemy()
    {
        AnimRes.AttackInfo attInfo = AnimRes.attInfoArray[((Weapon)myWeapon).myType - 1, currentAttIndex-1];
        foreach (Collider cd in myEnemyList)
        {
            GameObject enemy = cd.gameObject;

            if (enemy.tag.CompareTo("Enemy") == 0)
            {

                Enemy eClass = cd.gameObject.GetComponent<Enemy>();
                if (!eClass)
                {
                    return;
                }
                if (eClass.getIsDie())
                {
                    continue;
                }

                Vector3 vEnemy = cd.gameObject.transform.position;
                Vector2 posEnemy = new Vector2(vEnemy.x, vEnemy.z);
                Vector2 posPlayer = new Vector2(transform.position.x, transform.position.z);
                float radius = Vector2.Distance(posEnemy, posPlayer);
                if (isInAttackArea2(cd.gameObject.transform.position, eClass.radius))
                {
                    // miss
                    if (isAttackMiss())
                    {
                        myCharStat.myMissTimer++;
                        eClass.runMissEvent();
                        return;
                    }


                    Vector3 direct = calAngle(cd.gameObject.transform.position, radius);
                    direct.y = attInfo.upPwr / 2;

                    int kbpwr = myWeapon.myKBPwr;
                    Vector3 midRes = direct * 4000f * (kbpwr * attInfo.bounsKBpwr) * cd.gameObject.GetComponent<Rigidbody>().mass / 70f;
                    bool skipEvade = false;
                    bool bounsKB = false;
                    bool isBlock = eClass.isBlockMeleeEffect();

                    if (currentAttIndex == AnimRes.ATTACK_ANIM_NUM && !isBlock)
                    {
                        if (((Weapon)myWeapon).myModelID != 4) {
                            skipEvade = true;
                        } else {
                            midRes = midRes / 100f;
                            bounsKB = true;
                        }
                    }

                    // att
                    int dmg = calMeleeDmg(eClass);
                    bool myHitR = eClass.getHit(skipEvade, dmg, GlobalRes.ATTACK_STATUS_ATTACK, gameObject);
                    if (myHitR && currentAttIndex == AnimRes.ATTACK_ANIM_NUM && !isBlock && ((Weapon)myWeapon).myModelID == GlobalRes.WEAPON_MODEL_MELEE_MEAT_CLEAVER) {
                        midRes = midRes / 2;
                        if (((Weapon)myWeapon).myForm == 1) {
                            eClass.addStatus(StatusRes.STATUS_SLOW1);	//slow
                        } else {
                            eClass.addStatus(StatusRes.STATUS_BURN1);	//burn
                        }
                    }

                    if (eClass.curHp <= 0) {
                        restoreMyPP();
                        int eEPClass = eClass.getWeaponExp();
                    }
					
                    if (myHitR) {
                        Vector3 effPos = new Vector3(eClass.gameObject.transform.localPosition.x, eClass.gameObject.transform.localPosition.y + eClass.radius, eClass.gameObject.transform.localPosition.z);
                        EffectManager.getInstance().createEffectAtPoint("eff-hit-melee01", effPos, 0.5f);
                        int effSoundID = ((Weapon)myWeapon).myModelID;
                        string effSound = null;
                        if (effSoundID == GlobalRes.WEAPON_MODEL_MELEE_MEAT_CLEAVER) {
                            effSound = GlobalRes.WEAPON_SOUND_MELEE_HIT01;
                        } else if (effSoundID == GlobalRes.WEAPON_MODEL_MELEE_DOUBLE_SWORD) {
                            effSound = "Melee06b";
                        } else if (effSoundID == GlobalRes.WEAPON_MODEL_MELEE_HEAVY_BLADE_FAST) {
                            effSound = GlobalRes.WEAPON_SOUND_MELEE_HIT01;
                        } else if (effSoundID == GlobalRes.WEAPON_MODEL_MELEE_HEAVY_BLADE_SLOW) {
                            effSound = GlobalRes.WEAPON_SOUND_MELEE_HIT03;
                        } else if (effSoundID == GlobalRes.WEAPON_MODEL_MELEE_BAT) {
                            effSound = "Melee06";
                        } else if (effSoundID == GlobalRes.WEAPON_MODEL_MELEE_BLADE) {
                            effSound = GlobalRes.WEAPON_SOUND_MELEE_HIT03;
                        }

                        SoundManager.getInstance().PlaySoundEffect(effSound, transform.position);

                        if (myCharStat.isPosionAttack()) {
                            eClass.addStatus(StatusRes.STATUS_POIS1);
                        }

                        if (myCharStat.isStunAttack()) {
                            eClass.addStatus(StatusRes.STATUS_STUN);
                        }
                        if (bounsKB) {
                            if (((Weapon)myWeapon).myForm == GlobalRes.WEAPON_FORM_SWORD && !isBlock) {
                                int rateTrip = GlobalRes.m_rand.Next(1, 100);
                                if (rateTrip <= 70) {
                                    eClass.forceHitAnimation();
                                }
                            }
                        } else {

                            if (eClass.curHp <= 0 && currentAttIndex != AnimRes.ATTACK_ANIM_NUM) {
                                eClass.addForceToMe(midRes.normalized*GlobalRes.ForceRateKoEnemy);
                            } else {
                                eClass.addForceToMe(midRes);
                            }

                            if (currentAttIndex == AnimRes.ATTACK_ANIM_NUM) {
                                eClass.setCanKB(false);
                            }
                        }
                    }
                }
            }
        }
    }

    public virtual int calMeleeDmg(Enemy eClass)
    {
        Weapon eqWp = (Weapon)eqList[UIInventory.UI_MELEE];
        float bounsATK = myCharStat.getBonusMeleeDamage(GlobalRes.RACE_NORMAL, GlobalRes.DEBUFF_ALL);
        float comboManiac = 1;
        if (skillCMLV > 0) {
            comboManiac = 1f + myCharStat.skillComboManiacAtt[skillCMLV];
        }
        MeleeRateRes.MeleeRateInfo attInfo = MeleeRateRes.getInstance().getClassInfoByModelAndForm(eqWp.myModelID, eqWp.myForm);
        float rate = 0;
        if (currentAttIndex == 0)
            rate = attInfo.myRate[2];
        else
            rate = attInfo.myRate[currentAttIndex - 1];

        int wpDmg = eqWp.getWeaponDmg();
        int result = (int)(wpDmg * (1 + bounsATK) * rate);

        if (myStatusManager.isStatusActivate(StatusRes.STATUS_CALM_DOWN) ||
            myStatusManager.isStatusActivate(StatusRes.STATUS_HACKING) ||
            myStatusManager.isStatusActivate(StatusRes.STATUS_OPTIC_CAMO)) {

            float mentalATK = 0f;
            float SKill17M = 1f;
            float OCaddAtk = 1f;


            if (myStatusManager.isStatusActivate(StatusRes.STATUS_CALM_DOWN))
                mentalATK = myStatusValue[StatusRes.STATUS_TYPE_CALM_DOWN - 1];
            else
                mentalATK = 0f;

            if (myStatusManager.isStatusActivate(StatusRes.STATUS_HACKING))
                SKill17M = skillAdrenalinShot;
            else
                SKill17M = 1f;

            if (myStatusManager.isStatusActivate(StatusRes.STATUS_OPTIC_CAMO))
                OCaddAtk = 1f + SkillOCaddAtk / 100;
            else
                OCaddAtk = 1f;

            result = (int)(result * (1f + mentalATK) * SKill17M * comboManiac * OCaddAtk);
        }


        if (GlobalRes.m_rand.Next() % 50 <= myCharStat.getMeleeCriticalChance(GlobalRes.RACE_NORMAL, GlobalRes.DEBUFF_ALL))
        {
            result = (int)(result * (1 + myCharStat.getBonusCriticalDamage(GlobalRes.RACE_NORMAL)) * comboManiac);
            eClass.isdmgCritical = true;
        }

        if (MainCharStat.getInstance().myCharName.CompareTo("QaTester") == 0 && Game.getInstance().isCheat) {
            result *= 100;
        }

        return result;
    }

    public virtual int calRangeDmg(Bullet bClass)
    {
        Weapon eqWp = (Weapon)eqList[UIInventory.UI_RANGE];
        int wpDmg = eqWp.getWeaponDmg();
        if (myStatusManager.isStatusActivate(StatusRes.STATUS_ADRENALIN_SHOT) ||
            myStatusManager.isStatusActivate(StatusRes.STATUS_OPTIC_CAMO)) {

            float mentalATK = 0f;
            float OCaddAtk = 1f;

            if (myStatusManager.isStatusActivate(StatusRes.STATUS_ADRENALIN_SHOT))
                mentalATK = myStatusValue[StatusRes.STATUS_TYPE_ADRENALIN_SHOT - 1];
            else
                mentalATK = 0f;

            if (myStatusManager.isStatusActivate(StatusRes.STATUS_OPTIC_CAMO))
                OCaddAtk = 1f + SkillOCaddAtk / 100;
            else
                OCaddAtk = 1f;

            wpDmg = (int)(wpDmg * (1f + mentalATK) * OCaddAtk);
        }

        Debug.Log("Chance "+myCharStat.getRangeCriticalChance(GlobalRes.RACE_NORMAL, GlobalRes.DEBUFF_ALL));
        if (GlobalRes.m_rand.Next(1, 100) <= myCharStat.getRangeCriticalChance(GlobalRes.RACE_NORMAL, GlobalRes.DEBUFF_ALL))
        {
            wpDmg = (int)(wpDmg * (1 + myCharStat.getBonusCriticalDamage(GlobalRes.RACE_NORMAL) + myCharStat.SkillDeadlyDamage));
            bClass.isCritical = true;
        }

        if (MainCharStat.getInstance().myCharName.CompareTo("QaTester") == 0 && Game.getInstance().isCheat) {
            wpDmg *= 100;
        }

        return wpDmg;
    }

    protected virtual int calSkillDmg(int skillDmg) {
        int _sDmg = skillDmg + myCharStat.getBonusMentalDamage(GlobalRes.RACE_NORMAL);
        return _sDmg;
    }

    private Vector3 calAngle(Vector3 targetPos, float radius)
    {
        float x = targetPos.x - gameObject.transform.position.x;
        float z = targetPos.z - gameObject.transform.position.z;
        return new Vector3(x / radius,0,z / radius);
    }

    void OnControllerColliderHit(ControllerColliderHit hit)
    {
        Rigidbody body = hit.collider.attachedRigidbody;
        if (hit.gameObject.tag.CompareTo("Enemy") == 0)
        {
            Enemy enemy = hit.gameObject.GetComponent<Enemy>() as Enemy;
            if (body != null && enemy != null && !body.isKinematic && enemy.myType == GlobalRes.CHAR_TYPE_GROUND)
            {
                Vector3 pushDir = new Vector3(hit.moveDirection.x, 0, hit.moveDirection.z);
                body.velocity = pushDir * GlobalRes.PUSH_FORCE;

            }
        }
    }

    protected virtual int calGetHitDmg(int dmg)
    {
        int dmgTreated = dmg;
        return dmgTreated;
    }


    // new Miss method
    protected virtual bool isEvade()
    {
        return GlobalRes.m_rand.Next() % 100 <= myCharStat.getDodgeChance(GlobalRes.RACE_NORMAL, GlobalRes.DEBUFF_ALL);
    }
    protected virtual void evadeEvent()
    {
    }

    public virtual bool isAttackMiss() {
        if (myStatusManager.isStatusActivate(StatusRes.STATUS_INVISIBLE)) {
            if (GlobalRes.m_rand.Next() % 100 <= myStatusManager.getValuebyType(StatusRes.STATUS_TYPE_INVISIBLE) * 100)
                return true;
        }
        return false;
    }

    public bool getHit(Vector3 direction, int dmg, bool isMentalAttack) {

        if (myStatusManager.isStatusActivate(StatusRes.STATUS_INVINCIBLE)) {
            return false;
        }

        if (playingSpSkill == true && PSkill04 == true)
            return false;

        if (myStatusManager.isStatusActivate(StatusRes.STATUS_HACKING)) {
            return false;
        }

        if (Status == (int)GlobalRes.PLAYER_STATUS.AIRBORNE ||
            Status == (int)GlobalRes.PLAYER_STATUS.GETUP) {
            return false;
        }

        if (isEvade() && !isMentalAttack)
        {
            evadeEvent();

            Game.getInstance().setFloatMessage("Miss", transform.position + new Vector3(0, 3, 0), new Color(0.8f, 0.8f, 0.8f, 1), GlobalRes.FONT_SIZE);
            return false;
        }

        if (myWeapon.myType == ItemRes.RANGE_CANNON) {
            BBLaserIsShort = false;
            checkisGetHit = true;
            isEnalbeRotate = true;
            getInstance().setEnableMove();
        } else if (myWeapon.myType == ItemRes.RANGE_ROCKETGUN) {
            if (Gun012IsFire) {
                Gun012IsFire = false;
                enablefire012Gun = 0;
                setEnableMove();
            }
        }

        int resDmgM = 0;

        meleeEff.enableEmit(false);
        if (isMentalAttack)
        {
            resDmgM = (int)((1 - myCharStat.getEquipMentalResist()) * dmg - myCharStat.getMentalReduce());
            Debug.Log("Damage: " + dmg + " Res: " + myCharStat.getEquipMentalResist() + " Reduce: " + myCharStat.getMentalReduce());
            Debug.Log(resDmgM);
        }
        else
        {
            resDmgM = (int)((1 - myCharStat.getEquipPhysicalResist()) * dmg - myCharStat.getPhysicalReduce());
        }
		
        if (myStatusManager.isStatusActivate(StatusRes.STATUS_OPTIC_CAMO)) {
            resDmgM = (int)(resDmgM * (1 + SkillOCaddDef));
        }
		
#if UNITY_EDITOR
#else
        resDmgM = Mathf.Max(resDmgM, 1); 
#endif

        if (MainCharStat.getInstance().myCharName.CompareTo("DevTester") == 0 && Game.getInstance().isCheat && MainCharStat.getInstance ().myClassID == GlobalRes.CLASS_SURVIVOR_ID) {
            resDmgM = 0;
            Game.getInstance().setFloatMessage("Block!", transform.position + new Vector3(0, 3, 0), new Color(0.8f, 0.8f, 0.8f, 1), GlobalRes.FONT_SIZE);
            return false;
        }

        if (myCharStat.changeHP(-resDmgM))
        {
            Status = (int)GlobalRes.PLAYER_STATUS.DIE;
            myAnim.Play(koAnimation.name, PlayMode.StopAll);
            return true;
        }


        if (resDmgM > 0)
            EffectManager.getInstance().createDamageTextPlayer(transform.position + new Vector3(0, 1.5f, 0), resDmgM, gameObject);

        mainMenuClass.runHitEffect2((float)myCharStat.myCurrHP / (float)myCharStat.myMaxHP);

        if (playingSpSkill)
            StopPlaySpSkillByGetHit();
        if (isCrush && !myStatusManager.isStatusActivate(StatusRes.STATUS_BACK_ATTACK)) {
            Status = (int)GlobalRes.PLAYER_STATUS.AIRBORNE;
        } else if (resDmgM >= MainCharStat.getInstance().getHP(GlobalRes.RACE_ALL, GlobalRes.DEBUFF_ALL) / 5.0f) {
            resetAttackAction();
            if (myWeapon.myCategory == ItemRes.ITEM_RANGE) {
                myAnim[koAnimation.name].layer = GlobalRes.LAYER_HIT;
                myAnim[koAnimation.name].weight = GlobalRes.HIT_WEIGHT;
            } else {
                myAnim[koAnimation.name].layer = 0;
                myAnim[koAnimation.name].weight = 0;
            }

            koAnime();
        } else if (resDmgM >= MainCharStat.getInstance().getHP(GlobalRes.RACE_ALL, GlobalRes.DEBUFF_ALL) / 20.0f) {
            resetAttackAction();
            hurtTimer = hitAnimation.length;
			
            if (!myStatusManager.isStatusActivate(StatusRes.STATUS_BACK_ATTACK) && Status != (int)GlobalRes.PLAYER_STATUS.HIT) {
                myAnim.Play(hitAnimation.name, PlayMode.StopAll);
                Status = (int)GlobalRes.PLAYER_STATUS.HIT;

                playHitSound(false);
            }

        }
        return true;
    }

    void playHitSound (bool isCrush) {
        string soundName = "Char04";
        if( MainCharStat.getInstance().myClassID == GlobalRes.CLASS_PIONEER_ID ) {
            if( isCrush ) {
                soundName = "Char05";
            } else {
                soundName = "Char04";
            }
        } else {
            if( isCrush ) {
                soundName = "Char09";
            } else {
                soundName = "Char08";
            }
        }

        PlaySoundEffect(soundName);
    }

    private void resetAttackAction()
    {
        timer = 0f;
        myCurrAnimDuration = 0f;
        currentAttIndex = 0;
        hitAnimation.time = 0;
        haveNextAttack = false;
        isEnalbeFire = false;
    }


    private bool isInAttackArea(Vector3 targetPos)
    {
        float x = targetPos.x - gameObject.transform.position.x;
        float z = targetPos.z - gameObject.transform.position.z;
        float degreeTarget = 0;

        AnimRes.AttackInfo attInfo = AnimRes.attInfoArray[((Weapon)myWeapon).myType - 1, currentAttIndex - 1];
        float L_angle = attInfo.L_angle;
        float R_angle = attInfo.R_angle;


        degreeTarget = Mathf.Atan2(x, z) * Mathf.Rad2Deg;


        float degreePlayer = gameObject.transform.eulerAngles.y;
        degreePlayer -= 90;
        if (degreePlayer < 0)
        {
            degreePlayer += 360;
        }
        if (degreePlayer > 180)
        {
            degreePlayer -= 360;
        }

        float subDegree = degreeTarget - degreePlayer;
        if (subDegree < 0)
        {
            subDegree += 360;
        }

        if (subDegree > 180)
        {
            subDegree -= 360;
        }

        if (subDegree >= -L_angle && subDegree <= R_angle)
        {
            return true;
        }

        return false;
    }

    private bool isInAttackArea2(Vector3 targetPos, float radius)
    {
        float x = targetPos.x - gameObject.transform.position.x;
        float z = targetPos.z - gameObject.transform.position.z;
        float degreeTarget = 0;

        AnimRes.AttackInfo attInfo = AnimRes.attInfoArray[myWeapon.myType - 1, currentAttIndex - 1];
        float L_angle = attInfo.L_angle;
        float R_angle = attInfo.R_angle;


        degreeTarget = Mathf.Atan2(x, z) * Mathf.Rad2Deg;


        float degreePlayer = gameObject.transform.eulerAngles.y;
        degreePlayer -= 90;
        if (degreePlayer < 0)
        {
            degreePlayer += 360;
        }
        if (degreePlayer > 180)
        {
            degreePlayer -= 360;
        }

        float subDegree = degreeTarget - degreePlayer;
        if (subDegree < 0)
        {
            subDegree += 360;
        }

        if (subDegree > 180)
        {
            subDegree -= 360;
        }

        if (subDegree >= -L_angle && subDegree <= R_angle)
        {
            return true;
        }

        float degreeND = 0;

        float degree1 = degreePlayer - L_angle;
        float degree2 = degreePlayer + R_angle;


        if (degreeTarget >= degreePlayer)
        {
            degreeND = degree2;
        }
        else
        {
            degreeND = degree1;
        }

        float x1 = 0, y1 = 0;

        AnimRes.AttackInfo wpInfo = AnimRes.attInfoArray[((Weapon)myWeapon).myType - 1, currentAttIndex - 1];

        x1 = (myWeapon.myMaxRange + wpInfo.bounsRange) * Mathf.Sin(Mathf.Deg2Rad * degreeND) + gameObject.transform.position.x;
        y1 = (myWeapon.myMaxRange + wpInfo.bounsRange) * Mathf.Cos(Mathf.Deg2Rad * degreeND) + gameObject.transform.position.z;

        float rQuare = Mathf.Sqrt(Mathf.Pow(targetPos.x - x1, 2) + Mathf.Pow(targetPos.z - y1, 2));
        if (rQuare <= radius)
        {
            return true;
        }

        x1 = (myWeapon.myMaxRange + wpInfo.bounsRange) / 2f * Mathf.Sin(Mathf.Deg2Rad * degreeND) + gameObject.transform.position.x;
        y1 = (myWeapon.myMaxRange + wpInfo.bounsRange) / 2f * Mathf.Cos(Mathf.Deg2Rad * degreeND) + gameObject.transform.position.z;
        rQuare = Mathf.Pow(targetPos.x - x1, 2) + Mathf.Pow(targetPos.z - y1, 2);
        if (rQuare <= radius * radius)
        {
            return true;
        }
        return false;
    }

    public Item[] getEqItemList()
    {
        return eqList;
    }

    public void clearAllStatus() {
        myStatusManager.clearAllStatus();
        for (int i = 0; i < 23; i++) {
            EffectManager.getInstance().removeEff(statusEff[i]);
        }
    }

    public void addStatus(int statusID) {
        if (statusID <= 0) {
            return;
        }
        StatusRes.Status_Info sInfo = StatusRes.getInstance().getStatusInfoByID(statusID);

        if (playingSpSkill && PSkill04 == true && !sInfo.isBuff)
            return;

        if (sInfo.myType == StatusRes.STATUS_TYPE_REG_HP) {
            heal((int)sInfo.myValue, GlobalRes.HP_POTION);
            return;
        }
        if (sInfo.myType == StatusRes.STATUS_TYPE_REG_PP) {
            heal((int)sInfo.myValue, GlobalRes.PP_POTION);
            return;
        }
        if (sInfo.myType == StatusRes.STATUS_TYPE_CLEAR_BAD) {

            myStatusManager.clearBadStatus();
        } else {
            myStatusValue[sInfo.myType - 1] = sInfo.myValue;
            StatusAction(sInfo.myType);
            myStatusManager.addStatus(sInfo);
		
            addStatusEvent(sInfo);
        }
    }

    protected void StatusAction(int type) {

        switch (type) {
            case StatusRes.STATUS_TYPE_SPEED_BONUS: {
                    updateSpeed();
                }
                break;
            case StatusRes.STATUS_TYPE_BLIND: {
                }
                break;
            case StatusRes.STATUS_TYPE_MISS: {
                }
                break;
            case StatusRes.STATUS_TYPE_POISON: {
                    if (!myStatusManager.isStatusActivate(type)) {
                        myStatusPoisTimer = 0;
                    }
                }
                break;
            case StatusRes.STATUS_TYPE_BURN: {
                    if (!myStatusManager.isStatusActivate(type)) {
                        myStatusBurnTimer = 0;
                    }
                }
                break;
            case StatusRes.STATUS_TYPE_SLOW: {
                    updateSpeed();
                }
                break;
            case StatusRes.STATUS_TYPE_CALM_DOWN: {
                }
                break;
            case StatusRes.STATUS_TYPE_ADRENALIN_SHOT: {
                }
                break;
            case StatusRes.STATUS_TYPE_ENHANCED_METABOLISM: {
                    Hulking();
                }
                break;
            case StatusRes.STATUS_TYPE_INVINCIBLE: {
                }
                break;
            case StatusRes.STATUS_TYPE_ENHANCED_METABOLISM_NEGATIVE: {
                }
                break;
            case StatusRes.STATUS_TYPE_ENHANCED_MENTAL_IMPLANT: {
                }
                break;
        }
    }

    protected void Hulking() {
        myCharStat.updateMaxHP(myStatusValue[StatusRes.STATUS_TYPE_ENHANCED_METABOLISM - 1]);
    }

    public void updateMaxHP() {
        myCharStat.updateMaxHP(myStatusValue[StatusRes.STATUS_TYPE_ENHANCED_METABOLISM - 1]);
        if (myCharStat.myCurrHP > myCharStat.myMaxHP)
            myCharStat.myCurrHP = myCharStat.myMaxHP;
    }
	
    public void updateMaxPP() {
        myCharStat.updateMaxPP();
        if (myCharStat.myCurrPP > myCharStat.myMaxPP)
            myCharStat.myCurrPP = myCharStat.myMaxPP;
    }

    protected virtual void addStatusEvent(StatusRes.Status_Info sInfo) {
        addStatusEffect(sInfo);
    }

    public virtual void addStatusEffect(StatusRes.Status_Info sInfo) {
        if (sInfo.myType == 12) {
            return;
        }
        if (sInfo.myID == 56) {
            return;
        }

        if (statusEff[sInfo.myType - 1] != null) {
            EffectManager.getInstance().removeEff(statusEff[sInfo.myType - 1]);
            statusEff[sInfo.myType - 1] = null;
        }
		
        statusEff[sInfo.myType - 1] = EffectManager.getInstance().createEffectAtPoint("eff-debuff-" + sInfo.myName, transform.position, sInfo.myDuration);
        if (statusEff[sInfo.myType - 1] == null) {
            return;
        }	
        statusEff[sInfo.myType - 1].transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
        statusEff[sInfo.myType - 1].transform.parent = transform;
    }

    public void clearStatus(int statusType) {
        myStatusManager.clearStatus(statusType);
    }

    protected void updateSpeed() {
        myMoveSpeed = GlobalRes.MOVE_SPEED * (1f - myStatusValue[StatusRes.STATUS_TYPE_SLOW - 1]) * (1f + myStatusValue[StatusRes.STATUS_TYPE_SPEED_BONUS - 1]);
        runAnimation.speed = myMoveSpeed / GlobalRes.MOVE_SPEED;
    }
	
    public ArrayList getActiveStatusList() {
        return myStatusManager.myActiveStatusList;
    }

    public int getNumSurround()
    {
        Collider[] tcollider = Physics.OverlapSphere(transform.position + new Vector3(0, GlobalRes.GRID_SIZE, 0), GlobalRes.GRID_SIZE);
        return tcollider.Length;
    }

    public float bulletRange() {
        return myWeapon.BulletRange;
    }

    public string bullet() {
        return myWeapon.itemID;
    }

    public void setSceneObjectAction(SceneObject objClass) {
        myScreenObjClass = objClass;
        inActionArea = objClass.myType;
        if (myNoticeObj) {
            EffectManager.getInstance().removeEff(myNoticeObj);
            myNoticeObj = null;
        }
        myNoticeObj = EffectManager.getInstance().createEffectAtPoint("props-icon", transform.position, GlobalRes.EFF_FOREVER);
        NoticeEffect ne = myNoticeObj.GetComponent<NoticeEffect>();
        ne.attachTarget(gameObject, new Vector3(0, 2.3f, 0));
        SoundManager.getInstance().PlaySoundEffect("UI_07", transform.position);
    }

    public void disableSceneAction() {
        myScreenObjClass = new SceneObject();
        myScreenObjClass.myType = (int)GlobalRes.AREA_NONE;
        inActionArea = myScreenObjClass.myType;
        if (myNoticeObj) {
            EffectManager.getInstance().removeEff(myNoticeObj);
            myNoticeObj = null;
        }
    }

    public void doSceneObjectAction() {
        if (myScreenObjClass.myType == (int)GlobalRes.AREA_NONE)
            return;

        myScreenObjClass.doAction();
    }
	
    public void restoreMyPP() {
        myCharStat.updateMaxPP();
        if (myCharStat.myCurrPP < myCharStat.myMaxPP) {
			
            myCharStat.myCurrPP += (int)myCharStat.restorePP;
            if (myCharStat.myCurrPP > myCharStat.myMaxPP) {
                myCharStat.myCurrPP = myCharStat.myMaxPP;
            }
        }			
    }
	
    private void SkillAction() {
        if (playingSpSkill == false)
            return;
		

        playedSkill04();
        playedSkill01();
				
    }
	
    private void playedSkill04() {
        if (PSkill04 == false)
            return;
        if (skillTimer > 0) {
            skillTimer -= Time.deltaTime;
            crushDirection = gameObject.transform.right * 1.0f;
            knockBackPwr = skillTimer * 10;
            isCrush = true;
            setDisenableMove() ;
        }else {
            StopPlaySpSkill();
        }
    }
	
    private void playedSkill01() {
        if (PSkill01 == false)
            return;
		
        if (SetPSkill01Eff) {
            cloneSkill01Eff = EffectManager.getInstance().createEffectAtPoint("eff-skill01", gameObject.transform.position, skillTimer);
            SetPSkill01Eff = false;
        }
		
        if (cloneSkill01Eff) {
            cloneSkill01Eff.transform.position = gameObject.transform.position;
            cloneSkill01Eff.transform.rotation = gameObject.transform.rotation;
        }

        if (thinktimer > 0) {
            thinktimer -= Time.deltaTime;
        }else if (skillTimer > 0 && thinktimer <= 0) {
            skillTimer -= Time.deltaTime;
            if (canbemoving < 7) {
                crushDirection = gameObject.transform.right * -1;
                myCharController.Move(crushDirection);
                canbemoving++;
            }
        } else {
            myCharController.Move(Vector3.zero);
            StopPlaySpSkill();
        }
    }
	
    public void PlaySkill03ActionEff() {
        GameObject cloneANe = EffectManager.getInstance().createEffectAtPoint("eff-skill03", gameObject.transform.position, 1.3f);
        cloneANe.transform.rotation = gameObject.transform.rotation;
    }

    private void ActivateSkill1() {
		if (!cloneSkill01Eff) {
            return;
        }
		
        Skill1Effect s1E = cloneSkill01Eff.GetComponent<Skill1Effect>();
        Weapon eqWp1 = (Weapon)eqList[UIInventory.UI_MELEE];
        float bounsATK = myCharStat.getBonusMeleeDamage(GlobalRes.RACE_NORMAL, GlobalRes.DEBUFF_ALL);
        float mDmg = (int)(eqWp1.getWeaponDmg() * (1 + bounsATK));
        s1E.init(mDmg);
    }

    public void StopPlaySpSkillByGetHit() {
        playingSpSkill = false;
        setEnableMove();
        PSkill01 = false;
        PSkill04 = false;
		
        myAnim.Play(hitAnimation.name, PlayMode.StopAll);
        isCrush = false;
    }

    public void StopPlaySpSkill() {
        playingSpSkill = false;
        setEnableMove();
        PSkill01 = false;
        PSkill04 = false;

        myAnim.Play(idleAnimation.name, PlayMode.StopAll);
        isCrush = false;
    }
	
    public void PlaySkillAction(int skill) {
        if (playingSpSkill)
            return;
		
        if (myWeapon.myType == ItemRes.RANGE_CANNON) {
            BBLaserIsShort = false;
            checkisGetHit = true;
            isEnalbeRotate = true;
        }
		
        setDisenableMove();
        myAnim.Stop();
        resetAttackAction();
        resetAttack();
        string playId = "skill0" + skill;
        if (skill == 5) {
            playId = "skill0" + skill + "-start";
            CharacterControl.getInstance().enableSkill5();
        }
        myAnim.Play(playId, PlayMode.StopAll);
        playingSpSkill = true;

        if (playId == "skill04") {
            PSkill04 = true;
        }
        if (playId == "skill01") {
            PSkill01 = true;
            thinktimer = 0.3f;
            SetPSkill01Eff = true;
            canbemoving = 0;
        }
        if (playId == "skill03") {
            setDisenableMove();
        }
        skillTimer = myAnim[playId].length - thinktimer;
        timer = 0;
    }

    private void useSkill(int skillID) {
        if (playingSpSkill)
            return;
        myCharStat.mySkillManager.useSkillByID(skillID);
    }

    private void playingSkill5() {
        Status = (int)GlobalRes.PLAYER_STATUS.SKILL5_LOOP;
        myAnim.Play("skill05-loop");
    }

    public void endSkill5() {
        canDrawSatelliteCannon_notice = false;
        myAnim.Play("skill05-end");
        mySKill5Timer = myAnim["skill05-end"].length;
    }

    protected void skill5TimerEvent() {
        if (mySKill5Timer > 0) {
            mySKill5Timer -= Time.deltaTime;
            if (mySKill5Timer <= 0) {
                idleAnim();
                CharacterControl.getInstance().forceActivateAllSkill5();
            }
        }
    }

    private void skill5BackNormal() {
        idleAnim();
        Status = (int)GlobalRes.PLAYER_STATUS.IDLE;
        setEnableMove();
        playingSpSkill = false;
    }

    public virtual void PlaySoundEffect (string SoundEffectName) {
        SoundManager.getInstance().PlaySoundEffect(SoundEffectName, transform.position);
    }

    public void PlaySkill1Sound () {
        PlaySoundEffect("skill05");

        if( MainCharStat.getInstance().myClassID == GlobalRes.CLASS_PIONEER_ID ) {
            PlaySoundEffect("Char03");
        } else {
            PlaySoundEffect("Char07");
        }
    }

    private void playFootStep() {
        if(!isRuning ) {
            return;
        }
        PlaySoundEffect("Char01b");
    }
};
