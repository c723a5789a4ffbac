/*
 * A side panel for the battle screen on boss maps. It lists the players on the map, shows the
 * boss's current belonger in its own slot, and offers an assist button with a cooldown and a
 * fight/boss toggle icon. TryOpen opens it only when MapParser reports a boss map. Several model
 * events, told apart by integer codes, then drive three rebuilds: the player list
 * (UpdatePlayerInfo), the belonger slot (InitBelongerInfo/UpdateBelonger) and the head tips.
 * Update runs every frame, and on dark-boss maps it also syncs the local player's attack target
 * and the cooldown text once per second. The players list, the attackMe ids and m_curBelonger are
 * shared across these paths.
 */
using System;
using System.Collections.Generic;
using com.game.manager;
using com.game.data;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.vo;
using Com.Game.Module.Copy;
using Com.Game.Module.Role;
using com.game.module.test;
using com.game.module.main;
using Proto;
using com.game.module.WorldLeader;
using com.game.utils;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using UnityEngine;
using com.game;
using com.game.consts;

public class DarkBossBattleView : BaseView<DarkBossBattleView>, BattleViewNode {

    /// <summary>
    /// Entry for the separate belonger slot. It stays null until InitBelongerInfo builds it and is
    /// reset to null on close, so the next belonger event after reopening rebuilds it.
    /// </summary>
    private DarkBossPlayer m_curBelonger = null; 

    /// <summary>
    /// 协助
    /// </summary>
    private UIGrid grid_players;
    /// <summary>
    /// 归属者
    /// </summary>
    private GameObject go_belonger;
    private GameObject assistInfo;
    private GameObject bossInfo;

    private UIScrollView scv_player;

    private UILabel times;
    private UILabel score;

    private Button btnAssist;

    /// <summary>
    /// 协助冷却时间
    /// </summary>
    private UILabel lab_cd;

    private Button btn_wen_b;

    private Button bossAttack;
    private UISprite bossAttackSp;
    private UILabel bossName;
    private UILabel bossAttackLab;

    /// <summary>
    /// Last state applied by SetBossIconState. Its start value 0 differs from both 1 and 2, so the
    /// first call sets the sprite and label.
    /// </summary>
    private int curState = 0;

    private float timer;
    /// <summary>
    /// Set when UpdateAttMeList records a new attacker id. It is consumed by the SkillMode code 272
    /// event, which then rebuilds the list once so the sort can move that attacker up.
    /// </summary>
    private bool havAddAttacker;
    /// <summary>
    /// Time of the last once-per-second tick in Update. Starting at 0 makes the first check pass at
    /// once.
    /// </summary>
    private float time;

    /// <summary>
    /// One entry per grid row, rebuilt from scratch by each UpdatePlayerInfo call.
    /// </summary>
    List<DarkBossPlayer> players = new List<DarkBossPlayer>();

    /// <summary>
    /// Role ids that SortList places ahead of other players. UpdateAttMeList(0) prunes ids that no
    /// longer have an entry in players.
    /// </summary>
    List<ulong> attackMe = new List<ulong>();

    public override bool IsLazyUI
    {
        get { return true; }
    }

    public override bool IsFullUI
    {
        get { return false; }
    }

