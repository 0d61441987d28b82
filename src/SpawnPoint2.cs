/*
 * Adds waves to SpawnPoint: after myWaveCap[wave] spawns, the point pauses for
 * myWaveDuration[wave] seconds, then moves to the next wave, staying on the last one.
 */
using UnityEngine;

public class SpawnPoint2 : SpawnPoint 
{	
	// quest argument
	private int wave;
	public int[] myWaveCap = new int[10];
	public float[] myWaveDuration = new float[10];
	
	private float waveTimer = -1.0f;
	
	private int spawnCount;
	
	// Use this for initialization
	private void Start () 
	{
		numOfEnemy = myWaveCap[wave];
	}
	
	public override void processSpawn()
	{
		if(isActivate == false || myQuestActivate == false)
        {
            return;
        }
        
        
        // The wave pause only counts down while the player is inside and the quest allows
        // spawning.
        if(waveTimer > 0)
        {
        	waveTimer -= Time.deltaTime;
        }
       	else     
        {
        	base.processSpawn();
        }
	}
	
	protected override bool spwanEnemy()
	{
		if(myEnemyList.Count >= numOfEnemy)
		{
			return false;
		}
		
		bool result = base.spwanEnemy();
		
		if(result == false)
		{
			return false;
		}
		
		spawnCount++;
		if(spawnCount >= myWaveCap[wave])
		{
			waveTimer = myWaveDuration[wave];
			wave++;
			// Clamped with myWaveDuration.Length but also used to index myWaveCap, so both arrays
			// need the same length; with cap[0] = 3 and duration[0] = 5, a 5 s break follows the
			// third spawn.
			if(wave >= myWaveDuration.Length)
			{
				wave = myWaveDuration.Length-1;
			}
			
			numOfEnemy = myWaveCap[wave];
			spawnCount = 0;
		}
		return true;
	}	
}
