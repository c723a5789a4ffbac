/*
 * Runs the guild management panel: notice editing, the recruitment type and level selectors, the
 * worship reward, the other-guild list and a two-step leave dialog. Init finds the child widgets
 * and wires every button. HandleAfterOpenView then closes the embedded other-guild list, fills the
 * panel from GuildMode's cached guild entry, and greys out the edit buttons for members without
 * permission. While the panel is open, GuildMode's dataUpdated event with UPDATE_VERIFY_LIST
 * refreshes the same fields. curGuildType and curLevelLimit hold the selector values, and SetText
 * brings them back into range before they are shown.
 */
using UnityEngine;
using com.game.module.test;
using com.game.utils;
using com.game.Public.Message;
using com.game.vo;
using Com.Game.Module.Chat;

namespace Com.Game.Module.Guild
{
    /// <summary>
    /// 家族信息界面.
    /// </summary>
    public class GuildManageView :BaseView<GuildManageView>
    {
        private Button btnClose;                        //关闭按钮.
        private Button btnOtherGuild;                   //其他家族按钮.
        private Button btnQuitGuild;                    //退出家族按钮.
        private Button btnMobaiReward;                  //膜拜奖励按钮.
        private Button btnApplyGuild;                   //申请家族按钮.
        private Button btnGuildLog;                     //家族日志按钮.
        private Button btn_mail;                         //群发邮件

        private Button btnModifySureMenxun;        //修改家族按钮.
        private Button btnModifySureCondition;        //修改家族按钮.

        private UISprite hhhd_ApplyGuild;           //有家族申请红点.
        private UIInput inpMenxun;                  //门训输入框.

        private UILabel labMobaiedTime;             //膜拜时间文本.
        private UILabel labMobaiedReward;           //膜拜奖励文本.

        /// <summary>
        /// 申请类型：允许所有人申请.
        /// </summary>
        public const int ACCEPT_TYPE_ALL = 1;
        /// <summary>
        /// 申请类型：需要验证信息才能申请.
        /// </summary>
        public const int ACCEPT_TYPE_NEED_AUTH = 2;
        /// <summary>
        /// 申请类型：不允许申请.
        /// </summary>
        public const int ACCEPT_TYPE_FORBIDDEN = 3;
       /// <summary>
       /// Labels and arrow buttons of the two selectors under the settings node; the values they
       /// show are kept in curGuildType and curLevelLimit.
       /// </summary>
       private UILabel guildType;
        private UILabel levelLimit;
        private Button btnNextLevel;
        private Button btnPreLevel;
        private Button btnNextType;
        private Button btnPreType;
        /// <summary>
        /// Taken from the guild's info as the panel fills; SetText wraps 0 (none stored) to 3. Valid
        /// values run from ACCEPT_TYPE_ALL to ACCEPT_TYPE_FORBIDDEN.
        /// </summary>
        private int curGuildType;
        /// <summary>
        /// Taken from the guild's info as the panel fills; SetText raises 0 (none stored) to 20.
        /// </summary>
        private int curLevelLimit;
        /// <summary>
        /// Root of the leave confirmation dialog. Init hides it, and only LeaveOnClick shows it.
        /// </summary>
        private UnityEngine.GameObject quitGuildTip;
        private Button btnQuitGuild1;
        private Button btnQuitGuild2;
        private Button btnQuitGuildSure;



