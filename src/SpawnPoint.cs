/*
 * Spawns enemy prefabs around this point while the player is inside its trigger, keeps the spawned
 * Enemy objects in myEnemyList and runs their per-frame logic. Each process call counts down a
 * short delay between single spawns, tops the list up toward numOfEnemy once mySpawnDuration has
 * passed, then updates living enemies and drops dead ones. Spawn positions come from
 * randomizeSpawnPos, which rotates through four diagonal offsets and raycasts for terrain near
 * this point's height. AddMonster, removeMonster, removeAllEnemy and reset let quest code place
 * and clear enemies outside the timed spawning.
 */
using UnityEngine;
using System.Collections;

////////////////////////////////////////////////////
// Spawn point into Standard Asset script
////////////////////////////////////////////////////
public class SpawnPoint : MonoBehaviour 
{
    public static int GENERATE_SPAWN_ID = 1;             // generate new spawnID
    
    /// <summary>
    /// -1 means no timed spawn has been stamped yet, so the duration check is skipped.
    /// </summary>
    public float   myLastSpawnTime = -1;
    public float   myRadius;
    /// <summary>
    /// -1 turns timed spawning off in processSpawn.
    /// </summary>
    public float   mySpawnDuration;                     // in sec
    /// <summary>
    /// Cap on live entries in myEnemyList for timed spawning; init sets it to 1.
    /// </summary>
    public int     numOfEnemy;
    public ArrayList myEnemyList = new ArrayList();
    public int     SpwanID = -1;
    /// <summary>
    /// How many enemies one spawn round tries to add, further limited by the free room under
    /// numOfEnemy.
    /// </summary>
    public int     numOfSpawn = 1;                      // how many enemy spawn per one duration
    
    public bool     isActivate = false;                 // if activate, see eneny
    /// <summary>
    /// Counts timed spawns and AddMonster calls; it is compared with totalSpawnLimit and zeroed
    /// only by reset.
    /// </summary>
    private int     totalNumOfSpawn = 0;                // -1 is infinite
    
    /// <summary>
    /// Ten prefab slots; empty slots are allowed and skipped when picking at random.
    /// </summary>
    public GameObject[] enemy = new GameObject[10];     // enemy container
    protected float     spawnDelayTimer;                // time delay for spawn
        
    public int    activateRange = 30;                      // if player in this radius, activate
    public bool   myQuestActivate = true;
    
    /// <summary>
    /// -1 means no limit on totalNumOfSpawn.
    /// </summary>
    public int    totalSpawnLimit = -1;                // total spawn
    
    /// <summary>
    /// Shared by every randomizeSpawnPos call to rotate the spawn offset.
    /// </summary>
    private int myDir = 0;

    private void Start()
    {
        spawnDelayTimer = 0;
    }
    
    protected void resetSpawnTimer()
    {
        // A draw of 0 gives (0 + 40) / 200 = 0.2 s, and a draw of 9 gives 49 / 200 = 0.245 s.
        spawnDelayTimer = (GlobalRes.m_rand.Next(0, 10) + 40) / 200.0f;
    }
    
    // if enter, monster Active time as init time            
    private void OnTriggerEnter(Collider other) 
    {
        // Needs a trigger collider on this object; only objects tagged "Player" switch activation.
        if (other.gameObject.tag == "Player")
        {   
            isActivate = true;
        }
    }

    // if exit, monster does not active       
    private void OnTriggerExit(Collider other)
    {
        if(other.gameObject.tag == "Player")
        {   
            isActivate = false;
        }
    }

    public void init(float radius, float spawnDuration)
    {
        myRadius        = radius;
        mySpawnDuration = spawnDuration;
        
        myLastSpawnTime = -1;
        numOfEnemy = 1;
    }
    
    /// <summary>
    /// Points without a SpwanID log their name and X/Z position on every call and do nothing else.
    /// The timer is advanced before spawning so the delay check in spwanEnemy sees this frame's
    /// time.
    /// </summary>
    public void process()
    {
        if(SpwanID == -1)
        {
            Debug.Log (name + ", X: " + gameObject.transform.position.x 
                            + ", Z: " + gameObject.transform.position.z + " have no ID!!");
            return;
        }
        
        timerControl();
        processSpawn();
        processEnemy();
    }

