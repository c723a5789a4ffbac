/*
 * Shows the offline hook reward popup from a message held on SystemSettingMode. OpenView takes the
 * pending message and clears the stored reference so that it shows once, and it opens the view
 * only if a message was pending. HandleAfterOpenView then writes the hook time, remaining time,
 * level, experience and goods into labels. The settings button closes this popup and opens
 * SystemSettingNewView.
 */
using com.game.module.test;
using Proto;
using com.game.manager;
using com.game.utils;

namespace Com.Game.Module.SystemSetting
{
    public class HookRewardView : BaseView<HookRewardView>
    {
        public override string url
        {
            get { return "UI/SystemSetting/HookRewardView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool IsShowMoney
        {
            get { return false; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        private UILabel lab_txt;
        private UILabel lab_lvl;
        private UILabel lab_exp;
        private UILabel lab_reward;

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = (o) => { CloseView(); };
            FindInChild<Button>("btn_know").onClick = (o) => { CloseView(); };
            FindInChild<Button>("btn_setting").onClick = (o) =>
            {
                CloseView();
                SystemSettingNewView.Instance.OpenView();
            };

            lab_txt = FindInChild<UILabel>("reward/lab_txt");
            lab_lvl = FindInChild<UILabel>("reward/lab_lvl");
            lab_exp = FindInChild<UILabel>("reward/lab_exp");
            lab_reward = FindInChild<UILabel>("reward/lab_reward");
        }

        /// <summary>
        /// Set only in OpenView and read in HandleAfterOpenView, so the view must open through
        /// OpenView.
        /// </summary>
        private RoleOffHookRewardMsg_3_57 m_msg;

        /// <summary>
        /// With no pending message, the call returns without opening anything.
        /// </summary>
        public override void OpenView()
        {
            if (SystemSettingMode.Instance.m_OnhookReward != null)
            {
                m_msg = SystemSettingMode.Instance.m_OnhookReward;
                SystemSettingMode.Instance.m_OnhookReward = null;
                base.OpenView();
            }
        }

        protected override void HandleAfterOpenView()
        {
            lab_txt.text = string.Format(LanguageManager.GetWord("HookRewardView_100"), string.Format("[9d7354]{0}[-]", LanguageManager.GetWord("HookRewardView_200")), TimeUtil.GetTimeHhmm2(m_msg.hookTime), TimeUtil.GetTimeHhmm2(m_msg.remainTime));
            lab_lvl.text = string.Format("{0}{1}", string.Format("[9d7354]{0}[-]", LanguageManager.GetWord("HookRewardView_300")), m_msg.lvl);
            lab_exp.text = string.Format("{0}{1}", string.Format("[9d7354]{0}[-]", LanguageManager.GetWord("HookRewardView_400")), m_msg.exp);
            string rwd = string.Empty;
            // Each item is shown as its colored name plus x and its count, with " , " only between
            // items; an empty list leaves just the heading.
            foreach (PCustomDataType.PKeyValue keyVal in m_msg.goods)
            { 
                var goodsVo = BaseDataMgr.instance.getGoodsVo(keyVal.key);
                if (rwd.Length > 0)
                    rwd += " , ";
                rwd += ColorUtils.GetGoodsColorName(goodsVo);
                rwd += string.Format("x{0}", keyVal.val);
            }
            lab_reward.text = string.Format("{0}{1}", string.Format("[9d7354]{0}[-]", LanguageManager.GetWord("HookRewardView_500")), rwd);
        }

        /// <summary>
        /// The empty override means the base close handling is not run for this view.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {

        }
    }
}
