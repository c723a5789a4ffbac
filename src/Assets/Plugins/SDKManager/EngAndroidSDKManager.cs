using System;
using LitJson;
using UnityEngine;

/// <summary>
/// The English build's bridge to its account SDK (account/guest/Facebook login, register, bind,
/// password change, store inventory). This build has no such SDK: it keeps no accounts, answers
/// no login, and shows its tips in the log.
/// </summary>
public class EngAndroidSDKManager
{
    private static EngAndroidSDKManager instance;

    /// <summary>
    /// Called with the store's payment result; without an SDK nothing calls it.
    /// </summary>
    public Action<JsonData> payCallback;

    public static EngAndroidSDKManager GetInstance()
    {
        if (instance == null)
        {
            instance = new EngAndroidSDKManager();
        }
        return instance;
    }

    /// <summary>
    /// No account was stored: both come back empty.
    /// </summary>
    public void GetLastAccount(out string account, out string password)
    {
        account = string.Empty;
        password = string.Empty;
    }

    public void ShowTip(string tip)
    {
        Debug.Log("sdk tip: " + tip);
    }

    public void CallLoginApi(string account, string password)
    {
        ShowTip("account login needs the sdk");
    }

    public void CallFastLoginApi(string deviceId)
    {
        ShowTip("guest login needs the sdk");
    }

    public void FacebookLogin()
    {
        ShowTip("facebook login needs the sdk");
    }

    public void CallRegisterApi(string account, string password)
    {
        ShowTip("register needs the sdk");
    }

    public void CallBindUserApi(string account, string password)
    {
        ShowTip("bind needs the sdk");
    }

    public void CallChgPswApi(string oldPassword, string newPassword)
    {
        ShowTip("password change needs the sdk");
    }

    public void CallLoginCallback()
    {
    }

    public void QueryInventory()
    {
    }
}
