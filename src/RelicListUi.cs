/*
 * Builds the relic inventory grid from PlayerData.relicList, five items per row, and dims items
 * that don't match a chosen rank filter. UpdateList recreates every item on enable and sizes the
 * scroll content to the number of rows. It also marks, for each relic code, the highest-level item
 * as selected. LoadFilter reapplies the remembered filter, TempClearFilter undims without
 * forgetting it, and disabling the list clears it fully.
 */
using UnityEngine;
using UnityEngine.UI;

public class RelicListUi : MonoBehaviour
{
    public GameObject relicItemPrefab;
    public GameObject[] relicItems;

    public GameObject[] selectedItem;

    /// <summary>
    /// -1 means that no filter is active.
    /// </summary>
    int filterRank = -1;

    /// <summary>
    /// X positions of the five columns; rows start at y -15 and step down by 210.
    /// </summary>
    int[] itemPositionX = new int[5];
    int itemPositionY = -15;
    int itemBlankY = -210;

    private void OnEnable()
    {
        // One slot per relic code, recreated on each enable so no item from an earlier build
        // lingers.
        selectedItem = new GameObject[RelicManager.instance.relicCount];
        itemPositionX[0] = -400;
        itemPositionX[1] = -192;
        itemPositionX[2] = 15;
        itemPositionX[3] = 222;
        itemPositionX[4] = 430;
        UpdateList();
    }

    private void OnDisable()
    {
        ClearFilter();
    }

    public void LoadFilter()
    {
        // With no remembered filter nothing is recoloured, so the undimmed state left by
        // TempClearFilter stays.
        if (filterRank == -1) return;

        for (int i = 0; i < relicItems.Length; i++)
        {
            int[] _relicDetails = RelicManager.instance.GetRelicOrNull(i);

            // Element 0 is the rank being filtered on, and element 1 identifies the relic code
            // used to index selectedItem.
            if (_relicDetails[0] == filterRank)
            {
                relicItems[i].GetComponent<Image>().color = new Color(1, 1, 1);
                relicItems[i].transform.GetChild(0).GetComponent<Image>().color = new Color(1, 1, 1);
            } else
            {
                relicItems[i].GetComponent<Image>().color = new Color(0.6f, 0.6f, 0.6f);
                relicItems[i].transform.GetChild(0).GetComponent<Image>().color = new Color(0.6f, 0.6f, 0.6f);
            }
        }
    }

    public void FilterItems(int rank)
    {

        for (int i = 0; i < relicItems.Length; i++)
        {
            int[] _relicDetails = RelicManager.instance.GetRelicOrNull(i);

            if (_relicDetails[0] == rank)
            {
                relicItems[i].GetComponent<Image>().color = new Color(1, 1, 1);
                relicItems[i].transform.GetChild(0).GetComponent<Image>().color = new Color(1, 1, 1);
            }
            else
            {
                relicItems[i].GetComponent<Image>().color = new Color(0.6f, 0.6f, 0.6f);
                relicItems[i].transform.GetChild(0).GetComponent<Image>().color = new Color(0.6f, 0.6f, 0.6f);
            }
        }

        // Remembered so LoadFilter can restore the dimming after a temporary clear.
        filterRank = rank;
    }

    /// <summary>
    /// Undims every item but keeps filterRank, so LoadFilter can bring the dimming back.
    /// </summary>
    public void TempClearFilter()
    {
        for (int i = 0; i < relicItems.Length; i++)
        {
            relicItems[i].GetComponent<Image>().color = new Color(1, 1, 1);
            relicItems[i].transform.GetChild(0).GetComponent<Image>().color = new Color(1, 1, 1);
        }
    }

    public void ClearFilter()
    {
        for (int i = 0; i < relicItems.Length; i++)
        {
            relicItems[i].GetComponent<Image>().color = new Color(1, 1, 1);
            relicItems[i].transform.GetChild(0).GetComponent<Image>().color = new Color(1, 1, 1);
        }

        filterRank = -1;
    }

