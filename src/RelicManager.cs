/*
 * Keeps the player's relics as "level/code" strings in PlayerData.relicList and turns them into
 * one bonus value per code in relicEffects. The WithSort methods parse the list into integer
 * pairs, quicksort them by level and then by code, write them back in descending order and rebuild
 * relicEffects; AddRelic and the RemoveRelic overloads change the list without touching order or
 * effects. Gacha draws a level from cumulative odds and a code uniformly. StartBySaveManagerScript
 * rebuilds effects straight away, so PlayerData.relicList must already be loaded when it runs.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using CodeStage.AntiCheat.ObscuredTypes;

public class RelicManager : MonoBehaviour
{
    /// <summary>
    /// Set by the first StartBySaveManagerScript call; Gacha reads relicCount through it, so it
    /// must be set before any roll.
    /// </summary>
    public static RelicManager instance;

    public ulong[] relicEffects; //00은 mp, 01은 연료, 10은 적재량, 11은 드릴 속도. 격변에서는 11을 히트맨 타이머로 사용. 격변에서 11번 드릴 속도, 001번 억지 성장(26층부터 드릴 칼날 성능 표준 설정. 마력 부스트 드릴 2개분 능력)
    /// <summary>
    /// Indexed directly by relic level, so valid levels run from 0 to 7.
    /// </summary>
    public ulong[] relicBonusConstant; //수치들
    public int relicCount = 3;

    public void StartBySaveManagerScript()
    {
        relicBonusConstant = new ulong[] { 2, 6, 15, 40, 100, 200, 500, 1000 };
        relicEffects = new ulong[relicCount];
        UpdateRelicEffects();

        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
            Destroy(gameObject);
    }

    public void UpdateRelicEffects() //같은 종류의 유물인 경우 최대의 성능을 발휘하며, 격변 유물이 2개이상 있는 경우 해당 효과가 2배
    {
        //처리 방식: 같은 종류의 유물인 경우는 최대 성능 적용. 격변은 같은 종류 유뭄이라도 중첩됨.
        
        for (int i = 0; i < relicCount; i++)
        {
            // Effects restart from zero on every call, so the result depends only on the current
            // list, never on earlier calls.
            relicEffects[i] = 0;
        }

        for (int i = 0; i < PlayerData.relicList.Count; i++)
        {
            int[] currentRelic = GetRelicOrNull(i);
            if (currentRelic == null)
                continue;

            // Worked cases for one code: levels 2 then 5 give max(15, 200) = 200; two level-3
            // relics stay at 40; two level-7 relics give 1000 + 1000 = 2000, since only a bonus
            // equal to the table's last entry is added on top. A code of relicCount or more, or a
            // level past the table, throws IndexOutOfRangeException.
            if (relicEffects[currentRelic[1]] < relicBonusConstant[currentRelic[0]])
                relicEffects[currentRelic[1]] = relicBonusConstant[currentRelic[0]];
            else if(relicBonusConstant[currentRelic[0]] == relicBonusConstant[relicBonusConstant.Length - 1])
                relicEffects[currentRelic[1]] += relicBonusConstant[currentRelic[0]];
        }
    }

    /// <summary>
    /// Odds are summed in order against one roll in [0, 1]; the first level whose running total
    /// reaches the roll wins. Example: {0.6, 0.3, 0.1} with roll 0.75 gives 0.6, then 0.9 ≥ 0.75,
    /// so level 1. If the odds never reach the roll, lowestLevel is returned. The integer
    /// Random.Range excludes its upper bound, so the code is 0 to relicCount - 1.
    /// </summary>
    public int[] Gacha(float[] percentages, int lowestLevel) //one way table. percentages를 필요한 비율 대입, lowestLevel는 하락한 level
    {
        int[] rolledRelicInformation = new int[2]; // 0번 인덱스 level, 1번 인덱스 relic code
        float rolledValue = Random.Range(0f, 1f);
        float arrayValue = 0;

        for (int i = 0; i < percentages.Length; i++) //다른 종류의 유물중에서의 확률은 같으므로, 레벨별 비율만 있으면 된다.
        {
            arrayValue += percentages[i];
            if(arrayValue >= rolledValue)
            {
                rolledRelicInformation[0] = i;
                rolledRelicInformation[1] = Random.Range(0, instance.relicCount);
                return rolledRelicInformation;
            }
        }

        rolledRelicInformation[0] = lowestLevel;
        rolledRelicInformation[1] = Random.Range(0, instance.relicCount);

        return rolledRelicInformation;
    }

    /// <summary>
    /// Effects stay as they were until UpdateRelicEffects or QuickSortRelic runs.
    /// </summary>
    public void AddRelic(int level, int relicCode) //레벨, 코드
    {
        PlayerData.relicList.Add(level.ToString()+"/"+relicCode.ToString());
    }

    public void AddRelicWithSort(int level, int relicCode) //레벨, 코드
    {
        PlayerData.relicList.Add(level.ToString()+"/"+relicCode.ToString());
        QuickSortRelic();
    }

    public void RemoveRelic(int level, int relicCode) //레벨, 코드
    {
        // Only the first exact match is removed; with no match IndexOf gives -1 and RemoveAt
        // throws ArgumentOutOfRangeException.
        string relicKey = level.ToString() + "/" + relicCode.ToString();
        PlayerData.relicList.RemoveAt(PlayerData.relicList.IndexOf(relicKey));
    }

    public void RemoveRelic(int index)
    {
        PlayerData.relicList.RemoveAt(index);
    }

    public void RemoveRelicWithSort(int index)
    {
        RemoveRelic(index);
        QuickSortRelic();
    }

    public void RemoveRelicWithSort(int level, int relicCode)
    {
        RemoveRelic(level,relicCode);
        QuickSortRelic();
    } 

    /// <summary>
    /// Splits at the first "/", so "3/1" gives [3, 1]; null only past the end, while a negative
    /// index or non-numeric text throws.
    /// </summary>
    public int[] GetRelicOrNull(int index) //0번 인덱스 level, 1번 인덱스 relic code
    {
        if (index >= PlayerData.relicList.Count)
            return null;

        int[] returnValue = new int[2];
        string s = PlayerData.relicList[index];
        returnValue[0] = System.Convert.ToInt32(s.Substring(0,s.IndexOf("/")));
        returnValue[1] = System.Convert.ToInt32(s.Substring(s.IndexOf("/")+1));

        return returnValue;
    }

    /// <summary>
    /// Result is level descending, then code descending, followed by an effects rebuild. Example:
    /// "1/2", "3/0", "1/0" become "3/0", "1/2", "1/0".
    /// </summary>
    public void QuickSortRelic()
    {
        List<ObscuredString> inputArray = PlayerData.relicList;

        // Nothing to sort, but the effects are still rebuilt for the relic added or removed.
        if (inputArray.Count <= 1)
        {
            UpdateRelicEffects();
            return;
        }

        int[,] sortedInputArray = new int[inputArray.Count, 2]; //레벨, 드릴번호를 스트링으로 변환해서 저장하기 compareTo에서 잘못된 값 반환됨, 어쩔 수 없이 따로 저장함.
        for (int i = 0; i < inputArray.Count; i++)
        {
            int[] temp = GetRelicOrNull(i);
            sortedInputArray[i, 0] = temp[0];
            sortedInputArray[i, 1] = temp[1];
        }

        // Sorting by level first leaves rows of equal level in contiguous runs for the code pass
        // below.
        SortByRank(sortedInputArray, 0, sortedInputArray.GetLength(0) - 1);

        int firstNum = sortedInputArray[0,0];
        int beforeIndex = 0;

        // When the level changes at row j, the run beforeIndex..j-1 has ended and is sorted by
        // code; a one-row run returns at once.
        for (int j = 1; j < sortedInputArray.GetLength(0); j++)
        {
            if (firstNum != sortedInputArray[j,0])
            {
                SortByRelic(sortedInputArray, beforeIndex, j-1);
                firstNum = sortedInputArray[j, 0];
                beforeIndex = j;
            }
        }
        // The last run is never followed by a level change, so it is sorted here.
        SortByRelic(sortedInputArray, beforeIndex, sortedInputArray.GetLength(0) - 1);

        PlayerData.relicList.Clear();

        for(int i=0; i< sortedInputArray.GetLength(0); i++)
        {
            // Reading the ascending array from its end stores the list in descending order.
            string s = sortedInputArray[(sortedInputArray.GetLength(0)-1)-i, 0].ToString() + "/" + sortedInputArray[(sortedInputArray.GetLength(0) - 1) - i, 1].ToString();
            PlayerData.relicList.Add(s);
        }
        UpdateRelicEffects();
    }

    /// <summary>
    /// Quicksort on the code column over an inclusive range; the checks before each recursive call
    /// keep every range non-empty, so startIndex == endIndex is the only base case needed.
    /// </summary>
    private void SortByRelic(int[,] inputArray, int startIndex, int endIndex)
    {
        if (startIndex == endIndex)
        {
            return;
        }

        int splitPointIndex = PartitionByRelic(inputArray, startIndex, endIndex);

        if (splitPointIndex > startIndex)
        {
            SortByRelic(inputArray, startIndex, splitPointIndex - 1);
        }
        if (splitPointIndex < endIndex)
        {
            SortByRelic(inputArray, splitPointIndex + 1, endIndex);
        }
    }

    /// <summary>
    /// Uses the first row's code as pivot and moves both columns together so each level stays with
    /// its code. The left index skips codes ≤ pivot, the right skips codes ≥ pivot, and a pair out
    /// of place on both sides is swapped, after which both move on the next step.
    /// </summary>
    private int PartitionByRelic(int[,] inputArray, int startIndex, int endIndex)
    {
        int splitPoint;
        int[] tempRelic = new int[2];

        int leftItemIndex = startIndex + 1;
        int rightItemIndex = endIndex;

        splitPoint = inputArray[startIndex, 1];

        int loopCount = 0;

        while (leftItemIndex <= rightItemIndex) // keep track of the number of steps
        {
            bool leftItemNoMatch = false, rightItemNoMatch = false;

            if (inputArray[leftItemIndex, 1] <= splitPoint)
                leftItemNoMatch = true;

            if (inputArray[rightItemIndex, 1] >= splitPoint)
                rightItemNoMatch = true;

            if (!leftItemNoMatch && !rightItemNoMatch)
            {
                tempRelic[0] = inputArray[leftItemIndex, 0];
                tempRelic[1] = inputArray[leftItemIndex, 1];

                inputArray[leftItemIndex, 0] = inputArray[rightItemIndex, 0];
                inputArray[leftItemIndex, 1] = inputArray[rightItemIndex, 1];

                inputArray[rightItemIndex, 0] = tempRelic[0];
                inputArray[rightItemIndex, 1] = tempRelic[1];

            }
            else
            {
                if (leftItemNoMatch)
                {
                    leftItemIndex++;
                }
                if (rightItemNoMatch)
                {
                    rightItemIndex--;
                }
            }

            loopCount++;
            // Every step moves an index or swaps before moving both, so a partition ends well within
            // as many steps as the array holds numbers; the loop stops there whatever its state.
            if (loopCount >= inputArray.Length)
                break;
        }

        // The pivot goes to the last row of the lower part; if no row is smaller, rightItemIndex
        // has come down to startIndex and the pivot stays where it is.
        if (rightItemIndex > startIndex)
        {
            tempRelic[0] = inputArray[rightItemIndex, 0];
            tempRelic[1] = inputArray[rightItemIndex, 1];

            inputArray[rightItemIndex, 0] = inputArray[startIndex, 0];
            inputArray[rightItemIndex, 1] = inputArray[startIndex, 1];

            inputArray[startIndex, 0] = tempRelic[0];
            inputArray[startIndex, 1] = tempRelic[1];
        }
        else
        {
            rightItemIndex = startIndex;
        }

        return rightItemIndex;
    }

    private void SortByRank(int[,] inputArray, int startIndex, int endIndex)
    {
        if (startIndex == endIndex)
        {
            return;
        }

        int splitPointIndex = PartitionByRank(inputArray, startIndex, endIndex);

        if (splitPointIndex > startIndex)
        {
            SortByRank(inputArray, startIndex, splitPointIndex - 1);
        }
        if (splitPointIndex < endIndex)
        {
            SortByRank(inputArray, splitPointIndex + 1, endIndex);
        }
    }

    /// <summary>
    /// Same scheme on the level column. Example: levels 3,5,1,4,2 with pivot 3: 5 and 2 swap to
    /// 3,2,1,4,5, the indexes cross with right on row 2, the pivot swaps there to give 1,2,3,4,5,
    /// and 2 is returned.
    /// </summary>
    private int PartitionByRank(int[,] inputArray, int startIndex, int endIndex)
    {
        int splitPoint;
        int[] tempRelic = new int[2];

        int leftItemIndex = startIndex + 1;
        int rightItemIndex = endIndex;

        splitPoint = inputArray[startIndex,0];

        int loopCount = 0;

        while (leftItemIndex <= rightItemIndex) // keep track of the number of steps
        {
            bool leftItemNoMatch = false, rightItemNoMatch = false;

            if (inputArray[leftItemIndex, 0] <= splitPoint)
                leftItemNoMatch = true;

            if (inputArray[rightItemIndex, 0] >= splitPoint)
                rightItemNoMatch = true;

            if (!leftItemNoMatch && !rightItemNoMatch)
            {
                tempRelic[0] = inputArray[leftItemIndex, 0];
                tempRelic[1] = inputArray[leftItemIndex, 1];

                inputArray[leftItemIndex, 0] = inputArray[rightItemIndex, 0];
                inputArray[leftItemIndex, 1] = inputArray[rightItemIndex, 1];

                inputArray[rightItemIndex, 0] = tempRelic[0];
                inputArray[rightItemIndex, 1] = tempRelic[1];

            }
            else
            {
                if (leftItemNoMatch)
                {
                    leftItemIndex++;
                }
                if (rightItemNoMatch)
                {
                    rightItemIndex--;
                }
            }

            loopCount++;
            if (loopCount >= inputArray.Length)
                break;
        }

        if (rightItemIndex > startIndex)
        {
            tempRelic[0] = inputArray[rightItemIndex, 0];
            tempRelic[1] = inputArray[rightItemIndex, 1];

            inputArray[rightItemIndex, 0] = inputArray[startIndex, 0];
            inputArray[rightItemIndex, 1] = inputArray[startIndex, 1];

            inputArray[startIndex, 0] = tempRelic[0];
            inputArray[startIndex, 1] = tempRelic[1];
        }
        else
        {
            rightItemIndex = startIndex;
        }

        return rightItemIndex;
    }
}
