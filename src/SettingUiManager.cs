/*
 * Switches the account settings panel between its choice, register, login and signed-in frames.
 * Register and login read the input fields and pass them to OnlineManager with success and failure
 * callbacks. On success the user frame shows PlayerData.userId and the data is saved; on failure a
 * popup opens. A non-empty stored userId skips straight to the user frame at start.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text.RegularExpressions;

public class SettingUiManager : MonoBehaviour
{
    public GameObject buttonFrame;
    public GameObject registerFrame;
    public GameObject loginFrame;
    public GameObject userFrame;
    public GameObject registerId;
    public GameObject registerPw;
    public GameObject loginId;
    public GameObject loginPw;
    public GameObject userIdText;

    private void Start()
    {
        if (!PlayerData.userId.Equals(string.Empty))
        {
            buttonFrame.SetActive(false);
            userFrame.SetActive(true);
            registerFrame.SetActive(false);
            loginFrame.SetActive(false);

            userIdText.GetComponent<Text>().text = "ID : " + PlayerData.userId;
        }
    }

    public void RegisterFrameButtonPressed()
    {
        buttonFrame.SetActive(false);
        registerFrame.SetActive(true);
    }

    public void LoginFrameButtonPressed()
    {
        buttonFrame.SetActive(false);
        loginFrame.SetActive(true);
    }

    public void RegisterButtonPressed()
    {
        string id = registerId.GetComponent<InputField>().text;
        string pw = registerPw.GetComponent<InputField>().text;

        // Ids must be at least 4 characters and use only ASCII letters and digits; the password is
        // not checked here.
        if (id.Length < 4 || !Regex.IsMatch(id, @"^[a-zA-Z0-9]*$"))
        {
            RegisterFailDueToId();
            return;
        }

        OnlineManager.instance.Register(id, pw, SignCompleted, RegisterFail);
    }

    public void LoginButtonPressed()
    {
        string id = loginId.GetComponent<InputField>().text;
        string pw = loginPw.GetComponent<InputField>().text;

        // A login failure uses the generic fail popup, unlike registration, which has its own.
        OnlineManager.instance.Login(id, pw, SignCompleted, SignFail);
    }


    public void BackButtonPressed()
    {
        registerFrame.SetActive(false);
        loginFrame.SetActive(false);
        buttonFrame.SetActive(true);
    }

    public void SignCompleted()
    {
        // buttonFrame is left as it is, since both sign-in paths already hid it when their frame
        // opened.
        userFrame.SetActive(true);
        registerFrame.SetActive(false);
        loginFrame.SetActive(false);

        // Shows PlayerData.userId as it stands at the moment the success callback runs.
        userIdText.GetComponent<Text>().text = "ID : " + PlayerData.userId;

        SaveManager.SaveData();
    }

    public void SignFail()
    {
        PopupManager.instance.Popup(objectIndex.fail, null);
    }

    public void RegisterFail()
    {
        PopupManager.instance.Popup(objectIndex.registerFail, null);
    }

    public void RegisterFailDueToId()
    {
        PopupManager.instance.Popup(objectIndex.registerFailDueToId, null);
    }
}
