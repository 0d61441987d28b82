/*
 * A wall that redirects anything that hits it along its own forward axis. Impacts faster than 5
 * play a hit animation and sound and deal extra damage to enemies. Every collision outside layer
 * 12 then has its velocity turned along the wall's facing, its vertical part shrunk, and its speed
 * capped at GlobalRes.MaxRebounceForce.
 */
using UnityEngine;

public class WallRebounder : Props
{
    public Animation mythisAnim;
    public float forceMultiPly;

    // Use this for initialization
    void Start () {
        mythisAnim = (Animation)GetComponent<Animation>();
    }
    
    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.layer == 12)
            return;

        if(collision.relativeVelocity.magnitude > 5.0f)
        {
            mythisAnim.Play("props026-hit");
            SoundManager.getInstance().PlaySoundEffect("BG_Props05b", this.transform.position);
            if (collision.gameObject.tag.CompareTo("Enemy") == 0)
            {
                Enemy enemy = (Enemy)collision.gameObject.GetComponent<Enemy>();
                enemy.forceHit((int)(enemy.getDmg * 1.2f), 1);
                enemy.setKnockBack();//被击中方向旋转
                enemy.gameObject.transform.rotation = new Quaternion(0,0,0,0);
                enemy.gameObject.transform.Rotate(
                    new Vector3(this.transform.rotation.x, this.transform.rotation.y, this.transform.rotation.z));
            }

        }

        Vector3 forwardDir = this.gameObject.transform.forward;
        float dot = Vector3.Dot(collision.gameObject.rigidbody.velocity, forwardDir);
        // The sign of the dot product picks forward or backward while keeping the speed. Velocity
        // (6, 0, 8) against forward (0, 0, 1) gives a dot of 8 and becomes (0, 0, 10).
        if (dot >= 0)
        {
            collision.gameObject.rigidbody.velocity = forwardDir * collision.gameObject.rigidbody.velocity.magnitude;
            // Vertical speed is divided by 100 and held at or below 3, so an upward part of 500
            // becomes 3 and one of 200 becomes 2.
            float yForce = collision.gameObject.rigidbody.velocity.y / 100;
            yForce = Mathf.Min(3.0f, yForce);
            collision.gameObject.rigidbody.velocity = new Vector3(collision.gameObject.rigidbody.velocity.x, yForce, collision.gameObject.rigidbody.velocity.z);
        }
        else
        {
            collision.gameObject.rigidbody.velocity = forwardDir * -collision.gameObject.rigidbody.velocity.magnitude;
            float yForce = collision.gameObject.rigidbody.velocity.y / 100;
            yForce = Mathf.Min(3.0f, yForce);
            collision.gameObject.rigidbody.velocity = new Vector3(collision.gameObject.rigidbody.velocity.x, yForce, collision.gameObject.rigidbody.velocity.z);
        }

        // Capping comes last, so the direction is kept and only the speed is limited.
        if (collision.gameObject.rigidbody.velocity.magnitude > GlobalRes.MaxRebounceForce)
        {
            collision.gameObject.rigidbody.velocity = collision.gameObject.rigidbody.velocity.normalized * GlobalRes.MaxRebounceForce;
        }
    }
    
    public override void getHit(int damage)
    {
    }
    
    private void playIdle()
    {
        mythisAnim.Play("props026-idle");
    }   
}
