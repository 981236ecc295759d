/*
 * Opens a popup showing one relic's sprite and level, and refreshes the relic list each time. A
 * reward granted by an ad is passed through the two AfterAds fields, which Update checks every
 * frame and clears once the popup is shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class RelicDisplayManager : MonoBehaviour
{
    public static RelicDisplayManager instance;

    public GameObject display;
    public GameObject relicImage;
    public GameObject relicLevelText;
    public GameObject relicListUi;

    /// <summary>
    /// Set by the ad's reward callback and shown on the next Update; -1 when empty.
    /// </summary>
    public int relicLevelAfterAds = -1;
    public int relicCodeAfterAds = -1;

    private void Awake()
    {
        instance = this;
    }

    private void Update()
    {
        if (relicLevelAfterAds != -1)
        {
            ShowDisplay(relicLevelAfterAds, relicCodeAfterAds);
            relicLevelAfterAds = -1;
            relicCodeAfterAds = -1;
        }
    }

    public void ShowDisplay(int level, int code)
    {
        relicImage.GetComponent<Image>().sprite = Resources.Load<Sprite>("Relics/" + code);
        // Levels are stored from 0, so level 0 is shown as "Lv.1".
        relicLevelText.GetComponent<Text>().text = "Lv." + (level + 1);
        display.SetActive(true);
        relicListUi.GetComponent<RelicListUi>().UpdateList();
    }

    public void CloseDisplay()
    {
        display.SetActive(false);
    }
}
