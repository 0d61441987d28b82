/*
 * Obstacle that releases an enemy when broken. The breaking hit disables its collider and
 * instantiates EnemyObj. From then on, FixedUpdate runs that enemy's process each step until
 * canDie reports true; the enemy is then deinitialised, and this object is unregistered and
 * destroyed.
 */
using UnityEngine;

public class ObstacleSpawnPoint : Obstacle {
	public GameObject EnemyObj;
	private bool isSpawnedEnemy;
	protected Enemy enemyClass;
	private bool deleteSelf;
    public SpawnPoint sp;
	
	void FixedUpdate () {
		if(isSpawnedEnemy){
			ProcessEnemy();
		}
	}
	
	public override void getHit(){
		base.getHit();
		// The base getHit sets killSelf only on the breaking hit.
		if(killSelf){
			SoundManager.getInstance().PlaySoundEffect("Melee06b", this.transform.position);
			SoundManager.getInstance().PlaySoundEffect("Enemies04c", this.transform.position);
			collider.enabled = false;
			spwanEnemy();	
		}
	}
	
	protected virtual void ProcessEnemy(){
		if(!enemyClass.canDie()){
			enemyClass.process();
		}else{
			if(!deleteSelf){
                enemyClass.deinit();
                ObstacleManager.getInstance().removeObstancle(gameObject);
                Destroy(this.gameObject);
                deleteSelf = true;
			}
		}
	}
	
	protected virtual void spwanEnemy(){
		if(EnemyObj){
			GameObject tmpEnemy = (GameObject) Instantiate(EnemyObj, transform.position, Quaternion.identity);
			enemyClass = tmpEnemy.GetComponent<Enemy>();
            enemyClass.spawnClass = sp;
			enemyClass.init(false);
			isSpawnedEnemy = true;
		}
	}
}
