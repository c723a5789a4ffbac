/*
 * Lists every configured money bar entry except the currency shown in MoneyView's third slot, with
 * an icon, bag count and three buttons per row. OpenView(panel, specialType) records which
 * currency to skip and opens the view, and HandleAfterOpenView then rebuilds the list through
 * UpdateMoreView. Rows are pooled: existing grid children are reused in order, new ones are cloned
 * from a template, and leftover ones are hidden.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using Proto;

using com.game.module.test;
using com.game.consts;
using com.game.manager;
using com.game.data;
using com.game.vo;
using com.game.sound;
using com.game.module.Role;
using com.game.module.Achievement;
using PCustomDataType;
using Com.Game.Module.Role;
using Assets.Scripts.com.game.module.Role.Goods;
using Assets.Scripts.com.game.consts;

namespace com.game.module.main
{

    public class MoneyMoreView : BaseView<MoneyMoreView>
    {
        private GameObject MoreView;
        private UIScrollView MoreViewSC;
        private UIGrid MoreViewG;
        private GameObject MoreViewMode;
        private List<SysMoneyBar> vo;

        private GameObject temp; //对应于每个钱
        public MoneyMoreView()
            : base()
        {
        }

        public override string url
        {
            get
            {
                return "UI/Main/MoneyMoreView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopUILabyer; }
        }

        public override bool waiting
        {
            get { return false; }
        }

        protected override void Init()
        {
            // The config list is loaded once at Init and reused on every rebuild.
            vo = BaseDataMgr.instance.GetDataListByType<SysMoneyBar>();
            FindInChild<UIWidgetContainer>("mask").onClick = (e) => { this.CloseView(); };

            MoreViewSC = FindInChild<UIScrollView>("view/ScrollView");
            MoreViewG = FindInChild<UIGrid>("view/ScrollView/Grid");
            MoreViewMode = FindChild("view/ScrollView/Grid/0");
            temp = FindChild("view/temp");
        }

        public void UpdateMoreView()
        {
            MoreViewSC.ResetPosition();
            int j = 0;
            for (int i = 0; i < vo.Count; i++)
            {
                SysMoneyBar moneyBarVo=vo[i];
                // Skips the one entry that matches the currency id for specialType, so j counts
                // only the rows actually shown.
                if(moneyBarVo.id==VoUtils.GetMoneyId(specialType)) continue;
                Transform child;
                // Reuses the j-th existing child when there is one and otherwise clones temp.
                // Reused rows get their click handlers replaced by assignment, not added.
                if (j < MoreViewG.transform.childCount)
                {
                    child = MoreViewG.transform.GetChild(j);
                    child.gameObject.SetActive_EX(true);
                }
                else
                {
                    GameObject go=GameObject.Instantiate(temp);
                    MoreViewG.transform.AddChild(go.transform, true);
                    child = go.transform;
                }
                ++j;
                // The row is named after the config index i, not the row index j, so names can
                // skip a number where an entry was filtered out.
                child.name = i.ToString();

                SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(moneyBarVo.id);

                child.gameObject.FindInChild<UISprite>("icon").SetItemIcon(itemVo.icon);
                // The lambdas capture moneyBarVo, which is declared inside the loop, so each row's
                // buttons act on their own entry.
                child.gameObject.FindInChild<Button>("btn_rule").onClick = (go)=>{
                    Singleton<GoodsDetailView>.Instance.OpenView(Singleton<GoodsMode>.Instance.GetPGoodsByGoodsId1(moneyBarVo.id),false, true,false, true);
                };
                child.gameObject.FindInChild<Button>("btn_Use").onClick = (go) =>
                {
                    ViewManager.CloseAllView();
                    UIGuideConst.openByUIGuideID2((int)moneyBarVo.trans); 
                 };
                child.gameObject.FindInChild<Button>("bg").onClick = (go) => {
                    Singleton<GoodsGuideToGetView>.Instance.OpenTheView(moneyBarVo.id);
                };
                UpdateMoneyCount(moneyBarVo.id, child.gameObject.FindInChild<UILabel>("value"));
            }
            int childCount = MoreViewG.transform.childCount;
            // Hides surplus rows from the end: with 5 children and j = 3, children 4 and 3 are
            // deactivated and the loop stops.
            while (j < childCount)
            {
                MoreViewG.transform.GetChild(--childCount).gameObject.SetActive_EX(false);
            }
            MoreViewG.Reposition();
        }

        private void UpdateMoneyCount(uint type, UILabel lab)
        {
            uint num=Singleton<GoodsMode>.Instance.getGoodsCountInBag(type);
            lab.text=num.ToString();
        }
        /// <summary>
        /// Sums the reward of each achievement config whose id appears in the done list of the
        /// player's achievement entry with the same type and subtype. For example, two matching
        /// done ids with rewards 10 and 20 return 30.
        /// </summary>
        private int GetContributionNum()
        {//贡献值
            int contributionNum = 0;
            List<SysAchievementVo> gratitudeList = BaseDataMgr.instance.GetDataListByType<SysAchievementVo>();
            AchieveAchieveMsg_37_1 achieveInfo = Singleton<AchievementMode>.Instance.Info;
            for (int i = 0; i < gratitudeList.Count; ++i)
            {
                var item = achieveInfo.list.Find(ac => ac.type == gratitudeList[i].type && ac.subtype == gratitudeList[i].subtype);
                if (item != null && item.doneList.Contains((uint)gratitudeList[i].id))
                {
                    contributionNum += gratitudeList[i].reward;
                }
            }
            return contributionNum;
        }

        private UnityEngine.GameObject panel;
        private uint specialType;
        /// <summary>
        /// Stores the currency to skip before opening, because UpdateMoreView runs from
        /// HandleAfterOpenView and reads specialType.
        /// </summary>
        public void OpenView(GameObject panel, uint specialType)
        {
            this.specialType = specialType;
            this.panel = panel;
            OpenView();
        }

        public override void CloseView()
        {
            base.CloseView();
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            UpdateMoreView();
        }

        private void Adaptive()
        {
            gameObject.transform.localPosition = new Vector3(0f, -200f, 0);
        }
    }
}
