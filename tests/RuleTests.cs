/*
 * Calls RelicManager, PlayerData, CSVDataManager and SaveManager directly to check their rules
 * without the UI. It checks relic sorting and effect totals, the gacha fallback, money formatting,
 * expansion of E-notation CSV values and padding of saved arrays.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using Xunit;

public class RuleTests
{
    [Fact]
    public void RelicsSortHighestFirstAndTheirBonusesFollowEveryAddAndRemove()
    {
        Game.Start();
        RelicManager relics = RelicManager.instance;
        // The second argument picks the effect slot, so adding (0, 2) sets slot 2 to 2.
        relics.AddRelicWithSort(0, 2);
        Assert.Equal(2UL, relics.relicEffects[2]);
        relics.AddRelicWithSort(7, 2);
        relics.AddRelicWithSort(7, 2);
        relics.AddRelicWithSort(3, 0);
        relics.AddRelicWithSort(3, 1);
        // The list is ordered by level first and then by the second part, highest first.
        Assert.Equal(new[] { "7/2", "7/2", "3/1", "3/0", "0/2" }, PlayerData.relicList.ConvertAll(r => (string)r));
        // Only top-level copies add up; a lower duplicate does nothing.
        Assert.Equal(new ulong[] { 40, 40, 2000 }, relics.relicEffects);

        relics.RemoveRelicWithSort(7, 2);
        relics.RemoveRelicWithSort(7, 2);
        relics.RemoveRelicWithSort(3, 1);
        relics.RemoveRelicWithSort(3, 0);
        // With levels 7 and 3 removed, slot 2 goes back to the 2 that "0/2" gives.
        Assert.Equal(new ulong[] { 0, 0, 2 }, relics.relicEffects);
        relics.RemoveRelicWithSort(0, 2);
        Assert.Equal(new ulong[] { 0, 0, 0 }, relics.relicEffects);
    }

    [Fact]
    public void GachaFallsBackToTheLowestLevelWhenTheOddsDoNotAddUp()
    {
        Game.Start();
        // Odds of {0, 1} give 1, but all-zero odds return the second argument, 5.
        Assert.Equal(1, RelicManager.instance.Gacha(new[] { 0f, 1f }, 5)[0]);
        Assert.Equal(5, RelicManager.instance.Gacha(new[] { 0f, 0f }, 5)[0]);
    }

    [Fact]
    public void MoneyIsShortenedToItsLeadingGroupAndUnit()
    {
        Assert.Equal("999 $", PlayerData.GetMyMoneyString(999));
        // 1234567 keeps its leading group 1 and one decimal, 2, with the m unit.
        Assert.Equal("1.2 m$", PlayerData.GetMyMoneyString(1234567));
        // The indicator form puts a comma before every three digits, counting from the right.
        Assert.Equal("1,234,567", PlayerData.GetMoneyForIndicator("1234567"));
        Assert.Equal("123,456", PlayerData.GetMoneyForIndicator("123456"));
        I2.Loc.LocalizationManager.CurrentLanguageCode = "ko";
        Assert.Equal("1.2 억원", PlayerData.GetMyMoneyString(123456789));
        // Resets the language so later tests format money in English.
        I2.Loc.LocalizationManager.CurrentLanguageCode = "en";
    }

    [Fact]
    public void CsvCellsInENotationExpandToPlainDigits()
    {
        Game.Start();
        Assert.Equal("15000000", CSVDataManager.instance.SignificantFiguresToValidationUlongString("1.5E+07"));
        Assert.Equal("12345678900", CSVDataManager.instance.SignificantFiguresToValidationUlongString("1.23456789E+10"));
        Assert.Equal(500UL * 41 * 41, CSVDataManager.instance.GetValueFromNormal("cost", 5));
    }

    [Fact]
    public void ASavedCostumeArrayIsPaddedToTheCostumeCount()
    {
        // A one-item array is padded with "-" up to length 3.
        ObscuredString[] loaded = SaveManager.LoadArray(new ObscuredString[] { "b" }, 3, "-");
        Assert.Equal(new[] { "b", "-", "-" }, System.Array.ConvertAll(loaded, s => (string)s));
    }
}
