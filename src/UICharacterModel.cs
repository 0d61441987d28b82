/*
 * Builds and poses a character preview. It fetches equipped item definitions from ItemRes by the
 * ids in MainCharStat's equipment list, or in a supplied list for armor and helm, loads their
 * models and reparents them onto named bones of this model. equipItem is the entry point for
 * weapons, helms and armor: armor parts are tracked in armorParts, the helm in helmObj, and
 * weapons in meleeObj/rangeObj, with myWeapon marking the one in hand. One of the init methods
 * must run first. OnGUI advances the idle clip while Time.timeScale is 0.
 */
using UnityEngine;
using System.Collections;

public class UICharacterModel : MonoBehaviour {

	private Animation myAnim = null;
	private AnimationState idleAnimation = null;
	
	/// <summary>
	/// Millisecond part (0–999) of the wall clock at the last OnGUI pass; a stored 0 makes the next
	/// dt 0.
	/// </summary>
	private float lastTime = 0;
	
	public Weapon myMelee;
	public Weapon myRange;
	
	/// <summary>
	/// Set by the first weapon equip; it decides whether equipItem attaches directly or first
	/// detaches the previous weapon.
	/// </summary>
	private bool isEquipedWeapon = false;
	
	private GameObject meleeObj = null;
	private GameObject rangeObj = null;
	
	/// <summary>
	/// Weapon in hand, assigned only inside equipItem; changeWeapon and changeWeaponByClick read
	/// it, so a weapon must have been equipped first.
	/// </summary>
	private Weapon myWeapon = null;
	
	public Armor myArmor;
	public Armor myHelm;
	private GameObject helmObj = null;
	
	private MeleeTrailEffect meleeEff;

	/// <summary>
	/// Hair meshes, indexed by MainCharStat.myHairIndex in refleshHair.
	/// </summary>
	public Transform[] myHairList = new Transform[3];

	/// <summary>
	/// Parts tagged "Armor" that attachOnePartEquipmentRecur has placed on bones; unEquipArmor
	/// destroys them together.
	/// </summary>
	private System.Collections.ArrayList armorParts = new System.Collections.ArrayList();

	private MainChar myChar;

	private int myHairIndex;
	private int myHairColorIndex;
	private int myClothIndex;

	public Renderer myMainRender;

	/// <summary>
	/// Set at the end of each init method; until then unEquipArmor does nothing and OnGUI does not
	/// animate.
	/// </summary>
	private bool myInitFlag = false;

	//initial the model
	public void init() {
		// Reads melee, ranged, armor and helm from MainCharStat and tints each definition with the
		// color its equipped entry stores at the item's mainColor index. It then equips helm,
		// weapon and armor in that order.
		idleAnimation = gameObject.animation["idle-melee01"];
		
		lastTime = System.DateTime.Now.Millisecond;
		
		myAnim = (Animation) gameObject.GetComponent(typeof(Animation));
		
		meleeEff = (MeleeTrailEffect)gameObject.GetComponent(typeof(MeleeTrailEffect));
		GameObject UIMenuObj = GameObject.FindGameObjectWithTag("ItemMenu");

		myChar = MainChar.getInstance();

		myMelee = (Weapon)ItemRes.getInstance().getItemById(MainCharStat.getInstance().getEqList()[UIInventory.UI_MELEE].itemID);
		myRange = (Weapon)ItemRes.getInstance().getItemById(MainCharStat.getInstance().getEqList()[UIInventory.UI_RANGE].itemID);

		myMelee.setitemColor(myChar.myCharStat.getEqList()[UIInventory.UI_MELEE].color[myMelee.mainColor]);
		myRange.setitemColor(myChar.myCharStat.getEqList()[UIInventory.UI_RANGE].color[myRange.mainColor]);

		// This local only picks which weapon to pass; the field is assigned inside equipItem.
		Weapon myWeapon = null;
		
		if(MainCharStat.getInstance().myWeaponCat == ItemRes.ITEM_MELEE) {
			myWeapon = (Weapon)myMelee;
		}
		else {
			myWeapon = (Weapon)myRange;
		}
		Armor curEqItem = MainCharStat.getInstance().getEqList()[UIInventory.UI_ARMOR] as Armor;
		Armor tempItem1 = (Armor)ItemRes.getInstance().getItemById(curEqItem.itemID);
		tempItem1.setitemColor(curEqItem.color[curEqItem.mainColor]);

		Armor curEqHelm = MainCharStat.getInstance().getEqList()[UIInventory.UI_HELM] as Armor;
		Armor tempItem2 = (Armor)ItemRes.getInstance().getItemById(curEqHelm.itemID);
		tempItem2.setitemColor(curEqHelm.color[curEqHelm.mainColor]);

		equipItem(tempItem2);
		equipItem(myWeapon);
		equipItem(tempItem1);

		myInitFlag = true;
	}

