/*
 * Popup panel showing the bonus sources of the blessing event, the accumulated exp and the quiz
 * results. Init binds the labels and the close and rule buttons. RegisterUpdateHandler subscribes
 * DataUpdated to both GoddessLightMode and QuizMode, and CancelUpdateHandler removes the same two
 * subscriptions. DataUpdated routes each event by its sender and code to the matching refresh
 * method. HandleAfterOpenView fills every label once when the panel opens, and after that only
 * change events refresh them.
 */
using com.game.manager;
using com.game.module.SystemData;
using com.game.module.test;
using UnityEngine;

namespace Assets.Scripts.com.game.module.GodnessLight
{
    class GoddessLightView : BaseView<GoddessLightView>
    {
        /// <summary>
        /// These labels show the per-source bonuses and the exp total, all filled from
        /// GoddessLightMode.
        /// </summary>
        private UILabel labelAddGodness;
        private UILabel labelAddPet;
        private UILabel labelAddMount;
        private UILabel labelAddCouple;
        private UILabel labelAddLv;
        private UILabel labelExp;
        

        /// <summary>
        /// These labels show quiz right and wrong counts, hit rate and gold, all filled from
        /// QuizMode.
        /// </summary>
        private UILabel labelRight;
        private UILabel labelWrong;
        private UILabel labelRate;
        private UILabel labelGold;
        public override string url
        {
            get
            {
                return "UI/GodnessLight/GodnessLightView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopLayer;
            }
        }

        public override bool isDestroy
        {
            get
            {
                // Returning true marks the panel for destruction on close instead of being kept.
                return true;
            }
        }

        public override int panelID
        {
            get
            {
                // This id is also passed to RulesView to open the matching rules window.
                return 161;
            }
        }

        protected override void Init()
        {
            this.labelRight = FindInChild<UILabel>("right");
            this.labelWrong = FindInChild<UILabel>("error");
            this.labelRate = FindInChild<UILabel>("rate");
            this.labelGold = FindInChild<UILabel>("get");
            this.labelAddGodness = this.FindInChild<UILabel>("addGodness");
            this.labelAddPet = this.FindInChild<UILabel>("addPet");
            this.labelAddMount = this.FindInChild<UILabel>("addMount");
            this.labelAddCouple = this.FindInChild<UILabel>("addCouple");
            this.labelAddLv = this.FindInChild<UILabel>("addLv");
            this.labelExp = this.FindInChild<UILabel>("exp");
            var btnClose = FindInChild<Button>("btnClose");
            btnClose.onClick = o =>
            {
                this.CloseView();
            };
            var btn = this.FindInChild<UIWidgetContainer>("rule");
            btn.onClick = o =>
            {
                global::com.game.Public.Rules.RulesView.instance.ShowWindow(panelID);
            };
        }

        private void UpdateQuizInfo()
        {
            // The total number of answered questions is the sum of right and wrong answers, used
            // as the rate divisor.
            var totalNumber = Singleton<global::com.game.module.Quiz.QuizMode>.Instance.bingoNum
                + Singleton<global::com.game.module.Quiz.QuizMode>.Instance.wrongNum;
            this.labelRight.text = Singleton<global::com.game.module.Quiz.QuizMode>.Instance.bingoNum.ToString();
            this.labelWrong.text = Singleton<global::com.game.module.Quiz.QuizMode>.Instance.wrongNum.ToString();
            // Shows 0% when nothing has been answered, which avoids dividing by zero.
            if (totalNumber == 0)
            {
                this.labelRate.text = "0%";
            }
            else
            {
                // The rate is truncated, not rounded: 7 right out of 9 gives 77.7, which shows as
                // 77%.
                this.labelRate.text = ((int)(Singleton<global::com.game.module.Quiz.QuizMode>.Instance.bingoNum * 1.0f / (totalNumber) * 100)) + "%";
            }
            // The bracketed hex is an NGUI color tag that colors the gold amount after the
            // localized prefix.
            this.labelGold.text = LanguageManager.GetWord("GoddessLightView_500" )+ "[5b3818]" + Singleton<global::com.game.module.Quiz.QuizMode>.Instance.totalGold;
        }


        public override void RegisterUpdateHandler()
        {
            Singleton<GoddessLightMode>.Instance.dataUpdated += this.DataUpdated;
            Singleton<global::com.game.module.Quiz.QuizMode>.Instance.dataUpdated += this.DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GoddessLightMode>.Instance.dataUpdated -= this.DataUpdated;
            Singleton<global::com.game.module.Quiz.QuizMode>.Instance.dataUpdated -= this.DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            // Both models report through this one handler, so the sender decides which model's
            // codes apply.
            if (sender == Singleton<GoddessLightMode>.Instance)
            {
                if (code == GoddessLightMode.UPDATE_EXP)
                {
                    this.updateExp();
                }
                // Only UPDATE_EXP and UPDATE_INFO are handled; UPDATE_BLESS_STATE and UPDATE_STATE
                // change nothing in this view.
                if (code == GoddessLightMode.UPDATE_INFO)
                {
                    this.updateAddInfo();
                }
            }
            else if (sender == Singleton<global::com.game.module.Quiz.QuizMode>.Instance)
            {
                // QuizMode code 4 is the only quiz event that refreshes the quiz labels.
                if (code == 4)
                {
                    this.UpdateQuizInfo();
                }
            }
        }

        protected override void HandleAfterOpenView()
        {
            this.updateAddInfo();
            this.updateExp();

            this.UpdateQuizInfo();
        }

        private void updateAddInfo()
        {
            // A label shows 0 when its Has check fails; even when the check passes, GetAdd can
            // still return 0 before any event type has arrived.
            this.labelAddGodness.text = (Singleton<GoddessLightMode>.Instance.HasGodnessAdd() ? Singleton<GoddessLightMode>.Instance.GetAdd(GoddessLightMode.AddType.Godness) : 0).ToString();
            this.labelAddMount.text = (Singleton<GoddessLightMode>.Instance.HasMountAdd() ? Singleton<GoddessLightMode>.Instance.GetAdd(GoddessLightMode.AddType.Mount) : 0).ToString();
            this.labelAddPet.text = (Singleton<GoddessLightMode>.Instance.HasLegendPetAdd() ? Singleton<GoddessLightMode>.Instance.GetAdd(GoddessLightMode.AddType.LegendPet) : 0).ToString();
            this.labelAddCouple.text = (Singleton<GoddessLightMode>.Instance.HasCoupleAdd() ? Singleton<GoddessLightMode>.Instance.GetAdd(GoddessLightMode.AddType.Couple) : 0).ToString();
            this.labelAddLv.text = (Singleton<GoddessLightMode>.Instance.HasLvAdd() ? Singleton<GoddessLightMode>.Instance.GetAdd(GoddessLightMode.AddType.Lv) : 0).ToString();
        }

        private void updateExp()
        {
            // The exp label has a colored localized prefix followed by the raw exp value.
            this.labelExp.text = "[9d7354]" + LanguageManager.GetWord("GoddessLightView_100") + "[5b3818]" + Singleton<GoddessLightMode>.Instance.exp;
        }

        protected override void HandleBeforeCloseView()
        {
            base.HandleBeforeCloseView();
            // Cancels any timers registered under these two names so they do not fire after the
            // panel closes.
            vp_Timer.CancelAll("updateGoldnessLeftTime1");
            vp_Timer.CancelAll("godnessLightGoArea");
        }
    }
}
