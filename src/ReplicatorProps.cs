/*
 * Holds a dormant enemy inside a prop that sweeps back and forth. Start initialises the enemy,
 * disables it, and makes its rigidbody kinematic and gravity-free. When the player touches the
 * trigger, handleDead releases it once: it is enabled, unparented, given a zero-damage hit with
 * the player as attacker, and its physics is restored. After release, process forwards to the
 * enemy until canDie, then tells myKeyObj and flags the prop for deletion.
 */
using UnityEngine;

public class ReplicatorProps : Props {
	public Enemy monsterClass;
	private bool deleteSelf= false;
	public int  myDir=1;
	
	public SpawnPoint mySp;
	
	public float myRotateSpeed;
	private Vector3 myStartAngle;
	public float myLeftLimit,myRightLimit;
	private float accAngle;
	private float playSound;
	public float myDelayTIME;
	private float myDelayTimer;
	
	public GameObject myKeyObj;
	
	private bool selfInit=false;
	
	private void Start() {
		base.init ();
		
		monsterClass.init(false);
		monsterClass.gameObject.transform.localEulerAngles = Vector3.zero;
		
		monsterClass.enabled = false;
		monsterClass.spawnClass = mySp;
		
		// With 1 HP, any damage can trigger handleDead.
		myHP = 1;
		
		myDir = 1;
		myStartAngle = new Vector3(0,transform.eulerAngles.y,0);
		monsterClass.rigidbody.isKinematic = true;
		monsterClass.rigidbody.useGravity = false;
		selfInit = true;
	}

	public override void handleDead ()
	{
		// The enemy is released only once; later calls return immediately.
		if(monsterClass.enabled)	return;
		
		monsterClass.enabled = true;
		
		SoundManager.getInstance().PlaySoundEffect("Enemies14",gameObject.transform.position);	
		
		if(myKeyObj)
			myKeyObj.SendMessage("addStartCounter",SendMessageOptions.DontRequireReceiver);
		
		monsterClass.gameObject.transform.parent = null;
		collider.enabled = false;
		monsterClass.getHit(false,0,1,MainChar.getInstance().gameObject);
		
		monsterClass.rigidbody.isKinematic = false;
		monsterClass.rigidbody.useGravity = true;
	}
	
	protected void changeDir(){
		accAngle = 0;
		if(myDir>0)	{
			myDir = -1;	//changeTo Left;
		}
		else 		{
			myDir = 1;
		}
	}
	
	private void OnTriggerEnter(Collider other) {
		if(monsterClass.enabled)	return;
		if(other.gameObject.tag.CompareTo("Player")==0){
			handleDead();
		}
	}
	
	private void OnTriggerStay(Collider other) {
		if(monsterClass.enabled)	return;
		if(other.gameObject.tag.CompareTo("Player")==0){
			handleDead();
		}
	}
	
	

	public override void process ()
	{
		// process is ignored until Start has run.
		if(!selfInit)	return;	//wait for start
		
		if(playSound>0)	playSound-=Time.deltaTime;
		else{
			playSound = 0.7f;	
			SoundManager.getInstance().PlaySoundEffect("Enemies13_5",gameObject.transform.position);
		}
		
		if(monsterClass.enabled)	
		{
			// While the released enemy cannot die, it is driven through this prop's process.
			if(!monsterClass.canDie()){
				monsterClass.process();return;
			}
			
			// The end counter and deinit happen once; deleteSelf blocks repeats.
			if(!deleteSelf)
			{
				if(myKeyObj)
					myKeyObj.SendMessage("addEndCounter",SendMessageOptions.DontRequireReceiver);
				
				monsterClass.deinit();
				myDeleteFlag = true;
				deleteSelf = true;
			}
			return;	//remove
			
		}
		monsterClass.HPBarProcess();
		// The sweep pauses for myDelayTIME at each limit, then flips direction. accAngle counts
		// degrees since the last turn, so at speed 30 with a right limit of 60, turning right
		// lasts 2 s.
		if(myDelayTimer>0)
		{
			myDelayTimer-=Time.deltaTime;
			if(myDelayTimer<=0)	changeDir();
		}else
		if(myDir>0){
			float rad = Time.deltaTime*myRotateSpeed;
			transform.eulerAngles+=new Vector3(0,rad,0);
			accAngle+=rad;
			if(accAngle>=myRightLimit)	myDelayTimer=myDelayTIME;
		}else{
			float rad = Time.deltaTime*myRotateSpeed;
			transform.eulerAngles-=new Vector3(0,rad,0);
			accAngle+=rad;
			if(accAngle>=myLeftLimit)	myDelayTimer=myDelayTIME;
		}
			
		
	}
	
}
