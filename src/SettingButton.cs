/*
 * Shows this settings button only at stage 0, and opens or closes a shop panel while freezing or
 * restoring player movement, mode switching and touch input.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class SettingButton : MonoBehaviour
{
    public GameObject ShopCanvas;

    private void OnEnable()
    {
        // Scale 1 shows the button and scale 0 hides it, but the object stays enabled either way.
        if(PlayerData.currentStage == 0)
        {
            transform.localScale = new Vector2(1, 1);
        }
        else
        {
            transform.localScale = new Vector2(0, 0);
        }
    }

    public void OpenFrame(UnityEngine.EventSystems.BaseEventData ev)
    {
        // Walk mode is requested first, and then mode changes are locked.
        GameObject.Find("buttonBase").GetComponent<ChangeModeUi>().ChangeWalkMode();
        ChangeModeUi.canChange = false;
        GameObject.Find("player").GetComponent<PlayerMoveManager>().canMove = false;
        TouchManager.canTouch = false;
        ShopCanvas.SetActive(true);
    }

    public void CloseFrame(UnityEngine.EventSystems.BaseEventData ev)
    {
        // Closing lifts the locks but does not restore the mode that was active before.
        ChangeModeUi.canChange = true;
        GameObject.Find("player").GetComponent<PlayerMoveManager>().canMove = true;
        TouchManager.canTouch = true;
        ShopCanvas.SetActive(false);
    }

    /// <summary>
    /// Overload with the same effect, for callers that have no event data.
    /// </summary>
    public void CloseFrame()
    {
        ChangeModeUi.canChange = true;
        GameObject.Find("player").GetComponent<PlayerMoveManager>().canMove = true;
        TouchManager.canTouch = true;
        ShopCanvas.SetActive(false);
    }
}
