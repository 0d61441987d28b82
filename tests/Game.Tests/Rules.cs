// The rules the jobs rest on: saves, the bag, upgrade and shop costs, attributes, skills, quests, status effects,
// EXP and levels, loot packs and stage unlocks. Through the game's own callers; the player's taps where they reach.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using PP = PreviewLabs.PlayerPrefs;

/// <summary>
/// Tests of the game's rules, called mostly through its own methods, with taps only where the
/// screen is the entry point. They share the "game" collection with PageJobs, so they run one at a
/// time.
/// </summary>
[Collection("game")]
public class Rules
{
    [Fact]
    public void SaveSlot_AnotherSlotKeepsItsOwnCharacter()
    {
        // Slot 1 is raised to level 2 and saved, and only then is slot 0 started. Picking each
        // slot afterwards must load its own level, 2 or 1.
        Play.NewGame(1);
        MainCharStat.getInstance().addExp(MainCharStat.getInstance().getExpNeed(1));
        Game.getInstance().saveGame();
        Play.NewGame(0);
        Play.ToGameSelect();
        Play.PickSlot(1);
        Assert.Equal(2, MainCharStat.getInstance().myLevel);
        Play.PickSlot(0);
        Assert.Equal(1, MainCharStat.getInstance().myLevel);
    }

    [Fact]
    public void Inventory_StacksConsumablesUpToTheirMaximum()
    {
        Play.InStage();
        Inventory bag = MainCharStat.getInstance().myInventory;
        Item potion = ItemRes.getInstance().getItemById("m001");
        int max = potion.myMaxQuantity;
        int places = bag.myBagList.Count;
        // Adding max + 1 potions fills one place to its maximum and spills the last into a new
        // one. For example, a maximum of 10 gives 11 adds, 2 new places and a quantity of 11.
        for (int i = 0; i < max + 1; i++) Assert.True(bag.addItem(ItemRes.getInstance().getItemById("m001")));
        // max potions fill one place, the next opens another.
        Assert.Equal(places + 2, bag.myBagList.Count);
        Assert.Equal(max + 1, bag.getQuantityOfItemByItemID("m001"));
        // Weapons never stack.
        bag.addItem(ItemRes.getInstance().getItemById("w003"));
        bag.addItem(ItemRes.getInstance().getItemById("w003"));
        Assert.Equal(2, Play.InBag("w003"));
    }

    [Fact]
    public void Inventory_AFullBagRefusesNewItemsButStillStacks()
    {
        Play.InStage();
        Inventory bag = MainCharStat.getInstance().myInventory;
        Assert.True(bag.addItem(ItemRes.getInstance().getItemById("m001")));
        while (!bag.isFull()) Assert.True(bag.addItem(ItemRes.getInstance().getItemById("w003")));
        // A single bag page is full at 28 places.
        Assert.Equal(28, bag.myBagList.Count);
        Assert.False(bag.addItem(ItemRes.getInstance().getItemById("w003")));
        Assert.Equal(28, bag.myBagList.Count);
        Assert.True(bag.addItem(ItemRes.getInstance().getItemById("m001")));   // onto its stack
    }

    [Fact]
    public void Upgrade_TooFewCreditsChangesNothing()
    {
        Play.InStage();
        Game.getInstance().useCredit(Game.getInstance().myCoin);
        Weapon gun = Play.UpgradePageOfTheGun();
        int level = gun.myLevel;
        Play.Tap("btn_levelup_on");
        // The confirm dialog may or may not appear at 0 coins, and either way the level must stay
        // the same.
        if (Play.Has("btn_confirm")) Play.Confirm();
        Play.Do("frames 30");
        Assert.Equal(level, gun.myLevel);
        Assert.Equal(0, Game.getInstance().myCoin);
    }

    [Fact]
    public void Upgrade_RecraftCostsMaxLevelTimesTheRecraftCoin()
    {
        Play.InStage();
        Play.Credits(20000);
        Weapon gun = Play.UpgradePageOfTheGun();
        // For example, a max level of 10 and a recraft coin of 50 give a cost of 500, charged
        // whatever the current level.
        int cost = gun.myMaxLevel * otherSettingRes.getInstance().getOtherSettingInfo(1).myRecaftCoin;
        int coins = Game.getInstance().myCoin;
        Play.Tap(1091 + 110, 1050 + 32);                        // recraft
        Play.Confirm();
        Play.Do("frames 60");
        Assert.Equal(coins - cost, Game.getInstance().myCoin);
    }

