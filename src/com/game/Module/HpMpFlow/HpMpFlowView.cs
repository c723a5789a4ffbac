/*
 * A popup shows how full the HP and MP recovery bottles are and lets the player pick one of two
 * potion items for each side, choose a quantity and use them. HandleAfterOpenView builds the item
 * rows and renames each row's GameObject to its item id, and the toggle callbacks later parse that
 * name back into goodsidhp or goodsidmp. Update polls HpMpFlowMode every frame to redraw the bars
 * and the "chosen/owned" counters. The plus and minus handlers keep hpnum and mpnum between 1 and
 * the bag count. Using an item first lowers the quantity to what the bottle can still take, then
 * sends one multi-use request.
 */
using com.game.consts;
using com.game.data;
using com.game.Public.Message;
using com.game.sound;
using com.game.module.test;
using UnityEngine;
using Com.Game.Module.Role;
using com.game.manager;
using com.game.module.Mall;
using Com.Game.Module.SystemSetting;
using Assets.Scripts.com.game.module.Role.Goods;

namespace com.game.module.HpMpFlow
{
    /// <summary>
    /// The HP and MP halves mirror each other, using bottle index 1 and the hpgoods ids for HP, and
    /// bottle index 2 and the mpgoods ids for MP.
    /// </summary>
    public class HpMpFlowView : BaseView<HpMpFlowView>
    {
        //背包的生命回复界面路径"UI/HpMpFlow/HpMpFlowView.assetbundle";
        public override string url
        {
            get { return "UI/HpMpFlow/HpMpFlowView.assetbundle"; }
        }

