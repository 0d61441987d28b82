/*
 * Crystal variant whose broken state is kept in MainCharStat.myCrystalFlag, indexed by
 * myDropItemID, instead of in the stage and item drop record. Start reads the flag and
 * KillSelfEvent sets it; apart from that, it behaves like CrystalObstacle.
 */
using UnityEngine;

public class Crystral23Obs : CrystalObstacle
{
    // Use this for initialization
    void Start()
    {
        StartEvent();
        myRenderer = new Renderer[1];
        myRenderer[0] = myRender;
        init();

        Debug.Log("OBS: " + myDropItemID + " " + MainCharStat.getInstance().myCrystalFlag[myDropItemID]);
        // myDropItemID must be a valid index into myCrystalFlag.
        if (MainCharStat.getInstance().myCrystalFlag[myDropItemID]==true)
        {
            isDie = true;
            gameObject.SendMessage("ObjectDestoryEvent", SendMessageOptions.DontRequireReceiver);
        }
    }

    protected override void KillSelfEvent()
    {
        if (isCalled)
        {
            return;
        }
        MainCharStat.getInstance().myCrystalFlag[myDropItemID] = true;
        ObstacleManager.getInstance().removeObstancle(gameObject);

        gameObject.SendMessage("ObjectDestoryEvent", SendMessageOptions.DontRequireReceiver);
        Destroy(this.gameObject);

        isCalled = true;
    }
}
