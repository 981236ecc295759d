/*
 * Holds the player's progress, currency, settings and unlock state as static fields that other
 * scripts read and write directly, most wrapped in the AntiCheat Obscured types. It also formats
 * money amounts for display. GetMyMoneyString picks Korean ten-thousand units or thousand-based
 * suffixes from the active I2 Localization language. For Korean it calls GetMoneyForIndicator to
 * add digit grouping.
 */
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// 데이터관리 매니저입니다.
/// 다른 스크립트에서 현재 상태에 대해 판단할 때 참조합니다.
/// 상태 예시 => 드릴 레벨, 유저 재화, 채굴 중, 채굴 안할 때 등
/// </summary>
public class PlayerData : MonoBehaviour
{
    #region 스테이지 관련 데이터
    // 유저 스테이지
    public static ObscuredInt drilLevel = 1;
    public static ObscuredInt highestDrilLevel = 1;
    public static ObscuredInt earnLevel = 0;
    public static ObscuredInt stageUnlock = 1;
    /// <summary>
    /// LandManager treats 0 as the base camp; any other value builds a random stage.
    /// </summary>
    public static ObscuredInt currentStage = 0;
    public static ObscuredInt chapterCount = 36;
    public static ObscuredInt unlockChapter = 0;
    /// <summary>
    /// LandManager adds one to this to get the oil level of generated tiles.
    /// </summary>
    public static ObscuredInt currentChapter = 0;
    #endregion

    public static ObscuredInt costumeCount = 6;
    public static ObscuredInt currentCostumeId = 0;
    /// <summary>
    /// Declared without a value, so it stays null until other code fills it; relicList likewise.
    /// </summary>
    public static ObscuredString[] isCostumeUnlocked;
    public static ObscuredString currentCostumeColor = "basic";

    #region 계정 관련 데이터
    public static string userId = string.Empty;
    public static string userPassword = string.Empty;
    #endregion

    #region 게임 상태 데이터
    public static ObscuredULong money;
    public static ObscuredInt cristal;
    public static float bgmVolume = 1.0f;
    public static float sfxVolume = 1.0f;

    public static List<ObscuredString> relicList;
    #endregion

    #region 공간 관련 데이터
    public static ObscuredInt buyRelicUsingCoin = 1;
    #endregion

    #region 보상형 광고 관련 데이터
    public static ObscuredInt currentDate = 20190221;
    public static ObscuredShort rewardRelicCount = 5;
    #endregion

    #region 게임 디버깅 관련 데이터
    public static ObscuredInt bonusDrilLevel;
    #endregion
    #region UI 관련 함수
    /// <summary>
    /// Inserts a comma after every three digits counting from the right: "1234567" becomes
    /// "1,234,567". For lengths that are multiples of three a leading comma appears (",123,456")
    /// and is stripped. Three or fewer characters pass through, and the input must not be empty,
    /// since its first character is read.
    /// </summary>
    public static string GetMoneyForIndicator(string val)
    {
        string returnString = string.Empty;
        if (val.Length > 3)
        {
            for (int i = 0; i < val.Length; i++)
            {
                returnString = returnString.Insert(0, val[val.Length - 1 - i] + string.Empty);
                if ((i + 1) % 3 == 0)
                {
                    returnString = returnString.Insert(0, ",");
                }
            }
        }
        else
        {
            returnString = val;
        }
        if (returnString[0] == ',')
        {
            returnString = returnString.Remove(0, 1);
        }
        return returnString;
    }

    /// <summary>
    /// Divides by 10,000 (Korean) or 1,000 (other languages) until the value fits one group,
    /// counting divisions to pick the suffix. afterPoint keeps the next digit below, truncated, not
    /// rounded. Korean 123456789 gives "1.2 억원"; elsewhere 1234567 gives "1.2 m$". A ulong reaches
    /// at most 경 or D, so every value gets a listed suffix or none.
    /// </summary>
    public static string GetMyMoneyString(ulong val)
    {
        string currentLanguage = I2.Loc.LocalizationManager.CurrentLanguageCode;
        //해외는 k m A B C D
        // 국내는 만, 억, 조, 경
        string returnString = string.Empty;
        if(currentLanguage.Equals("ko"))
        {
            ulong tempVal = val;
            string afterPoint = string.Empty;
            string moneyDegree = string.Empty;
            int degreeCount = 0;
            while (tempVal > 9999)
            {
                afterPoint = (tempVal / 1000 % 10).ToString();
                tempVal /= 10000;
                degreeCount++;
            }
            switch(degreeCount)
            {
                case 1:
                    moneyDegree = " 만";
                    break;
                case 2:
                    moneyDegree = " 억";
                    break;
                case 3:
                    moneyDegree = " 조";
                    break;
                case 4:
                    moneyDegree = " 경";
                    break;
                default:
                    break;
            }
            if(moneyDegree != string.Empty)
            {
                returnString = PlayerData.GetMoneyForIndicator(tempVal.ToString()) + "." + afterPoint + moneyDegree + "원";
            }
            else
            {
                // Below 10,000 the full amount shows with commas and a space before 원.
                returnString = PlayerData.GetMoneyForIndicator(tempVal.ToString()) + " 원";
            }
            
        }
        else
        {
            ulong tempVal = val;
            string afterPoint = string.Empty;
            string moneyDegree = string.Empty;
            int degreeCount = 0;
            while (tempVal > 999)
            {
                afterPoint = (tempVal / 100 % 10).ToString();
                tempVal /= 1000;
                degreeCount++;
            }
            switch(degreeCount)
            {
                case 1:
                    moneyDegree = " k";
                    break;
                case 2:
                    moneyDegree = " m";
                    break;
                case 3:
                    moneyDegree = " A";
                    break;
                case 4:
                    moneyDegree = " B";
                    break;
                case 5:
                    moneyDegree = " C";
                    break;
                case 6:
                    moneyDegree = " D";
                    break;
                default:
                    break;
            }
            if (moneyDegree == string.Empty)
            {
                // Below 1,000 the amount is shown whole, without grouping.
                returnString = tempVal.ToString() + " $";
            }
            else
            {
                returnString = tempVal.ToString() + "." + afterPoint + moneyDegree + "$";
            }
        }
        return returnString;
    }
    #endregion
}
