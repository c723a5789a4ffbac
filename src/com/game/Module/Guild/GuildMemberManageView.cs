/*
 * Edits the minimum player level for joining the guild. On open, it copies the cached guild's
 * lvlLimit into the input and enables the confirm button only when GuildMode grants permission.
 * The arrows step the value by one, and CheckLevelValue keeps it between 48 and 150. Confirm
 * writes the value into the cached guild entry and sends it to GuildMode together with the
 * existing auto-accept setting.
 */
using UnityEngine;
using com.game.module.test;
using com.game.utils;
using com.game.Public.Message;
using com.game.vo;
using Proto;

namespace Com.Game.Module.Guild
{
    /// <summary>
    /// 家族成员管理界面.
    /// </summary>
    public class GuildMemberManageView : BaseView<GuildMemberManageView>
    {
        private UIInput inpLevel;         //等级输入框.
        private Button btnLeft;           //左按钮.
        private Button btnRight;          //右按钮.
        private Button btnClose;          //关闭按钮.
        private Button btnModify;         //修改确认按钮.

        public override string url {
            get
            {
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
        public override ShowTweenType isShowTween
        {
            get
            {
                return ShowTweenType.SCALE;
            }
        }
        protected override void Init()
        {
            inpLevel = this.FindInChild<UIInput>("tanchuang1/inp_level");
            btnLeft = this.FindInChild<Button>("tanchuang1/left");
            btnRight = this.FindInChild<Button>("tanchuang1/right");
            btnClose = this.FindInChild<Button>("tanchuang1/btn_close");
            btnModify = this.FindInChild<Button>("tanchuang1/btn_queding");
            btnLeft.onClick = LeftOnClick;
            btnRight.onClick = RightOnClick;
            btnModify.onClick = ModifyOnClick;
            btnClose.onClick = (go) => { CloseView(); };
        }

        protected override void HandleAfterOpenView()
        {
            SetDefaultLevel();

            btnModify.isEnabled = Singleton<GuildMode>.Instance.CheckPermission();
        }

        /// <summary>
        /// 设置默认等级.
        /// </summary>
        private void SetDefaultLevel()
        {
            Proto.GuildBasicInfoMsg_31_6 myGuild = Singleton<GuildMode>.Instance.GetGuildItem(MeVo.instance.guildId);
            //检查是否获取到我的家族信息.
            if (myGuild == null || myGuild.info == null)
            {
                return;
            }              
            // If the guild entry is missing, the input keeps whatever text it already shows.
            inpLevel.value = myGuild.other.lvlLimit.ToString();
        }

        void LeftOnClick(GameObject go)
        {
            // Normalizes hand-typed text first, then steps and clamps again. For example, from
            // "48" the step gives 47, which CheckLevelValue writes back as 48.
            LevelChange();
            var level = int.Parse(inpLevel.value)-1;
            inpLevel.value = level.ToString();
            CheckLevelValue(level);
        }

        void RightOnClick(GameObject go)
        {
            LevelChange();
            var level = int.Parse(inpLevel.value) + 1;
            inpLevel.value = level.ToString();
            CheckLevelValue(level);
        }

        /// <summary>
        /// Modifies the on click.
        /// </summary>
        /// <param name="go">Go.</param>
        void ModifyOnClick(GameObject go)
        {
            // After LevelChange, the value lies between 48 and 150, which fits the byte that
            // lvlLimit takes.
            LevelChange();
            Proto.GuildBasicInfoMsg_31_6 myGuild = Singleton<GuildMode>.Instance.GetGuildItem(MeVo.instance.guildId);
            if (myGuild == null || myGuild.info == null)
            {
                return;
            }
            
            // The value is written into the entry returned by GetGuildItem, then sent along with
            // that entry's autoAcceptStudent.
            myGuild.other.lvlLimit = byte.Parse(inpLevel.value);
            Singleton<GuildMode>.Instance.ModifySetting(myGuild.other.lvlLimit, myGuild.other.autoAcceptStudent);
            // The success message is shown as soon as ModifySetting returns.
            MessageManager.Show(LanguageManager.GetWord("GuildMemberManageView_100"), MessageManager.ShowType.NORMAL);
        }

        /// <summary>
        /// 等级改变.
        /// </summary>
        private void LevelChange()
        {
            int level;
            if (!int.TryParse(inpLevel.value, out level))
            {
                // Text that is not a number is replaced by the stored limit.
                SetDefaultLevel();
                return;
            }
            CheckLevelValue(level);
        }

        /// <summary>
        /// Checks the level value. 检查等级数值.
        /// </summary>
        /// <param name="level">Level.</param>
        private void CheckLevelValue(int level)
        {
            //根据策划需求，最低48级，最高150级
            if (level < 48)
            {
                // Only out-of-range values rewrite the input: 200 becomes "150", while 100 is left
                // as typed.
                inpLevel.value = 48.ToString();
            }
            else if (level > 150)
            {
                inpLevel.value = "150";
            }
        }
    }
}
