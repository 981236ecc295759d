/*
 * Toggles the relic screen between inventory and enchant mode, kept in a static flag. Each toggle
 * updates the button label, the list dimming and the circle mode together.
 */
using UnityEngine;
using I2.Loc;

public class SwitchingButtonScript : MonoBehaviour
{
    public GameObject Circle;
    public GameObject relicListUi;
    public static bool isInventory = true;

    public void GetButtonTouched()
    {
        

        isInventory = !isInventory;

        // The label names the mode the next press switches to, so inventory mode shows Enchant.
        if (isInventory)
        {
            transform.GetChild(0).GetComponent<Localize>().SetTerm("Enchant");
            relicListUi.GetComponent<RelicListUi>().TempClearFilter();
            Circle.GetComponent<RelicCircle>().SetInventoryMode();
        } else
        {
            transform.GetChild(0).GetComponent<Localize>().SetTerm("Inventory");
            relicListUi.GetComponent<RelicListUi>().LoadFilter();
            Circle.GetComponent<RelicCircle>().SetEnchantMode();
        }

    }
}