	//initial the model
	public void init2(int hairID, int hairColorID, int clothID, Item[] charEqList) {
		
		// Like init, but armor and helm come untinted from charEqList, the idle clip starts
		// playing at once, and the hair and cloth ids are only stored. Weapons still come from
		// MainCharStat.
		myHairIndex = hairID;
		myHairColorIndex = hairColorID;
		myClothIndex = clothID;

		idleAnimation = gameObject.animation["idle-melee01"];
		
		lastTime = System.DateTime.Now.Millisecond;
		
		myAnim = (Animation) gameObject.GetComponent(typeof(Animation));
		
		meleeEff = (MeleeTrailEffect)gameObject.GetComponent(typeof(MeleeTrailEffect));
		
		myMelee = (Weapon)ItemRes.getInstance().getItemById(MainCharStat.getInstance().getEqList()[UIInventory.UI_MELEE].itemID);
		myRange = (Weapon)ItemRes.getInstance().getItemById(MainCharStat.getInstance().getEqList()[UIInventory.UI_RANGE].itemID);
		
		Weapon myWeapon = myRange;
		
		if(MainCharStat.getInstance().myWeaponCat == ItemRes.ITEM_MELEE) {
			myWeapon = (Weapon)myMelee;
		}

		Armor armor = (Armor)ItemRes.getInstance().getItemById(charEqList[UIInventory.UI_ARMOR].itemID);
		
		Armor helm = (Armor)ItemRes.getInstance().getItemById(charEqList[UIInventory.UI_HELM].itemID);

		equipItem(helm);
		equipItem(myWeapon);
		equipItem(armor);
		
		myAnim.Play(idleAnimation.name);

		myInitFlag = true;
	}

	
	//initial the model
	public void init3(int hairID, int hairColorID, int clothID, Item[] charEqList) {
		
		// Same as init2 except that the idle clip is not played here; equipItem still crossfades
		// to it for the weapon and helm.
		myHairIndex = hairID;
		myHairColorIndex = hairColorID;
		myClothIndex = clothID;

		idleAnimation = gameObject.animation["idle-melee01"];
		
		lastTime = System.DateTime.Now.Millisecond;
		
		myAnim = (Animation) gameObject.GetComponent(typeof(Animation));
		
		meleeEff = (MeleeTrailEffect)gameObject.GetComponent(typeof(MeleeTrailEffect));
		
		myMelee = (Weapon)ItemRes.getInstance().getItemById(MainCharStat.getInstance().getEqList()[UIInventory.UI_MELEE].itemID);
		myRange = (Weapon)ItemRes.getInstance().getItemById(MainCharStat.getInstance().getEqList()[UIInventory.UI_RANGE].itemID);
		
		Weapon myWeapon = myRange;
		
		if(MainCharStat.getInstance().myWeaponCat == ItemRes.ITEM_MELEE) {
			myWeapon = (Weapon)myMelee;
		}
		
		Armor armor = (Armor)ItemRes.getInstance().getItemById(charEqList[UIInventory.UI_ARMOR].itemID);
		
		Armor helm = (Armor)ItemRes.getInstance().getItemById(charEqList[UIInventory.UI_HELM].itemID);
		
		equipItem(helm);
		equipItem(myWeapon);
		equipItem(armor);
		
		myInitFlag = true;
	}
	
