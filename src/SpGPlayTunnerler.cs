/*
 * Counts enemies toward a maximum and reports whether an enemy matches the one target ID set by
 * SetEnemyType.
 */
using UnityEngine;

public class SpGPlayTunnerler : MonoBehaviour 
{
    public static SpGPlayTunnerler _instance;
    private int myenemyID;

    private int myEnemylist;
    private int maxEnemylist;

    

    // single ton class
    private void Awake()
    {
        _instance = this;
    }
    
    public static SpGPlayTunnerler getInstance()
    {
        return _instance;
    }

    // Use this for initialization
    private void Start () 
    {
        
        // Start runs after Awake and resets the target to -1 and the maximum to 20, so values
        // SetEnemyType gave before it runs are overwritten.
        myEnemylist    = 0;
        maxEnemylist   = 20;
        
        myenemyID     = -1;
        
    }

    public void SetEnemyType(int enemyID , int maximumEnList)
    {
        myenemyID = enemyID;
        maxEnemylist = maximumEnList;
    }

    public bool checkEnemyType(Enemy en)
    {
        if(en.myEnemyID != myenemyID)
        {
            return false;
        }

        return true;
    }

    public void addEnemyList()
    {
        // Stops at the maximum; checkGameIsFinish turns true once the count reaches it, at once if
        // the maximum is 0 or less.
        if(myEnemylist < maxEnemylist)
            myEnemylist ++;
    }

    public bool checkGameIsFinish()
    {
       if(myEnemylist >= maxEnemylist)
        {
            return true;

        }

        return false;

    }

}
