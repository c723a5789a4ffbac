/*
 * Shows equipment queued in EquipPutOnMode one piece at a time. ShowBetterEquip takes the first
 * queued piece into curGoods and draws it, or closes the view when the queue is empty. Both
 * buttons remove the current piece from the queue and then call ShowBetterEquip again. This walks
 * the queue until it is empty and the view closes.
 */
using Assets.Scripts.com.game.module.Alchemy.Wing;
using Assets.Scripts.com.game.module.Blood;
using Com.Game.Module.Equip;
using Com.Game.Module.Role;
using com.game.module.test;
using PCustomDataType;
using UnityEngine;

namespace com.game.module.Role.Equip
{
    /// <summary>
    /// 更好装备提示框: shows the first piece EquipPutOnMode queued (curGoods); "wear" puts it on
    /// (ordinary equipment into the current set, wing and bloodline pieces through their
    /// controls), "close" drops it, and the next queued piece follows until none is left.
    /// </summary>
    public class EquipPutOnView : BaseView<EquipPutOnView>
    {
        public override string url
        {
            get { return "UI/Role/EquipPutOnView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.HighLayer; }
        }

        /// <summary>
        /// This is the piece on screen. It is null once the queue is empty, and then the button
        /// handlers do nothing to the queue.
        /// </summary>
        public PGoods curGoods;

        private ItemContainer item;
        private UILabel labName;

        protected override void Init()
        {
            item = NGUITools.AddMissingComponent<ItemContainer>(FindChild("item")).initContainer();
            labName = FindInChild<UILabel>("lab_name");
            FindInChild<Button>("btn_puton").onClick = OnPutOnClick;
            FindInChild<Button>("btn_close").onClick = OnCloseClick;
        }

        protected override void HandleAfterOpenView()
        {
            ShowBetterEquip();
        }

        /// <summary>
        /// Shows the first queued piece, or closes when none is left.
        /// </summary>
        public void ShowBetterEquip()
        {
            // The queue is read afresh on every call, so a piece removed between calls is never
            // shown.
            curGoods = Singleton<EquipPutOnMode>.Instance.GetFirstTipsEquip();
            if (curGoods == null)
            {
                CloseView();
                return;
            }
            item.setGoods(curGoods.goodsId, curGoods.id);
            item.updateGoodsSprite();
            labName.text = VoUtils.GetEquipNameShow(curGoods);
        }

        private void OnPutOnClick(GameObject go)
        {
            PGoods goods = curGoods;
            if (goods == null)
            {
                return;
            }
            // The equipment type picks the request. Type 7 goes to WingControl and type 8 to
            // BloodControl, and every other type is taken on as ordinary equipment.
            int type = VoUtils.GetEquiptVo(goods).type;
            if (type == 7)
            {
                Singleton<WingControl>.Instance.request10(0u, goods.id);
            }
            else if (type == 8)
            {
                Singleton<BloodControl>.Instance.BloodEquipPuton(goods.id);
            }
            else
            {
                // If the piece is still in tipsEquipList, it goes into the current set. Otherwise
                // it goes into the other set. For example, with curSet equal to EQUIP_SET1 and the
                // piece not in the list, set becomes EQUIP_SET2.
                byte set = Singleton<EquipPutOnMode>.Instance.tipsEquipList.Contains(goods) ? Singleton<RoleMode>.Instance.curSet
                    : (Singleton<RoleMode>.Instance.curSet == RoleMode.EQUIP_SET1 ? RoleMode.EQUIP_SET2 : RoleMode.EQUIP_SET1);
                Singleton<Equip1Control>.Instance.requestTakeOnEquip(goods, Singleton<GoodsMode>.Instance.GOODS_REPOS, set);
            }
            // The piece leaves the queue right after its request is sent, before the reply
            // arrives. ShowBetterEquip can then move on to the next piece.
            Singleton<EquipPutOnMode>.Instance.RemoveTipsEquip(goods);
            ShowBetterEquip();
        }

        private void OnCloseClick(GameObject go)
        {
            // Close drops only the current piece, not the whole queue. The next queued piece is
            // shown straight away.
            if (curGoods != null)
            {
                Singleton<EquipPutOnMode>.Instance.RemoveTipsEquip(curGoods);
            }
            ShowBetterEquip();
        }
    }
}
