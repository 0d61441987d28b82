// Stand-in for the iTween animation plug-in: the calls the game makes (MoveTo, ShakePosition, Hash).
// Each tween is an iTween component on the target object whose Update drives it; easing is linear.
// When a move ends, the "oncomplete" method is sent to "oncompletetarget" (or the object).
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    private const int MOVE = 0;
    private const int SHAKE = 1;

    private int myKind;
    private float myTime;
    private float myElapsed;
    private bool myIgnoreTimeScale;
    private float myLastRealTime;
    private bool myStarted;

    // move
    private Vector3 myFrom;
    private Vector3 myTo;
    private string myOnComplete;
    private GameObject myOnCompleteTarget;
    private object myOnCompleteParams;

    // shake
    private Vector3 myAmount;
    private Vector3 myOffset;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable(args.Length / 2);
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            table[args[i]] = args[i + 1];
        }
        return table;
    }

    /// <summary>Moves target's position to "position" (a Vector3 or Transform) or to "x"/"y"/"z" over
    /// "time" seconds (default 1), then sends "oncomplete".</summary>
    public static void MoveTo(GameObject target, Hashtable args)
    {
        // A new move replaces a move still running on the object.
        foreach (iTween tween in target.GetComponents<iTween>())
        {
            if (tween.myKind == MOVE)
            {
                tween.myKind = -1;
                Destroy(tween);
            }
        }

        Vector3 from = target.transform.position;
        Vector3 to = from;
        if (args.Contains("position"))
        {
            object p = args["position"];
            to = p is Transform ? ((Transform)p).position : (Vector3)p;
        }
        if (args.Contains("x")) to.x = ToFloat(args["x"]);
        if (args.Contains("y")) to.y = ToFloat(args["y"]);
        if (args.Contains("z")) to.z = ToFloat(args["z"]);

        iTween t = target.AddComponent<iTween>();
        t.myKind = MOVE;
        t.Setup(args);
        t.myFrom = from;
        t.myTo = to;
        t.myOnComplete = args["oncomplete"] as string;
        t.myOnCompleteTarget = args.Contains("oncompletetarget") ? (GameObject)args["oncompletetarget"] : target;
        t.myOnCompleteParams = args["oncompleteparams"];
    }

    /// <summary>Shakes target's position by up to amount on each axis, fading out over time seconds,
    /// then returns it to where it would be without the shake.</summary>
    public static void ShakePosition(GameObject target, Vector3 amount, float time)
    {
        iTween t = target.AddComponent<iTween>();
        t.myKind = SHAKE;
        t.Setup(Hash("time", time));
        t.myAmount = amount;
    }

    private void Setup(Hashtable args)
    {
        myTime = args.Contains("time") ? ToFloat(args["time"]) : 1f;
        myIgnoreTimeScale = args.Contains("ignoretimescale") && (bool)args["ignoretimescale"];
        myLastRealTime = Time.realtimeSinceStartup;
    }

    private static float ToFloat(object value)
    {
        return System.Convert.ToSingle(value, System.Globalization.CultureInfo.InvariantCulture);
    }

    void Update()
    {
        if (myKind < 0)
        {
            return;
        }

        float dt = Time.deltaTime;
        if (myIgnoreTimeScale)
        {
            float now = Time.realtimeSinceStartup;
            dt = now - myLastRealTime;
            myLastRealTime = now;
        }
        // A shake's first frame gives the full shake and starts the clock.
        bool first = !myStarted;
        myStarted = true;
        if (!(first && myKind == SHAKE))
        {
            myElapsed += dt;
        }
        bool done = myElapsed >= myTime;
        float percent = done || myTime <= 0f ? 1f : myElapsed / myTime;

        if (myKind == MOVE)
        {
            transform.position = myFrom + (myTo - myFrom) * percent;
            if (done)
            {
                myKind = -1;
                if (!string.IsNullOrEmpty(myOnComplete) && myOnCompleteTarget)
                {
                    if (myOnCompleteParams != null)
                    {
                        myOnCompleteTarget.SendMessage(myOnComplete, myOnCompleteParams, SendMessageOptions.DontRequireReceiver);
                    }
                    else
                    {
                        myOnCompleteTarget.SendMessage(myOnComplete, SendMessageOptions.DontRequireReceiver);
                    }
                }
                Destroy(this);
            }
        }
        else
        {
            // The previous frame's offset is taken back first, so other moves of the object add up.
            Vector3 pos = transform.position - myOffset;
            if (done)
            {
                myOffset = Vector3.zero;
                transform.position = pos;
                myKind = -1;
                Destroy(this);
                return;
            }
            float fade = first ? 1f : 1f - percent;
            myOffset = new Vector3(Random.Range(-myAmount.x, myAmount.x) * fade,
                                   Random.Range(-myAmount.y, myAmount.y) * fade,
                                   Random.Range(-myAmount.z, myAmount.z) * fade);
            transform.position = pos + myOffset;
        }
    }
}
