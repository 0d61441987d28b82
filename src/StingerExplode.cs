/*
 * Poison burst: a player inside the radius takes the flat damage from setDamage, a push and
 * poison, while enemies are only thrown.
 */
using UnityEngine;

public class StingerExplode : PropsExplodeEffect
{
    /// <summary>
    /// Uses the radius from the latest explode call and, unlike the base, checks neither setup nor
    /// the player's status.
    /// </summary>
    protected override void explodeEvent(Collider hit)
    {
        if (!hit)
        {
            return;
        }
        if (hit.gameObject.tag.CompareTo("Player") == 0)
        {//Player
            MainChar mainChar = hit.gameObject.GetComponent<MainChar>();
            //add force
            Vector3 playerPos = mainChar.gameObject.transform.position;
            Vector3 explodePos = new Vector3(transform.position.x, playerPos.y, transform.position.z);
            float Dist = Vector3.Distance(explodePos, playerPos);
            if (radius - Dist >= 0)
            {
                Vector3 dist = playerPos - explodePos;
                mainChar.getHit(Vector3.zero, (int)myDmg, true);
                // The push runs from 10 at the centre down to 5 at the edge.
                mainChar.crushByOther(dist.normalized, 5.0f * (radius - Dist) / radius + 5.0f);
                mainChar.addStatus(Actor.STATUS_POISON);
            }
        }
        else if (hit.gameObject.tag.CompareTo("Enemy") == 0)
        {
            Enemy e = hit.gameObject.GetComponent<Enemy>();
            // Dying enemies are left alone, and no enemy takes damage here.
            if (e.Status != Actor.STATUS_DYING)
            {
                hit.rigidbody.AddExplosionForce(40000f, transform.position, radius, 0.33f);
                e.setKnockBack();
            }
        }
    }
}
