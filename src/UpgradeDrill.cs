/*
 * Runs a hold-to-upgrade drill button. A press starts a coroutine that keeps buying levels, faster
 * each time, until money runs short or the press ends. The price is 5 × level², recomputed after
 * each purchase. Update redraws the price, level and bonus level every frame and greys the button
 * when it is unaffordable. When a purchase beats the highest level, the offline rank label is
 * refreshed, and it is hidden when empty.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UpgradeDrill : MonoBehaviour
{
    public GameObject rankText;

    private ulong price;
    private float waitSeconds = 0.5f;
    private Coroutine upgradeCoroutine;

    private void Start()
    {
        UpdatePrice();
        rankText.GetComponent<Text>().text = RankingManager.GetMyRankFromOfflineTable();

        // An empty rank string hides the label's parent by scaling it to zero.
        if (rankText.GetComponent<Text>().text == string.Empty)
        {
            rankText.transform.parent.localScale = new Vector2(0,0);
        }
        else
        {
            rankText.transform.parent.localScale = new Vector2(0.7f, 0.7f);
        }
    }

    private void Update()
    {
        // The bonus is a relic percentage of the drill level plus a flat relic amount. For
        // example, level 30 with effects 10 and 2 gives 30*10/100 + 2 = 5, and integer division
        // drops any remainder.
        PlayerData.bonusDrilLevel = PlayerData.drilLevel * (int)RelicManager.instance.relicEffects[0] / 100 + (int)RelicManager.instance.relicEffects[1];
        transform.GetChild(0).GetComponent<Text>().text = PlayerData.GetMyMoneyString(price);
        transform.GetChild(1).GetComponent<Text>().text = "DMG : LV " + PlayerData.drilLevel.ToString() + " + (" + PlayerData.bonusDrilLevel.ToString() + ")" ;

        if (PlayerData.money < price)
        {          
            GetComponent<Image>().color = new Color(0.7f, 0.7f, 0.7f);
        }
        else
        {
            GetComponent<Image>().color = new Color(1, 1, 1);
        }
    }

    IEnumerator UpgradeCoroutine()
    {
        //업그레이드가 가능할 떄마다 텀을 주면서 레벨업을 합니다.

        while (true)
        {           
            if(Upgrade())
            {
                yield return new WaitForSeconds(waitSeconds);
                // The delay starts at 0.5 and shrinks by 0.1 per level, so holding the button buys
                // faster. StopUpgrade resets it.
                if(waitSeconds >= 0)
                {
                    waitSeconds -= 0.1f;
                }            
            }
            else
            {
                break;
            }                      
        }
    }

    public void UpgradeDrillButton(UnityEngine.EventSystems.BaseEventData ev)
    {
        upgradeCoroutine = StartCoroutine(UpgradeCoroutine());
    }

    public void StopUpgrade(UnityEngine.EventSystems.BaseEventData ev)
    {
        if (upgradeCoroutine != null)
        {
            StopCoroutine(upgradeCoroutine);
        }

        // The reset makes the next press start at the slow rate again.
        waitSeconds = 0.5f;
    }

    private bool Upgrade()
    {
        if(PlayerData.money >= price)
        {         
            GameObject.Find("player").GetComponent<PlayLevelUpEffect>().CallLevelUpEffect();
            PlayerData.money -= price;
            PlayerData.drilLevel++;
            SfxManager.instance.StartSound(1);

            //최고 레벨을 갱신하면 레벨 아래의 랭킹을 갱신합니다.
            if (PlayerData.drilLevel > PlayerData.highestDrilLevel)
            {
                PlayerData.highestDrilLevel = PlayerData.drilLevel;
                rankText.GetComponent<Text>().text = RankingManager.GetMyRankFromOfflineTable();

                if (rankText.GetComponent<Text>().text == string.Empty)
                {
                    rankText.transform.parent.localScale = new Vector2(0, 0);
                }
                else
                {
                    rankText.transform.parent.localScale = new Vector2(0.7f, 0.7f);
                }
            }

            UpdatePrice();
            return true;
        }

        return false;
    }

    private void UpdatePrice()
    {
        // Example: level 7 costs 7*7*5 = 245.
        price = (ulong)(int)PlayerData.drilLevel;
        price = price * price;
        price *= 5;
    }
}
