/*
 * Closes the listed doors when the start hook fires and opens them when the end hook fires, by
 * sending closeAction or openAction to each non-null entry; doors without that handler are
 * ignored.
 */
using UnityEngine;

public class PropsActionScene3Door : PropsAction
{
    public GameObject[] myDoorList;

    public override void propsStartEvent()
    {
        for(int i=myDoorList.Length-1; i>=0; i--)
        {
            if(myDoorList[i] != null)
            {
                //需要gameObject
                myDoorList[i].SendMessage("closeAction", SendMessageOptions.DontRequireReceiver);
            }
        }
    }
    

    public override void propsEndEvent()
    {
        for(int i=myDoorList.Length-1; i>=0; i--)
        {
            if(myDoorList[i] != null)
            {
                //需要gameObject
                myDoorList[i].SendMessage("openAction", SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
