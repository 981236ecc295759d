/*
 * Opens and closes the shop canvas. Opening first switches to walk mode and then freezes mode
 * changes, player movement and touches while the shop is open; closing releases all three.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class OpenCloseShopFrame : MonoBehaviour
{
    public GameObject ShopCanvas;

    public void Start()
    {
        // Outside stage 0 the button is forced to full scale.
        if (PlayerData.currentStage != 0)
        {
            transform.localScale = new Vector2(1, 1);
        }
    }

    public void OpenFrame(BaseEventData ev)
    {
        GameObject.Find("buttonBase").GetComponent<ChangeModeUi>().ChangeWalkMode(null);
        ChangeModeUi.canChange = false;

        GameObject.Find("player").GetComponent<PlayerMoveManager>().canMove = false;

        TouchManager.canTouch = false;


        ShopCanvas.SetActive(true);
    }

    public void CloseFrame(BaseEventData ev)
    {
        ChangeModeUi.canChange = true;

        GameObject.Find("player").GetComponent<PlayerMoveManager>().canMove = true;

        TouchManager.canTouch = true;

        ShopCanvas.SetActive(false);
    }

    /// <summary>
    /// Parameterless overload for callers without event data; it does the same as the other close.
    /// </summary>
    public void CloseFrame()
    {
        ChangeModeUi.canChange = true;

        GameObject.Find("player").GetComponent<PlayerMoveManager>().canMove = true;

        TouchManager.canTouch = true;

        ShopCanvas.SetActive(false);
    }
}
