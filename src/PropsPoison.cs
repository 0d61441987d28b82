/*
 * A poison prop that never dies. At zero health it refills its HP and attacks, releasing a smoke
 * effect attached to itself.
 */
using UnityEngine;

public class PropsPoison : Props
{
    public override void getHit(int damage)
    {
        // Hits are ignored while the attack clip plays, so an attack cannot be restarted
        // mid-animation.
        if(myCurrAnim.CompareTo(PROPS_ANIM_ATTACK) == 0)
        {
            return;
        }
                
        base.getHit(damage);
    }
    
    public override void processAnim()
    {
        if(myAnimDuration <= 0)
            return;
        
        // When the clip timer crosses zero, the hit and attack clips both fall back to idle; any
        // other clip is left as it is.
        myAnimDuration -= Time.deltaTime;
        if(myAnimDuration <= 0)
        {
            if(myCurrAnim.CompareTo(PROPS_ANIM_HIT) == 0)
            {   
                playAnim(PROPS_ANIM_IDLE);
            }
            else if(myCurrAnim.CompareTo(PROPS_ANIM_ATTACK) == 0)
            {
                playAnim(PROPS_ANIM_IDLE);
            }
        }
    }
    
    public override void handleDead()
    {
        myHP = myMaxHP;
        attack();
    }
    
    void attack()
    {
        playAnim(PROPS_ANIM_ATTACK);
        playSpecialEffect();
    }

    void playSpecialEffect()
    {
        // The smoke is parented at the prop's local origin and kept in myEffect.
        GameObject obj = EffectManager.getInstance().createEffectAtPoint("pos-poison-smoke", transform.position, 5.0f);
        EffectAreaAddStatus script = obj.GetComponent<EffectAreaAddStatus>();
        if(script)
        {
            script.init();
        }
        
        obj.transform.parent = transform;
        obj.transform.localPosition = new Vector3(0, 0, 0);

        this.myEffect = obj;
    }
}
