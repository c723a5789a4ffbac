using com.game.module.test;
using UnityEngine;

namespace com.game.module.main
{
    /// <summary>
    /// The balloon buttons above the main screen's bottom bar: the new guild applicants balloon
    /// (opens the applicant list) and the robber-treasure balloon (opens its invitation).
    /// Each shows only while its Open call last said so.
    /// </summary>
    public class MainBallonToolTip : SimpleView
    {
        private Button btn_guildApply;
        private Button btn_robberTreasure;

        protected override void Init()
        {
            btn_guildApply = FindInChild<Button>("btn_guildApply");
            btn_robberTreasure = FindInChild<Button>("btn_robberTreasure");
            btn_guildApply.onClick = go =>
            {
                OpenGouldApplyBtn(false);
                Singleton<GuildApplyView>.Instance.OpenView();
            };
            btn_robberTreasure.onClick = go =>
            {
                OpenRobberTreasureBtn(false);
                Singleton<MainBottomView>.Instance.robberTreasureView.Show();
            };
            btn_guildApply.SetActive(false);
            btn_robberTreasure.SetActive(false);
        }

        public void OpenGouldApplyBtn(bool open)
        {
            if (btn_guildApply != null)
            {
                btn_guildApply.SetActive(open);
            }
        }

        public void OpenRobberTreasureBtn(bool open)
        {
            if (btn_robberTreasure != null)
            {
                btn_robberTreasure.SetActive(open);
            }
        }
    }
}
