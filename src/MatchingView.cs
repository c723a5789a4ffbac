/*
 * A top-layer view, destroyed on close, that shows a localized waiting text followed by a cycling
 * row of dots and offers a cancel button. Callers open it through OpenView(callback), and pressing
 * cancel only invokes that callback, so the view itself does not close on cancel. While its
 * handlers are registered, it listens to MapMode's dataUpdated event and closes itself when code
 * 40000 arrives.
 */
using UnityEngine;
using System;
using XLua;
using com.game.module.map;
using com.game.module.test;

[Hotfix(HotfixFlag.Stateless)]
public class MatchingView : BaseView<MatchingView>
{
    //请求匹配协议过程中的界面提示
    public override string url
    {
        get
        {
            return ConfigMgr.UIAssestsPath + "Public/MatchingView.assetbundle";
        }
    }

    public override bool isDestroy
    {
        get
        {
            return true;
        }
    }

    public override ViewLayer layerType
    {
        get
        {
            return ViewLayer.TopUILabyer;
        }
    }

    private Button btnCancel;
    private UILabel matchTime;
    public System.Action CancelMatchCallBack;
    /// <summary>
    /// Time.time at which Update next refreshes the label; it starts at 0, so the first Update
    /// refreshes at once.
    /// </summary>
    private float nextTime;
    private float nextShowTipsTime;
    public string content = LanguageManager.GetWord("MatchingView_100");

    public override void CloseView()
    {
        base.CloseView();
    }

    private string _cancelText = LanguageManager.GetWord("MatchingView_200");
    public string cancelText
    {
        get
        {
            return _cancelText;
        }
        set
        {
            // The text is kept even before Init has found the button, and Init applies it later;
            // the check skips the label until then.
            _cancelText = value;
            if (btnCancel)
            {
                btnCancel.label.text = value;
            }
        }
    }

    protected override void Init()
    {
        btnCancel = FindInChild<Button>("btn_cel");
        btnCancel.onClick = CancelMatch;
        btnCancel.label.text = cancelText;
        matchTime = FindInChild<UILabel>("time");
    }

    public override void Update()
    {
        if (Time.time > nextTime)
        {
            nextTime = Time.time + 0.5f;
            string temp = content;
            // The dot count cycles from 0 to 3 with whole seconds: at Time.time 6.7, (int)6.7 % 4
            // = 2, giving content plus two dots. Refreshes come every 0.5 s, so each count holds
            // for two refreshes.
            int cnt = (int)Time.time % 4;
            for (int i = 0; i < cnt; i++)
            {
                temp += ".";
            }
            matchTime.text = temp;
        }
    }

    public void OpenView(System.Action callBack)
    {
        // The callback is stored before opening so the cancel button has something to call; a
        // later OpenView(callback) replaces it.
        CancelMatchCallBack = callBack;
        OpenView();
    }

    public void CancelMatch(GameObject go)
    {
        if (CancelMatchCallBack != null)
        {
            CancelMatchCallBack();
        }
    }

    public override void RegisterUpdateHandler()
    {
        Singleton<MapMode>.Instance.dataUpdated += DataUpdated;
    }

    public override void CancelUpdateHandler()
    {
        Singleton<MapMode>.Instance.dataUpdated -= DataUpdated;
    }

    public override void DataUpdated(object sender, int code)
    {
        switch (code)
        {
            case 40000:
                // 匹配房间成功
                CloseView();
                break;
        }
    }

}