        public override string url {
            get 
            {
                // GuildMemberManageView returns the same asset bundle path.
                return "UI/Guild/GuildMemberManage.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopUILabyer;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }
        protected override void Init()
        {
            btnOtherGuild = this.FindInChild<Button>("qita/btn_other");
            btnQuitGuild = this.FindInChild<Button>("qita/btn_tuichu");
            btnMobaiReward = this.FindInChild<Button>("mobai/btn_reward");
            btnApplyGuild = this.FindInChild<Button>("qita/btn_apply");
            btnGuildLog = this.FindInChild<Button>("qita/btn_log");
            hhhd_ApplyGuild = this.FindInChild<UISprite>("qita/btn_apply/hhhd");
            btnClose = this.FindInChild<Button>("btn_close");
            btn_mail = this.FindInChild<Button>("qita/btn_mail");

            btnModifySureMenxun = this.FindInChild<Button>("xiugai-menxun/btn_modify");
            btnModifySureCondition = this.FindInChild<Button>("shezhi/btn_modify");
            inpMenxun = this.FindInChild<UIInput>("xiugai-menxun/inp_menxun");
            // The input allows three lines, but ModifySureOnClick removes line breaks before
            // checking and sending the notice.
            inpMenxun.label.maxLineCount = 3;//多行
            btnModifySureMenxun.onClick = ModifySureOnClick;
            labMobaiedTime = this.FindInChild<UILabel>("mobai/time");
            labMobaiedReward = this.FindInChild<UILabel>("mobai/reward");

            guildType = this.FindInChild<UILabel>("shezhi/zplx/label");
            levelLimit = this.FindInChild<UILabel>("shezhi/djxz/label");
            btnNextLevel = this.FindInChild<Button>("shezhi/djxz/btn_next");
            btnPreLevel = this.FindInChild<Button>("shezhi/djxz/btn_pre");
            btnNextType = this.FindInChild<Button>("shezhi/zplx/btn_next");
            btnPreType = this.FindInChild<Button>("shezhi/zplx/btn_pre");

            quitGuildTip = FindChild("tuichu");
            btnQuitGuild1 = this.FindInChild<Button>("tuichu/content/btn_cancel");
            btnQuitGuild2 = this.FindInChild<Button>("tuichu/btn_return");
            btnQuitGuildSure = this.FindInChild<Button>("tuichu/content/btn_sure");

            btnModifySureCondition.onClick = ModifySetOnClick;

            btnNextLevel.onClick = NextLevelOnClick;
            btnPreLevel.onClick = PreLevelOnClick;
            btnNextType.onClick = NextTypeOnClick;
            btnPreType.onClick = PreTypeOnClick;

            // The cancel button and the dialog's return button share one handler, which only hides
            // the dialog.
            btnQuitGuild1.onClick = btnQuitGuild2.onClick = QuitGuildOnClick;
            btnQuitGuildSure.onClick = QuitGuildSureOnClick;
            quitGuildTip.SetActive(false);
            // The other-guild list is a child of this panel: OtherGuildView is handed the "zplb"
            // object, so opening or closing it shows or hides part of this view.
            Singleton<OtherGuildView>.Instance.gameObject = FindChild("zplb");

            //事件注册.
            btnOtherGuild.onClick = OtherGuildOnClick;
            btnQuitGuild.onClick = LeaveOnClick;
            btnMobaiReward.onClick = MobaiRewardOnClick;
            btnApplyGuild.onClick = ApplyGuildOnClick;
            btnGuildLog.onClick = GuildLogOnClick;
            btnClose.onClick = CloseOnClick;
            btn_mail.onClick = OnMailClick;
        }

        void OnMailClick(GameObject go)
        {
        }
        void SetText()
        {
            // The recruitment type cycles. Next from 3 gives 4, which wraps to 1; Pre from 1 gives
            // 0, which wraps to 3.
            if (curGuildType > 3)
            {
                curGuildType = 1;
            }
            if (curGuildType < 1)
            {
                curGuildType = 3;
            }
            // The level limit is clamped rather than wrapped: 101 becomes 100 and 19 becomes 20.
            if (curLevelLimit < 20)
            {
                curLevelLimit = 20;
            }
            if (curLevelLimit > 100)
            {
                curLevelLimit = 100;
            }
            // The language key is built from the type number, so types 1 to 3 map to three
            // separate entries.
            guildType.text = LanguageManager.GetWord("Guild.AceeptType" + curGuildType);
            levelLimit.text = curLevelLimit.ToString();
        }
        void NextLevelOnClick(GameObject go)
        {
            // Each arrow handler changes the raw value and relies on SetText to bring it into
            // range and update the label.
            curLevelLimit++;
            SetText();
        }
        void PreLevelOnClick(GameObject go)
        {
            curLevelLimit--;
            SetText();
        }
        void NextTypeOnClick(GameObject go)
        {
            curGuildType++;
            SetText();
        }
        void PreTypeOnClick(GameObject go)
        {
            curGuildType--;
            SetText();
        }
        void ModifySetOnClick(GameObject go)
        {
            // With permission, the selector text is normalized again when the guild entry is
            // cached, and a message is shown. Without permission, only the refusal message
            // appears.
            if (Singleton<GuildMode>.Instance.CheckPermission())
            {
                Proto.GuildBasicInfoMsg_31_6 item = Singleton<GuildMode>.Instance.GetGuildItem(MeVo.instance.guildId);
                if (item != null && item.info != null)
                {
                    SetText();//设置文本.
                }
                MessageManager.Show(LanguageManager.GetWord("GuildManageView_100"), MessageManager.ShowType.NORMAL);
            }
            else
            {
                MessageManager.Show(LanguageManager.GetWord("GuildManageView_200"), MessageManager.ShowType.NORMAL);
            }
        }

        public override void RegisterUpdateHandler()
        {
            // Both handlers listen on the same event and each one filters the type itself, so
            // CancelUpdateHandler has to remove both.
            Singleton<GuildMode>.Instance.dataUpdated += UpdateMyGuildVerifyListHandle;
            Singleton<GuildMode>.Instance.dataUpdated += UpdateRewardHandle;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GuildMode>.Instance.dataUpdated -= UpdateMyGuildVerifyListHandle;
            Singleton<GuildMode>.Instance.dataUpdated -= UpdateRewardHandle;
        }

        /// <summary>
        /// Updates the my guild verify list handle.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="type">Type.</param>
        private void UpdateMyGuildVerifyListHandle(object sender, int type)
        {
            // This handler ignores all other update types.
            if (Singleton<GuildMode>.Instance.UPDATE_VERIFY_LIST == type)
            {
                UpdateMyGuildVerifyList();
            }
        }

        /// <summary>
        /// Updates the reward handle.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="type">Type.</param>
        private void UpdateRewardHandle(object sender, int type)
        {
        }

        /// <summary>
        /// 更新我的家族门训列表.
        /// </summary>
        private void UpdateMyGuildVerifyList()
        {
            // Worship time and reward come from GuildMode's fields rather than the cached guild
            // entry, so they are filled even when that entry is missing.
            labMobaiedTime.text = LanguageManager.GetWord("GuildManageView_300")+ Singleton<GuildMode>.Instance.worshipedTime;
            labMobaiedReward.text = Singleton<GuildMode>.Instance.worshipReward.ToString();
            // The application red dot needs both permission and at least one pending entry in
            // VerifyList.
            hhhd_ApplyGuild.SetActive(Singleton<GuildMode>.Instance.CheckPermission() && Singleton<GuildMode>.Instance.VerifyList.Count > 0);//检查权限
            Proto.GuildBasicInfoMsg_31_6 item = Singleton<GuildMode>.Instance.GetGuildItem(MeVo.instance.guildId);
            // Without a cached entry for MeVo's guild id, the notice input and both selectors keep
            // their previous values.
            if (item != null && item.info != null)
            {
                inpMenxun.text = item.info.notice;
                // The recruitment type and level limit are likewise the guild's stored settings.
                curGuildType = item.other.autoAcceptStudent;
                curLevelLimit = item.other.lvlLimit;
                SetText();
            }
        }

        /// <summary>
        /// 直接点击退出请第一步弹框（取消、确认）.
        /// </summary>
        /// <param name="go">Go.</param>
        void LeaveOnClick(GameObject go)
        {
            // Leaving takes two clicks: this one shows the dialog, and only the dialog's sure
            // button calls LeaveGuild.
            quitGuildTip.SetActive(true);
        }
        void QuitGuildOnClick(GameObject go)
        {
            quitGuildTip.SetActive(false);
        }
        void QuitGuildSureOnClick(GameObject go)
        {
            quitGuildTip.SetActive(false);
            LeaveGuild();
        }

        void CloseOnClick(GameObject go)
        {
            CloseView();
        }

        void ModifySureOnClick(GameObject go)
        {
            // Reads the label's text rather than the input value, then trims it at both ends.
            string notice = inpMenxun.label.text.Trim();
            
            //检查是否包含非法字符.
            if (Singleton<ChatView>.Instance.ContainsFilter(notice))
            {
                // The chat filter check runs before any other check; a match stops the submit with
                // a message.
                MessageManager.Show(LanguageManager.GetWord("GuildManageView_400"), MessageManager.ShowType.NORMAL);
                return;
            }

            //去掉换行符后，如果长度大于20个字符不允许提交.
            notice = notice.Replace("\n", string.Empty);
            // Length is counted after line breaks are removed. Three lines of 8 characters count
            // as 24 and are rejected, while "ab\ncd" counts as 4.
            var len = notice.Length;

            if (len > 20)
            {
                MessageManager.Show(LanguageManager.GetWord("GuildManageView_500"), MessageManager.ShowType.NORMAL);
                return;
            }

            // Permission is checked last, so the filter and length messages appear even for
            // members who cannot change the notice.
            if (Singleton<GuildMode>.Instance.CheckPermission())
            {
                Singleton<GuildMode>.Instance.ModifyGuildNotice(notice);
            }
            else
            {
                MessageManager.Show(LanguageManager.GetWord("GuildManageView_600"), MessageManager.ShowType.NORMAL);
            }
        }



        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            // Closes the embedded other-guild list so the panel opens on its own content.
            Singleton<OtherGuildView>.Instance.CloseView();
            UpdateMyGuildVerifyList();
            bool hasPermission = Singleton<GuildMode>.Instance.CheckPermission();//权限判断
            // Both edit buttons use the same permission result, which sets their label colour and
            // whether they respond to clicks.
            btnModifySureCondition.label.color = btnModifySureMenxun.label.color = hasPermission ? Color.white : Color.gray;
            btnModifySureMenxun.SetButtonEnabled(hasPermission);
            btnModifySureCondition.SetButtonEnabled(hasPermission);
            
            
        }

        void LeaveGuild()
        {
            // Only the request to leave is made here; this method does not close the view.
            Singleton<GuildMode>.Instance.LeaveGuild();
        }

        void OtherGuildOnClick(GameObject go)
        {
            Singleton<OtherGuildView>.Instance.OpenView();
        }

        void SettingOnClick(GameObject go)
        {
            if (Singleton<GuildMode>.Instance.CheckPermission())
            {
            }
            else
            {
                MessageManager.Show(LanguageManager.GetWord("GuildManageView_700"), MessageManager.ShowType.NORMAL);
            }
        }

        void MobaiRewardOnClick(GameObject go)
        {
            // The reward request goes straight to GuildMode; the worship labels change only in
            // UpdateMyGuildVerifyList.
            Singleton<GuildMode>.Instance.GetMobaiReward();
        }

        void ApplyGuildOnClick(GameObject go)
        {
            if (Singleton<GuildMode>.Instance.CheckPermission())
            {
            }
            else
            {
                MessageManager.Show(LanguageManager.GetWord("GuildManageView_800"), MessageManager.ShowType.NORMAL);
            }
        }

        void GuildLogOnClick(GameObject go)
        {
        }
    } 
}
