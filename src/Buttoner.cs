/*
 * A prop that reacts when an enemy hits it hard: it damages and knocks the enemy back, then stays
 * active for 30 seconds, counted down in FixedUpdate. While active, a main button whose two linked
 * buttons are both playing "props025-on" runs an effect chosen by mytype. Type 0 places a random
 * item, spawns it at a spawn point or hurts the enemies there. Type 1 gives random statuses to
 * enemies at spawn points, and type 2 destroys the listed items. Any collision outside layer 12
 * also scales the other body's horizontal velocity.
 */
using System;
using UnityEngine;

[Serializable]
public class ShaderProperties {
	public bool markAsNormal;
	public string propertyName;
	
	public ShaderProperties(bool normal, string name) {
		markAsNormal = normal;
		propertyName = name;
	}
}
public class Buttoner : Props {
	
	/// <summary>
	/// Multiplies the other body's x and z velocity on each counted collision, leaving y alone; at
	/// 1.25, x = 4 becomes 5.
	/// </summary>
	public float forceMultiPly = 1.25f;
	
	/// <summary>
	/// The effect needs this above zero; the Props/Chest and Enemy branches of type 0 lower it by
	/// one.
	/// </summary>
	public int opGameObjectTimer = 1;
	
	/// <summary>
	/// Start counts the non-null entries into NumOfMyGameItem, and the effects index from 0 up to
	/// that count.
	/// </summary>
	public GameObject[] GameItem = new GameObject[10];
	/// <summary>
	/// At -1, an Enemy entry picked by type 0 is not spawned.
	/// </summary>
	public int spawnPoint = -1;
	
	public Animation ThismyAnim;	
	
	/// <summary>
	/// Seconds left in the active window: set to 30 by a hard enemy hit and lowered only while
	/// IsCollision is set.
	/// </summary>
	public float myOnTimer; 

	bool setType;
	bool IsCollision;
	
	public bool isMainButtoner;	
	public GameObject otherButtoner1;
	public GameObject otherButtoner2;
		
	public int mytype;
	int NumOfMyGameItem;
	
	/// <summary>
	/// At zero, items go 5 units to the button's local left; any other value is used as an absolute
	/// position.
	/// </summary>
	public Vector3 myItemVector = Vector3.zero;

	void Start () 
	{
		ThismyAnim = GetComponent<Animation>();
		for(int i=0;i<GameItem.Length;i++)
		{
			if(GameItem[i] != null){
				NumOfMyGameItem ++;
			}
		}
	}
	
