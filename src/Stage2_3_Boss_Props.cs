/*
 * On ObjectDestoryEvent, and only once GameTest reports myInitFlag, sends the Retreat order to
 * enemy ID 19 at spawn point bossSpawnPointID and clears that point's myQuestActivate. InitDestory
 * does the same without the flag check and first logs the spawn point count.
 */
using UnityEngine;

public class Stage2_3_Boss_Props : MonoBehaviour {

    public int bossSpawnPointID;

    private void ObjectDestoryEvent()
    {
        if (GameTest.getInstance().myInitFlag)
        {
            SpawnPoint spawnPoint = SpawnPointManager.getInstance().getSpawnPointByID(bossSpawnPointID);

            spawnPoint.sendOrderToEnemyByID(19, "Retreat");

            spawnPoint.myQuestActivate = false;
        }


    }

    private void InitDestory()
    {
        Debug.Log(SpawnPointManager.getInstance().mySpawnPointArray.Count);
        SpawnPoint spawnPoint = SpawnPointManager.getInstance().getSpawnPointByID(bossSpawnPointID);

        spawnPoint.sendOrderToEnemyByID(19, "Retreat");

        spawnPoint.myQuestActivate = false;

    }
}
