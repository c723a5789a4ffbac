/*
 * Renders one guild member row. Init stores a click callback, caches the labels and binds the "bg"
 * button to MemberOnClick. SetMemberInfo fills the row from a PGuildMember. Members with
 * lastLogoutTime 0 are drawn in ColorConst.Color2_color_1 with a coloured title icon, and all
 * others are greyed out. A click opens GuildRuleView for anyone but the local player and then
 * forwards to the callback. GetOfflineInfo formats the time since logout, and SetMemberPosition
 * refreshes the office label.
 */
using System;
using Assets.Scripts.com.game.consts;
using Com.Game.Module.Chat;
using Com.Game.Module.Guild;
using Com.Game.Module.Manager;
using Com.Game.Module.Waiting;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.SystemData;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.utils;
using com.game.vo;
using PCustomDataType;
using UnityEngine;
using com.net.interfaces;
using com.game.Public.UICommon;

namespace Com.Game.Module.Guild
{
    public class GuildMemberItem
    {
        public GameObject guildMemberGameObejct;

        private PGuildMember memberInfo;
        private UILabel labLevel;
        private UILabel labName;
        private UILabel labOffice;
        private Button btnMember;
        private UILabel labOffline;
        private UILabel labJob;
        private UILabel labHisContri;

        private int index;
        //touxian
        private UILabel m_touxian;
        private UISprite bgSprite;
        //titleIcon
        private UISprite touxianSpr;
        private UILabel lab_fight;
        /// <summary>
        /// Supplied by Init and invoked after each click on a row with a non-zero id, including the
        /// player's own row.
        /// </summary>
        private Action<GameObject> cb;

        public void Init(GameObject obj, Action<GameObject> cb)
        {
            guildMemberGameObejct = obj;
            this.cb = cb;
            initView();
        }

        private void initView()
        {
            labLevel = NGUITools.FindInChild<UILabel>(guildMemberGameObejct, "level");
            labName = NGUITools.FindInChild<UILabel>(guildMemberGameObejct, "rolename");
            labOffice = NGUITools.FindInChild<UILabel>(guildMemberGameObejct, "office");
            labJob = NGUITools.FindInChild<UILabel>(guildMemberGameObejct, "job");
            labOffline = NGUITools.FindInChild<UILabel>(guildMemberGameObejct, "offtime");
            labHisContri = NGUITools.FindInChild<UILabel>(guildMemberGameObejct, "hiscontri");
            touxianSpr = NGUITools.FindInChild<UISprite>(guildMemberGameObejct, "titleIcon");
            m_touxian = NGUITools.FindInChild<UILabel>(guildMemberGameObejct, "touxian");
            lab_fight = NGUITools.FindInChild<UILabel>(guildMemberGameObejct, "fight");

            // The background button makes the whole row the click target.
            Button btn = NGUITools.FindInChild<Button>(guildMemberGameObejct, "bg");

            btn.onClick = MemberOnClick;
        }

