/*
 * A bumper prop that reacts to fast collisions and to being hit. Enemies that strike it faster
 * than 2 take extra damage and leave with a flattened, amplified velocity capped at
 * GlobalRes.MaxRebounceForce. Hitting the bumper pushes every nearby enemy outward. None of this
 * runs until Start has set myInitFlag.
 */
using UnityEngine;

public class RoundRebounder : Props
{
    public float forceMultiPly = 1.25f;
    void Start()
    {
        myAnim = (Animation)GetComponent<Animation>();
        myInitFlag = true;
    }
    
    void OnCollisionEnter(Collision collision)
    {
        if(this.enabled == false) return;

        if(collision.gameObject.layer == 12)
        {
            return;
        }
        //弹射物
        if(!myInitFlag)
            return;
        
        Vector3 myVelocity = collision.relativeVelocity;
        
        if(myVelocity.magnitude > 2.0f)
        {
            
            if(collision.gameObject.tag.CompareTo("Enemy") == 0)
            {
                Enemy enemy = (Enemy)collision.gameObject.GetComponent<Enemy>();
                
                // Enemies in these states are left untouched, with no animation, damage or sound.
                if(enemy.Status == 1 || enemy.Status == 4 || enemy.Status == 6)
                {
                    return;
                }
                //被击中
                myAnim.Play(GlobalRes.getAnimationClipByIndex(myAnim, 1).name);
                // Damage is 1.2 times the enemy's own getDmg, truncated to an int, so 10 gives 12.
                enemy.forceHit((int)(enemy.getDmg * 1.2f), 1);
                enemy.setKnockBack();//被击中方向旋转
                SoundManager.getInstance().PlaySoundEffect("BG_Props05b", this.transform.position);
                

                myAnim.Play(GlobalRes.getAnimationClipByIndex(myAnim, 1).name);
                Vector3 velocity = collision.gameObject.rigidbody.velocity;
                // The vertical speed is dropped and the rest is scaled, so (4, 3, 0) at 1.25
                // becomes (5, 0, 0). If the result exceeds the cap, it is rescaled to the cap with
                // its direction kept.
                Vector3 newVelocity = new Vector3(velocity.x, 0, velocity.z) * forceMultiPly;
                collision.gameObject.rigidbody.velocity = newVelocity;
                
                velocity = newVelocity;
                if(velocity.magnitude > GlobalRes.MaxRebounceForce)
                {
                    collision.gameObject.rigidbody.velocity = velocity.normalized * GlobalRes.MaxRebounceForce;
                }

            }
            else
            {
                myAnim.Play(GlobalRes.getAnimationClipByIndex(myAnim, 1).name);
            }
            
        }
    }
    
    public override void getHit(int damage)
    {
        if(!myInitFlag)
            return;
        
        myAnim.Play(GlobalRes.getAnimationClipByIndex(myAnim, 1).name);
        SoundManager.getInstance().PlaySoundEffect("BG_Props05b", this.transform.position);
        
        // The sphere returns any collider touching radius 4, so the distance check below compares
        // centres and keeps only enemies whose position lies within 4.
        Collider[] list = Physics.OverlapSphere(transform.position, 4.0f);


        
        foreach(Collider collider in list)
        {
            if(collider.gameObject.tag.CompareTo("Enemy") == 0)
            {
                Enemy enemy = (Enemy)collider.GetComponent<Enemy>();
                if(enemy.Status == 3 || enemy.Status == 11)
                {
                    continue;
                }

                float dist = Vector3.Distance(collider.gameObject.transform.position, this.transform.position);
                if(dist <= 4.0f)
                {
                    Vector3 dir = collider.gameObject.transform.position - this.transform.position;
                    dir.y = 0;
                    
                    enemy.addStatus(62);       
                    // The push is horizontal and scales with mass as 40000 × mass / 50, so a mass
                    // of 50 gets 40000 and a mass of 25 gets 20000, the same force per unit of
                    // mass.
                    enemy.addForceToMe(dir.normalized * 40000.0f * collider.gameObject.rigidbody.mass / 50.0f);
                }
            }
        }
    }
    
    protected override void playIdle()
    {
        if(!myInitFlag)
            return;
        
        // Idle uses the first clip of the Animation component, while the hit reactions use the
        // second.
        myAnim.Play(GlobalRes.getAnimationClipByIndex(myAnim, 0).name);
    }   
}
