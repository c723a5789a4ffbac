/*
 * Wraps one bag entry (a PGoods) in the essence-conversion list. initItem fills the name label and
 * an ItemContainer icon, and routes icon clicks to OnSelect. Each click flips the selection
 * marker, adds or removes the entry's id in MonsterAtlasMode.selectId, and moves
 * MonsterAtlasMode.generateEssence by the item's unit value times its count. It then asks the
 * remove popup to redraw its essence total. initItem must run before any click, because the
 * isSelect setter uses the marker object it finds.
 */
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using PCustomDataType;
using UnityEngine;

namespace Com.Game.Module.MonsterAtlas
{
    public class MonsterAtlasBagItem
    {
        private GameObject select;
        private ItemContainer ic;

        private PGoods p;

        private bool _isSelect;

        /// <summary>
        /// Setting the flag also shows or hides the marker, so the stored state and the visible
        /// state stay in step.
        /// </summary>
        private bool isSelect
        {
            get { return _isSelect; }
            set
            {
                _isSelect = value;
                select.SetActive(_isSelect);
            }
        }

        public MonsterAtlasBagItem()
        {
        }

        public void initItem(GameObject go, PGoods p)
        {
            select = go.FindChild("select");
            isSelect = false;
            this.p = p;
            SysItemVo vo = BaseDataMgr.instance.GetDataById<SysItemVo>(p.goodsId);
            go.FindInChild<UILabel>("name").text = vo.name;

            ic = go.FindChild("head").AddMissingComponent<ItemContainer>().initContainer();
            ic.setGoods(p.goodsId, 0, true);
            ic.setItemCount(p.count, true);
            ic.updateGoodsSprite();
            ic.onClick = OnSelect;
        }

        private void OnSelect(GameObject go)
        {
            isSelect = !isSelect;
            if (isSelect)
            {
                Singleton<MonsterAtlasMode>.Instance.selectId.Add(p.id);
                SysItemVo vo = BaseDataMgr.instance.GetDataById<SysItemVo>(p.goodsId);
                // The configured value is a per-unit string, scaled by the stack size. For
                // example, a value of "5" with count 3 adds 15.
                Singleton<MonsterAtlasMode>.Instance.generateEssence += uint.Parse(vo.value)*p.count;
            }
            else
            {
                // Subtraction only happens for an id that is actually recorded, so the total is
                // reduced only for entries that were added.
                if (Singleton<MonsterAtlasMode>.Instance.selectId.Contains(p.id))
                {
                    Singleton<MonsterAtlasMode>.Instance.selectId.Remove(p.id);
                    SysItemVo vo = BaseDataMgr.instance.GetDataById<SysItemVo>(p.goodsId);
                    Singleton<MonsterAtlasMode>.Instance.generateEssence -= uint.Parse(vo.value)*p.count;
                }
            }
            Singleton<MonsterAtlasView>.Instance._MonsterAtlasRemoveSimpleView.UpdateGenerateEssence();
        }
    }
}
