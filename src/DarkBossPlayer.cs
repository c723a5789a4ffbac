/*
 * Drives one player entry in the dark boss battle list. The constructor binds the prefab's child
 * widgets, SetData fills them from a RoleDisplay, and Update refreshes HP and runs short timers
 * for the taunt bubble and the under-attack highlight. Update is public and the class is not a
 * Unity component, so the owning view must call it. One curState value, changed only through
 * ChangeBgState, picks the background, state text and fight-button look, and for the current boss
 * owner it also shows or hides the whole entry. The fight button targets this player, asking for
 * confirmation for guild members; the assist button sends assist or cancel requests through
 * DarkBossControl.
 */
using UnityEngine;
using com.u3d.bases.display.character;
using Assets.Scripts.com.game.vo;
using com.game;
using com.game.vo;
using Proto;
using com.game.module.test;
using com.game.utils;
using com.game.Public.Confirm;
using Assets.Scripts.com.game.utils;
using com.game.manager;
using com.game.data;
using com.game.Public.Message;
using com.game.consts;
using Com.Game.Module.CommonNewItemsAlert;
using Com.Game.Module.Guild;
using Com.Game.Module.Role;
using Com.Game.Module.Buff;


public class DarkBossPlayer
{
    public RoleDisplay _RoleDisplay { get; private set; }
    public object GameUtils_RoleDisplay { get; private set; }

    private UISprite go_icon;
    private UILabel lab_name;
    private UISprite sp_self;
    private Button btn_fight;
    private Button btn_assist;
    private UISlider slider_hp;
    private UILabel lab_hp;
    private bool isMe = false;
    /// <summary>
    /// 1 offers to assist this player, 2 offers to cancel the local player's assist of them, and 3
    /// shows them as assisting. Only 1 and 2 react to clicks; 0 and 3 do nothing.
    /// </summary>
    private byte assistState = 0;
    private BoxCollider box;
    private UILabel lab_buff_b;
    private GameObject go_fingting;
    private GameObject go_talk;

    private GameObject _thisObj;
    /// <summary>
    /// Limits the taunt bubble and attack warning to once per SetData; talkTime holds when it
    /// appeared.
    /// </summary>
    private bool talked = false;
    private float talkTime;
    /// <summary>
    /// True while this player has hit the local player recently. attackTimer counts up from the
    /// last hit and is reset by each SetAttackHero call.
    /// </summary>
    private bool attacking = false;
    private float attackTimer;
    /// <summary>
    /// Starts at -1 so the first ChangeBgState call always applies. Values 0 to 4 each select a
    /// background and fight-button look.
    /// </summary>
    private int curState = -1;
    private UISprite sp_fight;
    private UILabel lab_fight;
    private UISprite bg;
    /// <summary>
    /// The HP last drawn. SetData does not set these, so the next Update tick after it redraws
    /// through UpdatePlayerHP.
    /// </summary>
    private ulong CurHp;
    private ulong MaxHp;
    public DarkBossPlayer(GameObject obj)
    {
        _thisObj = obj;
        go_icon = obj.FindInChild<UISprite>("go_icon");
        lab_name = obj.FindInChild<UILabel>("lab_name");
        sp_self = obj.FindInChild<UISprite>("sp_self");
        btn_fight = obj.FindInChild<Button>("btn_fight");
        btn_assist = obj.FindInChild<Button>("btn_assist");
        box = btn_assist.GetComponent<BoxCollider>();
        btn_fight.onClick = OnFightClick;
        btn_assist.onClick = OnAssistClick;
        slider_hp = obj.FindInChild<UISlider>("slider_hp");
        lab_hp = obj.FindInChild<UILabel>("lab_hp");
        state = obj.FindInChild<UILabel>("state");
        go_fingting = obj.FindChild("go_fingting");
        go_talk = obj.FindChild("go_talk");
        sp_fight = btn_fight.FindInChild<UISprite>("Sprite");
        lab_fight = btn_fight.FindInChild<UILabel>("lab");
        bg = obj.FindInChild<UISprite>("Bg");
        // Runs after every widget ChangeBgState touches has been found. With curState at -1 it
        // sets the idle background, default fight text and full assist opacity.
        ChangeBgState(0);
        go_fingting.SetActive_EX(false);
    }
    private void OnAssistClick(GameObject go)
    {
        // State 1 asks to assist this player, but only if assists remain and the current map maps
        // to a nonzero boss id. State 2 sends ids 0 and 0, which the control reads as a cancel.
        if (assistState == 1)
        {
            if (Singleton<DarkBossModel>.Instance.GetAssistCount() > 0)
            {
                uint bossId = Singleton<DarkBossModel>.Instance.GetBossIdByMap(MapParser.Instance.MapId);
                if (bossId != 0)
                    Singleton<DarkBossControl>.Instance.RequestAssistOther(_RoleDisplay.ID, bossId);
            }
            else
            {
                MessageManager.Show("协助次数已用完");
            }
        }
        else if (assistState == 2)
        {
            Singleton<DarkBossControl>.Instance.RequestAssistOther(0, 0);
        }
    }

