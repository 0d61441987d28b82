/*
 * Builds and holds the player's skill objects, one per entry of SkillRes's skill info list, and
 * answers level, tier and use queries on them. init must be called first: it registers the
 * instance, loads SkillRes if its list is empty, and creates a Skill subclass for each info
 * according to its myID. Skills sit in list order, and methods taking a skill ID use it directly
 * as the list index, so IDs are expected to match positions 0 to 20. Each skill type groups seven
 * consecutive IDs, type 0 at 0–6, type 1 at 7–13 and type 2 at 14–20, which the total and tier
 * calculations rely on.
 */
using System.Collections;
using UnityEngine;

public class SkillManager
{
    // singleton class
    public static SkillManager _instance;
    /// <summary>
    /// Filled only by init; holds Skill objects in the order SkillRes lists their infos.
    /// </summary>
    private ArrayList mySkillList;
    /// <summary>
    /// Points needed per tier, with the row as the skill type and the column as the tier index 0 to
    /// 2: types 0 and 1 open tiers at 0, 5 and 15 points, type 2 at 0, 5 and 10.
    /// </summary>
    public int[,] reqOfTeir 
        = new int[,] {{0, 5, 15}, {0, 5, 15}, {0, 5, 10}};
    public static SkillManager getInstance()
    {
        return _instance;
    }
    /// <summary>
    /// The instance is registered here rather than in Awake, so getInstance returns null until init
    /// runs; calling init again replaces the list with newly built skills.
    /// </summary>
    public void init()
    {
        // Singleton
        _instance = this;
        mySkillList = new ArrayList();
        
        // install skills
        if(SkillRes.getInstance().getSkillinfoList().Count <= 0)
        {
            SkillRes.getInstance().init();
        }
        
        // skill for attach
        foreach (SkillRes.Skill_INFO myinfo 
                    in SkillRes.getInstance().getSkillinfoList())
        {
            // A base Skill is built first so that an ID with no case below still gets an entry,
            // keeping later list positions in step with the info list.
            Skill newSkill = new Skill();
            newSkill.init(myinfo, 0);
            
            // Each case replaces the base skill with its subclass, initialised with the same info.
            switch (myinfo.myID)
            {
                // ID: 0 - Charge 
                // type: 0 - Attack skills
                case 0:
                    Charge mySkill0 = new Charge();
                    mySkill0.init(myinfo, 0);
                    newSkill = mySkill0;
                    break;
                    
                // ID: 1 - Butterfly Effect
                // type: 0 - Attack skills
                case 1:
                    ButterflyEffect mySkill1 = new ButterflyEffect();
                    mySkill1.init(myinfo, 0);
                    newSkill = mySkill1;
                    break;
                    
                    
                // ID: 2 - Emergency Evade
                // type: 0 - Attack skills
                case 2:
                    EmergencyEvade mySkill2 = new EmergencyEvade();
                    mySkill2.init(myinfo, 0);
                    newSkill = mySkill2;
                    break;
                    
                    
                // ID: 3 - Strong Arms
                // type: 0 - Attack skills
                case 3:
                    StrongArms mySkill3 = new StrongArms();
                    mySkill3.init(myinfo, 0);
                    newSkill = mySkill3;
                    break;
                    
                    
                // ID: 4 - Entangled Roots
                // type: 0 - Attack skills
                case 4:
                    EntangledRoots mySkill4 = new EntangledRoots();
                    mySkill4.init(myinfo, 0);
                    newSkill = mySkill4;
                    break;
                    
                    
                // ID: 5 - Fast Mover
                // type: 0 - Attack skills
                case 5:
                    FastMover mySkill5 = new FastMover();
                    mySkill5.init(myinfo, 0);
                    newSkill = mySkill5;
                    break;

                    
                // ID: 6 - Adrenaline Shot
                // type: 0 - Attack skills
                case 6:
                    AdrenalinShot mySkill6 = new AdrenalinShot();
                    mySkill6.init(myinfo, 0);
                    newSkill = mySkill6;
                    break;

                    
                // ID: 7 - Force Repulsor
                // type: 1 - En skills
                case 7:
                    ForceRepulser mySkill7 = new ForceRepulser();
                    mySkill7.init(myinfo, 0);
                    newSkill = mySkill7;
                    break;

                    
                // ID: 8 - Accurrate aiming
                // type: 1 - En skills
                case 8:
                    AccurateAiming mySkill8 = new AccurateAiming();
                    mySkill8.init(myinfo, 0);
                    newSkill = mySkill8;
                    break;
                    
                    
                // ID: 9 - ENOverride
                // type: 1 - En skills
                case 9:
                    ENOverride mySkill9 = new ENOverride();
                    mySkill9.init(myinfo, 0);
                    newSkill = mySkill9;
                    break;
                    
                    
                // ID: 10 - DeadlyDamage
                // type: 1 - En skills
                case 10:
                    DeadlyDamage mySkill10 = new DeadlyDamage();
                    mySkill10.init(myinfo, 0);
                    newSkill = mySkill10;
                    break;
                    
                    
                // ID: 11 - ENManager
                // type: 1 - En skills
                case 11:
                    ENManager mySkill11 = new ENManager();
                    mySkill11.init(myinfo, 0);
                    newSkill = mySkill11;
                    break;
                    
                    
                // ID: 12 - OpticCamo
                // type: 1 - En skills
                case 12:
                    OpticCamo mySkill12 = new OpticCamo();
                    mySkill12.init(myinfo, 0);
                    newSkill = mySkill12;
                    break;
                    
                // ID: 13 - SatilliteCannon
                // type: 1 - En skills
                case 13:
                    SatelliteCannon mySkill13 = new SatelliteCannon();
                    mySkill13.init(myinfo, 0);
                    newSkill = mySkill13;
                    break;
                    
                // ID: 14 - Be tough
                // type: 2 - Rec skills
                case 14:
                    BeTough mySkill14 = new BeTough();
                    mySkill14.init(myinfo, 0);
                    newSkill = mySkill14;
                    break;
                    
                // ID: 15 - Highly Concentrated
                // type: 2 - Rec skills
                case 15:
                    HighlyConcentrated mySkill15 = new HighlyConcentrated();
                    mySkill15.init(myinfo, 0);
                    newSkill = mySkill15;
                    break;
                    
                // ID: 16 - Fast Learner
                // type: 2 - Rec skills
                case 16:
                    FastLearner mySkill16 = new FastLearner();
                    mySkill16.init(myinfo, 0);
                    newSkill = mySkill16;
                    break;
                    
                // ID: 17 - No refund
                // type: 2 - Rec skills
                case 17:
                    NoRefund mySkill17 = new NoRefund();
                    mySkill17.init(myinfo, 0);
                    newSkill = mySkill17;
                    break;
                    
                // ID: 18 - Combo Maniac
                // type: 2 - Rec skills
                case 18:
                    ComboManiac mySkill18 = new ComboManiac();
                    mySkill18.init(myinfo, 0);
                    newSkill = mySkill18;
                    break;
                    
                // ID: 19 - Killer's Spirit
                // type: 2 - Rec skills
                case 19:
                    KillersSpirit mySkill19 = new KillersSpirit();
                    mySkill19.init(myinfo, 0);
                    newSkill = mySkill19;
                    break;
                    
                // ID: 20 - Enhanced Metabolism
                // type: 2 - Rec skills
                case 20:
                    EnhancedMetabolism mySkill20 = new EnhancedMetabolism();
                    mySkill20.init(myinfo, 0);
                    newSkill = mySkill20;
                    break;
                    
                   
            }
            // Exactly one entry is added per info, whatever its ID.
            mySkillList.Add(newSkill);
        }
    }
    
