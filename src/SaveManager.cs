/*
 * Loads PlayerData from the save store once per run, then writes it back every ten seconds and on
 * Escape just before quitting. MainSave carries the data both ways: its parameterless constructor
 * snapshots PlayerData for SaveGame.Save under "playerData", and its copy constructor pushes a
 * loaded snapshot back into PlayerData, falling back to an empty relic list and blank costume
 * flags when the load is null. Loading happens in Awake before
 * RelicManager.StartBySaveManagerScript, which reads the relic list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using BayatGames.SaveGameFree;
using CodeStage.AntiCheat.ObscuredTypes; //https://assetstore.unity.com/packages/tools/utilities/anti-cheat-toolkit-2014-8289 unity enginme 다시 깔 때 마다 플러그 인 필요함

public class SaveManager : MonoBehaviour
{
    public GameObject savingText;
    public GameObject SystemObject;
    /// <summary>
    /// Static, so data is loaded only once per run even if a later SaveManager becomes the
    /// instance.
    /// </summary>
    public static bool isLoaded = false;
    public static SaveManager instance;

    private void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            SaveData();
            Application.Quit();
        }
    }

    void Awake()
    {
        if (instance == null)
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
            if (!isLoaded)
            {
                LoadData();
                isLoaded = true;
            }
            StartCoroutine(AutoSaveRoutine());
        }
        else
            Destroy(this.gameObject);


        // Runs for a duplicate too, since Destroy takes effect only at the end of the frame;
        // SystemObject must be assigned on every copy.
        SystemObject.GetComponent<RelicManager>().StartBySaveManagerScript();
    }

    IEnumerator AutoSaveRoutine()
    {
        //바로 로드 전까지는 그냥 바로 저장만 해주자.
        while (true)
        {
            // The first save comes ten seconds after Awake, and saving repeats for as long as the
            // object lives.
            yield return new WaitForSeconds(10);
            StartCoroutine(TextAlpha());
            SaveData();
        }
    }

    IEnumerator TextAlpha()
    {
        // Looked up by name on every save because the scene may have changed; when nothing is
        // found, nothing is shown.
        savingText = GameObject.Find("SavedText");
        if (savingText)
        {
            Color col = savingText.GetComponent<UnityEngine.UI.Text>().color;
            col.a = 1;
            savingText.GetComponent<UnityEngine.UI.Text>().color = col;
            yield return new WaitForSeconds(1);
            // Alpha drops 0.02 per frame, so the fade takes about 50 frames after the one-second
            // hold; if the text is destroyed meanwhile, the loop keeps counting down without
            // touching it.
            while (col.a > 0)
            {
                col.a = col.a - 0.02f;
                if (savingText)
                    savingText.GetComponent<UnityEngine.UI.Text>().color = col;
                yield return null;
            }
        }
    }

    public static void SaveData()
    {
        SaveGame.Save("playerData", new MainSave());
    }

    public static void LoadData()
    {
        // The object is built only for its constructor's side effect on PlayerData.
        new MainSave(SaveGame.Load<MainSave>("playerData"));
    }

    /// <summary>
    /// Always returns outputLength entries: extra saved entries are dropped, and missing ones, or
    /// all of them when loadArray is null, get blank. Example: two saved entries and outputLength 4
    /// give those two entries and two blanks.
    /// </summary>
    public static ObscuredString[] LoadArray(ObscuredString[] loadArray, int outputLength, string blank = "")
    {
        ObscuredString[] returnArray = new ObscuredString[outputLength];
        if (loadArray != null)
        {

            for (int i = 0; i < outputLength; i++)
            {
                if (i < loadArray.Length)
                    returnArray[i] = loadArray[i];
                else
                    returnArray[i] = blank;
            }
        }
        else
        {
            for (int i = 0; i < outputLength; i++)
            {
                returnArray[i] = blank;
            }
        }

        return returnArray;
    }

    /// <summary>
    /// Null becomes an empty list, so PlayerData.relicList is never null after a load.
    /// </summary>
    public static List<T> LoadArrayAsList<T>(T[] inputArray)
    {
        if (inputArray == null)
        {
            return new List<T>();
        }
        else
        {
            List<T> returnList = new List<T>();

            for (int i = 0; i < inputArray.Length; i++)
            {
                returnList.Add(inputArray[i]);

            }
            return returnList;
        }
    }
}

public class MainSave
{
    public ObscuredULong money;
    public ObscuredInt cristal;
    public ObscuredInt drilLevel = 1;
    public ObscuredInt highestDrilLevel = 1;
    public ObscuredInt stageUnlock = 0; //지상 스테이지
    public ObscuredInt chapterUnlock = 0; //챕터 스테이지
    public ObscuredInt currentCostumeId = 0;
    public ObscuredString currentCostumeColor = "basic";
    public ObscuredString[] isCostumeUnlocked;
    public ObscuredString[] relicList;

    public string userId = string.Empty;
    public string userPassword = string.Empty;

    public ObscuredInt buyRelicUsingCoin = 1;
    public ObscuredInt currentDate = 20190221;
    public ObscuredShort rewardRelicCount = 5;

    public MainSave()
    {
        money = PlayerData.money;
        cristal = PlayerData.cristal;
        drilLevel = PlayerData.drilLevel;
        highestDrilLevel = PlayerData.highestDrilLevel;
        stageUnlock = PlayerData.stageUnlock;
        chapterUnlock = PlayerData.unlockChapter;
        currentCostumeId = PlayerData.currentCostumeId;
        currentCostumeColor = PlayerData.currentCostumeColor;
        // Shares PlayerData's array instead of copying it.
        isCostumeUnlocked = PlayerData.isCostumeUnlocked;
        // Saving also repairs a null relic list in PlayerData.
        if (PlayerData.relicList == null)
        {
            PlayerData.relicList = new List<ObscuredString>();
        }

        // A new array, so later adds and removes on the list don't change this snapshot's length
        // or order.
        relicList = new ObscuredString[PlayerData.relicList.Count];

        for (int i = 0; i < PlayerData.relicList.Count; i++)
        {
            relicList[i] = PlayerData.relicList[i];
        }

        userId = PlayerData.userId;
        userPassword = PlayerData.userPassword;
        buyRelicUsingCoin = PlayerData.buyRelicUsingCoin;
        currentDate = PlayerData.currentDate;
        rewardRelicCount = PlayerData.rewardRelicCount;
    }

    /// <summary>
    /// A non-null load overwrites every PlayerData field and resizes the costume flags to
    /// costumeCount; a null load resets only the costume flags and relic list, and other PlayerData
    /// values keep what they held.
    /// </summary>
    public MainSave(MainSave load)
    {
        if (load != null)
        {
            PlayerData.money = load.money;
            PlayerData.cristal = load.cristal;
            PlayerData.drilLevel = load.drilLevel;
            PlayerData.highestDrilLevel = load.highestDrilLevel;
            PlayerData.stageUnlock = load.stageUnlock;
            PlayerData.unlockChapter = load.chapterUnlock;
            PlayerData.currentCostumeId = load.currentCostumeId;
            PlayerData.currentCostumeColor = load.currentCostumeColor;
            PlayerData.isCostumeUnlocked = SaveManager.LoadArray(load.isCostumeUnlocked, PlayerData.costumeCount);
            PlayerData.relicList = SaveManager.LoadArrayAsList(load.relicList);
            PlayerData.userId = load.userId;
            PlayerData.userPassword = load.userPassword;
            PlayerData.buyRelicUsingCoin = load.buyRelicUsingCoin;
            PlayerData.currentDate = load.currentDate;
            PlayerData.rewardRelicCount = load.rewardRelicCount;

        }
        else
        {
            PlayerData.isCostumeUnlocked = new ObscuredString[PlayerData.costumeCount];
            for (int i = 0; i < PlayerData.isCostumeUnlocked.Length; i++)
            {
                PlayerData.isCostumeUnlocked[i] = "";
            }
            PlayerData.relicList = new List<ObscuredString>();
        }

        // Runs after either branch, so slot 0 never stays blank.
        if (PlayerData.isCostumeUnlocked[0] == "")
        {
            PlayerData.isCostumeUnlocked[0] = "b";
        }
    }
}
