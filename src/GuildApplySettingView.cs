/*
 * Edits two guild application settings: an on/off flag, shown by the "flag" child of btn_select,
 * and an integer typed into input_fight. On open, the flag is cleared, the player's guild record
 * is fetched from GuildMode by MeVo.instance.guildId, and Show copies its applyAutoFlag and
 * applyAutoData into the controls. Show falls back to off and "0" when there is no record. While
 * the user types, the input's change handler keeps the text numeric. OK parses the text as uint
 * and sends it, with the flag as a byte, through GuildControl.Request_31_74, then closes the view.
 */
using System.Collections.Generic;
using UnityEngine;
using com.game.Public.Message;
using com.game.module.test;
using com.game.vo;
using Proto;
using Com.Game.Module.Guild;
using PCustomDataType;
using com.game;

public class GuildApplySettingView : BaseView<GuildApplySettingView>
{
    Button btn_ok;
    Button btn_close;
    UIInput input_fight;
    Button btn_select;
    GameObject go_title;
    UILabel lab_title;

    Button btn_mask;
    /// <summary>
    /// Guild record cached by GetMyGuildInfo and read by Show; it is null when the lookup finds
    /// nothing, and it is cleared when the view closes.
    /// </summary>
    GuildBasicInfoMsg_31_6 myGuildInfo;

    

    public override ShowTweenType isShowTween
    {
        get
        {
            return ShowTweenType.NORMAL;
        }
    }

    protected override void Init()
    {
        base.Init();
        btn_ok = FindInChild<Button>("root/btn_ok");
        btn_close = FindInChild<Button>("root/btn_close");
        btn_mask = FindInChild<Button>("mask");

        input_fight = FindInChild<UIInput>("root/input_fight");
        // Runs on every edit. Empty text becomes "0". One leading zero is stripped per pass, so
        // "05" becomes "5". Text that is not an int, such as "abc" or a number past int range,
        // resets to "0". A negative value such as "-3" resets to "0" and shows an error.
        input_fight.onChange.Add(new EventDelegate(()=>
        {
            if (string.IsNullOrEmpty(input_fight.value))
            {
                input_fight.value = "0";
                return;
            }
            else
            {
                if(input_fight.value.Length > 1 && input_fight.value[0] == '0')
                {
                    input_fight.value = input_fight.value.Remove(0, 1);
                }
                int result = 0;
                if(int.TryParse(input_fight.value, out result))
                {
                    if (result < 0)
                    {
                        input_fight.value = "0";
                        MessageManager.ShowError("输入值必须大于等于0");
                    }
                }
                else
                {
                    input_fight.value = "0";
                    return;
                }
            }
        }));
        btn_select = FindInChild<Button>("root/btn_select");
        go_title = FindChild("root/go_title");
        lab_title = FindInChild<UILabel>("root/go_title/lab_title");
    }

    protected override void AfterInit()
    {
        base.AfterInit();
        btn_select.onClick = OnSelectBtnClick;
        // The close button and the background mask share OnClickClose, so tapping outside the
        // panel dismisses it without sending anything.
        btn_close.onClick = OnClickClose;
        btn_mask.onClick = OnClickClose;
        btn_ok.onClick = OnOKBtnClick;
    }

    protected override void HandleAfterOpenView()
    {
        base.HandleAfterOpenView();
        // The flag is cleared before the lookup; Show then sets it again from the record, or
        // leaves it off when there is none.
        SetSelectFlag(false);
        GetMyGuildInfo();
        Show();
    }

    protected override void HandleBeforeCloseView()
    {
        myGuildInfo = null;
        base.HandleBeforeCloseView();
    }

    public override void RegisterUpdateHandler()
    {
        base.RegisterUpdateHandler();
    }

    public override void CancelUpdateHandler()
    {
        base.CancelUpdateHandler();
    }

    public override void DataUpdated(object sender, int code)
    {
        base.DataUpdated(sender, code);
    }

    void Show()
    {
        // An applyAutoFlag of exactly 1 shows the flag. Any other value, or a missing record,
        // shows it off.
        SetSelectFlag(myGuildInfo != null ? myGuildInfo.other.applyAutoFlag == 1 : false);
        input_fight.value = myGuildInfo != null ? myGuildInfo.other.applyAutoData.ToString() : "0";
    }

    void GetMyGuildInfo()
    {
        myGuildInfo = Singleton<GuildMode>.Instance.GetGuildItem(MeVo.instance.guildId);
        if (myGuildInfo == null || myGuildInfo.info == null)
            return;
    }

    void SetSelectFlag(bool state)
    {
        // The toggle state is held only in the active state of the "flag" child. OnSelectBtnClick
        // and OnOKBtnClick read it back from there.
        btn_select.FindChild("flag").SetActive_EX(state);
    }

    void OnSelectBtnClick(GameObject go)
    {
        SetSelectFlag(!btn_select.FindChild("flag").activeSelf);
    }

    void OnOKBtnClick(GameObject go)
    {
        // Empty text shows a prompt and returns without sending or closing.
        if(string.IsNullOrEmpty(input_fight.value))
        {
            MessageManager.Show("请先输入筛选战力值", MessageManager.ShowType.NORMAL);
            return;
        }
        uint nedFight = 0;
        // The text is parsed as uint, so a negative value fails here and shows a message instead
        // of being sent. The flag is sent as 1 when visible and 0 otherwise.
        if(uint.TryParse(input_fight.value,out nedFight))
        {
            Com.Game.Module.Guild.GuildControl.Instance.Request_31_74(nedFight, (byte)(btn_select.FindChild("flag").activeSelf ? 1 : 0));
        }else
        {
            MessageManager.Show("数据异常", MessageManager.ShowType.NORMAL);
        }
        // The input is reset and the view closed whether or not the request went out, so a parse
        // failure also closes the view.
        input_fight.value = "0";
        CloseView();
    }
}