    public int getTotalSkillLevel(int SkillTypeID)
    {
        int result = 0;
        // Each type owns seven consecutive IDs, so type 1 sums IDs 7 to 13. Any type outside 0 to
        // 2 sums all 21 skills instead, which needs the list to hold at least 21 entries.
        int startID = SkillTypeID * 7;
        int endID = startID + 7;
        if((SkillTypeID > 2) || (SkillTypeID < 0))
        {
            startID = 0;
            endID = 21;
        }
        
        for(int i = startID; i < endID; i++)
        {
            Skill mySkill = (Skill)mySkillList[i];
            result += mySkill.getLevel();
        }
        
        return result;
    }
    
    /// <summary>
    /// No range check here: an ID outside the list throws ArgumentOutOfRangeException from the
    /// ArrayList, unlike getSkillByID. The level is set before updatePaSkill runs.
    /// </summary>
    public void setMySkillLevelByID(int LV, int skillID)
    {
        Skill mySkill = mySkillList[skillID] as Skill;
        mySkill.setLevel(LV);
        mySkill.updatePaSkill();
    }
    
    public int getMySkillLevelByID(int skillID)
    {
        Skill mySkill = mySkillList[skillID] as Skill;
        return mySkill.getLevel();
    }
    
    /// <summary>
    /// Thresholds are checked from the highest tier down and the first one reached wins: a type 0
    /// total of 7 fails 15, passes 5 and returns 2. SkillTypeID must be 0 to 2 because it indexes a
    /// table row directly; as column 0 needs 0 points, any non-negative total reaches at least tier
    /// 1.
    /// </summary>
    public int getTierLevel(int SkillTypeID)
    {
        int totalPoint = getTotalSkillLevel(SkillTypeID);
        
        // teir 3
        for(int i = 2; i >= 0; i--)
        {
            if (totalPoint >= reqOfTeir[SkillTypeID, i])
            {
                return (i + 1);
            }
        }
        
        return 1;
    }
    