    /// <summary>
    /// Looks up the child widgets once and wires the button handlers. The belonger slot, the assist
    /// info and the assist button start hidden until model data arrives.
    /// </summary>
    protected override void Init()
    {
        base.Init();
        grid_players = FindInChild<UIGrid>(("left/scrollview/grid_players"));
        scv_player = FindInChild<UIScrollView>("left/scrollview");
        go_belonger = FindChild("left/belonger");
        go_belonger.SetActive(false);
        btnAssist = FindInChild<Button>("btn_assist");
        btnAssist.onClick = OnAssist;
        lab_cd = btnAssist.FindInChild<UILabel>("lab_cd");

        assistInfo = FindChild("left/assistInfo");
        bossInfo = FindChild("left/bossInfo");

        bossAttackSp = bossInfo.FindInChild<UISprite>("go/icon");
        bossAttackLab = bossInfo.FindInChild<UILabel>("go/lab");

        bossAttack = bossInfo.GetComponent<Button>();
        bossAttack.onClick = OnClick;

        bossName = bossInfo.FindInChild<UILabel>("bossName");

        times = assistInfo.FindInChild<UILabel>("times");
        score = assistInfo.FindInChild<UILabel>("score");

        assistInfo.SetActive(false);
        btnAssist.SetActive(false);

        btn_wen_b = FindInChild<Button>("left/btn_wen_b");
        // The rules button opens one of two rules-window ids, chosen by whether the map is a
        // dark-boss map.
        btn_wen_b.onClick = delegate(GameObject o)
        {
            if (MapParser.Instance.IsDarkBoss)
            {
                com.game.Public.Rules.RulesView.instance.ShowWindow(497, null);
            }
            else
            {
                com.game.Public.Rules.RulesView.instance.ShowWindow(117, null);
            }
        };
    }

    /// <summary>
    /// Lays out the grid rows first and then resets the scroll view, so the view matches the
    /// rebuilt rows.
    /// </summary>
    public void RepostionGrid()
    {
        grid_players.Reposition();
        scv_player.ResetPosition();
    }

    /// <summary>
    /// Clears the chosen attack role and enables half AI, then shows the fighting state. Update
    /// recomputes that state every frame from the current attack target.
    /// </summary>
    void OnClick(GameObject go)
    {
        AppMap.Instance.me.SetAttackRole(null);
        AppMap.Instance.me.SetHalfAi(true);
        SetBossIconState(1);
    }

    /// <summary>
    /// State 1 shows the fighting icon and label; any other value shows the plunder icon. Widgets
    /// change only when the state changes, so calling this every frame from Update is cheap while
    /// the state holds.
    /// </summary>
    public void SetBossIconState(int state)
    {
        if (curState != state)
        {
            curState = state;
            if (state == 1)
            {
                bossAttackSp.SetCommon("icon_qdz");
                bossAttackLab.text = "战斗中";
            }
            else
            {
                bossAttackSp.SetCommon("icon_lueduo");
                bossAttackLab.text = "战斗";
            }
        }
    }

    void OnAssist(GameObject go)
    {
        Singleton<DarkBossControl>.Instance.RequestAssist();
    }

    /// <summary>
    /// On a boss map, closes the battle's top view, shows the exit button, opens this view and
    /// returns true. On any other map it does nothing and returns false.
    /// </summary>
    public bool TryOpen(com.game.module.battle.BattleView battle)
    {
        if (MapParser.Instance.IsBossMap)
        {
            battle.CloseTopView(false);
            Singleton<MainTopRightView>.Instance.SetShowExit(true);
            OpenView();
            return true;
        }

        return false;
    }

    /// <summary>
    /// Clears the labels and hides the assist button. On dark-boss maps it requests the assist
    /// count and info, then fills the reward line from row 1049 of SysMiscClient: num[0][0] is
    /// passed to GetGoodsName and num[0][1] is printed as the amount. IsAutoTarget is set here and
    /// cleared in HandleBeforeCloseView.
    /// </summary>
    protected override void HandleAfterOpenView()
    {
        base.HandleAfterOpenView();
        times.text = score.text = string.Empty;
        btnAssist.SetActive(false);
        if (MapParser.Instance.IsDarkBoss)
        {
            Singleton<DarkBossControl>.Instance.RequestAssistCount();
            Singleton<DarkBossControl>.Instance.RequestAssistInfo();
            assistInfo.SetActive(true);
            uint[][] strings = BaseDataMgr.instance.GetDataById<SysMiscClient>(1049).num;
            string itemName = GoodsConst.GetGoodsName(strings[0][0]);
            uint score = strings[0][1];
            this.score.text = string.Format("协助成功可获得{0}：[ffe400]{1}", itemName, score);
            Singleton<DarkBossModel>.Instance.IsAutoTarget = true;
        }
        else
        {
            assistInfo.SetActive(false);
        }

        // If the map gives no monster name, retries once after 2 seconds from the boss display,
        // and only if the view is still open.
        string name = MapParser.Instance.GetMonsterName();

        if (!string.IsNullOrEmpty(name))
        {
            bossName.text = name;
        }
        else
        {
            bossName.text = string.Empty;
            vp_Timer.In(2, () =>
            {
                if (IsOpened)
                {
                    var md = AppMap.Instance.GetBoss();
                    if (md != null)
                        bossName.text = md.MonsterVo.Name;
                }
            }, null);
        }

        timer = Time.realtimeSinceStartup;
    }