        public void SetMemberInfo(PGuildMember info, int i)
        {
            index = i;
            memberInfo = info;
            labLevel.text = memberInfo.lvl.ToString();
            labName.text = memberInfo.name;
            labOffice.text = Singleton<GuildMode>.Instance.GetPositionStr((GuildPosition)memberInfo.position);
            labJob.text = PlayerConst.GetJobName((byte)info.job, info.turnLvl);
            // Only one of the text title and the title icon is shown, chosen by whether
            // fightPointTitle is 0.
            NGUITools.SetActive(m_touxian, info.fightPointTitle == 0);
            lab_fight.text = info.fightPoint.ToString();
            NGUITools.SetActive(touxianSpr, info.fightPointTitle != 0);
            if (info.fightPointTitle != 0)
            {
                touxianSpr.atlas = Singleton<AtlasManager>.Instance.GetAtlas("TitleIcon");
                // The tens part and the last digit are the two lookup keys, so 23 looks up (2, 3).
                string title = BaseDataMgr.instance.GetDataById<SysFightPointTitleVo>(info.fightPointTitle / 10, info.fightPointTitle % 10).title.ToString();
                touxianSpr.SetTitleIcon(title);
            }
            labOffline.text = GetOfflineInfo();
            // The hiscontri label is filled from liveness.
            labHisContri.text = memberInfo.liveness.ToString();
            guildMemberGameObejct.SetActive(true);
            // lastLogoutTime 0 counts as online, matching the first branch of GetOfflineInfo.
            if (memberInfo.lastLogoutTime == 0)
            {
                labLevel.color = ColorConst.Color2_color_1;
                labName.color = ColorConst.Color2_color_1;
                labOffice.color = ColorConst.Color2_color_1;
                lab_fight.color = ColorConst.Color2_color_1;
                labJob.color = ColorConst.Color2_color_1;
                labOffline.color = ColorConst.Color2_color_1;
                labHisContri.color = ColorConst.Color2_color_1;
                m_touxian.color = ColorConst.Color2_color_1;
                touxianSpr.IsGray = false;

            }
            else
            {
                // Offline rows use one fixed grey for every label and switch the title sprite to
                // its gray state.
                Color color = (Color)new Color32(0x8e, 0x8a, 0x8a, 0xff);
                labLevel.color = color;
                labName.color = color;
                labOffice.color = color;
                lab_fight.color = color;
                labJob.color = color;
                labOffline.color = color;
                labHisContri.color = color;
                m_touxian.color = color;
                touxianSpr.IsGray = true;
            }
        }

        public void MemberOnClick(GameObject go)
        {
            // Id 0 returns at once, so neither the rule window nor the callback runs.
            if (memberInfo.id == 0)
            {
                return;
            }
            // The player's own row skips the rule window but still reaches the callback.
            if (memberInfo.id != MeVo.instance.Id)
            {
                Singleton<GuildRuleView>.Instance.ShowWindow(memberInfo);
            }
            if (cb != null)
            {
                cb(go);
            }
        }

        void DelOnClick(GameObject go)
        {
            // The member name is coloured into the localized confirm text. Confirming opens the
            // waiting view and calls ManageGuild(2, id, 0).
            string name = ColorUtils.GetColorText("[00aeee]", memberInfo.name);
            string msg = string.Format(LanguageManager.GetWord("GuildMemberItem_500"), name);
            ConfirmMgr.Instance.ShowCommonAlert2(msg, "DelGuildDepotItem", () =>
            {
                Singleton<WaitingView>.Instance.OpenView();
                Singleton<GuildMode>.Instance.ManageGuild(2, memberInfo.id, 0);
            });
        }

        string GetOfflineInfo()
        {
            if (memberInfo.lastLogoutTime == 0)
            {
                return LanguageManager.GetWord("GuildMemberItem_100");
            }
            // This is the seconds between the server timestamp and the logout time, cast to int.
            int delta = (int)(ServerTime.Instance.Timestamp - memberInfo.lastLogoutTime);
            if (delta >= 86400)
            {
                // Whole days are capped at 3, so 90000 seconds gives 1 and 300000 gives 3.
                int day = delta / 86400;
                day = Mathf.Min(3, day);
                return day + LanguageManager.GetWord("GuildMemberItem_200");
            }
            else if (delta > 3600)
            {
                // The test is strictly greater than 3600, so exactly 3600 seconds falls through to
                // 60 minutes, while 7200 gives 2 hours.
                return (delta / 3600) + LanguageManager.GetWord("GuildMemberItem_300");
            }
            else
            {
                int m = delta / 60;
                // Anything under a minute, including a negative delta, shows as 1 minute.
                m = Mathf.Max(1, m);
                return m + LanguageManager.GetWord("GuildMemberItem_400");
            }
        }

        public void SetMemberPosition(ulong roleId, byte pos)
        {
            // The method returns unless this row is the changed role or the local player's own
            // row. The label is rebuilt from the position stored on this row.
            if (memberInfo.id != roleId && memberInfo.id != MeVo.instance.Id)
                return;
            labOffice.text = Singleton<GuildMode>.Instance.GetPositionStr((GuildPosition)memberInfo.position);
        }



    }
}
