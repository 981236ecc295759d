/*
 * Runs the same hold-to-upgrade pattern for the earning level, with the price of 5 × level² shown
 * in litres. Unlike the drill button, the coroutine keeps looping when money runs out and retries
 * after each wait until StopUpgrade ends it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UpgradeEfficient : MonoBehaviour
{
    private ulong price;
    private float waitSeconds = 0.5f;
    private Coroutine upgradeCoroutine;

    private void Start()
    {
        UpdatePrice();
    }

    private void Update()
    {
        transform.GetChild(0).GetComponent<Text>().text = price.ToString() + " L";
        transform.GetChild(1).GetComponent<Text>().text = "EFC : LV " + PlayerData.earnLevel.ToString();
    }

    IEnumerator UpgradeCoroutine()
    {
        //업그레이드가 가능할 떄마다 텀을 주면서 레벨업을 합니다.

        while (true)
        {
            // When the level is unaffordable, Upgrade does nothing, so a held press keeps polling
            // and resumes buying once money arrives.
            Upgrade();
            yield return new WaitForSeconds(waitSeconds);
            if (waitSeconds >= 0)
            {
                waitSeconds -= 0.1f;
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

        waitSeconds = 0.5f;
    }

    private void Upgrade()
    {
        if (PlayerData.money >= price)
        {
            GameObject.Find("player").GetComponent<PlayLevelUpEffect>().CallLevelUpEffect2();
            PlayerData.money -= price;
            PlayerData.earnLevel++;

            UpdatePrice();
        }
    }

    private void UpdatePrice()
    {
        // Example: level 4 costs 4*4*5 = 80.
        price = (ulong)(int)PlayerData.earnLevel;
        price = price * price;
        price *= 5;
    }
}
