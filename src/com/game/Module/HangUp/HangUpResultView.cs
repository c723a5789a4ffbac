/*
 * Shows the hang-up result carried by a `DungeonHookResultMsg_8_81`. `OpenView(msg)` stores the
 * message before the base open, and `HandleAfterOpenView` then fills in the duration and two
 * reward values.
 */
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using Proto;
using UnityEngine;

namespace Com.Game.Module.HangUp
{
    public class HangUpResultView : BaseView<HangUpResultView>
    {
        public override string url { get { return "UI/HangUp/HangUpResultView.assetbundle"; } }

        private UILabel time;
        private UILabel lab_exp;
        private UILabel lab_gold;
        private DungeonHookResultMsg_8_81 msg;

        public override bool IsCloseCantrol { get { return false; } }
        public override bool isDestroy { get { return true; } }
        public override ViewLayer layerType { get { return ViewLayer.TopUILabyer; } }
        protected override void Init()
        {
            time = FindInChild<UILabel>("time");
            lab_exp = FindInChild<UILabel>("exp");
            lab_gold = FindInChild<UILabel>("gold");
            FindInChild<Button>("btn_go").onClick = delegate { CloseView(); };
        }

        /// <summary>
        /// The message must be stored before opening, because `HandleAfterOpenView` reads it.
        /// </summary>
        public void OpenView(DungeonHookResultMsg_8_81 msg)
        {
            this.msg = msg;
            OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            updateInfo();
        }

        private void updateInfo()
        {
            // Both values default to "0", and only keys 900000 and 900003 fill them. A later entry
            // with the same key overwrites an earlier one.
            time.text = TimeUtil.GetTimeHhmmss2((int)msg.time);
            lab_exp.text = "0";
            lab_gold.text = "0";
            for (int i = 0; i < msg.list.Count; i++)
            {
                if (msg.list[i].key == 900000)
                {
                    lab_exp.text = msg.list[i].val.ToString();
                }
                else if (msg.list[i].key == 900003)
                {
                    lab_gold.text = msg.list[i].val.ToString();
                }
            }
        }
    }
}
