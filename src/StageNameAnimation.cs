/*
 * Plays a title intro when the scene starts. Two decorative lines grow horizontally, and then
 * either the base camp title (stage 0) or a numbered stage title grows vertically. The title then
 * shrinks to 70% and the lines collapse again. Start first zeroes the animated axes so each tween
 * grows from nothing, then starts the coroutine and fills in the stage number parameter.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections;

public class StageNameAnimation : MonoBehaviour
{
    public GameObject decoLine;
    public GameObject decoLine2;
    public GameObject nameText;
    public GameObject basecampText;

    private void Start()
    {
        //애니메이션을 할 물체들의 transform scale을 0으로 만들고 타이틀 텍스트를 정해주는 함수를 실행합니다.
        decoLine.transform.localScale = new Vector2(0, 1);
        decoLine2.transform.localScale = new Vector2(0, 1);
        nameText.transform.localScale = new Vector2(1, 0);
        basecampText.transform.localScale = new Vector2(1, 0);
        CallAnimation();
        SetStageNameText();
    }

    public void CallAnimation()
    {
        //애니메이션을 실행하는 코루틴입니다. 
        StartCoroutine(CallAnimationCoroutine());
    }

    /// <summary>
    /// Timeline from Start: the second line opens at 0.5 s and the first at 0.7 s, the title opens
    /// at 1.0 s and shrinks at 2.0 s, and the lines close at 2.3 s and 2.5 s. Each tween lasts 0.5
    /// s, so everything ends at 3.0 s.
    /// </summary>
    IEnumerator CallAnimationCoroutine()
    {
        yield return new WaitForSeconds(0.5f);

        //장식선, 타이틀 텍스트가 일정 시간 간격으로 그려집니다.
        decoLine2.transform.DOScaleX(1, 0.5f).SetEase(Ease.OutQuart);
        yield return new WaitForSeconds(0.2f);
        decoLine.transform.DOScaleX(1, 0.5f).SetEase(Ease.OutQuart);
        yield return new WaitForSeconds(0.3f);
        if(PlayerData.currentStage == 0)
        {
            basecampText.transform.DOScaleY(1, 0.5f).SetEase(Ease.OutQuart);
        }
        else
        {
            nameText.transform.DOScaleY(1, 0.5f).SetEase(Ease.OutQuart);
        }
        yield return new WaitForSeconds(1f);
        //장식선, 타이틀 텍스트가 일정 시간 간격으로 사라집니다.
        if (PlayerData.currentStage == 0)
        {
            // DOScale sets both axes, so the title ends at 0.7 by 0.7 instead of collapsing.
            basecampText.transform.DOScale(0.7f,0.5f).SetEase(Ease.OutQuart);
        }
        else
        {
            nameText.transform.DOScale(0.7f, 0.5f).SetEase(Ease.OutQuart);
        }        
        yield return new WaitForSeconds(0.3f);
        decoLine.transform.DOScaleX(0, 0.5f).SetEase(Ease.OutQuart);
        yield return new WaitForSeconds(0.2f);
        decoLine2.transform.DOScaleX(0, 0.5f).SetEase(Ease.OutQuart);
    }

    public void SetStageNameText()
    {
        //스테이지 타이틀 텍스트를 스테이지 정보에 맞게 설정해주는 함수입니다.
        nameText.GetComponent<I2.Loc.LocalizationParamsManager>().SetParameterValue("StageNumber", PlayerData.currentStage.ToString());
    }
}
