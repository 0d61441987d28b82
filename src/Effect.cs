/*
 * Muzzle effect that fires one bullet shortly after it spawns. FixedUpdate waits until its timer
 * passes a tenth of the eff-gun-fire01 clip length. shotBullet then instantiates the named bullet,
 * adds random spread and pushes it along angle. While MainChar.BBLaserIsShort is set, this effect
 * also writes its position to MainChar every step.
 */
using UnityEngine;

public class Effect : MonoBehaviour {
	
	private GameObject effObj;
	
	private Animation myAnim;
	private string effName;
	
	float timer;
	
	public float angle;
	
	bool isShot = false;
	
	private GameObject attacker;
	
	private GameObject BigLaser;
	private GameObject BigLaserClone;
	
	private float MoveForce=1.0f;
	
	public string myBulletName;
	
	Bullet LaserClass;
	
	void Start () {
		myAnim = (Animation)gameObject.GetComponent("Animation");
	}
	
	void FixedUpdate(){
		timer += Time.deltaTime;
		
		// isShot makes this run once; when bullet() returns w022 no bullet is spawned, but the
		// shot still counts as done.
		if(timer >= myAnim["eff-gun-fire01"].length*0.1f && !isShot)
		{
			if(MainChar.getInstance().bullet()!="w022")
			{
				shotBullet();
			}
			isShot = true;
		}
		
		if(MainChar.getInstance().BBLaserIsShort == true)
		{
			MainChar.getInstance().BBLaserPos = this.transform.position;
		}
	}
	
	public void setAttacker(GameObject obj)
	{
		attacker = obj;
	}
	
	void shotBullet()
	{
		GameObject bulletObject = GeneralResourceManager.getInstance().getBulletObject(myBulletName);
		
		GameObject bullet = (GameObject)Instantiate(bulletObject, transform.position, Quaternion.identity);
		Bullet bulletClass = bullet.GetComponent<Bullet>();
		
		if (bulletClass) {
			bulletClass.setAttacker(attacker);
		}
		
		float shakePercentage = MainChar.getInstance().bulletRange();//Get the shake percentage of each bullet type.
		// Spread is uniform within ±bulletRange degrees and is saved on MainChar as RocketBullet.
		float rocketShake     = Random.Range(-shakePercentage,shakePercentage);
		MainChar.getInstance().RocketBullet = rocketShake ;
		
		if(MainChar.getInstance().myWeapon.myType==8
		  || MainChar.getInstance().myWeapon.myType == 9
		  || MainChar.getInstance().myWeapon.myType == 12)			
		{
			bullet.transform.Rotate(new Vector3(0,(angle+90)+rocketShake,0));
		}
		else
		{
			bullet.transform.Rotate(new Vector3(bullet.transform.rotation.x,angle+rocketShake,90));
		}
		
		
		// Angle is in degrees; with angle 90 and zero shake this is 0, giving x = 0 and z =
		// MoveForce, so the bullet is pushed along +z.
		float missingQuakeAngle = angle+ rocketShake-90; // Bullet deflection
		// Sets MoveForce from the current weapon type before the force is computed; types 10 and
		// 11 get zero force.
		checkBulletType();
		
		float x = MoveForce * Mathf.Sin(missingQuakeAngle * (Mathf.PI/180));
		float y = MoveForce * Mathf.Cos(missingQuakeAngle * (Mathf.PI/180));
		
		Vector3 force = new Vector3(
		x,
		 0,
		 y
		);
		
		Vector3 hitscanForce = 2.0f * force;
		
		bullet.rigidbody.AddForce(hitscanForce );
	}
	
	void checkBulletType(){
		if(MainChar.getInstance().myWeapon.myType == 6){
            MoveForce = 0.20f;
        }else if(MainChar.getInstance().myWeapon.myType == 13){
            MoveForce = 0.35f;
        }else if(MainChar.getInstance().myWeapon.myType == 5){
            MoveForce = 0.001f;
        }else if(MainChar.getInstance().myWeapon.myType == 9){
            MoveForce = 0.10f;
		}else if(MainChar.getInstance().myWeapon.myType == 10||MainChar.getInstance().myWeapon.myType == 11){
            MoveForce = 0f;
		}else{
            MoveForce = 1f;
        }     
	}
}