    private void CofirmAttackRole()
    {
        // Targeting a member of the local player's guild needs a confirm step; anyone else is
        // targeted at once.
        if (Singleton<GuildMode>.Instance.IsSameGuildWithMe(_RoleDisplay.PlayerVo.guildId))
            ConfirmMgr.Instance.ShowCommonAlert("该对象为家族成员，是否仍要进行残忍抢夺？", "OK_CANCEL", SetAttTarget);
        else
            SetAttTarget();
    }

    private void SetAttTarget()
    {
        // Switches PK mode, sets this player as the attack target and enables half-AI. It then
        // sets background state 3, which Update's idle branch keeps while the target stays the
        // same.
        Singleton<RoleMode>.Instance.SetPKMode(10);
        AppMap.Instance.me.SetAttackRole(_RoleDisplay);
        AppMap.Instance.me.SetHalfAi(true);

        ChangeBgState(3);
    }

    private void OnFightClick(GameObject go)
    {
        // Outside PVE mode, an entry with no role shows an error instead of targeting.
        if (MeVo.instance.FightMode == FightMode.PVE)
        {
            CofirmAttackRole();
        }
        else
        {
            if (_RoleDisplay == null)
            {
                ErrorCodeManager.ShowError("无可攻击玩家");
                return;
            }
            CofirmAttackRole();
        }
    }
    /// <summary>
    /// Binds the owner buff label. UpdateBuffList writes to it without a null check, so this must
    /// run before that method meets a role with buffs.
    /// </summary>
    public void InitBelongerPre(GameObject obj)
    {
        lab_buff_b = obj.FindInChild<UILabel>("lab_buff_b");
        NGUITools.SetActive(lab_buff_b, true);
        lab_buff_b.text = string.Empty;
    }
    public void SetData(RoleDisplay roleDisplay)
    {
        // Resets the bubble, fight button and timers so a reused entry starts from the idle look
        // for the new role.
        go_talk.SetActive_EX(false);
        lab_fight.text = "战斗";
        sp_fight.spriteName = "icon_lueduo";

        talked = false;
        attacking = false;
        ChangeBgState(0);
        if (roleDisplay != null)
        {
            this._RoleDisplay = roleDisplay;
            if (go_icon != null)
            {
                go_icon.SetHeadIcon(roleDisplay.GetCustomIcon(), (byte)roleDisplay.GetJob(), (byte)roleDisplay.GetSex(),(byte)roleDisplay.GetTurnLvl(),true);
            }
            slider_hp.value = roleDisplay.CurHp / (float)roleDisplay.MaxHp;
            lab_hp.text = roleDisplay.CurHp.ToString();
            lab_name.text = roleDisplay.GetVo().Name;
            // isMe marks the local player's own entry. In UpdateAssistState it either hides the
            // assist button or shows the assisting state.
            isMe = roleDisplay.ID == AppMap.Instance.me.ID;
            if (sp_self)
                NGUITools.SetActive(sp_self, isMe);
            btn_fight.SetActive(Singleton<DarkBossModel>.Instance.IsShowFight(_RoleDisplay.ID));
            UpdatePKMode();

            // Assist controls appear only on dark boss maps; elsewhere the button is hidden.
            if (MapParser.Instance.IsDarkBoss)
                UpdateAssistState();
            else
                btn_assist.SetActive(false);
        }
        else // 显示暂无归属者
        {
            this._RoleDisplay = null;
            slider_hp.value = 0;
            lab_hp.text = 0.ToString();
            lab_name.text = "暂无归属者";
            if(lab_buff_b)
                lab_buff_b.text = string.Empty;

            // With no role, the labels are set to the no-owner text and the whole entry is hidden.
            _thisObj.SetActive(false);
        }
    }

