/*
 * Shows the in-battle side panel for the Zork door boss map: a fixed panel for the player who
 * holds the boss, a scrolling ranked list of the other contenders, and a boss button with the boss
 * name. Rank data arrives from ZorkDoorBossMode as code 2, is sorted, and is bound to reused grid
 * rows. Hit notifications from SkillMode mark the rows of players who are attacking the local
 * player, and the attackMe set moves those rows up the list. Each frame Update refreshes the head
 * tip over the occupier, the boss button state and every row. Each row ends its attacking flag
 * after one second and reports back through the view's singleton.
 */
using UnityEngine;
using System.Collections.Generic;
using Proto;
using Com.Game.Module;
using Com.Game.Module.BOSS;
using Com.Game.Module.Role;
using System;
using com.game.vo;
using com.u3d.bases.display.character;
using com.u3d.bases.display;



using com.game.module.test;
using com.game.Public.Message;
using com.game;
using com.net;
using com.game.module.effect;
using com.game.utils;
using Assets.Scripts.com.game.manager;
using Assets.Scripts.com.game.utils;
using com.game.module.battle;
using com.game.module.main;
using com.game.Public.Rules;
using com.game.consts;
using com.game.module.map;
/// <summary>
/// Implements BattleViewNode, so the battle view can hand control over through TryOpen. The nested
/// row component calls back into this view through
/// Singleton&lt;ZorkDoorBossBattleView&gt;.Instance.
/// </summary>
public class ZorkDoorBossBattleView : BaseView<ZorkDoorBossBattleView>, BattleViewNode
{
    /// <summary>
    /// Row components for the grid, rebuilt in rank order on every UpdateList call. Update and
    /// UpdateAttMeList walk this list.
    /// </summary>
    List<ZorkDoorBossPlayer> players = new List<ZorkDoorBossPlayer>();
    /// <summary>
    /// Component on the fixed belonger panel. InitBelongerPre marks it, so it follows the
    /// occupier's rules for time and the fight button.
    /// </summary>
    ZorkDoorBossPlayer bs;
    private UIGrid grid;
    private UIScrollView scrollView;
    public override bool IsLazyUI
    {
        get
        {
            return true;
        }
    }
    /// <summary>
    /// Takes over only on the Zork door boss map: it closes the battle's top view, shows the exit
    /// button and opens this view. On any other map it returns false, so the caller can try another
    /// node.
    /// </summary>
    public bool TryOpen(BattleView battle)
    {
        if (MapParser.Instance.IsZorkDoorBoss)
        {
            battle.CloseTopView();
            Singleton<MainTopRightView>.Instance.SetShowExit(true);
            OpenView();            
            return true;
        }
        return false;
    }

    /// <summary>
    /// belongId is the occupier's role id, or 0 when there is none. lastBelongId keeps the previous
    /// id until Update clears its head tip, and needUpdateBelong makes Update keep retrying the new
    /// tip.
    /// </summary>
    bool isInitedView = false;
    public ulong belongId = 0;
    ulong lastBelongId = 0;    
    bool needUpdateBelong = false;
    /// <summary>
    /// Looks up and wires the UI only once, guarded by isInitedView. On every open it then resets
    /// the belonger panel to hidden and shows the list.
    /// </summary>
    private void InitView()
    {
        if (!isInitedView)
        {
            isInitedView = true;
            GameObject bggo = FindChild("left/belonger");            
            bs = bggo.AddMissingComponent<ZorkDoorBossPlayer>();

            grid = FindInChild<UIGrid>("left/scrollview/grid_players");
            // Hides the first grid row so nothing shows before rank data is bound.
            FindChild("left/scrollview/grid_players/0").SetActive_EX(false);
            scrollView = FindInChild<UIScrollView>("left/scrollview");

            btn_wen_b = FindInChild<Button>("left/btn_wen_b");
            btn_wen_b.onClick = delegate(GameObject o)
            {
                // Rules window 498 is the same id that ZorkDoorBossView returns as its panelID.
                RulesView.instance.ShowWindow(498);
            };

            bossInfo = FindChild("left/bossInfo");
            bossAttackSp = NGUITools.FindInChild<UISprite>(bossInfo, "go/icon");
            bossAttackLab = NGUITools.FindInChild<UILabel>(bossInfo, "go/lab");
            bossAttack = bossInfo.GetComponent<Button>();
            bossAttack.onClick = OnClick;
            bossName = NGUITools.FindInChild<UILabel>(bossInfo, "bossName");
        }
        bs.InitBelongerPre();

        ChangeBelongerActive(false);        
        scrollView.gameObject.SetActive_EX(true);        
    }

