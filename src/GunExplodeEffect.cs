/*
 * Overrides the props explosion so that only Enemy-tagged objects are affected. They are pushed
 * and knocked back, and if the inherited check passes, they take damage credited to the main
 * character.
 */
using UnityEngine;

public class GunExplodeEffect : PropsExplodeEffect
{
    protected override void explodeEvent(Collider hit)
    {
        if (isSetup == false)
            return;
        radius = collider.radius * this.transform.localScale.x;
        if (hit.gameObject.tag.CompareTo("Enemy") == 0)
        {
            Enemy enemy = hit.gameObject.GetComponent<Enemy>();
            if (enemy.Status == 11 || enemy.Status == 12)
                return;
            hit.rigidbody.AddExplosionForce(40000f, this.transform.position, radius);
            enemy.setKnockBack();
            bool isCheck = isObjectExplode(hit.gameObject);
            if (enemy && isCheck)
            {

                // Damage is 50 plus a share of current HP, truncated: 200 HP with myDmgPercentage
                // 5 gives 50 + 100 = 150.
                enemy.getHit(true, (int)(50f + enemy.curHp * myDmgPercentage / 10), 1, MainChar.getInstance().gameObject );
              
            }

        }
    }
}
