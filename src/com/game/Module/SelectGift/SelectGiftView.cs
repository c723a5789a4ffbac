using System.Collections.Generic;
using com.game.manager;
using Com.Game.Module.Role;
using com.game.module.test;
using UnityEngine;

namespace Com.Game.Module.SelectGift
{
    /// <summary>
    /// 自选礼包: using a choose-one gift (subtype 9) asks the server for its contents (5_26);
    /// the reply's drop id opens this view with one slot a choice, and confirming the chosen slot
    /// opens the gift with it (5_25). A successful 5_25 closes the view.
    /// </summary>
    public class SelectGiftView : BaseView<SelectGiftView>
    {
        public override string url
        {
            get { return "UI/Bag/SelectGiftView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopLayer; }
        }

        private uint giftId;
        private string giftName = string.Empty;
        private uint dropId;
        private uint selectGoodsId;

        private UILabel labTitle;
        private UIGrid grid;
        private GameObject itemTemplate;

        /// <summary>
        /// Remembers which gift (its goods id, its uid in the bag and name) is being opened and
        /// asks the server for its contents.
        /// </summary>
        public void RequestGiftContent(uint goodsId, uint id, string name)
        {
            giftId = id;
            giftName = name;
            Singleton<GoodsControl>.Instance.RequestGiftContent(goodsId);
        }

        /// <summary>
        /// param: the drop id (uint) whose items are the choices.
        /// </summary>
        public override void OpenView(object param)
        {
            dropId = (uint)param;
            selectGoodsId = 0;
            OpenView();
        }

        protected override void Init()
        {
            labTitle = FindInChild<UILabel>("title");
            grid = FindInChild<UIGrid>("grid");
            itemTemplate = FindChild("grid/item");
            FindInChild<Button>("btn_close").onClick = OnClickClose;
            FindInChild<Button>("btn_ok").onClick = OnClickOk;
        }

        protected override void HandleAfterOpenView()
        {
            labTitle.text = giftName;
            uint[][] items = BaseDataMgr.instance.GetDropItems(dropId, true);
            if (items == null)
            {
                items = new uint[0][];
            }
            List<GameObject> list = grid.GetGameObjList(itemTemplate, items.Length, true);
            for (int i = 0; i < items.Length; i++)
            {
                ItemContainer ic = NGUITools.AddMissingComponent<ItemContainer>(list[i]).initContainer();
                ic.setTipsActive(false);
                ic.SetItem(items[i][0], items[i].Length > 1 ? items[i][1] : 1u);
                uint goodsId = items[i][0];
                ic.onClick = go => { selectGoodsId = goodsId; };
            }
        }

        public uint SelectGoodsId
        {
            get { return selectGoodsId; }
        }

        private void OnClickOk(GameObject go)
        {
            if (selectGoodsId == 0)
            {
                return;
            }
            Singleton<GoodsControl>.Instance.SelectGiftOpen(selectGoodsId, giftId);
        }
    }
}