        //层级设置
        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        //窗口特效设置为普通
        public override ViewType viewType
        {
            get { return ViewType.NormalView; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }
        public override bool IsShowMoney
        {
            get
            {
                return false;
            }
        }
        public override bool IsFullUI
        {
            get
            {
                return false;
            }
        }

        //生命回复 界面 组件的定义
        private UISprite hpprogress;
        /// <summary>
        /// Under each bar, the lnum label shows the bottle as "n% / sum%", and the rnum label shows
        /// the two restoring rates formatted from HpMpFlowMode.
        /// </summary>
        private UILabel hplnum;
        private UILabel hprnum;
        private UILabel hpusecount;
        private GameObject hpitems;
        private Button hpbtndecrease;
        private Button hpbtnincrease;
        private Button hpbtnuse;
        //魔法回复 界面 组件的定义
        private UISprite mpprogress;
        private UILabel mplnum;
        private UILabel mprnum;
        private UILabel mpusecount;
        private GameObject mpitems;
        private Button mpbtndecrease;
        private Button mpbtnincrease;
        private Button mpbtnuse;

        private Button btn_close;
        //前往设置
        private Button btn_set;

        /// <summary>
        /// These are the two selectable potion ids for each side; the first of each pair is also
        /// the starting selection in goodsidhp and goodsidmp.
        /// </summary>
        public static uint hpgoods1 = 100137u;
        public static uint hpgoods2 = 100138u;
        public static uint mpgoods1 = 100139u;
        public static uint mpgoods2 = 100140u;
        /// <summary>
        /// This is the quantity chosen for use. Plus and minus keep it at least 1 and at most the
        /// bag count of the selected item, and using or switching items resets it to 1.
        /// </summary>
        private uint hpnum = 1;
        private uint mpnum = 1;

        /// <summary>
        /// This is the selected item for each side. It starts equal to hpgoods1 and mpgoods1 and is
        /// replaced by OnToggleHP or OnToggleMP with the id parsed from the clicked row's name.
        /// </summary>
        private uint goodsidhp = 100137u;
        private uint goodsidmp = 100139u;

        /// <summary>
        /// This flag decides whether OpenShowBuyItemView looks up hpgoods2 or mpgoods2.
        /// </summary>
        private bool ishp = true;

        protected override void Init()
        {
            //前往设置
            btn_set = FindInChild<Button>("btn_set");
            // The settings view opens only after this panel has been closed.
            btn_set.onClick = delegate(GameObject o) { this.CloseView(); Singleton<SystemSettingNewView>.Instance.OpenView(); };

            btn_close = FindInChild<Button>("btn_close");
            btn_close.onClick = delegate(GameObject b)
            {
                this.CloseView();
            };
            hpprogress = this.FindInChild<UISprite>("HP/hpprogress");
            hplnum = this.FindInChild<UILabel>("HP/hpprogress/lnum");
            hprnum = this.FindInChild<UILabel>("HP/restoring/rnum");
            hpusecount = this.FindInChild<UILabel>("HP/numSelect/use_count/Label");
   
            hpitems = FindChild("HP/items");
            hpbtndecrease = this.FindInChild<Button>("HP/numSelect/btn_decrease");
            hpbtndecrease.onClick = OnhpdecreaseClick;
            hpbtnincrease = this.FindInChild<Button>("HP/numSelect/btn_increase");
            hpbtnincrease.onClick = OnhpincreaseClick;
            hpbtnuse = this.FindInChild<Button>("HP/numSelect/btn_use");
            hpbtnuse.onClick = OnhpUseClick;
            mpprogress = this.FindInChild<UISprite>("MP/hpprogress");
            mplnum = this.FindInChild<UILabel>("MP/hpprogress/lnum");
            mprnum = this.FindInChild<UILabel>("MP/restoring/rnum");
            mpusecount = this.FindInChild<UILabel>("MP/numSelect/use_count/Label");
            mpitems = FindChild("MP/items");
            mpbtndecrease = this.FindInChild<Button>("MP/numSelect/btn_decrease");
            mpbtndecrease.onClick = OnmpdecreaseClick;
            mpbtnincrease = this.FindInChild<Button>("MP/numSelect/btn_increase");
            mpbtnincrease.onClick = OnmpincreaseClick;
            mpbtnuse = this.FindInChild<Button>("MP/numSelect/btn_use");
            mpbtnuse.onClick = OnmpUseClick;
        }
        /// <summary>
        /// 窗口唤出后调用
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            //生命
            PCustomDataType.PBottle rHp = Singleton<HpMpFlowMode>.Instance.GetRecoverInfo(1);
            if (rHp != null)
            {
                // The fill is n divided by sum, with sum cast to float so the division is
                // fractional. For n=30 and sum=120 the bar is 0.25 full and the label reads "30% /
                // 120%".
                hpprogress.fillAmount = rHp.n / (float)rHp.sum;
                hplnum.text = rHp.n + "% / " + rHp.sum + "%";
            }
            // Both rate strings multiply the mode's fractions by 100, so a rate of 0.05 is
            // formatted as 5.
            hprnum.text = string.Format(LanguageManager.GetWord("HpMpFlowView_400"), HpMpFlowMode.hpnosafe * 100f) 
                + string.Format(LanguageManager.GetWord("HpMpFlowView_500"),HpMpFlowMode.hpsafe * 100f);
            // The counter starts at 1 against the bag count of hpgoods1, matching the initial
            // goodsidhp.
            hpusecount.text = 1+"/"+ Singleton<GoodsMode>.Instance.getGoodsCountInBag(hpgoods1, -1);
            // Child 0 of the items container gets hpgoods1 and every later child gets hpgoods2.
            // Each row's GameObject is renamed to its id so OnToggleHP can parse the selection
            // back from UIToggle.current.name.
            for (int i = 0; i < hpitems.transform.childCount; i++)
            {
                if (i == 0)
                {
                    ItemContainer item = hpitems.transform.GetChild(i).gameObject.AddMissingComponent<ItemContainer>().initContainer();
                    item.gameObject.name = hpgoods1.ToString();
                    item.setGoods(hpgoods1);
                    item.isShowTipsForLongPress = true;
                    item.updateGoodsSprite();
                    item.gameObject.GetComponent<UIToggle>().onStateChange = OnToggleHP;
                    // The item table record supplies the name, wrapped in the color format for the
                    // item's color value.
                    SysItemVo baseData4 = BaseDataMgr.instance.GetDataById<SysItemVo>(hpgoods1);
                    string colorformat = GoodsConst.ConvertColorFormat(baseData4.color, true);
                    NGUITools.FindInChild<UILabel>(item.gameObject, "name").text = string.Format(colorformat, baseData4.name);

                }
                else
                {
                    ItemContainer item = hpitems.transform.GetChild(i).gameObject.AddMissingComponent<ItemContainer>().initContainer();
                    item.gameObject.name = hpgoods2.ToString();
                    item.setGoods(hpgoods2);
                    item.isShowTipsForLongPress = true;
                    item.updateGoodsSprite();
                    item.gameObject.GetComponent<UIToggle>().onStateChange = OnToggleHP;
                    SysItemVo baseData4 = BaseDataMgr.instance.GetDataById<SysItemVo>(hpgoods2);
                    string colorformat = GoodsConst.ConvertColorFormat(baseData4.color, true);
                    NGUITools.FindInChild<UILabel>(item.gameObject, "name").text = string.Format(colorformat, baseData4.name);

                }
            }

            //魔法
            PCustomDataType.PBottle rMp = Singleton<HpMpFlowMode>.Instance.GetRecoverInfo(2);
            if (rMp != null)
            {
                mpprogress.fillAmount = rMp.n / (float)rMp.sum;
                mplnum.text = rMp.n + "% / " + rMp.sum + "%";
            }
            mprnum.text = string.Format(LanguageManager.GetWord("HpMpFlowView_400"), HpMpFlowMode.mpnosafe * 100f) 
                + string.Format(LanguageManager.GetWord("HpMpFlowView_500"),HpMpFlowMode.mpsafe * 100f);
            mpusecount.text = 1+"/" + Singleton<GoodsMode>.Instance.getGoodsCountInBag(mpgoods1, -1);
            for (int i = 0; i < mpitems.transform.childCount; i++)
            {
                if (i == 0)
                {
                    ItemContainer item = mpitems.transform.GetChild(i).gameObject.AddMissingComponent<ItemContainer>().initContainer();
                    item.gameObject.name = mpgoods1.ToString();
                    item.setGoods(mpgoods1);
                    item.isShowTipsForLongPress = true;
                    item.updateGoodsSprite();
                    item.gameObject.GetComponent<UIToggle>().onStateChange = OnToggleMP;
                    SysItemVo baseData5 = BaseDataMgr.instance.GetDataById<SysItemVo>(mpgoods1);
                    string colorformat = GoodsConst.ConvertColorFormat(baseData5.color, true);
                    NGUITools.FindInChild<UILabel>(item.gameObject, "name").text = string.Format(colorformat, baseData5.name);
                }
                else
                {
                    ItemContainer item = mpitems.transform.GetChild(i).gameObject.AddMissingComponent<ItemContainer>().initContainer();
                    item.gameObject.name = mpgoods2.ToString();
                    item.isShowTipsForLongPress = true;
                    item.setGoods(mpgoods2);
                    item.updateGoodsSprite();
                    item.gameObject.GetComponent<UIToggle>().onStateChange = OnToggleMP;
                    SysItemVo baseData5 = BaseDataMgr.instance.GetDataById<SysItemVo>(mpgoods2);
                    string colorformat = GoodsConst.ConvertColorFormat(baseData5.color, true);
                    NGUITools.FindInChild<UILabel>(item.gameObject, "name").text = string.Format(colorformat, baseData5.name);
                }
            }

        }

