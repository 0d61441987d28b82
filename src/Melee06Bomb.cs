/*
 * Timed bomb that arms 1.2 s after spawn. Once armed, it is set off when an enemy touches it or
 * after 1.5 more seconds, and either way a 1 s fuse follows. FixedUpdate runs the countdowns,
 * while the trigger callbacks only raise isExplode once the bomb is armed. explode spawns the
 * blast effect and removes the bomb.
 */
using UnityEngine;

public class Melee06Bomb : MyGameObject {
	
	private bool isEnableExplode = false;
	private MainChar caster;
	private bool isExplode = false;
	
	private float prepareTimer = 1.2f;
	private float myLifeTime = 1.5f;
	private float explodeTimer= 1f;
	
	void explode(){
		// The blast appears half a unit up, turned to the player's facing, at scale 1.2, with the
		// player as its caster.
		GameObject tempEff = EffectManager.getInstance().createEffectAtPoint("eff-melee06-a3c",transform.position + new Vector3(0,0.5f,0),1f);
		tempEff.transform.eulerAngles = new Vector3(0,MainChar.getInstance().transform.eulerAngles.y,0);
		tempEff.transform.localScale = new Vector3(1.2f,1.2f,1.2f);
		Melee06Effect melee06 = tempEff.GetComponent<Melee06Effect>();
		melee06.setCaster( MainChar.getInstance() );
		EffectManager.getInstance().removeEff( this.gameObject );
        SoundManager.getInstance().PlaySoundEffect("gun08" , transform.position);
	}
	
	public void setCaster( MainChar mChar ){
		caster = mChar;
	}

	void OnTriggerEnter(Collider other){
		if(!isEnableExplode) return;
		if(isExplode)return;
		if(other.gameObject.tag.CompareTo("Enemy") == 0 ){
			isExplode = true;
		}
	}
	
	void OnTriggerStay(Collider other){
		if(!isEnableExplode) return;
		if(isExplode)return;
		if(other.gameObject.tag.CompareTo("Enemy") == 0 ){
			isExplode = true;
		}
	}
	
	void FixedUpdate(){
		
		// Once the bomb is set off, arming and lifetime stop counting. An enemy touching it 2 s
		// after spawn sets it off at about 3 s; with no contact it goes off at about 3.7 s.
		if(isExplode){
			explodeTimer -= Time.deltaTime;
			if(explodeTimer <= 0)explode();
			return;
		}
		
		if(prepareTimer > 0 ){
			prepareTimer -= Time.deltaTime;
			
		}else{
			if(!isEnableExplode)isEnableExplode = true;
			if(myLifeTime > 0 )myLifeTime -= Time.deltaTime;
			else isExplode = true;
		}
	}
}