    public void SetAttackHero(ulong uid)
    {
        // Ignored unless the attacker is this entry's role. The first hit since SetData shows the
        // taunt and an error message. The first hit of a new attack adds the id to the view's
        // attack-me list. Every hit resets attackTimer, so the highlight ends about one second
        // after the last hit.
        if (_RoleDisplay != null && uid == _RoleDisplay.ID)
        {
            if (!talked)
            {
                talked = true;
                talkTime = Time.realtimeSinceStartup;
                go_talk.SetActive_EX(true);
                go_talk.FindInChild<UILabel>("Label").text = "[402d27]就抢你的boss咋地";
                go_talk.FindInChild<UILabel>("Label").fontSize = 22;
                MessageManager.ShowError(_RoleDisplay.GetVo().Name + "正在攻击你!");
            }
            if (!attacking)
            {
                attacking = true;
                Singleton<DarkBossBattleView>.Instance.UpdateAttMeList(uid, true);
            }
            attackTimer = 0;
        }
    }

    private void SetAssistState(int state)
    {
        // The button is shown first, then hidden again only in state 1 when the local player is
        // the boss owner.
        assistState = (byte)state;
        btn_assist.SetActive(true);
        switch (state)
        {
            case 1:
                if (Singleton<DarkBossBattleModel>.Instance.GetBelongerID() == MeVo.instance.Id)
                {
                    btn_assist.SetActive(false);
                    ChangeBgState(0);
                }
                else
                {   
                    btn_assist.background.SetCommon("icon_xz");
                    btn_assist.label.text = "协助";
                    btn_assist.buttonType = Button.ButtonType.Green;
                    ChangeBgState(0);
                }
                break;
            case 2:
                btn_assist.background.SetCommon("icon_qxxz");
                btn_assist.label.text = "取消协助";
                btn_assist.buttonType = Button.ButtonType.Green;
                ChangeBgState(0);
                break;
            case 3:
                btn_assist.background.SetCommon("icon_xzz");
                btn_assist.label.text = "协助中";
                btn_assist.buttonType = Button.ButtonType.Blue;
                //被协助副本里绿色
                ChangeBgState(2);
                break;
        }
    }

