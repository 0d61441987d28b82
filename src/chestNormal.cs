/*
 * Breakable chest prop that, once opened, fades out, flags itself for deletion and spawns one
 * drop. The drop is coins with a probability of moneyChance percent, and otherwise an item from
 * loot pack packageID. The chest opens when its HP reaches zero through the Props hit path, or
 * when it is struck by a rigidbody moving faster than 10 units per second. A stage and item pair
 * is recorded in MainCharStat, so a chest already looted flags itself for deletion on Start.
 */
using UnityEngine;
using System;

public class ChestNormal : Props {

	public int moneyChance;
	public int myDropItemID;
	public int myDropItemStage;
	public int myWeaponMaxLevel;
    public int packageID = 1;

	string [] myBoxType = {"Chest A(Clone)","Chest B(Clone)","Chest C(Clone)"};

	bool isItemDroped;

	void Start () {
		startInit();

		myHP = myMaxHP;

		myAnim = (Animation) (GetComponent("Animation"));
		myCurrAnim = PROPS_ANIM_IDLE;

		myCollider = GetComponent<Collider> ();
		myRadius = Mathf.Max (myCollider.bounds.extents.x, myCollider.bounds.extents.z);
		radius = 4.5f;

		init();
		
		// A chest whose drop was already recorded is flagged for deletion straight away.
		if(MainCharStat.getInstance().checkDropItem(myDropItemStage, myDropItemID)){
            myDeleteFlag = true;
        }
	}
	
	
	protected void chestOpenEvent(){
		SoundManager.getInstance().PlaySoundEffect("Melee07", transform.position );
		SoundManager.getInstance().PlaySoundEffect("BG_Props03c", transform.position );
		enableHit = false;
		startFade();
        dropItem();
        // isItemDroped is set after dropItem, so later openings, such as another fast collision,
        // spawn nothing more.
        myDeleteFlag = true;
		isItemDroped = true;
	}
	
	public override void handleDead(){
		chestOpenEvent();
	}

	protected virtual void dropItem(){
	
        if (isItemDroped)
        {
            return;
        }
        if (Game.getInstance().myGameStatus == Game.STATUS_PAUSE)
        {
            return;
        }

        int package = 0;
        int myDropPara1=0;
        string myDropPara2 = string.Empty;

        // Next()%100 gives a value from 0 to 99, so a moneyChance of 30 yields coins on 30 of
        // every 100 rolls.
        if ( GlobalRes.m_rand.Next()%100 < moneyChance)
        {
            otherSettingRes.OtherSetting_INFO settingInfo = otherSettingRes.getInstance().getOtherSettingInfo(1);
            package = DropItemManager.DROP_ITEM_TYPE_COIN;
            // The coin amount is the setting's base value plus 0 to 19.
            myDropPara1 = (GlobalRes.m_rand.Next() % 20) + settingInfo.mydropPara1;
        }
        else
        {
            package = DropItemManager.DROP_ITEM_TYPE_ITEM;

            LootPackRes.LootPack_INFO info = LootPackRes.getInstance().getLootPackInfo(packageID);
            if (info.myID != -1)
            {
                myDropPara2 = info.randomizeItem(0);
            }
            else
            {
                // An unknown loot pack spawns nothing, and the drop is not recorded.
                return;

            }
        }

        DropItem dropItem = DropItemManager.getInstance().createDropItem(package, transform.position, myDropPara2);
        dropItem.setDrop(package,myDropPara1, myDropPara2);
        if (myWeaponMaxLevel > 0)
        {
            dropItem.setLevel(myWeaponMaxLevel);
        }

        DropItemManager.getInstance().addItem(dropItem);
        MainCharStat.getInstance().SetDropItem(myDropItemStage, myDropItemID);

        // Counts the drop per chest kind by matching the instance name against the three clone
        // names.
        for (int i = 0; i < 3; i++)
        {
            if (gameObject.name.CompareTo(myBoxType[i]) == 0)
            {
                MainCharStat.getInstance().myBoxDropTimer[i]++;
            }
        }
	}
	
	void OnCollisionEnter(Collision collision) {
		if(Game.getInstance().myGameStatus == Game.STATUS_PAUSE){
			return;
		}
		
		if(collision.gameObject.tag.CompareTo("Terrain") == 0){
			return;	
		}

        if (collision.gameObject.rigidbody == null)
        {
            return;
        }
		
		if(collision.gameObject.rigidbody.velocity.magnitude > 10.0f){
			chestOpenEvent();		
		}
	}
}
