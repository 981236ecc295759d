/*
 * Runs the relic gacha buttons. A crystal button spends price and rolls with its own percentages.
 * An ad button plays a rewarded video and rolls a fixed table once the reward arrives. Each frame
 * greys out the button when it cannot be used.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

public class GachaButtons : MonoBehaviour
{
    public float[] percentages;
    public int price;
    public int lowestLevel;

    public bool isAd;

    private void Update()
    {
        if (isAd)
        {
            // Ad rolls are limited, and the label shows the remaining count out of 5.
            transform.GetChild(1).GetComponent<Text>().text = PlayerData.rewardRelicCount.ToString() + "/5";

            if (PlayerData.rewardRelicCount == 0)
            {
                GetComponent<Image>().color = new Color(0.7f, 0.7f, 0.7f);
            } else
            {
                GetComponent<Image>().color = new Color(1, 1, 1);
            }
            
        } else
        {
            if (PlayerData.cristal < price)
            {
                GetComponent<Image>().color = new Color(0.7f, 0.7f, 0.7f);
            } else
            {
                GetComponent<Image>().color = new Color(1, 1, 1);
            }
        }
    }


    public void PurchaseGacha()
    {
        if (PlayerData.cristal >= price)
        {
            PlayerData.cristal -= price;
            int[] _display = RelicManager.instance.Gacha(percentages, lowestLevel);
            RelicManager.instance.AddRelicWithSort(_display[0], _display[1]);

            RelicDisplayManager.instance.ShowDisplay(_display[0], _display[1]);
        }
    }

    public void PurchaseGachaUsingAds()
    {
        // Eight weights that sum to 1, with zero for the last three entries.
        float[] _percentages = new float[8] { 0.2f, 0.32f, 0.32f, 0.14f, 0.02f, 0f, 0f, 0f };
        int[] _display = RelicManager.instance.Gacha(_percentages, 0);
        RelicManager.instance.AddRelicWithSort(_display[0], _display[1]);

        // Unlike the crystal purchase, the result is stored on RelicDisplayManager rather than
        // shown directly.
        RelicDisplayManager.instance.relicLevelAfterAds = _display[0];
        RelicDisplayManager.instance.relicCodeAfterAds = _display[1];

        // This runs as the reward callback, so the count drops only when a reward is actually
        // granted.
        PlayerData.rewardRelicCount--;
    }

    public void ShowAd()
    {
        // The remaining count is checked only here, before the video is requested.
        if (PlayerData.rewardRelicCount > 0)
        {
            AdmobManager.instance.ShowRewardVideo(PurchaseGachaUsingAds);
        }
    }
}
