/*
 * Holds one timed status effect with a level, a value, an icon and a countdown. init sets it up,
 * renew restarts it, and process is called each frame to count the timer down and end the effect.
 */
using UnityEngine;

public class StatusAttack{

	public string myName;
	public bool isActive;
	protected float timer = 0;
	public int myType ;
	protected int myLevel =0;
	protected float myValue =0f;
	protected Texture2D myTex_Icon;

	public bool isBuff;
	protected float myDuration;

	public StatusAttack(){}

	public void init(int type,int lv,float duration,float myVal){
		myType = type;
		myLevel = lv;
		myDuration = timer= duration;
		myValue = myVal;
	}
	//return is level Up ?
	public bool renew(int lv , float duration,float myVal){
		isActive = true;
		bool LevelUP = false;
		if(lv > myLevel){
			myLevel = lv;
			myValue = myVal;
			LevelUP = true;
		}
		myDuration = timer = duration;
		return LevelUP;
	}
	public  void setTexture(Texture2D tex){
		myTex_Icon = tex; 
	}
	public Texture2D getTexture(){
		return myTex_Icon;
	}
	public bool isStatusHere(){
		if(timer > 0 && isActive)
			return true;
		return false;
	}
	public void clearStatus(){
		isActive = false;
		myLevel = 0;
		timer = 0;
		myValue = 0.0f;
	}
	public float getValue(){
		return myValue;   
	}
	public virtual bool process(){
		if(isActive == false) return false;
		// While the game is paused the timer does not move, yet the status still counts as
		// running.
		if(Game.getInstance().myGameStatus == Game.STATUS_PAUSE){
			
			return true;
		}

		if(timer > 0){
			timer -= Time.deltaTime;
			return true;
		}
		else{
			isActive = false;
		}

		return false; 
	}

	public virtual void EndEvent(){

	}
	public virtual float getPercentage(){
		return timer / myDuration;
	}
}
