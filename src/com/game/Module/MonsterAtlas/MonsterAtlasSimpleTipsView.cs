/*
 * Popup for one monster atlas entry. Show takes the static SysBossManual row and the player's
 * PHandbook, which is null when the entry isn't activated. Assigning Data derives the activated
 * and max-level flags, and these drive the stars, the power label, the button layout and the
 * attribute rows. The button either sends an upgrade request or, for an inactive entry, uses the
 * matching bag item or opens the guide for getting it. While registered, the popup listens to
 * MonsterAtlasMode.dataUpdated and reassigns Data, which redraws everything.
 */
using System.Collections.Generic;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Message;
using com.game.utils;
using PCustomDataType;
using UnityEngine;
using Assets.Scripts.com.game.module.Role.Goods;

namespace Com.Game.Module.MonsterAtlas
{
    public class MonsterAtlasSimpleTipsView : SimpleView
    {
        private Button btn_Lvl;
        private PHandbook _data;
        private bool IsMaxLvl;
        private bool IsAction;
        private SysBossManual vo;

        public PHandbook Data
        {
            get { return _data; }
            set
            {
                _data = value;
                IsAction = !(_data == null);
                // Max level only applies to an activated entry. For example, with vo.lvl 5, a
                // handbook at lvl 5 is max while one at lvl 4 is not.
                IsMaxLvl = IsAction && (_data.lvl < vo.lvl ? false : true);
                StarMode.SetActive(IsAction);
                head.IsGray = !IsAction;
                if (IsAction)
                {
                    UpdateStar(_data);
                    power.text = _data.fightpoint.ToString();
                }
                else
                {
                    power.text = "0";
                }
                UpdateInfo();
                ItemArrtInfo();
            }
        }

        private GameObject StarMode;
        private GameObject Stars;
        private UILabel power;
        private UILabel name;
        private UISprite head;
        private UISprite kuang;
        private GameObject jiantou;
        private GameObject arrtsMode;
        private UIGrid arrtsGrid;
        private UISlider silder;
        private UILabel lab_silder;

        protected override void Init()
        {
            this.FindInChild<UIWidgetContainer>("mask").onClick = (GameObject o) =>
            {
                Hide();
            };
            btn_Lvl = this.FindInChild<Button>("btn_Lvl");
            btn_Lvl.onClick = OnUpLvlClick;

            StarMode = this.FindChild("item/star/0");
            Stars = this.FindChild("item/star");
            power = this.FindInChild<UILabel>("item/power");
            name = this.FindInChild<UILabel>("item/name");
            head = this.FindInChild<UISprite>("item/head");
            kuang = this.FindInChild<UISprite>("item/kuang");
            jiantou = this.FindChild("jiantou");
            arrtsMode = this.FindChild("arrs/Grid/0");
            arrtsGrid = this.FindInChild<UIGrid>("arrs/Grid");
            silder = this.FindInChild<UISlider>("exp");
            lab_silder = this.FindInChild<UILabel>("exp/Label");
        }

        private void OnUpLvlClick(GameObject go)
        {
            if (IsAction && !IsMaxLvl)
            {
                // The essence check reads the cost at index lvl-1, so a level-1 entry is compared
                // against exp[0].
                if (Singleton<MonsterAtlasMode>.Instance.essence >= vo.exp[Data.lvl - 1])
                {
                    Singleton<MonsterAtlasControl>.Instance.Send_159_2(Data.id);
                }
                else
                {
                    MessageManager.Show("图鉴精华不足");
                }
            }
            else
            {
                // Reached for an inactive entry or a maxed one. The maxed case does nothing.
                if (!IsMaxLvl)
                {
                    // A zero result is treated as not owning the activation item, which sends the
                    // player to the guide view instead.
                    uint goodsId = Singleton<GoodsMode>.Instance.GetIdByGoodsId(vo.item);
                    if (goodsId != 0)
                    {
                        Singleton<GoodsControl>.Instance.UseGoods(goodsId, string.Empty);
                    }
                    else
                    {
                        Singleton<GoodsGuideToGetView>.Instance.OpenTheView(vo.item);
                    }
                }
            }
        }

        /// <summary>
        /// vo is assigned before Data because the Data setter reads vo.lvl, vo.attr and vo.exp.
        /// </summary>
        public void Show(SysBossManual vo, PHandbook data)
        {
            base.Show();
            this.vo = vo;
            Data = data;
            // The color code is divided by ten for the color lookup, so color 30 passes 3.
            name.text = ColorUtils.GetEquipColor((int) vo.color/10, vo.name);
            head.atlas = Singleton<AtlasManager>.Instance.GetAtlas("MonsterHeadAtlas");
            head.spriteName = vo.resource_id.ToString();
            kuang.spriteName = Singleton<MonsterAtlasMode>.Instance.GetFrameByColor(vo.color);
        }

