/*
 * Drives the in-battle HUD for the dragon-ball map: ball collection icons, team list, match timer,
 * tips, revive countdown, success and fail panels, and a four-page rule viewer. TryOpen opens it
 * only on the dragon-ball map, and HandleAfterOpenView resets its state on each open.
 * RegisterUpdateHandler subscribes DataUpdatedWithParam to two model singletons, which tell apart
 * by sender and event code. Update runs once per second and shares plain int fields with those
 * handlers as countdowns, where -1 means idle. The exit and continue buttons reset those
 * countdowns before closing, so no countdown fires after the view is gone.
 */
using Com.Game.Module.Copy;
using Com.Game.Module.Role;
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module;
using com.game.module.battle;
using com.game.module.main;
using com.game.module.map;
using com.game.module.Team;
using com.game.module.test;
using com.game.Public.Message;
using com.game.Public.Revive;
using com.game.utils;
using com.game.vo;
using Proto;
using System;
using System.Collections.Generic;
using UnityEngine;
using XLua;

[Hotfix(HotfixFlag.Stateless)]
public class DragonBallBattleView : BaseView<DragonBallBattleView>, BattleViewNode, IView
{
    private UILabel m_time;//左上角的时间
    private UILabel m_collectNum;//收集龙珠进度
    private UISprite[] m_balls;//那7个球
    private UILabel m_dragonBallNum;//信息里面的龙珠数
    private UILabel m_dragonNum;//信息里面的龙数
    GameObject panel;
    GameObject fail;
    GameObject success;
    GameObject reward;
    GameObject ballsParent;
    Button btn_fold;
    Button btn_failExit;
    Button btn_failRetry;
    Button btn_successGoOn;
    UIGrid grid_reward;
    bool isFolded = false;

    UILabel lab_successGoOnTimeLeft;
    int successGoOnTimeLeft = -1;
    UILabel lab_failExitTimeLeft;
    int failExitTimeLeft = -1;
    int timeLeft = -1;

    float time = -1;

    List<GameObject> items = new List<GameObject>();

    GameObject LeftObj;
    UIGrid m_teamGrid;
    GameObject m_prefab;
    UILabel m_tip;
    GameObject m_dragonPrefab;
    GameObject m_dragonParent;
    GameObject m_dragonBallsParent;
    GameObject m_reviveObj;
    UILabel m_revivelab;
    int reviveTime = -1;

    #region 规则页面
    int RulePage;
    UIScrollView scrollview;
    float ScTime = 0;

    GameObject rule;

    UICenterOnChild centerOnChild;
    Button btn_ruleL;
    Button btn_ruleR;
    Button btn_ruleClose;
    #endregion

    public override bool IsLazyUI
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

        go_center = FindChild("center").gameObject;
        m_dragonNum = this.FindInChild<UILabel>("left/task/panel/task/dragonNum");
        m_dragonBallNum = FindInChild<UILabel>("left/task/panel/task/ballNum");
        ballsParent = FindChild("dragonballs/balls");
        // Sized from the scene's child count, so the number of ball sprites follows the prefab
        // rather than the hard-coded 7 used in the labels.
        m_balls = new UISprite[ballsParent.transform.childCount];
        m_collectNum = FindInChild<UILabel>("dragonballs/collect_num/Label");
        panel = FindChild("left/task/panel");
        fail = FindChild("fail");
        success = FindChild("success");
        reward = NGUITools.FindChild(success, "reward");
        m_time = FindInChild<UILabel>("center/Sprite/time");
        btn_fold = FindInChild<Button>("left/task/btnLeft");
        btn_fold.onClick = OnFoldClick;
        fail.SetActive(false);
        success.SetActive(false);

        LeftObj = FindChild("left");

        m_reviveObj = FindChild("Tips");
        m_reviveObj.SetActive(false);
        m_revivelab = NGUITools.FindInChild<UILabel>(m_reviveObj, "revive/time");

        lab_successGoOnTimeLeft = NGUITools.FindInChild<UILabel>(success, "button_continue/label");
        lab_failExitTimeLeft = NGUITools.FindInChild<UILabel>(fail, "button_exit/label");

