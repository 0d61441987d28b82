/*
 * On ObjectDestoryEvent, once GameTest's init flag is set, sets myQuestActivate true on spawn
 * point bossSpawnPointID.
 */
using UnityEngine;

public class Stage2_3_addBoss_Props : MonoBehaviour {

    public int bossSpawnPointID;

    private void ObjectDestoryEvent()
    {
        if (!GameTest.getInstance().myInitFlag)
            return;
        SpawnPoint spawnPoint = SpawnPointManager.getInstance().getSpawnPointByID(bossSpawnPointID);
        spawnPoint.myQuestActivate = true;

    }
}