    /// <summary>
    /// DarkBossModel is subscribed only on dark-boss maps, while CancelUpdateHandler removes every
    /// handler. Removing a delegate that was never added leaves a C# event unchanged.
    /// </summary>
    public override void RegisterUpdateHandler()
    {
        if (MapParser.Instance.IsDarkBoss)
        {
            Singleton<DarkBossModel>.Instance.dataUpdated += DataUpdated;
        }

        Singleton<DarkBossBattleModel>.Instance.dataUpdated += DataUpdated;
        Singleton<DarkBossBattleModel>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
        Singleton<WorldLeaderMode>.Instance.dataUpdated += WorldLeaderDataUpdate;
        Singleton<SkillMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;

        Singleton<BloodBossModel>.Instance.dataUpdated += BloodBossDataUpdate;
    }

    /// <summary>
    /// Code 1 runs the same refresh as DarkBossBattleModel code 4. The belonger id comes from
    /// BloodBossModel, but the has-belonger check still comes from DarkBossBattleModel. The order
    /// is slot data, then slot visibility, then the list (which hides the belonger's row), then the
    /// head tips.
    /// </summary>
    void BloodBossDataUpdate(object sender, int code)
    {
        if (code == 1)
        {
            if(m_curBelonger == null)
                InitBelongerInfo();
            else
                m_curBelonger.SetData(Singleton<DarkBossBattleModel>.Instance.CheckHasBelonger() ? AppMap.Instance.GetRoleDisplay(Singleton<BloodBossModel>.Instance.GetBelongerID()) : null);
            
            ChangeBelongerActive(Singleton<DarkBossBattleModel>.Instance.CheckHasBelonger());
            UpdatePlayerInfo();
            UpdateBelongerTips();
        }
    }

    /// <summary>
    /// Code 5 mirrors DarkBossBattleModel code 4, including the buff-list refresh on an existing
    /// slot.
    /// </summary>
    void WorldLeaderDataUpdate(object sender, int code)
    {
        if (code == 5)
        {
            if (m_curBelonger == null)
                InitBelongerInfo();
            else
            {
                m_curBelonger.SetData(Singleton<DarkBossBattleModel>.Instance.CheckHasBelonger() ? AppMap.Instance.GetRoleDisplay(Singleton<DarkBossBattleModel>.Instance.GetBelongerID()) : null);
                m_curBelonger.UpdateBuffList();
            }
                
            ChangeBelongerActive(Singleton<DarkBossBattleModel>.Instance.CheckHasBelonger());
            UpdatePlayerInfo();
            UpdateBelongerTips();
        }
    }

    public override void CancelUpdateHandler()
    {
        Singleton<DarkBossModel>.Instance.dataUpdated -= DataUpdated;
        Singleton<DarkBossBattleModel>.Instance.dataUpdated -= DataUpdated;
        Singleton<DarkBossBattleModel>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
        Singleton<SkillMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;

        Singleton<WorldLeaderMode>.Instance.dataUpdated -= WorldLeaderDataUpdate;
        Singleton<BloodBossModel>.Instance.dataUpdated -= BloodBossDataUpdate;
    }