        btn_failExit = NGUITools.FindInChild<Button>(fail, "button_exit");
        btn_failRetry = NGUITools.FindInChild<Button>(fail, "button_reTry");
        btn_successGoOn = NGUITools.FindInChild<Button>(success, "button_continue");
        for (int i = 0; i < ballsParent.transform.childCount; i++)
        {
            m_balls[i] = ballsParent.transform.GetChild(i).gameObject.GetComponent<UISprite>();
        }
        grid_reward = NGUITools.FindInChild<UIGrid>(reward);
        btn_failExit.onClick = OnExitClick;
        btn_failRetry.onClick = OnContinueClick;
        btn_successGoOn.onClick = OnContinueClick;

        m_teamGrid = FindInChild<UIGrid>("left/task/panel/team/members");
        m_prefab = NGUITools.FindChild(m_teamGrid.gameObject, "0");
        // The template row is hidden; InitTeamMemberInfo clones it and switches each clone on.
        m_prefab.SetActive(false);
        m_tip = FindInChild<UILabel>("dragonballs/tip/Label");
        m_dragonPrefab = FindChild("dragonballs/prefab/Sprite");
        m_dragonPrefab.SetActive(false);
        m_dragonParent = FindChild("dragonballs/prefab");
        m_dragonBallsParent = FindChild("dragonballs");

        rule = FindChild("rule");
        rule.SetActive(false);

        scrollview = FindInChild<UIScrollView>("rule/ScrollView");
        // Rule pages are children of Grid named "1" to "4"; the names are parsed back into page
        // numbers, so renaming them breaks paging.
        for (int i = 1; i <= 4; i++)
        {
            GameObject go = NGUITools.FindChild(scrollview.gameObject, "Grid/" + i);

            items.Add(go);
        }

        centerOnChild = NGUITools.FindInChild<UICenterOnChild>(scrollview.gameObject, "Grid");
        centerOnChild.onCenterFinish = OnCenterFinish;

        btn_ruleL = FindInChild<Button>("rule/btn_left");
        // Starts on the first page, so only the right arrow is visible.
        btn_ruleL.gameObject.SetActive(false);

        btn_ruleR = FindInChild<Button>("rule/btn_right");
        btn_ruleR.gameObject.SetActive(true);

