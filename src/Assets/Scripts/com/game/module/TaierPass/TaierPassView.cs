/*
 * Shows the passport window, with a reward tab and a task tab, each backed by its own child view
 * singleton. Init binds those child views to the "right_reward" and "right_task" objects and
 * routes both toggles to one handler. That handler opens the selected child view and closes the
 * other. Red dots on the toggles mirror two flags on TaierPassMode. They are refreshed when the
 * window opens and when the mode raises certain update codes. Closing or destroying the window
 * does the same to both child views.
 */
using com.game.module.test;
using UnityEngine;
namespace Assets.Scripts.com.game.module.TaierPass
{
    public class TaierPassView : BaseView<TaierPassView>
    {
        public UIToggle tog_reward;
        public UIToggle tog_task;

        GameObject tog_reward_hhhd;
        GameObject tog_task_hhhd;

        public override string url
        {
            get
            {
               return "UI/TaierPass/TaierPassView.assetbundle";
            }
        }

        public override global::com.game.module.test.ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override int panelID
        {
            get
            {
                return 479;
            }
        }

        public override ShowTweenType isShowTween
        {
            get
            {
               return ShowTweenType.NORMAL;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override bool IsShowMoney { get { return true; } }

        protected override void Init()
        {
            base.Init();

            FindInChild<Button>("btn_close").onClick = (GameObject btn) => {
                CloseView();
            };

            // The child views are given this window's sub-objects here, before any toggle can open
            // them.
            TaierPassRewardView.Instance.gameObject = FindChild("right_reward");
            TaierPassTaskView.Instance.gameObject = FindChild("right_task");

            tog_reward = FindInChild<UIToggle>("left/grid/tog_reward");
            tog_task = FindInChild<UIToggle>("left/grid/tog_task");

            tog_reward_hhhd = tog_reward.FindChild("hhhd");
            tog_task_hhhd = tog_task.FindChild("hhhd");

            // Both toggles share one handler, which uses UIToggle.current to tell them apart.
            tog_reward.onStateChange = tog_task.onStateChange = OnTogChange;
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            // Sets the dots from current mode state as soon as the window shows, rather than
            // waiting for the next update event.
            UpdateHHHd();
        }

        protected override void HandleBeforeCloseView()
        {
            base.HandleBeforeCloseView();
            // The child views are closed along with the window, so neither stays open after it.
            TaierPassRewardView.Instance.CloseView();
            TaierPassTaskView.Instance.CloseView();
        }

        public override void Destroy()
        {
            base.Destroy();
            // Destroying the window also destroys both child views, whose objects live inside its
            // hierarchy.
            TaierPassRewardView.Instance.Destroy();
            TaierPassTaskView.Instance.Destroy();
        }

        public override void RegisterUpdateHandler()
        {
            base.RegisterUpdateHandler();
            // The same delegates must be removed in CancelUpdateHandler, or the mode would keep
            // calling into this view.
            TaierPassMode.Instance.dataUpdated += DataUpdated;
            TaierPassMode.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            base.CancelUpdateHandler();
            TaierPassMode.Instance.dataUpdated -= DataUpdated;
            TaierPassMode.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
        }

        public override void DataUpdated(object sender, int code)
        {
            // Only these codes refresh the red dots, and any other code is ignored here.
            if( code == 1 || 
                code == 2 ||
                code == 3 ||
                code == 5 ||
                code == 6 )
            {
                UpdateHHHd();
            }
        }

        public void DataUpdatedWithParam(object sender, int code, object param)
        {
            // Code 4 arrives through the event that carries a parameter. The parameter is not
            // used, and only the dots are refreshed.
            if (code == 4)
            {
                UpdateHHHd();
            }
        }
        
        private void OnTogChange(bool state)
        {
            // Deselect calls are ignored, so each tab switch opens one view and closes the other
            // from the selecting toggle alone.
            if (state)
            {
                if (UIToggle.current == tog_reward)
                {
                    TaierPassRewardView.Instance.OpenView();
                    TaierPassTaskView.Instance.CloseView();
                }
                else if (UIToggle.current == tog_task)
                { 
                    TaierPassRewardView.Instance.CloseView();
                    TaierPassTaskView.Instance.OpenView();
                }
            }
        }


        /// <summary>
        /// 更新红点提示
        /// </summary>
        private void UpdateHHHd()
        {
            // Each dot follows its flag directly, appearing when a reward can be claimed and
            // hiding otherwise.
            tog_reward_hhhd.SetActive(TaierPassMode.Instance.CanGetPassportLevelReward); // 奖励栏红点
            tog_task_hhhd.SetActive(TaierPassMode.Instance.CanGetPassportTaskReward); // 任务栏红点
        }
    }
}