        /// <summary>
        /// This runs every frame and redraws both bars and both counters against the currently
        /// selected items. It is what refreshes the counters after a use or an item switch, because
        /// those handlers do not set the labels themselves.
        /// </summary>
        public override void Update()
        {
            //生命
            PCustomDataType.PBottle rHp = Singleton<HpMpFlowMode>.Instance.GetRecoverInfo(1);
            if (rHp != null)
            {
                hpprogress.fillAmount = rHp.n / (float)rHp.sum;
                hplnum.text = rHp.n + "% / " + rHp.sum + "%";
                // The counter is redrawn only when bottle info exists, so a null bottle leaves the
                // previous text in place.
                hpusecount.text = hpnum + "/" + Singleton<GoodsMode>.Instance.getGoodsCountInBag(goodsidhp, -1);
            }
            //魔法
            PCustomDataType.PBottle rMp = Singleton<HpMpFlowMode>.Instance.GetRecoverInfo(2);
            if (rMp != null)
            {
                mpprogress.fillAmount = rMp.n / (float)rMp.sum;
                mplnum.text = rMp.n + "% / " + rMp.sum + "%";
                mpusecount.text = mpnum + "/" + Singleton<GoodsMode>.Instance.getGoodsCountInBag(goodsidmp, -1);
            }

        }