    /// <summary>
    /// DarkBossBattleModel code 3 carries a role id and refreshes only that entry's PK mode.
    /// SkillMode code 272 carries an id that is parsed from its string form and passed to every
    /// entry and to the belonger slot.
    /// </summary>
    void DataUpdatedWithParam(object sender, int code, object param)
    {
        if (sender == Singleton<DarkBossBattleModel>.Instance)
        {
            if (code == 3)
            {
                ulong id = (ulong)param;
                DarkBossPlayer player = players.Find(g => { return g._RoleDisplay.ID == id; });
                if (player != null)
                    player.UpdatePKMode();
            }
        }
        else if (sender == Singleton<SkillMode>.Instance)
        {
            if (code == 272)
            {
                foreach (DarkBossPlayer player in players)
                {
                    player.SetAttackHero(ulong.Parse(param.ToString()));
                }
                if (havAddAttacker)
                {
                    havAddAttacker = false;
                    UpdatePlayerInfo();
                }
                if (m_curBelonger != null)
                    m_curBelonger.SetAttackHero(ulong.Parse(param.ToString()));
            }
        }
    }


    /// <summary>
    /// Shows used/max, for example count 2 and max 5 gives "2/5" in green.
    /// </summary>
    void UpdateCount()
    {
        DarkBossAssistCountMsg_157_7 info = Singleton<DarkBossModel>.Instance.MyAssistCount;
        times.text = string.Format("今日协助次数：[63eb63]{0}/{1}", info.count, info.max);
    }

    /// <summary>
    /// The assist button stays hidden on false dark-boss maps; elsewhere it shows only while the
    /// player is not already assisting.
    /// </summary>
    void UpdateAssistState()
    {
        if (MapParser.Instance.IsFalseDarkBoss)
        {
            btnAssist.SetActive(false);
            return;
        }

        btnAssist.SetActive(!Singleton<DarkBossModel>.Instance.IsInAssist());
    }

    void UpdateOtherAssistState()
    {
        foreach (DarkBossPlayer player in players)
        {
            player.UpdateAssistState();
        }
    }

    /// <summary>
    /// DarkBossModel codes: 7 rebuilds the list, recreates the belonger slot and updates the assist
    /// button; 8 updates the count; 9 refreshes each entry's assist state. DarkBossBattleModel
    /// codes: 5 prunes attackMe and rebuilds; 4 refreshes the belonger; 6 refreshes buffs only when
    /// the slot holds a role.
    /// </summary>
    public override void DataUpdated(object sender, int code)
    {
        if (sender == Singleton<DarkBossModel>.Instance)
        {
            switch (code)
            {
                case 7:
                    UpdatePlayerInfo();
                    InitBelongerInfo();
                    UpdateAssistState();
                    break;
                case 8:
                    UpdateCount();
                    break;
                case 9:
                    UpdateOtherAssistState();
                    break;
            }
        }

        else if (sender == Singleton<DarkBossBattleModel>.Instance)
        {
            if (code == 5)
            {
                UpdateAttMeList(0, true);
                UpdatePlayerInfo();
            }
            else if (code == 4)
            {
                if(m_curBelonger == null)
                    InitBelongerInfo();
                else
                {
                    m_curBelonger.SetData(Singleton<DarkBossBattleModel>.Instance.CheckHasBelonger() ? AppMap.Instance.GetRoleDisplay(Singleton<DarkBossBattleModel>.Instance.GetBelongerID()) : null);
                    m_curBelonger.UpdateBuffList();
                }
                
                ChangeBelongerActive(Singleton<DarkBossBattleModel>.Instance.CheckHasBelonger());
                UpdatePlayerInfo();
                UpdateBelongerTips();
            }
            else if (code == 6)
            {
                if(m_curBelonger != null && m_curBelonger._RoleDisplay != null)
                    m_curBelonger.UpdateBuffList();
            }
        }
    }

