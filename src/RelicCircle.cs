using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds up to three relics of one level for enchanting; slots[i] shows the i-th relic put in.
/// </summary>
public class RelicCircle : MonoBehaviour
{
    public GameObject relicListUi;
    public GameObject[] slots;

    private bool isEnchantMode;
    private List<int> itemIndexes = new List<int>();
    private List<int[]> items = new List<int[]>();

    public void SetInventoryMode()
    {
        isEnchantMode = false;
        ClearCircle();
    }

    public void SetEnchantMode()
    {
        isEnchantMode = true;
    }

    /// <summary>
    /// index is the relic's position in PlayerData.relicList.
    /// </summary>
    public void PutItem(int index)
    {
        if (!isEnchantMode || items.Count >= 3 || itemIndexes.Contains(index))
        {
            return;
        }

        int[] relic = RelicManager.instance.GetRelicOrNull(index);
        if (items.Count == 0)
        {
            relicListUi.GetComponent<RelicListUi>().FilterItems(relic[0]);
        }
        else if (relic[0] != items[0][0])
        {
            return;
        }

        slots[items.Count].GetComponent<Image>().sprite = Resources.Load<Sprite>("Relics/" + relic[1]);
        slots[items.Count].SetActive(true);
        itemIndexes.Add(index);
        items.Add(relic);
    }

    /// <summary>
    /// Three relics of one level below 7 become one relic a level higher with a rolled code.
    /// </summary>
    public void SynthesisItems()
    {
        if (items.Count < 3 || items[0][0] >= 7)
        {
            return;
        }

        for (int i = 0; i < items.Count; i++)
        {
            RelicManager.instance.RemoveRelicWithSort(items[i][0], items[i][1]);
        }

        int level = items[0][0] + 1;
        int code = Random.Range(0, RelicManager.instance.relicCount);
        RelicManager.instance.AddRelicWithSort(level, code);
        RelicDisplayManager.instance.ShowDisplay(level, code);

        ClearCircle();
        SaveManager.SaveData();
    }

    private void ClearCircle()
    {
        itemIndexes.Clear();
        items.Clear();
        for (int i = 0; i < slots.Length; i++)
        {
            slots[i].SetActive(false);
        }
        relicListUi.GetComponent<RelicListUi>().ClearFilter();
    }
}
