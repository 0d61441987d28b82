/*
 * Obstacle that breaks after myHitCount hits. Each hit plays a sound and a hit or break clip with
 * an effect, and the final hit disables its collider. DestorySelf starts the fade and sets
 * killSelf; from then on, getHit returns at once.
 */
using UnityEngine;

public class Props022Obstacle : Obstacle {
	
	private Animation myAnim;
	
	// Use this for initialization
	void Start () {
		init();
		
		myAnim = GetComponent<Animation>();
		myAnim.Play ("idle");
	}
	
	public override void getHit(){
		if(killSelf){
			return;	
		}
		myHitCount--;
        SoundManager.getInstance().PlaySoundEffect("BG_Props02", this.transform.position);
        if (myHitCount <= 0)
        {
            myAnim.Play("break");
            EffectManager.getInstance().createEffectAtPoint("eff-rock-explode", this.transform.position, 1.0f);
            collider.enabled = false;
            SoundManager.getInstance().PlaySoundEffect("BG_Props03b", this.transform.position);
        }
        else
        {
            myAnim.Play("hit");
            EffectManager.getInstance().createEffectAtPoint("eff-rock-hit", this.transform.position, 1.0f);
        }
	}
	
	private void DestorySelf()
    {
		startFade();
		killSelf = true;
	}
}