    public void EnemyHpBarProcess()
    {
        // Updates HP bars only, for enemies still alive; the manager calls this while the game is
        // paused or the camera status is non-zero.
        for(int i = myEnemyList.Count - 1; i >= 0; i--)
        {
            Enemy currentEnemy = (Enemy)myEnemyList[i];
            
            if(currentEnemy.canDie() == false)
            {
                currentEnemy.HPBarProcess();
            }
        }
    }
    
    public void processEnemy()
    {
        for(int i = myEnemyList.Count - 1; i >= 0; i--)
        {
            Enemy currentEnemy = (Enemy)myEnemyList[i];

            // While the player is inside the trigger, enemies skip the render check; outside it
            // they use it.
            if(isActivate == true)
            {
                currentEnemy.setEnableCheckRender(false);
            }
            else
            {
                currentEnemy.setEnableCheckRender(true);
            }

            // Iterating backwards lets RemoveAt drop a dead enemy without skipping the next one;
            // dead enemies are deinit'ed after removal.
            if(currentEnemy.canDie() == false)
            {
                currentEnemy.process();
            }
            else
            {
                myEnemyList.RemoveAt(i);
                currentEnemy.deinit();
            }
        }
    }

    protected virtual void timerControl()
    {
        // Once at or below zero the timer is pinned to 0, so a small negative overshoot from the
        // last subtraction does not linger.
        if(spawnDelayTimer > 0)
        {
            spawnDelayTimer -= Time.deltaTime;
        }
        else
        {
            // keep it consistance
            spawnDelayTimer = 0;
        }
    }
    
    /// <summary>
    /// The gates, in order: player inside and quest allows it, timed spawning on, duration elapsed
    /// since the last stamp, total limit not reached, room left in the list.
    /// </summary>
    public virtual void processSpawn()
    {
        // if no activate and no have to 
        if(isActivate == false || myQuestActivate == false)
        {
            return;
        }
        
        // if mySpawnDuration == -1, spawn once time when init
        if(mySpawnDuration == -1)
        {
            return;
        }
        
        // if current time - last spawn < mySpawnDuration 
        // dont create monster
        if(myLastSpawnTime > -1 && Time.time - myLastSpawnTime < mySpawnDuration)
        {
            return;
        }
        
        if(totalSpawnLimit != -1)
        {
            if(totalNumOfSpawn >= totalSpawnLimit)
            {
                return;
            }
        }
        
        // if enemylist is already full
        if(myEnemyList.Count >= numOfEnemy)
        {
            // A full list still stamps the time, so after an enemy dies the next spawn waits up to
            // mySpawnDuration from the last full check.
            myLastSpawnTime = Time.time;
            return;
        }
        
        // cap number of enemy at that time
        int numOfSpawnDif = numOfEnemy - myEnemyList.Count;
        int numOfSpawnReal = 0;
        if(numOfSpawnDif < numOfSpawn)
        {
            numOfSpawnReal = numOfSpawnDif;
        }       
        else
        {
            numOfSpawnReal = numOfSpawn;
        }
        
        for(int i = 0; i < numOfSpawnReal; i++)
        {
            // If the very first spawn fails, nothing is stamped and the next frame tries again; a
            // failure after at least one success, or the last success, stamps the time.
            if(spwanEnemy() == false)
            {
                // cannot generate new enemy
                if(i > 0)
                {
                    myLastSpawnTime = Time.time;
                }
                break;
            }
            
            if (i == numOfSpawnReal - 1)
            {
                // last one
                myLastSpawnTime = Time.time;
            } 
        }
    }
    