    [Fact]
    public void Shop_TooFewCreditsOrAFullBagBuysNothing()
    {
        Play.InStage();
        Game.getInstance().useCredit(Game.getInstance().myCoin);
        Play.OpenShop();
        int places = MainCharStat.getInstance().myInventory.myBagList.Count;
        Play.DragTo(134, 378, "frame_inventory 1");
        Play.Tap(1047 + 32, 911 + 32);
        Play.Do("frames 5");
        Assert.Equal(places, MainCharStat.getInstance().myInventory.myBagList.Count);
        Assert.Equal(0, Game.getInstance().myCoin);
        // At a balance of 0, spending even 1 fails.
        Assert.False(Game.getInstance().useCredit(1));
        // A full bag: its own notice, with only the way back.
        Play.Tap("btn_cancel");
        Play.Credits(20000);
        Inventory bag = MainCharStat.getInstance().myInventory;
        while (!bag.isFull()) bag.addItem(ItemRes.getInstance().getItemById("w003"));
        Play.DragTo(134, 378, "frame_inventory 1");
        Play.Tap(1047 + 32, 911 + 32);
        Play.Do("frames 1");
        Assert.Contains("Bag Full!!", Play.Screen());
        // The full-bag notice has no confirm button, and the bag stays at 28 places.
        Assert.False(Play.Has("btn_confirm"));
        Assert.Equal(28, bag.myBagList.Count);
    }

    [Fact]
    public void Attributes_LeavingWithStagedPointsAndCancellingGivesThemBackAtNoCost()
    {
        Play.InStage();
        MainCharStat stat = MainCharStat.getInstance();
        Play.LevelUp();
        Play.Credits(1000);
        int coins = Game.getInstance().myCoin, points = stat.myRemainAttributePoints, str = stat.myBasicAttri[0];
        Play.OpenMenu();
        Play.Tap(515 + 32, 287 + 32);                            // stage a point
        // Staging a point takes it from the remaining points at once, before any confirm.
        Assert.Equal(points - 1, stat.myRemainAttributePoints);
        Play.Tap("UICharStatus.myTex_Exit");                    // "Attribute points unconfirmed!"
        // The cancel button is found by its texture name among the buttons of the exit dialog.
        GUI.StandInItem cancel = GUI.StandInLastFrame.Last(i => i.Kind == "Button" && i.Texture.EndsWith("/btn_cancel"));
        Play.Tap(cancel.Rect.center.x, cancel.Rect.center.y);
        Assert.Equal(coins, Game.getInstance().myCoin);
        Assert.Equal(points, stat.myRemainAttributePoints);
        Assert.Equal(str, stat.myBasicAttri[0]);
    }

    [Fact]
    public void Skills_PlusNeedsAPointAndStopsAtTheCap()
    {
        Play.InStage();
        MainCharStat stat = MainCharStat.getInstance();
        Assert.Equal(0, stat.getSkillPoint());
        Play.OpenMenu();
        Play.Page(1);
        Play.Tap(78 + 32, 365 + 32);                              // Charge
        // With 0 skill points, the plus button is not drawn at all.
        Assert.False(Play.Has("UISkill.myTex_Plu[1]"), "a plus without skill points");
        Play.CloseMenu();
        Skill charge = SkillManager.getInstance().getSkillByID(0);
        // Seven calls stop at level 5, which shows levelUp caps at 5.
        for (int i = 0; i < 7; i++) charge.levelUp();            // UISkill's confirm, a point each
        Assert.Equal(5, charge.getLevel());
        Play.LevelUp();
        Assert.Equal(1, stat.getSkillPoint());
        Play.OpenMenu();
        Play.Page(1);
        Play.Tap(78 + 32, 365 + 32);
        // Even with a point in hand, no plus is drawn once the skill is at the cap.
        Assert.False(Play.Has("UISkill.myTex_Plu[1]"), "a plus past the cap of 5");
        Play.CloseMenu();
    }

