/*
 * Turns a server error code into feedback for the player. Code 5 shows a confirm alert whose
 * callback closes all views and opens UI guide 41. Codes 4 and 83 open a get-goods guide with
 * different ids. Any other code is looked up in the error table and shown as a message, with a
 * fallback text naming the code when no entry exists. Int codes are narrowed to ushort first, and
 * strings go straight to the message display.
 */
using System.Globalization;
using com.game.data;
using com.game.Public.Confirm;
using com.game.manager;
using com.game.module.test;
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.Role.Goods;

namespace com.game.Public.Message
{
    public class ErrorCodeManager
    {
        public const ushort ErrorCodeNoDaim = 5;
        public const ushort ErrorCodeGold = 4;
        public const ushort ErrorGold = 83;

        public ErrorCodeManager()
        {
        }

        public static void ShowError(ushort errorCode)
        {
            if (errorCode == ErrorCodeNoDaim)
            {
                //没有找零
                ConfirmMgr.Instance.ShowCommonAlert(LanguageManager.GetWord("ErrorCodeManager_100"), "BUY_VIGOUR", () =>
                {
                    //去获得兑换更多
                    com.game.module.test.ViewManager.CloseAllView();
                    // Runs only when the alert invokes this callback: all views are closed first,
                    // then guide 41 opens.
                    UIGuideConst.openByUIGuideID(41);
                }, LanguageManager.GetWord("ErrorCodeManager_200"), null, LanguageManager.GetWord("ErrorCodeManager_300"),0,null);
            }
            else if (errorCode == ErrorCodeGold)
            {
                Singleton<GoodsGuideToGetView>.Instance.OpenTheView(900003);
            }
            else if (errorCode == ErrorGold)
            {
                Singleton<GoodsGuideToGetView>.Instance.OpenTheView(900023);
            }
            else
            {
                // The ushort becomes a uint through invariant-culture text, so 1203 turns into
                // "1203" and then into 1203u.
                SysErrorCodeVo vo = BaseDataMgr.instance.GetErrorCodeVo(
                    uint.Parse(errorCode.ToString(CultureInfo.InvariantCulture)));
                
                string str = string.Empty;
                if (vo == null)
                {
                    str = string.Format("Errorcode {0} is not defined", errorCode);
                    
                }
                else
                {
                    str = vo.desc;
                }

                MessageManager.ShowError(str);
            }


        }
        /// <summary>
        /// The cast keeps only the low 16 bits, so 65541 becomes 5 and shows the code-5 alert, and
        /// -1 becomes 65535.
        /// </summary>
        public static void ShowError(int errorCode) { ShowError((ushort)errorCode); }
        public static void ShowError(string result)
        {
            MessageManager.ShowError(result);
        }

        /// <summary>
        /// 通过错误代码得到错误描述
        /// </summary>
        /// <param name="errorCode"></param>
        /// <returns>返回错误描述</returns>
        public static string GetErrorDesc(ushort errorCode)
        {
            SysErrorCodeVo vo = BaseDataMgr.instance.GetErrorCodeVo(
               uint.Parse(errorCode.ToString(CultureInfo.InvariantCulture)));
     
            // Unlike ShowError, an unknown code gives an empty string rather than a fallback text,
            // so callers must handle the empty result.
            if (vo == null)
            {
                return string.Empty;
            }
            return vo.desc;
        }
    }
}
