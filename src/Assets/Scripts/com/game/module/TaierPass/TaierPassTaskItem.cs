/*
 * Binds one passport task row and refreshes it whenever called. initInfo caches the row's child
 * widgets, fills the reward icon, count and description, then calls UpdateInfo. UpdateInfo draws
 * progress from data.rate against vo.progress. It then picks the row's action from data.state: 2
 * shows the finish mark, 0 makes a go-to button, and 1 makes a claim button. UpdateInfo relies on
 * the fields that initInfo caches, so initInfo must run first.
 */
using UnityEngine;
using Assets.Scripts.com.game.consts;

namespace Assets.Scripts.com.game.module.TaierPass
{
    /// <summary>
    /// 泰尔特权   任务栏 单个内容栏
    /// </summary>
    public class TaierPassTaskItem
    {
        /// <summary>
        /// Holds the row's record. UpdateInfo reads it again on every refresh, so replacing it and
        /// calling UpdateInfo redraws the row.
        /// </summary>
        public SysGiftPassportData data;

        private ItemContainer ic;
        private UISlider uislider; // 进度条
        private Button btn;
        private UILabel progress;

        private GameObject go;
        private GameObject finish;

        public TaierPassTaskItem() { }

        /// <summary>
        /// 初始化item数据加载资源
        /// </summary>
        public void initInfo(GameObject item, SysGiftPassportData data)
        {
            this.data = data;

            go = item;
            go.SetActive(true);

            global::com.game.data.SysGiftPassport vo = data.vo;

            // goods[0] is used as the item to show and goods[1] as its count.
            ic = go.FindChild("icon").AddMissingComponent<ItemContainer>().initContainer();
            ic.setGoods(vo.goods[0]);
            ic.setItemCount(vo.goods[1], true,false,false,1);
            ic.updateGoodsSprite();

            go.FindInChild<UILabel>("name").text = vo.desc; // 名字
            go.FindInChild<UILabel>("exp").SetActive(false); // 经验值

            uislider = go.FindInChild<UISlider>("slider");
            progress = go.FindInChild<UILabel>("progress");

            btn = go.FindInChild<Button>("btn_doingTask");
            finish = go.FindChild("finish");

            UpdateInfo();
        }

        public void UpdateInfo()
        {
            // For example, rate 3 with vo.progress 10 sets the slider to 0.3 and the text to
            // "3/10".
            global::com.game.data.SysGiftPassport vo = data.vo;

            // 进度
            uislider.value = data.rate / (float)vo.progress;

            // 进度文本
            progress.text = string.Format("{0}/{1}",data.rate,vo.progress);

            // State 2 swaps the button for the finish mark, so the switch below only has to style
            // states 0 and 1.
            finish.SetActive(data.state == 2); // 完成图标
            btn.SetActive(!(data.state == 2)); // 前往和领取按钮

            // Any other state value leaves the button's label, sprite and onClick as they were.
            switch (data.state)
            {
                case 0:
                    btn.label.text = "前往";
                    btn.background.spriteName = "btn_main3";
                    // The pass window is closed first, then the guide target given by vo.turning
                    // is opened.
                    btn.onClick = (GameObject o) => {
                        TaierPassView.Instance.CloseView();
                        UIGuideConst.openByUIGuideID2((int)vo.turning);
                    };
                    break;
                case 1:
                    btn.label.text = "领取";
                    btn.background.spriteName = "btn_main4";
                    btn.onClick = (GameObject o) => {
                        // Sends the claim request keyed by the task's key and id. The row changes
                        // only when UpdateInfo is called again.
                        TaierPassControl.Instance.send_29_121(vo.key, vo.id);
                    };
                    break;
            }
        }
    }
}
