/*
 * Shows a popup with a current and a next attribute row, plus a button that jumps to panel 124 if
 * its open-level check passes and otherwise only closes the popup. Init gets both texts from
 * GetAtt, which sets each of them to an empty string, then tints the current row and greys the
 * next.
 */
using Assets.Scripts.com.game.consts;
using com.game.consts;
using com.game.manager;
using com.game.module.test;
using UnityEngine;

namespace com.game.module.Role.Tips
{
    /// <summary>
    /// 前往功能界面(炼体系统)
    /// </summary>
    class GotoTips_RefineView : BaseView<GotoTips_RefineView>
    {
        public override string url
        {
            get { return "UI/Role/GotoTips_RefineView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopUILabyer; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = (o) => { CloseView(); };
            FindInChild<Button>("btn").onClick = OnOk;

            string nowAtt, nextAtt;
            GetAtt(out nowAtt, out nextAtt);

            UITable table = FindInChild<UITable>("panel/Table");
            NGUITools.FindInChild<UILabel>(table.gameObject, "attnow").text = ColorConst.Color4Text(nowAtt);
            NGUITools.FindInChild<UILabel>(table.gameObject, "attnext").text = string.Format("[a0a0a0]{0}[-]", nextAtt);
            // Runs after the labels change so the table rows lay out by their new text.
            table.Reposition();
        }

        void OnOk(GameObject go)
        {
            openOtherView(124);
        }

        void openOtherView(int panelId)
        {
            if (OpenLevelLimitManager.CheckOpenState(panelId, true))
            {
                ViewManager.CloseAllView(false);
                UIGuideConst.openByUIGuideID(panelId);
            }
            else
            {
                CloseView();
            }
        }

        private void GetAtt(out string nowAtt, out string nextAtt)
        {
            nowAtt = nextAtt = string.Empty;
        }
    }
}