        private void UpdateStar(PHandbook data)
        {
            // The loop runs to the larger of the level and the existing star count, so stars left
            // over from a higher level get hidden. StarMode is child "0" itself, so it is reused
            // as the first star.
            int count = data.lvl >= Stars.transform.childCount ? data.lvl : Stars.transform.childCount;
            for (int i = 0; i < count; i++)
            {
                if (i < data.lvl)
                {
                    GameObject item = NGUITools.FindChild(Stars, i.ToString());
                    if (item == null)
                    {
                        item = NGUITools.AddChild(Stars, StarMode);
                        item.name = i.ToString();
                        // New stars are spaced 20 apart from -110; for example, star 3 sits at
                        // -50.
                        item.transform.localPosition = new Vector3(-110 + 20*i, 0);
                    }
                    item.SetActive(true);
                }
                else
                {
                    NGUITools.FindChild(Stars, i.ToString()).SetActive(false);
                }
            }
        }

        void ItemArrtInfo()
        {
            // Each row of vo.attr[0] holds the attribute id at index 0 and the value for level n
            // at index n. The loop covers the larger of the row count and the existing child
            // count, so surplus rows are hidden.
            int count = vo.attr[0].Length >= arrtsGrid.transform.childCount ? vo.attr[0].Length : arrtsGrid.transform.childCount;
            for (int i = 0; i < count; i++)
            {
                if (i < vo.attr[0].Length)
                {
                    GameObject item = arrtsGrid.FindChild(i.ToString());
                    if (item == null)
                    {
                        item = NGUITools.AddChild(arrtsGrid.gameObject, arrtsMode);
                        item.name = i.ToString();
                    }
                    item.FindInChild<UILabel>("arr1").text = VoUtils.GetRoleAttr((int)vo.attr[0][i][0]);
                    UILabel arr = item.FindInChild<UILabel>("arr2");
                    UILabel old = item.FindInChild<UILabel>("old");
                    UILabel _new = item.FindInChild<UILabel>("new");
                    if (IsAction && !IsMaxLvl)
                    {
                        _new.SetActive(true);
                        // The upgrade preview shows the current level's value as old and the lvl+1
                        // value as new.
                        _new.text = vo.attr[0][i][Data.lvl + 1].ToString();
                        arr.SetActive(true);
                        arr.text = VoUtils.GetRoleAttr((int)vo.attr[0][i][0]);
                        old.text = vo.attr[0][i][Data.lvl].ToString();
                    }
                    else
                    {
                        arr.SetActive(false);
                        _new.SetActive(false);
                        if (IsMaxLvl)
                        {
                            old.text = vo.attr[0][i][Data.lvl].ToString();
                        }
                        else
                        {
                            // An inactive entry previews its level-1 value.
                            old.text = vo.attr[0][i][1].ToString();
                        }
                    }
                }
                else
                {
                    arrtsGrid.FindChild(i.ToString()).SetActive(false);
                }
            }
            arrtsGrid.Reposition();
        }

        void UpdateInfo()
        {
            if (IsAction && !IsMaxLvl)
            {
                arrtsGrid.transform.localPosition = Vector3.zero;
                btn_Lvl.transform.localPosition = new Vector3(190, -150, 0);
                btn_Lvl.label.text = "升级";
                btn_Lvl.enabled = true;
                silder.gameObject.SetActive(true);
                jiantou.SetActive(true);
                // The fill is essence over the cost at the current level, for example 300/600
                // gives 0.5. The label shows both raw numbers.
                silder.value = Singleton<MonsterAtlasMode>.Instance.essence / (float)vo.exp[Data.lvl];
                lab_silder.text = Singleton<MonsterAtlasMode>.Instance.essence + "/" + vo.exp[Data.lvl];
            }
            else
            {
                // Inactive and maxed entries share one layout, with no arrow or progress bar and
                // the grid and button shifted.
                arrtsGrid.transform.localPosition = new Vector3(90, -30, 0);
                btn_Lvl.transform.localPosition = new Vector3(165, -130, 0);
                if (IsMaxLvl)
                {
                    btn_Lvl.label.text = "已满级";
                    btn_Lvl.enabled = false;
                }
                else
                {
                    btn_Lvl.label.text = "激活";
                    btn_Lvl.enabled = true;
                }
                jiantou.SetActive(false);
                silder.gameObject.SetActive(false);
            }
        }

        protected override void OnRegiest()
        {
            base.OnRegiest();
            // This subscription is paired with the removal in OnRemove, so updates reach the popup
            // only while it is registered.
            Singleton<MonsterAtlasMode>.Instance.dataUpdated += DataUpdate;
        }

        protected override void OnRemove()
        {
            base.OnRemove();
            Singleton<MonsterAtlasMode>.Instance.dataUpdated -= DataUpdate;
        }

        void DataUpdate(object send,int code)
        {
            if ((int)MonsterAtlasMode.DataUpateCode.UPDATEATLASLIST == code)
            {
                List<PHandbook> temp = Singleton<MonsterAtlasMode>.Instance.updateAtlaslist;
                for (int i = 0; i < temp.Count; i++)
                {
                    // Data is only replaced when the displayed entry appears in the update list.
                    // An inactive popup, with null _data, ignores these updates.
                    if (_data != null && temp[i].id == _data.id)
                    {
                        Data = temp[i];
                    }
                }
            }
            else if ((int)MonsterAtlasMode.DataUpateCode.ACTIONATLAS == code)
            {
                // An activation always replaces Data with the newly activated handbook, whatever
                // entry is shown.
                Data = Singleton<MonsterAtlasMode>.Instance.ActionAtlas;
            }
        }
    }
}
