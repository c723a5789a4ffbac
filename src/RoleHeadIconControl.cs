/*
 * Sends the head icon requests of protocol module 11 to the game server and handles their four
 * replies, which NetListener registers against command ids 2820 to 2823. Each request builds a
 * stream with a Module_11 writer and sends it over AppNet.gameNet. Each handler reads its message
 * from the incoming stream and acts only on code 0; any other code goes to
 * ErrorCodeManager.ShowError. The list, activation and activatable replies update
 * RoleHeadIconModel. The use-icon reply writes into MeVo and raises RoleMode events.
 */
using Com.Game.Module.Role;
using Proto;
using System.IO;
using UnityEngine;
using com.game;
using com.game.module.test;
using com.game.vo;
using com.game.Public.Message;

/// <summary>
/// 自定义形象管理
/// </summary>
[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class RoleHeadIconControl : BaseControl<RoleHeadIconControl>
{
    protected override void NetListener()
    {
        base.NetListener();
        // The handlers only run after these registrations, so NetListener must have been called
        // before any reply arrives.
        AppNet.main.addCMD(2820u, Fun_11_4);       //11-4 设置自定义形象
        AppNet.main.addCMD(2821u, Func_11_5);        //11-5 获取所有头像 返回头像列表数据
        AppNet.main.addCMD(2822u, Func_11_6);  //11-6 激活形象返回
        AppNet.main.addCMD(2823u, Func_11_7);   //11-7 可激活头像推送
    }

    #region 使用自定义形象 自定义头像
    /// <summary>
    /// 请求使用自定义头像
    /// </summary>
    /// <param name="icon"></param>
    public void RequestUseCustomHeadIcon(uint icon)
    {
        // The icon id goes out as its decimal string, so 1005 is sent as "1005".
        MemoryStream stream = Module_11.write_11_4(icon.ToString());
        AppNet.gameNet.send(stream);
    }
    /// <summary>
    /// 返回使用自定义头像 11-4
    /// </summary>
    /// <param name="data"></param>
    private void Fun_11_4(com.net.interfaces.INetData data)
    {
        SettingCustomIconMsg_11_4 msg = new SettingCustomIconMsg_11_4();
        msg.read(data.GetMemoryStream());
        Debug.Log("服务端11-4返回" + msg.code);
        if (msg.code == 0)
        {
            // A success reply with an empty customIcon changes no state and raises no event.
            if (!string.IsNullOrEmpty(msg.customIcon))
            {
                string channel = LanguageManager.GetWord("RoleControl_1300");
                // MeVo is updated before the RoleMode events, so a listener such as
                // RoleHeadSelectView already reads the new custom_icon when Update_AVATAR_UPLOAD
                // reaches it.
                MeVo.instance.icon_state = 3;
                MeVo.instance.custom_icon = msg.customIcon;
                MeVo.instance.MyHeadIconPass = true;
                MeVo.instance.isShowSq = false;
                // Update_AVATAR_UPLOAD is raised twice, first with a null parameter and then
                // without one.
                RoleMode.Instance.DataUpdateWithParam(RoleMode.Instance.Update_AVATAR_UPLOAD, null);
                RoleMode.Instance.DataUpdate(RoleMode.Instance.Update_AVATAR_UPLOAD);
                if (!string.IsNullOrEmpty(MeVo.instance.custom_icon))
                {
                    // UPDATE_AVATAR_IMAGE carries the player's own id as a string.
                    RoleMode.Instance.DataUpdateWithParam(RoleMode.Instance.UPDATE_AVATAR_IMAGE, MeVo.instance.Id.ToString());
                }
            }
        }
        else
        {
            ErrorCodeManager.ShowError(msg.code);
        }
        return;
    }
    #endregion

    #region 形象信息 
    public void RequestCustomHeadIconList()
    {
        MemoryStream stream = Module_11.write_11_5();
        AppNet.gameNet.send(stream);
    }
    /// <summary>
    /// 获取自定义头像列表
    /// </summary>
    /// <param name="receiveData"></param>
    private void Func_11_5(com.net.interfaces.INetData receiveData)
    {
        SettingHeadInfoMsg_11_5 msg = new SettingHeadInfoMsg_11_5();
        msg.read(receiveData.GetMemoryStream());
        if (msg.code == 0)
        {
            // The whole message is handed over, and the model keeps it as its current list.
            RoleHeadIconModel.Instance.UpdateHeadIconInfoList(msg);
        }
        else
        {
            ErrorCodeManager.ShowError(msg.code);
        }
        return;
    }
    #endregion

    #region 激活头像
    /// <summary>
    /// 激活头像
    /// </summary>
    /// <param name="customIconId"></param>
    public void RequestFireCustomHeadIcon(ushort customIconId)
    {
        MemoryStream stream = Module_11.write_11_6(customIconId);
        AppNet.gameNet.send(stream);
    }
    /// <summary>
    /// 激活头像返回
    /// </summary>
    /// <param name="receiveData"></param>
    private void Func_11_6(com.net.interfaces.INetData receiveData)
    {
        SettingActivationCustomIconMsg_11_6 msg = new SettingActivationCustomIconMsg_11_6();
        msg.read(receiveData.GetMemoryStream());
        if (msg.code == 0)
        {
            // The model sets this entry's isActivation to 1 and shows the success message.
            RoleHeadIconModel.Instance.UpdateFireOKHeadIcon(msg.customIconId);
        }
        else
        {
            ErrorCodeManager.ShowError(msg.code);
        }
        return;
    }
    /// <summary>
    /// 激活状态推送 
    /// </summary>
    /// <param name="receiveData"></param>
    private void Func_11_7(com.net.interfaces.INetData receiveData)
    {
        SettingPushHairMsg_11_7 msg = new SettingPushHairMsg_11_7();
        msg.read(receiveData.GetMemoryStream());
        if (msg.code == 0)
        {
            // The model sets this entry's isActivation to 2, which can turn ShowTips on.
            RoleHeadIconModel.Instance.UpdateCanFireHeadIcon(msg.customIconId);
        }
        else
        {
            ErrorCodeManager.ShowError(msg.code);
        }
        return;
    }
    #endregion
}
