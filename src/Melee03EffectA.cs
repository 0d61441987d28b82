/*
 * Deals melee hits through a trigger collider during a timed window. FixedUpdate advances the
 * clock and switches the collider through activateEffect. The trigger callbacks pass touched
 * objects to effectAttack, which routes them by tag either to enemy damage or to getHit messages
 * on props and obstacles. Damage comes from the caster, so caster must be set before the window
 * opens.
 */
using UnityEngine;

/// <summary>
/// Timed hit volume. Its collider is on only between startTime and EndTime, both counted in seconds
/// from Init, and for one physics step at least.
/// </summary>
public class Melee03EffectA : MyGameObject {
	//-----------PUBLIC-----------
	public bool enableEffect = false;
	public int myDmg;
	public MainChar caster;
	
	public float startTime;
	public float EndTime;

	private float timer;

	private bool isStart;
	private bool isEnd;

	/// <summary>
	/// Repeat-hit countdown shared by every collider in contact: each one's stay callback
	/// decrements it, so with two enemies inside it drains twice per step.
	/// </summary>
	private float timer2;
	private float timer2Duration = 0.2f;
	
	
	// Use this for initialization
	public void Init () {
		timer = 0 ;
	}
	
	public void activateEffect(bool flag){
		enableEffect = flag;
		gameObject.collider.enabled=flag;
	}
	
	void OnTriggerEnter(Collider other){
		if(!gameObject.collider.enabled) return;
		effectAttack(other.gameObject);
		timer2 = timer2Duration;
	}
	
	void OnTriggerStay(Collider other){
		if(!gameObject.collider.enabled) return;
		timer2 -= Time.deltaTime;
		if(timer2 <= 0){ 
			effectAttack(other.gameObject);
			timer2 = timer2Duration;
		}
	}
	
	public virtual void effectAttack(GameObject obj){
		string objTag = obj.tag;
		if( objTag.CompareTo("Enemy") == 0 ){	

			attackEnemy(obj);	
			
			
		}else if( objTag.CompareTo("Props") == 0 ){
			attackProps(obj);	
			
		}else if( objTag.CompareTo("Obstacle") == 0 ){
			attackObstacle(obj);	
		}
	}
	
	private void attackEnemy(GameObject obj){
		Enemy enemy = obj.GetComponent<Enemy>();
			
		// Enemies being blown away, getting up or dying take no hit.
		if(enemy.Status == Actor.STATUS_BLOW ||enemy.Status == Actor.STATUS_AWAKING || enemy.Status == Actor.STATUS_DYING )return;
		myDmg = caster.calMeleeDmg( enemy );
			
		if( enemy.getHit(false,myDmg,1,caster.gameObject) ){
			if(!enemy.isBlockMeleeEffect()){
				enemy.forceHitAnimation();
				SoundManager.getInstance().PlaySoundEffect("Melee05" ,transform.position);
			}
		}
	}
	
	private void attackProps(GameObject obj){
		obj.SendMessage("getHit",(int)1);
	}
	
	private void attackObstacle(GameObject obj){
		obj.SendMessage("getHit");
	}
	
	void FixedUpdate(){
		timer += Time.deltaTime;
		
		if(timer >= startTime && !isStart){
			isStart =true;
			activateEffect(true);
			// Detaches from the caster when the window opens, so the hit volume stays where it
			// started instead of following.
			transform.parent = null;
		}else if(timer >= EndTime && ! isEnd){
			isEnd = true;
			activateEffect(false);
		}
	}
}
