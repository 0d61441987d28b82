using System.Collections;
using UnityEngine;

/// <summary>
/// Boss crystals of stage 2-3: the crystals link this object (myStagePropsManager). When all of
/// them are broken, the boss at bossSpawnPointID gets status myStatusID, a status of type
/// GlobalRes.STAT_RAGE, the only state in which that boss can die.
/// </summary>
public class Stage06PropsManager : MonoBehaviour
{
	public int bossSpawnPointID;
	public int bossEnemyID = 19;
	public int myStatusID;

	private ArrayList myCrystalList = new ArrayList();

	void Start()
	{
		// The crystals are obstacles; those linked to this object are the ones counted.
		GameObject[] objs = GameObject.FindGameObjectsWithTag("Obstacle");
		foreach (GameObject obj in objs)
		{
			Stage2_3_Boss_crystal crystal = obj.GetComponent<Stage2_3_Boss_crystal>();
			if (crystal != null && crystal.myStagePropsManager == gameObject)
			{
				myCrystalList.Add(crystal);
			}
		}
	}

	public bool checkAllCrystal()
	{
		foreach (Stage2_3_Boss_crystal crystal in myCrystalList)
		{
			// checkIsReborn tells whether the crystal is broken.
			if (!crystal.checkIsReborn())
				return false;
		}
		return true;
	}

	public void addStatusToEnemy()
	{
		SpawnPoint spawnPoint = SpawnPointManager.getInstance().getSpawnPointByID(bossSpawnPointID);
		foreach (Enemy enemy in spawnPoint.myEnemyList)
		{
			if (enemy.myEnemyID == bossEnemyID)
			{
				enemy.addStatus(myStatusID);
			}
		}
	}
}
