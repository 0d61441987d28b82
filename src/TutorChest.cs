/*
 * A tutorial chest that, when opened, runs the special tutorial step and sets secret flag 1. A
 * chest whose flag is already set starts open and is not registered with the player again.
 */
using UnityEngine;

public class TutorChest : Chest
{
    override protected void chestOpenEvent()
    {
        myAnim.CrossFade(OPENING);
        MainCharStat.getInstance().specailTut();
        MainCharStat.getInstance().setIsSecretFlag(1, true);
        // The dialog shows at tutorial step 3 when the chest opens, and at step 2 when the player
        // approaches.
        if (Game.getInstance().myTutiral.checkTutorialFlag() == 3)
        {
            Game.getInstance().isInTutorial = true;
            Game.getInstance().myTutiral.showMyDialog(false);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag.CompareTo("Player") == 0 && !isActionFinsihed)
        {
            MainChar.getInstance().setSceneObjectAction(this);
            MainChar.getInstance().idleAnim();

            if (Game.getInstance().myTutiral.checkTutorialFlag() == 2)
            {
                Game.getInstance().isInTutorial = true;
                Game.getInstance().myTutiral.showMyDialog(false);
            }
        }
        // Base trigger handling runs for every collider, even after the chest is finished.
        triggerEnterEvent(other);
    }
    protected override void addInit()
    {
        if (MainCharStat.getInstance().getSecretFlag(1))
        {
            myAnim.CrossFade(OPEN);
            isActionFinsihed = true;
        }
    }

}
