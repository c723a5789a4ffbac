/*
 * Shows a summon-boss round's reward popup from a SummonBossRoundRewardMsg_47_3. OpenView stores
 * the message, and HandleAfterOpenView then fills one Award slot per reward and sets the damage
 * label. Clicking the mask closes the popup. The view is marked for destruction, and Destroy drops
 * the cached labels.
 */
using Proto;
using UnityEngine;
using com.game.manager;
using com.game.module.test;

namespace Com.Game.Module.SummonBoss
{
    public class SummonBossRewardView : BaseView<SummonBossRewardView>
    {
        private SummonBossRoundRewardMsg_47_3 rewardMsg;

        public override string url
        {
            get
            {
                return "UI/SummonBoss/SummonBossRewardView.assetbundle";
            }
        }
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }
        public override ViewType viewType
        {
            get
            {
                return ViewType.CityView;
            }
        }
        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        private UILabel labDamage;
        private UILabel labItemName;
        public override void Destroy()
        {
            base.Destroy();
            labItemName = null;
            labDamage = null;
        }
        protected override void Init()
        {
            this.FindInChild<Button>("mask").onClick=((GameObject obj)=>
            {
                CloseView();
            });
            labDamage = this.FindInChild<UILabel>("window/body/Damage/Value");
        }
        protected override void HandleAfterOpenView()
        {
            // The prefab needs an AwardN child for every reward index; slots past the reward count
            // keep their prefab active state.
            if (rewardMsg.reward.Count > 0)
            {
                for (int i = 0; i < rewardMsg.reward.Count; i++)
                {
                    FindChild("window/body/Award" + i).SetActive(true);
                    // With one or two rewards, each shown slot moves 65 units right of its current
                    // position; for example, x -100 becomes -35.
                    if (rewardMsg.reward.Count <= 2)
                    {
                        Vector3 _V3 = FindChild("window/body/Award" + i).transform.localPosition;
                        _V3.x = _V3.x + 65;
                        FindChild("window/body/Award" + i).transform.localPosition = _V3;
                    }
                    // AddMissingComponent reuses an existing ItemContainer. The item is then reset
                    // to the empty icon before the goods id, count, bind flag and sprite are set,
                    // in that order.
                    ItemContainer itemContainer = FindChild("window/body/Award" + i + "/item").AddMissingComponent<ItemContainer>().initContainer();
                    Singleton<Com.Game.Module.Manager.ItemManager>.Instance.InitItem(itemContainer, Singleton<Com.Game.Module.Manager.ItemManager>.Instance.EMPTY_ICON, com.game.consts.ItemType.BaseGoods);
                    itemContainer.setGoods(rewardMsg.reward[i].id, 0);
                    itemContainer.setItemCount(rewardMsg.reward[i].count, true);
					itemContainer.SetBind(rewardMsg.reward [i].bind);
                    itemContainer.updateGoodsSprite();
                    this.FindInChild<UILabel>("window/body/Award" + i + "/itemName").text = BaseDataMgr.instance.getGoodsVo(rewardMsg.reward[i].id).name;
                }
            }
            // myDamge is shown even when the reward list is empty.
            labDamage.text = rewardMsg.myDamge.ToString();
        }
        public void OpenView(SummonBossRoundRewardMsg_47_3 msg)
        {
            // The message is stored before base.OpenView, so it is already in place when
            // HandleAfterOpenView reads it.
            rewardMsg = msg;
            base.OpenView();
        }
    }
}
