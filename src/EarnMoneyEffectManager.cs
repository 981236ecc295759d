/*
 * Spawns floating money labels. InstantiateMoney copies the Text template under this object,
 * places it and sets its text; a coroutine then moves it up each frame for lifeTime seconds and
 * destroys it. Awake keeps the last-awoken instance in the static field.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class EarnMoneyEffectManager : MonoBehaviour
{
    public static EarnMoneyEffectManager instance;

    /// <summary>
    /// A Text object; copies are made under this world-space canvas.
    /// </summary>
    public GameObject moneyTextPrefab;
    public float riseSpeed = 1f;
    public float lifeTime = 1f;

    private void Awake()
    {
        instance = this;
    }

    public void InstantiateMoney(string text, Vector3 position)
    {
        GameObject moneyText = Instantiate(moneyTextPrefab, transform);
        moneyText.transform.position = position;
        moneyText.GetComponent<Text>().text = text;
        StartCoroutine(RiseCoroutine(moneyText));
    }

    IEnumerator RiseCoroutine(GameObject moneyText)
    {
        // With riseSpeed 1 and lifeTime 1, a label rises about one unit before it is destroyed.
        for (float time = 0; time < lifeTime; time += Time.deltaTime)
        {
            moneyText.transform.position += new Vector3(0, riseSpeed * Time.deltaTime, 0);
            yield return null;
        }

        Destroy(moneyText);
    }
}