	//update equipment
	public void updateEquipment() {
		// Destroys both weapon models, re-reads and re-tints both weapons from MainCharStat, and
		// picks the hand weapon from MainChar's current weapon category. The old armor parts and
		// helm are removed before the new ones are equipped.
		Destroy(myMelee.getModel());
		myMelee = (Weapon)ItemRes.getInstance().getItemById(MainCharStat.getInstance().getEqList()[UIInventory.UI_MELEE].itemID);
		myMelee.setitemColor(myChar.myCharStat.getEqList()[UIInventory.UI_MELEE].color[myMelee.mainColor]);
		
		Destroy(myRange.getModel());
		myRange = (Weapon)ItemRes.getInstance().getItemById(MainCharStat.getInstance().getEqList()[UIInventory.UI_RANGE].itemID);
		myRange.setitemColor(myChar.myCharStat.getEqList()[UIInventory.UI_RANGE].color[myRange.mainColor]);

		Weapon myWeapon = null;
		
		if(myChar.myWeapon.myCategory == ItemRes.ITEM_MELEE) {
			myWeapon = (Weapon)myMelee;
		}
		else {
			myWeapon = (Weapon)myRange;
		}
		
		unEquipArmor();
		
		Armor curEqItem = MainCharStat.getInstance().getEqList()[UIInventory.UI_ARMOR] as Armor;
		Armor tempItem1 = (Armor)ItemRes.getInstance().getItemById(curEqItem.itemID);
		tempItem1.setitemColor(curEqItem.color[curEqItem.mainColor]);
		
		unEquip(UIInventory.UI_HELM);
		Armor curEqHelm = MainCharStat.getInstance().getEqList()[UIInventory.UI_HELM] as Armor;
		Armor tempItem2 = (Armor)ItemRes.getInstance().getItemById(curEqHelm.itemID);
		tempItem2.setitemColor(curEqHelm.color[curEqHelm.mainColor]);

		equipItem(tempItem2);
		equipItem(myWeapon);
		equipItem(tempItem1);
	}

	public void equipArmor(Armor armor) {
		// Unity defers Destroy to the end of the frame, so the loop can still walk the model's
		// children. Each part reparented onto a bone has left the model and survives its
		// destruction. For each mapping entry, the name from the third '-' field onward must equal
		// myEquipmentName; for example "x-y-upper-arm" gives "upper-arm".
		GameObject equip = armor.getModel();

		Destroy(armor.getModel());

		for(int i=0; i < GameRes.EQUIPMENT_BONE_MAPPING_COUNT; i++) {
			GameRes.EQUIPMENT_BONE_MAPPING_INFO equipMapping = GameRes.EQUIPMENT_BONE_MAPPING_RES[i];
			foreach(Transform child in equip.transform){
				string[] expectString = child.gameObject.name.Split('-');
				// A child name with fewer than three fields ends the search for the current
				// mapping entry.
				if(expectString.Length < 3) {
					break;
				}
				
				string expectName = expectString[2];
				if(expectString.Length > 3) {
					for(int j = 3 ; j < expectString.Length ; j ++) {
						expectName += ("-"+expectString[j]);
					}
				}
				if(expectName.CompareTo(equipMapping.myEquipmentName) == 0){
					attachOnePartEquipmentRecur(gameObject, child.gameObject, equipMapping.myBoneName);
					// At most one child is attached per mapping entry.
					break;
				}
			}
		}
	}
	
