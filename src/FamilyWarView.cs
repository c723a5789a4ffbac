using UnityEngine;
using System;
using System.Collections.Generic;

using com.game;
using com.game.utils;
using com.game.module.map;
using com.game.module.test;

using com.game.Public.Message;
using com.game.module.effect;
using com.game.vo;
using com.game.manager;
using com.game.consts;
using com.game.data;

/// <summary>
/// Drives the family war panel. It shows a countdown for the current phase, the family's score or
/// the round schedule, its war area, and an apply button whose action depends on the phase. Init
/// binds the widgets and attaches several singleton sub views to child objects, closing each one.
/// The switchable ones go into viewList, where Op opens one and closes the rest. Opening shows the
/// guild info view, refreshes every text and sends Request_55_10. After that, FamilyWarModel's
/// dataUpdated event and a once-per-second timer in Update keep the texts current, and closing or
/// destroying the panel passes down to every sub view.
/// </summary>
[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class FamilyWarView : BaseView<FamilyWarView>
{
    public override int panelID { get { return (int)UIEnum.FAMILY_RANK; } }

    private GameObject go_child; //子节点
    private Button btn_Apply;  //报名按钮
    private UILabel lab_applyTime ;//时间
    private Button btn_AreaInfo;  //战区信息
    private Button btn_RankInfo;  //本周排行
    private Button btn_ApplyInfo;  //报名信息
    private Button btn_AwardInfo;  //家族奖励

    private GameObject go_score; //排行
    private UILabel lab_scoreDesc;  //本周家族积分

    private GameObject go_warInfo;  //竞赛
    private UILabel lab_warTitle;//第1轮
    private UILabel lab_warDesc;  //报名，竞赛

    private Button btn_help;  //帮助文本

    private UILabel lab_ranking; //目前排名
    private UILabel lab_area; //战区
    private UILabel lab_rounds; //轮次
    private GameObject go_stare;

    private GameObject go_suo;  //锁
    private UISprite sp_area;  //战区图标

    /// <summary>
    /// Container for the sub view pages; the info buttons show it and its own close button hides
    /// it.
    /// </summary>
    private GameObject go_subView;
    /// <summary>
    /// Tab strip holding btn_1 and btn_2; only the apply and award pages show it.
    /// </summary>
    private GameObject go_funcs;
    /// <summary>
    /// Highlight object handed to the selected tab button's AddChild.
    /// </summary>
    private GameObject go_funcsHi;
    private UILabel title;
    private GameObject effect;
    /// <summary>
    /// Pages that Op switches between. The guild info view is not in this list, so picking a page
    /// does not close it.
    /// </summary>
    private List<IView> viewList = new List<IView>();


    protected override void Init()
    {
        base.Init();
        //
        go_child = FindChild("go_child");
        btn_Apply = FindInChild<Button>("btn_Apply");
        btn_help = FindInChild<Button>("btn_help");
        btn_help.onClick = delegate(GameObject o)
        {
            Singleton<Rules_1_View>.Instance.OpenView(panelID);
        };
        lab_applyTime = FindInChild<UILabel>("lab_applyTime");
        //
        btn_AreaInfo = FindInChild<Button>("go_funcs/btn_AreaInfo");
        btn_RankInfo = FindInChild<Button>("go_funcs/btn_RankInfo");
        btn_ApplyInfo = FindInChild<Button>("go_funcs/btn_ApplyInfo");
        btn_AwardInfo = FindInChild<Button>("go_funcs/btn_AwardInfo");
        //
        go_score = FindChild("go_score");
        lab_scoreDesc = FindInChild<UILabel>("go_score/lab_scoreDesc");
        //
        go_warInfo = FindChild("go_warInfo");
        lab_warTitle = FindInChild<UILabel>("go_warInfo/lab_warTitle");
        lab_warDesc = FindInChild<UILabel>("go_warInfo/lab_warDesc");
        //
        lab_ranking = FindInChild<UILabel>("go_Info/lab_ranking");
        lab_area = FindInChild<UILabel>("go_Info/lab_area");
        lab_rounds = FindInChild<UILabel>("go_Info/lab_rounds");

        go_stare = FindChild("diban/stare");
        // Requested here, after go_stare has been found, because the load callback parents the
        // effect under go_stare.
        CreateEffect();

        go_suo = FindChild("diban/suo");
        sp_area = FindInChild<UISprite>("diban/area");

        //
        go_subView = NGUITools.FindChild(go_child, "view");
        go_funcs = NGUITools.FindChild(go_child, "view/go_funcs");
        go_funcsHi = NGUITools.FindChild(go_child, "view/go_funcs/hightlight");
        title = NGUITools.FindInChild<UILabel>(go_child, "view/title");
        NGUITools.FindInChild<Button>(go_child, "view/btn_close").onClick = delegate(GameObject go)
        {
            go_subView.SetActive(false);
        };
        // Each sub view is bound to a child object and closed at once, so none shows until Op
        // opens it.
        Singleton<FamilyWarGuildInfoView>.Instance.gameObject = NGUITools.FindChild(go_child, "FamilyWarGuildInfoView");
        Singleton<FamilyWarGuildInfoView>.Instance.CloseView();

        Singleton<FamilyWarGuildRankInfoView>.Instance.gameObject = NGUITools.FindChild(go_child, "view/FamilyWarGuildRankInfoView");
        Singleton<FamilyWarGuildRankInfoView>.Instance.CloseView();
        viewList.Add(Singleton<FamilyWarGuildRankInfoView>.Instance);

        Singleton<FamilyWarGuildAreaInfoView>.Instance.gameObject = NGUITools.FindChild(go_child, "view/FamilyWarGuildAreaInfoView");
        Singleton<FamilyWarGuildAreaInfoView>.Instance.CloseView();
        viewList.Add(Singleton<FamilyWarGuildAreaInfoView>.Instance);

        Singleton<FamilyWarMemberApplyInfoView>.Instance.gameObject = NGUITools.FindChild(go_child, "view/FamilyWarMemberApplyInfoView");
        Singleton<FamilyWarMemberApplyInfoView>.Instance.CloseView();
        viewList.Add(Singleton<FamilyWarMemberApplyInfoView>.Instance);

        Singleton<FamilyWarGuildApplyInfoView>.Instance.gameObject = NGUITools.FindChild(go_child, "view/FamilyWarGuildApplyInfoView");
        Singleton<FamilyWarGuildApplyInfoView>.Instance.CloseView();
        viewList.Add(Singleton<FamilyWarGuildApplyInfoView>.Instance);

        Singleton<FamilyWarGuildAwardView>.Instance.gameObject = NGUITools.FindChild(go_child, "view/FamilyWarGuildAwardView");
        Singleton<FamilyWarGuildAwardView>.Instance.CloseView();
        viewList.Add(Singleton<FamilyWarGuildAwardView>.Instance);

        Singleton<FamilyWarPersonAwardView>.Instance.gameObject = NGUITools.FindChild(go_child, "view/FamilyWarPersonAwardView");
        Singleton<FamilyWarPersonAwardView>.Instance.CloseView();
        viewList.Add(Singleton<FamilyWarPersonAwardView>.Instance);
    }

    protected override void AfterInit()
    {
        base.AfterInit();

        // Click handlers are bound here, after Init has found every button.
        btn_AreaInfo.onClick = OnAreaInfoBtnClick;
        btn_RankInfo.onClick = OnRankInfoBtnClick;
        btn_ApplyInfo.onClick = OnApplyInfoBtnClick;
        btn_AwardInfo.onClick = OnAwardInfoBtnClick;

        btn_Apply.onClick = OnApplyBtnClick;
    }

    void OnAreaInfoBtnClick(GameObject go)
    {
        // The title includes the current turn, so turn 3 reads "第3轮战区信息"; this page has no tabs.
        title.text = string.Format("第{0}轮战区信息", Singleton<FamilyWarModel>.Instance.GetCurTurn());
        go_subView.SetActive(true);
        go_funcs.SetActive(false);

        Op(Singleton<FamilyWarGuildAreaInfoView>.Instance);
    }

    void OnRankInfoBtnClick(GameObject go)
    {
        title.text = "本周排行";
        go_subView.SetActive(true);
        go_funcs.SetActive(false);

        Op(Singleton<FamilyWarGuildRankInfoView>.Instance);
    }

    /// <summary>
    /// Both tab buttons are relabelled and rebound on every click; assignment replaces any earlier
    /// handler instead of adding one.
    /// </summary>
    void OnApplyInfoBtnClick(GameObject go)
    {
        title.text = "报名信息";
        go_subView.SetActive(true);
        go_funcs.SetActive(true);

        for (int i = 1; i <= 2; ++i)
        {
            Button btn = NGUITools.FindInChild<Button>(go_funcs, "btn_" + i);
            switch (i)
            {
                case 1:
                    {
                        btn.label.text = "家族报名";
                        btn.onClick = delegate(GameObject o)
                        {
                            o.transform.AddChild(go_funcsHi.transform, true);
                            Op(Singleton<FamilyWarGuildApplyInfoView>.Instance);
                        };
                        // Tab 1 is marked and its family apply list is opened at once, so it is
                        // the default tab.
                        btn.transform.AddChild(go_funcsHi.transform, true);
                        Op(Singleton<FamilyWarGuildApplyInfoView>.Instance);
                    }
                    break;
                case 2:
                    {
                        btn.label.text = "成员报名";
                        btn.onClick = delegate(GameObject o)
                        {
                            o.transform.AddChild(go_funcsHi.transform, true);
                            Op(Singleton<FamilyWarMemberApplyInfoView>.Instance);
                        };
                    }
                    break;
            }
        }

    }

    /// <summary>
    /// Same tab setup as the apply page, with family rewards as the default tab and personal
    /// rewards on tab 2.
    /// </summary>
    void OnAwardInfoBtnClick(GameObject go)
    {
        title.text = "奖励";
        go_subView.SetActive(true);
        go_funcs.SetActive(true);

        for (int i = 1; i <= 2; ++i)
        {
            Button btn = NGUITools.FindInChild<Button>(go_funcs, "btn_" + i);
            switch (i)
            {
                case 1:
                    {
                        btn.label.text = "家族奖励";
                        btn.onClick = delegate(GameObject o)
                        {
                            o.transform.AddChild(go_funcsHi.transform, true); Op(Singleton<FamilyWarGuildAwardView>.Instance);
                        };
                        btn.transform.AddChild(go_funcsHi.transform, true);
                        Op(Singleton<FamilyWarGuildAwardView>.Instance);
                    }
                    break;
                case 2:
                    {
                        btn.label.text = "个人奖励";
                        btn.onClick = delegate(GameObject o)
                        {
                            o.transform.AddChild(go_funcsHi.transform, true);
                            Op(Singleton<FamilyWarPersonAwardView>.Instance);
                        };
                    }
                    break;
            }
        }

    }

    protected override void DisposeLangText()
    {
        base.DisposeLangText();
    }

    protected override void HandleAfterOpenView() //在该界面OPEN之后 调用
    {
        base.HandleAfterOpenView();
        // Opening the guild info view through Op closes every page in viewList, since none of them
        // equals it. The timer is reset so the next Update redraw comes a full second later.
        Op(Singleton<FamilyWarGuildInfoView>.Instance);
        timer = Time.realtimeSinceStartup;
        Show();
        UpdateApplyBtn();
        UpdateGuildAreaInfo();
        Singleton<FamilyWarControl>.Instance.Request_55_10();
    }

    private void CreateEffect()
    {
        // The callback first destroys any effect left from an earlier load, so a failed load
        // leaves none shown. A new effect is parented under go_stare at 1.5 scale and looped, and
        // its sprite animation gets a TimeInterval of 3 and is reset.
        EffectMgr.Instance.CreateUIEffect("10499", Vector2.zero, null, false, delegate(GameObject obj)
        {
            if (effect) UnityEngine.Object.Destroy(effect);
            if (obj == null)
                return;

            obj.transform.parent = go_stare.transform;
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one * 1.5f;
            obj.GetComponent<EffectControler>().SetLoop(true);
            effect = obj;
            UISpriteAnimation anim = NGUITools.FindInChild<UISpriteAnimation>(effect, "10499(Clone)/xulietu");
            anim.TimeInterval = 3;
            anim.Reset();    
        });
    }




    protected override void HandleBeforeCloseView()
    {
        // Closes the guild info view and every page before the base close step runs.
        Singleton<FamilyWarGuildInfoView>.Instance.CloseView();

        foreach(var v in viewList)
            v.CloseView();

        base.HandleBeforeCloseView();
    }

    public override void Destroy()
    {
        // Destroys each sub view and the loaded effect before the base destroy.
        Singleton<FamilyWarGuildInfoView>.Instance.Destroy();
        foreach (var v in viewList)
            v.Destroy();

        if(effect)
            UnityEngine.Object.Destroy(effect);

        base.Destroy();
    }


    /// <summary>
    /// Opens the given view first, then closes every other entry of viewList; a null view changes
    /// nothing.
    /// </summary>
    void Op(IView view)
    {
        if (view != null)
        {
            view.OpenView();
            foreach (var v in viewList)
            {
                if (v != view)
                    v.CloseView();
            }
        }

    }

    #region 数据
    public override void RegisterUpdateHandler()
    {
        base.RegisterUpdateHandler();
        // Must be removed again in CancelUpdateHandler, or the model's event keeps a reference to
        // this view and keeps calling it.
        Singleton<FamilyWarModel>.Instance.dataUpdated += DataUpdated;
    }

    public override void CancelUpdateHandler()
    {
        base.CancelUpdateHandler();
        Singleton<FamilyWarModel>.Instance.dataUpdated -= DataUpdated;
    }

    public override void DataUpdated(object sender, int code)
    {
        base.DataUpdated(sender, code);
        // Only events from FamilyWarModel are handled. A state update refreshes the apply button
        // and the area info. A map change redraws the countdown at once and restarts the
        // one-second timer.
        if (sender == Singleton<FamilyWarModel>.Instance)
        {
            if (code == (int)FamilyWarConst.FamilyWarDataState.DATA_UPDATE_STATE)
            {
                UpdateApplyBtn();
                UpdateGuildAreaInfo();
            }

            if (code == (int)FamilyWarConst.FamilyWarDataState.CHANGE_MAP)
            {
                Show();
                UpdateGuildAreaInfo();
                timer = Time.realtimeSinceStartup;
            }
        }
    }


    /// <summary>
    /// realtimeSinceStartup at the last redraw. Update calls Show again after one real second, and
    /// this still runs when Time.timeScale is 0.
    /// </summary>
    float timer;
    public override void Update()
    {
        base.Update();
        if (Time.realtimeSinceStartup - timer >= 1f)
        {
            Show();
            timer = Time.realtimeSinceStartup;
        }
    }



    /// <summary>
    /// The phase decides the action. During apply time, the button sends the registration request.
    /// Otherwise, a family for which CanJoin is false sends the cheer request. One for which it is
    /// true either gets a notice, if already on the guild war map, or is moved to the fixed scene
    /// id given here.
    /// </summary>
    private void OnApplyBtnClick(GameObject go)
    {
        {
            if (Singleton<FamilyWarModel>.Instance.IsInApplyTime())
            {
                //要报名
                Singleton<FamilyWarControl>.Instance.Request_55_2();
            }
            else
            {
                if (!Singleton<FamilyWarModel>.Instance.CanJoin())
                {
                    //要助威
                    Singleton<FamilyWarControl>.Instance.Request_55_12();
                }
                else
                {
                    if (MapParser.Instance.IsGuildWar)
                    {
                        MessageManager.Show("已在活动场景中", MessageManager.ShowType.NORMAL);
                    }
                    else
                    {
                        Singleton<MapMode>.Instance.changeScene(23201, true, 0f, 0f);
                    }
                }
            }
        }
    }

    void Show()
    {
        // Chooses one of three countdowns, all built from GetEndTime seconds: end of the fight,
        // end of applying, or start of the next round. Only the apply countdown switches to a day
        // format, used above 86400 seconds; 90000 uses it and 3600 does not.
        if (Singleton<FamilyWarModel>.Instance.IsInFightTime())
        {
            int tim = Singleton<FamilyWarModel>.Instance.GetEndTime();//还剩多少秒
            lab_applyTime.text = string.Format("[a9a9a9][ff0000]{0}[-]后结束当前场次比赛"
                , TimeUtil.GetTimeMmss(tim));
        }
        else
        {
            if (Singleton<FamilyWarModel>.Instance.IsInApplyTime())
            {
                int tim = Singleton<FamilyWarModel>.Instance.GetEndTime();//还剩多少秒
                lab_applyTime.text = string.Format("[a9a9a9][ff0000]{0}[-]后结束报名"
                    , tim > 3600 * 24 ? TimeUtil.GetTimeDdHhmmss(tim) : TimeUtil.GetTimeHhmmss(tim));
            }
            else
            {
                int tim = Singleton<FamilyWarModel>.Instance.GetEndTime();//还剩多少秒
                lab_applyTime.text = string.Format("[a9a9a9][ff0000]{0}[-]后开始[129f31]第{1}场[-]比赛"
                    , TimeUtil.GetTimeMmss(tim), Singleton<FamilyWarModel>.Instance.GetCurRound());
            }
        }

        // During a fight, the schedule texts are cleared and score and rank are shown. Otherwise
        // the score text is cleared and the schedule is shown.
        if (Singleton<FamilyWarModel>.Instance.IsInFightTime())
        {
            //隐藏 比赛
            lab_warTitle.text = string.Empty;
            lab_warDesc.text = string.Empty;

            //显示 排名
            lab_scoreDesc.spacingY = 10;
            lab_scoreDesc.text = string.Format("[e9c984]本周家族积分:[-]{0}\n[e9c984]当前积分排行:[-]{1}",
                Singleton<FamilyWarModel>.Instance.GetGuildScore(), Singleton<FamilyWarModel>.Instance.GetGuildRank());
        }
        else
        {
            int turn = Singleton<FamilyWarModel>.Instance.GetCurTurn();
            lab_scoreDesc.text = string.Empty;
            lab_warDesc.spacingY = 10;
            // Apply and fight descriptions are separate rows with the same activity id. For turn
            // 2, the apply row has turn 2 and the fight row has turn 12.
            SysCrontabActivity applyDesc = BaseDataMgr.instance.GetItem<SysCrontabActivity>
                ((x) => { return x.id == (int)UIEnum.FAMILY_RANK && x.turn == turn; });

            SysCrontabActivity fightDesc = BaseDataMgr.instance.GetItem<SysCrontabActivity>
                ((x) => { return x.id == (int)UIEnum.FAMILY_RANK && x.turn == turn + 10; });

            lab_warTitle.text = string.Format("<第{0}轮>", Singleton<FamilyWarModel>.Instance.GetCurTurn());
            lab_warDesc.text = string.Format("[e9c984]报名:[-]{0}\n[e9c984]比赛:[-]{1}"
                , applyDesc.instruction, fightDesc.instruction);
        }
    }

    void UpdateApplyBtn()
    {
        // During apply time, the button stays clickable only while CanJoin is false. Once CanJoin
        // is true it reads "已报名" (registered). The lock shows and the area icon is hidden.
        if (Singleton<FamilyWarModel>.Instance.IsInApplyTime())
        {
            btn_Apply.isEnabled = !Singleton<FamilyWarModel>.Instance.CanJoin();
            btn_Apply.transform.FindChild("hhhd").gameObject.SetActive_EX(!Singleton<FamilyWarModel>.Instance.CanJoin());
            btn_Apply.label.text = Singleton<FamilyWarModel>.Instance.CanJoin() ? "已报名" : "报名";

            go_suo.SetActive_EX(true);
            sp_area.gameObject.SetActive(false);
        }
        else
        {
            int area = Singleton<FamilyWarModel>.Instance.GetCurArea();
            // Area is 1-based, so area 1 takes GetDjIcon(0); an area of 0 keeps the lock shown.
            if (area > 0)
            {
                go_suo.SetActive_EX(false);
                sp_area.gameObject.SetActive(true);
                sp_area.SetCommon(Singleton<FamilyWarModel>.Instance.GetDjIcon(area - 1));
            }
            else
            {
                go_suo.SetActive_EX(true);
                sp_area.gameObject.SetActive(false);
            }

            // Outside apply time, the button is clickable to enter, or to cheer when the cheer
            // status is 1. The "hhhd" child shows only when CanJoin is true and the player is not
            // already on the guild war map.
            btn_Apply.isEnabled = Singleton<FamilyWarModel>.Instance.CanJoin() || Singleton<FamilyWarModel>.Instance.GetCheerStatus() == 1;
            btn_Apply.transform.FindChild("hhhd").gameObject.SetActive_EX(Singleton<FamilyWarModel>.Instance.CanJoin() && !MapParser.Instance.IsGuildWar);
            int cheerStatus = Singleton<FamilyWarModel>.Instance.GetCheerStatus();
            // The label reads enter when CanJoin is true. Otherwise it follows the cheer status: 1
            // gives cheer, 0 gives a bye this round, and any other value gives already cheered.
            btn_Apply.label.text = Singleton<FamilyWarModel>.Instance.CanJoin() ? 
                "进入" : cheerStatus == 1 ? "场外助威" : cheerStatus == 0 ? "本轮轮空" : "已助威";
            
        }
    }

    void UpdateGuildAreaInfo()
    {
        bool isInArea = Singleton<FamilyWarModel>.Instance.IsInApplyTime();

        // The go_stare effect is shown only during apply time.
        go_stare.SetActive_EX(isInArea);

        uint rank = Singleton<FamilyWarModel>.Instance.GetCurRanking();
        // A rank of 0 shows "暂无" (none yet).
        lab_ranking.text = "目前家族报名战力排名：" + (rank > 0 ? rank.ToString() : "暂无");
        lab_area.text = "战区：" + Singleton<FamilyWarModel>.Instance.GetDjstr(Singleton<FamilyWarModel>.Instance.GetCurArea());
        // The turn number is shown in Chinese numerals through VoUtils.GetChineseNum.
        lab_rounds.text = string.Format("当前第{0}轮", VoUtils.GetChineseNum(Singleton<FamilyWarModel>.Instance.GetCurTurn()));
    }

    #endregion
}
