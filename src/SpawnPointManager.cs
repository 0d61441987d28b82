/*
 * Collects every SpawnPoint found on objects tagged GlobalRes.TAG_RESPAWN and drives them each
 * frame. init must run after the map loads and is where the instance is registered, so getInstance
 * returns null before it. process runs the spawn points only while the game is not paused and the
 * camera status is 0; EnHpBarprocess updates HP bars only in the opposite case, so the two split
 * the frames between them.
 */
using System.Collections;
using UnityEngine;

public class SpawnPointManager 
{
    public static SpawnPointManager _instance;
    public ArrayList mySpawnPointArray = new ArrayList();
    public bool myInitFlag = false;
    
    // get Instance
    public static SpawnPointManager getInstance()
    {
        return _instance;
    }

    // init all spawn point
    // call after map is loaded
    public void init()
    {
        GameObject[] spawnList = 
            GameObject.FindGameObjectsWithTag(GlobalRes.TAG_RESPAWN);

        foreach (GameObject currentObj in spawnList)
        {
            // Objects with the respawn tag but no SpawnPoint are skipped.
            SpawnPoint currentSpawnPoint 
                = currentObj.GetComponent("SpawnPoint") 
                                    as SpawnPoint;
                                
            if (currentSpawnPoint != null)
                mySpawnPointArray.Add(currentSpawnPoint);
        }

        // single -ton
        _instance = this;
        
        myInitFlag = true;
    }
    
    // return point or null if not exist ID
    public SpawnPoint getSpawnPointByID(int id)
    {
        // Returns the first point with a matching ID; when none matches, a new SpawnPoint with
        // SpwanID -1 comes back instead of null, so callers test SpwanID.
        for(int i = mySpawnPointArray.Count, 
            j = 0; j < i; j++)
        {
            SpawnPoint currentPoint = (SpawnPoint)mySpawnPointArray[j];
            if(currentPoint.SpwanID == id)
            {
                return currentPoint;
            }
        }
        
        SpawnPoint result = new SpawnPoint();
        result.SpwanID = -1;
        
        return result;
        
    }

    public void EnHpBarprocess()
    {
        if(Game.getInstance().myGameStatus == Game.STATUS_PAUSE
            || MainCamera.getInstance().myStatus != 0)
        {
            for(int i = mySpawnPointArray.Count,
            j = 0; j < i; j++)
            {
                SpawnPoint currentPoint = (SpawnPoint)mySpawnPointArray[j];
                currentPoint.EnemyHpBarProcess();
            }
        }
    }

    // call very loop
    public void process()
    {
        if(Game.getInstance().myGameStatus == Game.STATUS_PAUSE
            || MainCamera.getInstance().myStatus != 0)
        {
            return;
        }
        
        // The count is read once before the loop.
        for(int i = mySpawnPointArray.Count,
            j = 0; j < i; j++)
        {
            SpawnPoint currentPoint = (SpawnPoint)mySpawnPointArray[j];
            currentPoint.process();
        }
    }
    
    public void destoryAllSpawnPoint()
    {
        // Clears each point's enemies and drops it from the array; the SpawnPoint components
        // themselves are left in place.
        for(int i = mySpawnPointArray.Count - 1; i >= 0; i--)
        {
            SpawnPoint currentPoint = (SpawnPoint)mySpawnPointArray[i];
            currentPoint.removeAllEnemy();
            mySpawnPointArray.RemoveAt(i);
        }
    }
}
