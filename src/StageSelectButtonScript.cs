using UnityEngine;
using UnityEngine.UI;

public class StageSelectButtonScript : MonoBehaviour
{
    public int targStage;
    public ulong cost;
    public string oilLevel;

    public GameObject infText;
    public GameObject nameText;
    public GameObject oilCost;
    public GameObject oilImage;

    public string myName;

    private void Start()
    {
        // Caches the assigned name before it may be replaced by "???", so it can be restored once
        // the chapter unlocks.
        myName = nameText.GetComponent<Text>().text;

        if (PlayerData.unlockChapter < targStage)
        {
            nameText.GetComponent<Text>().text = "???";
            oilImage.GetComponent<Image>().color = Color.black;
        }
        else
        {
            nameText.GetComponent<Text>().text = myName;
            oilImage.GetComponent<Image>().color = Color.white;
        }
    }

    /// <summary>
    /// This runs every frame so an unlock bought on any button shows at once.
    /// </summary>
    public void Update()
    {
        //현재 스테이지 정보에 따라서 버튼 UI가 설정됩니다.
        if (PlayerData.unlockChapter < targStage)
        {
            nameText.GetComponent<Text>().text = "???";
            oilImage.GetComponent<Image>().color = Color.black;
        }
        else
        {
            nameText.GetComponent<Text>().text = myName;
            oilImage.GetComponent<Image>().color = Color.white;
        }

        if (PlayerData.unlockChapter >= targStage)
        {
            //지나간 ( 반만 ) 혹은 현재 진행중인 스테이지라면 비용을 표시하는 텍스트가 보이지 않습니다.
            infText.GetComponent<Text>().text = "Level : " + oilLevel;
            infText.SetActive(true);
            oilCost.SetActive(false);
        }
        else if (PlayerData.unlockChapter == targStage - 1)
        {
            //다음에 클리어 가능한 스테이지라면 비용을 표시하는 텍스틉니다.

            oilCost.SetActive(true);
            infText.SetActive(false);
            oilCost.transform.GetChild(0).GetComponent<Text>().text = PlayerData.GetMyMoneyString(cost);
        }
        else
        {
            //그 이후 스테이지들은 Locked로 표시됩니다.
            infText.SetActive(true);
            oilCost.SetActive(false);
            infText.GetComponent<Text>().text = "Locked";
        }
    }

    /// <summary>
    /// For an unlocked chapter, enters it and loads scene 0. For the next chapter with enough
    /// money, pays and unlocks exactly one chapter, then saves. Otherwise it does nothing.
    /// </summary>
    public void SetStage()
    {
        if (PlayerData.unlockChapter >= targStage)
        {
            //현재 열려있는 스테이지라면 해당 스테이지로 플레이어 정보 설정 후 맵 씬으로 이동합니다.
            ChangeModeUi.canChange = false;
            // Entering a chapter always starts at its stage 1.
            PlayerData.currentStage = 1;
            PlayerData.currentChapter = targStage;
            SfxManager.instance.StartSound(2);
            TransitionManager.instance.LoadSceneWithTransition(0,new Vector2(-1,-1));
        }
        else if(PlayerData.unlockChapter == targStage - 1 && PlayerData.money >= cost)
        {
            //열려있지는 않지만 비용이 충분하다면 스테이지를 열 수 있게 합니다.
            PlayerData.money -= cost;
            PlayerData.unlockChapter++;
            SaveManager.SaveData();
        }
    }
}
