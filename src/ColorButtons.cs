/*
 * Runs one color swatch for a costume painting. It shows or hides its lock overlay (child 0) from
 * the player's unlock data, and it draws itself full size and bright when its color is the current
 * costume color. It also listens to the PaintingDisplay found on "UpDisplay". A click applies the
 * costume or opens an unlock popup, recolors the target display, dims every subscribed swatch and
 * then highlights this one.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ColorButtons : MonoBehaviour
{
    [SerializeField] public GameObject targetObject;
    [SerializeField] public string myColor;
    [SerializeField] public string colorCode;
    [SerializeField] private PaintingDisplay displayManager;

    void Start()
    {
        ApplyUnlockStatus();
        // This overwrites the serialized reference, and it has to be set before the event
        // subscriptions below.
        displayManager = GameObject.Find("UpDisplay").GetComponent<PaintingDisplay>();

        if (PlayerData.currentCostumeColor == myColor) {
            transform.localScale = new Vector2(1, 1);
            GetComponent<Image>().color = new Color(1, 1, 1);
        } else {
            transform.localScale = new Vector2(0.8f, 0.8f);
            GetComponent<Image>().color = new Color(0.6f, 0.6f, 0.6f);
        }

         displayManager.colorButtonOffEvent += TurnOff;
        displayManager.colorButtonApplyUnlockEvent += ApplyUnlockStatus;
        // On reset, only the "basic" swatch lights up and the others dim.
        if (myColor == "basic") {
            displayManager.colorButtonResetEvent += TurnOn;
        } else {
            displayManager.colorButtonResetEvent += TurnOff;
        }
    }

    public void TurnOn() {
        // Any running tween on this transform is finished first, so the new rotation and scale
        // don't fight a half-done one.
        transform.DOComplete();
        transform.DOScale(1f, 0.5f).SetEase(Ease.OutQuart);
        transform.DORotate(new Vector3(0f, 0f, 180f), 0.5f);
        GetComponent<Image>().color = new Color(1f, 1f, 1f);
    }

    public void TurnOff() {
        transform.DOComplete();
        transform.DORotate(new Vector3(0f, 0f, 0f), 0.5f);
        transform.DOScale(0.8f, 0.5f).SetEase(Ease.OutQuart);
        transform.GetComponent<Image>().color = new Color(0.6f, 0.6f, 0.6f);
    }

    public void ApplyUnlockStatus() {
        if (IsUnlocked()) {
            transform.GetChild(0).localScale = new Vector2(0, 0);
        } else {
            transform.GetChild(0).localScale = new Vector2(1, 1);
        }
    }

    public bool IsUnlocked() {
        Debug.Log(PlayerData.isCostumeUnlocked.Length);
        // The color counts as unlocked when the text of the unlock entry for the target display's
        // index contains colorCode anywhere.
        if (PlayerData.isCostumeUnlocked[targetObject.GetComponent<PaintingDisplay>().displayIndex].ToString().IndexOf(colorCode) != -1) {
            return true;
        }
        return false;
    }

    public void SetColor(BaseEventData ev) {

        if (PaintingDisplay.instance.IsMoving()) return;

        if (IsUnlocked()) {
            GameObject.Find("player").GetComponent<SetPlayerCostume>().SetCostume(targetObject.GetComponent<PaintingDisplay>().displayIndex, myColor);
        } else {
            PopupManager.instance.Popup(objectIndex.painting, colorCode, targetObject.GetComponent<PaintingDisplay>().displayIndex.ToString(), myColor);
        }
        
        targetObject.GetComponent<PaintingDisplay>().ChangeDisplayColor(myColor, colorCode);
        // This dims every subscribed swatch, this one included; TurnOn then completes that tween
        // and restores this one.
        displayManager.colorButtonOffEvent();
        TurnOn();
    }
}
