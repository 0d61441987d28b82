/*
 * Rocket explosion that waits 0.1 second and then calls enalbeExplode. Once isExplode is set, each
 * physics step applies explodeEvent to every collider in the scaled sphere while getTime is under
 * 0.2.
 */
using UnityEngine;
public class RocketExploreEffect : PropsExplodeEffect {
	private bool  isexploding;
	private float timer = 0.1f;
	private bool  CanPlaySound = true;
	void FixedUpdate(){
		if(timer > 0){
			timer -= Time.deltaTime;
		}else{
			enalbeExplode();
		}
		if (!isExplode)
			return;
		explode();
		getTime += Time.deltaTime;
	}
	protected override void explode ()
	{
		// CanPlaySound lets the gun07 sound play only on the first explode call.
		if(CanPlaySound == true){
			isexploding = true;
		}
		if(isexploding == true){
			CanPlaySound = false;
			isexploding = false;
			MainChar.getInstance().PlaySoundEffect("gun07");
		}
		radius = this.collider.radius * transform.localScale.x;
		Collider[] range = Physics.OverlapSphere(transform.position , radius);
		if (getTime < 0.2f)
		{
			foreach (Collider hitCollider in range)
			{
				if (!hitCollider)
					continue;
				explodeEvent(hitCollider);
			}			
		}
		
		
	}
}
