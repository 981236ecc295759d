/*
 * Drives one costume shop button. It registers UpdateStatus with the root ShopManager so that all
 * buttons refresh together, and it shows Equipped, Owned or the price. A touch either equips an
 * unlocked costume or buys it with crystals. A costume counts as owned when its entry in
 * PlayerData.isCostumeUnlocked is a non-empty string.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using I2.Loc;

public class CostumeButton : MonoBehaviour
{
    public int buttonId;

    public GameObject myText;
    public GameObject myImage;
    public Sprite blueButton;
    public Sprite orangeButton;

    void Start()
    {
        // Child 0 is the price icon, and child 1 is the label whose text is parsed as the price.
        myImage = transform.GetChild(0).gameObject;
        myText = transform.GetChild(1).gameObject;

        transform.root.GetComponent<ShopManager>().UpdateStatus += UpdateStatus;
        UpdateStatus();
    }

    public void UpdateStatus()
    {
        if (PlayerData.currentCostumeId == buttonId)
        {
            myImage.SetActive(false);
            // Hiding the icon and moving the label to x 0 leaves only the centered status text.
            Vector3 tempV3 = myText.transform.localPosition;
            tempV3.x = 0f;
            myText.transform.localPosition = tempV3;
            myText.GetComponent<Localize>().SetTerm("Equipped");


            GetComponent<Image>().sprite = orangeButton;

        } else
        {
            GetComponent<Image>().sprite = blueButton;
            if (PlayerData.isCostumeUnlocked[buttonId] != string.Empty)
            {
                myImage.SetActive(false);
                Vector3 tempV3 = myText.transform.localPosition;
                tempV3.x = 0f;
                myText.transform.localPosition = tempV3;
                myText.GetComponent<Localize>().SetTerm("Owned");

            }
        }
    }

    public void Touched()
    {
        
        if (PlayerData.isCostumeUnlocked[buttonId] != string.Empty)
        {
            PlayerData.currentCostumeId = buttonId;
            PlayerData.currentCostumeColor = "basic";
            // Equipping resets the colour to basic, and CallUpdateStatus makes the previously
            // equipped button fall back to Owned and the blue sprite.
            GameObject.Find("player").GetComponent<SetPlayerCostume>().SetCostume(buttonId, "basic");
            transform.root.GetComponent<ShopManager>().CallUpdateStatus();
        }
        else
        {
            // The price comes from the label text, which still shows the number because this
            // branch only runs for costumes that are not owned.
            int price = System.Convert.ToInt32(myText.GetComponent<Text>().text);
            Debug.Log(price);
            if (PlayerData.cristal >= price)
            {
                PlayerData.cristal -= price;
                // Appending b makes the entry non-empty, which marks the costume as owned.
                PlayerData.isCostumeUnlocked[buttonId] = PlayerData.isCostumeUnlocked[buttonId] + "b";
                transform.root.GetComponent<ShopManager>().CallUpdateStatus();
            }
        }
    }

}
