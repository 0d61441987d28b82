/*
 * Keeps every spawned effect in two parallel lists, one for objects and one for remaining time, so
 * index i in both belongs to the same effect. Every add and remove changes both lists. process
 * counts the timers down and destroys expired effects; removeEff destroys one effect on demand.
 */
using UnityEngine;
using System.Collections;

public class EffectManager : MonoBehaviour 
{
	public ArrayList myEffectArray  = new ArrayList();
	public ArrayList effectTimer  = new ArrayList();
	public static EffectManager _instance;

	void Awake()
	{
		_instance = this;
	}
	
	public static EffectManager getInstance()
	{
		return _instance;
	}
	
	public GameObject createEffectAtPoint(string name, Vector3 pos, float duration = 1f)
	{
		GameObject temp = GeneralResourceManager.getInstance().getEffectObject(name);
		
		if(temp==null)
			return null;
		
		GameObject tempObj = (GameObject)(Instantiate(temp,pos,Quaternion.identity));
		
		// A duration of -999 is a sentinel: process never counts it down or destroys it, so such
		// an effect lives until removeEff is called.
		effectTimer.Add(duration);
		
		myEffectArray.Add(tempObj);
		
		return tempObj;
		
	}
	
	public bool createDamageText(Vector3 pos, int dmg,  GameObject master, bool isCritical, Color txtColor)
	{
		// Returns false without spawning anything when the combat flag is off.
		if(!Game.getInstance().myVal_CombatFlag)
			return false ;
		
		GameObject tempObj = createEffectAtPoint("Eff-DamageNum",pos,1f);
		TextEffect te = tempObj.GetComponent<TextEffect>();
		
		te.setColor(txtColor);
		
		te.initText(dmg);

		te.setMaster(master);
		
		te.setCritical(isCritical);
		
		return true;
	}
	
	public bool createDamageTextPlayer(Vector3 pos, int dmg,  GameObject master)
	{
		if(!Game.getInstance().myVal_CombatFlag)
			return false ;
		
		GameObject tempObj = createEffectAtPoint("Eff-DamageNumPlayer",pos,1f);
		TextEffect te = tempObj.GetComponent<TextEffect>();
		
		te.initText(dmg);

		te.setMaster(master);
		te.setCritical(false);
		
		return true;
	}
	
	public void process()
	{
		// Walks backwards so RemoveAt does not shift entries that have not been visited yet.
		for(int i=myEffectArray.Count-1;i>=0;i--) 
		{
			if(((float)effectTimer[i]) > 0)
			{
				float timer = (float)effectTimer[i];
				// A timer can drop below zero here, for example 0.01 minus a 0.02 frame gives
				// -0.01, and is then destroyed on the next call.
				timer -= Time.deltaTime;	
				effectTimer[i] = timer;
			}
			else
			{
				if((float)effectTimer[i] == -999f)
				{
					continue;
				}
				
				GameObject returnObj = (GameObject)myEffectArray[i];
				myEffectArray.RemoveAt(i);
				effectTimer.RemoveAt(i);
				
				Destroy(returnObj);
			}
		}
	}
	
	public void removeEff(GameObject obj)
	{
		// Removes and destroys only the first match found from the end; an object that is not in
		// the list is left alone.
		for(int i=myEffectArray.Count-1;i>=0;i--) 
		{
			if(obj==(GameObject)myEffectArray[i])
			{
				myEffectArray.RemoveAt(i);
				effectTimer.RemoveAt(i);
				
				Destroy(obj);
				return;
			}
		}
	}
	
	public int getindexByObj(GameObject obj)
	{
		// Stays -1 when the object is not registered.
		int index = -1;
		
		for(int i=0;i<myEffectArray.Count;i++) 
		{
			if((object)obj==myEffectArray[i])
			{
				return i;
			}
		}
		
		return index;
	}
	
	public GameObject getEffectObjByIndex(int index)
	{
		if(index>=myEffectArray.Count)
			return null;
		
		return (GameObject)myEffectArray[index];
	}
	
	public float getEffectTimerByIndex(int index)
	{
		if(index>=myEffectArray.Count)
			return -1;
		
		return (float)effectTimer[index];
	}
	
}
