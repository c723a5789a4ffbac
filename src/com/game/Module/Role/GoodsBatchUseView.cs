using com.game.data;
using com.game.manager;
using com.game.module.test;
using PCustomDataType;
using UnityEngine;

namespace Com.Game.Module.Role
{
    /// <summary>
    /// 批量使用: picks how many of a bag stack to use (1 up to the count held, and at most the
    /// item's max_use when it has one) with minus / plus / max, and uses them through
    /// GoodsMode.UseGoods (which sends 5_4 for more than one).
    /// </summary>
    public class GoodsBatchUseView : BaseView<GoodsBatchUseView>
    {
        public override string url
        {
            get { return "UI/Bag/GoodsBatchUseView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopLayer; }
        }

        private PGoods goods;
        private int useCount = 1;

        private ItemContainer item;
        private UILabel labName;
        private UILabel labCount;
        private Button btnUse;

        protected override void Init()
        {
            item = NGUITools.AddMissingComponent<ItemContainer>(FindChild("item")).initContainer();
            labName = FindInChild<UILabel>("lab_name");
            labCount = FindInChild<UILabel>("lab_count");
            btnUse = FindInChild<Button>("btn_use");
            btnUse.onClick = OnUseClick;
            FindInChild<Button>("btn_close").onClick = OnClickClose;
            FindInChild<Button>("btn_minus").onClick = go => SetCount(useCount - 1);
            FindInChild<Button>("btn_plus").onClick = go => SetCount(useCount + 1);
            FindInChild<Button>("btn_max").onClick = go => SetCount(MaxCount);
        }

        /// <summary>
        /// The stack to use; the count starts at all of it (within the limit).
        /// </summary>
        public void SetGoodsInfo(PGoods goods)
        {
            this.goods = goods;
            useCount = MaxCount;
            if (isInited)
            {
                Show();
            }
        }

        protected override void HandleAfterOpenView()
        {
            Show();
        }

        public int UseCount
        {
            get { return useCount; }
        }

        /// <summary>
        /// The most that can be used at once.
        /// </summary>
        public int MaxCount
        {
            get
            {
                if (goods == null) return 1;
                int max = (int)Singleton<GoodsMode>.Instance.getGoodsCountInBag(goods.goodsId);
                SysItemVo vo = BaseDataMgr.instance.getGoodsVo(goods.goodsId);
                if (vo != null && vo.max_use > 0 && max > vo.max_use)
                {
                    max = (int)vo.max_use;
                }
                return max < 1 ? 1 : max;
            }
        }

        public void SetCount(int count)
        {
            useCount = Mathf.Clamp(count, 1, MaxCount);
            if (labCount != null)
            {
                labCount.text = useCount.ToString();
            }
        }

        private void Show()
        {
            if (goods == null)
            {
                return;
            }
            item.setGoods(goods.goodsId, goods.id);
            item.updateGoodsSprite();
            SysItemVo vo = BaseDataMgr.instance.getGoodsVo(goods.goodsId);
            labName.text = vo != null ? vo.name : string.Empty;
            SetCount(useCount);
        }

        private void OnUseClick(GameObject go)
        {
            if (goods == null)
            {
                return;
            }
            Singleton<GoodsMode>.Instance.UseGoods(goods, useCount, false, 0, btnUse, CloseView);
        }
    }
}
