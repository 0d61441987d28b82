/*
 * Enables the listed scene objects through their QuestSceneObj component on start and disables
 * them on end.
 */
using UnityEngine;

public class PropsActionDoor : PropsAction
{
    public GameObject[] myObjList;

    public override void propsStartEvent()
    {
        for(int i=myObjList.Length-1; i>=0; i--)
        {
            // Entries not tagged questObj are skipped, so only tagged objects need a QuestSceneObj
            // component.
            if(myObjList[i].tag.CompareTo("questObj") == 0)
            {
                QuestSceneObj obj = myObjList[i].GetComponent<QuestSceneObj>();
                obj.setThisEnable(true);
            }
        }
    }
    

    public override void propsEndEvent()
    {
        for(int i=myObjList.Length-1; i>=0; i--)
        {
            if(myObjList[i].tag.CompareTo("questObj") == 0)
            {
                QuestSceneObj obj = myObjList[i].GetComponent<QuestSceneObj>();
                obj.setThisEnable(false);
            }
        }
    }
}