	public void equipItem(Item item) {
		// Categories above ITEM_ARMOR are ignored. Categories 1 to ITEM_RANGE are weapons held at
		// "Bip001 R Hand"; ITEM_ARMOR goes through equipArmor and returns early; ITEM_HELM
		// attaches at "Bip001 Head" in the last branch.
		if(item.myCategory > ItemRes.ITEM_ARMOR) {
			return;
		}
		
		string boneName = "";
		GameObject equip = null;
		Item kind = item;
		if(item.myCategory <= ItemRes.ITEM_ARMOR) {
			kind.loadModel();
		}
		
		if(kind.myCategory > 0 && kind.myCategory <= ItemRes.ITEM_RANGE) {
			boneName = "Bip001 R Hand";
			Weapon w = (Weapon)kind;
			if(kind.myCategory == ItemRes.ITEM_MELEE) {
				idleAnimation = gameObject.animation["idle-melee01"];
			}
			else {
				idleAnimation = gameObject.animation["idle-gun01"];
			}
		}
		else {
			//change armor buffer to this item
			if(kind.myCategory == ItemRes.ITEM_ARMOR) {
				//add for stack two armor, but just remove the last one
				if(armorParts.Count > 0) {
					// The previous armor model is destroyed only when parts were recorded. Before
					// myInitFlag is set, unEquipArmor returns at once.
					Destroy(myArmor.getModel());
				}
				unEquipArmor();
				myArmor = null;
				myArmor = (Armor)kind;
				equipArmor(myArmor);
				
				return;
			}

			else if (kind.myCategory == ItemRes.ITEM_HELM) {
				// An existing helm object is destroyed first; refleshHair then applies hair and
				// helm visibility for the new helm.
				if(helmObj) {
					Destroy(helmObj);
					helmObj = null;
					myHelm = null;
				}
				
				boneName = "Bip001 Head";
				
				myHelm = (Armor)kind;
				helmObj = myHelm.getModel();
				refleshHair();
			}
		}

		if(kind.myCategory > 0 && kind.myCategory <= ItemRes.ITEM_RANGE) {
			if(kind.myCategory == ItemRes.ITEM_MELEE) {
				// The stored model for that slot is destroyed only if it differs from the new
				// item's model, so re-equipping the same weapon keeps its object.
				if(meleeObj != kind.getModel() && meleeObj) {
					Destroy(meleeObj);
					meleeObj = null;
				}
				myMelee = (Weapon)kind;
				meleeObj = kind.getModel();
			}
			else {
				if(rangeObj != kind.getModel() && rangeObj) {
					Destroy(rangeObj);
					rangeObj = null;
				}
				myRange = (Weapon)kind;
				rangeObj = kind.getModel();
			}

			//equip the weapon first time, if default, hide it
			if(isEquipedWeapon == false) {
				equip = kind.getModel();
				isEquipedWeapon = true;
				if(ItemRes.getInstance().isDefaultItem(kind)){
					idleAnimation = gameObject.animation["idle-melee01"];
					equip.renderer.enabled = false;
				}else {
					attachOnePartEquipmentRecur(gameObject, equip, boneName);
				}
			}
			else {
				GameObject de = myWeapon.getModel();
				de.transform.parent = null;
				de.transform.localPosition = new Vector3(0,0,0);
				de.transform.localRotation = new Quaternion(0,0,0,0);
				equip = kind.getModel();
				attachOnePartEquipmentRecur(gameObject, equip, boneName);
			}
			
			myWeapon = (Weapon)kind;
			//hide the default weapon
			if(ItemRes.getInstance().isDefaultItem(myWeapon)){
				idleAnimation = gameObject.animation["idle-melee01"];
				myWeapon.setRender(false);
			}else if(kind.myCategory == ItemRes.ITEM_RANGE) {
				idleAnimation = gameObject.animation["idle-gun01"];
			}
			
			//update effect
			if(myWeapon.myCategory == ItemRes.ITEM_MELEE) {
				meleeEff.init(null);
			}
			else {
				
			}
			
			myAnim.CrossFade(idleAnimation.name);
		}
		else {
			equip = kind.getModel();
			attachOnePartEquipmentRecur(gameObject, equip, boneName);
		}
		
		// runIdleAnimation also keeps a default weapon hidden.
		runIdleAnimation();
	}
	
	public void unEquip(int eqPartId) {
		// Only the helm slot is handled; other ids do nothing.
		if(eqPartId == UIInventory.UI_HELM) {
			if(helmObj) {
				Destroy(helmObj);
				helmObj = null;
				myHelm = null;
			}
		}
	}
	
	public void refleshHair() {
		// Every hair mesh is hidden, then the one at MainCharStat.myHairIndex (0–2 for three
		// entries) is shown, unless a visible helm has isShowHair false. With myVal_ShowHelmFlag
		// false the helm renderer is turned off and the hair always shows.
		myHairIndex = MainCharStat.getInstance().myHairIndex;
		for(int i = 0 ; i < myHairList.Length ; i++) {
			Transform hair = myHairList[i];
			hair.GetComponent<Renderer>().enabled = false;
		}
		if(Game.getInstance().myVal_ShowHelmFlag == false) {
			if(helmObj)
				myHelm.setRender(false);
			Transform newHair = myHairList[myHairIndex];
			newHair.GetComponent<Renderer>().enabled = true;
		}
		else {
			if(helmObj) {
				myHelm.setRender(true);
				Transform newHair = myHairList[myHairIndex];
				newHair.GetComponent<Renderer>().enabled = myHelm.isShowHair;
				
			}
			else {
				Transform newHair = myHairList[myHairIndex];
				newHair.GetComponent<Renderer>().enabled = true;
			}
		}
	}

