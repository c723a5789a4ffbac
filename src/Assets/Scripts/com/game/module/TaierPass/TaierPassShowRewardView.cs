/*
 * Preview panel that lists, in two parallel grids, the common and the special reward of every
 * level whose config record has show equal to 1. The data is read from the static
 * SysGiftPassportLevel table, not from player state. build wraps buildView and fills the grids a
 * single time, so the lists are not refreshed when the panel is shown again. The panel also has a
 * close button and its own upgrade button, which repeats the luxury pass price and confirm flow of
 * TaierPassRewardView.
 */
using System.Collections.Generic;
using com.game.module.test;
using UnityEngine;
using com.game.data;
using com.game.manager;
using com.game.Public.Confirm;
using com.game.Public.Message;
using Assets.Scripts.com.game.module.TaierPass;
using com.game.module;
namespace Assets.Scripts.com.game.module.TaierPass
{
    public class TaierPassShowRewardView : SimpleView
    {
        private UIScrollView CommonSc;
        private UIGrid CommonGrid;
        private GameObject CommonMode;
        private UIScrollView SpecialSc;
        private UIGrid SpecialGrid;
        private GameObject SpecialMode;
        private Button btn_go;
        private UILabel cost;
        private uint num;
        protected override void Init()
        {
            base.Init();
            FindInChild<Button>("btn_close").onClick = (o) =>
            {
                this.Hide();
            };
            CommonSc = FindInChild<UIScrollView>("reward1");

            CommonGrid = FindInChild<UIGrid>("reward1/grid");

            CommonMode = FindChild("reward1/grid/0");

            SpecialSc = FindInChild<UIScrollView>("reward2");

            SpecialGrid = FindInChild<UIGrid>("reward2/grid");

            SpecialMode = FindChild("reward2/grid/0");
            // The upgrade price comes from the SysGiftPassportOther record with id 1 and is read
            // once when the view initializes.
            num = BaseDataMgr.instance.GetDataById<SysGiftPassportOther>(1).update;
            btn_go = FindInChild<Button>("btn_go");
            btn_go.onClick = (o) =>
            {
                if (Singleton<TaierPassMode>.Instance.isLuxuly)
                {
                    MessageManager.Show("已进阶");
                }
                else
                {
                    ConfirmMgr.Instance.ShowCommonAlert(string.Format("是否要消耗{0}彩贝开通豪华通行证？开通后可领取海量超值奖励！", num), "OK_CANCEL", () =>
                    {
                        Singleton<TaierPassControl>.Instance.send_29_125();
                    });
                }
            };
            FindInChild<UILabel>("cost").text =num.ToString();
        }
        public void build(GameObject go)
        {
            buildView(go);
            UpdateRewardInfo();
        }
        private void UpdateRewardInfo()
        {
            List<SysGiftPassportLevel> SysGiftPassportLevelList = BaseDataMgr.instance.GetDataListByType<SysGiftPassportLevel>();
            int index = 0;
            // index counts only shown levels, so both grids get children "0", "1" and so on with
            // no gaps. Example: if only the 4th and 9th records have show 1, they fill children
            // "0" and "1" of each grid. Existing children are reused, and missing ones are cloned
            // from each grid's "0" template.
            for (int i = 0; i < SysGiftPassportLevelList.Count; i++)
            {
                if (SysGiftPassportLevelList[i].show == 1)
                {
                    GameObject commonItem = NGUITools.FindChild(CommonGrid.gameObject, index.ToString());
                    if (commonItem == null)
                    {
                        commonItem = NGUITools.AddChild(CommonGrid.gameObject, CommonMode);
                        commonItem.name = index.ToString();
                    }
                    ItemContainer comm = NGUITools.AddMissingComponent<ItemContainer>(commonItem).initContainer();
                    // As in the reward rows, only the first reward pair is shown: its first value
                    // goes to setGoods and its second to setItemCount.
                    comm.setGoods(SysGiftPassportLevelList[i].common[0][0], 0, true);
                    comm.setItemCount(SysGiftPassportLevelList[i].common[0][1], true, false, false, 1);
                    comm.updateGoodsSprite();

                    GameObject specialItem = NGUITools.FindChild(SpecialGrid.gameObject, index.ToString());
                    if (specialItem == null)
                    {
                        specialItem = NGUITools.AddChild(SpecialGrid.gameObject, SpecialMode);
                        specialItem.name = index.ToString();
                    }
                    ItemContainer spec = NGUITools.AddMissingComponent<ItemContainer>(specialItem).initContainer();
                    spec.setGoods(SysGiftPassportLevelList[i].special[0][0], 0, true);
                    spec.setItemCount(SysGiftPassportLevelList[i].special[0][1], true, false, false, 1);
                    spec.updateGoodsSprite();

                    index++;
                }
            }
        }
        private void updateDataHandler(object sender, int code)
        {
        }

        protected override void OnRegiest()
        {
            base.OnRegiest();
        }

        protected override void OnRemove()
        {
            base.OnRemove();
        }
    }
}
