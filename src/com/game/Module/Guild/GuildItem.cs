/*
 * One row of the guild list. Init hides the row, caches the labels and the flag sprite, and routes
 * the row's UIWidgetContainer click to SelfOnClick. SelfOnClick invokes whatever Action the latest
 * SetGuildInfo stored. SetGuildInfo fills the name, the member count against the level's
 * max_member, the owner, the level, the flag and the war grade, or hides the row when given null.
 * SetSelectItem records the selected id only for rows active in the hierarchy, and both paths end
 * in SetBgSprite.
 */
using System;
using Com.Game.Module.Guild;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using PCustomDataType;
using UnityEngine;

namespace Com.Game.Module.Guild
{
    public class GuildItem
    {
        public GameObject guildGameObejct;

        public PGuildBase guildInfo;
        private UILabel labName;
        private UILabel labNum;
        private UILabel labOwner;
        private UISprite spFlag;
        private UILabel labLevel;
        private UISprite bgSprite;
        private UILabel labWarLvl;
        private int index;

        public Action onClick;
        private uint selectId;

        Color32 grey = new Color32(0x30, 0x30, 0x30, 0xff);
        Color32 white = new Color32(0xb3, 0x5d, 0x10, 0xff);


        public void Init(GameObject obj)
        {
            guildGameObejct = obj;
            // The row stays hidden until SetGuildInfo supplies non-null data.
            guildGameObejct.SetActive(false);
            initView();
            guildGameObejct.GetComponent<UIWidgetContainer>().onClick = SelfOnClick;
        }

        private void initView()
        {
            labName = NGUITools.FindInChild<UILabel>(guildGameObejct, "fmlname");
            labNum = NGUITools.FindInChild<UILabel>(guildGameObejct, "num");
            labLevel = NGUITools.FindInChild<UILabel>(guildGameObejct, "level");
            labOwner = NGUITools.FindInChild<UILabel>(guildGameObejct, "owner");
            bgSprite = NGUITools.FindInChild<UISprite>(guildGameObejct, "bg");
            spFlag = NGUITools.FindInChild<UISprite>(guildGameObejct, "flag");
            labWarLvl = NGUITools.FindInChild<UILabel>(guildGameObejct, "grade");
        }

        void SelfOnClick(GameObject go)
        {
            // SetGuildInfo must have stored an action before a click arrives.
            onClick();
        }

        public void SetGuildInfo(PGuildBase info, int i, Action onClick)
        {
            this.onClick = onClick;
            guildInfo = info;
            index = i;
            // A null info still stores the callback and index, then hides the row.
            if (guildInfo == null)
            {
                guildGameObejct.SetActive(false);
                return;
            }
            labName.text = guildInfo.name;
            SysGuildLevelVo levelVo = BaseDataMgr.instance.GetDataById<SysGuildLevelVo>(guildInfo.lvl);
            // The member limit comes from the guild level table. For example, 12 members at a
            // level whose max_member is 30 shows "12/30".
            labNum.text = guildInfo.memberNum + "/" + levelVo.max_member;
            labOwner.text = guildInfo.ownerName;
            labLevel.text = guildInfo.lvl.ToString();
            guildGameObejct.SetActive(true);
            Singleton<GuildMode>.Instance.SetFlag(spFlag, info.icon);
            // fpGrade is cast to int before FamilyWarModel turns it into text.
            labWarLvl.text = Singleton<FamilyWarModel>.Instance.GetDjstr((int)info.fpGrade);
            // Padded to four digits, so index 3 becomes "item_0003".
            guildGameObejct.name = "item_" + index.ToString().PadLeft(4, '0');
            SetBgSprite();
        }

        public void SetSelectItem(uint selectId)
        {
            // Inactive rows, including those hidden by null data, ignore the call and keep their
            // previous selectId.
            if (!guildGameObejct.activeInHierarchy) {
                return;
            }
            this.selectId = selectId;
            SetBgSprite();
        }

        void SetBgSprite()
        {
        }

    }
}