    /// <summary>
    /// With id 0, removes attackMe ids that have no entry in players. The i-- after Remove rechecks
    /// the element that shifted into slot i. Example: with attackMe [5,9] and only 9 listed, i=0
    /// removes 5, i returns to 0, and 9 is kept. Adding only sets havAddAttacker, so the rebuild
    /// waits for code 272; removing rebuilds at once.
    /// </summary>
    public void UpdateAttMeList(ulong id = 0, bool isAdd = true)
    {
        if (id == 0)
        {
            for (int i = 0; i < attackMe.Count; i++)
            {
                ulong allID = attackMe[i];
                var dis = players.Find((DarkBossPlayer o) => { return o._RoleDisplay.ID == allID; });
                if (dis == null)
                {
                    attackMe.Remove(attackMe[i]);
                    i--;
                }
            }
            return;
        }
        else
        {
            if (isAdd)
            {
                if (!attackMe.Contains(id))
                {
                    havAddAttacker = true;
                    attackMe.Add(id);
                }
            }
            else
            {
                if (attackMe.Contains(id))
                {
                    attackMe.Remove(id);
                    UpdatePlayerInfo();
                }
            }
        }
    }

    /// <summary>
    /// Sort order: first the player's own assist target (only while assisting), then the belonger,
    /// then ids in attackMe; every other pair compares equal. Example: if a is the belonger and b
    /// is in attackMe, the result is -1, so a comes first.
    /// </summary>
    int SortList(RoleDisplay a, RoleDisplay b)
    {
        int pi = 0;
        if (a == b) pi = 0;

        else if (Singleton<DarkBossModel>.Instance.IsInAssist() && a.ID == Singleton<DarkBossModel>.Instance.MyAssistInfo.assistId)
            pi = -1;

        else if (Singleton<DarkBossModel>.Instance.IsInAssist() && b.ID == Singleton<DarkBossModel>.Instance.MyAssistInfo.assistId)
            pi = 1;

        else if (Singleton<DarkBossBattleModel>.Instance.GetBelongerID() == a.ID)
            pi = -1;

        else if (Singleton<DarkBossBattleModel>.Instance.GetBelongerID() == b.ID)
            pi = 1;

        else if (attackMe.Contains(a.ID) && !attackMe.Contains(b.ID))
            pi = -1;

        else if (attackMe.Contains(b.ID) && !attackMe.Contains(a.ID))
            pi = 1;

        return pi;
    }

    /// <summary>
    /// While assisting, sorts a copy of the map's player list. Otherwise it sorts AppMap's
    /// playerList itself through the cast. Rows are produced by GetGameObjList with the grid's
    /// first child as template, one per player.
    /// </summary>
    public void UpdatePlayerInfo()
    {
        players.Clear();

        List<RoleDisplay> list;

        if (Singleton<DarkBossModel>.Instance.IsInAssist())
        {
            list = new List<RoleDisplay>();
            list.AddRange(AppMap.Instance.playerList);
            DarkBossAssistInfoMsg_157_9 info = Singleton<DarkBossModel>.Instance.MyAssistInfo;
        }
        else
        {
            list = AppMap.Instance.playerList as List<RoleDisplay>;
        }

        list.Sort(new System.Comparison<RoleDisplay>(SortList));

        int count = list.Count;
        List<GameObject> goList = VoUtils.GetGameObjList(grid_players, grid_players.transform.GetChild(0).gameObject, count, true);
        int goCount = 0;
        GameObject go = null;
        for (int i = 0; i < list.Count; i++)
        {
            if (goCount == goList.Count || goCount == list.Count || i == list.Count) continue;
            go = goList[goCount];
            DarkBossPlayer player = new DarkBossPlayer(go);
            player.SetData(list[i]);
            players.Add(player);

            // The belonger still gets an entry but its row is hidden, because it is shown in the
            // separate slot.
            if (list[i].ID == Singleton<DarkBossBattleModel>.Instance.GetBelongerID())
                go.SetActive_EX(false);
            else
                go.SetActive_EX(true);
            goCount++;
        }

        RepostionGrid();
    }

    /// <summary>
    /// Shows or hides the belonger slot and moves the boss panel to make room: true gives
    /// (68,114)*1.5 = (102,171), false gives (102,78).
    /// </summary>
    void ChangeBelongerActive(bool state)
    {
        if (m_curBelonger != null)
            m_curBelonger.ChangeActive(state);
        else
            go_belonger.SetActive(state);

        bossInfo.transform.localPosition = new Vector2(68, state ? 114 : 52) * 1.5f;
    }

