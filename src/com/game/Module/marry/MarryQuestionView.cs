/*
 * Shows one question from the love-wishing question table with two answer buttons and a countdown,
 * then sends the chosen answer number through MarryControl.Request_152_34 and closes. OpenTheView
 * stores the question id before opening, so HandleAfterOpenView can read that id to fill the
 * labels. HandleAfterOpenView then decides at random whether the two answers swap buttons. It also
 * starts a one-second timer whose ticks count down and, at zero, submit the answer shown on button
 * A.
 */
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using System;
using UnityEngine;

namespace com.game.module.marry
{
    public class MarryQuestionView : BaseView<MarryQuestionView>
    {
        UILabel lab_tips;
        Button btn_A;
        Button btn_B;
        private byte id;
        private bool isRandom;
        public override string url
        {
            get
            {
                return "UI/Marry/MarryQuestionView.assetbundle";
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

        protected override void Init()
        {
            this.lab_tips = this.FindInChild<UILabel>("tip");
            this.btn_A = this.FindInChild<Button>("btn_A");
            this.btn_B = this.FindInChild<Button>("btn_B");
            // Each button sends the number of the answer it currently displays: with the swap on,
            // button A shows answer 2 and so sends 2.
            this.btn_A.onClick = delegate (GameObject o)
            {
                Singleton<MarryControl>.Instance.Request_152_34((byte)(this.isRandom ? 2 : 1));
                this.CloseView();
            };
            this.btn_B.onClick = delegate (GameObject o)
            {
                Singleton<MarryControl>.Instance.Request_152_34((byte)(this.isRandom ? 1 : 2));
                this.CloseView();
            };
            lab_time = this.FindInChild<UILabel>("time/num");
        }

        UILabel lab_time;
        int time = 10;
        int vpId;
        protected override void HandleAfterOpenView()
        {
            // Cancelling any earlier countdown before resetting time keeps a reopened view from
            // running two timers at once.
            if (vpId != 0)
            {
                vp_Timer.CancelById(vpId);
            }
            time = 10;
            SysLoveWishingQuestionVo var = BaseDataMgr.instance.GetDataById<SysLoveWishingQuestionVo>(id);
            this.lab_tips.text = var.question;
            int test=MathUtils.Random();
            isRandom = test >= 5000;
            if (isRandom)
            {
                this.btn_A.label.text = var.answer_2;
                this.btn_B.label.text = var.answer_1;
            }
            else
            {
                this.btn_A.label.text = var.answer_1;
                this.btn_B.label.text = var.answer_2;
            }
            // The timer runs eleven iterations one second apart: the first ten show 10 down to 1,
            // and the eleventh finds time at 0 and submits.
            vpId = vp_Timer.In(1, TimeOut, 11, null);
        }

        void TimeOut()
        {
            // A tick that arrives after the view was closed does nothing.
            if (IsOpened == false)
                return;
            if (time == 0)
            {
               Singleton<MarryControl>.Instance.Request_152_34((byte)(isRandom ? 2 : 1));
                CloseView();
            }
            lab_time.text = time.ToString() + "秒";
            time--;
        }
        public void OpenTheView(byte id)
        {
            this.id = id;
            base.OpenView();
        }

    }
}
