/*
 * Checks that SaveManager.SaveData and LoadData restore money, crystals, relics and costume
 * fields. It also checks that the settings sliders set audio volumes and that Escape writes a save
 * that a later start reads.
 */
using UnityEngine;
using Xunit;

public class SaveTests
{
    [Fact]
    public void ASaveBringsMoneyCrystalsRelicsAndCostumesBack()
    {
        Game.Start();
        PlayerData.money = 987654321;
        PlayerData.cristal = 42;
        PlayerData.relicList.Add("3/1");
        PlayerData.currentCostumeId = 2;
        PlayerData.currentCostumeColor = "green";
        PlayerData.isCostumeUnlocked[2] = "bg";
        SaveManager.SaveData();

        // Clears each saved value so the asserts below can only pass if LoadData restores it.
        PlayerData.money = 0;
        PlayerData.cristal = 0;
        PlayerData.relicList.Clear();
        PlayerData.currentCostumeId = 0;
        PlayerData.currentCostumeColor = "basic";
        PlayerData.isCostumeUnlocked[2] = "";
        SaveManager.LoadData();
        Assert.Equal(987654321UL, (ulong)PlayerData.money);
        Assert.Equal(42, (int)PlayerData.cristal);
        Assert.Equal("3/1", (string)Assert.Single(PlayerData.relicList));
        Assert.Equal(2, (int)PlayerData.currentCostumeId);
        Assert.Equal("green", (string)PlayerData.currentCostumeColor);
        Assert.Equal("bg", (string)PlayerData.isCostumeUnlocked[2]);
        // Slot 0 reads "b" after the load, though this test never sets it.
        Assert.Equal("b", (string)PlayerData.isCostumeUnlocked[0]);
    }

    [Fact]
    public void SlidersSetTheVolumeAndEscapeSavesForTheNextStart()
    {
        Game.Start();
        Game.Do("press SettingButton OpenFrame");
        Game.Do("type BgmSlider 0.25");
        Game.Do("type SfxSlider 0.5");
        // Waits one frame before the AudioSource volumes are read.
        Game.Frames(1);
        Assert.Equal(0.25f, Game.Find<AudioSource>("Bgm").volume);
        Assert.All(GameObject.Find("Sfx").GetComponents<AudioSource>(), a => Assert.Equal(0.5f, a.volume));

        PlayerData.money = 77;
        Game.Do("key Escape");
        Game.Frames(1);
        Assert.True(EngineHost.quitRequested);

        // Restarts with keepSave set, so 77 can only come from the save made when Escape was
        // pressed.
        Game.Start(keepSave: true);
        Assert.Equal(77UL, (ulong)PlayerData.money);
    }
}