    /// <summary>
    /// 给有归属的那个玩家添加提示
    /// </summary>
    void UpdateBelongerTips()
    {
        // The tip is set only on the belonger and removed from every other player on the map.
        var dics = AppMap.Instance.playerList;
        var id = Singleton<DarkBossBattleModel>.Instance.GetBelongerID();
        for (int i = 0; i < dics.Count; i++)
        {
            if (dics[i].ID == id)
                dics[i].InitHeadTips("Boss归属");
            else
                dics[i].DestroyHeadTips();
        }

        if (MapParser.Instance.IsDarkBoss)
            UpdateOtherAssistState();
    }



    /// <summary>
    /// Removes the player's own head tip, drops the slot entry so the next open rebuilds it, turns
    /// auto-targeting off and hides the slot.
    /// </summary>
    protected override void HandleBeforeCloseView()
    {
        base.HandleBeforeCloseView();
        AppMap.Instance.me.DestroyHeadTips();
        m_curBelonger = null;
        Singleton<DarkBossModel>.Instance.IsAutoTarget = false;
        go_belonger.SetActive(false);
    }


    /// <summary>
    /// Wraps the existing "left/belonger" object in a new entry on every call and then fills it
    /// through UpdateBelonger.
    /// </summary>
    void InitBelongerInfo() 
    {
        GameObject belonger = this.FindChild("left/belonger");
        m_curBelonger = new DarkBossPlayer(belonger);
        m_curBelonger.InitBelongerPre(belonger);
        UpdateBelonger();
    }

    /// <summary>
    /// Requires m_curBelonger to be set. The slot is cleared when there is no belonger or when the
    /// belonger's display is not on the map.
    /// </summary>
    public void UpdateBelonger()
    {
        if (!Singleton<DarkBossBattleModel>.Instance.CheckHasBelonger())
        {
            m_curBelonger.SetData(null);
            return;
        }

        RoleDisplay rd = AppMap.Instance.GetRoleDisplay(Singleton<DarkBossBattleModel>.Instance.GetBelongerID());
        if (rd == null)
        {
            m_curBelonger.SetData(null);
            return;
        }
        m_curBelonger.SetData(rd);
    }

    /// <summary>
    /// The icon shows fighting when there is no target or the target is a monster, and the other
    /// state for any other target. Entry updates run before base.Update.
    /// </summary>
    public override void Update()
    {
        ActionDisplay attac = AppMap.Instance.me.AttackRoleDis;
        if (attac == null || attac is MonsterDisplay)
            SetBossIconState(1);
        else
            SetBossIconState(2);

        if (m_curBelonger != null)
            m_curBelonger.Update();

        for (int i = 0; i < players.Count; i++)
        {
            if (players[i] != null)
                players[i].Update();
        }

        base.Update();

        // Once per second on dark-boss maps: refreshes the belonger's buffs, reports the current
        // target id (0 when none) unless assisting, and redraws the cooldown.
        if (MapParser.Instance.IsDarkBoss && Time.realtimeSinceStartup - time > 1)
        {
            if (m_curBelonger != null)
                m_curBelonger.UpdateBuffList();

            
            time = Time.realtimeSinceStartup;
            if (!Singleton<DarkBossModel>.Instance.IsInAssist())
            {
                ActionDisplay target = AppMap.Instance.me.AttackRoleDis;
                if (target == null)
                    Singleton<DarkBossControl>.Instance.SynAttTarget(0);
                else
                    Singleton<DarkBossControl>.Instance.SynAttTarget(target.ID);
            }
            ShowCD();
        }
    }

    /// <summary>
    /// For example, an AssistCD of 12 shows "12秒" in green; 0 or less shows an empty label.
    /// </summary>
    void ShowCD()
    {
        var tt = Singleton<DarkBossModel>.Instance.AssistCD;
        if (tt > 0)
            lab_cd.text = string.Format("[63eb63]{0}秒", tt);
        else
            lab_cd.text = string.Empty;
    }
}