    /// <summary>
    /// Boss button handler: it drops the current player target and turns on half AI. It sets the
    /// icon state at once instead of waiting for Update.
    /// </summary>
    void OnClick(GameObject go)
    {
        AppMap.Instance.me.SetAttackRole(null);
        AppMap.Instance.me.SetHalfAi(true);
        SetBossIconState(1);
    }

    /// <summary>
    /// Remembers the icon state so SetBossIconState only touches the sprite and label when the
    /// state changes. State 1 uses the icon_qdz look; any other value uses the icon_lueduo look.
    /// </summary>
    int curState = 0;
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
    /// <summary>
    /// Resets belongId before the first UpdateList, so the occupier found there counts as a change
    /// and gets its head tip. If the map has no monster name yet, the name is read once, two
    /// seconds later, from the boss display, and only if the view is still open.
    /// </summary>
    protected override void HandleAfterOpenView()
    {
        base.HandleAfterOpenView();
        InitView();

        belongId = 0;
        UpdateList(Singleton<ZorkDoorBossMode>.Instance.rankList);
        string name = MapParser.Instance.GetMonsterName();
        if (!string.IsNullOrEmpty(name))
        {            
            bossName.text =name ;
        }
        else
        {
            bossName.text = string.Empty;
            vp_Timer.In(2f, delegate()
            {
                if (IsOpened)
                {
                    MonsterDisplay boss = AppMap.Instance.GetBoss();
                    if (boss != null)
                    {
                        bossName.text=boss.MonsterVo.Name;
                    }
                }
            });
        }
    }

    /// <summary>
    /// Sets the shared rankList in ZorkDoorBossMode to null, so a later open starts empty until new
    /// rank data arrives. It also removes the occupier's head tip from the map.
    /// </summary>
    protected override void HandleBeforeCloseView()
    {
        base.HandleBeforeCloseView();
        if (bs != null)
            bs.ClearData();

        Singleton<ZorkDoorBossMode>.Instance.rankList = null;
        ChangeBelongerActive(false);
        AppMap.Instance.SetHeadTipsByRoleId(null, belongId, true);
    }

    /// <summary>
    /// First clears the head tip of the previous occupier, then tries to place the tip on the new
    /// one until SetHeadTipsByRoleId returns true. A failed call is retried on the next frame. The
    /// boss icon is state 1 while the player has no target or targets a monster, and state 2 while
    /// the player targets any other display. Then every row and the belonger panel refresh their
    /// HP, timers and fight state.
    /// </summary>
    public override void Update()
    {
        
        if (lastBelongId !=0)
        {            
            AppMap.Instance.SetHeadTipsByRoleId(null, lastBelongId, true);            
            lastBelongId = 0;
        }
        if (needUpdateBelong)
        {
            if (AppMap.Instance.SetHeadTipsByRoleId("当前占领", belongId, false))
            {
                needUpdateBelong = false;
            }            
        }
        ActionDisplay attackRoleDis = AppMap.Instance.me.AttackRoleDis;
        if (attackRoleDis == null||attackRoleDis is MonsterDisplay)
        {
            SetBossIconState(1);
        }
        else
        {
            SetBossIconState(2);
        }

        for (int i = 0; i < players.Count; i++)
        {
            if (players[i] != null)
                players[i].UpdateView();
        }

        if (bs != null)
            bs.UpdateView();
    }

    /// <summary>
    /// Shows or hides the belonger panel and moves the boss info block to fit: y is 163 while the
    /// panel shows and 75 while it is hidden.
    /// </summary>
    public void ChangeBelongerActive(bool state)
    {
        if (bs != null)
        { bs.gameObject.SetActive(state); }
        bossInfo.transform.localPosition = new Vector2(88f, state ? 163 : 75);
    }
    
