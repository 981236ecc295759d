/*
 * Models a drillable oil tile. SetOilLevel loads hp, payout count, money and required level from
 * CSV rows, and negative levels scale those values up as a special variant. Each call to Dril
 * subtracts damage and pays money whenever hp runs out. It refills hp while payouts remain, then
 * destroys the oil tile and leaves it drained, with maxHp -1, paying 1 per break. Dril and
 * GetHpPercent both report hp as a fraction of maxHp.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LandScript : MonoBehaviour
{
    [SerializeField] public int earnCount;
    [SerializeField] public int maxEarnCount;
    [SerializeField] public int maxHp;
    [SerializeField] public ulong earnOil;
    private int hp;
    [SerializeField] public int properLevel = 1;
    [SerializeField] public int oilLevel;
    [SerializeField] public GameObject goodOilParticle;
    private GameObject goodOilIndicator;

    private Vector3 originPosition;
    private Coroutine flashCoroutine;

    void Start() {
        originPosition = transform.position;
        // This is a snapshot taken at Start. SetOilLevel later changes earnCount but not this
        // value, so the percent is relative to the Start count.
        maxEarnCount = earnCount;
    }

    public string GetNameAndLevel() {
        string result = string.Empty;
        // Level 0 gives an empty string. A negative level adds the Special prefix and looks up the
        // name by its absolute value, so -3 uses OilName3.
        if (oilLevel != 0) {
            if (oilLevel > 0) {
                result = I2.Loc.LocalizationManager.GetTermTranslation("OilName" + oilLevel) + " <" + properLevel + "Lv>";
            } else {
                result = I2.Loc.LocalizationManager.GetTranslation("Special") + " " + I2.Loc.LocalizationManager.GetTermTranslation("OilName" + (-oilLevel)) + " <" + properLevel + "Lv>";
            }
        }
        return result;
    }

    public float GetOilCountPercent() {
        // This guards the division; for example, 3 left of 4 gives 0.75.
        if (maxEarnCount == 0) return 1;
        return earnCount / (float)maxEarnCount;
    }

    public void SetOilLevel(int level) {
        oilLevel = level;

        if (oilLevel != 0) {
            if (oilLevel > 0) {
                GetComponent<LandOilIndicator>().SetOilLevel(level);

                // CSV rows are zero-based, so level 1 reads row 0.
                maxHp = (int)CSVDataManager.instance.GetValueFromNormal("hp", level - 1);
                earnCount = (int)CSVDataManager.instance.GetValueFromNormal("oilCount", level - 1);
                earnOil = CSVDataManager.instance.GetValueFromNormal("money", level - 1);
                properLevel = (int)CSVDataManager.instance.GetValueFromNormal("level", level - 1);
            } else {
                GetComponent<LandOilIndicator>().SetOilLevel(level);

                // The particle is created once and reused on later negative calls.
                if (goodOilIndicator == null) {
                    goodOilIndicator = Instantiate(goodOilParticle, transform);
                    goodOilIndicator.transform.localPosition = new Vector3(0, 0.4f, -3);
                }

                // A negative level reuses the row of its absolute value, with hp multiplied by 8
                // and money by 20.
                maxHp = (int)CSVDataManager.instance.GetValueFromNormal("hp", -level - 1) * 8;
                earnCount = (int)CSVDataManager.instance.GetValueFromNormal("oilCount", -level - 1);
                earnOil = CSVDataManager.instance.GetValueFromNormal("money", -level - 1) * 20;
                properLevel = (int)CSVDataManager.instance.GetValueFromNormal("level", -level - 1);

                // The required level doubles up to 200 and gains 200 beyond that; for example, 150
                // becomes 300 and 250 becomes 450.
                if (properLevel <= 200) {
                    properLevel *= 2;
                } else {
                    properLevel += 200;
                }
            }
        }

        // This also runs for level 0, which refills hp without changing the stats.
        hp = maxHp;

    }

    public float Dril(int damage) {

        // A hit below a fifth of the required level (integer division) deals only a fifth; for
        // example, properLevel 50 and damage 8 gives 1.
        if (damage < properLevel / 5) {
            damage /= 5;
        }
        // A new flash starts only when none is running.
        if (flashCoroutine == null) {
            flashCoroutine = StartCoroutine(WhiteFlashCoroutine());
        }

        if (hp > damage) {
            hp -= damage;
        } else {
            // A maxHp of -1 marks a drained tile. Its payout adds the relic percent with integer
            // division, so a bonus of 150 gives 2.
            if (maxHp == -1) {
                ulong tempEarnOil = 1;
                tempEarnOil += tempEarnOil * RelicManager.instance.relicEffects[2] / 100;
                PlayerData.money += tempEarnOil;
                ShowText(tempEarnOil);
                SfxManager.instance.StartSound(0);
            } else {
                SfxManager.instance.StartSound(0);
                if (earnOil == 0) {
                    earnOil += 2;
                }
                ulong tempEarnOil = earnOil;
                // This adds the relic bonus percent; for example, earnOil 100 with a bonus of 25
                // pays 125.
                tempEarnOil += tempEarnOil * RelicManager.instance.relicEffects[2] / 100;
                PlayerData.money += tempEarnOil;
                ShowText(tempEarnOil);
                // Each payout refills hp while earnCount remains. The break after the last one
                // destroys the oil and drains the tile.
                if (earnCount > 0) {
                    hp = maxHp;
                    earnCount--;
                } else {
                    GameObject.Find("flashWhite").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.7f);
                    GetComponent<LandOilIndicator>().DestroyOilTile();
                    maxHp = -1;
                    hp = -1;
                }
            }
        }

        // For a drained tile this is -1/-1, which gives 1.
        return hp / (float)maxHp;
    }

    IEnumerator WhiteFlashCoroutine() {
        GetComponent<SpriteRenderer>().material.SetFloat("_FlashAmount", 0.4f);

        // The flash fades over five frames: 0.4, 0.3, 0.2, 0.1 and then 0.
        for (int i = 0; i < 5; i++) {
            GetComponent<SpriteRenderer>().material.SetFloat("_FlashAmount", 0.4f - 0.4f * (i / 4f));
            yield return null;
        }

        // Clearing the handle lets the next hit start a new flash.
        flashCoroutine = null;
    }

    private void ShowText(ulong getMoney) {
        // The amount floats up 0.6 units above the tile.
        EarnMoneyEffectManager.instance.InstantiateMoney("+" + PlayerData.GetMyMoneyString(getMoney), transform.position + new Vector3(0, 0.6f, 0));
    }

    public int GetHp() {
        return hp;
    }

    public float GetHpPercent() {
        return hp / (float)maxHp;
    }
}
