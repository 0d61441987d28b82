/*
 * Drives one placed cannon target. init fetches the Animation and plays the eff-skill05t1 clip,
 * actviate plays the second clip, and the private helpers spawn an eff-skill05 effect that carries
 * the stored damage, or unregister the object through EffectManager.
 */
using UnityEngine;

public class CannonTarget : MonoBehaviour {

	Animation myAnim;
	
	int myDmg;

	bool myIsActivate = false;
	
	public void init () {
		
		myAnim = GetComponent<Animation>();
		
		myAnim.Play("eff-skill05t1");
	}
	
	public bool getActivate()
	{
		return myIsActivate;
	}
	
	public void setDamage(int dmg)
	{
		myDmg = dmg;
	}
	
	public void actviate()
	{
		// Only the first call plays the clip; getActivate lets callers skip targets that have
		// already fired.
		if(myIsActivate)
			return ;
			
		myAnim.Play("eff-skill05t2");	//拉繩索動畫
		
		myIsActivate = true;
	}
	
	private void explode()
	{
		GameObject eff = 
			EffectManager.getInstance().createEffectAtPoint(
					"eff-skill05", transform.position, 1f         //骷髏爆炸
				);
				
		Skill5Explode s5e = eff.GetComponent<Skill5Explode>();
		
		s5e.setDamage(myDmg);	
			
	}
	
	private void destorySelf()
	{
		 EffectManager.getInstance().removeEff(gameObject); //自毀
	}
}
