/*
 * Shows the guild level screen as a popup with the level, upgrade time and cost, and switches
 * between an upgrade panel and a bless panel. UpdateInfo picks the mode by comparing
 * GuildMode.levelUpTime with server time. While an upgrade is pending it shows the bless panel
 * with countdowns and a bless button only the leader can press; otherwise it shows the upgrade
 * panel, whose button depends on permission, gold and fund. Update refreshes the countdowns about
 * once per second and reruns UpdateInfo when the pending upgrade ends, and GuildMode data events
 * rerun it as well.
 */
using com.game.data;
using com.game.manager;
using com.game.module.SystemData;
using com.game.module.test;
using Com.Game.Module.Guild;
using com.game.Public.Message;
using com.game.utils;
using com.game.vo;
using UnityEngine;

namespace Com.Game.Module.Guild {
    /// <summary>
    /// 家族升级
    /// </summary>
    public class GuildUpgradeView : BaseView<GuildUpgradeView> {
        private UILabel labLevel;
        private UILabel labGold;
        private UILabel labFund;
        private UILabel labTime;

        private Button btnUpgrade;
        private Button btnClose;

        private GameObject go_upGrade, go_bless;

        private UILabel labDesc;
        UILabel labGradeDownTime;
        UILabel labBlessDownTime;
        UISlider sliTime;
        /// <summary>
        /// Time.time of the last countdown refresh; Update acts only when more than a second has
        /// passed since then.
        /// </summary>
        float time;

        public override string url {
            get {
                return "UI/Guild/GuildUpgrade.assetbundle";
            }
        }

        public override ViewLayer layerType {
            get {
                return ViewLayer.TopUILabyer;
            }
        }

        public override ShowTweenType isShowTween {
            get {
                return ShowTweenType.SCALE;
            }
        }

        public override bool isDestroy {
            get {
                return true;
            }
        }

        protected override void Init() {
            labLevel = FindInChild<UILabel>("tanchuang1/level/value");
            labGold = FindInChild<UILabel>("tanchuang1/upGrade/gold/value");
            labFund = FindInChild<UILabel>("tanchuang1/upGrade/fund/value");
            btnUpgrade = FindInChild<Button>("tanchuang1/btn_queding");
            labTime = FindInChild<UILabel>("tanchuang1/upGrade/time/value");
            btnClose = FindInChild<Button>("tanchuang1/btn_close");
            btnClose.onClick = (go) => {
                CloseView();
            };

            go_bless = FindChild("tanchuang1/bless");
            go_upGrade = FindChild("tanchuang1/upGrade");

            labDesc = FindInChild<UILabel>("tanchuang1/scrollview/scrollview/desc");

            labGradeDownTime = FindInChild<UILabel>("tanchuang1/bless/time/value");
            labBlessDownTime = FindInChild<UILabel>("tanchuang1/bless/blessTime");
            sliTime = FindInChild<UISlider>("tanchuang1/bless/time");

        }

        public override void Update() {
            // Limits the countdown labels to about one refresh per second instead of one per
            // frame.
            if (Time.time - time > 1.0f) {
                time = Time.time;
                // The remaining time is levelUpTime minus the server timestamp; an upgrade ending
                // 90 seconds from now passes 90 to GetTimeHhmmss.
                if(Singleton<GuildMode>.Instance.levelUpTime > ServerTime.Instance.Timestamp) {
                    labGradeDownTime.text = "家族升级剩余" + TimeUtil.GetTimeHhmmss((int)Singleton<GuildMode>.Instance.levelUpTime - ServerTime.Instance.Timestamp);
                }
                else {
                    labGradeDownTime.text = string.Empty;
                    // When the countdown ends with the bless panel still showing, the panel is
                    // hidden and UpdateInfo switches to the upgrade panel; the activeSelf check
                    // keeps this from repeating every second.
                    if(go_bless.gameObject.activeSelf) {
                        go_bless.SetActive(false);
                        UpdateInfo();
                    }
                }
                if (Singleton<GuildMode>.Instance.blessTime > ServerTime.Instance.Timestamp) {
                    labBlessDownTime.text = "祈福冷却：" + TimeUtil.GetTimeHhmmss((int)Singleton<GuildMode>.Instance.blessTime - ServerTime.Instance.Timestamp);
                }
                else {
                    labBlessDownTime.text = string.Empty;
                }
            }
        }

