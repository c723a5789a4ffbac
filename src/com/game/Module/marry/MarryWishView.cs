/*
 * Runs the wishing-tree tab of the marriage window. It shows the tree level, growth, two purchase
 * counters, the wish price, two item reward grids and the level's attribute tips. The data comes
 * from MarryMode.wishInfo and MarryMode.info, combined with config rows fetched through
 * BaseDataMgr. UpdateInfo rebuilds the screen after opening and whenever MarryMode reports update
 * code 1, 11, 12 or 13. The four action buttons only send requests through MarryControl and wait
 * for those updates.
 */
namespace com.game.module.marry
{
    using Assets.Scripts.com.game.consts;
    using com.game.data;
    using com.game.manager;
    using com.game.module.test;
    using System.Collections.Generic;
    using UnityEngine;

    public class MarryWishView : BaseView<MarryWishView>
    {
        private global::Button btn_buy;
        private global::Button btn_call;
        private global::Button btn_get;
        private global::Button btn_pro;
        private global::Button btn_wish;
        private UIGrid gri_get;
        private UIGrid gri_wish;
        private UILabel lab_grow;
        private UILabel lab_loveBuyTimes;
        private UILabel lab_lvl;
        private UILabel lab_myBuyTimes;
        private UILabel lab_name;
        private UILabel lab_price;
        private UILabel lab_times;
        private UILabel lab_value;
        private UISlider sli_grow;
        private UISprite sp_priceType;
        /// <summary>
        /// Tree config row for the current wish level; UpdateInfo falls back to row 1 when it is
        /// null.
        /// </summary>
        private SysLoveWishingTreeVo voInfo;
        private UIWidgetContainer wcr_goTips;

        protected override void Init()
        {
            this.lab_lvl = base.FindInChild<UILabel>("lvl");
            this.lab_grow = base.FindInChild<UILabel>("grow/txt");
            this.lab_myBuyTimes = base.FindInChild<UILabel>("myTimes");
            this.lab_loveBuyTimes = base.FindInChild<UILabel>("loveTimes");
            this.lab_name = base.FindInChild<UILabel>("go_tips/name");
            this.lab_value = base.FindInChild<UILabel>("go_tips/value");
            this.lab_price = base.FindInChild<UILabel>("price");
            this.lab_times = base.FindInChild<UILabel>("times");
            this.btn_get = base.FindInChild<global::Button>("btn_get");
            this.btn_wish = base.FindInChild<global::Button>("btn_wish");
            this.btn_buy = base.FindInChild<global::Button>("btn_buy");
            this.btn_call = base.FindInChild<global::Button>("btn_callBuy");
            this.btn_pro = base.FindInChild<global::Button>("btn_pro");
            this.gri_get = base.FindInChild<UIGrid>("scrollview/grid");
            this.gri_wish = base.FindInChild<UIGrid>("grid");
            this.sp_priceType = base.FindInChild<UISprite>("priceType");
            this.sli_grow = base.FindInChild<UISlider>("grow");
            this.btn_get.onClick = delegate (GameObject o) {
                com.game.module.test.Singleton<MarryControl>.Instance.Request_152_33();
            };
            this.btn_wish.onClick = delegate (GameObject o) {
                com.game.module.test.Singleton<MarryControl>.Instance.Request_152_32();
            };
            this.btn_buy.onClick = delegate (GameObject o) {
                com.game.module.test.Singleton<MarryControl>.Instance.Request_152_31();
            };
            this.btn_call.onClick = delegate (GameObject o) {
                com.game.module.test.Singleton<MarryControl>.Instance.Request_152_30();
            };
            this.wcr_goTips = base.FindInChild<UIWidgetContainer>("go_tips");
            // The attribute tips open only once the tree level is nonzero; clicking the tips
            // container hides it again.
            this.btn_pro.onClick = delegate (GameObject o) {
                if (com.game.module.test.Singleton<MarryMode>.Instance.wishInfo.lvl != 0)
                {
                    this.wcr_goTips.SetActive(true);
                }
            };
            this.wcr_goTips.onClick = delegate (GameObject o) {
                o.SetActive(false);
            };
        }

        private void UpdateHandler(object sender, int code)
        {
            // Reacts only to MarryMode's own events with code 1, 11, 12 or 13; other senders and
            // codes leave the tab untouched.
            if ((sender == com.game.module.test.Singleton<MarryMode>.Instance) && ((((code == 12) || (code == 11)) || (code == 13)) || (code == 1)))
            {
                this.voInfo = BaseDataMgr.instance.GetDataById<SysLoveWishingTreeVo>(com.game.module.test.Singleton<MarryMode>.Instance.wishInfo.lvl);
                this.UpdateInfo();
            }
        }

