/*
 * Sets the quest activation flag of each listed spawn point on start and clears it on end. Every
 * id must resolve through SpawnPointManager, and the plain activation flag is left alone.
 */
using UnityEngine;

public class PropsActionSpawnPoint : PropsAction
{
    public int[] mySpwanPointIDList;

    public override void propsStartEvent()
    {
        for(int i=mySpwanPointIDList.Length-1; i>=0; i--)
        {
            SpawnPointManager.getInstance().getSpawnPointByID(mySpwanPointIDList[i]).myQuestActivate = true;
        }
    }
    

    public override void propsEndEvent()
    {
        for(int i=mySpwanPointIDList.Length-1; i>=0; i--)
        {
            SpawnPointManager.getInstance().getSpawnPointByID(mySpwanPointIDList[i]).myQuestActivate = false;
        }
    }
}