    /// <summary>
    /// Sorts the given list in place, so ZorkDoorBossMode.rankList itself is reordered: occupier
    /// first, then players attacking the local player, then by ascending id. For example, with
    /// belongId 5, attackMe {9} and ids 3, 9, 5, the order becomes 5, 9, 3. A null or empty list
    /// leaves len at 0 and no occupier, so the belonger panel is cleared and hidden and no rows are
    /// bound.
    /// </summary>
    private void UpdateList(List<PCustomDataType.PRankZorkDoor> rankList,  bool isSort = false )
    {
        int len = 0;
        List<PCustomDataType.PRankZorkDoor> newRankList = null;
        PCustomDataType.PRankZorkDoor belonger = null;
        if (rankList != null && rankList.Count > 0)
        {
            belonger = null;

            #region 排序
            belonger = rankList.Find(o => { return o.isCurOccupy == 1; });

            newRankList = rankList;
            len = newRankList.Count;

            newRankList.Sort(SortList);
            #endregion
        }

        ulong nowBelongId = 0;
        if (belonger != null)
        {            
            bs.UpdateData(belonger);
            ChangeBelongerActive(true);
            nowBelongId = belonger.id;
        }
        else
        {
            bs.ClearData();
            ChangeBelongerActive(false);
        }
        // A change of occupier queues the head tip swap that Update carries out on the next frame.
        if (nowBelongId != belongId)
        {        
            lastBelongId = belongId;
            belongId = nowBelongId;
            needUpdateBelong = true;            
        }
        players.Clear();
        List<GameObject> gridChildren = VoUtils.GetGameObjList(grid, len);
        for (int i = 0; i < len; i++)
        {
            GameObject go = gridChildren[i];
            ZorkDoorBossPlayer player = go.AddMissingComponent<ZorkDoorBossPlayer>();
            players.Add(player);
            // isSort is true only after a new attacker was added; then each row's attacking flag
            // is reset from attackMe. Otherwise each reused row component keeps the flag it
            // already had.
            if (isSort)
            {
                player.UpdateData(newRankList[i], true, attackMe.Contains(newRankList[i].id));
            }
            else
            {
                player.UpdateData(newRankList[i]);
            }
            // The occupier is already shown in the belonger panel, so its list row is hidden
            // unless that player is attacking the local player.
            if (newRankList[i] == belonger && (!attackMe.Contains(newRankList[i].id)))
            {
                go.SetActive(false);
            }
        }        
        RepostionGrid();
    }
    /// <summary>
    /// Lays out the grid again and snaps the scroll view back to its start. Rows call this when
    /// they show or hide themselves.
    /// </summary>
    public void RepostionGrid()
    {
        grid.Reposition();
        scrollView.ResetPosition();
    }
    /// <summary>
    /// Subscribes to rank updates and to SkillMode's events that carry a parameter.
    /// CancelUpdateHandler removes the same two handlers.
    /// </summary>
    public override void RegisterUpdateHandler()
    {
        Singleton<ZorkDoorBossMode>.Instance.dataUpdated += DataUpdated;
        Singleton<SkillMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
    }

    public override void CancelUpdateHandler()
    {
        Singleton<ZorkDoorBossMode>.Instance.dataUpdated -= DataUpdated;
        Singleton<SkillMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
    }
    /// <summary>
    /// Set by UpdateAttMeList when a new attacker id is added. The next code 272 event reads it and
    /// rebuilds the list once.
    /// </summary>
    bool havAddAttacker = false;
    /// <summary>
    /// For SkillMode code 272, param holds a role id as text, and every row and the belonger panel
    /// check it against their role. A matching row adds the id to attackMe. If that added a new id,
    /// the list is rebuilt sorted, with attack flags taken from attackMe.
    /// </summary>
    private void DataUpdatedWithParam(object sender, int code, System.Object param)
    {
        if (sender == Singleton<SkillMode>.Instance)
        {
            if (code == 272)
            {
                foreach (ZorkDoorBossPlayer player in players)
                {
                    player.SetAttackHero(ulong.Parse(param.ToString()));
                }
                if (havAddAttacker)
                {
                    havAddAttacker = false;
                    UpdateList(Singleton<ZorkDoorBossMode>.Instance.rankList, true);
                }
            }
            if (bs != null && code == 272)
            {
                bs.SetAttackHero(ulong.Parse(param.ToString()));
            }
        }
    }

