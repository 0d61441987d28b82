using UnityEngine;
using System;
using PlayerPrefs = PreviewLabs.PlayerPrefs;

/// <summary>
/// The character of the save slot in play: looks, level, attributes, HP and PP, skills, equipment
/// and bag, status effects, stage and quest progress, world flags and play records. One instance
/// is shared by the whole game; getInstance creates it on first use and builds its managers, so
/// an instance made with new only holds the plain defaults until its owner takes the shared one.
/// </summary>
public class MainCharStat
{
    private static MainCharStat _instance = null;

    public static MainCharStat getInstance()
    {
        if (_instance == null)
        {
            // Set before init, so item constructors that read the class see this instance.
            _instance = new MainCharStat();
            _instance.init();
        }
        return _instance;
    }

    // look
    public string myCharName = string.Empty;
    public int myClassID = GlobalRes.CLASS_PIONEER_ID;
    public int myHairIndex;
    public int myHairColorIndex;
    public int myClothIndex;

    // level and points
    public int myLevel = 1;
    public int myExp;
    public int myRemainAttributePoints;
    private int mySkillPoint;

    /// <summary>
    /// Indexed by GlobalRes.B_ATT_*: STR WIL AGI END LUC, then the class's base HP and PP.
    /// </summary>
    public int[] myBasicAttri = new int[7];
    public int[] mySkillAddAttri = new int[7];

    public int myCurrHP;
    public int myMaxHP;
    public int myCurrPP;
    public int myMaxPP;
    /// <summary>
    /// PP given back by each hit that restores PP.
    /// </summary>
    public float restorePP = 1;
    // share of max HP added by the last updateMaxHP
    private float myHPRate;

    // values the passive skills set
    public float SkillEN;
    public float SkillQuickHand = 1;
    public float SkillDeadlyDamage;
    public float skillButterflyEffect = 1;
    public float skillFastLearner = 1;
    public float skillNoRefund = 1;
    public float skillEnhancedMetabolism;
    public int skillComboManiacLV;
    /// <summary>
    /// Indexed by MainChar.skillCMLV (0 to 5); the thresholds by the combo step (0 to 4).
    /// </summary>
    public float[] skillComboManiacAtt = new float[6];
    public float[] skillComboManiacRebounce = new float[6];
    public int[] skillComboManiactimer = new int[5];
    public int MyArmorExp;

    public Inventory myInventory;
    public SkillManager mySkillManager;
    public StatusManager myStatusManager;
    /// <summary>
    /// Indexed by the UIInventory.UI_* slots; every slot holds an item, the category's default
    /// one when nothing is equipped.
    /// </summary>
    private Item[] myEqList = new Item[GlobalRes.NUM_EQ];
    private int[] myEqSkill = new int[] { -1, -1, -1 };
    public int myWeaponCat = ItemRes.ITEM_RANGE;
    private bool myIsUnequip;

    // progress
    public int myCurrentSaveSlot;
    public int myCurStageID = 1;
    public bool[] isUnlockStage = new bool[GlobalRes.NUM_STAGE];
    public bool[] isStageClear = new bool[GlobalRes.NUM_STAGE];
    public bool[] myFinishGameCharSlot = new bool[GlobalRes.MAIN_CHAR_SLOT_COUNT];
    public int tutorialCount;

    public bool[] myQuestActive = new bool[GlobalRes.MAX_QUEST];
    public bool[] myQuestFinish = new bool[GlobalRes.MAX_QUEST];
    public int[] myEventStartPoint = new int[GlobalRes.MAX_QUEST];
    public int myQuestStartPoint;
    private int myCurrentQuestID;
    public int myLoadedCurrentQuestID;

    // world flags; stage and drop ids start at 1
    private bool[,] myDropItem = new bool[GlobalRes.NUM_STAGE + 1, GlobalRes.MAX_STAGE_DROPITEM + 1];
    private bool[] mySecretFlag = new bool[GlobalRes.MAX_STAGE_DROPITEM + 1];
    public bool[] myCrystalFlag = new bool[GlobalRes.MAX_STAGE_DROPITEM + 1];
    /// <summary>
    /// [stage - 1, hidden area]; each map has nine hidden areas.
    /// </summary>
    public bool[,] isHiddenMapShown = new bool[GlobalRes.NUM_STAGE, 9];

