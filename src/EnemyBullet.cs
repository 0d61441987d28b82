/*
 * Base enemy projectile that counts its lifetime down each physics step and destroys itself at
 * zero. On collision it hurts the player and adds the status in myStatusType when getHit reports a
 * hit. Subclasses replace the collision and per-step behaviour through the two virtual hooks.
 * setDamage and setScale set the damage, the mental flag and the size after spawning.
 */
using UnityEngine;

public class EnemyBullet : MonoBehaviour {

	private const int num_status = 5;
	public int myKBPwr;
	public float lifeTime;
	public bool isMental;
	public string shootEffName = string.Empty; //射擊特效
	protected int myStatusType;
	protected float bulletScale = 1;
	protected int myDmg = 3;

	void Awake(){
		lifeTime = 0.8f;
	}
	
	void Start(){
	}

	public void setDamage(int dmg , bool mental){
		myDmg = dmg;
		isMental = mental;
	}

	/// <summary>
	/// Besides scaling the object, this multiplies the start size of each child particle system,
	/// and bulletScale also sizes the hit effect spawned later.
	/// </summary>
	public void setScale(float scale){
		bulletScale = scale;
		transform.localScale = new Vector3(scale , scale , scale);
		ParticleSystem[] parPart = GetComponentsInChildren<ParticleSystem>();
		foreach (ParticleSystem part in parPart){
			part.startSize *= scale;
		}
	}
	
	void OnCollisionEnter(Collision collision) {
		onCollisionFuncltion(collision);
	}
	
	protected virtual void onCollisionFuncltion(Collision collision){
		bool localFlag = false;
		if(collision.gameObject.tag == "Player"){
			MainChar localmainChar = collision.gameObject.GetComponent<MainChar>();
			if(localmainChar != null){
				// A player who is jumping or dropping is not hit, and the bullet keeps flying with
				// no effect and no destroy; every other collision ends it.
				if(localmainChar.Status != (int)MainChar.PlayerStatus.JUMPING &&
				   localmainChar.Status != (int)MainChar.PlayerStatus.DROPING	){
					if(localmainChar.getHit(Vector3.zero , myDmg , isMental))
						localmainChar.addStatus(myStatusType);
				}else{
					localFlag = true;
				}
			}
		}
		
		if(!localFlag){
			Vector3 localVector3 = this.gameObject.transform.rotation.eulerAngles;
			GameObject effectObj = EffectManager.getInstance().createEffectAtPoint(shootEffName , this.gameObject.transform.position , 0.8f);
			effectObj.transform.eulerAngles = new Vector3(localVector3.x, localVector3.y + 180 , localVector3.z);
			effectObj.transform.localScale = new Vector3(bulletScale , bulletScale , bulletScale);
			Destroy(this.gameObject);
		}
	}
	
	public void setDirection(){
	}

	void FixedUpdate () {
		if(this.lifeTime > 0){
			this.lifeTime -= Time.deltaTime;
		}else {
			Destroy(this.gameObject);	
		}
		
		fixedUpdateFunction();
			
	}
	
	protected virtual void fixedUpdateFunction(){
		if(this.gameObject.transform.localScale.y < 1){
			float deltaX = this.gameObject.transform.localScale.y;
			this.gameObject.transform.localScale = new Vector3(bulletScale ,deltaX+Time.deltaTime*100 , bulletScale);
		}
	}


}