    public void UpdateAssistState()
    {
        assistState = 0;
        // Players outside the local guild, and false dark boss maps, get no assist button. The
        // fight button is refreshed only past this check.
        if (!Singleton<GuildMode>.Instance.IsSameGuildWithMe(_RoleDisplay.PlayerVo.guildId) || MapParser.Instance.IsFalseDarkBoss)
        {
            btn_assist.SetActive(false);
            return;
        }

        DarkBossAssistInfoMsg_157_9 info = Singleton<DarkBossModel>.Instance.MyAssistInfo;
        btn_fight.SetActive(Singleton<DarkBossModel>.Instance.IsShowFight(_RoleDisplay.ID));
        // When the local player is not assisting, their own entry has no button and others show 3
        // if the model marks them as assisting, else 1. When assisting, their own entry shows 3,
        // the assisted player shows 2, and others follow the same 3-or-1 rule.
        if (!Singleton<DarkBossModel>.Instance.IsInAssist())
        {
            if (isMe)
            {
                btn_assist.SetActive(false);
            }
            else
            {
                SetAssistState(Singleton<DarkBossModel>.Instance.OtherIsAssistState(_RoleDisplay.ID) ? 3 : 1);
            }
        }
        else
        {
            if (isMe)
                SetAssistState(3);
            else if (info.assistId == _RoleDisplay.ID)
                SetAssistState(2);
            else
                SetAssistState(Singleton<DarkBossModel>.Instance.OtherIsAssistState(_RoleDisplay.ID) ? 3 : 1);
        }
    }
    private void UpdatePlayerHP(ulong curHp, ulong maxHp)
    {
        // Caches the drawn values so Update skips redraws while the display's HP is unchanged.
        slider_hp.value = curHp / (float)maxHp;
        lab_hp.text = VoUtils.GetHpStringValue(curHp);
        CurHp = curHp;
        MaxHp = maxHp;
    }

    /// <summary>
    /// pkmode由于协助 
    /// </summary>
    public void UpdatePKMode()
    {
        btn_fight.SetActive(Singleton<DarkBossModel>.Instance.IsShowFight(_RoleDisplay.ID));
    }

    public void UpdateBuffList()
    {
        // Without a role or player data the label is left as it is; with no buff list it is
        // cleared.
        if (_RoleDisplay == null || _RoleDisplay.PlayerVo == null)
        {
            return;
        }

        if (_RoleDisplay.PlayerVo.Buffer == null)
        {
            lab_buff_b.text = string.Empty;
            return;
        }

        // Looks for one fixed buff id. If found, its name is read from the buff table at the
        // buff's level and shown; otherwise the label is cleared.
        BuffData person_buff = _RoleDisplay.PlayerVo.Buffer.Find(g => g.id == 30001u);

        if (person_buff != null)
        {
            SysBuffVo sVo = BaseDataMgr.instance.GetDataById<SysBuffVo>(person_buff.id, person_buff.level);
            string t = sVo.name;
            lab_buff_b.text = t;
        }
        else
        {
            lab_buff_b.text = string.Empty;
        }
    }

    private float time = 0;
    private UILabel state;
    public void Update()
    {
        // The HP check runs at most once per 0.01 seconds of game time. isEqual is true when
        // either value differs from the cache.
        if (Time.time - time > 0.01f)
        {
            time = Time.time;
            if (_RoleDisplay != null)
            {
                bool isEqual = (_RoleDisplay.MaxHp != MaxHp || _RoleDisplay.CurHp != CurHp);
                if (isEqual)
                {
                    UpdatePlayerHP(_RoleDisplay.CurHp, _RoleDisplay.MaxHp);
                }
            }
        }

        // Hides the bubble after one real-time second. talked stays true, so the bubble does not
        // return until SetData resets it.
        if (talked && Time.realtimeSinceStartup - talkTime > 1)
        {
            talkTime = Time.realtimeSinceStartup;
            go_talk.SetActive_EX(false);
        }

        if (attacking)
        {
            attackTimer += Time.deltaTime;
            // Example: hits at 0 s and 0.6 s reset the timer twice, so the highlight ends near 1.6
            // s. Then the id leaves the attack-me list and the state returns to 0. Until then it
            // is 4 if the local player also targets this player, else 1.
            if (attackTimer > 1)
            {
                attacking = false;
                Singleton<DarkBossBattleView>.Instance.UpdateAttMeList(_RoleDisplay.ID, false);
                ChangeBgState(0);
            }
            else
            {
                if (AppMap.Instance.me.AttackRoleDis != null && AppMap.Instance.me.AttackRoleDis==_RoleDisplay)
                    ChangeBgState(4);
                else
                    ChangeBgState(1);
            }
        }

        // Idle path, run on every call: outside assisting state 2 it shows 3 while the local
        // player targets this player, else 0. ChangeBgState ignores repeats.
        if (!attacking && curState != 2)
        {
            if (AppMap.Instance.me.AttackRoleDis == _RoleDisplay)
                ChangeBgState(3);
            else
                ChangeBgState(0);
        }

    }

