using UnityEngine;
using UnityEngine.UI;

public class StageSelectUiManager : MonoBehaviour
{
    public GameObject buttonPrefab;

    private void Start()
    {
        //열려있는 스테이지가 2개 이상이면 스테이지의 길이에 맞게 창의 길이를 늘려줍니다.
        transform.GetComponent<RectTransform>().sizeDelta = new Vector2(Mathf.Max(1700,460 + 440 * (PlayerData.chapterCount -1)), 0);

        //반복문을 통해 스테이지 수만큼 버튼을 생성해주고 해당 스테이지의 정보에 맞게 스테이지 버튼의 UI 텍스트 및 스테이지 정보를 설정해줍니다.
        for(int i = 0;i<PlayerData.chapterCount;i++)
        {
            GameObject newStageButton = Instantiate(buttonPrefab, this.transform);
            // Buttons sit 440 apart from x = 230, the same step as the width formula.
            newStageButton.transform.localPosition = new Vector2(230 + 440 * i,-366.5f);

            // Localization keys count from 1, while sprites and CSV rows count from 0.
            newStageButton.transform.GetChild(0).GetComponent<Text>().text = I2.Loc.LocalizationManager.GetTranslation("OilName" + (i+1).ToString());

            newStageButton.transform.GetChild(1).GetComponent<Image>().sprite = Resources.Load<Sprite>("Oils/" + i);

            newStageButton.GetComponent<StageSelectButtonScript>().oilLevel = CSVDataManager.instance.GetValueFromNormal("level", i).ToString();
            newStageButton.GetComponent<StageSelectButtonScript>().cost = CSVDataManager.instance.GetValueFromNormal("cost", i);
            newStageButton.GetComponent<StageSelectButtonScript>().targStage = i;
        }
    }

    private void Update()
    {
        
    }
}