        private void UpdateInfo()
        {
            // A null lookup falls back to row 1, so the required exp, rewards and attributes come
            // from row 1 while the level label still shows the real wishInfo level.
            if (this.voInfo == null)
            {
                this.voInfo = BaseDataMgr.instance.GetDataById<SysLoveWishingTreeVo>(1);
            }
            this.lab_lvl.text = "LV." + com.game.module.test.Singleton<MarryMode>.Instance.wishInfo.lvl;
            // Growth text is shown only when info.days is nonzero; otherwise a fixed literal
            // replaces it, but the slider below is still set from exp.
            if (com.game.module.test.Singleton<MarryMode>.Instance.info.days != 0)
            {
                this.lab_grow.text = com.game.module.test.Singleton<MarryMode>.Instance.wishInfo.exp + "/" + this.voInfo.exp;
            }
            else
            {
                this.lab_grow.text = "未激活";
            }
            // The cast makes this a float ratio: exp 30 against a row exp of 120 gives 0.25.
            this.sli_grow.value = com.game.module.test.Singleton<MarryMode>.Instance.wishInfo.exp / ((float) this.voInfo.exp);
            // The counters show remaining purchases out of one: a flag of 0 gives 1/1 and a flag
            // of 1 gives 0/1.
            this.lab_myBuyTimes.text = (1 - com.game.module.test.Singleton<MarryMode>.Instance.wishInfo.isOur) + "/1";
            this.lab_loveBuyTimes.text = (1 - com.game.module.test.Singleton<MarryMode>.Instance.wishInfo.isOpp) + "/1";
            // Price and wish rewards always come from wishing row 1, whatever the tree level.
            SysLoveWishingVo dataById = BaseDataMgr.instance.GetDataById<SysLoveWishingVo>(1);
            this.sp_priceType.SetPrice((int) dataById.type);
            this.lab_price.text = dataById.cost.ToString();
            this.lab_times.text = com.game.module.test.Singleton<MarryMode>.Instance.wishInfo.count.ToString();
            SysDrop drop = BaseDataMgr.instance.GetDataById<SysDrop>(dataById.reward);
            // GetGameObjList supplies one grid slot per drop entry, and only element 0 of each
            // entry is passed to setGoods.
            List<GameObject> gameObjList = VoUtils.GetGameObjList(this.gri_wish, drop.drop_list.Length);
            for (int i = 0; i < gameObjList.Count; i++)
            {
                // AddMissingComponent reuses an ItemContainer already on a slot, so repeated
                // refreshes do not stack containers.
                ItemContainer container = gameObjList[i].AddMissingComponent<ItemContainer>().initContainer();
                container.setGoods(drop.drop_list[i][0], 0, true);
                container.updateGoodsSprite();
            }
            // The lower grid shows the reward of the current tree row, so it changes with the
            // level.
            drop = BaseDataMgr.instance.GetDataById<SysDrop>(this.voInfo.reward);
            gameObjList = VoUtils.GetGameObjList(this.gri_get, drop.drop_list.Length);
            for (int j = 0; j < gameObjList.Count; j++)
            {
                ItemContainer container2 = gameObjList[j].AddMissingComponent<ItemContainer>().initContainer();
                container2.setGoods(drop.drop_list[j][0], 0, true);
                container2.updateGoodsSprite();
            }
            // Both labels are cleared first because the loop appends to them; without this, every
            // refresh would repeat the list.
            this.lab_name.text = string.Empty;
            this.lab_value.text = string.Empty;
            for (int k = 0; k < this.voInfo.attribute.Length; k++)
            {
                UILabel local1 = this.lab_name;
                // Each attribute entry holds a property id at index 0 and a value at index 1;
                // names and values go line by line into two labels, so row k of one matches row k
                // of the other.
                local1.text = local1.text + PlayerConst.getPropertyNameById((PropertyConst) this.voInfo.attribute[k][0], false) + "：\n";
                UILabel local2 = this.lab_value;
                local2.text = local2.text + this.voInfo.attribute[k][1] + "\n";
            }
            // The grids are repositioned after all slots are filled, so the layout reflects the
            // final slot count.
            this.gri_wish.Reposition();
            this.gri_get.Reposition();
        }

        public override void CancelUpdateHandler()
        {
            com.game.module.test.Singleton<MarryMode>.Instance.dataUpdated -= new DataUpateHandler(this.UpdateHandler);
        }

        protected override void HandleAfterOpenView()
        {
            // The tree row is loaded on open and reloaded on each update while the tab is open.
            this.voInfo = BaseDataMgr.instance.GetDataById<SysLoveWishingTreeVo>(com.game.module.test.Singleton<MarryMode>.Instance.wishInfo.lvl);
            this.UpdateInfo();
        }

        public override void RegisterUpdateHandler()
        {
            com.game.module.test.Singleton<MarryMode>.Instance.dataUpdated += new DataUpateHandler(this.UpdateHandler);
        }
    }
}
