using System;
using LitJson;
using UnityEngine;

namespace com.game.Main
{
    /// <summary>
    /// The game's bridge to the platform SDK (sign-in, user centre, payment, sharing, role
    /// reports). This build has no SDK: the account is typed on the login screen, so the calls
    /// only log what would have gone to the SDK.
    /// </summary>
    public class MySDKManager
    {
        public static string SDKType = Assets.Plugins.SDKManager.SDKType.GetValue();

        /// <summary>
        /// Called with the SDK's payment result (retCode "0" is paid); SDKPay here only ever
        /// reports a purchase as not paid.
        /// </summary>
        public static Action<JsonData> payCallback;

        /// <summary>
        /// There is no store to take the money, so no purchase is paid: the answer to payCallback
        /// is a failure code with nothing saved, and nothing is granted.
        /// </summary>
        public static void SDKPay(Assets.Plugins.SDKManager.SDKPayData data)
        {
            Debug.Log("sdk: pay " + data.productId + " " + data.amount + " not paid (no sdk)");
            if (payCallback != null)
            {
                JsonData result = new JsonData();
                result["retCode"] = "-1";
                result["saveNum"] = "0";
                payCallback(result);
            }
        }

        public static void SDKLogout()
        {
            Debug.Log("sdk: logout (no sdk)");
        }

        public static void SDKUserCenter()
        {
            Debug.Log("sdk: user centre (no sdk)");
        }

        public static void SDKEnterScene(string roleInfo)
        {
            Debug.Log("sdk: enter scene " + roleInfo);
        }

        public static void SDKRoleUpgrade(string roleInfo)
        {
            Debug.Log("sdk: role upgrade " + roleInfo);
        }

        public static void SDKUploadScore(string type, string score)
        {
            Debug.Log("sdk: score " + type + " " + score);
        }

        public static void SetGoodsCode(string goods)
        {
        }

        public static void PayFeedback(string info)
        {
            Debug.Log("sdk: pay feedback " + info);
        }

        public static void extFunc(string func, string param)
        {
            Debug.Log("sdk: " + func + " " + param);
        }

        public static void FacebookShare(string title, string imageUrl, string link)
        {
            Debug.Log("sdk: share " + title + " " + link);
        }
    }
}
