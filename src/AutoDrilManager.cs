/*
 * Drills repeatedly on a coroutine, calling TouchManager.Dril drilCount times per tick. Each
 * upgrade shortens the wait between ticks, and once the wait runs past zero it adds one more drill
 * per tick instead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AutoDrilManager : MonoBehaviour
{
    Vector2 playerGridPos;
    Coroutine drilingCoroutine;

    float baseDuration = 0.83f;
    int drilCount = 1;

    public void UpgradeMinusDuration()
    {
        baseDuration -= 0.0025f;

        // Starting from 0.83, about 400 upgrades pass -0.17 and add a drill, and the reset to 0
        // means each later extra drill takes about 68 more upgrades.
        if (baseDuration <= -0.17f)
        {
            drilCount++;
            baseDuration = 0;
        }
    }

    public void StartDrilling()
    {
        playerGridPos = GetComponent<PlayerMoveManager>().currentPos;
        drilingCoroutine = StartCoroutine(AutoDrillingCoroutine());

    }

    public void StopDrilling()
    {
        if (drilingCoroutine != null)
        {
            StopCoroutine(drilingCoroutine);
        }

    }

    IEnumerator AutoDrillingCoroutine()
    {
        while (true)
        {
            for (int i = 0; i < drilCount; i++)
            {
                GetComponent<TouchManager>().Dril();
            }

            // A zero or negative duration falls back to one tick per frame.
            if (baseDuration > 0)
            {
                yield return new WaitForSeconds(baseDuration);
            } else
            {
                yield return null;
            }
        }
    }
}
