// The main menu in a stage and its pages, by taps and drags.
using System.Linq;
using UnityEngine;
using Xunit;
using PP = PreviewLabs.PlayerPrefs;

/// <summary>
/// The game collection shares one GameFixture boot across these tests, and the assembly turns off
/// parallel runs, so they run one at a time against the same game; each starts with Play.InStage,
/// which makes a new game on slot 0 and equips both weapons.
/// </summary>
[Collection("game")]
public class PageJobs
{
    /// <summary>
    /// The drag starts at bag place 0 of BagPlace's grid (1467 + 65 * (i % 4), 422 + 65 * (i / 4)),
    /// ends over the character at 1030, 500, and lasts 10 frames; Veteran equips its weapons with
    /// the same string.
    /// </summary>
    const string BagSlot1 = "drag 1467 422 1030 500 10";        // the first bag place onto the character

    [Fact]
    public void OpenAndCloseTheMenuSavingWhenNeeded()
    {
        MainChar p = Play.InStage();
        // Walks within 0.5 of a point offset from the player's position, so the saved CharPosX
        // read at the end comes from a place reached by play.
        Play.Walk(p.transform.position + new Vector3(3f, 0f, 3f), 0.5f);
        Play.OpenMenu();
        // An open menu stops game time: the time scale is 0 until the close below sets it back to
        // 1.
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Play.Has("UICharStatus.myTex_Exit"));
        Game.getInstance().isNeedSaveFlag = true;              // as a shop purchase leaves it
        Play.CloseMenu();
        Assert.Equal(1f, Time.timeScale);
        // The close clears the save flag, which the check on CharPosX below ties to a stored
        // position.
        Assert.False(Game.getInstance().isNeedSaveFlag);
        Play.Do("frames 60");
        PP.StandInRestart();
        PP.myPlayerPrefsPath(0);
        // Compared to 2 decimal places; the default 0 is returned only if the key is absent.
        Assert.Equal(p.transform.position.x, PP.GetFloat(GlobalRes.KEY_CHAR + 0 + "CharPosX", 0f), 2);
    }

    [Fact]
    public void EquipUnequipDiscardAndChangeLook()
    {
        Play.InStage();
        MainCharStat stat = MainCharStat.getInstance();
        // Both items go into the bag through the inventory's own addItem, before the menu is
        // opened.
        stat.myInventory.addItem(ItemRes.getInstance().getItemById("a002"));
        stat.myInventory.addItem(ItemRes.getInstance().getItemById("m042"));
        Play.OpenMenu();
        // The accessories tab lists what is neither weapon, armour nor consumable, as the shop's does: the hair item.
        Play.Tap("UIItemBag.myTagBgOff[3]");
        // Single fails on zero or on two or more matches, so exactly one rare icon must be listed.
        Assert.Single(GUI.StandInLastFrame, i => i.Kind == "RepeatButton" && i.Texture.StartsWith("UIItemBag.myTex_ItemIconRare"));
        Play.Tap(1462, 242);                                   // the all tab
        Play.Do(BagSlot1, "frames 2");                        // armour on
        // Both the stat's list and the character's list are checked, since the drop must reach
        // each.
        Assert.Equal("a002", stat.getEqList()[UIInventory.UI_ARMOR].itemID);
        Assert.Equal("a002", MainChar.getInstance().getEqItemList()[UIInventory.UI_ARMOR].itemID);
        // Drags from the armour slot at 1287, 472 to the centre of the drawn inventory frame.
        Play.DragTo(1287, 472, "frame_inventory 1");           // armour slot back onto the bag
        Assert.True(ItemRes.getInstance().isDefaultItem(stat.getEqList()[UIInventory.UI_ARMOR]));
        int hair = stat.myHairIndex;
        // The hair item (m042) onto the character: a dialog, then the look changes and the item is used up.
        Vector2 m042 = Play.BagPlace("m042");
        Play.Do(string.Format("drag {0} {1} 1030 500 10", m042.x, m042.y), "frames 2");
        Play.Confirm();
        Assert.Equal(0, stat.myInventory.getQuantityOfItemByItemID("m042"));
        // The look now uses hair index 0, and the item's quantity above is 0.
        Assert.Equal(0, stat.myHairIndex);
        // The armour into the bin: a dialog, then it is gone.
        Vector2 a002 = Play.BagPlace("a002");
        // The drop point 1257, 957 is the bin.
        Play.Do(string.Format("drag {0} {1} 1257 957 10", a002.x, a002.y), "frames 2");
        Play.Confirm();
        Assert.Equal(0, Play.InBag("a002"));
        Play.CloseMenu();
    }

    [Fact]
    public void BuyANewBagPage()
    {
        Play.InStage();
        // Credits buys 8000-credit packs until the balance is at least the page price.
        Play.Credits(otherSettingRes.addBagPrice);
        int coins = Game.getInstance().myCoin;
        Play.OpenMenu();
        // Page tab 1 is still locked here, so the tap opens the purchase dialog that Confirm
        // accepts.
        Play.Tap("UIItemBag.myTex_PageTagBgOff[1]");
        Play.Confirm();
        Play.Do("frames 60");
        Assert.Equal(coins - otherSettingRes.addBagPrice, Game.getInstance().myCoin);
        Assert.True(Game.getInstance().isItemBagUnlick[1]);
        // With the second page bought, the inventory holds 56 items.
        Assert.Equal(56, MainCharStat.getInstance().myInventory.myMaxQuantity);
        Play.Tap("UIItemBag.myTex_PageTagBgOff[1]");             // now a plain page
        // The second tap on the now-unlocked tab leaves the balance unchanged.
        Assert.Equal(coins - otherSettingRes.addBagPrice, Game.getInstance().myCoin);
        Play.CloseMenu();
    }

    [Fact]
    public void ShopBuySellAndBuyBack()
    {
        Play.InStage();
        Play.Credits(20000);
        int coins = Game.getInstance().myCoin;
        MainCharStat stat = MainCharStat.getInstance();
        Play.OpenShop();
        // The bag's count before buying; the bought item is later read at this index.
        int bag = stat.myInventory.myBagList.Count;
        Play.DragTo(134, 378, "frame_inventory 1");             // first shop item onto the bag
        // A corner plus 32 on each axis aims at the middle of the button drawn from that corner.
        Play.Tap(1047 + 32, 911 + 32);                           // the quantity dialog's confirm
        Assert.Equal(bag + 1, stat.myInventory.myBagList.Count);
        int paid = coins - Game.getInstance().myCoin;
        Assert.True(paid > 0);
        Assert.True(Game.getInstance().isNeedSaveFlag);
        // Sell it back: bag item onto the shop.
        Item bought = (Item)stat.myInventory.getItemByUID((int)stat.myInventory.myBagList[bag]);
        coins = Game.getInstance().myCoin;
        Vector2 place = Play.BagPlace(bought.itemID);
        Play.Do(string.Format("drag {0} {1} 232 573 10", place.x, place.y), "frames 2");   // onto the shop's list
        // The screen is captured before the confirm tap so a failed sale reports what the drop
        // showed.
        string shown = Play.Screen();
        Play.Tap(1047 + 32, 911 + 32);
        Assert.True(bag == stat.myInventory.myBagList.Count, "not sold; the screen after the drop:\n" + shown);
        // Selling credits exactly the item's own getSellPrice.
        Assert.Equal(coins + bought.getSellPrice(), Game.getInstance().myCoin);
        // Buy it back from the buy-back list.
        Play.Tap("btn_buyback_off");
        coins = Game.getInstance().myCoin;
        Play.DragTo(134, 378, "frame_inventory 1");
        Play.Tap(1047 + 32, 911 + 32);
        Assert.Equal(bag + 1, stat.myInventory.myBagList.Count);
        Assert.True(Game.getInstance().myCoin < coins);
        Play.CloseMenu();
    }

    [Fact]
    public void UpgradeAnItemAtTheCheckPoint()
    {
        Play.InStage();
        Play.Credits(20000);
        Weapon gun = Play.UpgradePageOfTheGun();
        int level = gun.myLevel, coins = Game.getInstance().myCoin;
        // The cost: the missing experience times the upgrade coin.
        int cost = (gun.getExpNeed() - gun.myFamiliarity) * otherSettingRes.getInstance().getOtherSettingInfo(1).myUgradeCoin;
        Play.Do("frames 5");
        // Play.Screen is the failure message, showing what was drawn instead of the button.
        Assert.True(Play.Has("btn_levelup_on"), Play.Screen());
        Play.Tap("btn_levelup_on");
        Play.Confirm();
        Play.Do("frames 60");
        Assert.Equal(level + 1, gun.myLevel);
        Assert.Equal(coins - cost, Game.getInstance().myCoin);
        Assert.True(Game.getInstance().isNeedSaveFlag);
    }

    [Fact]
    public void ColourAnItemAndBuyAColourTab()
    {
        Play.InStage();
        // Setting the balance to exactly the price checks that an equal balance is accepted.
        Game.getInstance().myCoin = otherSettingRes.addColorPrice;   // exactly the price: enough
        Play.OpenShop();
        int coins = Game.getInstance().myCoin;
        Play.Tap(1287, 312);                                      // the equipped gun
        Play.Tap(1007 + 32, 1227 + 32);                           // its colour box
        Play.Do("frames 2");
        Assert.Contains("UIColorPanel", Play.Screen());
        // Row 0, column 2 is the colour the swatch tap below buys; it must start locked.
        Assert.False(Game.getInstance().isColorUnlock[0, 2]);
        Play.Tap(1606 + 25, 345 + 25);                            // the first locked swatch: column 2
        Play.Confirm();
        Play.Do("frames 30");
        Assert.True(Game.getInstance().isColorUnlock[0, 2]);
        Assert.Equal(coins - otherSettingRes.addColorPrice, Game.getInstance().myCoin);
    }

    [Fact]
    public void SpendSkillPointsAndAssignASkill()
    {
        Play.InStage();
        MainCharStat stat = MainCharStat.getInstance();
        // The experience of level 1 gives one level and so exactly one skill point.
        stat.addExp(stat.getExpNeed(1));                         // a level: one skill point
        Assert.Equal(1, stat.getSkillPoint());
        Play.OpenMenu();
        Play.Page(1);
        Play.Tap(78 + 32, 365 + 32);                              // the first skill: Charge
        // Index 1 of the plus textures raises the selected skill's level by one.
        Play.Tap("UISkill.myTex_Plu[1]");
        Play.Tap("btn_confirm");                                 // spend
        Play.Confirm();
        Skill charge = SkillManager.getInstance().getSkillByID(0);
        Assert.Equal(1, charge.getLevel());
        Assert.Equal(0, stat.getSkillPoint());
        Play.Tap("btn_assign_on");
        // The last Button drawn in the last frame is taken as the assign slot.
        GUI.StandInItem slot = GUI.StandInLastFrame.Last(i => i.Kind == "Button");
        Play.Tap(slot.Rect.center.x, slot.Rect.center.y);
        // The skill id 0 may land in any of the three equipped slots.
        Assert.Contains(0, new[] { stat.getEqSkill(0), stat.getEqSkill(1), stat.getEqSkill(2) });
        Play.CloseMenu();
        // A passive skill takes effect where the game reads it: Butterfly Effect's factor on the enemies' knock-back.
        Play.LevelUp();
        Play.OpenMenu();
        Play.Page(1);
        Play.Tap(278 + 32, 365 + 32);                             // Butterfly Effect
        Play.Tap("UISkill.myTex_Plu[1]");
        Play.Tap("btn_confirm");
        Play.Confirm();
        Assert.Equal(1, SkillManager.getInstance().getSkillByID(1).getLevel());
        // For example, a level-1 value of 20 gives 1 + 20 / 100 = 1.2, compared to 3 decimal
        // places.
        Assert.Equal(1f + SkillRes.getInstance().getSkillInfo(1).myLevelInfo[1, 0] / 100f, stat.skillButterflyEffect, 3);
        Play.CloseMenu();
    }

    [Fact]
    public void AttributesResetAndThePlayRecord()
    {
        Play.InStage();
        MainCharStat stat = MainCharStat.getInstance();
        Play.LevelUp();
        int points = stat.myRemainAttributePoints, str = stat.myBasicAttri[0], hp = stat.myMaxHP;
        Assert.True(points > 0);
        Play.OpenMenu();
        // Index 1 of the plus textures must be on screen before taps at fixed coordinates are
        // used.
        Assert.True(Play.Has("UICharacterStatistics.myTex_Plus[1]"), Play.Screen());
        Play.Tap(515 + 32, 287 + 32);                             // STR +
        Play.Tap(458 + 32, 605 + 32);                             // confirm
        Play.Confirm();
        Assert.Equal(str + 1, stat.myBasicAttri[0]);
        Assert.Equal(points - 1, stat.myRemainAttributePoints);
        // Only a rise is checked, as the size of the gain from one STR is not fixed here.
        Assert.True(stat.myMaxHP > hp);
        // Reset: the points come back for the price the dialog shows, a balance of exactly that price is enough.
        Game.getInstance().myCoin = otherSettingRes.getInstance().getOtherSettingInfo(1).myResetAttCoin;
        // Taps the middle of the reset button, which is 84 by 52 pixels.
        Play.Tap(594 + 42, 211 + 26);
        Play.Confirm();
        Assert.Equal(str, stat.myBasicAttri[0]);
        Assert.Equal(points, stat.myRemainAttributePoints);
        Assert.Equal(0, Game.getInstance().myCoin);
        Play.Tap(90 + 107, 1350 + 30);                            // detail: the play record
        Play.Do("frames 3");
        Assert.True(Play.Has("UIPlayerRecord.myTex_Return"));
        Play.Tap("UIPlayerRecord.myTex_Return");
        Play.Do("frames 3");
        Assert.True(Play.Has("UICharacterStatistics.myTex_Plus[1]"), "return did not come back to the attributes");
        Play.CloseMenu();
    }

    [Fact]
    public void QuestJournalSetsTheActiveQuest()
    {
        Play.InStage();
        Play.OpenMenu();
        Play.Page(2);
        // All texts of the last frame are joined so the quest title can be found anywhere in them.
        Assert.Contains("Clear the Area", string.Join("|", GUI.StandInLastFrame.Select(i => i.Text)));
        Play.Tap("quest_tab_active");
        Play.Tap("quest_tab_active");
        // After two taps on the active tab, quest 1 is the current quest.
        Assert.Equal(1, QuestManager.getInstance().myCurrentQuest.myQuestID);
        Play.CloseMenu();
    }

    [Fact]
    public void InGameSettingsAndExitToMenu()
    {
        Play.InStage();
        Play.OpenMenu();
        Play.Page(3);
        // The off and on toggles sit side by side; each tap is checked at once.
        Play.Tap(1357 + 32, 980 + 32);                            // enemy HP bars off
        Assert.False(Game.getInstance().myVal_EnemyHPFlag);
        Play.Tap(1242 + 32, 980 + 32);
        Assert.True(Game.getInstance().myVal_EnemyHPFlag);
        Play.Tap("UISetting.myTex_Exit");
        // Until runs up to 600 frames; scene 10 is the game select menu.
        Assert.True(Play.Until(() => Application.loadedLevel == 10), "exit to menu did not reach the game select");
        // Leaving through the menu also ends the check point state.
        Assert.False(Game.getInstance().isInCheckPoint);
    }
}
