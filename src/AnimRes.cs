/// <summary>
/// Static tables for animation and attack data. ANIM_INFO_ARRAY maps an animation type code (the
/// ANIM_ constants) to a clip name and loop flag, and findAnimByType looks entries up by that code.
/// attInfoArray holds AttackInfo records built in constructor argument order: two angles,
/// bounsRange, bounsKBpwr, upPwr and attackTime.
/// </summary>
public class AnimRes
{


    /// <summary>
    /// Indexed [row, column], three rows of three entries each, so both indices run 0 to 2; the
    /// column count matches ATTACK_ANIM_NUM.
    /// </summary>
    public static AttackInfo[,] attInfoArray = new AttackInfo[,]
    {
        {
        new AttackInfo(70,120, 0.0f, 1.0f, 0.0f, 0.5f),
        new AttackInfo(60, 90, 0.3f,	1.5f, 0.0f, 0.6f),
        new AttackInfo(10, 10, 1.0f,	9.0f, 0.0f, 0.5f),
    },
        {
        new AttackInfo(45, 70, 0.0f,	0.7f, 0.0f, 0.8f),
        new AttackInfo(70, 50, 0.2f,	1.3f, 0.0f, 0.8f),
        new AttackInfo(90, 90, 1.1f,	8.0f, 0.0f, 0.4f),
    },
        {
        new AttackInfo(45, 100, 1.0f,	0.0f, 0.0f, 0.5f),
        new AttackInfo(60, 90, 1.0f,	3.5f, 0.0f, 0.5f),
        new AttackInfo(40, 30, 1.75f,	1.5f, 0.0f, 0.5f),
    }
    };

    public static int ANIM_NONE = 0;
    public static int ANIM_IDLE = 1;
    public static int ANIM_RUN = 2;
    public static int ANIM_ATTACK_MELEE = 3;
    public static int ANIM_ATTACK_ONE_SHOT = 4;

    /// <summary>
    /// Attacks in a combo: the columns of attInfoArray.
    /// </summary>
    public static int ATTACK_ANIM_NUM = 3;

    /// <summary>
    /// findAnimByType scans only this many entries, so it must equal the array length: a larger
    /// value throws IndexOutOfRangeException and a smaller one hides the later entries.
    /// </summary>
    public static int ANIM_INFO_COUNT = 4;
    public static ANIM_INFO[] ANIM_INFO_ARRAY = 
    {
        new ANIM_INFO(1, ANIM_IDLE,"idle-gun",true),
        new ANIM_INFO(2, ANIM_RUN,"run-gun",true),
        new ANIM_INFO(3, ANIM_ATTACK_MELEE,"attack-m01a",false),
        new ANIM_INFO(4, ANIM_ATTACK_ONE_SHOT,"gun-single-shot",false),

    };

	public
    class ANIM_INFO 
    {
        public int myID;
        public int myType;
        public string myAnimName;
        public bool myLoopFlag;
        public ANIM_INFO(int id, int type, string animName, bool loop)
        {
            myID = id;
            myType = type;
            myAnimName = animName;
            myLoopFlag = loop;
        }
    }

    /// <summary>
    /// Returns the first entry whose myType matches, e.g. type 2 (ANIM_RUN) gives the run-gun
    /// entry; ANIM_NONE matches nothing and yields null.
    /// </summary>
    public static ANIM_INFO findAnimByType(int type) {
        for (int ii = 0; ii < ANIM_INFO_COUNT; ii++) {
            if (ANIM_INFO_ARRAY[ii].myType == type)
                return ANIM_INFO_ARRAY[ii];
        }

        return null;

    }

    public class AttackInfo
    {
		
        public int L_angle, R_angle;
        public float bounsRange;
        public float bounsKBpwr;
        public float upPwr;
        public float attackTime;
        public AttackInfo(int l_ang, int r_ang,float range, float KBp,float up,float attTime)
        {
            L_angle = l_ang;
            R_angle = r_ang;
            bounsRange = range;
            bounsKBpwr = KBp;
            upPwr = up;
            attackTime = attTime;
        }
    }
}
