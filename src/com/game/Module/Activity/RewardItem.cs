/*
 * Renders one goal-reward row: a two-part label from the config name, a claim button whose look
 * and enabled state follow the goal state, and a grid of reward items from the row's drop list.
 * The claim button sends RequestGetGoalAward with the row's type and unikey, but only after
 * UpdateData has stored a non-zero rewardId for a claimable row.
 */
using com.game.module.test;
using UnityEngine;
using com.game.data;
using com.game.manager;
using System;

namespace Com.Game.Module.Activity
{
    public class RewardItem : MonoBehaviour
    {
        private UILabel lab_rank;
        private UILabel lab_rankDesc;
        private UILabel lab_btn;
        private bool isInited;

        private Button btn_get;
        private UIGrid grid_items;
        private UISprite btnSprite;

        private uint rewardId;
        private Int32 type;

        private GameObject hd;

        public void Init()
        {
            if (!isInited)
            {
                isInited = true;

                lab_rank = NGUITools.FindInChild<UILabel>(this.gameObject, "lab_rank");
                lab_rankDesc = NGUITools.FindInChild<UILabel>(this.gameObject, "lab_rankDesc");
                btn_get = NGUITools.FindInChild<Button>(this.gameObject, "btn_get");
                btnSprite = btn_get.gameObject.GetComponent<UISprite>();
                hd = gameObject.FindChild("btn_get/hhhd");
                lab_btn = NGUITools.FindInChild<UILabel>(this.gameObject, "btn_get/lab_btn");
                grid_items = NGUITools.FindInChild<UIGrid>(this.gameObject, "items/grid_items");
            }
        }

        private void OnGetReward(GameObject go)
        {
            if (rewardId != 0)
            {
                Singleton<ActivityControl>.Instance.RequestGetGoalAward((ushort)type, rewardId);
            }
        }

        public void UpdateData(SysListActivityVo vo, UInt32 state,bool isOver)
        {
            Init();

            // Cleared on every update, so OnGetReward sends nothing for a row that is no longer
            // claimable.
            rewardId = 0;

            // The config name holds two comma-separated parts: "A,B" puts A in lab_rank and B in
            // lab_rankDesc.
            string[] desp = vo.name.Split(new char[] { ',' });
            lab_rank.text = desp[0];
            lab_rankDesc.text = desp[1];

            // An ended activity overrides the state and disables the button.
            if (isOver)
            {
                lab_btn.text = "[d7b488]已结束";
                btn_get.isEnabled = false;
                hd.SetActive_EX(false);
                btnSprite.spriteName = string.Empty;
            }
            else
            {
                // State 1 is claimable and 2 is claimed; any other value is shown as not reached.
                if (state == 1)
                {
                    lab_btn.text = "[402d27]领取";
                    hd.SetActive_EX(true);
                    btnSprite.spriteName = "btn_jzBOSS";


                    btn_get.isEnabled = true;
                    // Only this branch stores the id and type that OnGetReward sends.
                    rewardId = vo.unikey;
                    type = vo.type;
                    btn_get.onClick = OnGetReward;
                }
                else if (state == 2)
                {
                    hd.SetActive_EX(false);
                    lab_btn.text = "[d7b488]已领取";
                    btnSprite.spriteName = string.Empty;
                    btn_get.isEnabled = false;
                }
                else
                {
                    hd.SetActive_EX(false);
                    lab_btn.text = "[d7b488]尚未达标";
                    btnSprite.spriteName = string.Empty;
                    btn_get.isEnabled = false;
                }
            }

            SysDrop drop = BaseDataMgr.instance.GetDropVo(vo.reward);
            uint[][] drops = drop.drop_list;

            // Unlike RankRewardItem, every drop goes into the grid, one item per drop row.
            var list = VoUtils.GetGameObjList(grid_items, drops.Length);
            for (int i = 0; i < list.Count; i++)
            {
                GameObject item = list[i].FindChild("item");

                NGUITools.AddMissingComponent<ItemContainer>(item).initContainer().SetItem(
                    drops[i][0], drops[i][1], true);
            }
        }
    }
}
