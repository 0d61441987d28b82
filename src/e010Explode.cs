/*
 * Explosion variant that fires once as soon as it is enabled and bases player damage on the stored
 * max HP. Enemies with IDs 19 or 37 get the force but no damage.
 */
using UnityEngine;

public class e010Explode : PropsExplodeEffect {
	protected override int calDmg(GameObject hitObject){
		MainChar mainChar = hitObject.GetComponent<MainChar>();
		return (int)(myDmgPercentage*MainCharStat.getInstance().myMaxHP);
	}
	
	protected override bool isObjectExplode(GameObject obj){
		if(obj.tag.CompareTo("Enemy")==0){
			Enemy e = obj.GetComponent<Enemy>();
			if(e.myEnemyID == 19) return false;
			if(e.myEnemyID == 37) return false;
		}
		return true;
	}

	protected override void enalbeExplode(){
		explode();	
	}
}
