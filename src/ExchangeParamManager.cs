/*
 * Each frame shows the coin payout for this multiplier, 5 × drilLevel² × multiplier; for example,
 * level 4 with multiplier 3 gives 240.
 */
using UnityEngine;
using I2.Loc;

public class ExchangeParamManager : MonoBehaviour
{
    public int multiplier;

    private void Update()
    {
        ulong _temp = (ulong) PlayerData.drilLevel;

        _temp *= _temp;
        _temp *= 5;
        _temp *= (ulong)multiplier;

        GetComponent<LocalizationParamsManager>().SetParameterValue("earnCoins", PlayerData.GetMyMoneyString(_temp), true);
        
    }
}
