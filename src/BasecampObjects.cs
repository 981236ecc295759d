/*
 * Opens the base camp menus. Each handler turns off mode switching, player movement and touch
 * input, then activates one menu canvas. The flags are static ones, plus a component on the
 * GameObject named "player". Awake stores the handlers in basecampFunctions by building index, so
 * a caller can invoke the one matching a building in basecampObjects. Nothing here sets the flags
 * back to true.
 */
using UnityEngine;
using UnityEngine.Events;

public class BasecampObjects : MonoBehaviour
{
    /// <summary>
    /// In the base camp, LandManager replaces entries 0 to 5 with spawned instances, so this array
    /// needs at least six entries.
    /// </summary>
    public GameObject[] basecampObjects;
    public UnityAction[] basecampFunctions;
    public GameObject oilDecoration;
    public GameObject portalEffect;

    public GameObject shopCanvas;
    public GameObject paintingCanvas;
    public GameObject relicCanvas;
    public GameObject stageSelectCanvas;
    public GameObject rankingCanvas;

    private void Awake()
    {
        // 함수 포인터 배열에 함수 포인터 할당
        basecampFunctions = new UnityAction[basecampObjects.Length];
        // The array is sized to basecampObjects, which must hold at least five entries; any slot
        // past index 4 stays null.
        basecampFunctions[2] = BasecampRankingFunction;
        basecampFunctions[4] = BasecampPaintingFunction;
        basecampFunctions[3] = BasecampRocketFunction;
        basecampFunctions[1] = BasecampShopFunction;
        basecampFunctions[0] = BasecampRelicFunction;
    }


    private void BasecampRocketFunction()
    {
        ChangeModeUi.canChange = false;
        GameObject.Find("player").GetComponent<PlayerMoveManager>().canMove = false;
        TouchManager.canTouch = false;

        stageSelectCanvas.SetActive(true);
    }

    private void BasecampShopFunction()
    {
        ChangeModeUi.canChange = false;
        GameObject.Find("player").GetComponent<PlayerMoveManager>().canMove = false;
        TouchManager.canTouch = false;
        // Shop and ranking also play sound index 3 from SfxManager; rocket, relic and painting
        // open silently.
        SfxManager.instance.StartSound(3);

        shopCanvas.SetActive(true);
    }

    private void BasecampRankingFunction()
    {
        ChangeModeUi.canChange = false;
        GameObject.Find("player").GetComponent<PlayerMoveManager>().canMove = false;
        TouchManager.canTouch = false;
        SfxManager.instance.StartSound(3);

        rankingCanvas.SetActive(true);
    }

    private void BasecampRelicFunction()
    {
        ChangeModeUi.canChange = false;
        GameObject.Find("player").GetComponent<PlayerMoveManager>().canMove = false;
        TouchManager.canTouch = false;
      
        relicCanvas.SetActive(true);
    }

    private void BasecampPaintingFunction()
    {
        ChangeModeUi.canChange = false;
        GameObject.Find("player").GetComponent<PlayerMoveManager>().canMove = false;
        TouchManager.canTouch = false;
        
        paintingCanvas.SetActive(true);
    }
}
