/*
 * Play-throughs of the base camp: each test restarts the game with Game.Start, drives it with
 * commands, taps and stepped frames, and checks PlayerData and scene objects. Menus open either by
 * walking the player onto a portal or by calling the camera's BasecampObjects functions directly.
 * Money, crystals and levels are set on PlayerData first, so each result is a known number.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class BaseCampTests
{
    /// <summary>
    /// Runs the portal function at index without walking there, and two frames let the menu appear;
    /// the tests use 1 for the shop, 3 for the stage select and 4 for the painting menu.
    /// </summary>
    private static void OpenPortal(int index)
    {
        GameObject.Find("Main Camera").GetComponent<BasecampObjects>().basecampFunctions[index]();
        Game.Frames(2);
    }

    [Fact]
    public void WalkingOntoEachPortalOpensItsMenu()
    {
        Game.Start();
        // Listed in the order of LandManager.portalPosition, so menus[i] is the menu that the i-th
        // portal opens.
        string[] menus = { "RelicCanvas", "ShopCanvas", "RankingCanvas", "StageSelectCanvas", "PaintingCanvas" };
        LandManager land = LandManager.instance;
        for (int i = 0; i < menus.Length; i++)
        {
            // The walk is straight, x first, and stops short of a blocked cell: each trip starts
            // from the middle.
            Game.TapCell(4, 4);
            EngineHost.Run(3);
            Game.TapCell((int)land.portalPosition[i].x, (int)land.portalPosition[i].y);
            EngineHost.Run(4);
            Assert.Equal(land.portalPosition[i], Game.Find<PlayerMoveManager>("player").currentPos);
            Assert.NotNull(GameObject.Find(menus[i]));
            Assert.False(TouchManager.canTouch);
            Game.Do("press " + menus[i] + "Close CloseFrame");
            Assert.Null(GameObject.Find(menus[i]));
        }
    }

    [Fact]
    public void TheStageSelectUnlocksAndEntersAChapterWhoseRocketLeadsBack()
    {
        Game.Start();
        PlayerData.money = 500;
        OpenPortal(3);
        // The first press on this button unlocks chapter 1 and costs the whole 500 set above; the
        // same press again enters the stage.
        Game.Do("press StageButton(Clone)#1 SetStage");
        Assert.Equal(1, (int)PlayerData.unlockChapter);
        Assert.Equal(0UL, (ulong)PlayerData.money);

        Game.Do("press StageButton(Clone)#1 SetStage");
        EngineHost.Run(1);
        Assert.Equal(1, (int)PlayerData.currentStage);
        // The land built for the stage includes a tile with an oil level of 2 or -2.
        Assert.Contains(UnityEngine.Object.FindObjectsOfType<LandScript>(), t => Math.Abs(t.oilLevel) == 2);
        Assert.NotNull(LandManager.instance.rocketObject);

        GameObject player = GameObject.Find("player");
        Vector3 rocket = LandManager.instance.GetWorldPositionFromXY(LandManager.instance.rocketPosition);
        // The player is put on the rocket cell and given it as destination; boarding brings back
        // stage 0, with the first portal at (4, 7) and mode changes allowed again.
        player.transform.position = rocket;
        player.GetComponent<PlayerMoveManager>().SetDestination(rocket);
        EngineHost.Run(1);
        Assert.Equal(0, (int)PlayerData.currentStage);
        Assert.Equal(new Vector2(4, 7), LandManager.instance.portalPosition[0]);
        Assert.True(ChangeModeUi.canChange);
    }

    [Fact]
    public void DrillingAnOilTilePaysItsCsvMoneyWithTheRelicBonusUntilItIsSpent()
    {
        Game.Start(1, 5);
        RelicManager.instance.AddRelicWithSort(0, 2);
        PlayerData.drilLevel = 1000;
        // A tile with oil level 6; the player is placed on its cell, whose x and z give the tile
        // coordinates.
        LandScript oil = Array.Find(UnityEngine.Object.FindObjectsOfType<LandScript>(), t => t.oilLevel == 6);
        Vector3 cell = LandManager.instance.GetWorldPositionFromXY(new Vector2(oil.transform.position.x, oil.transform.position.z));
        GameObject player = GameObject.Find("player");
        player.transform.position = cell;
        player.GetComponent<PlayerMoveManager>().SetDestination(cell);
        Game.Frames(1);

        Game.Do("press buttonBase ChangeDrillMode");
        // Worked through: 2601 plus 2 % is 2653.02, the fraction is dropped, and the tile's six
        // payouts come to 6 * 2653 = 15918.
        Game.Frames(6);
        // Chapter 5's row: money 51 * 51 = 2601, plus the relic's 2 %; five refills, then spent.
        Assert.Equal(6 * 2653UL, (ulong)PlayerData.money);
        Assert.False(oil.GetComponent<LandOilIndicator>().oilObject.activeSelf);
        // With the oil spent, a further frame earns only 1.
        Game.Frames(1);
        Assert.Equal(6 * 2653UL + 1, (ulong)PlayerData.money);

        // Back in walk mode the drill stops, so another frame adds nothing.
        Game.Do("press buttonBase ChangeWalkMode");
        Game.Frames(1);
        Assert.Equal(6 * 2653UL + 1, (ulong)PlayerData.money);
    }

    [Fact]
    public void AutoDrillingEarnsUntilItIsStopped()
    {
        Game.Start(1, 0);
        PlayerData.drilLevel = 1000;
        Game.Do("press player StartDrilling");
        EngineHost.Run(1);
        ulong earned = PlayerData.money;
        Assert.True(earned > 0);

        Game.Do("press player StopDrilling");
        EngineHost.Run(2);
        Assert.Equal(earned, (ulong)PlayerData.money);
    }

    [Fact]
    public void UpgradesLevelTheDrillAndShowTheOfflineRank()
    {
        Game.Start();
        PlayerData.money = 25;
        OpenPortal(1);
        Assert.Equal(new Vector3(0, 0, 0), GameObject.Find("RankPanel").transform.localScale);

        // A 99-entry offline percentile table falling from 100 to 2; with it the level-2 drill is
        // shown as 98% and the panel grows to 0.7.
        OnlineManager.instance.percentScore = new int[99];
        for (int i = 0; i < 99; i++)
        {
            OnlineManager.instance.percentScore[i] = 100 - i;
        }
        Game.Do("press UpgradeDrill UpgradeDrillButton");
        Assert.Equal(2, (int)PlayerData.drilLevel);
        Assert.Equal("98%", Game.Text("RankText"));
        Assert.Equal(0.7f, GameObject.Find("RankPanel").transform.localScale.x);
        Assert.Equal(20, Game.Find<ParticleSystem>("LevelUpEffect").particleCount);

        // Held for a second, the button buys one more level, which together with the first uses up
        // all 25 money.
        EngineHost.Run(1);
        Game.Do("press UpgradeDrill StopUpgrade");
        Assert.Equal(3, (int)PlayerData.drilLevel);
        Assert.Equal(0UL, (ulong)PlayerData.money);

        // A press released at once still buys its one level.
        Game.Do("press UpgradeEfficient UpgradeDrillButton");
        Game.Do("press UpgradeEfficient StopUpgrade");
        Assert.Equal(1, (int)PlayerData.earnLevel);
        Assert.Equal(20, Game.Find<ParticleSystem>("LevelUpEffect2").particleCount);

        // After a long hold, the next hold starts slow again: one level now, the next in 0.5 s.
        PlayerData.money = 1000000;
        Game.Do("press UpgradeEfficient UpgradeDrillButton");
        EngineHost.Run(2);
        Game.Do("press UpgradeEfficient StopUpgrade");
        int level = PlayerData.earnLevel;
        Game.Do("press UpgradeEfficient UpgradeDrillButton");
        // 0.3 s is short of the 0.5 s wait, so only the level bought on pressing counts.
        EngineHost.Run(0.3f);
        Game.Do("press UpgradeEfficient StopUpgrade");
        Assert.Equal(level + 1, (int)PlayerData.earnLevel);
    }

    [Fact]
    public void TheShopSellsAndPutsOnCostumesAndExchangesCrystals()
    {
        Game.Start();
        OpenPortal(1);
        Assert.NotNull(GameObject.Find("UpgradeList"));
        // The costume tab replaces the upgrade list; a frame builds the costume list.
        Game.Do("press CostumeTab GetButtonTouched");
        Assert.Null(GameObject.Find("UpgradeList"));
        Game.Frames(1);

        PlayerData.cristal = 40;
        // Costume 1 costs 30 of the 40 crystals; a second touch on an owned costume equips it and
        // puts its basic sprite on the player.
        Game.Do("press Costume1 Touched");
        Assert.Equal(10, (int)PlayerData.cristal);
        Assert.Equal("Owned", Game.Text("CostumePrice1"));
        Game.Do("press Costume1 Touched");
        Assert.Equal(1, (int)PlayerData.currentCostumeId);
        Assert.Equal("Costumes/1/basic", Game.Find<SpriteRenderer>("player").sprite.name);
        Assert.Equal("Equipped", Game.Text("CostumePrice1"));
        Game.Do("press Costume2 Touched");
        Assert.Equal("", (string)PlayerData.isCostumeUnlocked[2]);

        Game.Do("press ExchangeTab GetButtonTouched");
        Game.Frames(1);
        Assert.Equal("Get 50 $", Game.Text("Exchange0"));
        // Spends the remaining 10 crystals for 50 money.
        Game.Do("press Exchange0 Purchase");
        Assert.Equal(50UL, (ulong)PlayerData.money);
        Assert.Equal(0, (int)PlayerData.cristal);
    }

    [Fact]
    public void ThePaintingPopupSellsAColourOnlyForEnoughCrystals()
    {
        Game.Start();
        OpenPortal(4);
        Game.Do("press Colorred SetColor");
        Assert.NotNull(GameObject.Find("PaintingPopup"));
        // Without crystals the purchase does nothing, and the unlock string of costume 0 keeps
        // only b.
        Game.Do("press Popups BuyPainting");
        Assert.Equal("b", (string)PlayerData.isCostumeUnlocked[0]);

        PlayerData.cristal = 10;
        // With 10 crystals the red colour is bought for all 10: r is appended to the unlock
        // string, the colour is put on, the popup closes and the colour's first child shrinks to
        // zero.
        Game.Do("press Popups BuyPainting");
        Assert.Equal("br", (string)PlayerData.isCostumeUnlocked[0]);
        Assert.Equal("red", (string)PlayerData.currentCostumeColor);
        Assert.Equal(0, (int)PlayerData.cristal);
        Assert.Null(GameObject.Find("PaintingPopup"));
        Assert.Equal(new Vector3(0, 0, 0), GameObject.Find("Colorred").transform.GetChild(0).localScale);
    }

    [Fact]
    public void ACrystalPurchaseHandedToTheListenerAddsCrystals()
    {
        Game.Start();
        // The product is handed straight to the listener, with no store in between.
        Game.Find<CustomIAPListener>("System").IAPListen(new Product("55cristal", "receipt"));
        Assert.Equal(55, (int)PlayerData.cristal);
    }
}