    // create the enemy, random from enemy list
    protected virtual bool spwanEnemy()
    {
        // Each success restarts this delay, so a second call before it runs out returns false.
        if(spawnDelayTimer > 0)
        {
            return false;
        }
        bool endFlag = false;
        GameObject newGameObject = null;
        Enemy newEnemy = null;
        
        bool hasAssignedEnemy = false;
        for(int k = 0; k < enemy.Length; k++)
        {
            if(enemy[k] != null)
            {
                hasAssignedEnemy = true;
                break;
            }
        }
        if(!hasAssignedEnemy)
        {
            return false;
        }
        
        // Loops until an enemy survives the type checks below; each rejected one is destroyed and
        // a new slot and position are drawn.
        while(!endFlag)
        {
            // Slots are picked at random and null slots are retried. An array with only null slots
            // is turned away before this loop.
            int currentMonsterID = GlobalRes.m_rand.Next() % 
                                    enemy.Length;
            // only create enemy assigned
            if(enemy[currentMonsterID] != null)
            {
                Vector3 spawnPos = randomizeSpawnPos(
                                        transform.position, myRadius);
                // create new gameobject
                newGameObject = GameObject.Instantiate(
                                    enemy[currentMonsterID],
                                    spawnPos, 
                                    Quaternion.identity) as GameObject;
                
                // get enemy class
                newEnemy = newGameObject.GetComponent<Enemy>();
                newEnemy.SpwanID = SpwanID;
                newEnemy.spawnClass = this;
                
                // if distance between player and enemy less than 10m, update target
                bool isDirectActivate = true;
                // Enemies placed more than 10 units from the main character start with
                // isDirectActivate false.
                if((MainChar.getInstance().gameObject.transform.position
                   - spawnPos).magnitude > 10)
                {
                    isDirectActivate = false;
                }
                newEnemy.init(isDirectActivate);
                    
                switch (newEnemy.myType)
                {
                    case 1:
                    {
                        // Type 1 enemies are discarded when the draw's remainder by 100 is below
                        // 20, and type 2 when it is below 30; continue restarts the outer while
                        // loop, not the switch.
                        if(GlobalRes.m_rand.Next()%100 < 20)
                        {
                            Destroy(newGameObject);
                            newEnemy.DestroyHpBar();
                            
                            continue;
                        }
                    }
                    
                    break;
                    
                    case 2:
                    {
                        if(GlobalRes.m_rand.Next()%100 < 30)
                        {
                            newEnemy.DestroyHpBar();
                            Destroy(newGameObject);
                            
                            continue;
                        }
                    }
                    
                    break;
                }
                
                endFlag = true;
                resetSpawnTimer();
            }
        }
    
        if (newEnemy == null) 
        {
            return true;
        }
        
        myEnemyList.Add(newEnemy);
        totalNumOfSpawn++;
        return true;
    }
    
    // QuestSceneClass
    public GameObject AddMonster(GameObject monster, Vector3 birthPoint, 
                                 float areaSize)
    {
        
        // Bypasses the delay timer, numOfEnemy and totalSpawnLimit but still counts toward
        // totalNumOfSpawn, and enemies start with init(false). Returns null for a null prefab or
        // one without an Enemy component.
        if(monster == null)
        {
            return null;
        }
        
        Enemy newEnemy = null;
    
        // create new object
        GameObject newMonster = null;
        newMonster 
            = GameObject.Instantiate(
                 monster,
                 randomizeSpawnPos(birthPoint, areaSize), 
                 Quaternion.identity) as GameObject;
         
        newEnemy = newMonster.GetComponent<Enemy>();
        if (newEnemy  == null)
        {
            return null;
        }
        
        newEnemy.SpwanID = SpwanID;
        newEnemy.spawnClass = this;
        newEnemy.init(false);
        
        // add to list
        myEnemyList.Add(newEnemy);
        totalNumOfSpawn++;
        
        return newMonster;
    }
    
    // QuestSceneClass
    public void removeMonster(Enemy targetClass)
    {
        // Destroys the whole GameObject rather than calling deinit as processEnemy does.
        targetClass.DestroyHpBar();
        myEnemyList.Remove(targetClass);
        Destroy(targetClass.gameObject);
    }
    
    // QuestSceneClass
    public void removeAllEnemy()
    {
        for(int i = 0; i < myEnemyList.Count; i++)
        {
            Enemy currentEnemy = (Enemy)myEnemyList[i];
            currentEnemy.deinit();
        }
        
        myEnemyList.Clear();
    }
    
