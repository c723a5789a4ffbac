using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.Public.UICommon;
using PCustomDataType;
using UnityEngine;

namespace Com.Game.Module.Manager
{
    /// <summary>
    /// Draws item slots (ItemContainer): the slot template with the children initContainer looks
    /// up, and the icon and quality frame of a goods id. EMPTY_ICON is the id of an empty slot.
    /// </summary>
    public class ItemManager : Singleton<ItemManager>
    {
        /// <summary>
        /// 空格子
        /// </summary>
        public readonly uint EMPTY_ICON = 0;

        private static readonly string[] SpriteChildren =
        {
            ItemContainer.IC_BACKGROUND, ItemContainer.IC_EFFECT_BACKGROUND, ItemContainer.IC_COLOR_BORDER,
            ItemContainer.IC_COLOR_EFFECT, ItemContainer.IC_ICON, ItemContainer.IC_LV_TAG, ItemContainer.IC_HIGHTLIGHT,
            ItemContainer.IC_Right_ICon, ItemContainer.IC_BIND, ItemContainer.IC_EQUIPNOBIND,
            ItemContainer.IC_OTHEREQUIPTIPS, ItemContainer.IC_MALLTIPS
        };

        private static readonly string[] LabelChildren =
        {
            ItemContainer.IC_NUM, ItemContainer.IC_Right_Value, ItemContainer.IC_TRANS, "broken"
        };

        /// <summary>
        /// 格子模板: a new object holding one child for every name ItemContainer.initContainer
        /// looks up, which moves them onto the slot and destroys the template.
        /// </summary>
        public GameObject GetItemContainer()
        {
            GameObject go = new GameObject("ItemContainer");
            foreach (string name in SpriteChildren)
            {
                AddChild(go, name).AddComponent<UISprite>();
            }
            foreach (string name in LabelChildren)
            {
                AddChild(go, name).AddComponent<UILabel>();
            }
            AddChild(go, ItemContainer.IC_STAR).AddComponent<UIGrid>();
            return go;
        }

        private static GameObject AddChild(GameObject parent, string name)
        {
            GameObject child = new GameObject(name);
            child.transform.parent = parent.transform;
            return child;
        }

        /// <summary>
        /// 初始化格子图标 (the slot gets an ItemContainer when it has none)
        /// </summary>
        public void InitItem(GameObject go, uint goodsId, ItemType type, PGoods goods = null)
        {
            InitItem(NGUITools.AddMissingComponent<ItemContainer>(go), goodsId, type, goods);
        }

        /// <summary>
        /// Shows the icon and quality frame of goodsId as the kind type; EMPTY_ICON clears them.
        /// goods, when given, shows its count. The slot's goods data (setGoods) is not touched.
        /// </summary>
        public void InitItem(ItemContainer ic, uint goodsId, ItemType type, PGoods goods = null)
        {
            ic.initContainer();
            int icon = 0;
            int color = 0;
            bool found = false;
            if (goodsId != EMPTY_ICON)
            {
                switch (type)
                {
                    case ItemType.Equip:
                        SysEquipVo equipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(goodsId);
                        if (equipVo != null)
                        {
                            icon = equipVo.icon;
                            color = equipVo.color;
                            found = true;
                        }
                        break;
                    case ItemType.Wardrobe:
                        SysItemVo wardrobeItem = BaseDataMgr.instance.GetDataById<SysItemVo>(goodsId);
                        SysWardrobe wardrobe = GoodsConst.GetWardrobeByGoodsId(goodsId);
                        if (wardrobeItem != null && wardrobe != null)
                        {
                            icon = (int)wardrobe.icon;
                            color = wardrobeItem.color;
                            found = true;
                        }
                        break;
                    case ItemType.YuLing:
                        SysEleSoul soul = BaseDataMgr.instance.GetDataById<SysEleSoul>(goodsId);
                        if (soul != null)
                        {
                            icon = (int)soul.icon;
                            color = (int)soul.color;
                            found = true;
                        }
                        break;
                    default:
                        SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(goodsId);
                        if (itemVo != null)
                        {
                            icon = itemVo.icon;
                            color = itemVo.color;
                            found = true;
                        }
                        break;
                }
            }
            if (!found)
            {
                ic.spriteIcon.spriteName = string.Empty;
                ic.spriteIcon.SetActive(false);
                ic.spriteColorBorder.spriteName = string.Empty;
                ic.spriteColorEffect.spriteName = string.Empty;
                return;
            }
            if (type == ItemType.Equip)
            {
                ic.spriteIcon.SetEquiptIcon(icon);
            }
            else
            {
                ic.spriteIcon.SetItemIcon(icon);
            }
            ic.spriteIcon.SetActive(true);
            ic.spriteColorBorder.spriteName = UIUtils.getItemFrameBorder(color);
            if (goods != null && ic.labelNumber != null)
            {
                ic.labelNumber.text = goods.count > 1 ? goods.count.ToString() : string.Empty;
            }
        }

        /// <summary>
        /// 图标所在图集: CommonIcon1, then CommonIcon, then MonsterHeadAtlas; null when none holds
        /// the sprite.
        /// </summary>
        public UIAtlas GetAtlasFromeIconId(uint iconId)
        {
            string name = GetAtlasFromeIconId(iconId.ToString(), false);
            return name == null ? null : Singleton<AtlasManager>.Instance.GetAtlas(name);
        }

        /// <summary>
        /// The name of the atlas that holds iconId (same order as above). With orDefault set, an
        /// icon found nowhere gives "CommonIcon" instead of null.
        /// </summary>
        public string GetAtlasFromeIconId(string iconId, bool orDefault = false)
        {
            string[] names = { "CommonIcon1", "CommonIcon", "MonsterHeadAtlas" };
            foreach (string name in names)
            {
                UIAtlas atlas = Singleton<AtlasManager>.Instance.GetAtlas(name);
                if (atlas != null && atlas.GetSprite(iconId) != null)
                {
                    return name;
                }
            }
            return orDefault ? "CommonIcon" : null;
        }
    }
}