	void FixedUpdate () 
	{
		// Expiry is checked before the countdown, so the off animation plays on the step after the
		// timer reaches zero.
		if(myOnTimer <= 0 && IsCollision){
			playOff();
			IsCollision = false;	
		}
		if(IsCollision){
			myOnTimer -= Time.deltaTime;
		}
		
		// Types 1 and 2 leave every condition here unchanged, so they run again on each fixed step
		// while the linked buttons stay on.
		if(isMainButtoner && opGameObjectTimer > 0 && otherButtoner1.animation.IsPlaying("props025-on") && otherButtoner2.animation.IsPlaying("props025-on") && IsCollision){
			
			switch(mytype){
			case 0: 				
				SoundManager.getInstance().PlaySoundEffect("BG_Props08b",transform.position);							
				// Gives an index from 0 to the count minus one; with 3 items, Next() = 7 gives 1.
				int rand = GlobalRes.m_rand.Next() % NumOfMyGameItem;
				if(GameItem[rand].gameObject.tag.CompareTo("Props") == 0 || GameItem[rand].gameObject.tag.CompareTo("Chest") == 0){
					if(myItemVector == Vector3.zero){
						GameItem[rand].gameObject.transform.position = transform.rotation * Vector3.left * 5.0f 
							+ transform.position;	
					}		
					else
					{
						GameItem[rand].gameObject.transform.position = myItemVector;	
					}
					// The collider is re-enabled for both tags, but gravity is turned on only for
					// Props.
					GameItem[rand].gameObject.collider.enabled = true;
					if(GameItem[rand].gameObject.tag.CompareTo("Props") == 0){
						GameItem[rand].gameObject.rigidbody.useGravity = true;
					}
					// Turning the linked buttons off breaks the trigger condition until they are
					// switched on again.
					otherButtoner1.gameObject.animation.Play("props025-off");
					otherButtoner2.gameObject.animation.Play("props025-off");
					playOff();
					opGameObjectTimer --;
				}
				else if(GameItem[rand].gameObject.tag.CompareTo("Enemy") == 0 && spawnPoint != -1){
					SpawnPoint sp = SpawnPointManager.getInstance().getSpawnPointByID(spawnPoint);
					sp.AddMonster(GameItem[rand],sp.gameObject.transform.position,sp.myRadius);
					playOff();
					opGameObjectTimer--;
				}
				else if(GameItem[rand].gameObject.tag.CompareTo("Respawn") == 0){
					// For Respawn entries, the object's name is parsed as the spawn point ID.
					SpawnPoint sp = SpawnPointManager.getInstance().getSpawnPointByID(int.Parse(GameItem[rand].name));
					foreach(Enemy enemy in sp.myEnemyList){
						// Deals 20% of current HP, truncated; curHp 57 gives 11.
						enemy.getHit(false,(int)((float)enemy.curHp * 0.2f),2,MainChar.getInstance().gameObject);
					}
				}
				break;
			case 1:				
				for(int i=0;i<NumOfMyGameItem;i++)
				{
					if(GameItem[i].gameObject.tag.CompareTo("Respawn") == 0){
						SpawnPoint sp = SpawnPointManager.getInstance().getSpawnPointByID(int.Parse(GameItem[i].name));
						foreach(Enemy enemy in sp.myEnemyList){
							// The int overload excludes its maximum, so statuses run from 0 to 10.
							int state = UnityEngine.Random.Range(0,11);
							enemy.addStatus(state);
						}
					}
				}
				break;
			case 2: 
				for(int i=0;i<NumOfMyGameItem;i++)
				{					
					GameObject.Destroy(GameItem[i].gameObject);
				}
				break;
			}			
		}	
	}
	
	 void rechangeGameItem()
	{
		int loop = 1;
		NumOfMyGameItem --;
		for(int i = 0;i<loop;i ++){
			
			if(GameItem[i]== null && GameItem[i+1] !=null){		
				GameItem[i] = GameItem[i+1];		
			}
			else if(GameItem[i] !=null){
				loop ++;					
			}						
		}	
	}

	void OnCollisionEnter(Collision collision)
	{
		// Layer 12 is ignored entirely, including the velocity scaling below.
		if(collision.gameObject.layer == 12){
			return;
		}
		if(collision.relativeVelocity.magnitude > 3.0f) {
			ThismyAnim.Play("props025-hit");

			if(collision.gameObject.tag.CompareTo("Enemy") == 0){
				Enemy enemy = collision.gameObject.GetComponent<Enemy>();
				 SoundManager.getInstance().PlaySoundEffect("BG_Props05b",transform.position);	
				
				// Damage is 1.2 times the enemy's getDmg, truncated; 10 gives 12.
				enemy.forceHit((int)((float)enemy.getDmg * 1.2f),1);
				enemy.setKnockBack();					
				myOnTimer = 30.0f;	
				IsCollision = true;		
			}
		}	
		// Runs for every collision outside layer 12, whatever its speed, and needs the other
		// object to have a rigidbody.
		collision.gameObject.rigidbody.velocity = new Vector3(collision.gameObject.rigidbody.velocity.x * forceMultiPly,
			collision.gameObject.rigidbody.velocity.y , collision.gameObject.rigidbody.velocity.z * forceMultiPly);
		
	}
	
	public override void getHit (int damage)
	{
		
		
		
	}
	
	 void playOff()
	{
		ThismyAnim.Play("props025-off");
	}
	
	void playOn()
	{
		ThismyAnim.Play("props025-on");
	}
}
