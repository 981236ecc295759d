/*
 * One row of the relic list. SetItem puts the relic's sprite and level on its first two children.
 * Touching the row outside inventory mode adds this relic to the object named Circle.
 */
using UnityEngine;
using UnityEngine.UI;

public class RelicItem : MonoBehaviour
{
    /// <summary>
    /// Position in PlayerData.relicList.
    /// </summary>
    public int index;

    public void SetItem(int level, int code, int index)
    {
        this.index = index;
        transform.GetChild(0).GetComponent<Image>().sprite = Resources.Load<Sprite>("Relics/" + code);
        transform.GetChild(1).GetComponent<Text>().text = "Lv." + (level + 1);
    }

    /// <summary>
    /// Called by this item's ButtonInScroll.touchFunction.
    /// </summary>
    public void Touched()
    {
        if (!SwitchingButtonScript.isInventory)
        {
            GameObject.Find("Circle").GetComponent<RelicCircle>().PutItem(index);
        }
    }
}
