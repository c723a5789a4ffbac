/*
 * Drives the role title screen. It shows five rank toggles for one title order at a time, with
 * forward and backward buttons to browse orders, an attribute grid that compares the current title
 * with a selected rank, and a bottom panel listing the next title's tower-floor requirement and
 * upgrade item. Opening the view loads an effect, sends an init request through RoleTitleControl
 * and draws the attributes from data already held. RoleTitleMode then raises dataUpdated, and
 * DataUpdatedWithParam recomputes viewOrder, then viewRank, then the middle, bottom and power
 * displays. Browsing changes only the local view state. Update code 2 also shows RoleTitleUpView,
 * which reads the same model and restores the effect when closed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.Role.Goods;
using Com.Game.Module.Role;
using com.game.consts;
using com.game.data;
using com.game.manager;
using Assets.Scripts.com.game.module.effect;
using com.game.module.test;
using com.game.vo;
using Random = UnityEngine.Random;

// 角色头衔

namespace Assets.Scripts.com.game.module.RoleTitle
{
    public class TitleView : BaseView<TitleView>
    {
        #region 配置

        /// <summary>
        /// 左侧标签，跳转到活动
        /// </summary>
        private Button btn_goto;

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        public override ViewType viewType
        {
            get { return ViewType.CityView; }
        }

        public override int panelID
        {
            get { return 406; }
        }

        /// <summary>
        /// Title order currently being browsed. It starts at 1 and is moved by the forward and
        /// backward buttons or reset by UpdateViewOrder.
        /// </summary>
        private uint viewOrder = 1;

        /// <summary>
        /// 头衔等阶 1-5 对应的 色级
        /// </summary>
        private uint viewRank = 1;

        public uint ViewOrder
        {
            get { return viewOrder; }
        }

        public uint ViewRank
        {
            get { return viewRank; }
        }

        /// <summary>
        /// Rank chosen in the middle toggles. UpdateArrt uses it with viewOrder to pick the entry
        /// to compare against the current title.
        /// </summary>
        private uint curSelectRank = 1;

        public uint CurSelectRank
        {
            get { return curSelectRank; }
        }

        #endregion

        #region 组件

        private GameObject top;
        private GameObject middle;
        private GameObject bottom;
        private GameObject nextTitle;
        private GameObject bottomMain;
            //默认模式normsl，有头衔增加的时候使用nextTitle,gold为领取道具，当前头衔还未全部获得的时候使用bottomMain,当全部获得的时候使用bottom的finish
        private UIGrid attrGrid;
        private Button btn_upgrade;
        private Button btn_forward;
        private Button btn_backward;
        private GameObject btn_upgrade_hhhd;
        private UILabel lab_nextTitle;
        private UILabel lab_headWear;
        private UILabel lab_fightPoint;
        private UILabel lab_gold;
        private Button btn_gold;
        private UILabel lab_power;
        private UISprite curTitle;
        private UISprite sp_fightBg;
        private RoleTitleUpView roleTitleUpView;
        private GameObject Effect;
        private bool isEffect10012UpgradeLocked = false;
        private float time;

        /// <summary>
        /// 最高情况下 头衔数量
        /// </summary>
        private int CurHasMedal = 0;

        #endregion

        #region 初始化

        /// <summary>
        /// One toggle and label slot per rank 1 to 5. Index i-1 holds rank i.
        /// </summary>
        private UIToggle[] btn_middle = new UIToggle[5];
        private UILabel[] lab_middle = new UILabel[5];

        protected override void Init()
        {
            curTitle = FindInChild<UISprite>("middle/curTitle");
            middle = FindChild("middle");
            // Only the child matching the player's job (1 to 3) stays active, so each job has its
            // own set of toggles.
            for (int i = 1; i <= 3; i++)
            {
                NGUITools.FindChild(middle, "job/" + i).SetActive(MeVo.instance.job == i);
            }
            for (int i = 1; i <= 5; ++i)
            {
                // The toggles come from the active job's node, and each toggle's name is its rank
                // number, which OnRankClick parses.
                btn_middle[i - 1] = NGUITools.FindInChild<UIToggle>(middle, "job/" + MeVo.instance.job + "/" + i);
                btn_middle[i - 1].onStateChange = new UIToggle.OnStateChange(OnRankClick);
            }

            

            // 头像加载
            AssetManager.Instance.LoadAsset<Texture>(string.Format("UI/Role/texture/jy_{0}.assetbundle", MeVo.instance.job),
                delegate(Texture res)
                {
                    // The texture arrives asynchronously, so the view may already be torn down
                    // when the callback runs.
                    if (middle != null)
                        NGUITools.FindInChild<UITexture>(middle, "job").mainTexture = res;
                });

            // 头衔升级界面
            roleTitleUpView = new RoleTitleUpView();
            roleTitleUpView.buildView(NGUITools.FindChild(middle, "RoleTitleUpView"));
            // The upgrade popup starts hidden and is shown only by update code 2.
            roleTitleUpView.Hide();

            // 前进后退
            btn_forward = NGUITools.FindInChild<Button>(middle, "btn_forward");
            btn_forward.onClick = OnForwardClick;
            btn_backward = NGUITools.FindInChild<Button>(middle, "btn_backward");
            btn_backward.onClick = OnBackwardClick;

            NGUITools.FindInChild<Button>(middle, "head").onClick = delegate
            {
                Singleton<RoleHeadSelectView>.Instance.OpenView();
            };

            bottom = FindChild("bottom");
            lab_power = NGUITools.FindInChild<UILabel>(bottom, "power");
            sp_fightBg = NGUITools.FindInChild<UISprite>(bottom, "power/bg");
            attrGrid = NGUITools.FindInChild<UIGrid>(bottom, "attr/grid");
            bottomMain = NGUITools.FindChild(bottom, "bottomMain");
            // bottomMain holds the requirement, the item and the upgrade button. UpdateBottom
            // hides it once the maximum title is reached.
            bottomMain.SetActive(true);//默认normal,隐藏那边，显示bottomMain
            nextTitle = NGUITools.FindChild(bottom, "bottomMain/next_title");//有头衔增加的时候使用nextTitle
            nextTitle.SetActive(false);//默认normal
            lab_nextTitle = NGUITools.FindInChild<UILabel>(bottom, "bottomMain/next_title/title");
            lab_fightPoint = NGUITools.FindInChild<UILabel>(bottom, "bottomMain/fight_point");
            lab_gold = NGUITools.FindInChild<UILabel>(bottom, "bottomMain/gold/label");
            btn_gold = NGUITools.FindInChild<Button>(bottom, "bottomMain/gold");
            btn_upgrade = NGUITools.FindInChild<Button>(bottom, "bottomMain/btn_upgrade");
            btn_upgrade_hhhd = btn_upgrade.FindChild("hhhd");
            btn_upgrade.onClick = OnUpgradeClick;
            NGUITools.FindChild(bottom, "bottomMain/medal").SetActive(false);
            NGUITools.FindChild(bottom, "bottomMain/get").SetActive(false);

            btn_goto = NGUITools.FindInChild<Button>(bottomMain, "btn_goto");
            btn_goto.onClick = OnGoToBtnClick;
        }

        protected override void DisposeLangText()
        {
            base.DisposeLangText();
            btn_goto.label.text = "点击前往";
        }

        private void OnGoToBtnClick(GameObject go)
        {
            // Does nothing once the maximum title is held.
            if (!Singleton<RoleTitleMode>.Instance.isMaxTitle)
            {
                UIGuideConst.openByUIGuideID(514);
            }
        }

        protected override void HandleAfterOpenView()
        {
            // The effect is created before the init request, and UpdateArrt runs immediately with
            // whatever model data already exists. Fresh data arrives later through dataUpdated.
            LoadEffect();
            Singleton<RoleTitleControl>.Instance.SendInitRequest();
            base.HandleAfterOpenView();
            UpdateArrt();
            btn_upgrade_hhhd.SetActive(Singleton<RoleTitleMode>.Instance.isUpgradeAvailable);
            
        }

        protected override void HandleBeforeCloseView()
        {
            if (Effect != null)
            {
                // The effect is destroyed and nulled on close so that LoadEffect builds a new one
                // on the next open.
                UnityEngine.Object.Destroy(Effect);
            }
            Effect = null;

            base.HandleBeforeCloseView();
        }



        /// <summary>
        /// 查看下一套头衔
        /// </summary>
        /// <param name="go"></param>
        private void OnForwardClick(GameObject go)
        {
            // viewOrder is unsigned. UpdateMiddle disables this button when no entry exists for
            // the next order, and the backward button when viewOrder is 1, so browsing stays
            // inside the configured orders.
            viewOrder++;
            UpdateViewRank();
            UpdateMiddle();
            UpdateArrt();
        }

        /// <summary>
        /// 查看上一套头衔
        /// </summary>
        /// <param name="go"></param>
        private void OnBackwardClick(GameObject go)
        {
            viewOrder--;
            UpdateViewRank();
            UpdateMiddle();
            UpdateArrt();
        }



        public override void RegisterUpdateHandler()
        {
            // Paired with CancelUpdateHandler. Without the removal, a closed view would keep
            // reacting to model updates.
            Singleton<RoleTitleMode>.Instance.dataUpdated += DataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<RoleTitleMode>.Instance.dataUpdated -= DataUpdatedWithParam;
        }

        private void DataUpdatedWithParam(object sender, int code)
        {
            // Code 1 is a plain refresh. Code 2 also opens the upgrade popup, hides the effect
            // behind it and refreshes the attribute grid. Any other code is ignored.
            switch (code)
            {
                case 1:
                {
                    // UpdateViewOrder itself already runs UpdateViewRank, UpdateMiddle and
                    // UpdateArrt, so the view jumps back to the player's own order.
                    UpdateViewOrder();
                    UpdateViewRank();
                    UpdateMiddle();
                    UpdateBottom();
                    UpdateArrtPower();
                    btn_upgrade_hhhd.SetActive(Singleton<RoleTitleMode>.Instance.isUpgradeAvailable);
                    break;
                }

                case 2:
                {
                    UpdateViewOrder();
                    UpdateViewRank();
                    UpdateMiddle();
                    UpdateBottom();
                    UpdateArrtPower();
                    roleTitleUpView.Show();
                    // Hidden while the popup is open. RoleTitleUpView.OnExit turns it back on.
                    HideOrShowEffect(false);
                    btn_upgrade_hhhd.SetActive(Singleton<RoleTitleMode>.Instance.isUpgradeAvailable);
                    UpdateArrt();
                    break;
                }
            }
        }

        #endregion


        /// <summary>
        /// 加载特效
        /// </summary>
        private void LoadEffect()
        {
            // This is checked both before loading and inside the callback. A load that finishes
            // after the view was closed, or after an effect already exists, adds nothing.
            if (!Effect)
            {
                AssetManager.Instance.LoadAsset<GameObject>("Effect/UI/10457.assetbundle", delegate(GameObject obj)
                {
                    if (obj != null && IsOpened && !Effect)
                    {
                        obj.name = "effect";
                        if (sp_fightBg != null)
                        {
                            // The effect is parented under the power background, and EffectDepth
                            // is given that sprite so the effect renders on the NGUI layer.
                            Effect = NGUITools.AddChild(sp_fightBg.gameObject, obj);
                            EffectDepth effecDepth = NGUITools.AddMissingComponent<EffectDepth>(Effect);
                            effecDepth.AddLayer(sp_fightBg, "NGUI", false);
                        }
                    }
                });
            }
        }

        /// <summary>
        /// 隐藏/显示特效
        /// </summary>
        public void HideOrShowEffect(bool state)
        {
            if (Effect != null)
            {
                // Only these two child parts are toggled. The rest of the effect object stays
                // active.
                NGUITools.FindChild(Effect, "effect/lizi_Fire_huoxing").SetActive(state);
                NGUITools.FindChild(Effect, "effect/Baodian_Glow").SetActive(state);
            }
        }
        /// <summary>
        /// 更新战力
        /// </summary>
        private void UpdateArrtPower()
        {
            // The power shown is that of the title the player actually holds (currentOrder and
            // currentRank), not the one being browsed. With no match it shows 0.
            SysFightPointTitleVo cur = Singleton<RoleTitleMode>.Instance.TitleList.Find(o => o.level == Singleton<RoleTitleMode>.Instance.currentOrder && o.grade == Singleton<RoleTitleMode>.Instance.currentRank);
            if (cur == null)
            {
                lab_power.text = "0";
            }
            else
            {
                Dictionary<uint, uint> dic = new Dictionary<uint, uint>();
                for (int i = 0; i < cur.attribute.Length; i++)
                {
                    // Each attribute row is a pair of property id and value. Dictionary.Add throws
                    // if the same id appears twice.
                    dic.Add(cur.attribute[i][0], cur.attribute[i][1]);
                }
                uint fightPoint = GoodsConst.CalcFightPoint(VoUtils.RevertFormatAttr(dic));
                lab_power.text = fightPoint.ToString();
            }
        }

        private void OnRankClick(bool state)
        {
            // Only the toggle being switched on is handled, so the deselect event of the previous
            // toggle does not overwrite the rank.
            if (state)
            {
                curSelectRank = uint.Parse(UIToggle.current.name);
                UpdateArrt();
            }
        }

        private void UpdateArrt()
        {
            // With no title held, an empty VO stands in, so every row takes the else branch and
            // shows 0 plus the full selected value.
            SysFightPointTitleVo cur = Singleton<RoleTitleMode>.Instance.currentTitleVo;
            if (cur == null)
                cur = new SysFightPointTitleVo();
            SysFightPointTitleVo select = Singleton<RoleTitleMode>.Instance.TitleList.Find(o => o.level == ViewOrder && o.grade == CurSelectRank);
            List<GameObject> list = VoUtils.GetGameObjList(attrGrid, select.attribute.Length);
            for (int i = 0; i < list.Count; i++)
            {
                list[i].GetComponent<UILabel>().text = "[925f3c]" + PlayerConst.getPropertyNameById((PropertyConst)select.attribute[i][0]);
                string val = string.Empty;
                // Rows are matched by index. For example, a current value of 100 and a selected
                // value of 150 give "100 +50".
                if (cur.attribute != null && i < cur.attribute.Length)
                {
                    val = "[402d27]" + cur.attribute[i][1];
                    // The unsigned difference is cast to int. When the selected value is lower,
                    // the wrapped result becomes negative and no "+" part is shown.
                    val += "[00cc2d]" + ((int)(select.attribute[i][1] - cur.attribute[i][1]) > 0 ? " +" + (select.attribute[i][1] - cur.attribute[i][1]).ToString() : string.Empty);
                }
                else
                {
                    val = "[402d27]" + "0";
                    val += "[00cc2d]" + " +" + select.attribute[i][1];
                }
                NGUITools.FindInChild<UILabel>(list[i], "val").text = val;
                // Every second row turns its background on to produce striped rows.
                NGUITools.FindChild(list[i], "bg").SetActive((i + 1) % 2 == 0);
            }
        }

        /// <summary>
        /// 升级头衔
        /// </summary>
        /// <param name="go"></param>
        private void OnUpgradeClick(GameObject go)
        {
            // Compares the bag count of the next title's item with the amount it needs. If short,
            // it opens the item-source guide for that item instead of sending the upgrade.
            if (Singleton<GoodsMode>.Instance.getGoodsCountInBag(
                Singleton<RoleTitleMode>.Instance.nextTitleVo.goods1) >=
                    Singleton<RoleTitleMode>.Instance.nextTitleVo.goodsnum1)
            {
                Singleton<RoleTitleControl>.Instance.SendTitleUpMsg();
            }
            else
            {
                Singleton<GoodsGuideToGetView>.Instance.OpenTheView(Singleton<RoleTitleMode>.Instance.nextTitleVo.goods1);
            }
        }

        /// <summary>
        /// 当前头衔等阶
        /// </summary>
        private void UpdateViewOrder()
        {
            // With the last rank (5) of an order owned and a higher title still available, the
            // next order is shown. For example, currentOrder 3 at rank 5 gives viewOrder 4, which
            // UpdateViewRank then maps to rank 0.
            if (Singleton<RoleTitleMode>.Instance.currentRank == 5 && !Singleton<RoleTitleMode>.Instance.isMaxTitle)
            {
                viewOrder = Singleton<RoleTitleMode>.Instance.currentOrder + 1;
            }
            else
            {
                viewOrder = Singleton<RoleTitleMode>.Instance.currentOrder;
            }
            // Clamps the value when the model reports order 0, since no order 0 is ever displayed.
            if (ViewOrder < 1)
            {
                viewOrder = 1;
            }

            UpdateViewRank();
            UpdateMiddle();
            UpdateArrt();
        }

        /// <summary>
        /// 更新头衔等阶
        /// </summary>
        private void UpdateViewRank()
        {
            // Earlier orders count as fully owned (5 ranks), later orders as not started (0), and
            // the player's own order uses the real rank.
            if (viewOrder < Singleton<RoleTitleMode>.Instance.currentOrder)
            {
                viewRank = 5;
            }
            else if (viewOrder > Singleton<RoleTitleMode>.Instance.currentOrder)
            {
                viewRank = 0;
            }
            else
            {
                viewRank = Singleton<RoleTitleMode>.Instance.currentRank;
            }
        }

        private void UpdateMiddle()
        {
            bool hasPrevOrder = viewOrder > 1;
            // Probes the data id (viewOrder + 1) * 100 + 1. For viewOrder 2 that is 301, and
            // forward browsing is allowed only if that entry exists.
            bool hasNextOrder = BaseDataMgr.instance.GetDataById<SysFightPointTitleVo>((viewOrder + 1) * 100 + 1) != null;

            btn_backward.isEnabled = hasPrevOrder;
            btn_backward.FindInChild<UISprite>("background").IsGray = !hasPrevOrder;

            btn_forward.isEnabled = hasNextOrder;
            btn_forward.FindInChild<UISprite>("background").IsGray = !hasNextOrder;



            for (int i = 1; i <= 5; i++)
            {
                var highlight = btn_middle[i - 1].FindInChild<UISprite>("highlight");
                var background = btn_middle[i - 1].FindInChild<UISprite>("background");
                var name = btn_middle[i - 1].FindInChild<UISprite>("name");
                var xian = btn_middle[i - 1].FindInChild<UISprite>("xian");

                // Ranks above viewRank are greyed. With viewRank 0, all five are grey, and with
                // viewRank 5, none are.
                highlight.IsGray = i > viewRank;
                background.IsGray = i > viewRank;
                name.IsGray = i > viewRank;
                // The first toggle's xian sprite is never greyed or un-greyed here.
                if (i != 1)
                {
                    xian.IsGray = i > viewRank;
                }
                // Integer division pairs orders: orders 1 and 2 use txicon_1, and orders 3 and 4
                // use txicon_2.
                background.SetCommon("txicon_" + ((viewOrder + 1) / 2));
                highlight.SetCommon("tubiao_dikuang3");

                SysFightPointTitleVo vo = Singleton<RoleTitleMode>.Instance.TitleList.Find(o => o.level == viewOrder && o.grade == (uint)i);

                name.SetTitleIcon(vo.title);
                // The large title icon and its power always show the fifth rank of the browsed
                // order.
                if (i == 5)
                {
                    curTitle.SetTitleIcon(vo.title);
                    UpdateCurTitlePower(vo);
                    curTitle.MakePixelPerfect();
                }                
            }
        }

        private void UpdateCurTitlePower(SysFightPointTitleVo vo)
        {
            Dictionary<uint, uint> dic = new Dictionary<uint, uint>();
            for (int i = 0; i < vo.attribute.Length; i++)
            {
                dic.Add(vo.attribute[i][0], vo.attribute[i][1]);
            }
            // Same pair-to-dictionary conversion as UpdateArrtPower, but applied to the given VO
            // and written under the large title icon.
            uint fightPoint = GoodsConst.CalcFightPoint(VoUtils.RevertFormatAttr(dic));
            NGUITools.FindInChild<UILabel>(curTitle.gameObject, "curTitlePower").text = "战力加成" + fightPoint.ToString();
        }

        private void UpdateBottom()
        {
            if (!Singleton<RoleTitleMode>.Instance.isMaxTitle)
            {
                lab_nextTitle.text = Singleton<RoleTitleMode>.Instance.nextTitleVo.name_grade;
                uint layer = Singleton<MysteriousPlacesMode>.Instance.layer;                            //当前所在层数序数
                // Layer 0 means no floor has been cleared and shows 0. Otherwise the floor index
                // is shifted to a 1-based floor count.
                uint curLayer = (uint)(layer == 0 ? 0 : (Singleton<MysteriousPlacesMode>.Instance.GetFloorIndex(layer) + 1));           // 当前所在层数
                uint needLayer = (uint)(Singleton<MysteriousPlacesMode>.Instance.GetFloorIndex(Singleton<RoleTitleMode>.Instance.nextTitleVo.floor) + 1);     // 需要的进度
                string challengeProgressColor = (curLayer >= needLayer) ? "[00cc2d]" : "[DB0606]";
                // The colour tag wraps only the current count and is closed by [-], so the
                // required count keeps the base colour.
                lab_fightPoint.text = string.Format("[62432b]永恒之塔通关：{2}{0}层[-]/{1}层", curLayer, needLayer, challengeProgressColor);

                // 奖励物品
                SysItemVo vo = BaseDataMgr.instance.GetDataById<SysItemVo>(Singleton<RoleTitleMode>.Instance.nextTitleVo.goods1);
                ItemContainer itemContainer = btn_gold.FindChild("go_item").AddMissingComponent<ItemContainer>();
                itemContainer.initContainer();
                itemContainer.setGoods(Singleton<RoleTitleMode>.Instance.nextTitleVo.goods1, 0);
                itemContainer.SetBind(0);
                itemContainer.updateGoodsSprite();
                itemContainer.setTipsActive(true);
                itemContainer.transform.localScale = Vector3.one * 0.65f;

                // 需要道具
                var count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(Singleton<RoleTitleMode>.Instance.nextTitleVo.goods1);
                // count is compared with goodsnum1. The same result sets the go_add marker and the
                // count label's colour tag.
                bool isEnough = count >= Singleton<RoleTitleMode>.Instance.nextTitleVo.goodsnum1; //vo1 道具数 cost
                ExtendUtils.SetActive_EX(btn_gold.FindChild("go_add"), isEnough);
                
                //解决点击问题
                itemContainer.GetComponent<BoxCollider>().enabled = false;
                btn_gold.onClick = delegate
                {
                    // Falls back to the current title's item when no next title is loaded at click
                    // time.
                    Singleton<GoodsGuideToGetView>.Instance.OpenTheView(Singleton<RoleTitleMode>.Instance.nextTitleVo != null ? Singleton<RoleTitleMode>.Instance.nextTitleVo.goods1 : Singleton<RoleTitleMode>.Instance.currentTitleVo.goods1);
                };


                lab_gold.text = (isEnough ? "[25a750]" : "[ff0000]") + VoUtils.GetStringValue(count) + "/" + VoUtils.GetStringValue(Singleton<RoleTitleMode>.Instance.nextTitleVo.goodsnum1);
                bottomMain.SetActive(true);
            }
            else
            {
                bottomMain.SetActive(false);
                lab_fightPoint.text = "头衔已全部获得";
            }
        }

        public override void Clear()
        {
            base.Clear();
            if (fdh)
            {
                roleTitleUpView.Clear();

            }
        }
    }

    /// <summary>
    /// Popup shown after an upgrade. It lists the previous and new title names and the new title's
    /// attribute values.
    /// </summary>
    public class RoleTitleUpView : SimpleView
    {
        public uint order = 0;
        public uint rank = 0;

        private Button btn_exit;
        private UILabel lab_before;
        private UILabel lab_after;
        private UIGrid grid;


        protected override void Init()
        {
            lab_before = this.FindInChild<UILabel>("txt/title_up/before");
            lab_after = this.FindInChild<UILabel>("txt/title_up/after");
            btn_exit = this.FindInChild<Button>("bg/mask");
            btn_exit.onClick = OnExit;
            grid = this.FindInChild<UIGrid>("txt/grid");
        }

        private void OnExit(GameObject go)
        {
            Hide();
            // Restores the effect that DataUpdatedWithParam hid when it opened this popup.
            Singleton<TitleView>.Instance.HideOrShowEffect(true);
        }

        public override void Show()
        {
            base.Show();
            // The texts are rebuilt on every show, so the popup always reflects the model at that
            // moment.
            Update();
        }

        /// <summary>
        /// 更新头衔信息
        /// </summary>
        private void Update()
        {
            // At or below 11, no previous title name is shown. Above it, the entry just before
            // currentTitleIndex in TitleList is used.
            if (Singleton<RoleTitleMode>.Instance.currentTitle <= 11)
            {
                lab_before.text = string.Empty;
            }
            else
            {
                lab_before.text = Singleton<RoleTitleMode>.Instance.TitleList[Singleton<RoleTitleMode>.Instance.currentTitleIndex - 1].name_grade;
            }
            lab_after.text = Singleton<RoleTitleMode>.Instance.currentTitleVo.name_grade;
            SysFightPointTitleVo curVo = Singleton<RoleTitleMode>.Instance.currentTitleVo;
            if (curVo == null)
                curVo = new SysFightPointTitleVo();
            List<GameObject> list = VoUtils.GetGameObjList(grid, curVo.attribute.Length);
            for (int i = 0; i < list.Count; i++)
            {
                list[i].GetComponent<UILabel>().text = PlayerConst.getPropertyNameById((PropertyConst)curVo.attribute[i][0]);
                string val = string.Empty;
                // Shows only the new title's values, with no comparison, and leaves the value
                // label empty for a row without data.
                if (curVo.attribute != null && i < curVo.attribute.Length)
                {
                    val = curVo.attribute[i][1].ToString();
                }
                NGUITools.FindInChild<UILabel>(list[i], "val").text = val;
            }
        }
    }
}