        btn_ruleClose = FindInChild<Button>("rule/ScrollView/Grid/4/btn_close");
        btn_ruleR.onClick = OnRuleRight;
        btn_ruleClose.onClick = OnRuleClose;
    }

    private void OnCenterFinish()
    {
        // Inactive pages are ignored, so centering a hidden child changes no page state.
        if (!centerOnChild.centeredObject.activeSelf)
        {
            return;
        }
        try
        {
            // Page names are 1-based and become a 0-based index, so name "4" gives index 3, the
            // last page, which hides the right arrow. A name that does not parse is only logged.
            int index = int.Parse(centerOnChild.centeredObject.name);
            index = index - 1;
            ChangePage(index);
            btn_ruleR.gameObject.SetActive((index < 3));
        }
        catch (Exception)
        {
            Debug.Log("ChangePage error:" + centerOnChild.centeredObject.name);
        }
    }

    /// <summary>
    /// 规则里面的切换一级页面
    /// </summary>
    /// <param name="index">0-3</param>
    private void ChangePage(int index)
    {
        // Skips CenterOn when the target page is already the centered one.
        if (centerOnChild.centeredObject != items[index].gameObject)
            centerOnChild.CenterOn(items[index].transform);
    }


    private void OnRuleRight(GameObject go)
    {
        // Centered page "2" gives RulePage 2, which is items[2], the page named "3". The arrow
        // hides once RulePage reaches 3.
        RulePage = int.Parse(centerOnChild.centeredObject.name) - 1 + 1;
        ChangePage(RulePage);
        btn_ruleR.gameObject.SetActive(RulePage < 3);
    }

    /// <summary>
    /// 显示或隐藏物体，显示时从指定位置缓动到原点
    /// </summary>
    /// <param name="go">传入物体</param>
    /// <param name="from">起始坐标位置</param>
    /// <param name="show">是否为显示</param>
    private void TweenAction(GameObject go, Vector3 from, bool show)
    {
        go.SetActive(show);
        if (show)
        {
            // Needs a TweenPosition component on the object. The object is placed at the start
            // point first, so the tween does not begin from its old position.
            TweenPosition tween = go.GetComponent<TweenPosition>();
            go.transform.localPosition = from;

            tween.from = from;
            tween.to = Vector3.zero;
            tween.duration = 0.4f;
            tween.style = UITweener.Style.Once;
            tween.Begin();
        }
    }

    private void OnRuleClose(GameObject go)
    {
        rule.SetActive(false);
    }

    private void ReturnOnClick(GameObject go)
    {
        // Blocked while a revive countdown is running. Update sets reviveTime to -1 before calling
        // this on timeout, so the automatic call gets through.
        if (reviveTime > -1)
        {
            ErrorCodeManager.ShowError("倒计时结束之后才可点击！");
            return;
        }
        Singleton<RoleMode>.Instance.ReLife(4);
        m_reviveObj.SetActive(false);
    }

    private void ReviveOnClick(GameObject go)
    {
        // The overlay closes and the countdown stops only when diamonds cover the first revive
        // cost. ReLife(1) is still requested either way.
        if (MeVo.instance.diamond >= MapParser.Instance.MapVo.revive_cost[0])
        {
            reviveTime = -1;

            m_reviveObj.SetActive(false);

        }
        Singleton<RoleMode>.Instance.ReLife(1);
    }

    public void Revive()
    {
        m_reviveObj.SetActive(true);
        // The countdown length comes from the map config; Update decrements it once per second.
        reviveTime = DragonBallBattleModel.Instance.DragonMap.revive;
        UpdateRevivelabTime(reviveTime);
    }

    /// <summary>
    /// Reuses rows pooled in m_members and only clones the prefab when there are more members than
    /// rows. With 3 members and 5 pooled rows, rows 0 to 2 are filled and rows 3 and 4 are hidden.
    /// Nothing changes when there is no team info.
    /// </summary>
    void InitTeamMemberInfo()
    {
        if (Singleton<TeamMode>.Instance.MyTeamInfo != null)
        {
            List<PCustomDataType.PTeamMember> list = Singleton<TeamMode>.Instance.MyTeamInfo.list;
            for (int i = 0; i < list.Count; i++)
            {
                GameObject obj = null;

                if (m_members.Count > i)
                {
                    obj = m_members[i];
                }
                else
                {
                    GameObject o = NGUITools.AddChild(m_teamGrid.gameObject, m_prefab);
                    m_members.Add(o);
                    obj = o;
                }
                obj.SetActive(true);
                // Rows are stacked 18 units apart going down; the grid Reposition below can then
                // reorder them.
                obj.transform.localPosition = new Vector3(0, (i) * -18);
                NGUITools.FindInChild<UILabel>(obj, "name").text = list[i].name;
                NGUITools.FindInChild<UILabel>(obj, "lvl").text = list[i].lvl.ToString();
            }

            if (m_members.Count > Singleton<TeamMode>.Instance.MyTeamInfo.list.Count)
            {
                for (int i = 0; i < m_members.Count; i++)
                {
                    m_members[i].SetActive(i < Singleton<TeamMode>.Instance.MyTeamInfo.list.Count);
                }

            }

            m_teamGrid.Reposition();
        }
    }

    void OnExitClick(GameObject go)
    {
        // Clearing the countdowns stops Update from firing OnContinueClick after the scene change.
        timeLeft = -1;
        failExitTimeLeft = -1;
        successGoOnTimeLeft = -1;
        fail.SetActive(false);
        success.SetActive(false);
        m_reviveObj.SetActive(false);
        Singleton<MapMode>.Instance.changeScene(10000);
        CloseView();
    }

    void OnContinueClick(GameObject go)
    {
        timeLeft = -1;
        failExitTimeLeft = -1;
        successGoOnTimeLeft = -1;
        fail.SetActive(false);
        success.SetActive(false);
        // Re-shows the tip container that Update hides when a tip expires.
        m_tip.gameObject.transform.parent.gameObject.SetActive(true);
        CloseView();
        Singleton<CopyMode>.Instance.ApplyQuitCopy();
    }

    /// <summary>    
    /// 显示面板，不涉及具体业务逻辑. 
    /// </summary>  
    public bool TryOpen(BattleView battle)
    {
        if (MapParser.Instance.isDragonBall)
        {
            battle.CloseTopView();
            Singleton<MainTopRightView>.Instance.SetShowExit(true);
            OpenView();
            this.gameObject.SetActive(true);
            return true;
        }
        return false;
    }

    protected override void HandleAfterOpenView()
    {
        base.HandleAfterOpenView();
        m_dragonBallsParent.SetActive(true);
        fail.SetActive(false);
        success.SetActive(false);
        // An empty list greys every ball and sets both counters to 0/7.
        UpdateBallsIcon(new List<ushort>());

        // The tip stays for 5 Update ticks, about five seconds.
        ShowTip(BaseDataMgr.instance.GetDataById<SysRumor>(60001).format, 5);

        FindInChild<UIToggle>("left/task/panel/btnTask").value = true;
        this.FindChild("left/task/panel/task").gameObject.SetActive(true);

        InitTeamMemberInfo();

        // The dragon counter only ever shows 0 or 1 of 1; it goes to 1 on the success event.
        m_dragonNum.text = string.Format("( {0} / 1 )", 0);

        timeLeft = -1;
        failExitTimeLeft = -1;
        successGoOnTimeLeft = -1;
    }

    protected override void HandleBeforeCloseView()
    {
        base.HandleBeforeCloseView();
        m_reviveObj.SetActive(false);
    }

    public override void OpenView()
    {
        base.OpenView();
    }

    void UpdateRewards(GoodsRewardPopUpMsg_5_21 msg)
    {
        // The panel has exactly seven reward slots, named "0" to "6". Rewards past the seventh are
        // not shown, and unused slots are hidden.
        for (int i = 0; i < 7; i++)
        {
            // AddMissingComponent attaches the ItemContainer on first use and reuses it
            // afterwards.
            ItemContainer item = NGUITools.FindChild(reward, i.ToString()).AddMissingComponent<ItemContainer>().initContainer();
            if (i < msg.reward.Count)
            {
                uint goodId = msg.reward[i].id;
                uint goodCount = msg.reward[i].count;
                item.setGoods(goodId, 0, true);
                item.setItemCount(goodCount);
                item.updateGoodsSprite();
                item.gameObject.SetActive(true);
            }
            else
            {
                item.gameObject.SetActive(false);
            }
        }
        grid_reward.Reposition();
    }
    void OnFoldClick(GameObject go)
    {
        // Folding moves the panel 181 and the button 140 units left, and unfolding moves them
        // back. The 180-degree turn flips the arrow. Offsets are added to the current position, so
        // the two branches must stay symmetric.
        isFolded = !isFolded;
        Vector3 pos = panel.transform.localPosition;
        Vector3 pos2 = btn_fold.transform.localPosition;
        btn_fold.gameObject.transform.Rotate(new Vector3(0, 0, 180));
        if (isFolded)
        {
            pos.x -= 181;
            pos2.x -= 140;
        }
        else
        {
            pos.x += 181;
            pos2.x += 140;
        }
        TweenPosition.Begin(panel, 0.2f, pos);
        TweenPosition.Begin(btn_fold.gameObject, 0.2f, pos2);
    }

    public override void RegisterUpdateHandler()
    {
        DragonBallBattleModel.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
        Singleton<TeamMode>.Instance.dataUpdatedWithParam += DataUpdateHandler;
        // Requests the current ball info once the listeners are attached.
        Singleton<DragonBallControl>.Instance.GetDragonBallNum();

        // Both models use the same handler, which tells them apart by sender.
        RobberTreasureBattleMode.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
    }

    public override void CancelUpdateHandler()
    {
        DragonBallBattleModel.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
        TeamMode.Instance.dataUpdatedWithParam -= DataUpdateHandler;

        RobberTreasureBattleMode.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
    }

    void DataUpdateHandler(object sender, int code, object prama)
    {
        switch (code)
        {
            // Only event 4 from the team model rebuilds the member list.
            case 4:
                InitTeamMemberInfo();
                break;
        }
    }

    void DataUpdatedWithParam(object sender, int code, object parma)
    {
        if (sender == DragonBallBattleModel.Instance)
        {
            switch (code)
            {
                case 1:
                    GoodsRewardPopUpMsg_5_21 msg = (GoodsRewardPopUpMsg_5_21)parma;
                    UpdateRewards(msg);
                    break;
                case 4:
                    successGoOnTimeLeft = 10;
                    // The post-decrement shows 10 and stores 9, so Update's pre-decrement goes on
                    // to 8 without showing 10 twice. When it reaches 0, OnContinueClick runs.
                    lab_successGoOnTimeLeft.text = "继续挑战(" + (successGoOnTimeLeft--) + "秒)";
                    this.m_dragonNum.text = string.Format("( {0} / 1 )", 1);
                    Singleton<ReviveView>.Instance.CloseView();
                    success.SetActive(true);
                    break;
                case 2:
                    failExitTimeLeft = 10;
                    // Same countdown pattern as the success panel; reaching 0 also runs
                    // OnContinueClick.
                    lab_failExitTimeLeft.text = "离开(" + (failExitTimeLeft--) + "秒)";
                    Singleton<ReviveView>.Instance.CloseView();
                    fail.SetActive(true);
                    break;
                case 3:
                    // This event carries one 1-based ball number, which gets the fly animation.
                    // Event 6 carries the full list.
                    ushort str = (ushort)parma;

                    UpdateBallsIcon(str);
                    break;
                case 5:
                    ShowTip(BaseDataMgr.instance.GetDataById<SysRumor>(60002).format, 5);
                    // The second tip replaces the first when that one's five seconds run out. The
                    // ball panel is hidden five seconds later.
                    vp_Timer.In(5f, delegate () {
                        ShowTip(BaseDataMgr.instance.GetDataById<SysRumor>(60003).format, 5);
                    });
                    vp_Timer.In(10f, delegate () {
                        m_dragonBallsParent.SetActive(false);
                    });
                    break;
                case 6:
                    List<ushort> ballsLsit = (List<ushort>)parma;
                    UpdateBallsIcon(ballsLsit);
                    // Six or more collected balls opens the rule panel.
                    if (ballsLsit.Count >= 6)
                    {
                        rule.SetActive(true);
                    }
                    break;
            }
        }
        else if (sender == RobberTreasureBattleMode.Instance)
        {
            switch (code)
            {
                case 8:
                    MapDungeonForenoticeMsg_4_63 msg = parma as MapDungeonForenoticeMsg_4_63;
                    SysCopyNotice item = BaseDataMgr.instance.getCopyNoticVo(msg.mapId, msg.phase);
                    // The center area is hidden for the configured time only when the notice
                    // config exists and has show == 1.
                    if (item != null && item.show == 1)
                    {
                        go_center.SetActive(false);
                        vp_Timer.In(item.time, delegate ()
                        {
                            go_center.SetActive(true);
                        });
                    }
                    break;
            }
        }
    }

    void ShowTip(string content, float time)
    {
        // A whole number of seconds; Update counts it down by one per tick and hides the tip when
        // it hits exactly zero.
        m_tipTime = time;
        m_tip.text = content;
        m_tip.gameObject.transform.parent.gameObject.SetActive(true);
    }

    void UpdateBallsIcon(List<ushort> balls)
    {
        for (ushort i = 0; i < m_balls.Length; i++)
        {
            // Sprite index i stands for ball number i + 1. For the list [2, 5], sprites 1 and 4
            // are lit and the counters read 2/7.
            m_balls[i].IsGray = !(balls.Contains((ushort)(i + 1)));
        }
        this.m_collectNum.text = balls.Count + "/" + 7;
        this.m_dragonBallNum.text = string.Format("( {0} / 7 )", balls.Count);
    }

    void UpdateBallsIcon(ushort balls)
    {
        // The count comes from the model's list, but the icon stays grey until DragonBallFly
        // finishes, one second later.
        DragonBallFly(m_balls[balls - 1].gameObject);
        this.m_collectNum.text = DragonBallBattleModel.Instance.m_balls.Count + "/" + 7;
        this.m_dragonBallNum.text = string.Format("( {0} / 7 )", DragonBallBattleModel.Instance.m_balls.Count);
    }

    void DragonBallFly(GameObject ball)
    {
        GameObject go = NGUITools.AddChild(m_dragonParent, m_dragonPrefab);
        go.GetComponent<UISprite>().spriteName = ball.GetComponent<UISprite>().spriteName;
        go.SetActive(true);
        // The clone first jumps to y 145 and a random x between -214 and 386. After 0.2 s it flies
        // for 0.8 s to the ball's position, converted into the parent's local space.
        TweenPosition.Begin(go, 0.2f, new Vector3(136 + UnityEngine.Random.Range(-350f, 250f), 145));
        vp_Timer.In(0.2f, delegate ()
        {
            TweenPosition.Begin(go, 0.8f, m_dragonParent.transform.InverseTransformPoint(ball.transform.position));
        });
        // Fires at 1 s, when both tweens have finished: the clone is destroyed and the real icon
        // lights up.
        vp_Timer.In(1f, delegate ()
        {
            Destroy(go);
            ball.GetComponent<UISprite>().IsGray = false;
        });
    }

    public override void Update()
    {
        // time starts at -1, so the first frame ticks at once. Later ticks come just over a second
        // apart, and every countdown below is counted in these ticks.
        if (Time.time - time > 1)
        {
            if (failExitTimeLeft == 0)
                OnContinueClick(null);
            if (failExitTimeLeft > 0)
                lab_failExitTimeLeft.text = "离开(" + (--failExitTimeLeft) + "秒)";
            if (successGoOnTimeLeft == 0)
                OnContinueClick(null);
            if (successGoOnTimeLeft > 0)
                lab_successGoOnTimeLeft.text = "继续挑战(" + (--successGoOnTimeLeft) + "秒)";

            timeLeft = MapMode.EndTimestamp - com.game.module.SystemData.ServerTime.Instance.Timestamp;
            // The timer label changes only while the remaining time lies within the map's
            // duration; otherwise it keeps its last text.
            if (timeLeft >= 0 && timeLeft <= MapParser.Instance.MapVo.duration)
                m_time.text = TimeUtil.GetTimeMmss(timeLeft);
            time = Time.time;
            if (m_tipTime > 0)
            {
                m_tipTime--;
            }
            if (m_tipTime == 0)
            {
                m_tipTime = -1;
                m_tip.gameObject.transform.parent.gameObject.SetActive(false);
            }

            if (reviveTime > 0)
            {
                reviveTime--;
                // On expiry the countdown is set to -1 first, so ReturnOnClick's guard lets the
                // automatic return through.
                if (reviveTime == 0)
                {
                    reviveTime = -1;
                    ReturnOnClick(null);
                    return;
                }
                UpdateRevivelabTime(reviveTime);
            }
        }
    }

    void UpdateRevivelabTime(int time)
    {
        // Each digit gets an "fh_" prefix, and one-digit values get a leading zero: 12 becomes
        // "fh_1fh_2" and 7 becomes "fh_0fh_7".
        if (time >= 10)
        {

            string s = time.ToString();
            string str = string.Empty;
            for (int i = 0; i < s.Length; i++)
            {
                str += "fh_" + s[i];
            }
            m_revivelab.text = str;
        }
        else
        {
            m_revivelab.text = "fh_0fh_" + time;
        }
    }

    List<GameObject> m_members = new List<GameObject>();
    private GameObject go_center;
    private float m_tipTime;
    private Button btn_return;
    private Button btn_revive;
}
