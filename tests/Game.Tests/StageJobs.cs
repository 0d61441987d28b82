// Play in a stage, its end states and the credit purchase.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using PP = PreviewLabs.PlayerPrefs;

[Collection("game")]
public class StageJobs
{
    /// <summary>The stage's first living enemy (a dead one stays until its fade is over, longer while a script pauses).</summary>
    static Enemy FirstEnemy() { return Object.FindObjectsOfType<Enemy>().FirstOrDefault(x => !x.getIsDie()); }

    /// <summary>Fights the stage's first enemy with the ranged weapon until it dies (at most max rounds), and no
    /// longer: a touch that begins while a script shows turns its line (UISubTitle.touchEvent).</summary>
    static bool KillFirstEnemy(int max = 60)
    {
        Enemy e = FirstEnemy();
        if (!e) return false;
        for (int i = 0; i < max && e && !e.getIsDie(); i++)
        {
            MainChar p = MainChar.getInstance();
            if (Vector3.Distance(e.transform.position, p.transform.position) > 6f) Play.Walk(e.transform.position, 5f, 3);
            else Play.Fire(e.transform.position, 15);
        }
        Play.Do("frames 30");
        return !e || e.getIsDie();
    }

    /// <summary>Runs until the end screen's fade is over and its continue prompt shows: the fade grows by one an OnGUI
    /// call (UIMainGame.drawGameOverScreen), and only then does the full-screen tap count.</summary>
    static void WaitContinuePrompt()
    {
        Assert.True(Play.Until(() => Play.Screen().Contains("UIMainGame.myTex_continue"), 400), "no continue prompt:\n" + Play.Screen());
    }

    /// <summary>Fights the stage's enemies, the spawn point's and the quest's target, until the target's kill
    /// shows the script line.</summary>
    static bool KillTargetUntil(string line)
    {
        for (int i = 0; i < 4; i++)
        {
            if (!KillFirstEnemy()) return false;
            if (Play.Until(() => Play.Screen().Contains(line), 60)) return true;
        }
        return false;
    }

