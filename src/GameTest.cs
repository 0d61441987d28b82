/*
 * Drives a test play session. It builds the stage, equips the main character, starts every
 * gameplay manager and picks the background music. Each fixed step it pulses the ambient light and
 * advances the managers in a set order, while Update handles input and camera follow or shake. It
 * also keeps a reusable pool of floating-text objects, measures frames per second, and can attach
 * equipment meshes onto bones by name. Awake must run before getInstance is used, and Start fills
 * the pool before init, so later float-text requests have objects to return.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameTest : MonoBehaviour 
{
	private SpawnPointManager mySpawnManager = new SpawnPointManager ();
	private PropsManager myPropsManager = new PropsManager ();
	private DropItemManager myDropItemManager = new DropItemManager ();
	private CharacterControl myCharacterControl = new CharacterControl ();
	private ObstacleManager myObstacleManager = new ObstacleManager ();
	private TriggerManager myTriggerManger = new TriggerManager ();
	private ScriptManager myScriptManager = new ScriptManager ();
	private QuestManager myQuestManager = new QuestManager();
	private Color myColor = new Color (0, 0, 0);

	public int FramesPerSec;
	public bool myInitFlag = false;
	/// <summary>
	/// Set in Awake, so getInstance returns null before any instance has awoken, and it returns the
	/// last instance that woke.
	/// </summary>
	private static GameTest _instance;

	private GameObject myTestColorChange;
	
	public GameObject[] floatingTextPool;
	public int myCurrentFloatTextIndex;
	
	private bool isLoadedPool = false;
	
	Color myAmbientColor;
	float colorValue;
	float colorIndex;
	
	private bool myShakeFlag = false;
	/// <summary>
	/// Counts down to the next toggle of myShakeFlag; every toggle resets it to 0.1 seconds.
	/// </summary>
	private float myShakeTimer = 0.01f;
	
	void Awake()
	{
		_instance = this;
	}

	public static GameTest getInstance()
	{
		return _instance;
	}

	void Start () 
	{
		Debug.Log ("Game Test Starting");
		isLoadedPool = false;

		StartCoroutine(FPS());

		// The loading bar is pushed to 100 percent before the pool and stage are built.
		UIInterface.getInstance ().myUILoading.setTargetPercentage (100);

		myInitFlag = false;
		
		LoadPool ();

		myAmbientColor = RenderSettings.ambientLight;
		colorIndex = 1f;
		
		AdvertisementManager.getInstance().setShowIconAds(false);
		AdvertisementManager.getInstance().setShowHouseAds(false);
		AdvertisementManager.getInstance().setShowDialogAds(false);
		
		Debug.Log ("Game Test Started");
		
		
		// The camera lookup has to happen before init, because init creates the character and
		// starts the managers that use it.
		Game.getInstance().searchCamera();
		init();
		
	}
	
	void LoadPool ()
	{
		// The pool has a fixed size of 20, and getCurrentFloatTextObj wraps at that same number.
		floatingTextPool = new GameObject[20];
		myCurrentFloatTextIndex = 0;
		
		GameObject g = GeneralResourceManager.getInstance().getBillBoardObject("TextInfoAnimate");
		
		for (int i=0; i<20; i++) 
		{
			floatingTextPool[i] = (GameObject)Instantiate (g, Vector3.zero, Quaternion.identity);
			floatingTextPool[i].SendMessage("init");
		}
		
		isLoadedPool = true;
	}
	
	/// <summary>
	/// Hands out pooled objects round-robin. After index 19 it wraps to 0, so the 21st call returns
	/// the first object again, possibly while it is still showing. The pool must be loaded first.
	/// </summary>
	public GameObject getCurrentFloatTextObj()
	{
		GameObject obj = floatingTextPool [myCurrentFloatTextIndex];
		
		myCurrentFloatTextIndex ++;
		
		if (myCurrentFloatTextIndex >= 20) {
			myCurrentFloatTextIndex = 0;
		}
		
		return obj;
	}
	
	public void init()
	{
		// myInitFlag is set only at the very end, so once init succeeds any later call returns at
		// once.
		if(myInitFlag)
		{
			return;
		}

		Game.getInstance ().myGameTestFlag = true;

		Game.getInstance ().createCharIntoStage ();
		
		for(int a = 0; a < 7; a++)
		{
			// Equips slots 0 to 6 in order, so the equipment list must hold at least seven
			// entries.
			MainChar.getInstance().equipItem(MainCharStat.getInstance().getEqList()[a]);
		}

		if(MainCharStat.getInstance().myWeaponCat == ItemRes.ITEM_MELEE)
		{
			MainChar.getInstance ().changeWeapon ();
		}

		MainCharStat.getInstance ().myCurrHP = MainCharStat.getInstance ().myMaxHP;
		MainCharStat.getInstance ().myCurrPP = MainCharStat.getInstance ().myMaxPP;
		//input of Control Interface
		myCharacterControl.myControlChar = MainChar.getInstance ();
		
		mySpawnManager.init ();
		myPropsManager.init ();
		myDropItemManager.init ();
		myCharacterControl.init ();
		myObstacleManager.init ();
		myScriptManager.init ();

		UIInterface.getInstance().gotoMainGame();
		
		myTriggerManger.init ();

		myQuestManager.init ();

		Game.getInstance ().setMenuEnableClick(true);

		// On stage 1 at quest start point 1, the melee and ranged items just equipped are removed,
		// menu clicks are disabled and the tutorial counter restarts.
		if (MainCharStat.getInstance ().myCurStageID == 1 && MainCharStat.getInstance().myQuestStartPoint == 1) {
			MainCharStat.getInstance ().unEquip (UIInventory.UI_MELEE);
			MainCharStat.getInstance ().unEquip (UIInventory.UI_RANGE);
			MainCharStat.getInstance ().setUnequip (true);
			Game.getInstance ().setMenuEnableClick(false);
			MainCharStat.getInstance ().tutorialCount = 0;
		}

		// Stages 1 to 3, 4 to 6 and 7 to 9 each get their own track. Any other stage ID keeps the
		// current track, and playBGM still runs.
		if (MainCharStat.getInstance ().myCurStageID <= 3) {
			BGMManager.getInstance().changeBGM("Snowland_b");
		} else if (MainCharStat.getInstance ().myCurStageID <= 6) {
			BGMManager.getInstance().changeBGM("Volcano_cave");
		} else if (MainCharStat.getInstance ().myCurStageID <= 9) {
			BGMManager.getInstance().changeBGM("Alien_ruins");
		}
		BGMManager.getInstance().playBGM();
		
		myInitFlag = true;
	}
	
	void FixedUpdate()
	{
		// colorValue sweeps between 0 and 1 at one tenth per second of fixed time, so each sweep
		// up or down takes 10 seconds. The ambient colour then drops by up to 0.25 of the grey
		// colour from its starting value.
		colorValue += colorIndex * Time.deltaTime / 10f;
		if (colorValue > 1f) {
			colorValue = 1f;
			colorIndex = -1f;
		} else if (colorValue < 0f) {
			colorValue = 0f;
			colorIndex = 1f;
		}

		RenderSettings.ambientLight = myAmbientColor - (new Color (0.25f, 0.25f, 0.25f) * colorValue);
		
		if(!myInitFlag)
		{
			return;
		}
		
		if (MainChar.getInstance () == null) {
			return;
		}

		mySpawnManager.EnHpBarprocess();
		
		// The gameplay step is skipped only when the game status is not normal and the camera
		// status is also nonzero; if either one holds its default, processing continues.
		if (Game.getInstance ().myGameStatus != Game.STATUS_NORMAL && MainCamera.getInstance().myStatus != 0) {
			return;
		}

		QuestManager.getInstance ().process ();
		
		if(MainChar.getInstance()!=null)
		{
			MainChar.getInstance().process();
		}

		EffectManager.getInstance ().process ();
		MainCharStat.getInstance ().mySkillManager.process ();

		mySpawnManager.process ();
		myPropsManager.process ();
		myDropItemManager.process ();
		Game.getInstance ().process ();
		myObstacleManager.process ();

		// Play time grows only on steps that reach this line, so paused or uninitialised frames
		// are not counted.
		MainCharStat.getInstance().myPlayTime += Time.deltaTime;
	}
	
	public void resetControl()
	{
		myCharacterControl.resetControl ();
	}
	
	void Update()
	{
		if(MainChar.getInstance()!=null)
		{
			myCharacterControl.processControlMainChar ();
			if (MainCamera.getInstance () != null) {
				if(Game.getInstance().getISEnableShakeCam())
				{
					// With shake enabled, the camera alternates every 0.1 seconds between shaking
					// and following the character. The first switch comes after 0.01 seconds.
					if (myShakeFlag) {
						Game.getInstance().shakeCamera(0);
					} else {
						MainCamera.getInstance ().followPos (MainChar.getInstance ().gameObject.transform.position);
					}
					
					if (myShakeTimer > 0) {
						myShakeTimer -= Time.deltaTime;
						
						if (myShakeTimer <= 0) {
							myShakeTimer = 0.1f;
							myShakeFlag = !myShakeFlag;
						}
					}
				}
				else
				{
					MainCamera.getInstance ().followPos (MainChar.getInstance ().gameObject.transform.position);
				}
			}
		}
		else
		{
			
		}
	}
	
	void OnGUI()
	{	
		myCharacterControl.drawTest ();
	}
	
	void attachEquipment(GameObject character, GameObject equipment)
	{
		
		// For each bone-mapping entry, finds the first direct child of the equipment with the
		// matching name and moves it onto the named bone. The break also stops the loop from going
		// on over a child list the move has just changed.
		for(int a =0; a < GameRes.EQUIPMENT_BONE_MAPPING_COUNT; a++)
		{
			GameRes.EQUIPMENT_BONE_MAPPING_INFO res = GameRes.EQUIPMENT_BONE_MAPPING_RES[a];
			
			foreach (Transform part in equipment.transform)
			{
				if(part.gameObject.name.CompareTo(res.myEquipmentName) == 0)
				{
					
					attachOnePartEquipmentRecur(character, part.gameObject, res.myBoneName);
					break;
				}
			}
		}
	}
	
	/// <summary>
	/// Searches the character hierarchy depth first. It returns true at the first bone whose name
	/// matches after reparenting the part there, and returns false if no bone in the subtree
	/// matches.
	/// </summary>
	bool attachOnePartEquipmentRecur(GameObject character, GameObject equipmentPart, string boneName)
	{
		
		foreach (Transform bone in character.transform)
		{
			if(bone.gameObject.name.CompareTo(boneName) == 0)
			{
				equipmentPart.transform.parent = bone;
				equipmentPart.transform.localPosition = new Vector3(0f, 0f, 0f);
				equipmentPart.transform.localRotation = new Quaternion(0f, 0f, 0f, 0f);
				
				return true;
			}
			else
			{
				bool Flag = attachOnePartEquipmentRecur (bone.gameObject, equipmentPart, boneName);
				
				if(Flag)
				{
					return Flag;
				}
			}
		}
		
		return false;
	}
	
	IEnumerator FPS ()
	{
		while (true) 
		{
			int lastFrameCount = Time.frameCount;
			float lastTime =  Time.realtimeSinceStartup;

			// Frames are counted over roughly 0.1 seconds of real time. For example, 6 frames in
			// 0.1 seconds gives 60.
			yield return new WaitForSeconds(0.1f);
			
			float timeSpan =  Time.realtimeSinceStartup - lastTime;
			int frameCount = Time.frameCount - lastFrameCount;
			FramesPerSec= Mathf.RoundToInt(frameCount / timeSpan);
		}
	}
	
	void OnDestroy()
	{
		// Clears the test-mode flag on Game that init set.
		Game.getInstance ().myGameTestFlag = false;
	}
}
