/*
 * Trigger area that gives a touching player the inherited myStatusID status on every physics step
 * while inside. It signals each EnableEffect object and destroys itself once the inherited myTimer
 * runs out.
 */
using UnityEngine;

public class EffAreaStatus : EffectAreaAddStatus
{

	public GameObject[] EnableEffect ;
	// Use this for initialization
	void Start () {
		

		if(myCollider==null)
			myCollider = GetComponent<SphereCollider>();
		
	}
	void OnTriggerEnter(Collider other)
	{
		
		addStatusToCharacter(other.gameObject);	
		
		
	}
	void OnTriggerStay(Collider other)
	{
		
		addStatusToCharacter(other.gameObject);	
		
	}
	
	protected override void addStatusToCharacter(GameObject obj)
	{
				
		if(obj.tag.CompareTo("Player")==0)
		{
			MainChar mchar = obj.GetComponent<MainChar>();
			
			// While status 4 is active the status is not added again; instead the status manager's
			// timer is set from the StatusRes info for myStatusID.
			if(mchar.myCharStat.myStatusManager.isStatusActivate(4)==false)
			{
			
				mchar.addStatus(myStatusID);	
	
			}
			else
			{
				StatusRes.Status_Info info = StatusRes.getInstance().getStatusInfoByID(myStatusID);
				mchar.myCharStat.myStatusManager.setTimebyStatusInfo(info);
			}
			
			for(int i=0;i<EnableEffect.Length;i++)
			{
				EnableEffect[i].gameObject.SendMessage("enableEffect", true);
			}
		}
		
	}
	void FixedUpdate()
	{
		if(myTimer>0)
		myTimer -=Time.deltaTime;
		else
		Destroy(gameObject);
	}

}