    // play records
    public float numEnKill;
    public float highCombo;
    public float myMaxDmg;
    public float mydieTimer;
    public float myMissTimer;
    public float useItemTimer;
    public float usedOthercoin;
    public float hiddenAreaFound;
    public float prefectRare;
    /// <summary>
    /// Chests opened, by chest kind: normal, silver, gold.
    /// </summary>
    public float[] myBoxDropTimer = new float[3];
    public float myPlayingTime;
    public float myPlayTime;
    public DateTime saveTime;

    /// <summary>
    /// Item bonus that adds to each attribute, by attribute index.
    /// </summary>
    private static int[] ATTRI_BONUS = {
        ItemBonusRes.BOUNS_STR, ItemBonusRes.BOUNS_WIL, ItemBonusRes.BOUNS_AGI,
        ItemBonusRes.BOUNS_END, ItemBonusRes.BOUNS_LUC };

    //--------------------------------------
    public MainCharStat()
    {
    }

    private void init()
    {
        myInventory = new Inventory();
        myInventory.init();
        myStatusManager = new StatusManager();
        myStatusManager.init();
        mySkillManager = new SkillManager();
        mySkillManager.init();
    }

    /// <summary>
    /// A fresh character of the class: the class's attributes, level 1, default gear, empty bag,
    /// no skills and no progress. Name and looks are kept, as the player chose them already.
    /// </summary>
    public void initNewCharStat(int classID)
    {
        myClassID = classID;
        ClassRes.ClassInfo info = ClassRes.getInstance().getClassInfoByID(classID);
        for (int i = 0; i < myBasicAttri.Length; i++)
        {
            myBasicAttri[i] = info.myDefAtt[i];
            mySkillAddAttri[i] = 0;
        }
        myLevel = 1;
        myExp = 0;
        myRemainAttributePoints = 0;
        mySkillPoint = 0;

        mySkillManager.Reset();
        for (int i = 0; i < myEqSkill.Length; i++)
        {
            myEqSkill[i] = -1;
        }
        SkillEN = 0;
        SkillQuickHand = 1;
        SkillDeadlyDamage = 0;
        skillButterflyEffect = 1;
        skillFastLearner = 1;
        skillNoRefund = 1;
        skillEnhancedMetabolism = 0;
        skillComboManiacLV = 0;
        restorePP = 1;
        myStatusManager.clearAllStatus();

        // Items are made after the class is set: body armour models depend on it.
        myInventory.init();
        myInventory.myRegItemID = 7;
        for (int i = 0; i < myEqList.Length; i++)
        {
            myEqList[i] = ItemRes.getInstance().getDeflautItem(i);
        }
        myInventory.myWeaponType = true;
        myIsUnequip = false;

        myCurStageID = 1;
        for (int i = 0; i < GlobalRes.NUM_STAGE; i++)
        {
            isUnlockStage[i] = false;
            isStageClear[i] = false;
            for (int j = 0; j < 9; j++)
            {
                isHiddenMapShown[i, j] = false;
            }
        }
        isUnlockStage[0] = true;
        for (int i = 0; i < myFinishGameCharSlot.Length; i++)
        {
            myFinishGameCharSlot[i] = false;
        }
        tutorialCount = 0;
        for (int i = 0; i < GlobalRes.MAX_QUEST; i++)
        {
            myQuestActive[i] = false;
            myQuestFinish[i] = false;
            myEventStartPoint[i] = 0;
        }
        myQuestStartPoint = 0;
        resetDetailmessage();
        resetDropItemData();
        resetSecretFlag();
        ResetCrystal();

        numEnKill = highCombo = myMaxDmg = mydieTimer = myMissTimer = 0;
        useItemTimer = usedOthercoin = hiddenAreaFound = prefectRare = 0;
        for (int i = 0; i < myBoxDropTimer.Length; i++)
        {
            myBoxDropTimer[i] = 0;
        }
        myPlayingTime = myPlayTime = 0;

        myHPRate = 0;
        updateAttribute();
        myCurrHP = myMaxHP;
        myCurrPP = myMaxPP;
    }

    // -------------------------------------- look
    public void setHairColor(int colorIndex)
    {
        myHairColorIndex = colorIndex;
    }

    public void setCloth(int clothIndex)
    {
        myClothIndex = clothIndex;
    }

    public void resetDefaultCust()
    {
        myHairIndex = myHairColorIndex = myClothIndex = 0;
    }

    /// <summary>
    /// Gives the hair of the character in the stage its colour; the hair style is shown by the
    /// models' own refleshHair.
    /// </summary>
    public void refleshAllCust()
    {
        if (MainChar.getInstance() == null)
        {
            return;
        }
        foreach (Transform hair in MainChar.getInstance().myHairList)
        {
            hair.renderer.material.color = GlobalRes.HAIR_COLOR[myHairColorIndex];
        }
    }