    [Fact]
    public void StageSetupPlacesThePlayerAndStartsTheManagers()
    {
        int errors = EngineLoop.Errors.Count;
        MainChar p = Play.NewGame(0);
        Assert.Empty(Play.NewErrors(errors));
        Assert.Equal("pc-male01(Clone)", p.gameObject.name);
        Assert.Equal(StageRes.getInstance().getStageInfo(1).myStartPos, p.transform.position);
        MainCharStat stat = MainCharStat.getInstance();
        Assert.Equal(stat.myMaxHP, stat.myCurrHP);
        Assert.Equal(stat.myMaxPP, stat.myCurrPP);
        Assert.True(stat.isUnlockStage[0]);
        Assert.NotNull(SpawnPointManager.getInstance());
        Assert.NotNull(QuestManager.getInstance());
        // Stage 1 starts the tutorial: weapons away, menu locked.
        Assert.True(stat.getIsUnequip());
        Assert.Equal(0, stat.tutorialCount);
        BGMManager bgm = BGMManager.getInstance();
        Assert.True(bgm.myCurrentClip != null && bgm.myCurrentClip.name == "Snowland_b" && bgm.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void LeftStickMovesThePlayer()
    {
        MainChar p = Play.InStage();
        Assert.True(Play.Walk(new Vector3(15f, 0f, -10f), 1f));      // open ground
        Play.OpenMenu();                                              // the portrait's tap is not the stick's
        Play.CloseMenu();
        Vector3 start = p.transform.position;
        Vector2 c = GlobalRes.JOYSTICK_POS.center;
        Play.Do(string.Format(System.Globalization.CultureInfo.InvariantCulture, "drag {0} {1} {2} {1} 30", c.x, c.y, c.x - 150f));
        // A second of stick: at least the 5 units a second of the speed floor, at most the cap of 12.
        Vector3 way = p.transform.position - start;
        float moved = way.magnitude;
        // CharacterControl turns the stick's screen angle a into the world angle a - 3/4 pi: left is +x +z.
        Assert.True(way.x > 0f && way.z > 0f, "the stick's left moved the player by " + way);
        Assert.InRange(moved, 4f, 13f);
        // The player turns to run the way the stick points (the model's front is its local -x: MainChar turns it by
        // a quarter turn more than the heading, and shots leave at the rotation less 90 degrees).
        Assert.True(Vector3.Dot(-p.transform.right, way.normalized) > 0.9f, "the player faces " + p.transform.eulerAngles + " while running " + way);
        Vector3 there = p.transform.position;
        Play.Do(string.Format(System.Globalization.CultureInfo.InvariantCulture, "drag {0} {1} {2} {1} 30", c.x, c.y, c.x + 150f));
        Assert.True(Vector3.Distance(start, p.transform.position) < moved / 2f, "the opposite stick did not bring the player back");
        Assert.True(Vector3.Distance(there, p.transform.position) > moved / 2f);
    }

    [Fact]
    public void AttackMeleeAndRangedAndSwitchWeapon()
    {
        MainChar p = Play.InStage();
        Assert.True(Play.Walk(new Vector3(9f, 0f, 9f), 1f));
        Assert.Equal(ItemRes.ITEM_RANGE, p.myWeapon.myCategory);
        Weapon gun = (Weapon)MainCharStat.getInstance().getEqList()[UIInventory.UI_RANGE];
        float en = gun.myGunEN;
        int errors = EngineLoop.Errors.Count;
        Play.Fire(p.transform.position + new Vector3(0f, 0f, 10f), 20);
        Assert.True(gun.myGunEN < en - 1f, "holding the button fired no shot");
        Play.Do("frames 30");
        Play.Tap(180, 849);                                    // the weapon frame
        Play.Do("frames 30");
        Assert.Equal(ItemRes.ITEM_MELEE, p.myWeapon.myCategory);
        Play.Action();
        Assert.Equal(AnimRes.ANIM_ATTACK_MELEE, p.myCurrAnimID);
        Assert.Empty(Play.NewErrors(errors));
    }

    [Fact]
    public void TheHammersThirdSwingHitsWithItsBlast()
    {
        // The hammer (w003, form 0) ends its combo with a blast (Melee03EffectA) that opens for 0.002 s, 0.38 s on.
        Play.InStage();
        MainCharStat.getInstance().myInventory.addItem(ItemRes.getInstance().getItemById("w003"));
        Play.OpenMenu();
        Vector2 w003 = Play.BagPlace("w003");
        Play.Do(string.Format("drag {0} {1} 1030 500 10", w003.x, w003.y), "frames 2");
        Play.CloseMenu();
        Assert.Equal("w003", MainChar.getInstance().myWeapon.itemID);
        GlobalRes.m_rand = new System.Random(2);
        Random.seed = 2;
        Play.Walk(SpawnPointManager.getInstance().getSpawnPointByID(2).transform.position, 4f);
        Melee03EffectA blast = null;
        Enemy e = null;
        for (int round = 0; round < 400 && !blast; round++)
        {
            MainCharStat.getInstance().myCurrHP = MainCharStat.getInstance().myMaxHP;
            e = FirstEnemy();
            if (!e) { EngineLoop.RunFrame(); continue; }
            e.curHp = 1000;                                   // it outlasts the combo
            if (MainChar.getInstance().currentAttIndex == 0 && Vector3.Distance(e.transform.position, MainChar.getInstance().transform.position) > 1.5f) Play.Walk(e.transform.position, 1f, 1);
            else Play.Fire(e.transform.position, 3);
            blast = Object.FindObjectOfType<Melee03EffectA>();
        }
        Assert.True(blast, "the combo made no blast");
        // No swing follows: the enemy, kept inside the blast (the swings knock it off), loses health by the blast alone.
        Vector3 at = blast.transform.position + Vector3.right;
        int hp = e.curHp;
        for (int k = 0; k < 30 && e; k++) { e.transform.position = at; EngineLoop.RunFrame(); }
        Assert.True(e && e.curHp < hp, "the blast did not hit the enemy inside it");
    }

    [Fact]
    public void UseAnEquippedSkill()
    {
        Play.InStage();
        MainCharStat stat = MainCharStat.getInstance();
        Skill charge = SkillManager.getInstance().getSkillByID(0);
        charge.levelUp();                                      // as UISkill's confirm does
        stat.equipSkill(0, 0);                                 // as UISkill's assign does
        int pp = stat.myCurrPP;
        Play.Do("frames 2");
        Play.Tap(1871 + 38, 1029 + 38);                        // skill button 1
        Assert.True(charge.isSkillCoolDown());
        Assert.Equal(pp - charge.getPP(charge.getLevel()), stat.myCurrPP);
        int after = stat.myCurrPP;
        Play.Tap(1871 + 38, 1029 + 38);                        // in cooldown: nothing
        Assert.Equal(after, stat.myCurrPP);
        // Past its cooldown the skill can be used again.
        Play.Do("frames " + (int)(charge.getCDTime(charge.getLevel()) * 30f + 30f));
        Assert.False(charge.isSkillCoolDown(), "the skill's cooldown never ended");
        after = stat.myCurrPP;
        Play.Tap(1871 + 38, 1029 + 38);
        Assert.True(charge.isSkillCoolDown());
        Assert.True(stat.myCurrPP < after, "the second use took no PP");
    }

    [Fact]
    public void UseTheQuickConsumable()
    {
        Play.InStage();
        MainCharStat stat = MainCharStat.getInstance();
        Item potion = ItemRes.getInstance().getItemById("m001");
        stat.myInventory.addItem(potion);
        stat.myInventory.addItem(ItemRes.getInstance().getItemById("m001"));
        Play.OpenMenu();
        Play.Do("drag 1467 422 1030 500 10", "frames 2");     // bag -> character: the quick slot
        Play.CloseMenu();
        Consumable quick = stat.getEqList()[UIInventory.UI_CONSUM] as Consumable;
        Assert.Equal("m001", quick.itemID);
        stat.myCurrHP = 1;
        Assert.Equal(2, quick.myQuantity);
        Play.Tap(1871 + 38, 839 + 38);                         // item button
        Assert.True(stat.myCurrHP > 1);
        Assert.Equal(1, quick.myQuantity);
    }

    /// <summary>The stages whose second spawn point EveryEnemyTypeOfTheSecondSpawnPoints visits.</summary>
    static readonly int[] SecondSpawnStages = { 1, 2, 3, 4, 5, 6, 7, 8, 9 };

    [Fact]
    public void EveryEnemyTypeOfTheSecondSpawnPoints()
    {
        HashSet<DropItem> drops = new HashSet<DropItem>();
        foreach (int n in SecondSpawnStages)
        {
            // Spawns and the enemies' choices are random: a stage that does not come out is played once more.
            string failed = FightTheSecondSpawnPoint(n, drops);
            if (failed != null) failed = FightTheSecondSpawnPoint(n, drops);
            Assert.True(failed == null, failed);
        }
        Assert.NotEmpty(drops);
    }

    /// <summary>Enters stage n and kills each enemy type of its second spawn point; null, or what went wrong.</summary>
    static string FightTheSecondSpawnPoint(int n, HashSet<DropItem> drops)
    {
        Play.Veteran(n);
        MainCharStat stat = MainCharStat.getInstance();
        HashSet<int> died = new HashSet<int>();
        int exp = stat.myExp, level = stat.myLevel, errors = EngineLoop.Errors.Count;
        float kills = stat.numEnKill;
        // Stage 3-3's 28 comes at a third spawn point of its own.
        for (int spawnID = 2; ; spawnID++)
        {
            SpawnPoint sp = SpawnPointManager.getInstance().getSpawnPointByID(spawnID);
            if (sp.SpwanID != spawnID) break;                    // no such point: a blank one comes back
            int[] ids = sp.enemy.Select(x => x.GetComponent<Enemy>().myEnemyID).ToArray();
            FightAt(n, ids, died, drops, () => died.IsSupersetOf(ids), spawnID);
            if (!died.IsSupersetOf(ids)) return "stage " + n + ": died " + string.Join(",", died) + " of " + string.Join(",", ids);
            if (stat.numEnKill < kills + died.Count || stat.myExp <= exp && stat.myLevel <= level) return "stage " + n + ": no kills or exp";
        }
        if (Game.getInstance().getComboCount() == 0 && stat.highCombo == 0) return "stage " + n + ": no combo";
        List<string> logged = Play.NewErrors(errors);
        return logged.Count == 0 ? null : "stage " + n + ": " + string.Join("\n", logged);
    }

    /// <summary>Fights at the spawn point (the second unless told), the nearest living enemy of ids first (of a type not
    /// yet dead before the others), until done holds; died gathers the types that died, drops what they dropped.</summary>
    static void FightAt(int seed, int[] ids, HashSet<int> died, HashSet<DropItem> drops, System.Func<bool> done, int spawnID = 2)
    {
        // Spawns and enemy decisions from a seed of the caller's, whatever ran before.
        GlobalRes.m_rand = new System.Random(seed);
        Random.seed = seed;
        MainCharStat stat = MainCharStat.getInstance();
        SpawnPoint sp = SpawnPointManager.getInstance().getSpawnPointByID(spawnID);
        Play.Walk(sp.transform.position, 4f);
        for (int round = 0; round < 6000 && !done(); round++)
        {
            stat.myCurrHP = stat.myMaxHP;                         // the stages' enemies outlevel the new player
            drops.UnionWith(Object.FindObjectsOfType<DropItem>());
            Vector3 me = MainChar.getInstance().transform.position;
            Enemy e = Object.FindObjectsOfType<Enemy>().Where(x => !x.getIsDie() && ids.Contains(x.myEnemyID))
                .OrderBy(x => died.Contains(x.myEnemyID) ? 1 : 0).ThenBy(x => Vector3.Distance(x.transform.position, me)).FirstOrDefault();
            // Stage 2-3's boss (19) dies only in the rage (xml/StatusAttack 73) that breaking the crystal gives it:
            // the crystal once the boss is worn down (its HP stops at 1).
            Stage2_3_Boss_crystal crystal = Object.FindObjectOfType<Stage2_3_Boss_crystal>();
            bool toCrystal = e && e.myEnemyID == 19 && e.curHp < 30 && crystal && !crystal.checkIsReborn();
            Vector3 at = toCrystal ? crystal.transform.position : e ? e.transform.position : sp.transform.position;
            at.y = me.y;
            float d = Vector3.Distance(at, me);
            // Out of the check point (the action button opens it); shots need some room, so close targets are backed off,
            // while a melee weapon's swing reaches only close targets.
            bool melee = MainChar.getInstance().myWeapon.myCategory == ItemRes.ITEM_MELEE;
            if (Game.getInstance().isInCheckPoint) Play.Walk(sp.transform.position, 4f, 1);
            else if (toCrystal) Play.Walk(at - new Vector3(0f, 0f, 4f), 1f, 2);
            else if (d > (melee ? 1.5f : 6f)) Play.Walk(at, melee ? 1f : 4f, 2);
            else if (d < 2.5f && !melee) Play.Walk(at + (me - at).normalized * 4f + new Vector3(0.1f, 0f, 0.1f), 1f, 2);
            if (MainChar.getInstance().transform.position == me && !Game.getInstance().isInCheckPoint) Play.Fire(at, 15);
            foreach (Enemy x in Object.FindObjectsOfType<Enemy>()) if (x.getIsDie()) died.Add(x.myEnemyID);
        }
    }

    /// <summary>Walks the player to stand off the spawn point's place and runs frames, the player's HP kept full and the
    /// action button left alone, until done holds or max frames have run.</summary>
    static void StandOff(int stage, int spawnID, Vector3 off, System.Func<bool> done, int max)
    {
        GlobalRes.m_rand = new System.Random(stage);
        Random.seed = stage;
        Vector3 at = SpawnPointManager.getInstance().getSpawnPointByID(spawnID).transform.position + off;
        for (int f = 0; f < max && !done(); f++)
        {
            MainCharStat.getInstance().myCurrHP = MainCharStat.getInstance().myMaxHP;
            // Back to the place when a hit has thrown the player off it.
            if (Vector3.Distance(MainChar.getInstance().transform.position, at) > 2f) Play.Walk(at, 1f, 1);
            else EngineLoop.RunFrame();
        }
    }

    /// <summary>The enemy of type T nearest the bullet when it lies closer than reach (a new bullet leaves its shooter),
    /// else null.</summary>
    static T ShooterOf<T>(EnemyBullet b, float reach) where T : Enemy
    {
        T e = Object.FindObjectsOfType<T>().OrderBy(x => Vector3.Distance(x.transform.position, b.transform.position)).FirstOrDefault();
        return e && Vector3.Distance(e.transform.position, b.transform.position) < reach ? e : null;
    }

    [Fact]
    public void ACamperThatHasShotShootsAgainWithoutBeingHit()
    {
        // Stage 2-2's second spawn point holds the Campers 17 and 18; their ranged attack ends with its clip.
        Play.Veteran(5);
        int errors = EngineLoop.Errors.Count;
        HashSet<EnemyBullet> seen = new HashSet<EnemyBullet>();
        Dictionary<Camper, int> shots = new Dictionary<Camper, int>();
        StandOff(5, 2, new Vector3(0f, 0f, -4f), () =>
        {
            foreach (EnemyBullet b in Object.FindObjectsOfType<EnemyBullet>().Where(seen.Add))
            {
                Camper c = ShooterOf<Camper>(b, 4f);
                if (c) shots[c] = shots.TryGetValue(c, out int n) ? n + 1 : 1;
            }
            return shots.Values.Any(n => n >= 2);
        }, 1800);
        Assert.True(shots.Values.Any(n => n >= 2), "shots: " + string.Join(",", shots.Select(x => x.Key.myEnemyID + "x" + x.Value)));
        Assert.Empty(Play.NewErrors(errors));
    }

    [Fact]
    public void AgentChargesFromItsSpawnPointAndEndsTheCharge()
    {
        // Stage 3-3's 28 walks home to its own spawn point (its SpAttack3Pos) and charges at the player from there.
        Play.Veteran(9);
        int errors = EngineLoop.Errors.Count;
        Agent agent = null;
        bool looped = false, pushed = false, finished = false, slid = false, ended = false;
        StandOff(9, 3, new Vector3(0f, 0f, 6f), () =>
        {
            agent = agent ? agent : Object.FindObjectOfType<Agent>();
            if (!agent) return false;
            if (agent.Status == D.ESTATUS_SP_ATTACK)
            {
                looped |= agent.animation.IsPlaying("e016-attack03-loop");
                pushed |= looped && agent.rigidbody.velocity.magnitude > 1f;
                finished |= agent.animation.IsPlaying("e016-attack03-end");
                slid |= finished && agent.rigidbody.velocity.magnitude > 1f;
            }
            else ended = looped;
            return ended;
        }, 3600);
        Assert.True(agent, "28 did not come");
        Assert.True(looped && pushed && ended, "loop " + looped + " push " + pushed + " end " + ended);
        Assert.False(slid, "28 was pushed on after its charge's end began");
        Assert.Empty(Play.NewErrors(errors));
    }

    [Fact]
    public void TheWebShooterShootsAtThePlayer()
    {
        // Stage 3-3's second spawn point holds 27, whose three webs fly the way it faces: at the player.
        Play.Veteran(9);
        HashSet<EnemyBullet> seen = new HashSet<EnemyBullet>();
        List<float> angles = new List<float>();
        StandOff(9, 2, new Vector3(0f, 0f, -7f), () =>
        {
            foreach (EnemyBullet b in Object.FindObjectsOfType<EnemyBullet>().Where(x => x.rigidbody.velocity.magnitude > 1f && seen.Add(x)))
            {
                TriggerEnemy t = ShooterOf<TriggerEnemy>(b, 5f);
                if (!t) continue;
                Vector3 toPlayer = MainChar.getInstance().transform.position - t.transform.position, v = b.rigidbody.velocity;
                toPlayer.y = v.y = 0f;
                angles.Add(Mathf.Acos(Vector3.Dot(toPlayer.normalized, v.normalized)) * Mathf.Rad2Deg);
            }
            return angles.Count >= 3;
        }, 1800);
        Assert.True(angles.Count >= 3, "27 shot no webs");
        Assert.All(angles, a => Assert.True(a < 20f, "a web flew " + a + " degrees off the player"));
    }

    [Fact]
    public void PickUpDroppedCoinsAndItems()
    {
        Play.InStage();
        // The stage's enemies are Rollers (xml/enemy id 1): their gold and item chances add up to 100, so a kill
        // drops one thing (Enemy.dropItem rolls 1 to 99).
        int coins = Game.getInstance().myCoin;
        int items = MainCharStat.getInstance().myInventory.myBagList.Count;
        Assert.True(KillFirstEnemy(), "the enemy did not die");
        Play.Dismiss();                                         // the quest target's kill shows a script
        // The drop lies where the enemy fell, unless the player already stands on it and has picked it up.
        foreach (DropItem d in Object.FindObjectsOfType<DropItem>()) if (d) Play.Walk(d.transform.position, 0.3f);
        Play.Do("frames 30");
        Assert.True(Game.getInstance().myCoin > coins || MainCharStat.getInstance().myInventory.myBagList.Count > items);
    }

    [Fact]
    public void ChestsDoorsPropsAndObstacles()
    {
        MainChar p = Play.InStage();
        Vector3 start = StageRes.getInstance().getStageInfo(1).myStartPos;
        int errors = EngineLoop.Errors.Count;
        // The chest of the generator: open it with the action button, once.
        ChestNormal chest = Object.FindObjectOfType<ChestNormal>();
        Assert.True(chest != null, "the chest generator made no chest");
        Play.Walk(chest.transform.position + new Vector3(0f, 0f, -3f), 1f);
        for (int i = 0; i < 10 && chest; i++) Play.Fire(chest.transform.position, 15);
        Play.Do("frames 60");
        Assert.True(Object.FindObjectsOfType<DropItem>().Length > 0 || Game.getInstance().myCoin > 0, "the chest gave nothing");
        // The barrel breaks under fire.
        GameObject barrel = GameObject.FindWithTag(GlobalRes.TAG_PROPS);
        Play.Walk(start + new Vector3(4f, 0f, 1f), 1f);
        for (int i = 0; i < 10 && barrel; i++) Play.Fire(barrel.transform.position, 15);
        Play.Do("frames 30");
        Assert.False(barrel, "the barrel still stands");
        // The door switch opens its door.
        Door sw = Object.FindObjectOfType<Door>();
        Play.Walk(sw.transform.position, 1f);
        Play.Action();
        Play.Do("frames 60");
        Assert.True(sw.isActionFinsihed);
        Assert.Empty(Play.NewErrors(errors));
    }

    [Fact]
    public void QuestEventsAndScripts()
    {
        Play.InStage();
        QuestManager quests = QuestManager.getInstance();
        MainCharStat stat = MainCharStat.getInstance();
        Assert.True(stat.myQuestActive[1]);
        // Event 2's actions: the target's kill plays the script and starts event 3 (reach the marked point).
        Assert.True(KillTargetUntil("Target down. Move on to the marked point."), "the target's kill showed no script");
        for (int i = 0; i < 20 && Game.getInstance().myGameStatus != Game.STATUS_NORMAL; i++) Play.Tap(1024, 768);
        Play.Settle();
        int exp = stat.myExp, coins = Game.getInstance().myCoin, level = stat.myLevel;
        GameObject trigger = GameObject.FindWithTag(TriggerManager.TAG_TRIGGER);
        Play.Walk(trigger.transform.position, 1f);
        Play.Do("frames 30");
        Assert.True(stat.myQuestFinish[1]);
        Assert.True(stat.myQuestActive[2]);
        Assert.True(Game.getInstance().myCoin > coins);
        Assert.True(stat.myExp > exp || stat.myLevel > level);
    }

    [Fact]
    public void AGameContinuedAfterTheWalkthroughHasNoTutorialAndItsSaveStartsCleanSweep()
    {
        // README's example from slot 0's new-game page: stage 1's tutorial to its end, saved at the check point.
        Play.EmptySlot(0);
        GlobalRes.m_rand = new System.Random(1);                // the same rolls for the walk, whatever ran before
        Random.seed = 1;
        string dir = System.AppContext.BaseDirectory;
        while (!System.IO.File.Exists(System.IO.Path.Combine(dir, "walkthrough.txt"))) dir = System.IO.Path.GetDirectoryName(dir);
        foreach (string line in System.IO.File.ReadLines(System.IO.Path.Combine(dir, "walkthrough.txt")).SkipWhile(l => l != "tap 1480 1372"))
            Play.Do(line);
        Play.PickSlot(0);
        Play.Tap("UIGameSelect.myTex_StartBtn[1]");
        Play.WaitStage();
        // HQ's line, replayed by the quest's restore: nothing follows it.
        Assert.True(Play.Until(() => Play.Screen().Contains("Target down."), 120));
        Play.Do("frames 30", "tap 1024 768", "frames 23");
        Assert.DoesNotContain("UITutorial", Play.Screen());
        Play.OpenMenu();
        Play.CloseMenu();
        Play.Dismiss();
        // The save starts the side quest: 5 kills of the second spawn point's Giant Rolling Things (xml/1-1 Event 10).
        MainCharStat stat = MainCharStat.getInstance();
        int errors = EngineLoop.Errors.Count, coins = 0;
        Play.SaveAtTheCheckPoint();
        Play.Do("frames 160");
        Play.Dismiss();
        Assert.True(stat.myQuestActive[3] && !stat.myQuestFinish[3]);
        // The point's other enemies are fought too: left alive, they fill it and no more Giant Rolling Things come.
        int[] ids = SpawnPointManager.getInstance().getSpawnPointByID(2).enemy.Select(x => x.GetComponent<Enemy>().myEnemyID).ToArray();
        FightAt(1, ids, new HashSet<int>(), new HashSet<DropItem>(), () =>
        {
            if (!stat.myQuestFinish[3]) coins = Game.getInstance().myCoin;
            return stat.myQuestFinish[3];
        });
        Assert.True(stat.myQuestFinish[3], "Clean Sweep not accomplished");
        Assert.True(Game.getInstance().myCoin - coins >= 100);
        Assert.Empty(Play.NewErrors(errors));
    }

    [Fact]
    public void CheckPointOpensTheShopAndSaves()
    {
        MainChar p = Play.InStage();
        Play.Walk(p.transform.position + new Vector3(1f, 0f, 1f), 0.3f);
        Play.Action();
        Play.Do("frames 3");
        Assert.True(Game.getInstance().UICPoint.isShowing());
        Assert.True(Game.getInstance().isInCheckPoint);
        Play.Tap(872 + 250, 800 + 50);                          // shop
        Play.Do("frames 5");
        Assert.True(Play.Has("btn_buy_on"), Play.Screen());
        Play.CloseMenu();
        Play.Do("frames 20");
        string before = "area " + p.inActionArea + ", can attack " + p.canAttack() + ", in check point " + Game.getInstance().isInCheckPoint;
        Play.Action();
        Play.Do("frames 3");
        Assert.True(Game.getInstance().UICPoint.isShowing(), "the point does not open a second time (" + before + ")");
        Play.Tap(872 + 250, 660 + 50);                          // save
        Play.Do("frames 90");
        PP.StandInRestart();
        PP.myPlayerPrefsPath(0);
        Assert.Equal(p.transform.position.x, PP.GetFloat(GlobalRes.KEY_CHAR + 0 + "CharPosX", 0f), 2);
        Assert.True(MainCharStat.getInstance().tutorialCount >= GlobalRes.TUTOR_SAVE);
    }

    [Fact]
    public void MiniMapFoldsAndOpensAgain()
    {
        Play.InStage();
        Assert.Contains("UIMiniMap.myTex_characterPoint", Play.Screen());
        Assert.Contains("UIMiniMap.myTex_ChekcPoint", Play.Screen());
        Play.Tap(1924 + 32, 45 + 32);                            // fold
        Play.Do("frames 30");
        Assert.DoesNotContain("UIMiniMap.myTex_characterPoint", Play.Screen());
        Play.Tap(1924 + 32, 45 + 32);
        Play.Do("frames 30");
        Assert.Contains("UIMiniMap.myTex_characterPoint", Play.Screen());
    }

    /// <summary>Taps through the tutorial's overlays and the subtitles (their buttons, else the screen's centre).</summary>
    static void CloseTutorial()
    {
        Game g = Game.getInstance();
        for (int i = 0; i < 20 && (g.isInTutorial || g.myGameStatus == Game.STATUS_PAUSE); i++)
        {
            GUI.StandInItem b = GUI.StandInLastFrame.FirstOrDefault(x => x.Kind == "Button" && x.Rect.x != 1924);
            if (b != null) Play.Tap(b.Rect.center.x, b.Rect.center.y); else Play.Tap(1024, 768);
            Play.Do("frames 5");
        }
        Play.Settle();
    }

    [Fact]
    public void TutorialStepsFromLandingToTheSupplyChestAndTheShop()
    {
        MainChar p = Play.NewGame(0);
        MainCharStat stat = MainCharStat.getInstance();
        try
        {
            Assert.True(stat.getIsUnequip());
            Play.Dismiss();                                      // HQ's welcome
            Assert.True(Play.Until(() => stat.tutorialCount >= GlobalRes.TUTOR_MOVE, 60));
            TutorChest chest = Object.FindObjectOfType<TutorChest>();
            Play.Walk(chest.transform.position, 0.5f);
            Assert.True(Play.Until(() => stat.tutorialCount >= GlobalRes.TUTOR_BATTLE, 30), "reaching the chest did not move the tutorial on");
            CloseTutorial();
            Play.Action();
            Play.Do("frames 30");
            Assert.True(stat.getSecretFlag(1), "the chest did not open");
            Assert.False(stat.getIsUnequip());
            CloseTutorial();
            Assert.True(Play.Until(() => stat.myQuestFinish[1] && stat.tutorialCount >= GlobalRes.TUTOR_EQUIP, 120));
            // The chest's starter weapon lies on the ground or was picked up already.
            Assert.True(Object.FindObjectsOfType<DropItem>().Length + Play.InBag("w001") + Play.InBag("w006") > 0, "the chest dropped no weapon");
            // From step 43 (the page the Roller's kill opens): the check point's save closes it, its Shop opens the
            // shop's pages (step 44), and an item of the shop's list moves them on.
            Game g = Game.getInstance();
            g.myUITutorialCourt = UITutorial.TUTORIAL_SKILL_FLAG7;
            stat.setTutorial(GlobalRes.TUTOR_REBON);
            Play.Dismiss();                                      // HQ's line
            Assert.True(Play.Until(() => g.isInTutorial, 30), "step 43's page did not open");
            Play.SaveAtTheCheckPoint();
            Assert.True(Play.Until(() => g.myUITutorialCourt == UITutorial.TUTORIAL_SHOP_FLAG1, 30), "the save did not close step 43");
            Play.Do("frames 150");
            Play.Dismiss();
            Play.OpenShop();
            Play.Where("UITutorial.Tex_Tut_Shop[0]");
            GUI.StandInItem item = GUI.StandInLastFrame.First(i => i.Kind == "RepeatButton" && i.Rect.x < 1024);
            Play.Tap(item.Rect.center.x, item.Rect.center.y);   // the shop's list
            Assert.True(g.myUITutorialCourt > UITutorial.TUTORIAL_SHOP_FLAG2, "the shop's tutorial stopped at step " + g.myUITutorialCourt);
            Play.Where("UITutorial.Tex_Tut_Shop[" + (g.myUITutorialCourt - UITutorial.TUTORIAL_SHOP_FLAG1) + "]");
        }
        finally
        {
            CloseTutorial();
            // Game keeps these across scenes: leave them as the tutorial's last step does (UITutorial.cs:668),
            // so the tests after this one start with working menus.
            Game.getInstance().enableTouch = true;
            Game.getInstance().isInTutorial = false;
        }
    }

    [Fact]
    public void GameOverThenContinueFromTheLastSave()
    {
        MainChar p = Play.InStage();
        Vector3 saved = p.transform.position;
        Game.getInstance().savePosition(0);
        Game.getInstance().saveGame();
        Play.Walk(saved + new Vector3(0f, 0f, 6f), 1f);
        MainCharStat.getInstance().myCurrHP = 1;
        Enemy e = FirstEnemy();
        for (int i = 0; i < 60 && Game.getInstance().myGameStatus == Game.STATUS_NORMAL; i++)
        {
            Play.Walk(e.transform.position, 1f, 2);
            Play.Do("frames 10");
        }
        Assert.True(Play.Until(() => Game.getInstance().myGameStatus == Game.STATUS_GAMEOVER, 300), "no game over");
        WaitContinuePrompt();
        Play.Tap(1024, 768);
        Assert.Equal(GlobalRes.SCENE_STATUS_CONTINUE, Game.getInstance().myLoadSceneStatus);
        p = Play.WaitStage();
        Assert.Equal(saved, p.transform.position);
        Assert.Equal(MainCharStat.getInstance().myMaxHP, MainCharStat.getInstance().myCurrHP);
    }

    [Fact]
    public void StageClearThenTheNextStage()
    {
        Play.InStage();
        Assert.True(KillTargetUntil("Target down."), "the target's kill showed no script");
        for (int i = 0; i < 20 && Game.getInstance().myGameStatus != Game.STATUS_NORMAL; i++) Play.Tap(1024, 768);
        Play.Settle();
        Play.Walk(GameObject.FindWithTag(TriggerManager.TAG_TRIGGER).transform.position, 1f);
        for (int i = 0; i < 20 && Game.getInstance().myGameStatus != Game.STATUS_NORMAL; i++) Play.Tap(1024, 768);
        Assert.True(Play.Until(() => Game.getInstance().myGameStatus == Game.STATUS_GAMECLEAR, 400), "no stage clear");
        WaitContinuePrompt();
        Play.Tap(1024, 768);
        Assert.Equal(GlobalRes.SCENE_STATUS_LEVEL, Game.getInstance().myLoadSceneStatus);
        Play.WaitStage();
        MainCharStat stat = MainCharStat.getInstance();
        // Stage 2 cleared: stage 3 plays and is unlocked (Game.PassStage; isStageClear is 0-based).
        Assert.Equal(3, Game.getInstance().myGameStage);
        Assert.True(stat.isStageClear[1]);
        Assert.True(stat.isUnlockStage[2]);
    }

    [Fact]
    public void EndingAThenBackToTheTitle()
    {
        Play.InStage();
        Game.getInstance().playEndA();                          // event action 21
        Assert.True(MainCharStat.getInstance().myFinishGameCharSlot[0]);
        Assert.True(Play.Until(() => Application.loadedLevel == SceneManager.SCENE_ENDING_A, 60));
        Play.Do("frames 60");
        Play.Tap(1024, 768);
        Assert.True(Play.Until(() => Application.loadedLevel == SceneManager.SCENE_GAME_TITLE && Object.FindObjectOfType<UITitleScreen>() != null, 600));
        Play.Do("frames 60");
        Play.Tap(1024, 768);
        Assert.True(Play.Until(() => Application.loadedLevel == 10), "the title no longer answers a tap");
    }

    [Fact]
    public void BuyingCreditsEndsUnpaidUnlessTheStoreDelivers()
    {
        Play.InStage();
        int coins = Game.getInstance().myCoin;
        Play.Tap(982 + 32, 12);                                 // the HUD credit icon
        Play.Do("frames 3");
        Assert.True(Game.getInstance().isOpenIAP, Play.Screen());
        // The pack of 8000 credits: the button above its price.
        Vector2 price = GUI.StandInLastFrame.First(i => i.Kind == "Label" && i.Text == "8000").Rect.center;
        Vector2 pack = GUI.StandInLastFrame.Where(i => i.Kind == "Button").OrderBy(i => (i.Rect.center - price).sqrMagnitude).First().Rect.center;
        string log = Play.Log(() => Play.Tap(pack.x, pack.y));
        Assert.Contains("purchase failed: " + UIAppPurchase.myProductList[5], log);
        Play.Do("frames 10");
        Assert.Equal(coins, Game.getInstance().myCoin);
        OnePF.OpenIAB.StandInDeliverPurchase(UIAppPurchase.myProductList[5]);
        Assert.Equal(coins + 8000, Game.getInstance().myCoin);
        PP.StandInRestart();
        Game.getInstance().loadGame();
        Assert.Equal(coins + 8000, Game.getInstance().myCoin);
    }
}
