/*
 * Opens a rules list window for a guide id passed as the open parameter. It reads that id's rules2
 * text from config and shows one numbered row per entry. Entries are separated by '#', and each
 * holds a title and a body separated by '@'.
 */
using UnityEngine;
using System;
using Com.Game.Module;
using com.game.manager;
using com.game.module.test;
using com.game.data;


public class Rules_1_View : BaseView<Rules_1_View>
{
    private GameObject go_title;
    private UILabel lab_title;
    private Button btn_close;
    private GameObject go_bg;

    private GameObject temp_;
    private UIScrollView sv_;
    private UITable tab_;
    private uint id;
    private string[] contents;
    
    public override string url
    {
        get
        {
            return "UI/Rules/Rules_1_View.assetbundle";
        }
    }

    public override ShowTweenType isShowTween
    {
        get
        {
            return ShowTweenType.NORMAL;
        }
    }

    public override bool IsCloseCantrol
    {
        get
        {
            return false;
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
            return ViewLayer.MiddleLayer;
        }
    }


    protected override void Init()
    {
        base.Init();        
        go_title = FindChild("go_title");
        lab_title = FindInChild<UILabel>("go_title/lab_title");
        btn_close = FindInChild<Button>("btn_close");
        go_bg = FindChild("go_bg");

        temp_ = FindChild("temp_");
        sv_ = FindInChild<UIScrollView>("list/sv_");
        tab_ = FindInChild<UITable>("list/sv_/tab_");

    }

    protected override void AfterInit()
    {
        base.AfterInit();
        btn_close.onClick = OnClickClose;
    }

    public override void OpenView(object param)
    {
        // The parameter's string form must parse as a uint, otherwise uint.Parse throws; null
        // selects id 0.
        id = param != null ? uint.Parse(param.ToString()) : 0;
        base.OpenView(param);
    }

    protected override void HandleAfterOpenView()
    {
        base.HandleAfterOpenView();
        Show();
    }

    private void Show()
    {
        SysGuideLimitVo _data = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>(id);
        // Example: "A@x#B@y" gives two rows, numbered 1 and 2, with titles A and B and bodies x
        // and y.
        if (_data != null)
            contents = _data.rules2.Split('#');

        // Recycling first clears the rows from the previous open; the loader then builds one row
        // per entry from the temp_ template.
        tab_.gameObject.RecycleGFLoader();
        tab_.gameObject.BuildGFLoader(temp_, contents != null ? contents.Length : 0, 0, 1, OnItemShow).Boot(false);
    }

    private void OnItemShow(GameObject go, int index, int fristIndex, bool reppsition)
    {
        if (contents != null && contents.Length > index)
        {
            // Each entry needs an '@', since ss[1] is out of range without one.
            string[] ss = contents[index].Split('@');
            go.FindInChild<UILabel>("lab_index").text = (index+1).ToString();
            go.FindInChild<UILabel>("lab_title").text = ss[0];
            go.FindInChild<UILabel>("lab_content").text = "[925d3c]" + ss[1];

        }
        else
        {
            // Rows beyond the entries are hidden instead of filled.
            go.SetActive_EX(false);
        }

        // The table lays out its rows again only when the loader asks.
        if (reppsition)
        {
            tab_.Reposition();
        }
    }
}
