/*
 * A vent that periodically puffs smoke and plays a sound where it stands. The first puff waits a
 * random multiple of 15 seconds, and later puffs are re-armed with shorter random delays. Nothing
 * counts down unless isGameTestHere holds and the main character exists.
 */
using UnityEngine;
public class Vents : Props {
	protected float myRandomTimer;
	public ParticleSystem myP1;
	public ParticleSystem myP2;
	
	void Start () 
	{
		base.init();
		
		myRandomTimer = GlobalRes.m_rand.Next(1, 3)*15;
		
		myP1.Stop();
		myP2.Stop();
	}
	
	
	void FixedUpdate()
	{
		if(!Game.getInstance().isGameTestHere())
            return;

		if(MainChar.getInstance() == null)
		{
			return;
		}
		
		
		if(myRandomTimer > 0)
		{
			myRandomTimer -= Time.deltaTime;
			if(myRandomTimer <= 0)
			{
				smokeRelease();
				SoundManager.getInstance().PlaySoundEffect("BG_Props01" ,transform.position);
				myRandomTimer = GlobalRes.m_rand.Next(6, 10)*1;
			}
			
		}
	}
	
	protected void smokeRelease()
	{
		// Rewinding before Play restarts both particle systems from the beginning on each puff.
		myP1.time = 0;
		myP2.time = 0;
		myP1.Play();
		myP2.Play();
	}	
	
	public override void getHit(int damage)
	{
		
	}	
}
