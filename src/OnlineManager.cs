/*
 * Keeps a single persistent object that talks to the game server over HTTP through WWW coroutines.
 * It handles login and registration with a SHA-256 hex password, a date check that resets daily
 * relic rewards, and score posting with a ranking fetch every 600 seconds. It also uploads and
 * downloads PlayerData as Base64 JSON. Each public method only starts a coroutine, and results
 * land in PlayerData or in id, score, percentScore and myRank before any callback runs. Server
 * replies are compared with literal strings such as "1", "99" and "-1". loadingText must be
 * assigned, because every ranking refresh writes to it.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Security.Cryptography;
using CodeStage.AntiCheat.ObscuredTypes;

public class OnlineManager : MonoBehaviour {
    public static OnlineManager instance = null;
    public string serverAddress = "http://203.0.113.10:3000/";

    public string[] id;
    public int[] score;
    public int[] percentScore;
    public string myRank;

    public GameObject loadingText;

    private void Awake() {
        // The first instance survives scene loads and starts the ranking loop and the date check;
        // later duplicates are destroyed.
        if (instance == null) {
            DontDestroyOnLoad(gameObject);
            StartCoroutine(UpdateServerRanking());
            instance = this;
            GetDate();
        } else {
            Destroy(gameObject);
        }
    }

    IEnumerator UpdateServerRanking() {
        while (true) {
            PostAndGetScore();
            yield return new WaitForSeconds(600);
        }
    }

    public void Login(string id, string pw, UnityAction successCallback = null, UnityAction failCallback = null) {
        StartCoroutine(LoginCoroutine(id, pw, successCallback, failCallback));
    }

    IEnumerator LoginCoroutine(string id, string pw, UnityAction successCallback, UnityAction failCallback) {
        string encryptedPw = SHA256Hash(pw);
        // The password travels as its hash, and only the id is URL-escaped.
        WWW wwwUrl = new WWW(serverAddress + "login?id=" + Uri.EscapeDataString(id) + "&pw=" + encryptedPw);
        yield return wwwUrl;

        // Only the exact reply "1" counts as success and stores the id and hash. Any other reply
        // runs the fail callback if one was given.
        if (wwwUrl.text == "1") {
            PlayerData.userId = id;
            PlayerData.userPassword = encryptedPw;
            if (successCallback != null)
                successCallback();
        } else
        if (failCallback != null)
            failCallback();
    }

    public void Register(string id, string pw, UnityAction successCallback = null, UnityAction failCallback = null) {
        StartCoroutine(RegisterCoroutine(id, pw, successCallback, failCallback));
    }

    IEnumerator RegisterCoroutine(string id, string pw, UnityAction successCallback, UnityAction failCallback) {
        string encryptedPw = SHA256Hash(pw);
        // This follows the same flow as login, against the register endpoint.
        WWW wwwUrl = new WWW(serverAddress + "register?id=" + id + "&pw=" + encryptedPw);
        yield return wwwUrl;

        if (wwwUrl.text == "1") {
            PlayerData.userId = id;
            PlayerData.userPassword = encryptedPw;
            if (successCallback != null)
                successCallback();
        } else
        if (failCallback != null)
            failCallback();
    }

    public void GetDate() {
        StartCoroutine(GetDateCoroutine());
    }

    IEnumerator GetDateCoroutine() {
        WWW wwwUrl = new WWW(serverAddress + "getDate");
        yield return wwwUrl;

        int tempDate;
        // Only a parsable date later than the stored one resets rewardRelicCount to 5 and saves. A
        // failed parse or an equal or older date changes nothing.
        if (int.TryParse(wwwUrl.text, out tempDate) && tempDate > PlayerData.currentDate) {
            PlayerData.currentDate = tempDate;
            PlayerData.rewardRelicCount = 5;
            SaveManager.SaveData();
        }
    }

    public void PostAndGetScore(UnityAction callbackFunction = null) {
        StartCoroutine(PostScoreCoroutine(callbackFunction));
    }

    IEnumerator PostScoreCoroutine(UnityAction callbackFunction) {
        loadingText.GetComponent<Text>().text = "Loading.";
        // The best drill level goes to two endpoints in turn, and their replies are ignored. The
        // loading dots grow with each step.
        WWW wwwUrl = new WWW(serverAddress + "postScore?id=" + PlayerData.userId + "&score=" + PlayerData.highestDrilLevel);
        yield return wwwUrl;

        loadingText.GetComponent<Text>().text = "Loading..";
        wwwUrl = new WWW(serverAddress + "postTopScore?id=" + PlayerData.userId + "&score=" + PlayerData.highestDrilLevel);
        yield return wwwUrl;
        StartCoroutine(GetTopScoreCoroutine(callbackFunction));
    }

    IEnumerator GetTopScoreCoroutine(UnityAction callbackFunction) {
        // myRank is cleared first, so a "99" or empty reply leaves it empty and keeps the previous
        // id and score arrays.
        myRank = string.Empty;

        loadingText.GetComponent<Text>().text = "Loading...";
        WWW wwwUrl = new WWW(serverAddress + "getTopRanking?id=" + PlayerData.userId);
        yield return wwwUrl;

        loadingText.GetComponent<Text>().text = "Loading....";
        if (wwwUrl.text != "99" && wwwUrl.text != string.Empty) {
            JSONObject json = new JSONObject(wwwUrl.text);

            id = new string[json.Count];
            score = new int[json.Count];

            for (int i = 0; i < json.Count; i++) {
                string tempId = json[i]["id"].ToString();
                // A JSON string value prints with its quotes, so the first and last characters are
                // cut; for example, "\"abc\"" becomes abc.
                tempId = tempId.Substring(1, tempId.Length - 2);
                string tempScore = json[i]["score"].ToString();
                tempScore = tempScore.Substring(1, tempScore.Length - 2);

                id[i] = tempId;
                score[i] = int.Parse(tempScore);

                if (tempId.Equals(PlayerData.userId)) {
                    // The list position becomes an ordinal: 1st, 2nd and 3rd, with "th" otherwise,
                    // as in 12th.
                    myRank = (i + 1).ToString();

                    switch (myRank) {
                        case "1":
                            myRank = "1st";
                            break;
                        case "2":
                            myRank = "2nd";
                            break;
                        case "3":
                            myRank = "3rd";
                            break;
                        default:
                            myRank = myRank + "th";
                            break;
                    }
                }
            }

            // A player missing from the top list gets a percentile instead. The search walks up to
            // 99 thresholds and stops at the first one the player's best level meets. For example,
            // thresholds 500, 400 and 300 with a best of 350 stop at index 2 and give "2%". If
            // none match, the rank is the number of entries checked.
            if (myRank.Equals(string.Empty)) {
                wwwUrl = new WWW(serverAddress + "getRankingPercentages");
                yield return wwwUrl;
                percentScore = new int[99];
                JSONObject data = new JSONObject(wwwUrl.text);

                int percentRank = 0;
                while (percentRank < 99 && percentRank < data.Count) {
                    string tempScore = data[percentRank]["score"].ToString();
                    tempScore = tempScore.Substring(1, tempScore.Length - 2);

                    percentScore[percentRank] = int.Parse(tempScore);

                    if (PlayerData.highestDrilLevel >= percentScore[percentRank])
                        break;
                    percentRank++;
                }
                myRank = percentRank.ToString() + "%";
            }
        }
        // The callback runs on every path, including an empty or "99" reply.
        if (callbackFunction != null)
            callbackFunction();
    }

    public string SHA256Hash(string data) {
        var sha = new SHA256Managed();
        // The text is encoded as ASCII, so characters outside ASCII turn into '?'. Each hash byte
        // becomes two lowercase hex digits, which gives 64 characters.
        byte[] hash = sha.ComputeHash(Encoding.ASCII.GetBytes(data));
        StringBuilder stringBuilder = new StringBuilder();
        foreach (var h in hash) {
            stringBuilder.AppendFormat("{0:x2}", h);
        }

        return stringBuilder.ToString();
    }

    public void SaveCloud() {
        // Nothing is uploaded without a logged-in user id.
        if (PlayerData.userId == string.Empty || PlayerData.userId == null)
            return;

        JSONObject jsonData = new JSONObject();
        jsonData.AddField("money", PlayerData.money.ToString());
        jsonData.AddField("cristal", PlayerData.cristal.ToString());
        jsonData.AddField("drilLevel", PlayerData.drilLevel.ToString());
        jsonData.AddField("stageUnlock", PlayerData.stageUnlock.ToString());
        jsonData.AddField("unlockChapter", PlayerData.unlockChapter.ToString());
        jsonData.AddField("currentCostumeId", PlayerData.currentCostumeId.ToString());
        jsonData.AddField("currentCostumeColor", PlayerData.currentCostumeColor.ToString());
        // Indexed keys plus relicCount let LoadCoroutine rebuild the arrays and the list.
        for (int i = 0; i < PlayerData.isCostumeUnlocked.Length; i++) {
            jsonData.AddField("isCostumeUnlocked" + i.ToString(), PlayerData.isCostumeUnlocked[i].ToString());
        }

        jsonData.AddField("relicCount", PlayerData.relicList.Count.ToString());
        for (int i = 0; i < PlayerData.relicList.Count; i++) {
            jsonData.AddField("relicList" + i.ToString(), PlayerData.relicList[i].ToString());
        }
        StartCoroutine(SaveCoroutine(jsonData));
    }

    IEnumerator SaveCoroutine(JSONObject jsonData) {
        // The JSON is Base64-encoded as UTF-8, then URL-escaped because Base64 can contain '+',
        // '/' and '='. The reply is ignored.
        WWW wwwUrl = new WWW(serverAddress + "uploadSave?id=" + PlayerData.userId + "&data=" + Uri.EscapeDataString(Base64Encoding(jsonData.ToString())));

        yield return wwwUrl;
    }

    public void LoadFromCloud() {
        if (PlayerData.userId == string.Empty || PlayerData.userId == null)
            return;

        StartCoroutine(LoadCoroutine());
    }

    IEnumerator LoadCoroutine() {
        WWW wwwUrl = new WWW(serverAddress + "getSave?id=" + PlayerData.userId);
        yield return wwwUrl;

        // A reply of "-1" or an empty body means there is no cloud save, and local data stays as
        // it is.
        if (wwwUrl.text != "-1" && wwwUrl.text != string.Empty) {
            JSONObject jsonData = new JSONObject(Base64Decoding(wwwUrl.text));

            PlayerData.money = ulong.Parse(GetJsonData(jsonData, "money"));
            PlayerData.cristal = int.Parse(GetJsonData(jsonData, "cristal"));
            PlayerData.drilLevel = int.Parse(GetJsonData(jsonData, "drilLevel"));
            PlayerData.stageUnlock = int.Parse(GetJsonData(jsonData, "stageUnlock"));
            PlayerData.unlockChapter = int.Parse(GetJsonData(jsonData, "unlockChapter"));
            PlayerData.currentCostumeId = int.Parse(GetJsonData(jsonData, "currentCostumeId"));
            PlayerData.currentCostumeColor = GetJsonData(jsonData, "currentCostumeColor");
            // Only keys present in the save overwrite costume entries; the others keep their local
            // values.
            for (int i = 0; i < PlayerData.costumeCount; i++) {
                if (jsonData.HasField("isCostumeUnlocked" + i.ToString()))
                    PlayerData.isCostumeUnlocked[i] = GetJsonData(jsonData, "isCostumeUnlocked" + i.ToString());
            }
            int relicCount = int.Parse(GetJsonData(jsonData, "relicCount"));

            // The list is cleared and rebuilt from relicCount and the matching indexed keys.
            PlayerData.relicList.Clear();
            for (int i = 0; i < relicCount; i++) {
                PlayerData.relicList.Add(GetJsonData(jsonData, "relicList" + i.ToString()));
            }
        }
        // This runs whether or not a cloud save was applied.
        SaveManager.SaveData();
    }

    #region Base64 Convert
    public static string Base64Encoding(string EncodingText, Encoding oEncoding = null) {
        // Both directions default to UTF-8, so encoding and decoding match when neither is given.
        if (oEncoding == null) oEncoding = Encoding.UTF8;

        byte[] btEncodingText = oEncoding.GetBytes(EncodingText);
        return Convert.ToBase64String(btEncodingText);
    }

    public static string Base64Decoding(string DecodingText, Encoding oEncoding = null) {
        if (oEncoding == null) oEncoding = Encoding.UTF8;

        // Input that is not valid Base64 makes Convert throw a FormatException.
        byte[] btDecodingText = Convert.FromBase64String(DecodingText);
        return oEncoding.GetString(btDecodingText);
    }
    #endregion

    #region Useful functions

    public string GetJsonData(JSONObject jsonData, string _id) {
        // This cuts the quotes off a stored string value; for example, "\"120\"" becomes 120.
        string tempString = jsonData[_id].ToString();
        return tempString.Substring(1, tempString.Length - 2);
    }
    #endregion
}
