using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class PaintingDisplay : MonoBehaviour
{
    public static PaintingDisplay instance;

    public int displayIndex;

    public colorButtonDelegate colorButtonOffEvent;
    public colorButtonDelegate colorButtonApplyUnlockEvent;
    public colorButtonDelegate colorButtonResetEvent;

    public delegate void colorButtonDelegate();

    private Tweener colorTween;

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Shows the worn costume in its colour. The colour buttons refresh their locks for it, and
    /// return to "basic" when that is the worn colour (a costume bought in the shop starts basic).
    /// </summary>
    private void OnEnable()
    {
        displayIndex = PlayerData.currentCostumeId;
        GetComponent<Image>().sprite = Resources.Load<Sprite>("Costumes/" + displayIndex + "/" + PlayerData.currentCostumeColor);

        if (colorButtonApplyUnlockEvent != null)
        {
            colorButtonApplyUnlockEvent();
        }
        if (colorButtonResetEvent != null && PlayerData.currentCostumeColor == "basic")
        {
            colorButtonResetEvent();
        }
    }

    public bool IsMoving()
    {
        return colorTween != null && colorTween.IsPlaying();
    }

    public void ChangeDisplayColor(string color, string colorCode)
    {
        transform.DOComplete();
        GetComponent<Image>().sprite = Resources.Load<Sprite>("Costumes/" + displayIndex + "/" + color);
        transform.localScale = new Vector2(0.8f, 0.8f);
        colorTween = transform.DOScale(1f, 0.3f);
        colorTween.SetEase(Ease.OutQuart);
    }
}
