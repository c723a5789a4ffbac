/*
 * Two-button popup showing a title, content text and a number. OpenView stores the texts, the
 * number and two optional callbacks, then opens the view. HandleAfterOpenView copies the stored
 * values into the labels. Each button closes the popup and then calls its callback if one was
 * given. The view sits on the top UI layer and reports isDestroy as true.
 */
using System;
using com.game.module.test;

namespace com.game.module.DungeonEnter
{
    /// <summary>
    /// 每日副本收益
    /// </summary>
    public class DailyDoubleAward: BaseView<DailyDoubleAward>
    {
        private UILabel lab_diam = null;
        private UILabel lab_content = null;

        private UILabel lab_title = null;

        private Button btn_queding = null;
        private Button btn_quxiao = null;

        private Action leftCallBack;
        private Action rightCallBack;

        private string contentStr;
        private string titleStr;

        /// <summary>
        /// Displayed in lab_diam. It is 30 when OpenView is called without a value.
        /// </summary>
        private uint diamVal;

        public override string url
        {
            get
            {
                return "UI/DailyDungeon/DailyDoubleAward.assetbundle";
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopUILabyer;
            }
        }

        protected override void Init()
        {
            lab_diam = FindInChild<UILabel>("lab_diam");
            lab_content = FindInChild<UILabel>("lab_content");
            lab_title = FindInChild<UILabel>("lab_title");

            btn_queding = FindInChild<Button>("btn_queding");
            btn_queding.onClick = OKHandler;

            btn_quxiao = FindInChild<Button>("btn_quxiao");
            btn_quxiao.onClick = CancelHandler;
        }

        protected override void HandleAfterOpenView()
        {
            // The labels are filled from fields set by OpenView, so every open shows the values of
            // the latest call.
            lab_diam.text = diamVal.ToString();
            lab_content.text = contentStr;
            lab_title.text = titleStr;
        }

        public void OpenView(string content, string title, Action rightCallBack = null, Action leftCallBack = null,uint diamVal = 30)
        {
            contentStr = content;
            titleStr = title;
            // rightCallBack belongs to btn_queding and leftCallBack to btn_quxiao.
            this.rightCallBack = rightCallBack;
            this.leftCallBack = leftCallBack;
            this.diamVal = diamVal;

            base.OpenView();
        }

        private void OKHandler(UnityEngine.GameObject go)
        {
            // The popup closes before the callback runs. With a null callback, the click only
            // closes it.
            CloseView();
            if (rightCallBack != null) {
                rightCallBack();
            }
        }

        private void CancelHandler(UnityEngine.GameObject go)
        {
            // Same order as OKHandler: close first, then call leftCallBack if it is set.
            CloseView();
            if (leftCallBack != null) {
                leftCallBack();
            }
        }
    }
}