    [Fact]
    public void Quests_EndingAQuestPaysItsRewards()
    {
        Play.InStage();
        MainCharStat stat = MainCharStat.getInstance();
        int coins = Game.getInstance().myCoin, potions = stat.myInventory.getQuantityOfItemByItemID("m001");
        int exp = stat.myExp;
        // Ending quest 1 directly pays it out: 100 coins, 50 EXP and one m001, each checked
        // against the values read before.
        QuestManager.getInstance().getQuestByID(1).endQuest();   // event action 4
        Play.Do("frames 5");
        Assert.True(stat.myQuestFinish[1]);
        Assert.Equal(coins + 100, Game.getInstance().myCoin);
        Assert.Equal(exp + 50, stat.myExp);
        Assert.Equal(potions + 1, stat.myInventory.getQuantityOfItemByItemID("m001"));
    }

    [Fact]
    public void Levels_AQuestRewardPastTheNeedLevelsUpWithPointsAndFullHealth()
    {
        Play.InStage();
        MainCharStat stat = MainCharStat.getInstance();
        int need = stat.getExpNeed(1), points = stat.myRemainAttributePoints, sp = stat.getSkillPoint();
        stat.myExp = need - 10;
        stat.myCurrHP = 1;
        QuestManager.getInstance().getQuestByID(1).endQuest();   // 50 EXP
        Play.Do("frames 5");
        Assert.Equal(2, stat.myLevel);
        Assert.Equal(40, stat.myExp);
        Assert.Equal(points + GlobalRes.LEVEL_UP_ATTRIBUTES_POINT, stat.myRemainAttributePoints);
        Assert.Equal(sp + 1, stat.getSkillPoint());
        Assert.Equal(stat.myMaxHP, stat.myCurrHP);
        Assert.True(stat.getExpNeed(2) > need);
        // The new level has to reach the on-screen text, not only the stat.
        Assert.Contains("Lv 2", string.Join("|", GUI.StandInLastFrame.Select(i => i.Text)));
    }

    [Fact]
    public void Status_ASlowWearsOffAfterItsDuration()
    {
        MainChar p = Play.InStage();
        StatusManager status = MainCharStat.getInstance().myStatusManager;
        p.addStatus(1);                                          // slow, 3 s
        p.addStatus(1);
        Assert.True(status.isStatusActivate(1));
        Assert.Single(status.myActiveStatusList.Cast<StatusAttack>().Where(s => s.myType == 1));
        Play.Do("frames 2");
        Assert.Contains("slow", Play.Screen());
        Play.Do("frames 120");
        // After 120 more frames the slow has ended.
        Assert.False(status.isStatusActivate(1));
        // Poison takes a share of the maximum HP every half second while it lasts.
        MainCharStat stat = MainCharStat.getInstance();
        int hp = (int)stat.myCurrHP;
        p.addStatus(StatusRes.STATUS_POIS1);
        Assert.True(status.isStatusActivate(GlobalRes.STAT_POIS));
        Play.Do("frames 40");
        Assert.True(stat.myCurrHP < hp, "poison took no HP");
    }

    [Fact]
    public void LootPacks_RollOnlyTheirItemsAndNestedPacks()
    {
        LootPackRes.LootPack_INFO one = LootPackRes.getInstance().getLootPackInfo(1);
        LootPackRes.LootPack_INFO two = LootPackRes.getInstance().getLootPackInfo(2);
        // Pack one's items form the set that every roll of pack two, other than m003, must belong
        // to.
        HashSet<string> ofOne = new HashSet<string>(one.myItemArray.Cast<string>());
        HashSet<string> seen = new HashSet<string>();
        for (int i = 0; i < 400; i++)
        {
            string id = two.randomizeItem(0);
            Assert.True(id == "m003" || ofOne.Contains(id), id);
            seen.Add(id);
        }
        Assert.Contains("m003", seen);
        // More than 2 distinct ids means at least two items came through pack one, so the nested
        // pack was rolled.
        Assert.True(seen.Count > 2, "the nested pack never rolled");
        // An argument of 5 yields null rather than an item.
        Assert.Null(two.randomizeItem(5));
    }
}
