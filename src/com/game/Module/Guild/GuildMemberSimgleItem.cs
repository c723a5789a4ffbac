/*
 * Binds one guild member's data to a list row and handles clicks on it. Init caches the row's
 * labels and sprites and hooks up the row and its silk road button. SetMemberInfo then fills the
 * widgets from a PGuildMember and keeps that record for the click handlers and for
 * SetMemberPosition. Init has to run before SetMemberInfo, which writes to the cached widgets.
 */
using UnityEngine;
using Com.Game.Module.Role;
using com.game.consts;
using com.game.vo;
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.SilkRoad;
using com.game.module.test;
using XLua;
 namespace Com.Game.Module.Guild
 {
    /// <summary>
    /// 家族成员列表项
    /// </summary>
     public class GuildMemberSimgleItem
     {
         public GameObject guildMemberGameObejct;
        

         /// <summary>
         /// 成员信息
         /// </summary>
         private PCustomDataType.PGuildMember memberInfo;

         /// <summary>
         /// other data define
         /// </summary>
        private UILabel labLevel;
        private UILabel labName;
        private UILabel labOffice ;
        private UILabel labJob;
        private UILabel labCtr;
        private UISprite sprVip;
        private int index;
        private UISprite bgSprite;
        private GameObject goSilkRoad;
        private UIWidgetContainer goTotal;

        public void Init(GameObject obj)
        {
            guildMemberGameObejct = obj;
         
            initView();
        }

        private void initView()
        {
            labLevel = NGUITools.FindInChild<UILabel>(guildMemberGameObejct, "xinxi/level");
            labName = NGUITools.FindInChild<UILabel>(guildMemberGameObejct, "xinxi/rolename");
            labOffice = NGUITools.FindInChild<UILabel>(guildMemberGameObejct, "xinxi/office");
            labJob = NGUITools.FindInChild<UILabel>(guildMemberGameObejct, "xinxi/job");
            labCtr = NGUITools.FindInChild<UILabel>(guildMemberGameObejct, "xinxi/ctr");
            sprVip = NGUITools.FindInChild<UISprite>(guildMemberGameObejct, "xinxi/vip");
            bgSprite = NGUITools.FindInChild<UISprite>(guildMemberGameObejct, "xinxi/bg");
            goSilkRoad = NGUITools.FindChild(guildMemberGameObejct, "xinxi/silkRoad");
            // The help request is sent only when SilkRoadMode allows it, and it uses the stored
            // member's id.
            goSilkRoad.GetComponent<UIWidgetContainer>().onClick = (GameObject o) => {
                //丝绸之路帮助
                if(Singleton<SilkRoadMode>.Instance.CanHelpAndTips(true))
                    Singleton<SilkRoadControl>.Instance.GetInfo(memberInfo.id, SilkRoadInfoType.HELP);
            };
            goTotal = NGUITools.FindInChild<UIWidgetContainer>(guildMemberGameObejct, "xinxi");
            goTotal.onClick   = DetalOnClick;
        }


        /// <summary>
        /// Clicking the row opens GuildRuleView for that member. Nothing opens for a member with id
        /// 0 or for the local player's own row.
        /// </summary>
        private void DetalOnClick(GameObject go)
        {
            if (memberInfo.id == 0)
                return;

            if (memberInfo.id != MeVo.instance.Id)
            {
                Singleton<GuildRuleView>.Instance.ShowWindow(memberInfo);
            }
        }

        #region interface
        /// <summary>
        /// 设置成员信息
        /// </summary>
        /// <param name="info"></param>
        public void SetMemberInfo(PCustomDataType.PGuildMember info,int i)
        {
            index = i;
            memberInfo = info;
            this.labLevel.text = this.memberInfo.lvl.ToString();
            this.labName.text = this.memberInfo.name;
            this.labOffice.text = Singleton<GuildMode>.Instance.GetPositionStr((GuildPosition)this.memberInfo.position);
            // The job label stays empty while the local player's guild id is 10000.
            this.labJob.text = MeVo.instance.guildId != 10000 ? PlayerConst.getJobNameById((PlayerConst.PlayerJobConst)this.memberInfo.job) : string.Empty;
            this.labCtr.text = this.memberInfo.totalDevotion.ToString();
            this.sprVip.spriteName = com.game.Public.UICommon.UIUtils.GetVipSpriteName(this.memberInfo.vip,null);
            this.guildMemberGameObejct.SetActive(true);
            // The index is zero-padded to four digits, so index 7 names the row item_0007.
            this.guildMemberGameObejct.name = "item_" + this.index.ToString().PadLeft(4, '0');
            if (memberInfo.id == MeVo.instance.Id)// 自己
            {
                goSilkRoad.SetActive(false);
            }
            else
            {
                goSilkRoad.SetActive(false);
            }
            // Backgrounds alternate by index: even rows use wenzi_diban2 and odd rows use
            // liebiaobt1.
            this.bgSprite.spriteName = (this.index % 2 == 0) ? "wenzi_diban2" : "liebiaobt1";
        }

        /// <summary>
        /// 成员-职位
        /// </summary>
        public void SetMemberPosition(ulong roleId, byte pos)
        {
            // Only the row for the changed role, or the local player's own row, is refreshed. The
            // label is rebuilt from the stored memberInfo.position, so that record must already
            // hold the new position.
            if (memberInfo.id != roleId && memberInfo.id != MeVo.instance.Id)
                return;

            labOffice.text = Singleton<GuildMode>.Instance.GetPositionStr((GuildPosition)memberInfo.position);
        }
        #endregion
    }
 }
