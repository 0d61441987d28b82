/*
 * On start, runs handleDead on each listed replicator from last to first; the end hook does
 * nothing.
 */
using UnityEngine;

public class PropsActionActiveOther : PropsAction 
{
    public ReplicatorProps[] myOtherReplicatorList;

    public override void propsStartEvent()
    {
        for(int i=myOtherReplicatorList.Length-1; i>=0; i--)
        {
            myOtherReplicatorList[i].handleDead();
        }
    }
    

    public override void propsEndEvent()
    {
    }
}
