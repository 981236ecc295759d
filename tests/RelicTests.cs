/*
 * Drives the relic screen through the Game test helper by opening it from the basecamp camera and
 * tapping or pressing its controls, then checks player data and the list and popup objects. The
 * first test buys relics from the crystal, ad and coin gachas in turn. The second test seeds four
 * relics and enchants three of one level into one of the next level.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

public class RelicTests
{
    /// <summary>
    /// Runs the first basecamp function on the main camera, then waits two frames before the relic
    /// list is read.
    /// </summary>
    private static void OpenRelics()
    {
        GameObject.Find("Main Camera").GetComponent<BasecampObjects>().basecampFunctions[0]();
        Game.Frames(2);
    }

    private static void TapItem(int index)
    {
        Vector3 item = Game.Find<RelicListUi>("RelicList").relicItems[index].transform.position;
        // Taps 5 units right of and above the item's position so the tap lands on the item.
        Game.Do("tap " + (item.x + 5) + " " + (item.y + 5));
        Game.Frames(1);
    }

    [Fact]
    public void TheThreeGachasAddRelicsAndShowThem()
    {
        Game.Start();
        OpenRelics();
        PlayerData.cristal = 30;
        Game.Do("press GachaCristal PurchaseGacha");
        Game.Do("press GachaCristal PurchaseGacha");
        // With 30 crystals, two presses leave exactly one relic.
        Assert.Single(PlayerData.relicList);
        Assert.Single(Game.Find<RelicListUi>("RelicList").relicItems);
        Assert.NotNull(GameObject.Find("RelicPopup"));
        Game.Do("press RelicDisplay CloseDisplay");

        Game.Do("press GachaAd ShowAd");
        Assert.Equal(2, PlayerData.relicList.Count);
        Assert.Equal(4, (short)PlayerData.rewardRelicCount);
        // The popup is absent right after the ad and appears only after one more frame.
        Assert.Null(GameObject.Find("RelicPopup"));
        Game.Frames(1);
        Assert.NotNull(GameObject.Find("RelicPopup"));
        Assert.Equal(2, Game.Find<RelicListUi>("RelicList").relicItems.Length);

        PlayerData.money = 500;
        Game.Do("press GachaCoin PurchaseGacha");
        Assert.Equal(3, PlayerData.relicList.Count);
        Assert.Equal(3, Game.Find<RelicListUi>("RelicList").relicItems.Length);
        Assert.Equal(2, (int)PlayerData.buyRelicUsingCoin);
        // After this coin purchase, buyRelicUsingCoin reads 2 and the coin text reads "60.5 k$".
        Assert.Equal("60.5 k$", Game.Text("GachaCoinText"));
    }

    [Fact]
    public void ThreeRelicsOfOneLevelEnchantIntoOneOfTheNext()
    {
        Game.Start();
        // In each string the part before the slash is the relic level, so this seeds one level-1
        // relic and three level-0 relics.
        foreach (string relic in new[] { "1/0", "0/1", "0/1", "0/1" })
        {
            PlayerData.relicList.Add(relic);
        }
        OpenRelics();
        Game.Do("press SwitchButton GetButtonTouched");
        TapItem(1);
        TapItem(0);
        TapItem(1);
        TapItem(2);
        // After these taps the count stays at 4, so no relics merge yet.
        Game.Do("press SynthesisButton GetTouched");
        Assert.Equal(4, PlayerData.relicList.Count);

        TapItem(3);
        // The merge now takes three relics and adds one: 4 - 3 + 1 = 2.
        Game.Do("press SynthesisButton GetTouched");
        Assert.Equal(2, PlayerData.relicList.Count);
        // Both relics left are level 1: the seeded "1/0" and the one just made.
        Assert.All(PlayerData.relicList, r => Assert.StartsWith("1/", (string)r));
        Assert.NotNull(GameObject.Find("RelicPopup"));
        Game.Frames(1);
        Assert.Equal(2, Game.Find<RelicListUi>("RelicList").relicItems.Length);
    }
}
