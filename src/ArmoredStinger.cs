/*
 * Configures a FlyingStinger variant with its own ID, radius, animations, thinking times and
 * effect radius; waveRelease only defers to the base.
 */
using UnityEngine;

public class ArmoredStinger : FlyingStinger
{	
	protected override void selfSetup()
	{
		myHpBarOffset = new Vector3(0,2.0f,0);
		myEnemyID = 16;
		radius = 1.05f;
		melee_animteName = "attack01_e009";
		ko_animteName = "ko_e009";
 
		minThinkingTime = 0.4f;
		maxThinkingTime = 1.0f;
		
		myEffAreaRadius = 10.0f;
	}
	
	protected override void waveRelease()
	{
		base.waveRelease();
	}
}
