using UnityEngine;

public class PopupManager : MonoBehaviour
{
    public static PopupManager instance;

    /// <summary>
    /// Indexed by objectIndex.
    /// </summary>
    public GameObject[] popups;
    /// <summary>
    /// Crystals a colour costs in the painting popup.
    /// </summary>
    public int price;

    private string[] popupArgs;

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// The painting popup takes the colour code, the costume index and the colour name.
    /// </summary>
    public void Popup(objectIndex index, params string[] args)
    {
        popupArgs = args;
        popups[(int)index].SetActive(true);
    }

    public void BuyPainting()
    {
        if (PlayerData.cristal < price)
        {
            return;
        }

        int costume = int.Parse(popupArgs[1]);
        PlayerData.cristal -= price;
        PlayerData.isCostumeUnlocked[costume] = PlayerData.isCostumeUnlocked[costume] + popupArgs[0];
        GameObject.Find("player").GetComponent<SetPlayerCostume>().SetCostume(costume, popupArgs[2]);
        if (PaintingDisplay.instance.colorButtonApplyUnlockEvent != null)
        {
            PaintingDisplay.instance.colorButtonApplyUnlockEvent();
        }
        SaveManager.SaveData();
        ClosePopup();
    }

    public void ClosePopup()
    {
        for (int i = 0; i < popups.Length; i++)
        {
            popups[i].SetActive(false);
        }
    }
}
