/*
 * Shows a timed recharge prompt. It tweens a container in, loads a job-specific model into it,
 * plays the tweens back after 10 seconds and closes after 12. Clicking the mask opens the mall on
 * either the first-payment page or the normal payment page and then closes the prompt. Closing
 * cancels the pending timers.
 */
using com.game.module.test;
using UnityEngine;
using com.game.utils;
using com.game.data;
using com.game.manager;
using com.game.sound;
using com.game.module.Mall;
using com.game.vo;

namespace com.game.module.main
{
    public class VipTipsView : BaseView<VipTipsView>
    {
        private GameObject mode;
        private GameObject modeParent;
        private GameObject container;
        private Button btn;

        public override ViewLayer layerType { get { return ViewLayer.NoneLayer; } }

        protected override void Init()
        {
            modeParent = FindChild("container/item/icon");
            btn = FindInChild<Button>("container/mask");

            container = FindChild("container");
            btn.onClick = (o) =>
                {
                    // 判断首冲是否已经领取，如果没有领取那么打开首冲界面，如果已经领取则打开充值界面
                    if (Singleton<MallMode>.Instance.isGetFirstPay != 3)
                    {
                        Singleton<MallMainView>.Instance.OpenView(MallMainView.OpenType.FirstPay);
                    }
                    else
                    {
                        Singleton<MallMainView>.Instance.OpenView(MallMainView.OpenType.Pay);
                    }
                    CloseView();
                };
        }

        protected override void HandleAfterOpenView()
        {
            // 播放动画,10秒如果没有点击动画反退
            container.GetComponent<TweenPosition>().PlayForward();
            container.GetComponent<TweenScale>().PlayForward();

            // The model path is built from the player's job, e.g. job 2 gives
            // Effect/UI/20441.assetbundle.
            BatchLoader.LoadUnit("Effect/UI/" + MeVo.instance.job + "0441.assetbundle", null, delegate (GameObject go, Texture texture, bool repTexture)
            {
                // A model from an earlier open is destroyed first; if the view closed before
                // loading finished, the new model is discarded instead of being attached.
                if (mode != null)
                {
                    GameObject.Destroy(mode);
                }
                if (!IsOpened)
                {
                    GameObject.Destroy(go);
                    return;
                }
                mode = go;
                go.transform.parent = modeParent.transform;
                var boxCollider = NGUITools.AddMissingComponent<BoxCollider>(go);
                boxCollider.size = new Vector3(0, 0, 0);

                var data = BaseDataMgr.instance.GetDataById<SysInitialCharge>(MeVo.instance.job);

                // The model's world rotation is reset to zero after parenting.
                go.transform.rotation = Quaternion.Euler(0, 0, 0);
                
            }, Priority.UIObj);
            // The tweens reverse at 10 s and the view closes at 12 s, leaving 2 s for the reverse
            // animation.
            vp_Timer.In(10, PlayRevers);
            vp_Timer.In(12, CloseView);
        }

        void PlayRevers()
        {
            container.GetComponent<TweenPosition>().PlayReverse();
            container.GetComponent<TweenScale>().PlayReverse();
        }

        protected override void HandleBeforeCloseView()
        {
            // Cancels the delayed reverse and close so they do not fire after the view has already
            // closed.
            vp_Timer.CancelAll("PlayRevers");
            vp_Timer.CancelAll("CloseView");
        }
    }
}