    public void UpdateList()
    {
        int[] existingBestRank = new int[RelicManager.instance.relicCount];
        for (int i = 0; i < existingBestRank.Length; i++)
        {
            existingBestRank[i] = -1;
        }

        // Destroy takes effect at the end of the frame, so childCount does not shrink during this
        // loop, and the new items are added after it.
        for (int i = 0; i < transform.childCount; i++)
        {
            Destroy(transform.GetChild(i).gameObject);
        }

        Vector2 _newContentSize = GetComponent<RectTransform>().sizeDelta;
        // Rows are (count - 1) / 5 + 1 with integer division, so 12 relics give 3 rows and a
        // height of 15 + 645 = 660. An empty list still yields one row, because -1 / 5 truncates
        // to 0.
        _newContentSize.y = 15 + 215 * ((PlayerData.relicList.Count - 1) / 5 + 1);
        GetComponent<RectTransform>().sizeDelta = _newContentSize;

        relicItems = new GameObject[PlayerData.relicList.Count];

        //relic item생성
        for (int i = 0; i < (PlayerData.relicList.Count - 1) / 5 + 1; i++)
        {

            //마지막줄 미만이면
            if (i + 1 != (PlayerData.relicList.Count - 1) / 5 + 1)
            {
                //상관이 없다, 5개만 생성하면 됨
                for (int j = 0; j < 5; j++)
                {
                    // Relic i*5+j goes to row i and column j; every row except the last holds five
                    // items.
                    int[] _tempdetails = RelicManager.instance.GetRelicOrNull(i * 5 + j);
                    GameObject _tempitem = Instantiate(relicItemPrefab, transform);
                    _tempitem.transform.localPosition = new Vector2(itemPositionX[j], itemPositionY + itemBlankY * i);
                    _tempitem.GetComponent<RelicItem>().SetItem(_tempdetails[0], _tempdetails[1], (i * 5 + j));

                    // Only a strictly higher level replaces the selection, so ties keep the
                    // earliest item; a tied or lower item gets child 2 shown only when it is level
                    // 7.
                    if (existingBestRank[_tempdetails[1]] < _tempdetails[0])
                    {
                        existingBestRank[_tempdetails[1]] = _tempdetails[0];
                        Debug.Log(_tempdetails[1]);
                        selectedItem[_tempdetails[1]] = _tempitem;
                    } else
                    {
                        if (_tempdetails[0] == 7) {
                            _tempitem.transform.GetChild(2).gameObject.SetActive(true);
                        }
                    }

                    relicItems[i * 5 + j] = _tempitem;
                }
            } else
            {
                //상관이 있다, 
                for (int j = 0; j < (PlayerData.relicList.Count - 1) % 5 + 1; j++)
                {
                    // The last row holds (count - 1) % 5 + 1 items, so 12 relics leave 2 and 10
                    // leave 5; an empty list gives 0 and creates nothing.
                    int[] _tempdetails = RelicManager.instance.GetRelicOrNull(i*5+j);
                    GameObject _tempitem = Instantiate(relicItemPrefab, transform);
                    _tempitem.transform.localPosition = new Vector2(itemPositionX[j], itemPositionY + itemBlankY * i);
                    _tempitem.GetComponent<RelicItem>().SetItem(_tempdetails[0], _tempdetails[1], (i*5+j));
                    if (existingBestRank[_tempdetails[1]] < _tempdetails[0])
                    {
                        existingBestRank[_tempdetails[1]] = _tempdetails[0];
                        selectedItem[_tempdetails[1]] = _tempitem;
                    } else
                    {
                        //만렙
                        if (_tempdetails[0] == 7)
                        {
                            _tempitem.transform.GetChild(2).gameObject.SetActive(true);
                        }
                    }
                    relicItems[i*5+j] = _tempitem;
                }
            }
        }

        //최대강화된 아이템 초기화 위치
        for (int i = 0; i < selectedItem.Length; i++)
        {
            // The markers go on only after all rows exist, because a later item may still replace
            // a code's selection.
            if (selectedItem[i] != null)
            {
                selectedItem[i].transform.GetChild(2).gameObject.SetActive(true);
            }
        }
    }

}