    private void SetAssistAlpha(float alpha)
    {
        btn_assist.background.alpha = alpha;
        btn_assist.label.alpha = alpha;
    }

    /// <summary>
    /// Applies a state only when it differs from curState, so per-frame calls change nothing when
    /// the state is the same. 1 and 4 mean under attack, with the fight button reading
    /// counterattack or in battle; 2 means assisting; 3 means targeted by the local player.
    /// Fight-button changes run even when bg is null.
    /// </summary>
    private void ChangeBgState(int state)
    {
        
        if (curState != state)
        {

            curState = state;
            
            // True when this entry is the current boss owner. Only then do states show or hide the
            // whole entry: shown in 1 and 4, hidden in 0, 2 and 3.
            bool isSelf = _RoleDisplay != null && _RoleDisplay.ID == Singleton<DarkBossBattleModel>.Instance.GetBelongerID();
            if (state == 0)
            {
                if (bg != null)
                {
                    bg.SetCommon("renwu_diban");
                    bg.GetComponent<TweenAlpha>().enabled = false;
                    this.state.text = string.Empty;
                    if (isSelf)
                        ChangeBlongerVisible(false);
                }

                lab_fight.text = "战斗";
                sp_fight.spriteName = "icon_lueduo";
                SetAssistAlpha(1);
                return;
            }

            

            if (state == 1 || state == 4)
            {
                sp_fight.spriteName = "icon_qdz";

                if (bg != null)
                {
                    bg.SetCommon("renwu_qd_1");
                    bg.GetComponent<TweenAlpha>().enabled = true;
                    this.state.text = ColorConst.Red2Text("进攻中");
                    if (isSelf)
                        ChangeBlongerVisible(true);
                }
                if(state == 1)
                    lab_fight.text = "反击";
                else
                    lab_fight.text = "战斗中";
                // The assist button is faded out while under attack and restored in 0 and 2. State
                // 3 leaves its opacity as it was.
                SetAssistAlpha(0);
            }
            else if (state == 2)
            {
                if (bg != null)
                {
                    bg.SetCommon("renwu_qd_2");
                    bg.GetComponent<TweenAlpha>().enabled = true;
                    this.state.text = ColorConst.Green1Text("协助中");
                    // Entering state 2 also ends the attack highlight, but only when bg exists.
                    attacking = false;
                    if (isSelf)
                        ChangeBlongerVisible(false);
                }
                SetAssistAlpha(1);
            }
            else if (state == 3)
            {
                sp_fight.spriteName = "icon_qdz";
                lab_fight.text = "战斗中";
                if (bg != null)
                {
                    bg.SetCommon("renwu_diban");
                    bg.GetComponent<TweenAlpha>().enabled = false;
                    this.state.text = string.Empty;
                    if (isSelf)
                        ChangeBlongerVisible(false);
                }
            }

        }
    }

    private void ChangeBlongerVisible(bool visible)
    {
        // Toggles the object and asks the battle view to reposition its grid only when visibility
        // actually changes.
        if (_thisObj.activeSelf != visible)
        {
            ChangeActive(visible);
            Singleton<DarkBossBattleView>.Instance.RepostionGrid();
        }
    }

    public void ChangeActive(bool state)
    {
        _thisObj.SetActive(state);
    }
}
