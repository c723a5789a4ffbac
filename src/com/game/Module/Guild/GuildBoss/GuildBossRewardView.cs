/*
 * Shows a guild boss fight result: the damage dealt, the remaining entries and one reward item
 * whose count comes from the received message. Callers pass the message to OpenView(msg), which
 * stores it before the base OpenView runs, so that HandleAfterOpenView can fill the labels. Init
 * binds the widgets, and tapping the mask closes the view.
 */
using UnityEngine;
using com.game.module.test;

namespace Com.Game.Module.Guild.GuildBoss
{
    public class GuildBossRewardView : BaseView<GuildBossRewardView>
    {
        Proto.GuildBossRewardMsg_31_31 rewardMsg;

        UILabel labDamage;
        UILabel labTime;
        UILabel labItemName;
        ItemContainer item;

        public GuildBossRewardView()
        {
        }

        public override string url
        {
            get
            {
                return "UI/Guild/GuildBossRewardView.assetbundle";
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

        /// <summary>
        /// Clears the cached widget references after the base teardown, because this view is
        /// destroyed on close and Init looks them up again on the next open.
        /// </summary>
        public override void Destroy()
        {
            base.Destroy();
            item = null;

            labItemName = null;
            labTime = null;
            labDamage = null;
        }
        protected override void Init()
        {
            FindInChild<Button>("mask").onClick = (GameObject obj) =>
            {
                CloseView();
            };

            // Adds an ItemContainer to the slot if it has none, and keeps the value returned by
            // initContainer for the setGoods calls made later.
            item = NGUITools.AddMissingComponent<ItemContainer>(FindChild("window/body/Award/item")).initContainer();

            labItemName = FindInChild<UILabel>("window/body/Award/itemName");
            labDamage = FindInChild<UILabel>("window/body/Damage/Value");
            labTime = FindInChild<UILabel>("window/body/RemainTime/Value");
        }
        protected override void HandleAfterOpenView()
        {
            uint id = 900002;
            
            item.setGoods(id, 0, true);
            // The goods id shown is fixed; only the count changes, and it comes from the message's
            // gold reward.
            item.setItemCount(rewardMsg.goldReward, true);
            item.updateGoodsSprite();

            labItemName.text = com.game.manager.BaseDataMgr.instance.getGoodsVo(id).name;
            labDamage.text = rewardMsg.myDamge.ToString();
            labTime.text = rewardMsg.restEnterTimes.ToString();
        }

        /// <summary>
        /// Use this instead of the parameterless OpenView, otherwise rewardMsg is still unset when
        /// HandleAfterOpenView reads it.
        /// </summary>
        public void OpenView(Proto.GuildBossRewardMsg_31_31 msg)
        {
            this.rewardMsg = msg;
            OpenView();
        }
    }
}
