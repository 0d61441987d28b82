/*
 * Counts start and end signals and, once a count reaches its target, sends the matching hook name
 * to this GameObject, where a PropsAction subclass on the same object can handle it.
 */
using UnityEngine;

public class PropsActionKeyObj : MonoBehaviour {
    public int myTargetCount = 0;
    protected int myCounter = 0;
    public int myTargetEndCount = 0;
    protected int myEndCounter = 0;
    // Use this for initialization
    void Start () 
    {
        myCounter = 0;
        myEndCounter = 0;
    }
    
    public void addStartCounter()
    {
        myCounter ++;
        // The test is at-or-above, so every call after the target fires again. With target 3,
        // calls three and four both fire, and a target of 0 fires on the first call.
        if(myCounter >= myTargetCount)
        {
            //需要gameObject
            gameObject.SendMessage("propsStartEvent", SendMessageOptions.DontRequireReceiver);
        }
    }

    public void addEndCounter()
    {
        myEndCounter ++;
        if(myEndCounter >= myTargetEndCount)
        {
            //需要gameObject
            gameObject.SendMessage("propsEndEvent", SendMessageOptions.DontRequireReceiver);
        }
    }
}
