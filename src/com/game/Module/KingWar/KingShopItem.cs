/*
 * Binds one row of the king war shop to a UI object and keeps the shop's selected row in step with
 * it. InitItem caches the child widgets and must run before UpdateItem or UpdateItemCount, which
 * write to them. A row is matched to KingWarView's kingshop.ShopItemData by its pos: checking the
 * toggle stores this row's data there, and later updates swap in the fresh data object when the
 * pos matches.
 */
using UnityEngine;
using com.game.data;
using com.game.manager;
using com.game.module.test;

namespace Com.Game.Module.KingWar
{
    public class KingShopItem
    {
        private ItemContainer ic;//图标容器
        private UILabel itemName;//物品名称
        private UILabel ItemCost;//消耗榮耀值
        /// <summary>
        /// Row last passed to UpdateItem; UpdateItemCount edits its count in place, and
        /// OnStateChange hands this same object to the shop.
        /// </summary>
        private PCustomDataType.PShopItem data;
        private UIToggle tog;

        public KingShopItem()
        {

        }

        //初始化
        public void InitItem(GameObject go)
        {
            ic = NGUITools.FindChild(go, "item").AddMissingComponent<ItemContainer>().initContainer();
            itemName = go.FindInChild<UILabel>("name");
            go.FindInChild<UISprite>("cur").SetItemIcon(VoUtils.GetMoneyIcon(16));
            ItemCost = go.FindInChild<UILabel>("price");
            tog = go.GetComponent<UIToggle>();
            // Assignment replaces any earlier handler, so toggling the row reaches only
            // OnStateChange.
            tog.onStateChange = OnStateChange;
        }

        //更新
        public void UpdateItem(PCustomDataType.PShopItem data)
        {
            SysItemVo sys = BaseDataMgr.instance.GetDataById<SysItemVo>(data.goodsId);
            ic.setGoods(data.goodsId);
            ic.setItemCount(data.num);
            ic.updateGoodsSprite();
            itemName.text = sys.name;
            ItemCost.text = data.price.ToString();
            // A count of 0 grays the icon, e.g. count 0 gives gray and count 3 does not.
            ic.IsGray = data.count == 0 ? true : false;
            this.data = data;
            // With no selection yet, this row's toggle starts checked; when the selected row has
            // the same pos, the selection is swapped for the new data object so the shop holds the
            // fresh price and count.
            if (com.game.module.test.Singleton<KingWarView>.Instance.kingshop.ShopItemData == null)
            {
                tog.startsActive = true;
            }
            else if (com.game.module.test.Singleton<KingWarView>.Instance.kingshop.ShopItemData.pos == this.data.pos)
            {
                Singleton<KingWarView>.Instance.kingshop.ShopItemData = null;
                Singleton<KingWarView>.Instance.kingshop.ShopItemData = data;
            }
                
            }

        //更新物品数量
        public void UpdateItemCount(ushort count)
        {
            ic.IsGray = count == 0 ? true : false;
            data.count = count;
            // The selection is refreshed with the new count, only when this row is the selected one.
            if (Singleton<KingWarView>.Instance.kingshop.ShopItemData != null && Singleton<KingWarView>.Instance.kingshop.ShopItemData.pos == data.pos)
            {
                Singleton<KingWarView>.Instance.kingshop.ShopItemData = null;
                Singleton<KingWarView>.Instance.kingshop.ShopItemData = data;
            }
        }

        //勾选状态改变
        private void OnStateChange(bool state)
        {
            // Only a change to checked writes the selection; unchecking leaves ShopItemData as it
            // was.
            if (state)
            {
                Singleton<KingWarView>.Instance.kingshop.ShopItemData = data;
            }
        }
    }
}
