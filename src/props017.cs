/*
 * Prop that never loses HP. A hit picks one of two move clips at random and plays it with a sound
 * and an effect, but only when the previous pick has not started or has finished.
 */
using UnityEngine;

public class Props017 : Props {
	private int currentIndex;
	private string [] hitName = new string[2];


	protected override void startInit(){
		PROPS_ANIM_IDLE = "idle2";

		hitName[0] = "move1";
		hitName[1] = "move2";
	}
	
	public override void getHit(int damage){
        if (!enableHit)
        {
            return;
        }
		
		if(myAnim[hitName[currentIndex]].time == 0.0f || myAnim[hitName[currentIndex]].time >= myAnim[hitName[currentIndex]].length){
			currentIndex = (GlobalRes.m_rand.Next() % 2);
			PROPS_ANIM_HIT = hitName[currentIndex];
			playAnim(hitName[currentIndex]);
			
			SoundManager.getInstance().PlaySoundEffect("Enemies04b", this.transform.position);
            EffectManager.getInstance().createEffectAtPoint("eff-hit-melee01", this.transform.position, 1.0f);
		}
	}
}
