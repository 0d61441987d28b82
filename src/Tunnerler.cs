/*
 * The enemy version of the tunnel, holding up to ten enemies at once in parallel slot arrays. A
 * fast enough enemy collision captures the enemy into a free slot; at an entrance it is hidden for
 * 0.5 seconds, then FixedUpdate throws it out of OtherTunnerler. With SpGamePlay set, the captured
 * enemy is instead registered with SpGPlayTunnerler and destroyed once its timer ends.
 */
using UnityEngine;
public class Tunnerler : Props {
	
	public Animation ThismyAnim;
	public Animation otherAnim;
	public GameObject OtherTunnerler;
	public bool inObject = false;
	public bool SpGamePlay;
	private string myIdle;
	private string myHit;
	private Enemy[] eClass = new Enemy[10];
	private float[] myouttimer = new float[10];
	private bool[] inObjectattive = new bool[10];
	private Vector3[] veloc3enemy = new Vector3[10];
	public float forceMultiPly = 1.25f;
	public	int myExpoloreforce = 10;
	void Start () 
	{
		ThismyAnim = (Animation)GetComponent<Animation>();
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
		for(int i = 0;i<10;i++)
		{
			eClass[i] = null;
			myouttimer[i] = 0;
			inObjectattive[i] = false;
		}
	}
    void FixedUpdate() 
	{
		for (int i = 0; i < 10;i++ )
		{
			// In normal play an entrance slot waits for its timer and then sends its enemy out of
			// the paired tunnel.
			if (!SpGamePlay)
			{
				if (eClass[i] != null)
				{
					if(myouttimer[i]>0 && inObjectattive[i])
					{
						myouttimer[i] -= Time.deltaTime;
					}
					else if(eClass[i] != null && inObject && inObjectattive[i])
					{
						otherAnim = OtherTunnerler.GetComponent<Animation>(); 
						otherAnim.Play("props024-out-hit");
						GameObject obj = EffectManager.getInstance().createEffectAtPoint("eff-props024-out", 
						OtherTunnerler.transform.position, 1.20f);
                        obj.transform.rotation = OtherTunnerler.transform.rotation;
						eClass[i].gameObject.SetActive(true);
						// The enemy appears one local-scale height above the exit and one unit
						// behind it along its forward axis. It is launched backwards along that
						// axis at myExpoloreforce, so the default of 10 gives a speed of 10.
						eClass[i].gameObject.transform.position = new Vector3(OtherTunnerler.transform.position.x, 
						OtherTunnerler.transform.position.y+(1)*OtherTunnerler.transform.localScale.y, OtherTunnerler.transform.position.z)+(OtherTunnerler.transform.forward*-1);
						eClass[i].gameObject.transform.rotation = new Quaternion(0,0,0,0);
						eClass[i].gameObject.transform.Rotate(new Vector3(OtherTunnerler.transform.eulerAngles.x, OtherTunnerler.transform.eulerAngles.y-90, OtherTunnerler.transform.eulerAngles.z));
						Debug.Log(OtherTunnerler.transform.forward);
						eClass[i].gameObject.rigidbody.velocity = OtherTunnerler.transform.forward*(-1)*myExpoloreforce;
						inObjectattive[i] = false;
						eClass[i].runHitAnimate(true, 0);
						eClass[i] = null;
					}
				}
			}
			else
			{
				// In SpGamePlay the enemy is destroyed once its timer has run out, or on the next
				// step when it was never hidden, as happens at an exit.
				if (myouttimer[i] > 0 && inObjectattive[i])
				{
					myouttimer[i] -= Time.deltaTime;
				}
				else if (eClass[i] != null)
				{
					GameObject.DestroyObject(eClass[i].gameObject);
					eClass[i] = null;
				}
			}
		}

    }
	void OnCollisionEnter(Collision collision) 
	{
		if (collision.gameObject.layer == 12)
            return;
		if ((collision.relativeVelocity.magnitude > 3.0f) && (collision.gameObject.tag.CompareTo("Enemy") == 0))
		{
			SoundManager.getInstance().PlaySoundEffect("BG_Props08a", base.transform.position);
			ThismyAnim.Play(myHit);
			// Scans for the first empty slot, widening the scan by one for each occupied slot up
			// to ten. With slots 0 and 1 full, the loop stops after filling slot 2; with all ten
			// full, nothing is captured.
			for(int abc = 1,i = 0;i<abc;i++)
			{
				if (eClass[i] == null)
				{
					eClass[i] = collision.gameObject.GetComponent<Enemy>();
					if(SpGamePlay)
					{
						// Only enemies that checkEnemyType accepts are added to the special mode
						// list.
						if(SpGPlayTunnerler.getInstance().checkEnemyType(eClass[i]))
						{
							SpGPlayTunnerler.getInstance().addEnemyList();
						}
					}
					veloc3enemy[i] = collision.gameObject.rigidbody.velocity*forceMultiPly;
					if(inObject)
					{
						myouttimer[i] = 0.5f;
						eClass[i].gameObject.transform.position = Vector3.zero;
						eClass[i].gameObject.SetActive(false);
						inObjectattive[i] = true;
						GameObject obj = EffectManager.getInstance().createEffectAtPoint("eff-props024-in", transform.position, 1.20f);
                        obj.transform.rotation = this.gameObject.transform.rotation;
					}
				}
				else if (abc < 10)
				{
					abc++;
				}
			}
		}
		// Every collision outside layer 12, slow or fast, has the body's velocity scaled by
		// forceMultiPly.
		collision.gameObject.rigidbody.velocity *= forceMultiPly;
    }
	
	public override void getHit(int damage)
	{
		
	}
	
	private void playIdle()
	{
		ThismyAnim.Play(myIdle);
	}	
}
