/*
 * Buys a relic roll with coins at a price that rises with each purchase. The price is looked up in
 * the CSV table by the number of coin purchases made so far. After a successful roll the counter
 * increments, the price and label refresh, and the data is saved.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

public class GachaWithCoinButton : MonoBehaviour
{
    public float[] percentages; //it should be length 8
    public ulong price;
    public int lowestLevel;

    private void Start()
    {
        Debug.Log(PlayerData.buyRelicUsingCoin);
        UpdatePrice();
    }

    private void UpdatePrice()
    {
        price = CSVDataManager.instance.GetValueFromNormal("cost", PlayerData.buyRelicUsingCoin);
        transform.GetChild(1).GetComponent<Text>().text = PlayerData.GetMyMoneyString(price);
    }


    public void PurchaseGacha()
    {
        if (PlayerData.money >= price)
        {
            PlayerData.money -= price;
            PlayerData.buyRelicUsingCoin += 1;
            int[] _display = RelicManager.instance.Gacha(percentages, lowestLevel);
            RelicManager.instance.AddRelicWithSort(_display[0], _display[1]);

            RelicDisplayManager.instance.ShowDisplay(_display[0], _display[1]);
            UpdatePrice();
            SaveManager.SaveData();
        }
    }
}
