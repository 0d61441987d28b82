/*
 * Player inventory. myItemArray holds the Item objects, and myBagList holds the ordered unique IDs
 * of the items shown in the bag, capped by myMaxQuantity. New items get IDs from the myRegItemID
 * counter, and stackable items merge into existing stacks before taking a bag slot. State is
 * written to PreviewLabs.PlayerPrefs under keys built from GlobalRes.KEY_CHAR and the save slot.
 * init must run before any other call because it creates both lists. loadData must run before
 * LoadMyEqData, since equipment is restored by looking up saved IDs in myItemArray.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class Inventory
{    
	// ตัวเก็บ Item
    private ArrayList myItemArray;						// Data All Item in Bag
	public int myMaxQuantity;							// Max Slot of Bag
		
	public int id;										//ไม่รู้กำลังแก้ Eq เก่าอยู่รึป่าว
	/// <summary>
	/// addItem reads this once, marks the item as not new, and clears it.
	/// </summary>
	public bool isUnEquip;								// Check is item move from eq (like in shop full mystat)
	
	// Save Data
	private string myGameItemType;						// heavy Item Save
	private string myEqItemType;						// heavy Eq Save

    public float myEQEN;
    public bool myEQisOverHeat;
    public bool myWeaponType;
    public ArrayList myBagList;
    private int myChangeID;
	
    // สำหรับเก็บลำดับช่อง items ที่ใส่ equip ที่อยู่ในกระเป๋า
    public int[] myItemEq = new int[GlobalRes.INVENTORY_SLOT_COUNT]; // Index to EQ List
    /// <summary>
    /// IDs are handed out by pre-increment, so with the default of 7 the first registered item gets
    /// 8. An ID of 0 means not yet registered.
    /// </summary>
    public int myRegItemID = 7;							// Unique of Item

    public string[] myItemID = new string[GlobalRes.INVENTORY_SLOT_COUNT]; // Item ID of Item
    public float[] myItemColorR = new float[GlobalRes.INVENTORY_SLOT_COUNT];
    public float[] myItemColorB = new float[GlobalRes.INVENTORY_SLOT_COUNT];
    public float[] myItemColorG = new float[GlobalRes.INVENTORY_SLOT_COUNT];

    public int[] myLevel = new int[GlobalRes.INVENTORY_SLOT_COUNT];
    public int[] myMaxLevel = new int[GlobalRes.INVENTORY_SLOT_COUNT];
    public int[] myQuantity = new int[GlobalRes.INVENTORY_SLOT_COUNT];
    public int[] numOfBonus = new int[GlobalRes.INVENTORY_SLOT_COUNT];
    public int[] RareLevel = new int[GlobalRes.INVENTORY_SLOT_COUNT];
    public int[] myFamiliarity = new int[GlobalRes.INVENTORY_SLOT_COUNT];
    public int[] myNewItem = new int[GlobalRes.INVENTORY_SLOT_COUNT];

    /// <summary>
    /// Per-slot copies filled by GetItemData, indexed by unique ID. The second dimensions match the
    /// 6 requirements and 4 bonus entries that an item carries.
    /// </summary>
    public int[,] myBasicReq = new int[GlobalRes.INVENTORY_SLOT_COUNT, 6];
    public int[,] myBonusList = new int[GlobalRes.INVENTORY_SLOT_COUNT, 4];
    public float[,] myBonusValueList = new float[GlobalRes.INVENTORY_SLOT_COUNT, ItemBonusRes.myTotalItemBonus];

    public float[] myEN = new float[GlobalRes.INVENTORY_SLOT_COUNT];
    public bool[] myisOverHeat = new bool[GlobalRes.INVENTORY_SLOT_COUNT];

    public string[] myEqID = new string[GlobalRes.NUM_EQ];
    public float[] myEqColorR = new float[GlobalRes.NUM_EQ];
    public float[] myEqColorB = new float[GlobalRes.NUM_EQ];
    public float[] myEqColorG = new float[GlobalRes.NUM_EQ];
    public int[] myEqUnID = new int[GlobalRes.NUM_EQ];

    public int[] myEqLevel = new int[GlobalRes.NUM_EQ];
    public int[] myEqMaxLevel = new int[GlobalRes.NUM_EQ];
    public int[] myEqQuantity = new int[GlobalRes.NUM_EQ];
    public int[] myEqNumOfBonus = new int[GlobalRes.NUM_EQ];
    public int[] myEqRareLevel = new int[GlobalRes.NUM_EQ];
    public int[] myEqFamiliarity = new int[GlobalRes.NUM_EQ];

    public int[,] myEqBasicReq = new int[GlobalRes.NUM_EQ, 6];
    public int[,] myEqBonusList = new int[GlobalRes.NUM_EQ, 4];
    public float[,] myEqBonusValueList = new float[GlobalRes.NUM_EQ, ItemBonusRes.myTotalItemBonus];

    public Item[] MyeqList = new Item[GlobalRes.NUM_EQ];
    public bool[] IsLoadedMyEq = new bool[7];

    public int deleteSlot = -1;

    //--------------------------------------
    public Inventory()
    {
    }

    public void init()
    {
        // Creating new lists drops anything held before, so calling this after loading empties the
        // inventory.
        for (int i = 0; i < 4; i++)
        {
            IsLoadedMyEq[i] = false;
        }

        myItemArray = new ArrayList();
		myBagList = new ArrayList();
    }
    
    //--------------------------------------
    public void deleteItemData()
    {   
    }

    // --------------------------------------
    public void saveData(int slot)
    {
        // save bag
        PreviewLabs.PlayerPrefs.SetInt(GlobalRes.KEY_CHAR + slot + "_bagQuantity", myMaxQuantity);
        PreviewLabs.PlayerPrefs.SetInt(GlobalRes.KEY_CHAR + slot + "myRegItemID", myRegItemID);

        // MAX ARRAY
        PreviewLabs.PlayerPrefs.SetInt(GlobalRes.KEY_CHAR + slot + "_ItmArraySize", myItemArray.Count);
        for (int i = 0; i < myItemArray.Count; i++)
        {
            Item item = (Item)myItemArray[i];
            this.SaveItemData2(slot, item, i);
        }

        string bagString = string.Empty;
        for (int j = 0; j < myBagList.Count; j++)
        {
           int uid = (int)myBagList[j];
           // The bag is stored as comma-separated IDs, so a bag of 8, 12 and 9 becomes "8,12,9".
           // An empty bag stores an empty string.
           if (j == myBagList.Count - 1)
           {
               bagString += uid + "";
           }
           else
           {
               bagString += uid + ",";
           }
            
        }
        Debug.Log("Bag List: " + bagString + " Saved.");
        PreviewLabs.PlayerPrefs.SetString(GlobalRes.KEY_CHAR + slot + "_ItmBagList", bagString);
    }

    public void ClearItemArrayList()
    {
        // Collects the IDs that must survive, from both the bag and the equipment list.
        ArrayList HoldList = new ArrayList();
        Debug.Log("Counting Bag");
        // Get Data UID in Bag
        for (int i = 0; i < myBagList.Count; i++)
        {
            int uid = (int)myBagList[i];
            HoldList.Add(uid);
        }

        Debug.Log("Counting EQ");
        // Get Data UID in EQ
        for (int i = 0; i < MainChar.getInstance().getEqItemList().Length; i++)
        {
            // Every equipment entry is read, so the list is expected to hold no null slots.
            int uid = MainChar.getInstance().getEqItemList()[i].myUniqueID;
            HoldList.Add(uid);
        }

        Debug.Log("HoldList: " + HoldList);

        Debug.Log("Clear Item");
        // Clear User item
        for (int i = myItemArray.Count - 1; i >= 0; i--)
        {
            Item myItem = (Item)myItemArray[i];
            bool CanRemove = true;
            Debug.Log("Checking: " + myItem.myUniqueID);
            // Item In Item Bag And Item Equip Cannot Remove
            for (int j = 0; j < HoldList.Count; j++)
            {
                int uid = (int)HoldList[j];
                if (myItem.myUniqueID == uid)
                {
                    CanRemove = false;
                    break;
                }
            }

            if (CanRemove)
            {
                Debug.Log("UID: " + myItem.myUniqueID + " REmoved");
                myItemArray.RemoveAt(i);
            }
        }
    }

    // --------------------------------------
    public void loadData(int slot)
    {
        Debug.Log("Load Inventory!");

        // load bag
        myMaxQuantity = PreviewLabs.PlayerPrefs.GetInt(GlobalRes.KEY_CHAR + slot + "_bagQuantity", 28);
        myRegItemID = PreviewLabs.PlayerPrefs.GetInt(GlobalRes.KEY_CHAR + slot + "myRegItemID", 7);

        int ArraySize = PreviewLabs.PlayerPrefs.GetInt(GlobalRes.KEY_CHAR + slot + "_ItmArraySize", 0);
        Debug.Log("Array Size " + ArraySize + " Loaded. Array Real Size: " + myItemArray.Count);

        // Clear whole item array
        myItemArray.Clear();

        // Load Each Item by index
        for (int i = 0; i < ArraySize; i++)
        {
            // An index whose item-ID key is missing yields null and is skipped, so the loaded
            // array can be shorter than ArraySize.
            Item item = this.LoadItemByIndex(slot, i);
            if (item != null)
            {
                myItemArray.Add(item);
            }
            else
            {
                Debug.Log("Index " + i + " Load FAIL!!!");
            }
        }

        // bag list
        myBagList.Clear();

        string bagString = PreviewLabs.PlayerPrefs.GetString(GlobalRes.KEY_CHAR + slot + "_ItmBagList", string.Empty);
        Debug.Log("Loaded Bag List: " + bagString);

        string[] uidNum = bagString.Split(',');

        // Splitting an empty string gives one empty entry that int.Parse would reject, so the
        // empty case adds nothing.
        if (bagString.Length > 0)
        {
            for (int i = 0; i < uidNum.Length; i++)
            {
                myBagList.Add(int.Parse(uidNum[i]));
            }
        }
    }

    // --------------------------------------
    public void setMaxQuantity(int maxQuantity)
    {
        myMaxQuantity = maxQuantity;
    }

    // --------------------------------------
    public bool isFull()
    {
        // A bag holding 28 of 28 entries counts as full.
        return myBagList.Count >= myMaxQuantity;
    }

	// -------------------------------------- s and l = save and load
    public void SaveMyEqData(int slot)
    {
        Item[] e = MainCharStat.getInstance().getEqList();

        // The key suffix comes from GameSave, and SaveDataType is called only after all equipment
        // IDs are written.
        myEqItemType = GameSave.GetSaveDataType(slot, GlobalRes.MYEQITEMSAVE);
        for (int i = 0; i < e.Length; i++)
        {
            // Each slot is dereferenced, so every equipment entry must be non-null when saving.
            PreviewLabs.PlayerPrefs.SetInt(GlobalRes.KEY_CHAR + slot + "myEqUID[" + i + "]" + myEqItemType, e[i].myUniqueID);       
        }

        GameSave.SaveDataType(slot, GlobalRes.MYEQITEMSAVE);
    }

    // --------------------------------------
    public void LoadMyEqData(int slot)
    {
        myEqItemType = GameSave.GetLoadDataType(slot, GlobalRes.MYEQITEMSAVE);
        Item[] e = MainCharStat.getInstance().getEqList();
        for (int i = 0; i < e.Length; i++)
        {
            // A missing key gives ID 0, which never matches a registered item, so that equipment
            // slot keeps its current item. The same happens when the saved ID is not in
            // myItemArray.
            int uid = PreviewLabs.PlayerPrefs.GetInt(GlobalRes.KEY_CHAR + slot + "myEqUID[" + i + "]" + myEqItemType, 0);
            Item eqItem = getItemByUID(uid);

            if (eqItem != null)
            {
                MainCharStat.getInstance().getEqList()[i] = eqItem;
            }
        }
    }

	// -------------------------------------- d = delete
    public void DeleteSaveItemData(int slot, int UniqueID)
    {
        // These keys are built from the unique ID and the myGameItemType suffix, a different
        // naming from the _AIndex_ keys used by SaveItemData2 and LoadItemByIndex.
        PreviewLabs.PlayerPrefs.DeleteKey(GlobalRes.KEY_CHAR + slot + "myItemID[" + UniqueID + "]" + myGameItemType);

        PreviewLabs.PlayerPrefs.DeleteKey(GlobalRes.KEY_CHAR + slot + "myItemColorR_" + UniqueID + "_" + myGameItemType);
        PreviewLabs.PlayerPrefs.DeleteKey(GlobalRes.KEY_CHAR + slot + "ItemData_" + UniqueID + "_" + myGameItemType);
        PreviewLabs.PlayerPrefs.DeleteKey(GlobalRes.KEY_CHAR + slot + "myBasicReq_" + UniqueID + "_" + myGameItemType);
        PreviewLabs.PlayerPrefs.DeleteKey(GlobalRes.KEY_CHAR + slot + "myBonusList_" + UniqueID + "_" + myGameItemType);
        PreviewLabs.PlayerPrefs.DeleteKey(GlobalRes.KEY_CHAR + slot + "myBonusValueList_" + UniqueID + "_" + myGameItemType);

        PreviewLabs.PlayerPrefs.DeleteKey(GlobalRes.KEY_CHAR + slot + "myEN[" + UniqueID + "]" + myGameItemType);
        PreviewLabs.PlayerPrefs.DeleteKey(GlobalRes.KEY_CHAR + slot + "myisOverHeat[" + UniqueID + "]" + myGameItemType);
    }

    public void SaveItemData2(int slot, Item invItem, int arrayIndex)
    {
        PreviewLabs.PlayerPrefs.SetInt(GlobalRes.KEY_CHAR + slot + "_AIndex_" + arrayIndex + "_UID", invItem.myUniqueID);

        PreviewLabs.PlayerPrefs.SetString(GlobalRes.KEY_CHAR + slot + "_AIndex_" + arrayIndex + "_myItemID", invItem.itemID);

        // Only the main colour's red, green and blue are kept. LoadItemByIndex restores alpha as
        // 1.
        string myItemColor = invItem.color[invItem.mainColor].r + "," + invItem.color[invItem.mainColor].g + "," +
                             invItem.color[invItem.mainColor].b;
        PreviewLabs.PlayerPrefs.SetString(GlobalRes.KEY_CHAR + slot + "_AIndex_" + arrayIndex + "_myItemColor", myItemColor); 

        // The field order here must match the parse order in LoadItemByIndex: level, max level,
        // quantity, bonus count, rare level, familiarity, new flag.
        string itemData = invItem.myLevel + "," + invItem.myMaxLevel + "," + invItem.myQuantity + "," +
                          invItem.numOfBonus + "," + invItem.myRareLevel + "," + invItem.myFamiliarity + "," + invItem.myItemIsNew;
        PreviewLabs.PlayerPrefs.SetString(GlobalRes.KEY_CHAR + slot + "_AIndex_" + arrayIndex + "_ItemData", itemData);
        PreviewLabs.PlayerPrefs.SetFloat(GlobalRes.KEY_CHAR + slot + "_AIndex_" + arrayIndex + "_myRarebonus", invItem.myRarebonus);

        string basicReq = invItem.myBasicReq[0].ToString();
        for (int i = 1; i < 6; i++)
        {
            basicReq += "," + invItem.myBasicReq[i];
        }
        PreviewLabs.PlayerPrefs.SetString(GlobalRes.KEY_CHAR + slot + "_AIndex_" + arrayIndex + "_myBasicReq", basicReq);

        string bonusList = invItem.myBonusList[0].ToString();
        for (int i = 1; i < 4; i++)
        {
            bonusList += "," + invItem.myBonusList[i];
        }
        PreviewLabs.PlayerPrefs.SetString(GlobalRes.KEY_CHAR + slot + "_AIndex_" + arrayIndex + "_myBonusList", bonusList);

        string bonusValueList = invItem.myBonusValueList[0] + "";
        for (int i = 1; i < ItemBonusRes.myTotalItemBonus; i++)
        {
            bonusValueList += "," + invItem.myBonusValueList[i];
        }
        PreviewLabs.PlayerPrefs.SetString(GlobalRes.KEY_CHAR + slot + "_AIndex_" + arrayIndex + "_myBonusValueList", bonusValueList);
		
        // Melee and ranged items are cast to Weapon and armor and helm items to Armor, so each
        // category must map to that class.
        if (invItem.myCategory == ItemRes.ITEM_MELEE || invItem.myCategory == ItemRes.ITEM_RANGE)
        {
            Weapon gun = (Weapon)invItem;
            PreviewLabs.PlayerPrefs.SetFloat(GlobalRes.KEY_CHAR + slot + "_AIndex_" + arrayIndex + "_myEN", gun.myGunEN);
            PreviewLabs.PlayerPrefs.SetBool(GlobalRes.KEY_CHAR + slot + "_AIndex_" + arrayIndex + "_myisOverHeat", gun.isGunOverHeat);
        }
        if (invItem.myCategory == ItemRes.ITEM_ARMOR || invItem.myCategory == ItemRes.ITEM_HELM)
        {
            Armor armor = (Armor)invItem;
            PreviewLabs.PlayerPrefs.SetFloat(GlobalRes.KEY_CHAR + slot + "_AIndex_" + arrayIndex + "_myPResist", armor.myResist[0]);
            PreviewLabs.PlayerPrefs.SetFloat(GlobalRes.KEY_CHAR + slot + "_AIndex_" + arrayIndex + "_myMResist", armor.myResist[1]);
        }
    }

    // --------------------------------------
    public Item LoadItemByIndex(int slot, int arrayIndex)
    {
        // items heavy
        string arrayItemID = PreviewLabs.PlayerPrefs.GetString(GlobalRes.KEY_CHAR + slot + "_AIndex_" + arrayIndex + "_myItemID", "-1");
        // "-1" is the default that marks an index with no saved item.
        if (arrayItemID.CompareTo("-1") == 0)
            return null;
        
        Item invItem = ItemRes.getInstance().getItemById(arrayItemID);

        invItem.myUniqueID = PreviewLabs.PlayerPrefs.GetInt(GlobalRes.KEY_CHAR + slot + "_AIndex_" + arrayIndex + "_UID", -1);

        int mainItemColor = invItem.mainColor;
        string myArrayItemColor = PreviewLabs.PlayerPrefs.GetString(GlobalRes.KEY_CHAR + slot + "_AIndex_" + arrayIndex + "_myItemColor", "0,0,0");
        string[] myArrayItemColorSplit = myArrayItemColor.Split(',');

        invItem.color[mainItemColor].r = float.Parse(myArrayItemColorSplit[0]);
        invItem.color[mainItemColor].g = float.Parse(myArrayItemColorSplit[1]);
        invItem.color[mainItemColor].b = float.Parse(myArrayItemColorSplit[2]);
        invItem.color[mainItemColor].a = 1.0f;
        
        // item data
        string arrayItemData = PreviewLabs.PlayerPrefs.GetString(GlobalRes.KEY_CHAR + slot + "_AIndex_" + arrayIndex + "_ItemData", "0,0,0,0,0,0,0");
        string[] itemDataSplit = arrayItemData.Split(',');
        invItem.myLevel = int.Parse(itemDataSplit[0]);
        invItem.myMaxLevel = int.Parse(itemDataSplit[1]);
        invItem.myQuantity = int.Parse(itemDataSplit[2]);
        invItem.numOfBonus = int.Parse(itemDataSplit[3]);
        invItem.myRareLevel = int.Parse(itemDataSplit[4]);
        invItem.myFamiliarity = int.Parse(itemDataSplit[5]);
		invItem.myItemIsNew = int.Parse(itemDataSplit[6]);
        invItem.myRarebonus = PreviewLabs.PlayerPrefs.GetFloat(GlobalRes.KEY_CHAR + slot + "_AIndex_" + arrayIndex + "_myRarebonus", 0.0f);
        // For armor, this rescales the resist from the basic value, but the saved resist values
        // read at the end of this method replace it.
        invItem.setRareBonus();

        // item basic req
        string arrayItemBasicReq = PreviewLabs.PlayerPrefs.GetString(GlobalRes.KEY_CHAR + slot + "_AIndex_" + arrayIndex + "_myBasicReq", "0,0,0,0,0,0");
        string[] itemBasicReqSplit = arrayItemBasicReq.Split(',');
        for (int i = 0; i < invItem.myBasicReq.Length; i++)
        {
            invItem.myBasicReq[i] = int.Parse(itemBasicReqSplit[i]);
        }

        // item bonus req
        string arrayItemBonusReq = PreviewLabs.PlayerPrefs.GetString(GlobalRes.KEY_CHAR + slot + "_AIndex_" + arrayIndex + "_myBonusList", "0,0,0,0");
        string[] itemBonusReqSplit = arrayItemBonusReq.Split(',');
        for (int i = 0; i < 4; i++)
        {
            invItem.myBonusList[i] = int.Parse(itemBonusReqSplit[i]);
        }

        // item bonus value
        string arrayItemBonusValueReq = PreviewLabs.PlayerPrefs.GetString(GlobalRes.KEY_CHAR + slot + "_AIndex_" + arrayIndex + "_myBonusValueList", string.Empty);
        string[] itemBonusValueReqSplit = arrayItemBonusValueReq.Split(',');
        for (int i = 0; i < ItemBonusRes.myTotalItemBonus; i++)
        {
            invItem.myBonusValueList[i] = float.Parse(itemBonusValueReqSplit[i]);
        }
		
        // Only ranged items get energy and overheat state back here; saving also writes these keys
        // for melee items.
        if (invItem.myCategory == ItemRes.ITEM_RANGE)
        {
            Weapon gun = invItem as Weapon;
            gun.myGunEN = PreviewLabs.PlayerPrefs.GetFloat(GlobalRes.KEY_CHAR + slot + "_AIndex_" + arrayIndex + "_myEN", 0);
            gun.isGunOverHeat = PreviewLabs.PlayerPrefs.GetBool(GlobalRes.KEY_CHAR + slot + "_AIndex_" + arrayIndex + "_myisOverHeat", false);
        }
        if (invItem.myCategory == ItemRes.ITEM_ARMOR || invItem.myCategory == ItemRes.ITEM_HELM)
        {
            Armor armor = invItem as Armor;
            armor.myResist[0] = PreviewLabs.PlayerPrefs.GetFloat(GlobalRes.KEY_CHAR + slot + "_AIndex_" + arrayIndex + "_myPResist", 0);
            armor.myResist[1] = PreviewLabs.PlayerPrefs.GetFloat(GlobalRes.KEY_CHAR + slot + "_AIndex_" + arrayIndex + "_myMResist", 0);
        }
		
        return invItem;
    }

    // --------------------------------------
    public void GetItemData(Item item, int UniqueID)
    {
        // UniqueID is used as the array index, so it must be below INVENTORY_SLOT_COUNT.
        myItemID[UniqueID] = item.itemID;
        // color
        int mainItemColor = item.mainColor;
        myItemColorR[UniqueID] = item.color[mainItemColor].r;
        myItemColorB[UniqueID] = item.color[mainItemColor].b;
        myItemColorG[UniqueID] = item.color[mainItemColor].g;

        myLevel[UniqueID] = item.myLevel;
        myMaxLevel[UniqueID] = item.myMaxLevel;
        myQuantity[UniqueID] = item.myQuantity;
        numOfBonus[UniqueID] = item.numOfBonus;
        RareLevel[UniqueID] = item.myRareLevel;
        myFamiliarity[UniqueID] = item.myFamiliarity;
        myNewItem[UniqueID] = item.myItemIsNew;

        // basic req
        for (int i = 0; i < 6; i++)
        {
            myBasicReq[UniqueID, i] = item.myBasicReq[i];
        }

        // basic req bonus list
        for (int i = 0; i < 4; i++)
        {
            myBonusList[UniqueID, i] = item.myBonusList[i];
        }

        // basic req bonus value
        for (int i = 0; i < ItemBonusRes.myTotalItemBonus; i++)
        {
            myBonusValueList[UniqueID, i] = item.myBonusValueList[i];
        }

        if (item.myCategory == ItemRes.ITEM_RANGE)
        {
            Weapon gun = item as Weapon;
            myEN[UniqueID] = gun.myGunEN;
            myisOverHeat[UniqueID] = gun.isGunOverHeat;
        }
    }

    // --------------------------------------
    public int GetUniqueID(int ItemUniqueID)
    {
        // Returns the first position in myItemEq holding the given value, or -1 when none does.
        for (int myUniqueID = 0; myUniqueID < myItemEq.Length; myUniqueID++)
        {
            if (myItemEq[myUniqueID] == ItemUniqueID)
                return myUniqueID;
        }
        return -1;
    }

    // --------------------------------------
    public Item getItemByUID(int uID)
    {
        // Linear search over all held items, bag and equipment alike. Returns null when no item
        // has the ID.
        for (int i = 0; i < myItemArray.Count; i++)
        {
            Item invItem = (Item)myItemArray[i];
            if (invItem.myUniqueID == uID)
            {
                return invItem;
            }
        }
        Debug.Log("UID ITEM: " + uID + " NOT FOUND!!!");
        return null;
    }

    // --------------------------------------
    public void ForceAddItem(Item item)
    {
        // When the bag is full, the item in the first bag slot is dropped to make room.
        if (isFull())
        {
            removeItem(getItemByUID((int)myBagList[0]));
        }
        
        // The result of addItem is dropped, so the caller cannot tell whether the item was stored,
        // for example when it is a default item.
        addItem(item);
    }

    // --------------------------------------
	// Item bag location purpose
    public bool AddItemToBag(int uID)
    {
		// IDs of 0 or less are unregistered and never enter the bag.
		if (uID <= 0) {
            Debug.Log("Item Not Regist...");
			return false;
		}
		
		// This rejects only a list already above myMaxQuantity; stopping at capacity is left to
		// the isFull check in addItem.
		if (myBagList.Count > myMaxQuantity)
        {
			return false;
		}
		
		// Each ID may appear only once in the bag.
		for (int i = 0; i < myBagList.Count; i++) {
			int tempUID = (int)myBagList[i];
			if (uID == tempUID) {
                Debug.Log("UID: " + uID + "ADDED Already!!");
				return false;
			}
		}
		
		myBagList.Add (uID);
		return true;
    }

    // --------------------------------------
    // Item bag location purpose
    public bool AddItemToBagWithIndex(int uID, int index)
    {
        if (uID <= 0)
        {
            Debug.Log("Item Not Regist...");
            return false;
        }

        if (myBagList.Count > myMaxQuantity)
        {
            return false;
        }

        for (int i = 0; i < myBagList.Count; i++)
        {
            int tempUID = (int)myBagList[i];
            if (uID == tempUID)
            {
                Debug.Log("UID: " + uID + "ADDED Already!!");
                return false;
            }
        }

        // index must lie between 0 and the list count, as ArrayList.Insert requires.
        myBagList.Insert(index, uID);
        return true;
    }

    // --------------------------------------
    public int RemoveFromBag(int uID)
    {
        if (uID <= 0)
        {
            Debug.Log("Item Not Regist...");
            return -1;
        }
        Debug.Log("UID: " + uID + "Removed");
        // Returns the position the ID held, which changeItem reuses, or -1 when the ID is not in
        // the bag.
        for (int i = myBagList.Count - 1; i >= 0; i--)
        {
            int tempUID = (int)myBagList[i];
            if (tempUID == uID)
            {
                myBagList.RemoveAt(i);
                return i;
            }
        }

        return -1;
    }
    
    // --------------------------------------
    public bool addItem(Item item)
    {
		// Category 0 or below is rejected before any merging or ID assignment.
		if (item.myCategory <= 0) { // category of items, start from 1
			return false;
        }

        if (item.myCategory == ItemRes.ITEM_CONSUMABLE || item.myCategory == ItemRes.ITEM_INGREDIENTS || item.myCategory == ItemRes.ITEM_QUEST)
        {
            // Stacks are filled in bag order, and full stacks are skipped. A stack at 7 of 10 and
            // an incoming 5 gives fseek 3: the stack becomes 10 and 2 carry on to the next stack.
            for (int i = 0; i < myBagList.Count; i++)
            {
                // Every bag ID is expected to resolve to an item in myItemArray, since the result
                // is dereferenced.
                Item InvItem = getItemByUID((int)myBagList[i]);
                if (InvItem.itemID.CompareTo(item.itemID) == 0)
                {
                    if (InvItem.isFull())
                    {
                        continue;
                    }
                    int fseek = InvItem.myMaxQuantity - InvItem.myQuantity;
                    if (item.myQuantity >= fseek)
                    {
                        InvItem.myQuantity = InvItem.myMaxQuantity;
                        item.myQuantity -= fseek;
                    }
                    else
                    {
                        InvItem.myQuantity += item.myQuantity;
                        item.myQuantity = 0;
                    }
                }
                if (item.myQuantity == 0)
                {
                    Debug.Log("Item Merged");
                    return true;
                }
            }
            if (item.myQuantity > 0)
            {
                // Whatever remains is tried against the equipped consumable slot with the same
                // room calculation, before a new bag slot is used.
                Item InvItem = MainCharStat.getInstance().getEqList()[UIInventory.UI_CONSUM];
                if (InvItem != null && InvItem.itemID.CompareTo(item.itemID) == 0)
                {
                    int fseek = InvItem.myMaxQuantity - InvItem.myQuantity;
                    if (item.myQuantity >= fseek)
                    {
                        InvItem.myQuantity = InvItem.myMaxQuantity;
                        item.myQuantity -= fseek;
                    }
                    else
                    {
                        InvItem.myQuantity += item.myQuantity;
                        item.myQuantity = 0;
                    }
                }
                if (item.myQuantity == 0)
                {
                    Debug.Log("Item Merged");
                    return true;
                }
            }
        }

        // Only a leftover that could not be merged needs a free bag slot.
        if (isFull())
        {
            return false;
        }
        
        if (isUnEquip)
        {
            item.myItemIsNew = 0;
            isUnEquip = false;
        }
        else
        {
            item.myItemIsNew = 1;
        }

        // The ID is assigned before the default-item and bag checks, so it stays set even when
        // this call returns false.
        if (item.myUniqueID == 0)
        {
            item.myUniqueID = ++myRegItemID;
            Debug.Log(item.myName + " reg " + item.myUniqueID);
        }

        // ถ้าไม่ใช่ item ประจำตัวก็เก็บเข้ากระเป๋าเลย
        if (!ItemRes.getInstance().isDefaultItem(item) && AddItemToBag(item.myUniqueID))
        {
            myItemArray.Add(item);  // item  array      
			refleshList();
	        Debug.Log(item.myName + " UID: " + item.myUniqueID + " added " + myItemArray.Count );
	           
	        string ItemString = string.Empty;
	        for (int i = 0; i < myBagList.Count; i++) {
				Item tempInvItem = getItemByUID((int)myBagList[i]);
	            ItemString += "UID:" + (int)myBagList[i] + ":" + tempInvItem.myName + ", ";
	        }
			
            
            return true;
        }

        return false;
    }
    
    // --------------------------------------
    public void refleshList()
    {
    }

    // --------------------------------------
    public bool removeItem(Item item)
    {
        // Only the first match from the end is removed, from both myBagList and myItemArray. The
        // method returns true whether or not a match was found.
        for (int i = myItemArray.Count - 1; i >= 0; i--)
        {
            Item invItem = (Item)myItemArray[i];
            
            if (invItem.myUniqueID == item.myUniqueID)
            {
                RemoveFromBag(invItem.myUniqueID);
                myItemArray.RemoveAt(i);
                Debug.Log("Item " + item.myName + " REmoved");
                refleshList();
                break;
            }
        }

        return true;
    }
    
    // --------------------------------------
    public int getQuantityOfItemByItemID(string itemID)
    {
        int x = 0;
        // Sums over every entry in myItemArray, not only the IDs listed in the bag.
        foreach (Item item in myItemArray)
        {
            if (item.itemID.CompareTo(itemID) == 0)
            {
                x += item.myQuantity;
            }
        }
        return x;
    }
    

    // --------------------------------------
    public bool changeItem(Item inItem, Item outItem)
    {
        int oldInvId = outItem.myInventoryID;
		bool outItemIsDef = ItemRes.getInstance().isDefaultItem(outItem);

		string ItemString = string.Empty;
		for (int i = 0; i < myBagList.Count; i++) {
			ItemString += myBagList [i] + ",";
		}
		Debug.Log (ItemString);

        // The outgoing item's bag position is reused, so inItem takes its place in the displayed
        // order. If outItem is not in the bag the index is -1, which Insert rejects.
        int OutItemIndex = RemoveFromBag(outItem.myUniqueID);
		Debug.Log("outindex = " + OutItemIndex);

		ItemString = string.Empty;
        for (int i = 0; i < myBagList.Count; i++) {
			ItemString += myBagList [i] + ",";
		}
		Debug.Log (ItemString);
		
		// Only myBagList changes here: neither item is added to or removed from myItemArray.
		if (AddItemToBagWithIndex(inItem.myUniqueID, OutItemIndex))
        {
            refleshList();
            return true;
        }
		
		return false;
    }

    // --------------------------------------
    //remove items in quit list
    public void RemoveAllItemByItemID(string itemID)
    {
        // Runs backwards so that every item with this ID is removed from both lists without
        // skipping entries.
        for (int i = myItemArray.Count - 1; i >= 0; i--)
        {
            Item item = (Item)myItemArray[i];
            
            if (item.itemID.CompareTo(itemID) == 0)
            {
                Debug.Log("Item " + item.myName + " REmoved");
                myItemArray.RemoveAt(i);
				RemoveFromBag(item.myUniqueID);
                refleshList();
            }
        }
    }

}