    public bool isCharInDistance(float distance)
    {
        // Horizontal distance only: Y is ignored and squared values are compared inclusively, so
        // offsets of 3 and 4 give 25, which is within a distance of 5.
        float distance_x = (float)(  MainChar.getInstance().gameObject.transform.position.x
                        - transform.position.x);
        distance_x = (float)Mathf.Pow(distance_x, 2);
        float distance_z =  (float)( MainChar.getInstance().gameObject.transform.position.z
                        - transform.position.z) ;
        distance_z = (float)Mathf.Pow(distance_z, 2);
        
        float totalDisPow = distance_x + distance_z;
        return (totalDisPow <= Mathf.Pow(distance,2));
    }
    
    
    // return true if all monsters achieve die state
    
    public bool isAllClear()
    {
        if(myEnemyList.Count == 0)
        {
            return true;
        }
        
        foreach (Enemy currentEnemy in myEnemyList)
        {
            if(currentEnemy.getIsDie() == false)
            {
                return false;
            }
        }
        
        return true;
    }
    
    // get random pos from target pos
    public Vector3 randomizeSpawnPos(Vector3 targetPosition, float areaRadius)
    {
        RaycastHit hit;
        
        bool endFlag = false;
        
        Vector2 dir = Vector2.zero;
        
        // myDir steps to 1, 2, 3, then 4 wraps to 0, giving offsets (-r, r), (r, -r), (-r, -r),
        // (r, r) in turn; half of the offset is added to each try, so successive spawns lean
        // toward different diagonals.
        myDir++;
        if (myDir == 0 || myDir == 4) {
            myDir = 0;
            dir = new Vector2(areaRadius,areaRadius);
        }
        if (myDir == 1) {
            dir = new Vector2(-areaRadius,areaRadius);
        }
        if (myDir == 2) {
            dir = new Vector2(areaRadius,-areaRadius);
        }
        if (myDir == 3) {
            dir = new Vector2(-areaRadius,-areaRadius);
        }
        
        // Rays start 20 units above the target and reach down 100 units.
        Vector3 result = targetPosition + Vector3.up * 20;
        
        while(!endFlag)
        {
            // generate random x , z from target
            float raX = GlobalRes.randomizeFloat(areaRadius*2) - areaRadius;
            float raZ = GlobalRes.randomizeFloat(areaRadius*2) - areaRadius;
            
            // Each try adds a random shift plus half the diagonal offset; a failed try subtracts
            // the same amounts, so every try starts from the same point instead of drifting.
            result.x = result.x + raX + (dir.x/2.0f);
            result.z = result.z + raZ + (dir.y/2.0f);
            
            //raycast 
            if(!Physics.Raycast(result, -Vector3.up, out hit, 
                               100, GlobalRes.LAYER_TERRAIN_ID))
            {
                // no terrain below, undo the offset
                result.x = result.x - raX - (dir.x/2.0f);
                result.z = result.z - raZ - (dir.y/2.0f);
            }
            else
            {
                // Ground is accepted only within 0.5 units of this spawn point's own height, even
                // when targetPosition is another point passed by AddMonster.
                if(Mathf.Abs(hit.point.y - transform.position.y) > 0.5f)
                {
                    // decrease the index
                    result.x = result.x - raX - (dir.x/2.0f);
                    result.z = result.z - raZ - (dir.y/2.0f);
                }
                else
                {
                    endFlag = true;
                    return hit.point;
                }
                
            }
        }
        
        // fail
        return transform.position;
    }

    public void sendOrderToEnemyByID(int enemyID, string functionName)
    {
        foreach(Enemy currentEnemy in myEnemyList)
        {
            if(currentEnemy.myEnemyID == enemyID)
            {
            
                // SendMessage calls the named method on the components of each enemy whose
                // myEnemyID matches.
                currentEnemy.gameObject.SendMessage(functionName);
            }
        }
    }
    
    // reset, work in quest counter, if player die, spwanpoint will reset
    // and goto checkpoint again
    public virtual void reset()
    {
        spawnDelayTimer = 0;
            
        // total spawn
        totalNumOfSpawn = 0;
        
        // last spwan time
        myLastSpawnTime = -1;
        
        // kill all monster
        for(int i = myEnemyList.Count - 1; i >= 0; i--)
        {
            // removeMonster takes each enemy out of the list, so the loop walks backwards; the
            // final Clear leaves the list empty either way.
            Enemy currentEnemy = (Enemy)myEnemyList[i];
            removeMonster (currentEnemy);
        }
        
        // clear enemy List
        myEnemyList.Clear();
    }
}