    public Skill getSkillByID(int skillID)
    {
        // Out-of-range IDs get a new empty Skill rather than null, so callers can always call
        // methods on the result; isSkillLearn, useSkillByID and getValueByID reject it by checking
        // getID() == -1.
        if(skillID < 0 || skillID >= mySkillList.Count)
        {
            Skill ret1 = new Skill();
            ret1.setEmpty();
            return ret1;
        }
        else
        {
            return mySkillList[skillID] as Skill;
        }
    }

    /// <summary>
    /// The skill's own type picks both the total and the table row, and its tier level picks the
    /// column: a type 2 skill at tier level 2 needs 10 points spent in type 2 before levelUp is
    /// tried. The result is levelUp's own when the threshold is met and false otherwise; skillID is
    /// not range-checked.
    /// </summary>
    public bool levelUpSkillByID(int skillID)
    {
        Skill mySkill = mySkillList[skillID] as Skill;
        
        // Greater or equal: a tier needing 5 points opens at 5. The tier level is used
        // directly as the column, so it must stay within 0..2.
        if(getTotalSkillLevel(mySkill.getMyType()) 
            >= reqOfTeir[mySkill.getMyType(), mySkill.getTeirLevel()])
        {
            return mySkill.levelUp();
        }
        else
            return false;
    }
    
    public bool isSkillLearn(int SKillID)
    {
        Skill mySkill = getSkillByID(SKillID);
        if(mySkill.getID() == -1)
        {
            return false;
        }
        
        // A skill counts as learned once its level is above zero.
        return mySkill.getLevel() > 0;
    }
    
    public int getNumOfSkill()
    {
        return mySkillList.Count;
    }
    
    public void useSkillByID(int SkillID)
    {
        Skill mySkill = getSkillByID(SkillID);
        
        if(mySkill.getID() == -1)
        {
            Debug.Log ("cannot use skill with wrong skillID");
            return;
        }
        
        mySkill.useSkill();
    }
    
    /// <summary>
    /// valueID is passed straight to the skill's getSkillValue; an unknown skill ID logs a line and
    /// yields 0.
    /// </summary>
    public float getValueByID(int SkillID, int valueID)
    {
        Skill mySkill = getSkillByID(SkillID);
        
        if(mySkill.getID() == -1)
        {
            Debug.Log ("cannot use skill with wrong skillID");
            return 0;
        }
        
        return mySkill.getSkillValue(valueID);
    }
    
    // get skill effect and time
    public void process()
    {
        // Runs every skill's skillProcess in list order, whether or not it has been learned.
        foreach(Skill mySkill in mySkillList)
        {
            mySkill.skillProcess();
        }
    }
    
    // reset level
    public void Reset()
    {
        // Sets every level to 0 through setLevel; the skill objects themselves are kept.
        for(int i = 0; i < mySkillList.Count; i++)
        {
            Skill mySkill = mySkillList[i] as Skill;
            mySkill.setLevel(0);
        }
    }
}
