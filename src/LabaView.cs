/*
 * Shows queued broadcast chat messages one at a time in a banner. AddLabaMsg appends to labaList
 * and calls ShowItem only when nothing is showing and the view is initialized; otherwise Init
 * starts the drain. ShowItem takes the oldest message, fills the label through setChatItem,
 * restarts its position tween and schedules itself again after Laba_Duration. The chain keeps
 * running until the queue is empty, and then it hides the view and clears isShowLaba.
 */
using System.Collections.Generic;
using UnityEngine;
using Com.Game.Module.Chat;
using com.game.module.test;
using com.game.vo;
using com.game.Public.UICommon;

[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class LabaView : SimpleView
{
    /// <summary>
    /// Seconds each message stays up before the timer calls ShowItem for the next one.
    /// </summary>
    public const float Laba_Duration = 8f;
    public static LabaView INSTANCE = new LabaView();
    /// <summary>
    /// 喇叭完成展示的时候要把该字段变为false 才允许执行下一句
    /// </summary>
    public bool isShowLaba = false;
    private GameObject msg;
    private UISprite TipIcon;
    /// <summary>
    /// Pending messages in arrival order; index 0 is shown next and is removed when shown.
    /// </summary>
    public List<ChatVo> labaList = new List<ChatVo>();
    public override ViewLayer layerType
    {
        get
        {
            return ViewLayer.NoneLayer;
        }
    }
    protected override void Init()
    {
        msg = FindInChild<Transform>("view/zy").gameObject;
        ShowItem();
    }

    public void AddLabaMsg(ChatVo recChat)
    {
        labaList.Add(recChat);
        
        // While a message is showing, the running timer chain will pick this one up, so calling
        // ShowItem here would start a second chain.
        if (!isShowLaba && isInit)
        {
            ShowItem();
        }
    }

    private void ShowItem()
    {
        if (labaList.Count == 0)
        {
            Hide();
            isShowLaba = false;

            return;
        }
        isShowLaba = true;
        Show();
        ChatVo recChat = labaList[0];
        labaList.RemoveAt(0);
        setChatItem(msg, recChat);
        UILabel content = msg.transform.Find("content").GetComponent<UILabel>();
        TweenPosition position = content.GetComponent<TweenPosition>();
        position.Begin();
        vp_Timer.In(Laba_Duration, new vp_Timer.Callback(ShowItem));
    }

    public void setChatItem(GameObject msg, ChatVo recChat)
    {
        UILabel content = NGUITools.FindInChild<UILabel>(msg, "content");
        for (int i = 0; i < content.transform.childCount; i++)
        {
            content.transform.GetChild(i).gameObject.SetActive(false);
        }

        string txt = string.Empty;
        // A sender id of 1 or a positive roll suppresses the VIP icon below.
        bool syetem = (1 == recChat.senderId);
        bool isRoell = (recChat.roll > 0);
        bool isSelf = recChat.senderId == MeVo.instance.Id;
        string vipIcon = string.Empty;

        if (!syetem && !isRoell && recChat.senderVip > 0)
        {
            vipIcon = " " + UIUtils.GetVipString(recChat.senderVip, false) + " ";
        }

        txt += vipIcon;
        string senderTxt = string.Empty;

        if (!string.IsNullOrEmpty(recChat.senderName))
        {
            senderTxt = string.Format(isSelf ? recChat.senderName : "[[/b]" + recChat.senderName + "]");
            senderTxt += "：";
        }

        txt += senderTxt;
        content.text = txt;

        // Voice messages, with soundLen above 0, get three leading spaces before the text.
        content.text += string.Format("[FFFFFF]{0}[-]", recChat.soundLen <= 0 ? recChat.content : "   " + recChat.content);

        Singleton<ChatView>.Instance.ShowEmotion(content, content.processedText, false);
    }
}