    /// <summary>
    /// Code 2 equals ZorkDoorBossMode.UPDATE_RANK_LIST. Stale attacker ids are removed against the
    /// rows bound so far, and then the new list is bound.
    /// </summary>
    public override void DataUpdated(object sender, int code)
    {
        switch (code)
        {
            case 2:
                UpdateAttMeList();
                UpdateList(Singleton<ZorkDoorBossMode>.Instance.rankList);
                break;
        }
    }
    /// <summary>
    /// Ids of players who hit the local player within the last second. SortList and UpdateList both
    /// read it.
    /// </summary>
    List<ulong> attackMe = new List<ulong>();
    /// <summary>
    /// With id 0, removes every id that has no matching row, stepping i back after each removal so
    /// the next id is not skipped. A non-zero id with isAdd true is added once and sets
    /// havAddAttacker without a rebuild. With isAdd false, the id is removed and the list is
    /// rebuilt at once, unsorted.
    /// </summary>
    public void UpdateAttMeList(ulong id = 0, bool isAdd = true)
    {
        if (id == 0)
        {
            for (int i = 0; i < attackMe.Count; i++)
            {
                ZorkDoorBossPlayer player = players.Find((o) =>
                {
                    return o.role.id == attackMe[i];
                });
                if (player == null)
                {
                    attackMe.Remove(attackMe[i]);
                    i--;
                }
            }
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
                    UpdateList(Singleton<ZorkDoorBossMode>.Instance.rankList);
                }                
            }                                
        }
    }
    /// <summary>
    /// Comparison for List.Sort. The same reference gives 0 and the occupier sorts before anyone.
    /// An id in attackMe sorts before one that is not, and any remaining tie falls back to
    /// ascending id.
    /// </summary>
    private int SortList(PCustomDataType.PRankZorkDoor a, PCustomDataType.PRankZorkDoor b)
    {
        int dValue = 0;
        if (a == b)
        {
            dValue = 0;
        }
        else if (belongId == a.id)
        {
            dValue = -1;
        }
        else if (belongId == b.id)
        {
            dValue = 1;
        }
        else if (attackMe.Contains(a.id) && !attackMe.Contains(b.id))
        {
            dValue = -1;
        }
        else if (attackMe.Contains(b.id) && !attackMe.Contains(a.id))
        {
            dValue = 1;
        }
        if (dValue != 0) { return dValue; }
        return a.id.CompareTo(b.id);
    }

    /// <summary>
    /// One row of the panel, bound to a PRankZorkDoor entry. Its UI references are looked up in
    /// Init on the first UpdateData call.
    /// </summary>
    internal class ZorkDoorBossPlayer : MonoBehaviour
    {
        UISprite go_icon;
        UILabel lab_name;
        UISprite sp_self;
        Button btn_fight;
        UISlider slider_hp;
        UILabel lab_hp;
        /// <summary>
        /// attacking stays true while this row's player has hit the local player within the last
        /// second. attackTimer counts the seconds since the last hit.
        /// </summary>
        bool attacking = false;
        float attackTimer = 0f;
        UILabel occupyTime;
        bool inited = false;
        public PCustomDataType.PRankZorkDoor role = null;

        /// <summary>
        /// isBelonger marks the fixed occupier panel. curTime is the real time at which role was
        /// bound, used to advance occupySeconds locally.
        /// </summary>
        bool isBelonger = false;
        float curTime = 0f;
        UILabel stateLab;
        public void Init()
        {
            if (!inited)
            {
                inited = true;
                //InitUI
                go_icon = NGUITools.FindInChild<UISprite>(gameObject, "go_icon");
                lab_name = NGUITools.FindInChild<UILabel>(gameObject, "lab_name");
                sp_self = NGUITools.FindInChild<UISprite>(gameObject, "sp_self");
                btn_fight = NGUITools.FindInChild<Button>(gameObject, "btn_fight");
                btn_fight.onClick = OnFightClick;
                slider_hp = NGUITools.FindInChild<UISlider>(gameObject, "slider_hp");
                lab_hp = NGUITools.FindInChild<UILabel>(gameObject, "lab_hp");
                occupyTime = NGUITools.FindInChild<UILabel>(gameObject, "lab_buff_b");
                stateLab = NGUITools.FindInChild<UILabel>(gameObject, "state");
                bg = NGUITools.FindInChild<UISprite>(gameObject, "Bg");
                lab_hp.text = string.Empty;
                
            }
        }
        /// <summary>
        /// Called for each hit notification. A match on the bound role restarts the one-second
        /// timer; on the first hit of a run it also registers the id with the view.
        /// </summary>
        public void SetAttackHero(ulong uid)
        {                        
            if (role!=null&&uid == role.id)
            {
                
                if (!attacking)
                {
                    attacking = true;
                    Singleton<ZorkDoorBossBattleView>.Instance.UpdateAttMeList(uid);
                }
                    
                attackTimer = 0f;
            }
        }
        /// <summary>
        /// Targets this row's player and switches to half AI when the map has a display for that
        /// player; otherwise it shows a message.
        /// </summary>
        void OnFightClick(GameObject go)
        {   
            if (role == null) { return; }
            RoleDisplay player = AppMap.Instance.GetPlayer(role.id.ToString());
            if (player != null)
            {
                AppMap.Instance.me.SetAttackRole(player);
                AppMap.Instance.me.SetHalfAi(true);
                ChangeBgState(3);
            }
            else
            {
                MessageManager.Show("玩家不在视野范围内");
            }
        }
        public void InitBelongerPre()
        {
            isBelonger = true;
        }
        int curState = -1;
        /// <summary>
        /// Binds a rank entry; a null entry clears role and returns before any UI is touched. With
        /// checkAttack, the caller's attack flag replaces the current one and the timer restarts.
        /// The background goes back to state 0 and the time baseline restarts.
        /// </summary>
        public void UpdateData(PCustomDataType.PRankZorkDoor p, bool checkAttack = false, bool attacking=false)
        {
            Init();
            role = p;
            if (p==null) { return; }
            if (checkAttack)
            {                
                attackTimer = 0f;
                this.attacking = attacking;
            }
            ChangeBgState(0);            
            lab_name.text = p.name;            
            UpdateBlood();
            curTime = Time.realtimeSinceStartup;
            UpdateTime();
            UpdateHead();
        }

        /// <summary>
        /// Shows occupySeconds plus the whole seconds since binding; for example, 30 with 12.7 s
        /// elapsed shows 42. Only the belonger panel calls this every frame; list rows call it only
        /// when they are bound again.
        /// </summary>
        void UpdateTime()
        {
            int addTime = 0;
            if (curTime != 0)
            {
                addTime = (int)(Time.realtimeSinceStartup - curTime);
            }
            occupyTime.text = string.Format("占领时间：{0}秒", role.occupySeconds + addTime);
        }
        /// <summary>
        /// Only drops role, so UpdateView returns early until new data is bound.
        /// </summary>
        public void ClearData()
        {
            role = null;
        }
        
        /// <summary>
        /// Reads HP from MeVo for the local player and from PlayerMgr for others. The bar is filled
        /// with CurHp over Hp, so 300 of 1200 gives 0.25. Returns CurHp, or 0 when there is no role
        /// or no player data.
        /// </summary>
        ulong UpdateBlood()
        {
            if (role == null) { return 0; }
            PlayerVo vo=null;            
            if (role.id == MeVo.instance.Id)
            {
                vo = MeVo.instance;
            }
            else
            {                
                vo = PlayerMgr.instance.getPlayer(role.id);
            }

            if (vo != null)
            {
                float proc = vo.CurHp * 1f / vo.Hp;
                slider_hp.value = proc;
                lab_hp.text = vo.CurHp.ToString();
                return vo.CurHp;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// The belonger panel is shown again and its time advanced while the occupier's HP reads
        /// non-zero. An attacking row counts time up; after more than one second without a hit it
        /// leaves attackMe and returns to state 0. Until then it shows state 4 if the local player
        /// targets it and state 1 if not. A row that is not attacking shows state 3 while targeted
        /// and state 0 otherwise.
        /// </summary>
        public void UpdateView()
        {
            if (role == null) { return; }            
            ulong curBlood= UpdateBlood();
            if (isBelonger)
            {
                if (curBlood != 0)
                {
                    Singleton<ZorkDoorBossBattleView>.Instance.ChangeBelongerActive(true);
                    UpdateTime();
                }
            }
            UpdateFightState();
            if (attacking)
            {
                attackTimer += Time.deltaTime;
                if (attackTimer > 1f)
                {
                    attacking = false;
                    Singleton<ZorkDoorBossBattleView>.Instance.UpdateAttMeList(role.id, false);
                    ChangeBgState(0);
                }
                else
                {
                    ActionDisplay attackrole = AppMap.Instance.me.AttackRoleDis;
                    if (attackrole == null || attackrole.ID != role.id)
                    {
                        ChangeBgState(1);
                    }
                    else
                    {
                        ChangeBgState(4);
                    }
                }
            }
            if (!attacking)
            {

                if (AppMap.Instance.me.AttackRoleDis != null && AppMap.Instance.me.AttackRoleDis.ID == role.id )
                {
                    ChangeBgState(3);
                }
                else
                {
                    ChangeBgState(0);
                }
            }
        }
        
        UISprite bg;
        /// <summary>
        /// Sets the background and button look per state: 0 idle, 1 attacked by this player but not
        /// targeted, 4 attacked and targeted, 3 targeted without being attacked. Only state changes
        /// are applied. The occupier's row is shown in states 1 and 4 and hidden in 0 and 3, which
        /// matches the hiding rule in UpdateList.
        /// </summary>
        void ChangeBgState(int state)
        {
            if (curState!=state)
            {
                GameUtils.Print(state, role.id);
                bool isBelong = Singleton<ZorkDoorBossBattleView>.Instance.belongId == role.id;
                curState = state;
                if (state == 0)
                {
                    if (bg != null)
                    {
                        bg.SetCommon("renwu_diban");
                        bg.GetComponent<TweenAlpha>().enabled = false;
                        stateLab.text = string.Empty;
                        if (isBelong)
                        {
                            ChangeBlongerVisible(false);
                        }
                            
                    }
                    btn_fight.label.text = "抢夺";
                    btn_fight.background.spriteName = "icon_lueduo";
                }
                else if (state == 1||state==4)
                {
                    btn_fight.background.spriteName = "icon_qdz";
                    if (bg != null)
                    {
                        bg.SetCommon("renwu_qd_1");
                        bg.GetComponent<TweenAlpha>().enabled = true;
                        stateLab.text = ColorConst.Red2Text("进攻中");
                        if (isBelong) 
                        { 
                            ChangeBlongerVisible(true); 
                        }

                    }
                    if (state == 1)
                    {
                        btn_fight.label.text = "反击";
                        
                    }
                    else
                    {
                        btn_fight.label.text = "战斗中";
                    }                    
                }
                else if (state == 3)
                {
                    btn_fight.background.spriteName = "icon_qdz";
                    btn_fight.label.text = "战斗中";
                    if (bg != null)
                    {
                        bg.SetCommon("renwu_diban");
                        bg.GetComponent<TweenAlpha>().enabled = false;
                        stateLab.text = string.Empty;
                        if (isBelong)
                        {
                            ChangeBlongerVisible(false);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Toggles the row only when its active state differs, then lays out the view's grid again.
        /// </summary>
        void ChangeBlongerVisible(bool visible)
        {
            if (this.gameObject.activeSelf!=visible)
            {
                this.gameObject.SetActive(visible);
                Singleton<ZorkDoorBossBattleView>.Instance.RepostionGrid();
            }
        }
        /// <summary>
        /// Hides the fight button on the player's own row. Outside PVP mode it also hides it on
        /// every row except the belonger panel. Otherwise the button shows only when PlayerMgr
        /// knows the player and that player is in PVP mode or this is the belonger panel.
        /// </summary>
        void UpdateFightState()
        {
            if (role != null)
            {
                bool isSelf = role.id == MeVo.instance.Id;
                sp_self.gameObject.SetActive_EX(isSelf);
                if (isSelf) { btn_fight.gameObject.SetActive_EX(false); }
                else if (MeVo.instance.FightMode!=FightMode.PVP && !isBelonger)
                {
                    btn_fight.gameObject.SetActive_EX(false);
                }
                else
                {
                    var player = PlayerMgr.instance.getPlayer(role.id);
                    if (player != null)
                    {
                        btn_fight.gameObject.SetActive_EX(!isSelf && (player.FightMode == FightMode.PVP||isBelonger));
                    }
                    else
                    {
                        btn_fight.gameObject.SetActive_EX(false);
                    }
                }
            }
        }
        

        /// <summary>
        /// Sets the head icon from the role's custom icon, job, sex and turn level.
        /// </summary>
        public void UpdateHead()
        {
            if (go_icon != null)
            {
                ItemSpriteExt.SetHeadIcon(go_icon, role.customIcon, role.job, role.sex, role.turnLvl, false);
            }            
        }
    }
    /// <summary>
    /// References for the boss info block, set once in InitView.
    /// </summary>
    UISprite bossAttackSp;
    UILabel bossName;
    UILabel bossAttackLab;
    Button bossAttack;
    GameObject bossInfo;
    Button btn_wen_b;
}
