/*
 * Retry prompt for entering a wild boss map, built on the shared confirm dialog asset. OpenView
 * stores the error code and map id before opening. HandleAfterOpenView picks one of two messages
 * by that code and appends a common suffix. Retry disables its button for 0.5 s, asks MapMode to
 * change to the stored map and closes the dialog; Cancel and Close only close it.
 */
using com.game.module.test;

using com.game.consts;

using com.game.module.WorldLeader;
using Proto;
using UnityEngine;
using com.game.module.map;
using vp_timer = vp_Timer;

namespace com.game.module.WorldLeader
{
    class WildBossRetryView:BaseView<WildBossRetryView>
    {

        private Button btnCancel;
        private Button btnClose;
        private Button btnRetry;
        private UILabel txtLabel;

        private ushort errorCode;
        private uint mapId;
        

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopUILabyer;
            }
        }

        public override string url
        {
            get
            {
                return "UI/Confirm/ConfirmView.assetbundle";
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
            btnCancel = FindInChild<Button>("tanchuang1/btn_quxiao");
            btnClose = FindInChild<Button>("tanchuang1/btn_close");
            btnRetry = FindInChild<Button>("tanchuang1/btn_queding");
            txtLabel = FindInChild<UILabel>("tanchuang1/tip");

            btnCancel.label.text = LanguageManager.GetWord("WildBossRetryView_100");
            btnRetry.label.text = LanguageManager.GetWord("WildBossRetryView_200");

            btnCancel.onClick = btnClose.onClick = delegate(GameObject go)
            {
                CloseView();
            };

            btnRetry.onClick = delegate(GameObject e)
            {
                // The timer can fire after the view has closed or been destroyed, so the re-enable
                // is guarded by IsOpened and gameObject.
                NGUITools.SetButtonEnabled(btnRetry,false);
                vp_timer.In(0.5f, delegate()
                {
                    if (IsOpened && gameObject != null)
                    {
                        NGUITools.SetButtonEnabled(btnRetry, true);
                    }
                });
                Singleton<MapMode>.Instance.changeScene(mapId, false);
                CloseView();
            };


        }

        /// <summary>
        /// Use this overload, not the base OpenView, so the message and the retry target are set.
        /// </summary>
        public void OpenView(ushort _errorCode,uint _mapId)
        {
            errorCode = _errorCode;
            mapId = _mapId;
            base.OpenView();  
        }

        protected override void HandleAfterOpenView()
        {
            // Code 5800 selects one message, and every other code selects the other.
            txtLabel.text = (errorCode == 5800 ? LanguageManager.GetWord("WildBossRetryView_300") : LanguageManager.GetWord("WildBossRetryView_400")) + LanguageManager.GetWord("WildBossRetryView_500");
        }

    }

}
