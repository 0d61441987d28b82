/*
 * Holds one skill's per-level numbers, read from a SkillRes.Skill_INFO table whose rows are levels
 * and whose columns 0–3 are effect values, 4 the cooldown and 5 the PP cost. init copies the
 * static fields and calls setLevel, which caches the row for the clamped level, and levelUp
 * advances that level and reapplies the passive hook. useSkill spends the main character's PP and
 * starts a cooldown that skillProcess must count down each frame. Subclasses override
 * paSkillEvent, useSkillEvent and SetSkillInfoDesc to supply the effect and labels.
 */
using UnityEngine;


public class Skill
{
	protected string name =string.Empty;
	protected string myDesc = string.Empty;
	protected int myID = -1;
	protected int mySkillID = -1;
	protected int myType;
	protected int SkillLevel =-1;
	protected int myTeir =-1;
	protected bool isUseSkill;
	protected bool isActive ;
	/// <summary>
	/// Effect values of the current level, columns 0–3 of the info row, zeroed at level 0.
	/// </summary>
	protected float[] mySkill = new float[4];
    private float cdTime = -1;
    private int PP = -1;



	protected float myCDSkillTime;

	protected SkillRes.Skill_INFO info;
	protected string myAnimateName;
	protected Texture2D myIcon;
	protected string[] myInfoDesc = new string[4];
	protected string[] myDescByInfo = new string[4];
	protected string myShortDesc;
	protected int mySkillCap;
	protected int myPtReq;

	public Skill ()
	{
	}

	public virtual void init (SkillRes.Skill_INFO info1 , int level)
	{
		if (info1 != null) {
			myID = info1.myID;
			myTeir = info1.myTeir;
			myType = info1.myType;
			myDesc = info1.myDesc;
			name = info1.myName;
			isActive = info1.mySkillIsActive;
			myAnimateName = info1.myAnimateName;
			myIcon = Resources.Load ("Texture/Skill icons/" + info1.myIconName) as Texture2D;
			myShortDesc = info1.myShortDesc;
			mySkillCap = info1.skillCap;
			myPtReq = info1.skillReq;
		}
		// setLevel below reads its row from this table, so info must be assigned first.
		info = info1;
		myCDSkillTime = -1;
		setLevel (level);
		isUseSkill = false;
	}

	public Texture2D getIconTexture ()
	{
		return myIcon;
	}

	public int getSkillCap ()
	{
		return mySkillCap;
	}

	public void setEmpty ()
	{
		myID = -1;
		myTeir = -1;
		myType = -1;
		myDesc = string.Empty;
		name = "NOSKILL";
	}

	public virtual float getSkillValue (int valueID)
	{
		// Level 0 yields 0 before the index check, so a bad index goes unreported at level 0.
		if (SkillLevel == 0) {
			return 0;
		}
		if (valueID > 3 || valueID < 0) {
			Debug.Log ("valueID cannot more than 3/less than 0");
			return 0;
		}
		return mySkill [valueID];
	}

	public int getLevel ()
	{
		return SkillLevel;
	}

	public int getTeirLevel ()
	{
		return myTeir;
	}

	public int getID ()
	{
		return myID;
	}

	public int getMyType ()
	{
		return myType;
	}

	public string getMyName ()
	{
		return name;
	}

	public string getDesc ()
	{
		return myDesc;
	}

	public string getShortDesc ()
	{
		return myShortDesc;
	}

	public string[] getmyDescByInfo ()
	{
		// Lets the subclass refill the shared label arrays before they are handed out.
		SetSkillInfoDesc ();
		return myDescByInfo;
	}

	public string[] getInfoDesc ()
	{
		SetSkillInfoDesc ();
		return myInfoDesc;
	}

	public bool getIsActive ()
	{
		return isActive;
	}

	public float getCDTime (int level)
	{
		return info.myLevelInfo [level, 4];
	}

	public int getPP (int level)
	{
        return (int) info.myLevelInfo[level, 5];
	}

	public float[] getMySKill (int level)
	{
		float[] a = new float[4];
		a [0] = info.myLevelInfo [level, 0];
		a [1] = info.myLevelInfo [level, 1];
		a [2] = info.myLevelInfo [level, 2];
		a [3] = info.myLevelInfo [level, 3];
		return a;
	}

	public float getMySkillByIndex (int index)
	{
		return info.myLevelInfo [SkillLevel, index];
	}

	public void setLevel (int level)
	{
		SkillLevel = level;
		// With cap 3, level 5 reads row 3; the zero test below uses the requested level, not the
		// clamped one.
		if (SkillLevel > mySkillCap) {
			SkillLevel = mySkillCap;
		}
		if (level == 0) {
			mySkill [0] = 0;
			mySkill [1] = 0;
			mySkill [2] = 0;
			mySkill [3] = 0;
			cdTime = 0;
			PP = 0;
		} else {
			mySkill [0] = info.myLevelInfo [SkillLevel, 0];
			mySkill [1] = info.myLevelInfo [SkillLevel, 1];
			mySkill [2] = info.myLevelInfo [SkillLevel, 2];
			mySkill [3] = info.myLevelInfo [SkillLevel, 3];
			cdTime = info.myLevelInfo [SkillLevel, 4];
			PP = (int) info.myLevelInfo [SkillLevel, 5];
		}
	}

	public void updatePaSkill ()
	{
		paSkillEvent ();
	}

	public bool levelUp ()
	{
		if (SkillLevel >= mySkillCap) {
			return false;
		}
		SkillLevel ++;
		// Also caps at 5, whatever mySkillCap is.
		SkillLevel = Mathf.Min (SkillLevel, 5);
		setLevel (SkillLevel);
		// Reapplies passive effects with the new row values.
		paSkillEvent ();
		return true;
	}

	public void skillProcess ()
	{
		if (!isUseSkill) {
			return;
		}
		// The flag clears one frame after the timer reaches zero or below, so the skill stays on
		// cooldown for that frame too.
		if (myCDSkillTime > 0) {
			myCDSkillTime -= Time.deltaTime;
		} else {
			isUseSkill = false;
		}
	}

	public float getTimerPercentage ()
	{
		// Remaining fraction: 1 right after useSkill, falling toward 0, e.g. 2 s left of an 8 s
		// cooldown gives 0.25.
		return myCDSkillTime / getCDTime (SkillLevel);
	}

	public bool isSkillCoolDown ()
	{
		return isUseSkill;
	}

	public bool useSkill ()
	{
		if (info == null) {
			return false;
		}
		if (!isActive) {
			return false;
		}
		if (!MainChar.getInstance ().canUseSkill ()) {
			return false;
		}
		// Nothing is spent unless the table, active flag, character check and PP check all pass.
		int PPcost = getPP (SkillLevel);
		if (MainCharStat.getInstance ().myCurrPP < PPcost) {
			return false;
		}
		MainCharStat.getInstance ().myCurrPP -= PPcost;
		isUseSkill = true;
		myCDSkillTime = getCDTime (SkillLevel);
		useSkillEvent ();
		return true;
	}

	protected virtual void paSkillEvent ()
	{
		if (isActive) {
			return;
		}
	}

	protected virtual void useSkillEvent ()
	{
	}



	protected virtual void SetSkillInfoDesc ()
	{
	}

	public virtual bool isOkay ()
	{
		// True once the current level reaches the point requirement copied from info.
		return SkillLevel >= myPtReq;
	}

}
