/*
 * Drives a guild salary panel. Show and guild data events fill a grid of post slots from the
 * member list, and clicking a slot records curPos and curMember and opens an info panel. The info
 * panel's button either claims the salary, opens a candidate list for appointing, or is hidden.
 * The candidate list filters memberList by post group and search text, then sends appoint or
 * dismiss requests through GuildMode, whose dataUpdated event rebuilds the slots. Update refreshes
 * the countdown and button once per second while visible, and the info panel closes through tweens
 * plus a timer whose id vpId lets a quick reopen cancel the pending hide.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Proto;
using PCustomDataType;
using com.game.vo;
using com.game;
using com.game.manager;
using com.game.module.effect;
using com.game.module.fight.arpg;
using Com.Game.Module.Guild;
using com.game.module.main;
using com.game.data;
using com.game.module;
using com.game.module.test;
using com.game.utils;
using com.game.module.SystemData;
using Com.Game.Module.Manager;
using XLua;
[Hotfix(HotfixFlag.Stateless)]
public class GuildSalaryView : SimpleView
{
    GameObject go_salary;
    GameObject go_member;
    /// <summary>
    /// Unlock guild levels for sub-posts, indexed by the post's units digit minus one: post 23
    /// reads openLvl[2], which is 6.
    /// </summary>
    int[] openLvl = new int[] { 0,3, 6, 9 };
    List<PGuildMember> memberList;
    UIGrid gri_member;
    UIInput ipt_sellect;
    GameObject go_info;
    GameObject go_none;
    UILabel lab_name;
    UILabel lab_pos;
    UILabel lab_desc;
    UILabel lab_time;
    UILabel lab_mine;
    UILabel lab_guild;
    UILabel lab_job;
    GameObject item;
    /// <summary>
    /// Post code of the selected slot. Below 10 is a main post; above 10 is a sub-post whose tens
    /// digit names the appointing post and whose units digit indexes openLvl.
    /// </summary>
    Byte curPos;
    /// <summary>
    /// Member holding curPos when the slot was clicked, or null for a vacant post.
    /// </summary>
    PGuildMember curMember;
    /// <summary>
    /// Config for the current guild level, reloaded by UpdatePos and filled lazily by UpdateButton.
    /// Its max_kinght divided by 4 is the highest sub-post digit that is open.
    /// </summary>
    SysGuildLevelVo levelVo;
    UISprite sp_head;
    UISprite sp_headBg;
    Button btn_get;
    TweenPosition tp;
    UIScrollView sc_member;
    TweenScale tc;
    TweenAlpha ta;
    UILabel lab_lvl;
    Button btn_find;
    /// <summary>
    /// Time of the last once-per-second refresh in Update.
    /// </summary>
    float time = Time.time;
    /// <summary>
    /// Id of the pending timer that hides the info panel. A nonzero value also stops CloseInfo from
    /// starting a second close, and only UpdateInfo sets it back to 0.
    /// </summary>
    int vpId = 0;
    bool isPower;

    public override ViewLayer layerType
    {
        get { return ViewLayer.NoneLayer; }
    }

    /// <summary>
    /// Caches widgets by child path and wires the two mask clicks and the search button. These
    /// lookups must run before Show, Update or the click handlers touch the fields.
    /// </summary>
    protected override void Init()
    {
        base.Init();

        go_salary = FindChild("list/sv_/grid");
        gri_member = this.FindInChild<UIGrid>("member/scrollview/scrollview/grid");
        sc_member = this.FindInChild<UIScrollView>("member/scrollview/scrollview");
        go_member = FindChild("member");

        // Closing the candidate list also clears the search text, so the next UpdateMember starts
        // unfiltered; ipt_sellect is read only at click time, after it is assigned below.
        this.FindInChild<UIWidgetContainer>("member/mask").onClick = delegate (GameObject o)
        {
            go_member.SetActive(false);
            ipt_sellect.value = string.Empty;
        };
        this.FindInChild<UIWidgetContainer>("info/mask").onClick = delegate (GameObject o)
        {
            CloseInfo();
        };

        ipt_sellect = this.FindInChild<UIInput>("member/inp_sellect");

        go_info = FindChild("info");
        lab_name = this.FindInChild<UILabel>("info/right/name");
        lab_pos = this.FindInChild<UILabel>("info/right/pos");
        lab_desc = this.FindInChild<UILabel>("info/right/desc");
        lab_time = this.FindInChild<UILabel>("info/right/time");
        lab_mine = this.FindInChild<UILabel>("info/right/mine");
        lab_guild = this.FindInChild<UILabel>("info/right/guild");
        go_none = FindChild("info/right/none");
        item = FindChild("info/right/item");
        sp_head = this.FindInChild<UISprite>("info/bg/icon");
        sp_headBg = this.FindInChild<UISprite>("info/bg");
        btn_get = this.FindInChild<Button>("info/right/btn");
        tp = this.FindInChild<TweenPosition>("info/right");
        tc = this.FindInChild<TweenScale>("info/right");
        lab_job = this.FindInChild<UILabel>("info/bg/job");
        ta = this.FindInChild<TweenAlpha>("info/right");
        lab_lvl = this.FindInChild<UILabel>("info/right/lvl");

        // Rerunning UpdateMember applies the current search text to the candidate list.
        this.FindInChild<Button>("member/inp_sellect/btnFind").onClick = delegate (GameObject o)
        {
            UpdateMember();
        };
    }

    /// <summary>
    /// Unity calls this each frame, but the work is throttled to once per second and skipped while
    /// hidden.
    /// </summary>
    public void Update()
    {
        if (!IsVisible)
        {
            return;
        }

        
        if (Time.time - time >= 1)
        {
            time = Time.time;
            // Once salaryTime has passed, the label counts down to clearActivityTime, and it is
            // blank after that has passed too; before salaryTime it counts down to salaryTime.
            // UpdateInfo uses the same rule.
            if (ServerTime.Instance.Timestamp >= GuildMode.Instance.salaryTime)
            {
                if (GuildMode.Instance.clearActivityTime >= ServerTime.Instance.Timestamp)
                {
                    lab_time.text = "[129F31]" + TimeUtil.GetTimeDdHhmmss2((int)GuildMode.Instance.clearActivityTime - ServerTime.Instance.Timestamp) + "[db0606]后清空活跃度";
                }
                else
                {
                    lab_time.text = string.Empty;
                }
            }
            else
            {
                lab_time.text = "[129F31]" + TimeUtil.GetTimeDdHhmmss2((int)GuildMode.Instance.salaryTime - ServerTime.Instance.Timestamp) + "[db0606]后刷新";
            }
            UpdateButton();
        }
    }

    /// <summary>
    /// Main posts read their own SysGuildPosition row, while every post code of 10 or more shares
    /// row 6.
    /// </summary>
    SysGuildPosition GetPosVo()
    {
        if (curPos < 10)
        {
            return BaseDataMgr.instance.GetDataById<SysGuildPosition>(curPos);
        }
        return BaseDataMgr.instance.GetDataById<SysGuildPosition>(6);
    }

    /// <summary>
    /// Sets the info panel's button and its go_none marker for curPos from curMember, the player's
    /// own post, salary timing and appoint rights. Update calls it each second, so it follows
    /// salaryTime without reopening the panel.
    /// </summary>
    void UpdateButton()
    {
        if (curMember == null)//空缺
        {
            if (levelVo == null)
            {
                levelVo = BaseDataMgr.instance.GetDataById<SysGuildLevelVo>(GuildMode.Instance.MyGuildInfo.info.lvl);
            }

            // A vacant sub-post is locked when its units digit exceeds max_kinght / 4. With
            // max_kinght 8 the limit is 2, so post 23 shows the level-6 unlock text and no button;
            // posts of 10 or less never lock.
            if (curPos > 10 && levelVo.max_kinght / 4 < curPos % 10)
            {
                lab_lvl.text = "家族" + openLvl[curPos % 10 - 1] + "级开启";
                btn_get.SetActive(false);
                go_none.SetActive_EX(false);
            }
            else if (GuildMode.Instance.CheckCanManager(curPos))
            {
                btn_get.gameObject.SetActive_EX(true);
                btn_get.label.text = "任命";
                btn_get.onClick = delegate (GameObject o)
                {
                    UpdateMember();
                };
                go_none.SetActive_EX(false);

                lab_lvl.text = string.Empty;
            }
            else
            {
                lab_lvl.text = string.Empty;
                btn_get.gameObject.SetActive_EX(false);
                go_none.SetActive_EX(false);
            }
        }
        else
        {
            lab_lvl.text = string.Empty;
            // The player's own post shows the claim button, which sends Request_31_79, only after
            // salaryTime has passed; until then go_none is shown instead.
            if (MeVo.instance.guildPosition == curPos)
            {
                if (GuildMode.Instance.salaryTime < ServerTime.Instance.Timestamp)
                {
                    btn_get.gameObject.SetActive_EX(true);
                    btn_get.label.text = "领取";
                    btn_get.onClick = delegate (GameObject o)
                    {
                        GuildControl.Instance.Request_31_79();
                    };
                    go_none.SetActive_EX(false);
                }
                else
                {
                    btn_get.gameObject.SetActive_EX(false);
                    go_none.SetActive_EX(true);
                }
            }
            else if (GuildMode.Instance.CheckCanManager(curPos))
            {
                go_none.SetActive_EX(false);
                btn_get.gameObject.SetActive_EX(true);
                btn_get.label.text = "任命";
                btn_get.onClick = delegate (GameObject o)
                {
                    UpdateMember();
                };
            }
            else
            {
                btn_get.gameObject.SetActive_EX(false);
                go_none.SetActive_EX(false);
            }
        }  
    }

    /// <summary>
    /// Plays the info panel's tweens, hides the head frame at once and hides go_info after 0.5
    /// seconds. While vpId is nonzero, further calls return, so repeated mask clicks do not stack
    /// timers.
    /// </summary>
    void CloseInfo()
    {
        if (vpId != 0)
        {
            return;
        }
        
        tc.Replay(true);
        ta.Replay(true);
        tp.Replay(true);
        NGUITools.SetActive(sp_headBg, false);
        vpId = vp_Timer.In(0.5f, () =>
        {
            go_info.SetActive(false);
        });
    }

    /// <summary>
    /// Opens the info panel for curPos and curMember. It cancels any pending hide, restores the
    /// tweened part to its open pose, then fills the head, title, appointer, countdown, activity
    /// requirements and reward.
    /// </summary>
    void UpdateInfo()
    {
        go_info.SetActive_EX(true);

        // Without this cancel, a reopen within 0.5 seconds of CloseInfo would be hidden by the old
        // timer.
        if (vpId != 0)
        {
            vp_Timer.CancelById(vpId);
            vpId = 0;
        }
        // Resets the scale, position and alpha that the closing tweens changed, so the panel shows
        // fully even if those tweens ran.
        tp.gameObject.transform.localScale = Vector3.one;
        tp.gameObject.transform.localPosition = new Vector3(690, 0, 0);
        NGUITools.FindInChild<UIWidget>(tp.gameObject, null).alpha = 1f;

       
        var posVo = GetPosVo();
        UpdateButton();
        if (curMember == null)
        {
            NGUITools.SetActive(sp_head, false);
            lab_name.text = "空缺";
        }
        else
        {
            lab_name.text = curMember.name;
            NGUITools.SetActive(sp_head, true);
            sp_head.SetHeadIcon(curMember.customIcon);
            // Head placement and size follow the frame chosen below: post 1 uses 61 pixels with an
            // offset, other main posts use 52, and sub-posts use 63 at the centre.
            sp_head.transform.localPosition = curPos == 1 ? new Vector3(-1.48f, 6.06f, 0) : (curPos < 10 ? new Vector3(0, 9.92f, 0) : new Vector3(0, 0, 0));
            int wh = curPos == 1 ? 61 : (curPos < 10 ? 52 : 63);
            sp_head.SetDimensions(wh, wh);
        }

        NGUITools.SetActive(sp_headBg, true);
        sp_headBg.SetCommon(curPos == 1 ? "jzfl_txk1" : (curPos < 10 ? "jzfl_txk2" : "touxiangkuang_1"));
        lab_job.text = GuildMode.Instance.GetJobName(curPos);
        // The frame is set to its sprite's size and then enlarged by 1.5.
        sp_headBg.MakePixelPerfect();
        sp_headBg.transform.localScale *= 1.5f;
        lab_pos.text = "职位：" + GuildMode.Instance.GetJobName(curPos);
        // The appointer is the post named by the tens digit for sub-posts and post 1 otherwise:
        // post 23 names post 2, and post 5 names post 1.
        lab_desc.text = string.Format("[ce6119]（由[ffe400]{0}[-]任命）", GuildMode.Instance.GetJobName((byte)((curPos > 10) ? (curPos/10) : 1)));
        if (ServerTime.Instance.Timestamp >= GuildMode.Instance.salaryTime)
        {
            if (GuildMode.Instance.clearActivityTime >= ServerTime.Instance.Timestamp)
            {
                lab_time.text = "[129F31]" + TimeUtil.GetTimeDdHhmmss2((int)GuildMode.Instance.clearActivityTime - ServerTime.Instance.Timestamp) + "[db0606]后清空活跃度";
            }
            else
            {
                lab_time.text = string.Empty;
            }
            
        }
        else
        {
            lab_time.text = "[129F31]" + TimeUtil.GetTimeDdHhmmss2((int)GuildMode.Instance.salaryTime - ServerTime.Instance.Timestamp) + "[db0606]后刷新";
        }

        // Each requirement is red when it exceeds the current value (perActivity for personal, the
        // guild's activeValue for family) and green otherwise.
        lab_mine.text = "[d29547]个人活跃度:" + (posVo.personal > GuildMode.Instance.perActivity ? "[db0606]" : "[129F31]") + posVo.personal.ToString();
        var value = GuildMode.Instance.GetGuildItem(MeVo.instance.guildId).other.activeValue;
        lab_guild.text = "[d29547]家族活跃度:" + (posVo.family > value ? "[db0606]" : "[129F31]") + posVo.family;
        // The reward shown is the first item of the first row of the post's drop list.
        var dt = BaseDataMgr.instance.GetDataById<SysDrop>((uint)posVo.reward);
        ItemContainer ic = item.AddMissingComponent<ItemContainer>().initContainer();
        ic.setGoods(dt.drop_list[0][0], 0, true);
        ic.updateGoodsSprite();
    }

    /// <summary>
    /// Subscribes to guild data changes, paired with the unsubscribe in OnRemove so the handler
    /// does not outlive the view's registration.
    /// </summary>
    protected override void OnRegiest()
    {
        base.OnRegiest();
        Singleton<GuildMode>.Instance.dataUpdated += UpdateMemberHandle;
        
    }

    protected override void OnRemove()
    {
        base.OnRemove();
        Singleton<GuildMode>.Instance.dataUpdated -= UpdateMemberHandle;
    }

    public override void Hide()
    {
        base.Hide();
    }

    void UpdateMemberHandle(object sender, int type)
    {
        // A manager change rebuilds the candidate list, if it is open, and the posts. A member-list change
        // replaces memberList first.
        if (type == Singleton<GuildMode>.Instance.UPDATE_MEMBER_MANAGER)
        {
            if (go_member.activeSelf)
            {
                UpdateMember();
            }
            UpdatePos();
        }
        else if (type == Singleton<GuildMode>.Instance.UPDATE_GUILD_MEMBERS)
        {
            var data = Singleton<GuildMode>.Instance.GetGuildMembersList(MeVo.instance.guildId);
            if (data == null)
            {
                return;
            }
            memberList = data.list;
            UpdatePos();
        }
    }


    public override void Show()
    {
        base.Show();
        var data = GuildMode.Instance.GetGuildMembersList(MeVo.instance.guildId);
        // With no cached member list for the guild, the slots keep whatever they last showed.
        if (data == null)
        {
            return;
        }
        memberList = data.list;
        UpdatePos();
    }

    /// <summary>
    /// Rebuilds every slot under go_salary. Each child's name is parsed as its post code, the first
    /// member with that position fills it, and its icon click stores that post and member for
    /// UpdateInfo.
    /// </summary>
    void UpdatePos()
    {
        levelVo = BaseDataMgr.instance.GetDataById<SysGuildLevelVo>(GuildMode.Instance.MyGuildInfo.info.lvl);
        for (int i = 0; i < go_salary.transform.childCount; i++)
        {
            Transform ts = go_salary.transform.GetChild(i);
            // Child names must be numbers from 0 to 255, or byte.Parse throws.
            byte pos = byte.Parse(ts.name);
            PGuildMember member = memberList.Find(o =>
            {
                return o.position == pos;
            });

            // pos and member are declared inside the loop, so each slot's delegate keeps its own
            // values.
            ts.gameObject.FindInChild<Button>("icon").onClick = delegate(GameObject o)
            {
                curPos = pos;
                curMember = member;
                UpdateInfo();
            };
            if (member == null)
            {
                ts.gameObject.FindInChild<UISprite>("icon").spriteName = string.Empty;
                if (pos > 10 && levelVo.max_kinght / 4 < pos % 10)
                {
                    ts.gameObject.FindInChild<UILabel>("name").text = "家族" + openLvl[pos % 10 - 1] + "级开启";
                    ts.gameObject.FindChild("hhhd").SetActive(false);
                } 
                else
                {
                    // The marker shows only on an open, vacant post the player can appoint to, and
                    // only when CheckSalaryHhhd also allows it.
                    if (GuildMode.Instance.CheckCanManager(pos) && GuildMode.Instance.CheckSalaryHhhd())
                    {
                        ts.gameObject.FindChild("hhhd").SetActive(true);
                    }
                    else
                    {
                        ts.gameObject.FindChild("hhhd").SetActive(false);
                    }
                    ts.gameObject.FindInChild<UILabel>("name").text = "空缺";
                }
            }
            else
            {
                ts.gameObject.FindInChild<UISprite>("icon").SetHeadIcon(member.customIcon);
                ts.gameObject.FindInChild<UILabel>("name").text = member.name;
                ts.gameObject.FindChild("hhhd").SetActive(false);
            }
        }

    }

    /// <summary>
    /// Comparison that moves members holding curPos ahead of the rest and treats all other pairs as
    /// equal. List.Sort is not stable, so the order among the rest may change.
    /// </summary>
    int SortList(PGuildMember a, PGuildMember b)
    {
        if (a.position == b.position)
        {
            return 0;
        }
        if (a.position == curPos)
        {
            return -1;
        }
        if (b.position == curPos)
        {
            return 1;
        }
        return 0;
    }

    /// <summary>
    /// Closes the info panel and fills the candidate list for curPos, one row per matching member,
    /// each with an appoint or dismiss button.
    /// </summary>
    void UpdateMember()
    {
        CloseInfo();
        go_member.SetActive(true);
        List<PGuildMember> datas = memberList.FindAll(o =>
        {
            // && binds before ||, so a member qualifies with position 100 or with a post in
            // curPos's tens group other than 1: curPos 23 admits 20 to 29, and curPos 5 admits 0
            // and 2 to 9. The search text must be part of the name, and post 4 admits only sex 2.
            return (o.position == 100 || o.position/10 == curPos/10 && o.position != 1) 
                && (ipt_sellect.value == string.Empty || o.name.Contains(ipt_sellect.value))
                && (curPos != 4 || o.sex == 2);
        });
        datas.Sort(SortList);
        // Rows are indexed into datas, so this list is expected to hold datas.Count entries.
        var gameObjlist = gri_member.GetGameObjList(datas.Count);
        for (int i = 0; i < gameObjlist.Count; i++)
        {
            gameObjlist[i].FindInChild<UISprite>("icon").SetHeadIcon(datas[i].customIcon);
            gameObjlist[i].FindInChild<UILabel>("name").text = datas[i].name;
            if (datas[i].fightPointTitle != 0)
            {
                UISprite sp_title = gameObjlist[i].FindInChild<UISprite>("title");
                sp_title.atlas = Singleton<AtlasManager>.Instance.GetAtlas("TitleIcon");
                // fightPointTitle packs two keys: 53 looks up the title row (5, 3).
                sp_title.SetTitleIcon(BaseDataMgr.instance.GetDataById<SysFightPointTitleVo>(datas[i].fightPointTitle / 10, datas[i].fightPointTitle % 10).title.ToString());
            }
            else
            {
                gameObjlist[i].FindInChild<UISprite>("title").spriteName = string.Empty;
            }

            gameObjlist[i].FindInChild<UILabel>("fight").text = string.Format("[925d3c]战斗力：[129f31]{0}", datas[i].fightPoint.ToString());
            Button btn = gameObjlist[i].FindInChild<Button>("btn");
            PGuildMember member = datas[i];
            if (datas[i].position == curPos)
            {
                btn.label.text = "取消任命";
                btn.onClick = delegate(GameObject o)
                {
                    // Dismissal sends position 100, the same code the filter admits as a
                    // candidate.
                    Singleton<GuildMode>.Instance.ManageGuild(1, member.id, 100);
                };
            }
            else
            {
                btn.label.text = "任命";
                btn.onClick = delegate(GameObject o)
                {
                    // Appointment reads curPos when clicked, not when the row was built.
                    Singleton<GuildMode>.Instance.ManageGuild(1, member.id, curPos);
                };
            }
        }
        // Lays out the rows and scrolls back to the start after the row count changed.
        gri_member.Reposition();
        sc_member.ResetPosition();
    }
}