	public void changeWeapon() {
		// Locked until tutorialCount reaches GlobalRes.TUTOR_WEAPON. The hand weapon is detached
		// to the scene root and the other of myMelee and myRange is equipped.
		if(MainCharStat.getInstance().tutorialCount < GlobalRes.TUTOR_WEAPON) {
			return;
		}
		GameObject de = myWeapon.getModel();
		if(myWeapon.myCategory == ItemRes.ITEM_MELEE) {
			de.transform.parent = null;
			de.transform.localPosition = new Vector3(0,0,0);
			de.transform.localRotation = new Quaternion(0,0,0,0);
			equipItem(myRange);
		}
		else {
			de.transform.parent = null;
			de.transform.localPosition = new Vector3(0,0,0);
			de.transform.localRotation = new Quaternion(0,0,0,0);
			equipItem(myMelee);
		}
	}
	
	public void changeWeaponByClick(int categoryID){
		// Does nothing if categoryID matches the hand weapon; otherwise changeWeapon swaps to the
		// other weapon, under the same tutorial lock.
		if(categoryID == myWeapon.myCategory){
			return;
		}
		changeWeapon();
	}
	
	//remove all armor parts
	public void unEquipArmor() {
		if(!myInitFlag)
			return;
		for(int i = 0 ; i < armorParts.Count ; i ++) {
			Destroy((GameObject)armorParts[i]);
		}
		armorParts.Clear();
	}
	
	private bool attachOnePartEquipmentRecur(GameObject character, GameObject equipmentPart, string boneName) {
		// Searches character's descendants depth-first, not character itself, for a transform
		// named boneName, and reparents the part there with local position zeroed. The part's tag
		// decides whether it is recorded in armorParts or helmObj. Returns true at the first
		// match, and false when none is found or the part is null.
		if(equipmentPart == null){
			Debug.Log("noItemFound");
			return false;
		}
		
		foreach(Transform child in character.transform){
			if(child.gameObject.name.CompareTo(boneName) == 0){
				equipmentPart.transform.parent = child;
				//all reset to original cordinate
				equipmentPart.transform.localPosition = new Vector3(0,0,0);
				equipmentPart.transform.localRotation = new Quaternion(0,0,0,0);
				if(equipmentPart.tag.CompareTo("Armor") == 0) {
					armorParts.Add(equipmentPart);
				}
				else if(equipmentPart.tag.CompareTo("Helmet") == 0) {
					helmObj = equipmentPart;
				}
				return true;
			}
			bool flag = attachOnePartEquipmentRecur(child.gameObject, equipmentPart, boneName);
			if(flag == true)
				return flag;
		}
		return false;
	}
	
	private void runIdleAnimation() {
		myAnim.CrossFade(idleAnimation.name);
		
		//default weapon stays hidden
		if(isEquipedWeapon){
			if(ItemRes.getInstance().isDefaultItem(myWeapon)){
				myWeapon.setRender(false);
			}
		}
	}
	
	public void destory() {
		// Helm and armor parts hang under bones of this object and are destroyed with it; both
		// weapon objects are destroyed explicitly because one may sit at the scene root.
		Destroy(rangeObj);
		Destroy(meleeObj);
		Destroy(myArmor.getModel());
		Destroy(gameObject);
	}

	void OnGUI() {
		//play anim, with currentIndex
		if(!myInitFlag)
			return;
		// Animations driven by scaled time stand still while Time.timeScale is 0, so this steps
		// the idle clip by wall-clock time instead. Each OnGUI pass adds only the time since the
		// previous pass.
		if(Time.timeScale != 0)
			return;

		float dt = 0;
		
		if(lastTime != 0) {
			// DateTime.Now.Millisecond is the 0–999 part of the current second, so a negative
			// difference has 1000 added: last 950 and now 30 give −920 + 1000 = 80 ms, which is
			// 0.08. Gaps are measured modulo one second.
			dt = System.DateTime.Now.Millisecond - lastTime;
			if(dt < 0)
				dt += 1000;
			dt = dt / 1000;
		}
		
		lastTime = System.DateTime.Now.Millisecond;
		
		if(myAnim == null || idleAnimation == null)
			return;
		
		// Play is issued on every pass so the clip is active before normalizedTime is moved.
		myAnim.Play(idleAnimation.name);
		
		if(idleAnimation == null)
			return;
		
		float time = idleAnimation.time;
		idleAnimation.normalizedTime += dt;
	}
}
