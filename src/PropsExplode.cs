/*
 * A prop that blows up when it dies. It plays its death animation, flags itself for removal by
 * PropsManager, fades out, and spawns a damaging effect attached to itself.
 */
using UnityEngine;

public class PropsExplode : Props
{
    public override void handleDead()
    {
        // Returns when the death clip is already playing, so repeated hits spawn only one
        // explosion.
        if(myCurrAnim.CompareTo(PROPS_ANIM_DIE) == 0)
        {
            return;
        }
        playAnim(PROPS_ANIM_DIE);
        myDeleteFlag = true;
        startFade();
        playSpecialEffect();
    }

    void playSpecialEffect()
    {
        GameObject obj = (GameObject)Instantiate(myEffectPrefab, transform.position, Quaternion.identity);
        PropsExplodeEffect explodeScript = obj.GetComponent<PropsExplodeEffect>();
        explodeScript.setDamge(0.35f);
        obj.transform.parent = transform;
        obj.transform.localPosition = new Vector3(0, 0, 0);
    }
}
