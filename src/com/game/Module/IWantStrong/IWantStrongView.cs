/*
 * A tabbed panel with four toggles switches between the superItems group and rows built from guide
 * sources. Init stores a set of power values in fightPoint, hides the row template and wires one
 * shared handler to all four toggles. When a toggle turns on, that handler hides the selected
 * tab's background, sets the title and, for three of the tabs, asks GoodsGuideToGetView for the
 * sources of a fixed id. ShowLvlAndGoldItem fills a pool of rows cloned from the template, reusing
 * earlier clones and hiding surplus ones. Each row's button closes every view and opens the
 * matching guide panel.
 */
using System;
using com.game.module.test;
using UnityEngine;
using System.Collections.Generic;
using com.game.vo;
using com.game.consts;
using com.game.manager;
using Com.Game.Module.Role;
using Com.Game.Module.Guild;
using com.game.module.Mall;
using Assets.Scripts.com.game.module.Role.Goods;
using com.game.data;

namespace com.game.module.IWantStrong
{
    class IWantStrongView : BaseView<IWantStrongView>
    {
        #region 组建
        /// <summary>
        /// These are power values keyed by integer ids, filled once in Init from equipment, mount,
        /// skill and guild calculations.
        /// </summary>
        private Dictionary<int, uint> fightPoint = new Dictionary<int, uint>();

        private UIToggle ckb_super;
        private UIToggle ckb_lvl;
        private UIToggle ckb_gold;
        private UIToggle ckb_bz;
        //快速提升战力
        private List<GameObject> superItems = new List<GameObject>();
        #region 等级篇提升战力
        /// <summary>
        /// This template row is kept inactive; clones made from it are activated one by one in
        /// ShowLvlAndGoldItem.
        /// </summary>
        private GameObject lvlAndMoneyItem;
        private UIGrid grid;
        /// <summary>
        /// This pool of rows cloned from lvlAndMoneyItem only grows; rows beyond the current list
        /// are hidden rather than destroyed.
        /// </summary>
        private List<GameObject> lvlandGoldItems = new List<GameObject>();
        private UIScrollView scrollView;
        #endregion
        #region 标题
        private UILabel lbl_title;
        #endregion
        #endregion