        protected override void HandleAfterOpenView() {
            UpdateInfo();
        }

        public override void RegisterUpdateHandler() {
            Singleton<GuildMode>.Instance.dataUpdated += UpdateLevelUpHandle;
        }

        public override void CancelUpdateHandler() {
            Singleton<GuildMode>.Instance.dataUpdated -= UpdateLevelUpHandle;
        }

        void UpdateLevelUpHandle(object sender, int type) {
            if (Singleton<GuildMode>.Instance.UPDATE_GUILD_INFO == type) {
                UpdateInfo();
            }
            else if (type == 74) {
                UpdateInfo();
            }
        }

        private void UpdateInfo() {
            var data = Singleton<GuildMode>.Instance.GetGuildItem(MeVo.instance.guildId);
            // Returns with all labels unchanged when GuildMode has no entry for the player's guild
            // id.
            if (data == null) {
                return;
            }
            // Sets the same countdown text that Update writes, so the labels are correct before
            // the first timed tick.
            if (Singleton<GuildMode>.Instance.levelUpTime > ServerTime.Instance.Timestamp) {
                labGradeDownTime.text = "家族升级剩余" + TimeUtil.GetTimeHhmmss((int)Singleton<GuildMode>.Instance.levelUpTime - ServerTime.Instance.Timestamp);
            }
            else {
                labGradeDownTime.text = string.Empty;
            }
            if (Singleton<GuildMode>.Instance.blessTime > ServerTime.Instance.Timestamp) {
                labBlessDownTime.text = "祈福冷却：" + TimeUtil.GetTimeHhmmss((int)Singleton<GuildMode>.Instance.blessTime - ServerTime.Instance.Timestamp);
            }
            else {
                labBlessDownTime.text = string.Empty;
            }
            labLevel.text = data.info.lvl. ToString();
            // The level config row keyed by the current level supplies the upgrade time, the gold
            // and fund costs, and the description.
            var gradeInfo = BaseDataMgr.instance.GetDataById<SysGuildLevelVo>(data.info.lvl);
            labTime.text = TimeUtil.GetTimeHhmmss((int)gradeInfo.time);
            // This label shows the guild fund, with one color tag when it meets need_fund and
            // another when it falls short; labFund then shows the required amount.
            labGold.text = (data.other.fund >= gradeInfo.need_fund ? "[25a750]" : "[ff0000]") + data.other.fund;
            labFund.text = gradeInfo.need_fund.ToString();
            labDesc.text = "[925d3c]" + gradeInfo.describe;
            // A pending upgrade puts the view in bless mode and hides the upgrade panel.
            if (Singleton<GuildMode>.Instance.levelUpTime > ServerTime.Instance.Timestamp) {
                go_bless.SetActive(true);
                go_upGrade.SetActive(false);
                // Only the leader can press bless. Each UpdateInfo call replaces the button's
                // onClick, so the handler always matches the mode shown last.
                if(MeVo.instance.guildPosition == (int)GuildPosition.leader) {
                    btnUpgrade.isEnabled = true;
                }
                else {
                    btnUpgrade.isEnabled = false;
                }
                btnUpgrade.label.text = "祈福";
                btnUpgrade.onClick = (o) => {
                    //祈福
                    Singleton<GuildControl>.Instance.Request_31_84();
                };
            }
            else {
                go_bless.SetActive(false);
                go_upGrade.SetActive(true);
                // The upgrade needs all three conditions: CheckPermission true, player gold of at
                // least need_gold, and guild fund of at least need_fund. For example, a fund of
                // 900 against a need_fund of 1000 disables the button.
                if (Singleton<GuildMode>.Instance.CheckPermission() && MeVo.instance.gold >= gradeInfo.need_gold && data.other.fund >= gradeInfo.need_fund) {
                    btnUpgrade.isEnabled = true;
                }
                else {
                    btnUpgrade.isEnabled = false;
                }
                btnUpgrade.label.text = "升级";
                btnUpgrade.onClick = (o) => {
                    //升级
                    Singleton<GuildMode>.Instance.GuildLevelUp();
                };
            }
            // The label color is set to white in both modes, after the enabled state has been
            // decided.
            btnUpgrade.label.color = Color.white;
        }
    }
}
