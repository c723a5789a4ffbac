using Assets.Scripts.com.game.module.Role.Goods;
using Com.Game.Module.Role;
using com.game.module.test;
using PCustomDataType;
using UnityEngine;

namespace Assets.Scripts.com.game.module.Blood
{
    /// <summary>
    /// One row of AddView: an experience material (key, where key 0 stands for the blood
    /// experience pill 900030), the value sent with it (val) and the count in the bag. Its button
    /// uses one of the material, or opens the acquisition guide when the bag has none.
    /// </summary>
    public class Item : MonoBehaviour
    {
        /// <summary>
        /// Goods id of the blood experience pill, the material of the key 0 entry.
        /// </summary>
        private const uint XUEHUNDAN = 900030;

        public uint goodsId;

        private bool inited;
        private ItemContainer icon;
        private UILabel lab_value;
        private UILabel lab_count;

        private void Init()
        {
            if (inited)
            {
                return;
            }
            inited = true;
            icon = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(gameObject, "item")).initContainer();
            lab_value = NGUITools.FindInChild<UILabel>(gameObject, "lab_value");
            lab_count = NGUITools.FindInChild<UILabel>(gameObject, "lab_count");
            NGUITools.FindInChild<Button>(gameObject, "btn_use").onClick = OnUseClick;
        }

        public void UpdateData(PKeyValue kv)
        {
            Init();
            goodsId = kv.key == 0 ? XUEHUNDAN : kv.key;
            icon.SetItem(goodsId, 1, false);
            lab_value.text = kv.val.ToString();
            UpdateCount();
        }

        public void UpdateCount()
        {
            Init();
            lab_count.text = Singleton<GoodsMode>.Instance.getGoodsCountInBag(goodsId).ToString();
        }

        private void OnUseClick(GameObject go)
        {
            if (Singleton<GoodsMode>.Instance.getGoodsCountInBag(goodsId) > 0)
            {
                Singleton<GoodsControl>.Instance.UseGoodsMany(Singleton<GoodsMode>.Instance.GetIdByGoodsId(goodsId), 1);
            }
            else
            {
                Singleton<GoodsGuideToGetView>.Instance.OpenTheView(goodsId);
            }
        }
    }
}