        public override string url
        {
            get
            {
                return "UI/IWantStrong/IWantStrong.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override bool IsFullUI
        {
            get
            {
                return false;
            }
        }

        public override bool isDestroy
        {

            get
            {

                return true;
            }
        }

        public override ViewType viewType
        {
            get
            {

                return ViewType.CityView;
            }
        }
        public override int panelID
        {
            get
            {
                return 107;
            }
        }
        protected override void Init()
        {
            #region 能力值
            // These two entries are set to 0, while the others below take computed values.
            fightPoint[52] = 0;
            fightPoint[65] = 0;
            foreach (PCustomDataType.PGoods item in Singleton<RoleMode>.Instance.equipList)
            {
                SysEquipVo equipDate = BaseDataMgr.instance.GetDataById<SysEquipVo>(item.goodsId);

            }
            //强化战力
            fightPoint[2] = GoodsConst.GetEquipStrenFightPoint();
            //幻化战力
            fightPoint[125] = GoodsConst.GetMountFight();
            //精炼战力
            fightPoint[54] = GoodsConst.GetAllEquipPolishFightPoint();
            //普通技能战力 
            fightPoint[162] = Singleton<SkillMode>.Instance.GetNomalSkillFightPoint();
            //精炼技能战力
            fightPoint[163] = Singleton<SkillMode>.Instance.GetRefineSkillFightPoint();
            //公会技能战力
            fightPoint[71] = Singleton<GuildMode>.Instance.GetGuildSkillFightPoint();
            #endregion
            #region 按钮
            Button btnClose = FindInChild<Button>("btn_close");
            btnClose.onClick = (GameObject obj) => { CloseView(); };
            #endregion
            grid = FindInChild<UIGrid>("Container/grid");
            scrollView = FindInChild<UIScrollView>("Container");
            

            #region 模板预设
            //线整理grid
            grid.Reposition();
            //装备强化item
            lvlAndMoneyItem = FindChild("Container/grid/showMsg");
            lvlAndMoneyItem.SetActive(false);

            #endregion



            //默认状态
            ckb_super = FindInChild<UIToggle>("function/chb_1");
            ckb_lvl = FindInChild<UIToggle>("function/chb_2");
            ckb_gold = FindInChild<UIToggle>("function/chb_3");
            ckb_bz = FindInChild<UIToggle>("function/chb_4");
            // The first tab starts out selected.
            ckb_super.value = true;

            // The chained assignment gives all four toggles the same handler, which tells them
            // apart through UIToggle.current.
            ckb_super.onStateChange = ckb_lvl.onStateChange = ckb_gold.onStateChange = ckb_bz.onStateChange = ckbOnStateChange;

            //显示在title上的提示文字
            lbl_title = FindInChild<UILabel>("bg/biaoti/txt_label");
        }

        private void ckbOnStateChange(bool state)
        {
            // Ignoring state false means that only the toggle turning on drives the update.
            if(state == true){

                //开关处理
                if (ckb_super.value)
                {
                    ckb_super.FindChild("background").SetActive(false);
                    ckb_lvl.FindChild("background").SetActive(true);
                    ckb_gold.FindChild("background").SetActive(true);
                    ckb_bz.FindChild("background").SetActive(true);
                }
                else if (ckb_lvl.value)
                {
                    ckb_super.FindChild("background").SetActive(true);
                    ckb_lvl.FindChild("background").SetActive(false);
                    ckb_gold.FindChild("background").SetActive(true);
                    ckb_bz.FindChild("background").SetActive(true);
                }
                else if (ckb_gold.value)
                {
                    ckb_super.FindChild("background").SetActive(true);
                    ckb_lvl.FindChild("background").SetActive(true);
                    ckb_gold.FindChild("background").SetActive(false);
                    ckb_bz.FindChild("background").SetActive(true);
                }
                else if (ckb_bz.value)
                {
                    ckb_super.FindChild("background").SetActive(true);
                    ckb_lvl.FindChild("background").SetActive(true);
                    ckb_gold.FindChild("background").SetActive(true);
                    ckb_bz.FindChild("background").SetActive(false);
                }

                // The content is chosen by the toggle that raised the event, not by the value
                // checks above.
                if (UIToggle.current == ckb_super)
                {
                    // The super tab hides the pooled rows and shows superItems; the other tabs
                    // hide superItems and refill the pool.
                    this.itemSetActive(this.lvlandGoldItems, false);
                    this.itemSetActive(this.superItems, true);
                    scrollView.ResetPosition();
                    grid.Reposition();
                    lbl_title.text = LanguageManager.GetWord("IWantStrongView_100");
                }
                else if (UIToggle.current == ckb_lvl)
                {
                    this.itemSetActive(this.superItems, false);
                    this.setLvlView();
                    lbl_title.text = LanguageManager.GetWord("IWantStrongView_200");
                }
                else if (UIToggle.current == ckb_gold)
                {
                    this.itemSetActive(this.superItems, false);
                    this.setGoldView();
                    lbl_title.text = LanguageManager.GetWord("IWantStrongView_300");
                }
                else if (UIToggle.current == ckb_bz)
                {
                    this.itemSetActive(this.superItems, false);
                    this.setBZView();
                    lbl_title.text = LanguageManager.GetWord("IWantStrongView_400");
                }
            }
        }

        private void setLvlView()
        {
            uint id = 1u;

            List<GuideSourceItemVO> voList2 = Singleton<GoodsGuideToGetView>.Instance.GetGoodsData(id);
            
            if (voList2 != null)
            {
                // The level and bz tabs pass 0 as goodsID, so their rows open the guide panel
                // without an item id.
                this.ShowLvlAndGoldItem(voList2, 0);
            }

        }
        private void setBZView()
        {
            uint id = 900002u;

            List<GuideSourceItemVO> voList2 = Singleton<GoodsGuideToGetView>.Instance.GetGoodsData(id);
            if (voList2 != null)
            {
                this.ShowLvlAndGoldItem(voList2, 0);
            }

        }

        private void setGoldView()
        {
            //绑钻不足
            uint id = 900003u;
            List<GuideSourceItemVO> voList2 = Singleton<GoodsGuideToGetView>.Instance.GetGoodsData(id);
            if (voList2 != null)
            {
                // Unlike the other two tabs, this tab forwards its id, so the guide panel receives
                // it as goodsID.
                ShowLvlAndGoldItem(voList2, id);
            }
        }

        /// <summary>
        /// 隐藏item
        /// </summary>
        /// <param name="listItem"></param>
        /// <param name="value"></param>
        private void itemSetActive(List<GameObject> listItem, bool value)
        {
            foreach (GameObject item in listItem)
            {
                item.SetActive(value);
            }
        }

        /// <summary>
        /// 升级绑钻不足时使用
        /// </summary>
        /// <param name="voList"></param>
        /// <param name="goodsID"></param>
        private void ShowLvlAndGoldItem(List<GuideSourceItemVO> voList, uint goodsID)
        {
            if (voList == null) return;
            int i = 0;
            foreach (GuideSourceItemVO item in voList)
            {
                // The loop counter is copied so each button's closure keeps its own row index.
                // Capturing i, which is declared outside the loop, would make every closure see
                // its final value.
                int index = i;
                // The source id is converted to uint through its string form to look up the guide
                // record that supplies the row's name and required level.
                SysGuideLimitVo guideVo = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>(uint.Parse(item.id.ToString()));
                int panelId = (int)item.id;
                GameObject clone;
                // The pooled row at position i is reused when it exists; otherwise the template is
                // cloned under the grid and added to the pool.
                if (i >= this.lvlandGoldItems.Count)
                {
                    clone = NGUITools.AddChild(grid.gameObject, lvlAndMoneyItem);
                    this.lvlandGoldItems.Add(clone);
                }
                else
                {
                    clone = this.lvlandGoldItems[i];
                }
                clone.SetActive(true);

                NGUITools.FindInChild<UILabel>(clone,"name").text = guideVo.name;
                NGUITools.FindInChild<UILabel>(clone,"lvl").text = "Lv." + guideVo.lvl;
                Button btnGo = NGUITools.FindInChild<Button>(clone, "btn_go");
                //人物等级不够
                if (guideVo.lvl > MeVo.instance.Level)
                {
                    btnGo.isEnabled = false;
                }
                else
                {
                    btnGo.isEnabled = true;
                }
                btnGo.onClick = (GameObject obj) => 
                {
                    // All views close before the guide panel opens with this row's panel id, the
                    // tab's goodsID and this row's source entry.
                    ViewManager.CloseAllView();
                    Singleton<CommonMode>.Instance.OpenGoodsGuidePanel(panelId,null,  goodsID, voList[index]); 
                };
                this.SetStar(clone, item.star);

                i++;
            }
            int length = voList.Count;
            // This hides pooled rows from the list length onward: with 3 sources and 5 pooled
            // rows, rows 3 and 4 are hidden.
            for (int j = this.lvlandGoldItems.Count, k = length; k < j; k++)
            {
                if (k >= length)
                {
                    this.lvlandGoldItems[k].SetActive(false);
                }
            }
            // The scroll position is reset and the grid is laid out again because the set of
            // visible rows has changed.
            scrollView.ResetPosition();
            grid.Reposition();
        }

        /// <summary>
        /// The star icons "stars/1" to "stars/5" are shown up to max. Among those, positions up to
        /// star use "star04" and the rest use "star03". With star 3 and the default max of 5, stars
        /// 1 to 3 get star04 and stars 4 and 5 get star03.
        /// </summary>
        private void SetStar(GameObject parent, int star, int max = 5)
        {
            for (int i = 1; i <= 5; i++)
            {
                UISprite itemStar = NGUITools.FindInChild<UISprite>(parent, "stars/" + i);
                if (i <= max)
                {
                    NGUITools.SetActive(itemStar, true);
                    itemStar.spriteName = i <= star ? "star04" : "star03";
                }
                else
                {
                    NGUITools.SetActive(itemStar, false);
                }
            }

        }
    }
}
