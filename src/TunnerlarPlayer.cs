/*
 * Teleports the main character between paired tunnel props. The entrance (inObject) hides the
 * player on contact and, half a second later in FixedUpdate, re-enables them beside OtherTunnerler
 * with the exit's clip and effect. mClass holds the player in transit and blocks further captures
 * until it is cleared.
 */
using UnityEngine;
public class TunnerlarPlayer : Props {
	
	public Animation ThismyAnim;
	public Animation otherAnim;
	public GameObject OtherTunnerler;
	public bool inObject = false;
	private string myIdle;
	private string myHit;
	private MainChar mClass = null;
	private float myouttimer;
	private bool inObjectattive = false;
	private Vector3 veloc3enemy;
	public float forceMultiPly = 1.25f;
	void Start () 
	{
		ThismyAnim = (Animation)GetComponent<Animation>();
		// inObject selects the entrance or the exit clip pair used for the hit and idle
		// animations.
		if(inObject)
		{
			myIdle = "props024-in-idle";
			myHit = "props024-in-hit";
		}
		else
		{
			myIdle = "props024-out-idle";
			myHit = "props024-out-hit";
		}
		mClass = null;
		myouttimer = 0;
		inObjectattive = false;
	}
    void FixedUpdate() 
	{
        if (mClass != null)
		{
			// Counts down the 0.5 seconds; once it reaches zero, the entrance releases the player
			// at the paired tunnel.
			if(myouttimer>0 && inObjectattive)
			{
				myouttimer -= Time.deltaTime;
			}
			else if(mClass != null && inObject && inObjectattive)
			{
				otherAnim = OtherTunnerler.GetComponent<Animation>(); 
				otherAnim.Play("props024-out-hit");
				GameObject obj = EffectManager.getInstance().createEffectAtPoint("eff-props024-out", 
				OtherTunnerler.transform.position, 1.20f);
                obj.transform.rotation = OtherTunnerler.transform.rotation;
				mClass.gameObject.SetActive(true);
				// The player appears one local-scale height above the exit and one unit along
				// world forward, turned to the exit's rotation with its yaw reduced by 90 degrees.
				mClass.gameObject.transform.position = new Vector3(OtherTunnerler.transform.position.x, 
				OtherTunnerler.transform.position.y+(1)*OtherTunnerler.transform.localScale.y, OtherTunnerler.transform.position.z)+(Vector3.forward*1);
				mClass.gameObject.transform.rotation = new Quaternion(0,0,0,0);
				mClass.gameObject.transform.Rotate(new Vector3(OtherTunnerler.transform.eulerAngles.x, OtherTunnerler.transform.eulerAngles.y-90, OtherTunnerler.transform.eulerAngles.z));
				inObjectattive = false;
				mClass = null;
			}
		}
    }
	void OnTriggerEnter(Collider coll) 
	{
        if (coll.gameObject.tag.CompareTo("Player") == 0)
		{
			ThismyAnim.Play(myHit);
			if(mClass == null)
			{
				mClass = coll.gameObject.GetComponent<MainChar>();
				if(inObject)
				{
					myouttimer = 0.5f;
					// Parking the player at the origin and deactivating it keeps the player out of
					// play while in transit.
					mClass.gameObject.transform.position = Vector3.zero;
					mClass.gameObject.SetActive(false);
					inObjectattive = true;
					GameObject obj = EffectManager.getInstance().createEffectAtPoint("eff-props024-in", transform.position, 1.20f);
                    obj.transform.rotation = this.gameObject.transform.rotation;
				}
			}

		}
	}
	
	public override void getHit(int damage)
	{
		
	}
	
	private void playIdle()
	{
		ThismyAnim.Play(myIdle);
	}	
}