    // -------------------------------------- level
    /// <summary>
    /// Exp from one level to the next: 100, times ExpUpByLV for every level.
    /// </summary>
    public int getExpNeed(int level)
    {
        return (int)(100 * Mathf.Pow(GlobalRes.ExpUpByLV, level));
    }

    /// <summary>
    /// Each level reached gives LEVEL_UP_ATTRIBUTES_POINT attribute points and a skill point and
    /// refills HP and PP; exp left over counts toward the next level.
    /// </summary>
    public void addExp(int exp)
    {
        if (myLevel >= GlobalRes.MAX_LV)
        {
            return;
        }
        myExp += exp;
        bool isLevelUp = false;
        while (myLevel < GlobalRes.MAX_LV && myExp >= getExpNeed(myLevel))
        {
            myExp -= getExpNeed(myLevel);
            myLevel++;
            myRemainAttributePoints += GlobalRes.LEVEL_UP_ATTRIBUTES_POINT;
            mySkillPoint++;
            isLevelUp = true;
        }
        if (myLevel >= GlobalRes.MAX_LV)
        {
            myExp = 0;
        }
        if (isLevelUp)
        {
            updateAttribute();
            myCurrHP = myMaxHP;
            myCurrPP = myMaxPP;
            // The notice needs the stage's HUD.
            if (Game.getInstance().myUIMainMenu != null)
            {
                Game.getInstance().RunLevelupEffect(GlobalRes.LEVELUP_CHAR);
            }
        }
    }