        public override void RegisterUpdateHandler()
        {
            // CancelUpdateHandler removes the same DataUpdated delegate that is added here.
            Singleton<HpMpFlowMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<HpMpFlowMode>.Instance.dataUpdated -= DataUpdated;
        }

        /// <summary>
        /// The handler body is empty; the displayed values are refreshed by polling in Update.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
        }

        private void OnhpdecreaseClick(GameObject obj)
        {
            // hpnum is unsigned and is at least 1 on entry, so decrementing from 1 gives 0, which
            // the check below raises back to 1.
            hpnum--;
            if (hpnum < 1)
            {
                hpnum = 1;
            }
            hpusecount.text = hpnum + "/" + Singleton<GoodsMode>.Instance.getGoodsCountInBag(goodsidhp, -1);
        }

        private void OnhpincreaseClick(GameObject obj)
        {
            // When none of the selected item is in the bag, the item's source guide opens and the
            // count is left unchanged.
            if (Singleton<GoodsMode>.Instance.getGoodsCountInBag(goodsidhp, -1) == 0)
            {
                //跳转到物品获取途径
                Singleton<GoodsGuideToGetView>.Instance.OpenTheView(goodsidhp);
                return;
            }
            hpnum++;
            // The count is clamped to the bag count: with 3 owned and hpnum at 3, the increment
            // gives 4 and it is set back to 3.
            if (hpnum > Singleton<GoodsMode>.Instance.getGoodsCountInBag(goodsidhp, -1))
            {
                hpnum = Singleton<GoodsMode>.Instance.getGoodsCountInBag(goodsidhp, -1);
            }
            hpusecount.text = hpnum + "/" + Singleton<GoodsMode>.Instance.getGoodsCountInBag(goodsidhp, -1);
        }

        private void OnhpUseClick(GameObject obj)
        {
            if (Singleton<GoodsMode>.Instance.getGoodsCountInBag(goodsidhp, -1) == 0)
            {
                //跳转到物品获取途径
                Singleton<GoodsGuideToGetView>.Instance.OpenTheView(goodsidhp);
                return;
            }
            SysItemVo baseData3 = BaseDataMgr.instance.GetDataById<SysItemVo>(goodsidhp);
            PCustomDataType.PBottle bottle = Singleton<HpMpFlowMode>.Instance.GetRecoverInfo(1);
            // The item table's value string is parsed as the amount one item adds to the bottle.
            ulong _value = ulong.Parse(baseData3.value);
            // If the chosen amount would overfill the bottle, the count becomes the ceiling of the
            // remaining room divided by value. Example: sum 100, n 70, value 20, hpnum 3 gives
            // room 30, which is less than 60; 30/20 is 1 with remainder 10, so hpnum becomes 2.
            if (bottle.sum - bottle.n < hpnum * _value)
            {
                hpnum = (uint)((bottle.sum - bottle.n) / _value);
                if ((bottle.sum - bottle.n) % _value != 0)
                {
                    hpnum += 1;
                }
            }
            uint goods = 0;
            // This maps the item id to a bag entry id for the use request. If several entries
            // match, the last one enumerated wins; if none match, goods stays 0.
            foreach (var item in Singleton<GoodsMode>.Instance.GoodsDic.Values)
            {
                if (item.goodsId == goodsidhp)
                    goods = item.id;
            }
            // When the bottle has no room, a message is shown instead; otherwise a single request
            // uses hpnum items, cast to ushort.
            if (bottle.sum - bottle.n != 0)
                Singleton<GoodsControl>.Instance.UseGoodsMany(goods, (ushort)hpnum);
            else
                MessageManager.Show(LanguageManager.GetWord("HpMpFlowView_200"), MessageManager.ShowType.NORMAL);
            // The quantity resets after every attempt, and the counter label catches up on the
            // next Update.
            hpnum = 1;
        }

