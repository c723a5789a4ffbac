/*
 * Shows a popup comparing an item's attributes before and after a change, plus one extra attribute
 * row for higher star values. OpenView stores the old and new equipment data, and
 * HandleAfterOpenView then fills the item icon, the per-row comparison and the extra row from
 * them. The OK button closes the view, which runs closedCallback once and then clears it.
 */
using Assets.Scripts.com.game.consts;
using com.game.data;
using com.game.module.test;
using com.game.vo;
using PCustomDataType;
using System;
using UnityEngine;

namespace com.game.module.Synthesis
{
    /// <summary>
    /// 装备洗练的提示
    /// </summary>
    public class SynthesisTips : BaseView<SynthesisTips>
    {
        /// <summary>
        /// Invoked after the base close and then cleared, so each assignment fires at most once.
        /// </summary>
        public Action closedCallback;

        ItemContainer item;//物品容器
        GameObject jiantou;
        UIGrid attrGrid;
        UILabel newAttr;
        UISprite newAttrBg;

        SysEquipVo oldVo;
        SysEquipVo newVo;

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        public override ShowTweenType isShowTween
        {
            get
            {
                return ShowTweenType.SCALE;
            }
        }

        protected override void Init()
        {
            item = FindChild("item").AddMissingComponent<ItemContainer>().initContainer();
            jiantou = FindChild("attr/jiantou");
            attrGrid = FindInChild<UIGrid>("attr/Grid");
            newAttr = FindInChild<UILabel>("attr/newAttr");
            newAttrBg = newAttr.gameObject.FindInChild<UISprite>("bg");

            //按钮
            FindInChild<Button>("btn_ok").onClick = delegate
            {
                CloseView();
            };
        }

        public override void CloseView()
        {
            base.CloseView();

            if (closedCallback != null)
            {
                closedCallback();
            }
            closedCallback = null;
        }

        public void OpenView(SysEquipVo oldVo,SysEquipVo newVo)
        {
            // HandleAfterOpenView reads both fields, so they are stored before the base open.
            this.oldVo = oldVo;
            this.newVo = newVo;
            base.OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            UpdateItemInfo();
            UpdateAttrInfo();
            UpdateOtherAttr();
        }

        void UpdateItemInfo()
        {
            item.setGoods((uint)newVo.id, 0, true);
            item.updateGoodsSprite();
        }

        void UpdateAttrInfo()
        {
            // One row per entry of newVo.attribute, where entry [0] is the property id and [1] the
            // value; afterwards the arrow moves down 11 units per extra row, so 3 rows put it at y
            // = -22.
            System.Collections.Generic.List<GameObject> l = attrGrid.GetGameObjList(newVo.attribute.Length);
            for (int i = 0; i < l.Count; i++)
            {
                string attr = PlayerConst.getPropertyNameById((PropertyConst)(int)newVo.attribute[i][0], false);
                bool value = false;
                // Rows past the end of the old attribute list show 0 as the current value and tag
                // the new value as added; with 2 old and 3 new attributes, only the third row gets
                // the tag.
                if(oldVo.attribute != null && i < oldVo.attribute.Length)
                {
                    attr += oldVo.attribute[i][1];
                }else
                {
                    attr += "0";
                    value = true;
                }

                l[i].FindInChild<UILabel>("cur").text = attr;
                l[i].FindInChild<UILabel>("new").text = newVo.attribute[i][1] +(value ?"(新增)" : string.Empty);
            }

            //箭头高度
            jiantou.transform.localPosition = new Vector3(367.5f, (l.Count - 1) * -11);
        }

        void UpdateOtherAttr()
        {
            // The extra row shows only for star[0] of 3 or more; a value above 5 shows it without
            // any case here setting its text or position.
            NGUITools.SetActive(newAttr, newVo.star[0] >= 3);
            switch (newVo.star[0])
            {
                case 3://稀有
                    
                    // Takes the last entry of the mode's polishList as the added attribute.
                    PPolish polish = Singleton<SynthesisMode>.Instance.polishList[Singleton<SynthesisMode>.Instance.polishList.Count - 1];
                    newAttr.text = "附加属性：";
                    NGUITools.FindInChild<UILabel>(newAttr.gameObject, "attr/new").text = PlayerConst.getPropertyNameById((PropertyConst)(int)polish.attrKey, false) + VoUtils.GetAttr(polish.attrVal, (ulong)polish.attrKey)+ "（新增）";
                    // Places the extra row one row below the attributes at 33 units each, so 3
                    // attributes give y = -132.
                    newAttr.transform.localPosition = new Vector3(0, -33 * (newVo.attribute.Length + 1));
                    newAttrBg.SetCommon("img_bianhao");
                    break;
                case 4://神话
                    newAttr.text = "神话专属：";
                    // The value is a base plus a per-level growth times the player's level: base
                    // 10, growth 2 at level 30 gives 70.
                    NGUITools.FindInChild<UILabel>(newAttr.gameObject, "attr/new").text = PlayerConst.getPropertyNameById((PropertyConst)(int)newVo.ex_att_2[0], false) + VoUtils.GetAttr(newVo.ex_att_2[1] + newVo.ex_att_2[2] * (ulong)MeVo.instance.Level, (ulong)newVo.ex_att_2[0])+"（新增）";
                    newAttr.transform.localPosition = new Vector3(0, -33 * (newVo.attribute.Length + 1));
                    newAttrBg.SetCommon("sx_1");
                    break;
                case 5://6星满星
                    newAttr.text = "满星属性：";
                    NGUITools.FindInChild<UILabel>(newAttr.gameObject, "attr/new").text = PlayerConst.getPropertyNameById((PropertyConst)(int)newVo.ex_att[0], false) + VoUtils.GetAttr(newVo.ex_att[1] + newVo.ex_att[2] * (ulong)MeVo.instance.Level, (ulong)newVo.ex_att[0])+"（新增）";
                    newAttr.transform.localPosition = new Vector3(0, -33 * (newVo.attribute.Length + 1));
                    newAttrBg.SetCommon("icon_mx");
                    break;
            }
            // Resets the background to its sprite's native size before enlarging it by 1.5, so a
            // 40x20 sprite becomes 60x30; this runs even when the row is hidden.
            newAttrBg.MakePixelPerfect();
            newAttrBg.SetDimensions((int)(newAttrBg.width * 1.5f), (int)(newAttrBg.height * 1.5f));
        }

    }
}
