/*
 * Shows the meditation panel. When it opens, it reads the cached info and state from
 * MeditationMode, and while registered it repaints from the mode's parameterised update events.
 * Each button only sends a request through MeditationControl. The results come back as server
 * replies that update the mode, which raises the events handled in dataUpdatedWithParam. The panel
 * has a large and a small variant, and every value is written to both sets of labels.
 */
namespace com.game.module.Meditation
{
    using com.game.module.test;
    using Com.Game.Module.Role;
    using UnityEngine;

    internal class MeditationView : BaseView<MeditationView>
    {
        private UnityEngine.GameObject objBig;
        private UnityEngine.GameObject objSmall;
        private UISlider slider;
        private UILabel time1;
        private UILabel time2;
        private UILabel exp1;
        private UILabel exp2;
        private UILabel item1;
        private UILabel item2;
        private global::Button btnFree;
        private global::Button btnGold;
        private global::Button btnStop;

        public override void CancelUpdateHandler()
        {
            com.game.module.test.Singleton<MeditationMode>.Instance.dataUpdatedWithParam -= new DataUpateHandlerWithParam(this.dataUpdatedWithParam);
        }

        /// <summary>
        /// The literals equal MeditationMode.UPDATE_STATE and UPDATE_INFO; a state event carries a
        /// bool, an info event carries the info message, and any other code is ignored.
        /// </summary>
        private void dataUpdatedWithParam(object sender, int code, object param)
        {
            if (code == 0x70)
            {
                this.SetStopLab((bool) param);
            }
            else if (code == 0x6f)
            {
                // An info update may change the static IsFull, so the stop button's enabled state
                // is refreshed before the figures.
                this.SetStopLab(com.game.module.test.Singleton<MeditationMode>.Instance.IsOnMeditation);
                this.SetInfo((Proto.MeditationInfoMsg_83_1) param);
            }
        }

        protected override void HandleAfterOpenView()
        {
            this.SetStopLab(com.game.module.test.Singleton<MeditationMode>.Instance.IsOnMeditation);
            // MeditationInfo stays null until the first info reply, and in that case SetInfo
            // leaves every label as it is.
            this.SetInfo(com.game.module.test.Singleton<MeditationMode>.Instance.MeditationInfo);
        }

        protected override void Init()
        {
            this.objBig = base.FindChild("big");
            // The large panel starts visible and the small one hidden; the small panel's OK button
            // switches back to the large one.
            this.objBig.SetActive(true);
            this.objSmall = base.FindChild("small");
            this.objSmall.SetActive(false);
            base.FindInChild<global::Button>("big/btnClose").onClick = new UIWidgetContainer.VoidDelegate(this.OnClose);
            base.FindInChild<global::Button>("small/btnOK").onClick = delegate (GameObject o) {
                this.objBig.SetActive(true);
                this.objSmall.SetActive(false);
            };
            this.slider = base.FindInChild<UISlider>("big/slider");
            this.time1 = base.FindInChild<UILabel>("big/slider/time");
            this.time2 = base.FindInChild<UILabel>("small/time");
            this.exp1 = base.FindInChild<UILabel>("big/exp");
            this.exp2 = base.FindInChild<UILabel>("small/exp");
            this.item1 = base.FindInChild<UILabel>("big/item");
            this.item2 = base.FindInChild<UILabel>("small/item");
            this.btnFree = base.FindInChild<global::Button>("big/btnFree");
            this.btnFree.onClick = new UIWidgetContainer.VoidDelegate(this.OnFree);
            this.btnGold = base.FindInChild<global::Button>("big/btnGold");
            this.btnGold.onClick = new UIWidgetContainer.VoidDelegate(this.OnGold);
            this.btnStop = base.FindInChild<global::Button>("big/btnStop");
            this.btnStop.onClick = new UIWidgetContainer.VoidDelegate(this.OnStop);
        }

        private void OnClose(UnityEngine.GameObject obj)
        {
            this.CloseView();
        }

        private void OnFree(UnityEngine.GameObject obj)
        {
            com.game.module.test.Singleton<MeditationControl>.Instance.GetReward(1);
        }

        private void OnGold(UnityEngine.GameObject obj)
        {
            string text = string.Format("[d248fa]{0}[-]", LanguageManager.GetWord("MeditationView_400"));
            // The prompt reuses the gold cost that SetInfo wrote on the gold button, and reward
            // type 2 is requested only after the player confirms, while the free button sends type
            // 1 without asking.
            com.game.Public.Confirm.ConfirmMgr.Instance.ShowOkCancelAlert(string.Format(LanguageManager.GetWord("MeditationView_300"), this.btnGold.label.text, text), "OK", delegate {
                com.game.module.test.Singleton<MeditationControl>.Instance.GetReward(2);
            }, 0, NGUIText.Alignment.Automatic);
        }

        public override void OpenView()
        {
            // A fresh info request is sent only when not meditating; otherwise the panel opens
            // with the cached info and state.
            if (!com.game.module.test.Singleton<MeditationMode>.Instance.IsOnMeditation)
            {
                com.game.module.test.Singleton<MeditationControl>.Instance.GetMeditationInfo();
            }
            base.OpenView();
        }

        public override void RegisterUpdateHandler()
        {
            com.game.module.test.Singleton<MeditationMode>.Instance.dataUpdatedWithParam += new DataUpateHandlerWithParam(this.dataUpdatedWithParam);
        }

        private void SetInfo(Proto.MeditationInfoMsg_83_1 info)
        {
            if (info != null)
            {
                string word = com.game.utils.TimeUtil.GetTimeHhmm2(info.time);
                this.time2.text = word;
                this.time1.text = word;
                // The slider maps time onto twelve units of 3600, so 21600 gives 0.5 and 43200
                // gives 1.
                this.slider.value = info.time / 3600f / 12f;
                word = com.game.module.test.Singleton<RoleMode>.Instance.GetWorldExpAdd(info.exp).ToString();
                this.exp2.text = word;
                this.exp1.text = word;
                word = info.spirit.ToString();
                this.item2.text = word;
                this.item1.text = word;
                // With integer time, the gold cost is the minutes rounded up to tens: 1500 gives
                // 25 minutes, then (25 + 9) / 10 = 3; 600 gives 10, then 19 / 10 = 1.
                this.btnGold.label.text = (((info.time / 60) + 9) / 10).ToString();
            }
        }

        private void SetStopLab(bool isOnMeditation)
        {
            // The label follows whether meditation is on, while the button is disabled whenever
            // IsFull holds, in either state.
            this.btnStop.label.text = isOnMeditation ? LanguageManager.GetWord("MeditationView_100") : LanguageManager.GetWord("MeditationView_200");
            this.btnStop.isEnabled = !MeditationMode.IsFull;
        }

        private void OnStop(UnityEngine.GameObject obj)
        {
            // Chooses stop or start by the mode's current flag; the flag itself changes only when
            // the start or stop reply succeeds.
            if (com.game.module.test.Singleton<MeditationMode>.Instance.IsOnMeditation)
            {
                com.game.module.test.Singleton<MeditationControl>.Instance.CallStopMeditation();
            }
            else
            {
                com.game.module.test.Singleton<MeditationControl>.Instance.CallStartMeditation();
            }
        }

        public override string url
        {
            get
            {
                return "UI/Meditation/MeditationView.assetbundle";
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
                return ViewLayer.LowLayer;
            }
        }
    }
}
