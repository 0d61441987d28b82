/*
 * A crystal obstacle that, on death, starts a 60-second timer, disables its collider and asks the
 * Stage06PropsManager on myStagePropsManager to add a status to enemies once checkAllCrystal is
 * true. While killSelf and enableReborn hold, FixedUpdate counts the timer down and calls Reborn,
 * which restores four hits, the collider and the idle animation and clears enableReborn, so each
 * enable allows one rebirth. Once the fade has ended with killSelf set, ObjectDestoryEvent is sent
 * on every physics step.
 */
using UnityEngine;

public class Stage2_3_Boss_crystal : CrystalObstacle
{
    protected float rebornTimer;

    public bool enableReborn;
    public GameObject myStagePropsManager;

    private Stage06PropsManager PropsManager;

    public void Reborn()
    {
        startFadeIn();
        myHitCount = 4;
        collider.enabled = true;
        myAnim.Play("idle");
        isDie = false;
        enableReborn = false;
    }

    public bool checkIsReborn()   
    {
        return isDie;
    }

    public void fakeDie()
    {
        collider.enabled = false;
    }

    protected override void runDie()
    {
        base.runDie();
        rebornTimer = 60f;


        PropsManager = (Stage06PropsManager)myStagePropsManager.GetComponent("Stage06PropsManager");
        if (PropsManager.checkAllCrystal())
        {
            PropsManager.addStatusToEnemy();
        }
        fakeDie();
    }

    private void FixedUpdate()
    {
        processFade();
        if (rebornTimer > 0 && killSelf && enableReborn)
        {
            rebornTimer -= Time.deltaTime;

            if (rebornTimer < 0)
            {
                rebornTimer = 0;
                Reborn();
            }
        }
        
        if (myFadeDuration <= 0 && killSelf) {
            gameObject.SendMessage("ObjectDestoryEvent", SendMessageOptions.DontRequireReceiver);
        }

    }

    protected override void KillSelfEvent()
    {
        if (isCalled)
            return;
        ObstacleManager.getInstance().removeObstancle(gameObject);


        gameObject.SendMessage("ObjectDestoryEvent", SendMessageOptions.DontRequireReceiver);
        isCalled = true;

    }
}