    // -------------------------------------- HP and PP
    /// <summary>
    /// Adds val to HP within 0 and max HP. Returns true when HP is 0 or less afterwards; the fall
    /// to 0 counts a death in the records.
    /// </summary>
    public bool changeHP(int val)
    {
        bool wasAlive = myCurrHP > 0;
        myCurrHP = Mathf.Min(myCurrHP + val, myMaxHP);
        if (myCurrHP <= 0)
        {
            myCurrHP = 0;
            if (wasAlive)
            {
                mydieTimer++;
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// rate is the share of max HP a status adds (0.2 gives 20% more); 0 when none is active.
    /// </summary>
    public void updateMaxHP(float rate)
    {
        myHPRate = rate;
        myMaxHP = (int)(getHP(0, 0) * (1 + myHPRate));
    }

    public void updateMaxPP()
    {
        myMaxPP = getPowerPoint(0, 0);
    }

    /// <summary>
    /// Recomputes the maxima after a change of gear, and notes which weapon is in hand.
    /// </summary>
    public void updateAttribute()
    {
        myWeaponCat = myInventory.myWeaponType ? ItemRes.ITEM_RANGE : ItemRes.ITEM_MELEE;
        updateMaxHP(myHPRate);
        updateMaxPP();
        myCurrHP = Mathf.Min(myCurrHP, myMaxHP);
        myCurrPP = Mathf.Min(myCurrPP, myMaxPP);
    }

    // -------------------------------------- attributes and derived values
    // The add arguments are attribute points staged on the statistics page, not yet confirmed.

    public int getDefaultAttribute(int attributeID)
    {
        return ClassRes.getInstance().getClassInfoByID(myClassID).myDefAtt[attributeID];
    }

    /// <summary>
    /// Basic value plus what skills and equipped items add.
    /// </summary>
    private int getAttribute(int attributeID)
    {
        return myBasicAttri[attributeID] + mySkillAddAttri[attributeID] + (int)getEqBonus(ATTRI_BONUS[attributeID]);
    }

    /// <summary>
    /// Sum of one item bonus (ItemBonusRes.BOUNS_*) over the equipped items.
    /// </summary>
    private float getEqBonus(int bonusID)
    {
        float sum = 0;
        for (int i = 0; i < myEqList.Length; i++)
        {
            if (myEqList[i] != null)
            {
                sum += myEqList[i].myBonusValueList[bonusID];
            }
        }
        return sum;
    }

    /// <summary>
    /// Max HP before status effects: the class's base HP plus HP per point of STR and END.
    /// </summary>
    public int getHP(int addStr, int addEnd)
    {
        return myBasicAttri[GlobalRes.B_ATT_MHP]
            + (getAttribute(GlobalRes.B_ATT_STR) + addStr) * GlobalRes.HP_STRENGTH
            + (getAttribute(GlobalRes.B_ATT_END) + addEnd) * GlobalRes.HP_ENDURANCE;
    }

    /// <summary>
    /// Max PP: the class's base PP plus PP per point of WIL and END.
    /// </summary>
    public int getPowerPoint(int addWil, int addEnd)
    {
        return myBasicAttri[GlobalRes.B_ATT_MPP]
            + (getAttribute(GlobalRes.B_ATT_WIL) + addWil) * GlobalRes.PP_WILLPOWER
            + (getAttribute(GlobalRes.B_ATT_END) + addEnd) * GlobalRes.PP_ENDURANCE;
    }

    /// <summary>
    /// Melee damage bonus as a share of the weapon's damage; the constants and the item bonus are
    /// percent, so STR 10 and END 10 give (50 + 20) / 100 = 0.7.
    /// </summary>
    public float getBonusMeleeDamage(int addStr, int addEnd)
    {
        return ((getAttribute(GlobalRes.B_ATT_STR) + addStr) * GlobalRes.BMD_STRENGTH
            + (getAttribute(GlobalRes.B_ATT_END) + addEnd) * GlobalRes.BMD_ENDURANCE
            + getEqBonus(ItemBonusRes.BOUNS_BMD)) / 100f;
    }

    // Chances are percent.
    public int getDodgeChance(int addAgi, int addLuc)
    {
        return (int)((getAttribute(GlobalRes.B_ATT_AGI) + addAgi) * GlobalRes.DC_AGILITY
            + (getAttribute(GlobalRes.B_ATT_LUC) + addLuc) * GlobalRes.DC_LUCK
            + getEqBonus(ItemBonusRes.BOUNS_DOG));
    }

    public int getMeleeCriticalChance(int addAgi, int addLuc)
    {
        return (int)((getAttribute(GlobalRes.B_ATT_AGI) + addAgi) * GlobalRes.MCC_AGILITY
            + (getAttribute(GlobalRes.B_ATT_LUC) + addLuc) * GlobalRes.MCC_LUCK
            + getEqBonus(ItemBonusRes.BOUNS_MCC));
    }

    public int getRangeCriticalChance(int addAgi, int addLuc)
    {
        return (int)((getAttribute(GlobalRes.B_ATT_AGI) + addAgi) * GlobalRes.RCC_AGILITY
            + (getAttribute(GlobalRes.B_ATT_LUC) + addLuc) * GlobalRes.RCC_LUCK
            + getEqBonus(ItemBonusRes.BOUNS_RCC));
    }

    /// <summary>
    /// Extra damage of a critical hit in whole weapon damages: 1 doubles it.
    /// </summary>
    public int getBonusCriticalDamage(int addLuc)
    {
        return (int)((getAttribute(GlobalRes.B_ATT_LUC) + addLuc) * GlobalRes.BCD_LUCK
            + getEqBonus(ItemBonusRes.BOUNS_BCD));
    }

    // Flat values: the constants give tenths of a point for each attribute point.

    public int getBonusMentalDamage(int addWil)
    {
        return (getAttribute(GlobalRes.B_ATT_WIL) + addWil) * GlobalRes.MENDB_WILLPOWER / 10
            + (int)getEqBonus(ItemBonusRes.BOUNS_MENDB);
    }

    public int getPhysicalReduce()
    {
        return (getAttribute(GlobalRes.B_ATT_STR) * GlobalRes.PR_STRENGTH
            + getAttribute(GlobalRes.B_ATT_END) * GlobalRes.PR_ENDURANCE
            + getAttribute(GlobalRes.B_ATT_LUC) * GlobalRes.PR_LUCK) / 10
            + (int)getEqBonus(ItemBonusRes.BOUNS_PRE);
    }

    public int getMentalReduce()
    {
        return (getAttribute(GlobalRes.B_ATT_WIL) * GlobalRes.MR_WILLPOWER
            + getAttribute(GlobalRes.B_ATT_END) * GlobalRes.MR_ENDURANCE) / 10
            + (int)getEqBonus(ItemBonusRes.BOUNS_MRE);
    }

    /// <summary>
    /// Share of damage the equipped armour and helm take away.
    /// </summary>
    public float getEquipPhysicalResist()
    {
        return ((Armor)myEqList[UIInventory.UI_ARMOR]).getPResist() + ((Armor)myEqList[UIInventory.UI_HELM]).getPResist();
    }

    public float getEquipMentalResist()
    {
        return ((Armor)myEqList[UIInventory.UI_ARMOR]).getMResist() + ((Armor)myEqList[UIInventory.UI_HELM]).getMResist();
    }

    // The weapon in hand poisons or stuns with its bonus as a percent chance.
    public bool isPosionAttack()
    {
        return GlobalRes.m_rand.Next(0, 100) < getWeaponInHand().myBonusValueList[ItemBonusRes.BOUNS_POI];
    }

    public bool isStunAttack()
    {
        return GlobalRes.m_rand.Next(0, 100) < getWeaponInHand().myBonusValueList[ItemBonusRes.BOUNS_STU];
    }

    private Item getWeaponInHand()
    {
        return myEqList[myWeaponCat == ItemRes.ITEM_MELEE ? UIInventory.UI_MELEE : UIInventory.UI_RANGE];
    }

    // -------------------------------------- skills
    public int getSkillPoint()
    {
        return mySkillPoint;
    }

    public void setSkillPoint(int point)
    {
        mySkillPoint = point;
    }

    /// <summary>
    /// slot is 0 to 2; an empty slot holds -1.
    /// </summary>
    public void equipSkill(int slot, int skillID)
    {
        myEqSkill[slot] = skillID;
    }

    public int getEqSkill(int slot)
    {
        return myEqSkill[slot];
    }

    // -------------------------------------- equipment
    public Item[] getEqList()
    {
        return myEqList;
    }

    /// <summary>
    /// Puts the slot's default item in place and the item back in the bag; a default item only
    /// leaves the slot.
    /// </summary>
    public void unEquip(int slot)
    {
        Item item = myEqList[slot];
        if (MainChar.getInstance() != null)
        {
            MainChar.getInstance().unEquip(slot);
        }
        else
        {
            myEqList[slot] = ItemRes.getInstance().getDeflautItem(slot);
        }
        // Equipped items stay in the item array, so only the bag place is given back.
        if (!ItemRes.getInstance().isDefaultItem(item))
        {
            myInventory.AddItemToBag(item.myUniqueID);
        }
    }

    /// <summary>
    /// While set, the character has no weapon to aim (the start of the tutorial).
    /// </summary>
    public void setUnequip(bool flag)
    {
        myIsUnequip = flag;
    }

    public bool getIsUnequip()
    {
        return myIsUnequip;
    }

    /// <summary>
    /// The tutorial chest has been opened: the character may use weapons again.
    /// </summary>
    public void specailTut()
    {
        myIsUnequip = false;
    }

    // -------------------------------------- stages and flags
    public void unlockStage(int stageID)
    {
        isUnlockStage[stageID - 1] = true;
    }

    /// <summary>
    /// The stage is played again: its chests, doors and obstacles are back.
    /// </summary>
    public void resetStage()
    {
        for (int i = 0; i <= GlobalRes.MAX_STAGE_DROPITEM; i++)
        {
            myDropItem[myCurStageID, i] = false;
        }
    }

    public void SetDropItem(int stage, int dropID)
    {
        myDropItem[stage, dropID] = true;
    }

    public bool checkDropItem(int stage, int dropID)
    {
        return myDropItem[stage, dropID];
    }

    public void resetDropItemData()
    {
        Array.Clear(myDropItem, 0, myDropItem.Length);
    }

    public bool getSecretFlag(int secretID)
    {
        return mySecretFlag[secretID];
    }

    public void setIsSecretFlag(int secretID, bool flag)
    {
        mySecretFlag[secretID] = flag;
    }

    public void resetSecretFlag()
    {
        Array.Clear(mySecretFlag, 0, mySecretFlag.Length);
    }

    public void ResetCrystal()
    {
        Array.Clear(myCrystalFlag, 0, myCrystalFlag.Length);
    }

    /// <summary>
    /// Shows hidden area n of the current stage's map; the first time counts in the records.
    /// </summary>
    public void unLockHiddenArea(int areaIndex)
    {
        int stage = Game.getInstance().myGameStage;
        if (!isHiddenMapShown[stage - 1, areaIndex])
        {
            isHiddenMapShown[stage - 1, areaIndex] = true;
            hiddenAreaFound++;
        }
    }

    public void setTutorial(int count)
    {
        tutorialCount = count;
    }

    // -------------------------------------- quests
    public int getCurrentQuestID()
    {
        return myCurrentQuestID;
    }

    public void setCurrentQuestID(int questID)
    {
        myCurrentQuestID = questID;
    }

    /// <summary>
    /// Forgets the quest followed in the journal and by the pointer, including the one a save
    /// restored; the callers clear the quest progress with it.
    /// </summary>
    public void resetDetailmessage()
    {
        myCurrentQuestID = 0;
        myLoadedCurrentQuestID = 0;
    }

    // -------------------------------------- save and load
    // Keys are GlobalRes.KEY_CHAR + slot + name + data type, in the slot's own file.

    /// <summary>
    /// Writes the character to the slot's file, leaving that file selected; Flush writes it.
    /// </summary>
    public void saveData(int slot)
    {
        PlayerPrefs.myPlayerPrefsPath(slot);
        string key = GlobalRes.KEY_CHAR + slot;
        saveTime = DateTime.Now;

        string type = GameSave.GetSaveDataType(slot, GlobalRes.MYINDEXSAVE);
        PlayerPrefs.SetString(key + "CharName" + type, myCharName);
        PlayerPrefs.SetInt(key + "ClassID" + type, myClassID);
        PlayerPrefs.SetInt(key + "Level" + type, myLevel);
        PlayerPrefs.SetInt(key + "CurStageID" + type, myCurStageID);
        PlayerPrefs.SetInt(key + "HairIndex" + type, myHairIndex);
        PlayerPrefs.SetInt(key + "HairColorIndex" + type, myHairColorIndex);
        PlayerPrefs.SetInt(key + "ClothIndex" + type, myClothIndex);
        PlayerPrefs.SetString(key + "SaveTime" + type, saveTime.Ticks.ToString());
        PlayerPrefs.SetFloat(key + "PlayTime" + type, myPlayTime);
        GameSave.SaveDataType(slot, GlobalRes.MYINDEXSAVE);

        type = GameSave.GetSaveDataType(slot, GlobalRes.MYMAINCHARSTATSAVE);
        PlayerPrefs.SetInt(key + "Exp" + type, myExp);
        PlayerPrefs.SetInt(key + "RemainAttributePoints" + type, myRemainAttributePoints);
        PlayerPrefs.SetString(key + "BasicAttri" + type, string.Join(",", myBasicAttri));
        PlayerPrefs.SetInt(key + "CurrHP" + type, myCurrHP);
        PlayerPrefs.SetInt(key + "CurrPP" + type, myCurrPP);
        PlayerPrefs.SetInt(key + "SkillPoint" + type, mySkillPoint);
        int[] skillLevel = new int[mySkillManager.getNumOfSkill()];
        for (int i = 0; i < skillLevel.Length; i++)
        {
            skillLevel[i] = mySkillManager.getMySkillLevelByID(i);
        }
        PlayerPrefs.SetString(key + "SkillLevel" + type, string.Join(",", skillLevel));
        PlayerPrefs.SetString(key + "EqSkill" + type, string.Join(",", myEqSkill));
        PlayerPrefs.SetBool(key + "WeaponType" + type, myInventory.myWeaponType);
        PlayerPrefs.SetInt(key + "TutorialCount" + type, tutorialCount);
        PlayerPrefs.SetInt(key + "TutorialCourt" + type, Game.getInstance().myUITutorialCourt);
        PlayerPrefs.SetBool(key + "FinishGame" + type, myFinishGameCharSlot[slot]);
        PlayerPrefs.SetString(key + "UnlockStage" + type, flagsToString(isUnlockStage));
        PlayerPrefs.SetString(key + "StageClear" + type, flagsToString(isStageClear));
        PlayerPrefs.SetString(key + "DropItem" + type, flagsToString(myDropItem));
        PlayerPrefs.SetString(key + "SecretFlag" + type, flagsToString(mySecretFlag));
        PlayerPrefs.SetString(key + "CrystalFlag" + type, flagsToString(myCrystalFlag));
        PlayerPrefs.SetString(key + "HiddenMap" + type, flagsToString(isHiddenMapShown));
        PlayerPrefs.SetFloat(key + "NumEnKill" + type, numEnKill);
        PlayerPrefs.SetFloat(key + "HighCombo" + type, highCombo);
        PlayerPrefs.SetFloat(key + "MaxDmg" + type, myMaxDmg);
        PlayerPrefs.SetFloat(key + "DieTimer" + type, mydieTimer);
        PlayerPrefs.SetFloat(key + "MissTimer" + type, myMissTimer);
        PlayerPrefs.SetFloat(key + "UseItemTimer" + type, useItemTimer);
        PlayerPrefs.SetFloat(key + "UsedOthercoin" + type, usedOthercoin);
        PlayerPrefs.SetFloat(key + "HiddenAreaFound" + type, hiddenAreaFound);
        PlayerPrefs.SetFloat(key + "PrefectRare" + type, prefectRare);
        for (int i = 0; i < myBoxDropTimer.Length; i++)
        {
            PlayerPrefs.SetFloat(key + "BoxDropTimer" + i + type, myBoxDropTimer[i]);
        }
        PlayerPrefs.SetFloat(key + "PlayingTime" + type, myPlayingTime);
        GameSave.SaveDataType(slot, GlobalRes.MYMAINCHARSTATSAVE);

        type = GameSave.GetSaveDataType(slot, GlobalRes.SETMYQUESTSAVE);
        PlayerPrefs.SetInt(key + "QuestStartPoint" + type, myQuestStartPoint);
        PlayerPrefs.SetInt(key + "CurrentQuestID" + type, myCurrentQuestID);
        PlayerPrefs.SetString(key + "QuestActive" + type, flagsToString(myQuestActive));
        PlayerPrefs.SetString(key + "QuestFinish" + type, flagsToString(myQuestFinish));
        PlayerPrefs.SetString(key + "EventStartPoint" + type, string.Join(",", myEventStartPoint));
        GameSave.SaveDataType(slot, GlobalRes.SETMYQUESTSAVE);

        myInventory.saveData(slot);
        myInventory.SaveMyEqData(slot);
    }

    /// <summary>
    /// What the slot list shows: name, class, level, area, looks, save time and play time.
    /// </summary>
    public void loadIndex(int slot)
    {
        PlayerPrefs.myPlayerPrefsPath(slot);
        string key = GlobalRes.KEY_CHAR + slot;
        string type = GameSave.GetLoadDataType(slot, GlobalRes.MYINDEXSAVE);
        myCharName = PlayerPrefs.GetString(key + "CharName" + type, string.Empty);
        myClassID = PlayerPrefs.GetInt(key + "ClassID" + type, GlobalRes.CLASS_PIONEER_ID);
        myLevel = PlayerPrefs.GetInt(key + "Level" + type, 1);
        myCurStageID = PlayerPrefs.GetInt(key + "CurStageID" + type, 1);
        myHairIndex = PlayerPrefs.GetInt(key + "HairIndex" + type, 0);
        myHairColorIndex = PlayerPrefs.GetInt(key + "HairColorIndex" + type, 0);
        myClothIndex = PlayerPrefs.GetInt(key + "ClothIndex" + type, 0);
        saveTime = new DateTime(long.Parse(PlayerPrefs.GetString(key + "SaveTime" + type, "0")));
        myPlayTime = PlayerPrefs.GetFloat(key + "PlayTime" + type, 0);
    }

    /// <summary>
    /// Reads the whole character of the slot and its quest progress; with isLoadInventory also its
    /// bag and equipment. HP and PP are then kept within the maxima of the loaded character.
    /// </summary>
    public void loadCharStatsData(int slot, bool isLoadInventory)
    {
        loadIndex(slot);
        string key = GlobalRes.KEY_CHAR + slot;
        string type = GameSave.GetLoadDataType(slot, GlobalRes.MYMAINCHARSTATSAVE);
        myExp = PlayerPrefs.GetInt(key + "Exp" + type, 0);
        myRemainAttributePoints = PlayerPrefs.GetInt(key + "RemainAttributePoints" + type, 0);
        stringToList(PlayerPrefs.GetString(key + "BasicAttri" + type, string.Empty), myBasicAttri);
        myCurrHP = PlayerPrefs.GetInt(key + "CurrHP" + type, 0);
        myCurrPP = PlayerPrefs.GetInt(key + "CurrPP" + type, 0);
        mySkillPoint = PlayerPrefs.GetInt(key + "SkillPoint" + type, 0);
        // Attributes come first: passive skills compute their values from them.
        int[] skillLevel = new int[mySkillManager.getNumOfSkill()];
        stringToList(PlayerPrefs.GetString(key + "SkillLevel" + type, string.Empty), skillLevel);
        for (int i = 0; i < skillLevel.Length; i++)
        {
            mySkillManager.setMySkillLevelByID(skillLevel[i], i);
        }
        stringToList(PlayerPrefs.GetString(key + "EqSkill" + type, "-1,-1,-1"), myEqSkill);
        myInventory.myWeaponType = PlayerPrefs.GetBool(key + "WeaponType" + type, true);
        tutorialCount = PlayerPrefs.GetInt(key + "TutorialCount" + type, 0);
        Game.getInstance().myUITutorialCourt = PlayerPrefs.GetInt(key + "TutorialCourt" + type, 0);
        myFinishGameCharSlot[slot] = PlayerPrefs.GetBool(key + "FinishGame" + type, false);
        stringToFlags(PlayerPrefs.GetString(key + "UnlockStage" + type, "1"), isUnlockStage);
        stringToFlags(PlayerPrefs.GetString(key + "StageClear" + type, string.Empty), isStageClear);
        stringToFlags(PlayerPrefs.GetString(key + "DropItem" + type, string.Empty), myDropItem);
        stringToFlags(PlayerPrefs.GetString(key + "SecretFlag" + type, string.Empty), mySecretFlag);
        stringToFlags(PlayerPrefs.GetString(key + "CrystalFlag" + type, string.Empty), myCrystalFlag);
        stringToFlags(PlayerPrefs.GetString(key + "HiddenMap" + type, string.Empty), isHiddenMapShown);
        numEnKill = PlayerPrefs.GetFloat(key + "NumEnKill" + type, 0);
        highCombo = PlayerPrefs.GetFloat(key + "HighCombo" + type, 0);
        myMaxDmg = PlayerPrefs.GetFloat(key + "MaxDmg" + type, 0);
        mydieTimer = PlayerPrefs.GetFloat(key + "DieTimer" + type, 0);
        myMissTimer = PlayerPrefs.GetFloat(key + "MissTimer" + type, 0);
        useItemTimer = PlayerPrefs.GetFloat(key + "UseItemTimer" + type, 0);
        usedOthercoin = PlayerPrefs.GetFloat(key + "UsedOthercoin" + type, 0);
        hiddenAreaFound = PlayerPrefs.GetFloat(key + "HiddenAreaFound" + type, 0);
        prefectRare = PlayerPrefs.GetFloat(key + "PrefectRare" + type, 0);
        for (int i = 0; i < myBoxDropTimer.Length; i++)
        {
            myBoxDropTimer[i] = PlayerPrefs.GetFloat(key + "BoxDropTimer" + i + type, 0);
        }
        myPlayingTime = PlayerPrefs.GetFloat(key + "PlayingTime" + type, 0);

        loadQuestEvent(slot);
        if (isLoadInventory)
        {
            loadInventory(slot);
        }
        updateAttribute();
    }

    public void loadQuestEvent(int slot)
    {
        PlayerPrefs.myPlayerPrefsPath(slot);
        string key = GlobalRes.KEY_CHAR + slot;
        string type = GameSave.GetLoadDataType(slot, GlobalRes.SETMYQUESTSAVE);
        myQuestStartPoint = PlayerPrefs.GetInt(key + "QuestStartPoint" + type, 0);
        myCurrentQuestID = myLoadedCurrentQuestID = PlayerPrefs.GetInt(key + "CurrentQuestID" + type, 0);
        stringToFlags(PlayerPrefs.GetString(key + "QuestActive" + type, string.Empty), myQuestActive);
        stringToFlags(PlayerPrefs.GetString(key + "QuestFinish" + type, string.Empty), myQuestFinish);
        stringToList(PlayerPrefs.GetString(key + "EventStartPoint" + type, string.Empty), myEventStartPoint);
    }

    /// <summary>
    /// Reads the bag, then equips the saved items; slots saved with a default item get it anew,
    /// made for the character's class.
    /// </summary>
    public void loadInventory(int slot)
    {
        PlayerPrefs.myPlayerPrefsPath(slot);
        myInventory.loadData(slot);
        for (int i = 0; i < myEqList.Length; i++)
        {
            myEqList[i] = ItemRes.getInstance().getDeflautItem(i);
        }
        myInventory.LoadMyEqData(slot);
    }

    // Flags are kept as a string of 0 and 1; a missing tail reads as false.
    private static string flagsToString(Array flags)
    {
        string s = string.Empty;
        foreach (bool flag in flags)
        {
            s += flag ? "1" : "0";
        }
        return s;
    }

    private static void stringToFlags(string s, bool[] flags)
    {
        for (int i = 0; i < flags.Length; i++)
        {
            flags[i] = i < s.Length && s[i] == '1';
        }
    }

    private static void stringToFlags(string s, bool[,] flags)
    {
        int columns = flags.GetLength(1);
        for (int i = 0; i < flags.Length; i++)
        {
            flags[i / columns, i % columns] = i < s.Length && s[i] == '1';
        }
    }

    // A comma list of ints; values beyond it keep what the list holds.
    private static void stringToList(string s, int[] list)
    {
        if (s.Length == 0)
        {
            return;
        }
        string[] values = s.Split(',');
        for (int i = 0; i < values.Length && i < list.Length; i++)
        {
            list[i] = int.Parse(values[i]);
        }
    }
}
