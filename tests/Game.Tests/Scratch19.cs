// merge into the job 19 second-spawn-point test
// Stage 6 fails about one run in ten: its second point picks each new enemy at random and may fill up with bosses that
// no crystal makes mortal any more before one of the other types has come.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[Collection("game")]
public class Scratch19
{
    /// <summary>Enters stage n by the stage select; the list pages on by its right arrow until the stage's frame shows.</summary>
    static void EnterStage(int n)
    {
        MainCharStat.getInstance().unlockStage(n);
        Game.getInstance().saveGame();
        Play.ToGameSelect();
        Play.PickSlot(0);
        Play.Tap("UIGameSelect.myTex_MapSelect");
        EngineLoop.RunFrames(3);
        string frame = "UIStageSelect.myTex_itemFrame[" + (n - 1) + "]";
        for (int i = 0; i < 8 && !Play.Has(frame); i++)
        {
            GUI.StandInItem arrow = GUI.StandInLastFrame.Last(it => it.Kind == "Button" && it.Texture.Contains("myTex_Arrow"));
            Play.Tap(arrow.Rect.center.x, arrow.Rect.center.y);
            EngineLoop.RunFrames(30);
        }
        Play.Tap(frame);
        EngineLoop.RunFrame();
        Play.Tap("btn_start_on");
        Play.WaitStage();
        Play.Dismiss();
        Assert.Equal(n, Game.getInstance().myGameStage);
    }

    [Theory]
    [InlineData(6)]
    [InlineData(7)]
    [InlineData(8)]
    [InlineData(9)]
    public void SecondSpawnPointEnemiesComeFightAndDie(int n)
    {
        Play.Veteran();
        EnterStage(n);
        MainCharStat stat = MainCharStat.getInstance();
        int errors = EngineLoop.Errors.Count, exp = stat.myExp, level = stat.myLevel;
        SpawnPoint sp = SpawnPointManager.getInstance().getSpawnPointByID(2);
        int[] ids = sp.enemy.Select(x => x.GetComponent<Enemy>().myEnemyID).ToArray();
        HashSet<int> died = new HashSet<int>();
        float rageUntil = -1f;
        HashSet<Enemy> raged = null;
        Play.Walk(sp.transform.position, 4f);
        for (int round = 0; round < 6000 && !died.IsSupersetOf(ids); round++)
        {
            stat.myCurrHP = stat.myMaxHP;                         // the stages' enemies outlevel the test's player
            // Stage 2-3 (6): its boss (19) dies only in the rage (xml/StatusAttack 73, 180 s) that breaking the crystal
            // gives the bosses there, and the point may bring more bosses: the other types first, the crystal once a
            // boss is worn down (its HP stops at 1); all raging bosses then, to free the point; bosses out of rage (or come
            // later) left alone. Never the stage's quest target (1).
            Stage2_3_Boss_crystal crystal = Object.FindObjectOfType<Stage2_3_Boss_crystal>();
            bool broken = crystal && crystal.checkIsReborn();
            if (broken && rageUntil < 0f)
            {
                rageUntil = Time.time + 180f;
                raged = new HashSet<Enemy>(Object.FindObjectsOfType<Enemy>().Where(x => x.myEnemyID == 19));
            }
            Enemy[] alive = Object.FindObjectsOfType<Enemy>().Where(x => !x.getIsDie() && ids.Contains(x.myEnemyID)
                && (x.myEnemyID != 19 || !broken || raged.Contains(x) && Time.time < rageUntil)).ToArray();
            bool bossTurn = ids.All(i => i == 19 || died.Contains(i)) || alive.Length > 0 && alive.All(x => x.myEnemyID == 19);
            Vector3 me = MainChar.getInstance().transform.position;
            Enemy e = alive.OrderBy(x => x.myEnemyID == 19 ? (bossTurn || broken ? 0 : 2) : died.Contains(x.myEnemyID) ? 1 : 0)
                .ThenBy(x => Vector3.Distance(x.transform.position, me)).FirstOrDefault();
            bool toCrystal = bossTurn && crystal && !broken && alive.Any(x => x.myEnemyID == 19 && x.curHp < 30);
            Vector3 at = toCrystal ? crystal.transform.position : e ? e.transform.position : sp.transform.position;
            at.y = me.y;
            float d = Vector3.Distance(at, me);
            // Out of the check point (the action button opens it); shots need some room, so close targets are backed off.
            if (Game.getInstance().isInCheckPoint) Play.Walk(sp.transform.position, 4f, 1);
            else if (toCrystal) Play.Walk(at - new Vector3(0f, 0f, 4f), 1f, 2);
            else if (d > 6f) Play.Walk(at, 4f, 2);
            else if (d < 2.5f) Play.Walk(at + (me - at).normalized * 4f + new Vector3(0.1f, 0f, 0.1f), 1f, 2);
            if (MainChar.getInstance().transform.position == me && !Game.getInstance().isInCheckPoint) Play.Fire(at, 15);
            foreach (Enemy x in Object.FindObjectsOfType<Enemy>()) if (x.getIsDie()) died.Add(x.myEnemyID);
        }
        Assert.True(died.IsSupersetOf(ids), "died " + string.Join(",", died) + "; left " + string.Join(",", Object.FindObjectsOfType<Enemy>()
            .Select(x => x.myEnemyID + ":" + x.Status + ":" + x.curHp + (raged != null && raged.Contains(x) ? "r" : ""))) + "; t " + Time.time + " rage " + rageUntil);
        Assert.True(stat.myExp > exp || stat.myLevel > level);
        Assert.Empty(Play.NewErrors(errors));
    }
}