        private void OnmpdecreaseClick(GameObject obj)
        {
            mpnum--;
            if (mpnum < 1)
            {
                mpnum = 1;
            }
            mpusecount.text = mpnum + "/" + Singleton<GoodsMode>.Instance.getGoodsCountInBag(goodsidmp, -1);
        }

        /// <summary>
        /// This applies the same clamp as the HP side, against the bag count of goodsidmp.
        /// </summary>
        private void OnmpincreaseClick(GameObject obj)
        {
            if (Singleton<GoodsMode>.Instance.getGoodsCountInBag(goodsidmp, -1) == 0)
            {
                //跳转到物品获取途径
                Singleton<GoodsGuideToGetView>.Instance.OpenTheView(goodsidmp);
                return;
            }
            mpnum++;
            if (mpnum > Singleton<GoodsMode>.Instance.getGoodsCountInBag(goodsidmp, -1))
            {
                mpnum = Singleton<GoodsMode>.Instance.getGoodsCountInBag(goodsidmp, -1);
            }
            mpusecount.text = mpnum + "/" + Singleton<GoodsMode>.Instance.getGoodsCountInBag(goodsidmp, -1);
        }

        private void OnmpUseClick(GameObject obj)
        {
            if (Singleton<GoodsMode>.Instance.getGoodsCountInBag(goodsidmp, -1) == 0)
            {
                //跳转到物品获取途径
                Singleton<GoodsGuideToGetView>.Instance.OpenTheView(goodsidmp);
                return;
            }
            SysItemVo baseData3 = BaseDataMgr.instance.GetDataById<SysItemVo>(goodsidmp);
            PCustomDataType.PBottle bottle = Singleton<HpMpFlowMode>.Instance.GetRecoverInfo(2);
            ulong _value = ulong.Parse(baseData3.value);
            // This applies the same ceiling clamp as the HP side, against the MP bottle at index
            // 2.
            if (bottle.sum - bottle.n < mpnum * _value)
            {
                mpnum = (uint)((bottle.sum - bottle.n) / _value);
                if ((bottle.sum - bottle.n) % _value != 0)
                {
                    mpnum += 1;
                }
            }
            uint goods = 0;
            foreach (var item in Singleton<GoodsMode>.Instance.GoodsDic.Values)
            {
                if (item.goodsId == goodsidmp)
                    goods = item.id;
            }
            if (bottle.sum - bottle.n != 0)
                Singleton<GoodsControl>.Instance.UseGoodsMany(goods, (ushort)mpnum);
            else
                MessageManager.Show(LanguageManager.GetWord("HpMpFlowView_300"), MessageManager.ShowType.NORMAL);

            mpnum = 1;
        }
        /// <summary>
        /// The callback fires both for the row turning on and for the row turning off. Only the on
        /// event changes the selection, but both reset the count to 1.
        /// </summary>
        private void OnToggleHP(bool state)
        {
            if (state)
            {
                // The row's GameObject name was set to its item id in HandleAfterOpenView, so
                // parsing it yields that id.
                goodsidhp = uint.Parse(UIToggle.current.name);
            }
            hpnum = 1;
        }
        private void OnToggleMP(bool state)
        {
            if (state)
            {
                goodsidmp = uint.Parse(UIToggle.current.name);
            }
            mpnum = 1;
        }

        /// <summary>
        /// The purchase popup opens only when the mall returns limit info for the chosen item with
        /// the argument 3.
        /// </summary>
        private void OpenShowBuyItemView()
        {
            uint goodsId = ishp ? hpgoods2 : mpgoods2;
            PCustomDataType.PLimitGoods limitInfo = Singleton<MallMode>.Instance.GetPLimitgoods(3, goodsId);
            if (limitInfo != null)
            {
                Singleton<MallPuyView>.Instance.OpenView(limitInfo, 3);
            }
        }
    }
}
