/*
 * Runs the wing screen: a tabbed panel that shows the worn wing's model, stage, stars, experience
 * bar and attributes, four wing equipment slots with a picker bag, and two consumable items (ids
 * 100302 and 100303) whose use is capped by the wing's talent and growth limits. Init looks up
 * every widget and wires its handlers; HandleAfterOpenView then asks WingControl for wing data,
 * loads the model and selects the starting tab. Data comes back through DataUpdated, raised by
 * WingMode and GoodsMode with an update code, and each code reruns a chosen subset of the refresh
 * methods. WingNow copies the current wing record into winginfo and wingnow, and most other
 * refresh and click handlers read those two fields, so it has to run before them. Advancing,
 * equipping and item use are sent as WingControl or GoodsControl requests, and the panel changes
 * only when the matching data event arrives.
 */
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.Public.UICommon;
using com.game.data;
using com.game.manager;
using com.game.module.effect;
using com.game.module.login;
using com.game.module.test;
using com.game.vo;
using com.game.module.Mall;
using System;
using System.Collections.Generic;
using com.u3d.bases.display.character;
using com.u3d.bases.consts;
using com.u3d.bases.display;
using com.game.consts;
using com.game;
using Assets.Scripts.com.game.Public;
using com.game.utils;
using Assets.Scripts.com.game.consts;
using Com.Game.Module.Role;
using Com.Game.Module.Waiting;
using Assets.Scripts.com.game.module.Role.Goods;
using Assets.Scripts.com.game.module.effect;
using UnityEngine;

namespace Assets.Scripts.com.game.module.Alchemy.Wing
{
    /// <summary>
    /// Singleton view (through BaseView&lt;WingView&gt;) for the wing panel; in Init it hands child
    /// objects to WingUpAlert, WingEquipmentView and WingApperanceView, and it opens or closes the
    /// last two as the top tabs change.
    /// </summary>
    class WingView : BaseView<WingView>
    {
        /// <summary>
        /// Tab to select when the view opens; stored by OpenView and applied by OpenViewHelper
        /// after the view is shown.
        /// </summary>
        private WingViewType subViewType;

        //等级
        private int needLvl = 3;

        #region UI
        /// <summary>
        /// Top tabs for the advancement panel, the appearance sub-view and the equipment sub-view;
        /// all three share OnStateChange.
        /// </summary>
        private UIToggle ckb_advanced;
        private UIToggle ckb_appearance;
        private UIToggle ckb_equip;


        //右边
        private UIToggle tog_arr;
        private UIToggle tog_item;
        /// <summary>
        /// tog_item1 and tog_item2 choose which consumable the item panel works with, 100302 or
        /// 100303; see OnStateChangeItem.
        /// </summary>
        private UIToggle tog_item1;
        private UIToggle tog_item2;
        /// <summary>
        /// Red-dot objects; UpdateTips turns them on or off from WingMode checks.
        /// </summary>
        private GameObject tog_itemTips;
        private GameObject tog_item1Tips;
        private GameObject tog_item2Tips;
        private GameObject Obj_new;
        private GameObject Obj_item;

        /// <summary>
        /// Root of the advancement panel; hidden while the appearance or equipment tab is active,
        /// and parent of the equipment bag.
        /// </summary>
        private GameObject advanceGo;

        private GameObject go_advancedTips;
        //外观
        private GameObject go_apperanceTips;
        private Button btnGotoGet;
        /// <summary>
        /// btn_up sends one advance request through OnJJClick; btn_autoup calls OnATJJClick or
        /// OnStopClick depending on atuojj.
        /// </summary>
        private Button btn_up;
        private Button btn_autoup;

        //模型
        SpinWithMouse modelSpin;
        /// <summary>
        /// Wing model on the left; loadRoleMode builds a new one each time, while destoryModel and
        /// HandleBeforeCloseView dispose it.
        /// </summary>
        private UnitDisplay RoleModel;
        private GameObject modelContainer;
        #endregion
        /// <summary>
        /// Wing id read from MeVo.instance.WingId every time the view opens.
        /// </summary>
        public uint curSeclectGoodsId;

        /// <summary>
        /// Taken from WingMode.WingAdvancedIdList in Init and read again by WingNow after the grade
        /// changes.
        /// </summary>
        List<uint> wingIdList;

        private UILabel wingjieshu;
        private UILabel wingName;
        private UILabel zhanlivalue;

        private UILabel usetext;

        private UILabel txt;//经验进度
        private UILabel useName;//材料名称
        private UILabel lvl;//等阶
        private UIGrid attrgrid;
        private UISprite spr_useicon;
        private UISprite spr_useBg;
        private UISprite spr_useFloor;

        private UISprite OrderBg;
        #region 进阶数值
        /// <summary>
        /// Experience bar for the current stage; ZfValue either sets it directly or animates it
        /// through the SliderMove that Init adds.
        /// </summary>
        private UISlider slider;
        private SliderMove sliderMove;
        #endregion
        private GameObject spr_nameBg;
        private GameObject none;
        private GameObject advance;

        #region 星数值
        /// <summary>
        /// Red dot on btn_up, shown when UpdateUpTips finds enough advance material in the bag.
        /// </summary>
        private UISprite up_hhhd;
        private UIGrid starGrid;
        /// <summary>
        /// One sprite per child of starGrid, in child order, filled or empty according to the star
        /// count.
        /// </summary>
        private UISprite[] stars;
        #endregion

        /// <summary>
        /// btn_none is shown when no wing is worn (WingId 0) and switches to the appearance tab;
        /// btn_jia opens the get-item guide for the advance material in wingnow.goods[0].
        /// </summary>
        private UIWidgetContainer btn_none;
        private UIWidgetContainer btn_jia;

        /// <summary>
        /// max replaces the material display once WingMode reports IsMax; use is the material
        /// display itself.
        /// </summary>
        private GameObject max;
        private GameObject use;

        #region 一键购买
        /// <summary>
        /// When on, an auto-advance that runs short of material offers a purchase dialog instead of
        /// stopping; Init resets it to off.
        /// </summary>
        private UIToggle autobuy;
        #endregion

        #region 进阶石属性
        /// <summary>
        /// Item panel widgets: itemattrgrid holds the rows written by ItemSAttr.
        /// </summary>
        private UIGrid itemattrgrid;
        private UISlider itemSlider;
        private UILabel itemSliderVal;
        #endregion
        private UILabel itemCount1;//丹药数量
        private UILabel itemCount2;//造化玉牒数量
        private Button Btn_Use;

        private UILabel lab_zhanli;

        #region 装备背包
        /// <summary>
        /// Picker bag for an empty equipment slot, filled by ShowEquipBag and emptied by CloseBag.
        /// </summary>
        private GameObject go_bag;
        private Button btn_bagClose;
        private UIScrollView sv_bag;
        private UIGrid grid_bag;
        private Button btn_equip;
        #endregion

        /// <summary>
        /// go_goodsMark is the selection frame; OnEquipSelect parents it under the chosen bag item
        /// and CloseBag returns it to go_markRoot.
        /// </summary>
        private GameObject go_markRoot;
        private GameObject go_goodsMark;

        /// <summary>
        /// 1 or 2, set by tog_item1 or tog_item2; ItemSAttr uses it to pick pkv[0] or pkv[1] as the
        /// gain per use.
        /// </summary>
        int Select = 1;
        /// <summary>
        /// Passed to WingApperanceView.OpenView; when it is 2, UpdateSubType also switches the
        /// right side to the item tab.
        /// </summary>
        int subType = 1; // 进入翅膀功能的子功能(如果subType==2,则进入幻化功能)

        private Button btn_buyGiftWing;
        /// <summary>
        /// Tween that carries the looping highlight effect on the gift button; showEffect starts it
        /// and finish replays it.
        /// </summary>
        private TweenPosition effectWidget;

        #region 翅膀装备
        /// <summary>
        /// Four slot containers built in Init from children advanced/left/equip/0 to 3; the slot at
        /// index i shows equipment position i + 1.
        /// </summary>
        private List<ItemContainer> EquipList = new List<ItemContainer>();
        /// <summary>
        /// Left-side shortcuts for items 100303 and 100302; clicking one uses the item when its
        /// stat is under the cap, otherwise opens the item detail view.
        /// </summary>
        private ItemContainer growupItem;//造化玉牒
        private ItemContainer aptitudeItem;//点石成金

        /// <summary>
        /// Equipment chosen in the bag; cleared by CloseBag and checked again by OnEuipBtnClick
        /// before the equip request is sent.
        /// </summary>
        private PCustomDataType.PGoods selePgoods;
        #endregion

        /// <summary>
        /// Labels of attrgrid rows at matching indices, filled by WingAttr; there is one entry per
        /// child row built in Init.
        /// </summary>
        private List<UILabel> attrnames;
        private List<UILabel> attrgridattrs;
        private List<UISprite> attrgridsprites;

        /// <summary>
        /// UI effects loaded on the first open and kept across reopenings: Effect sits beside the
        /// power label, Effect1 under effectWidget.
        /// </summary>
        private GameObject Effect;
        private GameObject Effect1;

        /// <summary>
        /// Grade seen by the last WingNow call (0 before the first); compared with
        /// WingMode.jinjiemsg.grade to notice that an advance reached a new grade.
        /// </summary>
        int jinjiechenggong = 0;
        /// <summary>
        /// Star count last passed to UpdateStar; DataUpdated compares it with the advance reply to
        /// decide whether to play the star effect and redraw attributes.
        /// </summary>
        int oldStar;

        /// <summary>
        /// wingnow is the growth-table row for the current grade and star (WingMode.CurSysGrow);
        /// wingVo is the static record of the worn wing.
        /// </summary>
        private SysWingGrowVo wingnow;
        private SysWingVo wingVo;

        /// <summary>
        /// Parsed pairs of property id and value per point, filled by shuju: talent pairs from the
        /// item in aptitude_max[0], growth pairs from item 100303.
        /// </summary>
        int[][] goodszizhiindex;//资质加成
        int[][] goodsgrowindex;//成长加成

        /// <summary>
        /// Pause between runs and length of the gift-button tween in seconds; showEffect replaces
        /// both defaults with values from misc record 1063.
        /// </summary>
        private uint effectInterval = 2;
        private uint effectTime = 2;
        //进阶协议
        private Proto.WingInfoMsg_51_1 winginfo = new Proto.WingInfoMsg_51_1();

        /// <summary>
        /// Item id that onUseClicked consumes; set by the item toggles and by the left-side
        /// shortcuts before they call it.
        /// </summary>
        uint UseId;//使用材料

        uint goodscanuse = 0;
        uint CurUse;

        /// <summary>
        /// Star value at the previous ZfValue call; tells SliderMove whether a star was gained
        /// since then.
        /// </summary>
        byte lastStar = 0;

        private bool btnNameChange = true;

        /// <summary>
        /// Auto-advance flag read by btn_autoup's handler and by the advance reply branch of
        /// DataUpdated.
        /// </summary>
        private bool atuojj = false;

        /// <summary>
        /// 灵翼造型Id（目前就一种造型Id）
        /// </summary>
        private uint WingModeId = 10001;

        /// <summary>
        /// Final grade; there the stars are hidden, next-step deltas are left out and the advance
        /// widgets give way to the none panel.
        /// </summary>
        private const int MaxGrade = 15;


        public override string url
        {
            get
            {
                return "UI/Wing/WingView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override ViewType viewType
        {
            get
            {
                return ViewType.CityView;
            }
        }

        public override bool IsHideMainView
        {
            get
            {
                return true;
            }
        }


        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }

        public override bool IsFullUI
        {
            get
            {
                return false;
            }
        }
        public override int panelID
        {
            get
            {
                return 65;
            }
        }

        /// <summary>
        /// Looks up every widget by path under the view root and wires click and toggle handlers;
        /// the paths have to match the prefab hierarchy exactly.
        /// </summary>
        protected override void Init()
        {
            lab_zhanli = FindInChild<UILabel>("advanced/right/zhanli/zhanli");

            NGUITools.FindInChild<Button>(gameObject, "btn_close").onClick = delegate(GameObject o)
            {
                CloseView();
            };

            #region 飞升
            // WingUpAlert gets its object from this prefab, is moved to the TopUI layer and starts
            // hidden.
            Singleton<WingUpAlert>.Instance.gameObject = FindChild("WingUpAlert");
            NGUITools.SetLayer(Singleton<WingUpAlert>.Instance.gameObject, LayerMask.NameToLayer("TopUI"));
            Singleton<WingUpAlert>.Instance.gameObject.SetActive(false);
            #endregion

            #region 进阶

            advanceGo = FindChild("advanced");
            modelSpin = FindInChild<SpinWithMouse>("advanced/left/roleBg");
            modelContainer = FindChild("advanced/left/modelContainer");
            btn_none = FindInChild<UIWidgetContainer>("advanced/none");
            btn_none.onClick = delegate(GameObject o)
            {
                ckb_appearance.ForceSetValueTrue();
            };
            wingjieshu = FindInChild<UILabel>("advanced/left/name/jieshu");
            spr_nameBg = FindChild("advanced/left/name");
            OrderBg = FindInChild<UISprite>("advanced/left/name/jieshu/bg");
            wingName = FindInChild<UILabel>("advanced/left/name/name");
            zhanlivalue = FindInChild<UILabel>("advanced/left/zhanlisprite/zhanli");
            // The power value starts blank until data arrives.
            zhanlivalue.text = string.Empty;
            wingIdList = Singleton<WingMode>.Instance.WingAdvancedIdList;
            tog_arr = FindInChild<UIToggle>("advanced/right/TogS/t_Arr");
            tog_item = FindInChild<UIToggle>("advanced/right/TogS/t_Item");
            tog_itemTips = NGUITools.FindChild(tog_item.gameObject, "hhhd");

            // Both right-side tabs share one handler, which reads UIToggle.current to tell which
            // one was switched.
            tog_arr.onStateChange = tog_item.onStateChange = OnStateChangeRight;
            Obj_new = FindChild("advanced/right/new");
            Obj_item = FindChild("advanced/right/item");
            btn_buyGiftWing = FindInChild<Button>("advanced/btn_upLvlTips");
            
            // The view closes itself before opening the new-server gift view on its wing gift
            // page.
            btn_buyGiftWing.onClick = (GameObject o) =>
            {
                CloseView();
                Singleton<NewServerLimitGiftView>.Instance.OpenViewToType((byte)NewServerActivityMode.NewServerActivityGiftType.NewServerActivityGiftTypeWingLvlGift);
            };
            effectWidget = FindInChild<TweenPosition>("advanced/btn_upLvlTips/effect");


            // Slots are children named 0 to 3; AddMissingComponent keeps an ItemContainer that is
            // already on the child.
            for (int i = 0; i < 4; i++)
            {
                GameObject item = FindChild("advanced/left/equip/" + i);
                EquipList.Add(item.AddMissingComponent<ItemContainer>().initContainer());
                
            }
            #region 进阶石
            itemattrgrid = FindInChild<UIGrid>("advanced/right/item/attr/ScrollView/Grid");
            tog_item1 = FindInChild<UIToggle>("advanced/right/item/ItemTog/item1");
            tog_item2 = FindInChild<UIToggle>("advanced/right/item/ItemTog/item2");

            // Both item toggles share one handler, which sets Select and UseId from
            // UIToggle.current.
            tog_item1.onStateChange = tog_item2.onStateChange = OnStateChangeItem;
            itemSlider = FindInChild<UISlider>("advanced/right/item/advance/zhi");
            itemSliderVal = FindInChild<UILabel>("advanced/right/item/advance/zhi/txt");
            FindInChild<UISprite>("advanced/right/item/ItemTog/item1/background/icon").SetItemIcon(100302);
            FindInChild<UISprite>("advanced/right/item/ItemTog/item2/background/icon").SetItemIcon(100303);
            itemCount1 = FindInChild<UILabel>("advanced/right/item/ItemTog/item1/background/count");
            itemCount2 = FindInChild<UILabel>("advanced/right/item/ItemTog/item2/background/count");
            Btn_Use = FindInChild<Button>("advanced/right/item/advance/btn_Use");
            Btn_Use.onClick = onUseClicked;

            // The growth shortcut shows item 100303 with the current bag count and refreshes its
            // sprite once the click handler is set.
            growupItem = FindChild("advanced/left/item/growup/background").AddMissingComponent<ItemContainer>().initContainer();
            growupItem.setGoods(100303, 0, true);
            growupItem.setItemCount(Singleton<GoodsMode>.Instance.getGoodsCountInBag(100303), true);
            growupItem.onClick = (go) =>
            {

                uint CruItemCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100303);

                // Uses 100303 only when one is in the bag and winginfo.grow is below
                // WingMode.GetMaxCZ(); otherwise it opens the item's detail view.
                if (CruItemCount > 0 && Singleton<WingMode>.Instance.winginfo.grow < Singleton<WingMode>.Instance.GetMaxCZ())
                {
                    UseId = 100303;
                    onUseClicked(null);
                }
                else
                {
                    Singleton<GoodsDetailView>.Instance.OpenView(Singleton<GoodsMode>.Instance.GetPGoodsByGoodsId1(100303), false, true, false,
                        true);
                }
            }; growupItem.updateGoodsSprite();

            aptitudeItem = FindChild("advanced/left/item/aptitude/background").AddMissingComponent<ItemContainer>().initContainer();
            aptitudeItem.setGoods(100302, 0, true);
            aptitudeItem.setItemCount(Singleton<GoodsMode>.Instance.getGoodsCountInBag(100302), true);
            aptitudeItem.onClick = (go) =>
            {

                uint CruItemCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100302);

                // Reads wingnow, which is set only by WingNow, so this check depends on wing data
                // having arrived first.
                if (CruItemCount > 0 && Singleton<WingMode>.Instance.winginfo.talent < wingnow.aptitude_max[1])
                {
                    UseId = 100302;
                    onUseClicked(null);
                }
                else
                {
                    Singleton<GoodsDetailView>.Instance.OpenView(Singleton<GoodsMode>.Instance.GetPGoodsByGoodsId1(100302),
                        false, true, false, true);
                }
            }; aptitudeItem.updateGoodsSprite();

            // The red dots hang off the parents of the left-side containers, not off the toggles;
            // tog_item1Tips belongs to 100302 and tog_item2Tips to 100303.
            tog_item1Tips = NGUITools.FindChild(aptitudeItem.transform.parent.gameObject, "tips");
            tog_item2Tips = NGUITools.FindChild(growupItem.transform.parent.gameObject, "tips");
            #endregion
            btn_jia = FindInChild<UIWidgetContainer>("advanced/right/new/advance/use/jia");
            btn_jia.onClick = delegate(GameObject o)
            {
                Singleton<GoodsGuideToGetView>.Instance.OpenTheView((uint)wingnow.goods[0]);
            };
            attrgrid = FindInChild<UIGrid>("advanced/right/new/attr/ScrollView/Grid");
            usetext = FindInChild<UILabel>("advanced/right/new/advance/use/num");
            spr_useicon = FindInChild<UISprite>("advanced/right/new/advance/use/icon");
            spr_useBg = FindInChild<UISprite>("advanced/right/new/advance/use/bg");
            spr_useFloor = FindInChild<UISprite>("advanced/right/new/advance/use/diban");
            useName = FindInChild<UILabel>("advanced/right/new/advance/use/Label");
            use = FindChild("advanced/right/new/advance/use");
            #region 滑条

            slider = FindInChild<UISlider>("advanced/right/new/advance/zhi");
            // SliderMove is added at runtime to animate the bar; ZfValue(true) drives it.
            sliderMove = slider.gameObject.AddComponent<SliderMove>();
            lvl = FindInChild<UILabel>("advanced/right/new/advance/zhi/lvl");
            txt = FindInChild<UILabel>("advanced/right/new/advance/zhi/txt");
            #endregion
            autobuy = FindInChild<UIToggle>("advanced/right/new/advance/auto");
            autobuy.value = false;
            btn_up = FindInChild<Button>("advanced/right/new/advance/btn_up");
            btn_up.onClick = OnJJClick;

            btn_autoup = FindInChild<Button>("advanced/right/new/advance/btn_autoup");
            // One button starts or stops auto-advance depending on atuojj.
            btn_autoup.onClick = delegate(GameObject o)
            {
                if (atuojj == true)
                {
                    OnStopClick(null);
                }
                else
                {
                    OnATJJClick(null);
                }
            };
            up_hhhd = FindInChild<UISprite>("advanced/right/new/advance/btn_up/tips");
            starGrid = FindInChild<UIGrid>("advanced/right/new/advance/star");
            // The star array is sized and filled from starGrid's children, so the prefab decides
            // how many stars exist.
            stars = new UISprite[starGrid.transform.childCount];
            for (int i = 0; i < starGrid.transform.childCount; i++)
            {
                Transform star = starGrid.transform.GetChild(i);
                stars[i] = star.GetComponent<UISprite>();
            }
            none = FindChild("advanced/right/new/none");
            advance = FindChild("advanced/right/new/advance");
            max = FindChild("advanced/right/new/advance/max");


            #region 装备背包
            go_bag = NGUITools.FindChild(advanceGo, "go_bag");
            btn_bagClose = NGUITools.FindInChild<Button>(go_bag, "btn_bagClose");
            // Closing the bag only hides it; CloseBag is what also clears the selection and
            // returns the mark.
            btn_bagClose.onClick = delegate(GameObject o)
            {
                go_bag.SetActive_EX(false);
            };
            sv_bag = NGUITools.FindInChild<UIScrollView>(go_bag, "list/sv_");
            grid_bag = NGUITools.FindInChild<UIGrid>(go_bag, "list/sv_/grid_");
            btn_equip = NGUITools.FindInChild<Button>(go_bag, "btn_equip");
            btn_equip.onClick = OnEuipBtnClick;
            go_markRoot = NGUITools.FindChild(go_bag, "go_markRoot");
            go_goodsMark = NGUITools.FindChild(go_markRoot, "go_goodsMark");
            #endregion
            #region 翅膀属性初始化
            attrnames = new List<UILabel>();
            attrgridattrs = new List<UILabel>();
            attrgridsprites = new List<UISprite>();

            // Each attrgrid child row adds its name and num labels at the same index, and num
            // starts blank.
            for (int i = 0; i < attrgrid.transform.childCount; i++)
            {
                Transform child = attrgrid.transform.GetChild(i);

                attrnames.Add(NGUITools.FindInChild<UILabel>(child.gameObject, "name"));
                UILabel numLabel = NGUITools.FindInChild<UILabel>(child.gameObject, "num");
                numLabel.text = string.Empty;
                attrgridattrs.Add(numLabel);
            }
            #endregion
            #endregion

            #region 页签切换

            ckb_advanced = FindInChild<UIToggle>("toggles/ckb_wing");
            go_advancedTips = NGUITools.FindChild(ckb_advanced.gameObject, "hhhd");
            ckb_appearance = FindInChild<UIToggle>("toggles/ckb_appearance");
            go_apperanceTips = NGUITools.FindChild(ckb_appearance.gameObject, "hhhd");
            ckb_equip = FindInChild<UIToggle>("toggles/ckb_equip");

            // All three top tabs share OnStateChange, which acts only on the tab that turns on.
            ckb_equip.onStateChange = ckb_appearance.onStateChange = ckb_advanced.onStateChange = OnStateChange;

            // The equipment and appearance sub-views take their objects from this prefab, so they
            // live inside this view.
            Singleton<WingEquipmentView>.Instance.gameObject = FindChild("equip");
            Singleton<WingApperanceView>.Instance.gameObject = FindChild("appearance");
            #endregion
        }

        #region updateUI
        /// <summary>
        /// 更新装备
        /// </summary>
        private void UpdateWingEquip()
        {
            // Rebuilds the four slots from winginfo.wingEquips; reads wingnow through the flag
            // handler, so WingNow has to have run.
            for (int i = 0; i < EquipList.Count; i++)
            {
                ItemContainer ic = EquipList[i];
                byte pos = (byte)(i + 1);
                // Matching is by position i + 1, so slot 0 shows the piece whose pos is 1.
                PCustomDataType.PGoods wingEquip = winginfo.wingEquips.Find(o => o.pos == i + 1);

                ic.name = i.ToString();
                ic.SetActive(true);
                ic.setGoods(wingEquip != null ? wingEquip.goodsId : 0, 0);
                // Bind state is reset so no bind mark is shown on the slot.
                ic.isBind = 0;
                if (wingEquip != null)
                {
                    ic.GoodsInfo.id = wingEquip.id;
                }
                ic.updateGoodsSprite();

                // Each slot's red dot shows when the bag holds wing equipment for that position.
                Button btnFlag = ic.FindInChild<Button>("flag");
                //#hhhd
                ic.FindChild("hhhd").SetActive_EX(Singleton<GoodsMode>.Instance.HasWingEquipInBag(pos));

                // A filled slot opens a read-only equipment tip; an empty one is disabled and
                // shows its flag button instead.
                if (wingEquip != null)
                {
                    ic.onClick = o =>
                    {
                        Singleton<OtherEquipTipsView>.Instance.OpenView(ic.GoodsInfo, EquiptTipsState.NoBtns);
                    };
                    ic.isEnabled = true;
                    btnFlag.gameObject.SetActive_EX(false);
                }
                else
                {
                    ic.GoodsInfo = null;
                    ic.onClick = null;
                    ic.isEnabled = false;
                    //#flag
                    btnFlag.gameObject.SetActive_EX(true);
                    btnFlag.onClick = o =>
                    {
                        // The level check comes first, so below needLvl the guide opens even when
                        // matching equipment sits in the bag.
                        if (wingnow.level < needLvl)
                        {
                            Singleton<GoodsGuideToGetView>.Instance.OpenTheView(100050);
                            return;
                        }
                        else if (Singleton<GoodsMode>.Instance.HasWingEquipInBag(pos))
                        {
                            ShowEquipBag(pos);
                        }
                        else
                        {
                            Singleton<GoodsGuideToGetView>.Instance.OpenTheView(100050);
                        }
                    };
                }
                ic.spriteIcon.MakePixelPerfect();
                // An empty slot ends with no sprite name so no icon is left from an earlier fill.
                if (wingEquip == null)
                {
                    ic.spriteIcon.spriteName = string.Empty;
                }
            }
        }

        /// <summary>
        /// 装备栏
        /// </summary>
        /// <param name="pos"></param>
        private void ShowEquipBag(byte pos)
        {
            // Lists bag equipment for position pos that GoodsMode returns for winginfo.grade,
            // reusing grid children and creating more when the list is longer.
            go_bag.SetActive_EX(true);
            ExtendUtils._Reset_(sv_bag);
            List<PCustomDataType.PGoods> pglist = Singleton<GoodsMode>.Instance.GetWingEquip(pos, winginfo.grade);
            int i = 0;
            if (pglist != null)
            {
                foreach (PCustomDataType.PGoods pgoods in pglist)
                {
                    Transform t = null;
                    if (i < grid_bag.transform.childCount)
                    {
                        t = grid_bag.transform.GetChild(i);
                        t.gameObject.SetActive_EX(true);
                    }
                    else
                    {
                        // New cells are 96 by 96 widgets at depth 1000 with UIDragScrollView, so
                        // dragging on an item scrolls the list.
                        GameObject go = new GameObject();
                        t = go.transform;
                        UtilsHelper.AddChild(grid_bag.transform, t, true);
                        UIWidget _widget = go.AddComponent<UIWidget>();
                        _widget.depth = 1000;
                        _widget.width = 96;
                        _widget.height = 96;
                        go.AddMissingComponent<UIDragScrollView>();
                    }
                    ItemContainer ic = t.gameObject.AddMissingComponent<ItemContainer>();
                    ic.initContainer();
                    ic.setGoods(pgoods.goodsId, pgoods.id);
                    ic.SetBind(0);
                    ic.updateGoodsSprite();
                    ic.transform.localScale = Vector3.one * 0.9f;

                    ic.onClick += OnEquipSelect;

                    // The first item is selected at once, so pressing equip right away acts on it.
                    if (i == 0)
                    {
                        OnEquipSelect(ic.gameObject);
                    }
                    i++;
                }
            }
            // Hides leftover children from the end down to index i; with 6 children and 2 items,
            // children 5, 4, 3 and 2 are hidden.
            for (int j = grid_bag.transform.childCount; i < j; j--)
            {
                grid_bag.transform.GetChild(j - 1).gameObject.SetActive_EX(false);
            }
            grid_bag.Reposition();
            // With more than four items the list moves right by (i - 4) * 0.5 * cellWidth; 6 items
            // with a cell width of 100 give 100 units.
            if (i > 4)
            {
                ExtendUtils._MoveTo(sv_bag, (i - 4) * 0.5f * grid_bag.cellWidth * Vector3.right, 8);
            }
        }

        /// <summary>
        /// 选中装备栏装备
        /// </summary>
        private void OnEquipSelect(GameObject go)
        {
            // Moves the selection frame under the clicked item and remembers its goods record.
            UtilsHelper.AddChild(go.transform, go_goodsMark.transform, true);
            selePgoods = go.GetComponent<ItemContainer>().GoodsInfo;
        }

        /// <summary>
        /// 关闭背包
        /// </summary>
        private void CloseBag()
        {
            // Runs both after equipping and when the view closes, so no selection carries into the
            // next opening.
            selePgoods = null;
            UtilsHelper.AddChild(go_markRoot.transform, go_goodsMark.transform, false);
            go_bag.SetActive_EX(false);
        }

        /// <summary>
        /// 穿戴装备
        /// </summary>
        private void OnEuipBtnClick(GameObject go)
        {
            // GetGoodsInPos is compared by reference with the selection, so the request goes out
            // only while GoodsMode still holds that same goods object for its id.
            if (selePgoods != null && Singleton<GoodsMode>.Instance.GetGoodsInPos(selePgoods.id) == selePgoods)
            {
                // request10 carries 0 and the goods id; the slot updates when the equipment change
                // event comes back.
                Singleton<WingControl>.Instance.request10(0, selePgoods.id);
            }
            CloseBag();
        }

        /// <summary>
        /// 更新需求等级信息
        /// </summary>
        public void UpdateWingEquipInfo()
        {
            for (int i = 0; i < EquipList.Count; i++)
            {
                // Every slot's NeedLvl marker follows the same level check as the flag button.
                NGUITools.FindChild(EquipList[i].gameObject, "NeedLvl").SetActive(wingnow.level < needLvl);
            }
        }

        /// <summary>
        /// 刷新红点
        /// </summary>
        private void UpdateTips()
        {
            // The item tab dot is on when either item check passes; each item's own dot follows
            // its own check.
            tog_itemTips.SetActive(Singleton<WingMode>.Instance.CheckAptitudeTips() || (Singleton<WingMode>.Instance.CheckGrowupTips()));
            tog_item1Tips.SetActive(Singleton<WingMode>.Instance.CheckAptitudeTips());
            tog_item2Tips.SetActive(Singleton<WingMode>.Instance.CheckGrowupTips());
            // The advancement tab dot joins three WingMode checks: advance, item use and
            // equipment.
            go_advancedTips.SetActive(Singleton<WingMode>.Instance.checkAdvancedRedTips() || Singleton<WingMode>.Instance.checkUseItem() || Singleton<WingMode>.Instance.checkEquipRedTips());
            go_apperanceTips.SetActive(Singleton<WingMode>.Instance.CheckApperanceTips());
            // up_hhhd uses the local material check in UpdateUpTips.
            NGUITools.SetActive(up_hhhd, UpdateUpTips());
        }
        #endregion

        /// <summary>
        /// Reacts only to a toggle turning on, so the panel pair is set once per switch.
        /// </summary>
        private void OnStateChangeRight(bool s)
        {
            if (s == true)
            {
                if (UIToggle.current == tog_arr)
                {
                    Obj_new.SetActive(true);
                    Obj_item.SetActive(false);
                }
                else if (UIToggle.current == tog_item)
                {
                    Obj_new.SetActive(false);
                    Obj_item.SetActive(true);
                }
            }
        }
        /// <summary>
        /// Sets Select and UseId for the chosen item, then redraws the item rows and item counts.
        /// </summary>
        private void OnStateChangeItem(bool s)
        {
            if (s == true)
            {
                if (UIToggle.current == tog_item1)
                {
                    Select = 1;
                    UseId = 100302;
                }
                else if (UIToggle.current == tog_item2)
                {
                    Select = 2;
                    UseId = 100303;
                }
                ItemSAttr();
                UpdateitemUseInfo();
            }
        }

        /// <summary>
        /// Shows the panel for the tab that turned on and closes the others; the appearance view
        /// gets subType.
        /// </summary>
        private void OnStateChange(bool b)
        {
            if (b)
            {
                if (UIToggle.current == ckb_advanced)
                {
                    Singleton<WingEquipmentView>.Instance.CloseView();
                    Singleton<WingApperanceView>.Instance.CloseView();
                    advanceGo.SetActive(true);
                    // Going back to the advancement tab may switch the right side to the item tab
                    // again.
                    UpdateSubType();
                }
                else if (UIToggle.current == ckb_appearance)
                {
                    Singleton<WingApperanceView>.Instance.OpenView(subType);
                    advanceGo.SetActive(false);
                    Singleton<WingEquipmentView>.Instance.CloseView();
                }
                else if (UIToggle.current == ckb_equip)
                {
                    Singleton<WingEquipmentView>.Instance.OpenView();
                    Singleton<WingApperanceView>.Instance.CloseView();
                    advanceGo.SetActive(false);
                }
            }
        }

        /// <summary>
        /// True when grade is below 6, a growth row exists, the wing is not at max and the bag
        /// holds at least goods[1] of goods[0]; goods {X, 5} with 7 in the bag gives true.
        /// </summary>
        private bool UpdateUpTips()
        {
            if (Singleton<WingMode>.Instance.winginfo.grade >= 6)
                return false;
            if (WingMode.CurSysGrow == null)
                return false;

            if (Singleton<WingMode>.Instance.IsMax)
                return false;

            int[] needs = WingMode.CurSysGrow.goods;
            SysItemVo Svo = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)needs[0]);
            uint count = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)Svo.id);
            return needs[1] <= count;
        }

        /// <summary>
        /// Stores the tab and sub-mode before base.OpenView, because the opening hooks read them.
        /// </summary>
        public void OpenView(WingViewType _subViewType = WingViewType.Wing, int subType = 1)
        {
            subViewType = _subViewType;
            this.subType = subType;
            base.OpenView();
        }

        /// <summary>
        /// With subType 2 the item tab is switched on after 0.05 seconds instead of right away.
        /// </summary>
        private void UpdateSubType()
        {
            if (subType == 2) vp_Timer.In(0.05f, () => { tog_item.ForceSetValueTrue(); });
        }

        /// <summary>
        /// Wing and Equip tabs are set at once; Appearance is set through a zero-delay timer.
        /// </summary>
        private void OpenViewHelper()
        {
            switch (subViewType)
            {
                case WingViewType.Wing:
                    ckb_advanced.ForceSetValueTrue();
                    break;
                case WingViewType.Equip:
                    ckb_equip.ForceSetValueTrue();
                    break;
                case WingViewType.Appearance:
                    vp_Timer.In(0f, () => { ckb_appearance.ForceSetValueTrue(); });
                    break;
            }
        }

        /// <summary>
        /// Runs on every open: hides the bag, asks for wing data, records the worn wing, rebuilds
        /// the model and selects the tab.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            go_bag.SetActive_EX(false);
            Singleton<WingControl>.Instance.request1();
            curSeclectGoodsId = MeVo.instance.WingId;
            loadRoleMode();
            OpenViewHelper();
            // Effect objects survive closing, so each is loaded only while its field is empty.
            if (!Effect)
            {
                AssetManager.Instance.LoadAsset<GameObject>("Effect/UI/10457.assetbundle", delegate(GameObject obj)
                {
                    if (obj != null && lab_zhanli != null)
                    {
                        obj.name = "effect";
                        Effect = NGUITools.AddChild(lab_zhanli.transform.parent.gameObject, obj);
                        // EffectDepth ties the effect's layer to the power label so it draws in
                        // step with that widget.
                        EffectDepth ed = NGUITools.AddMissingComponent<EffectDepth>(Effect);
                        ed.AddLayer(lab_zhanli, "NGUI", false, 1, false);
                    }
                }, null);
            }

            if (!Effect1)
            {
                // Effect1 is parented under effectWidget with identity transform, set to loop, and
                // then the tween cycle starts.
                EffectMgr.Instance.CreateUIEffect("10301", Vector3.zero, null, true, delegate(GameObject child)
                {
                    if (child != null && effectWidget != null)
                    {
                        child.name = "effect1";
                        Effect1 = child;
                        Effect1.transform.parent = effectWidget.transform;
                        Effect1.transform.localPosition = Vector3.zero;
                        Effect1.transform.localScale = Vector3.one;
                        Effect1.SetActive(true);
                        NGUITools.FindInChild<EffectControler>(child, null).SetLoop(true);
                        EffectDepth ed = NGUITools.AddMissingComponent<EffectDepth>(Effect1);
                        ed.AddLayer(effectWidget.gameObject.GetComponent<UIWidget>(), "Viewport", true, 1, false);
                        showEffect();
                    }
                }, false, false, false, Priority.UIObj);
            }
        }

        /// <summary>
        /// Reads interval and duration from misc record 1063, num[0][0] and num[0][1], and starts
        /// the tween.
        /// </summary>
        private void showEffect()
        {
            SysMiscClient misc = BaseDataMgr.instance.GetDataById<SysMiscClient>(1063);
            effectInterval = misc.num[0][0];
            effectTime = misc.num[0][1];
            effectWidget.duration = effectTime;
            effectWidget.Begin();

            // The finish handler is added only when the list is empty, so reopenings do not stack
            // handlers.
            if (effectWidget.onFinished.Count == 0)
            {
                EventDelegate.Add(effectWidget.onFinished, delegate()
                {

                    finish();
                });
            }
        }

        /// <summary>
        /// Hides the widget, then after effectInterval seconds replays the tween if the view is
        /// still open, which repeats the cycle.
        /// </summary>
        private void finish()
        {
            effectWidget.gameObject.SetActive(false);
            vp_Timer.In(effectInterval, delegate()
            { 
                if (IsOpened)
                {
                    effectWidget.Begin();
                    effectWidget.gameObject.SetActive(true);
                }
            });
        }

        /// <summary>
        /// Shows WingMode's power value; called after both attribute refreshes.
        /// </summary>
        private void UpdatePowerInfo()
        {
            lab_zhanli.text = Singleton<WingMode>.Instance.GetZhanli().ToString();
        }

        /// <summary>
        /// Drops the bag selection, disposes the model and closes both sub-views before the base
        /// close.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            CloseBag();
            if (RoleModel != null)
            {
                RoleModel.Dispose();
                RoleModel = null;
            }
            Singleton<WingEquipmentView>.Instance.CloseView();
            Singleton<WingApperanceView>.Instance.CloseView();
        }

        /// <summary>
        /// Both models report through DataUpdated; CancelUpdateHandler removes the same handlers.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<WingMode>.Instance.dataUpdated += DataUpdated;
            Singleton<GoodsMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<WingMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<GoodsMode>.Instance.dataUpdated -= DataUpdated;
        }

        /// <summary>
        /// Dispatches by sender and update code; each branch reruns only the refreshes that code
        /// affects.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<WingMode>.Instance)
            {
                // Full refresh: WingNow first, since the other calls read the winginfo and wingnow
                // it sets.
                if (code == Singleton<WingMode>.Instance.UPDATE_CODE_1)
                {
                    WingNow();
                    UpdateWingEquipInfo();
                    UpdateWingEquip();
                    UpdateitemUseInfo(true);
                    UpdateTips();
                }
                else if (code == Singleton<WingMode>.Instance.UPDATE_CODE_2)  //进阶提示
                {
                    // During auto-advance each reply triggers the next attempt; otherwise a grade
                    // change asks for full wing data.
                    if (atuojj)
                    {
                        OnATJJClick(null);
                    }
                    else
                    {
                        if (Singleton<WingMode>.Instance.jinjiemsg.grade != jinjiechenggong && Singleton<WingMode>.Instance.jinjiemsg.grade != 0)
                        {
                            Singleton<WingControl>.Instance.request1();
                        }
                    }
                    // A changed star count plays the star effect on the newest star and redraws
                    // attributes.
                    if (oldStar != Singleton<WingMode>.Instance.jinjiemsg.star)
                    {
                        ShowStarEffect((byte)Singleton<WingMode>.Instance.jinjiemsg.star);
                        WingAttr();
                    }
                    // The experience bar is animated, and the stars and material count follow the
                    // reply.
                    ZfValue(true);
                    UpdateStar((int)Singleton<WingMode>.Instance.jinjiemsg.star);
                    UpdateGoodsNum();
                }
                else if (code == Singleton<WingMode>.Instance.UPDATE_CODE_3) //刷新属性
                {
                    // After item use the item rows and counts are redrawn and full wing data is
                    // requested again.
                    ItemSAttr();
                    UpdateitemUseInfo();
                    Singleton<WingControl>.Instance.request1();
                }
                else if (code == Singleton<WingMode>.Instance.UPDATE_CODE_4) //刷新属性
                {
                    ItemSAttr();
                    UpdateitemUseInfo();
                    Singleton<WingControl>.Instance.request1();

                }
                else if (code == Singleton<WingMode>.Instance.UPDATE_CODE_8) //刷新进阶石数量
                {
                    // Only the material count changes.
                    UpdateGoodsNum();
                }
                else if (code == Singleton<WingMode>.Instance.UPDATE_CODE_9) //刷新使用
                {
                    // A different worn wing needs a new model and fresh display data.
                    loadRoleMode();
                    WingNow();
                }
                else if (code == Singleton<WingMode>.Instance.UPDATE_CODE_10) //刷新装备更换
                {
                    // Equipment change: slots and red dots are redrawn.
                    UpdateWingEquip();
                    UpdateTips();
                }
                else if (code == Singleton<WingMode>.Instance.UPDATE_CODE_13)
                {
                    UpdateTips();
                }
            }
            else if (sender == Singleton<GoodsMode>.Instance)
            {
                // A bag change updates dots, material count, item rows and both item counts.
                if (code == Singleton<GoodsMode>.Instance.UPDATE_GOODS)
                {
                    UpdateTips();
                    UpdateGoodsNum();
                    ItemSAttr();
                    UpdateitemUseInfo(true);
                }
            }
        }

        /// <summary>
        /// Stars with index below star get icon_xingxing_01, the rest icon_xingxing_02; star 3
        /// fills the first three.
        /// </summary>
        private void UpdateStar(int star)
        {
            oldStar = star;
            // At MaxGrade the star sprites are hidden; the loop below still sets their names.
            if (winginfo.grade == MaxGrade)
            {
                for (int i = 0; i < stars.Length; i++)
                {
                    NGUITools.SetActive(stars[i], false);
                }
            }
            for (int i = 0; i < stars.Length; i++)
            {
                if (i < star)
                {
                    stars[i].spriteName = "icon_xingxing_01";
                }
                else
                {
                    stars[i].spriteName = "icon_xingxing_02";
                }
            }
        }
        /// <summary>
        /// Plays the star effect at the position of star newStar - 1; star 0 plays nothing.
        /// </summary>
        private void ShowStarEffect(byte newStar)
        {
            int index = newStar;

            if (index > 0)
            {
                EffectMgr.Instance.CreateUIEffect("30063", stars[index - 1].transform.position, null, true, null, false, false, true, Priority.UIObj);
            }
        }
        /// <summary>
        /// 更新进阶需要物品数量
        /// </summary>
        private void UpdateGoodsNum()
        {
            // Shows icon, frame and count/need for wingnow.goods; skipped at MaxGrade.
            if (winginfo.grade != MaxGrade)
            {
                uint count = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)wingnow.goods[0]);
                SysItemVo Svo = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)wingnow.goods[0]);
                spr_useicon.SetItemIcon(Svo.icon);
                spr_useBg.spriteName = UIUtils.getItemFrameBorder(Svo.color);
                spr_useFloor.spriteName = UIUtils.getItemFrameBg(Svo.color);
                useName.text = Svo.name;
                // The count turns red when the bag holds fewer than goods[1], such as 2/5.
                if (count < wingnow.goods[1])
                {
                    usetext.text = ColorConst.RedText(count + "/" + wingnow.goods[1]);
                }
                else
                {
                    usetext.text = ColorConst.Color1Text(count + "/" + wingnow.goods[1]);
                }
            }
        }

        /// <summary>
        /// 更改显示
        /// </summary>
        private void WingNow()
        {
            // Replaces winginfo and wingnow with WingMode's current values and redraws the whole
            // advancement panel.
            winginfo = Singleton<WingMode>.Instance.winginfo;
            // The gift button shows only while that gift is unbought, the server has been open at
            // most 7 days and the grade is below 4.
            btn_buyGiftWing.SetActive(!Singleton<NewServerActivityMode>.Instance.IsBuyedWithGiftType((byte)NewServerActivityMode.NewServerActivityGiftType.NewServerActivityGiftTypeWingLvlGift) && Singleton<LoginMode>.Instance.serverOpenedDay <= 7 && winginfo.grade < 4);
            wingnow = WingMode.CurSysGrow;

            // At the cap the advance buttons and material display give way to max.
            if (Singleton<WingMode>.Instance.IsMax)
            {
                btn_up.SetActive(false);
                btn_autoup.SetActive(false);
                use.SetActive(false);
                max.SetActive(true);
            }

            // With no wing worn the name area is blank and btn_none is shown.
            if (MeVo.instance.WingId == 0)
            {
                wingjieshu.text = string.Empty;
                wingName.text = string.Empty;
                spr_nameBg.SetActive(false);
                btn_none.SetActive(true);
            }
            else
            {
                btn_none.SetActive(false);
                spr_nameBg.SetActive(true);
                wingVo = BaseDataMgr.instance.GetDataById<SysWingVo>(MeVo.instance.WingId);
                // The wing name is split on '·': arr[0] goes to the stage label and arr[1] to the
                // name label, so the name needs at least one separator.
                string[] arr = wingVo.name.Split(new char[] { '·' });

                wingjieshu.text = arr[0];
                wingName.text = arr[1];
                string tempStr = String.Empty;
                // Quality 1 or 2 gives pinzhi_b, 3 pinzhi_p, 4 pinzhi_o, and 5, 6 or any other
                // value pinzhi_r.
                switch (wingVo.qlty)
                {
                    case 1:
                    case 2:
                        tempStr = "pinzhi_b";
                        break;
                    case 3:
                        tempStr = "pinzhi_p";
                        break;
                    case 4:
                        tempStr = "pinzhi_o";
                        break;
                    case 5:
                    case 6:
                        tempStr = "pinzhi_r";
                        break;
                    default:
                        tempStr = "pinzhi_r";
                        break;

                }
                OrderBg.spriteName = tempStr;
            }
            // shuju has to come before WingAttr, which reads the bonus tables it builds.
            shuju();
            WingAttr();
            UpdateGoodsNum();
            ItemSAttr();
            // Compares with the grade from the previous call before jinjiechenggong is overwritten
            // below.
            if (jinjiechenggong != winginfo.grade && jinjiechenggong != 0)
            {
                wingIdList = Singleton<WingMode>.Instance.WingAdvancedIdList;
            }
            foreach (UISprite var in attrgridsprites)
            {
                NGUITools.SetActive(var, false);
            }
            jinjiechenggong = winginfo.grade;
            UpdateTips();

            // At MaxGrade the advance widgets are swapped for none; otherwise the bar and stars
            // are drawn.
            if (winginfo.grade == MaxGrade)
            {
                none.SetActive(true);
                advance.SetActive(false);
            }
            else
            {
                ZfValue();
            }

        }

        /// <summary>
        /// Parses the attr strings of the talent item and of item 100303 into [property id, value
        /// per point] rows for WingAttr.
        /// </summary>
        private void shuju()
        {
            SysItemVo zjvo = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)wingnow.aptitude_max[0]);

            goodszizhiindex = StringUtils.GetArrayStringToInt2(zjvo.attr);
            SysItemVo zzmxvo = BaseDataMgr.instance.GetDataById<SysItemVo>(100303);//造化玉牒
            goodsgrowindex = StringUtils.GetArrayStringToInt2(zzmxvo.attr);

        }

        /// <summary>
        /// Writes one row per property from WingMode.GetItemSAttr: current value in num and per-use
        /// gain in add.
        /// </summary>
        private void ItemSAttr()
        {

            Dictionary<int, ItemSAttr> dic = Singleton<WingMode>.Instance.GetItemSAttr();
            // Row 0 is the template; missing rows are cloned from it and named by index.
            GameObject oldgo = itemattrgrid.FindChild("0");
            int i = 0;
            int specialnum = 0;
            foreach (KeyValuePair<int, ItemSAttr> kvp in dic)
            {
                // Special properties come in pairs that share a row: the first writes it, the
                // second appends " - value".
                if (PlayerConst.IsSpecialPro((uint)kvp.Key))
                {
                    specialnum++;
                }
                
                GameObject go = itemattrgrid.FindChild(i.ToString());
                if (go == null)
                {
                    go = NGUITools.AddChild(itemattrgrid.gameObject, oldgo);
                    go.name = i.ToString();
                }
                // With keys A, special min, special max, B the rows become 0: A, 1: min - max, 2:
                // B.
                if (specialnum == 2)
                {
                    UILabel numLabel = NGUITools.FindInChild<UILabel>(go, "num");
                    numLabel.text += " - " + kvp.Value.value.ToString();
                    if (Select == 1)
                    {
                        UILabel addLabel = NGUITools.FindInChild<UILabel>(go, "add");
                        addLabel.text +=" - " + kvp.Value.pkv[0].val.ToString();
                    }
                    else
                    {
                        UILabel addLabel = NGUITools.FindInChild<UILabel>(go, "add");
                        addLabel.text += " - " + kvp.Value.pkv[1].val.ToString();
                    }
                    
                }
                else
                {
                    // Row backgrounds alternate by index, and rows are placed 45 units apart, so
                    // row 2 sits at y -90.
                    go.GetComponent<UISprite>().spriteName = ((i % 2) == 0) ? "wenzi_diban4" : "wenzi_diban2";
                    NGUITools.FindInChild<UILabel>(go, "name").text = PlayerConst.getPropertyNameById((PropertyConst)kvp.Key);
                    NGUITools.FindInChild<UILabel>(go, "num").text = kvp.Value.value.ToString();
                    if (Select == 1)
                    {
                        NGUITools.FindInChild<UILabel>(go, "add").text = kvp.Value.pkv[0].val.ToString();
                    }
                    else
                    {
                        NGUITools.FindInChild<UILabel>(go, "add").text = kvp.Value.pkv[1].val.ToString();
                    }
                    go.transform.localPosition = new Vector3(0, i * -30 * 1.5f, 0);
                }
                // The row index does not advance after the first of a pair, so the second appends
                // to that row; the pair counter then resets.
                if (specialnum != 1)
                {
                    i++;
                    if (specialnum == 2)
                    {
                        specialnum = 0;
                    }
                }
               
                
            }
            UpdatePowerInfo();
        }

        private void UpdateitemUseInfo(bool UpdateAll = false)
        {
            UpItemInfo(UpdateAll);
        }
        /// <summary>
        /// Refreshes the bag count of the item in UseId, or of both items when UpdateAll is set.
        /// </summary>
        private void UpItemInfo(bool UpdateAll)
        {
            if (UseId == 100302 || UpdateAll)
            {
                uint count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100302);
                itemCount1.text = count.ToString();
                aptitudeItem.setItemCount(count, true);
                aptitudeItem.updateGoodsSprite();
            }
            if (UseId == 100303 || UpdateAll)
            {
                uint count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100303);
                itemCount2.text = count.ToString();
                growupItem.setItemCount(count, true);
                growupItem.updateGoodsSprite();
            }
            
        }
        /// <summary>
        /// 资质丹，造化玉
        /// </summary>
        /// <param name="go"></param>
        private void onUseClicked(GameObject go)
        {
            // Uses as many of UseId as fit under its cap, shows the full-cap message at the cap,
            // and opens the guide when none are in the bag.
            uint itemcount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(UseId);
            uint toNum = 0;
            PCustomDataType.PGoods itemgoods = Singleton<GoodsMode>.Instance.GetPGoodsByGoodsId(UseId);
            if (itemcount > 0)
            {
                bool isMaxNum = false;
                if (UseId == 100302)
                {
                    isMaxNum = Singleton<WingMode>.Instance.winginfo.talent >= wingnow.aptitude_max[1];
                    if (!isMaxNum)
                    {
                        // Takes the smaller of the room left and the bag count; cap 50, talent 45
                        // and 8 in the bag give 5.
                        toNum = wingnow.aptitude_max[1] - Singleton<WingMode>.Instance.winginfo.talent >= itemcount ? itemcount : (uint)(wingnow.aptitude_max[1] - Singleton<WingMode>.Instance.winginfo.talent);

                    }
                }
                else
                {
                    isMaxNum = Singleton<WingMode>.Instance.winginfo.grow >= Singleton<WingMode>.Instance.GetMaxCZ();
                    if (!isMaxNum)
                    {
                        // Growth works the same with GetMaxCZ() as the cap; cap 20, grow 18 and 1
                        // in the bag give 1.
                        toNum = Singleton<WingMode>.Instance.GetMaxCZ() - Singleton<WingMode>.Instance.winginfo.grow >= itemcount ? itemcount : (uint)(Singleton<WingMode>.Instance.GetMaxCZ() - Singleton<WingMode>.Instance.winginfo.grow);

                    }
                }
                if (isMaxNum)
                {
                    MessageManager.Show(LanguageManager.GetWord("ZizhitipsView_200"), MessageManager.ShowType.NORMAL);
                }
                else
                {
                    // Sends one request for toNum uses of the bag entry and shows the waiting view
                    // over Btn_Use.
                    Singleton<GoodsControl>.Instance.UseGoodsMany(itemgoods.id, (ushort)toNum);
                    Singleton<WaitingView>.Instance.DelayOpenView(Btn_Use);
                }
            }
            else
            {
                Singleton<GoodsGuideToGetView>.Instance.OpenTheView(UseId);
            }
        }

        /// <summary>
        /// 刷新属性
        /// </summary>     
        private void WingAttr()
        {
            // Current attributes for winginfo.grade and star, with growth and talent bonuses
            // added, and next-step deltas in green.
            List<PCustomDataType.PKeyValue> attrs = Singleton<WingMode>.Instance.GetWingGrowAttrs(winginfo.grade, winginfo.star);
            // Next-step values come from star + 1, else star 0 of the next grade, else a copy of
            // the current values, so at the last step every delta is zero.
            List<PCustomDataType.PKeyValue> addValue = Singleton<WingMode>.Instance.GetWingGrowAttrs(winginfo.grade, (byte)(winginfo.star + 1));
            if (addValue == null) addValue = Singleton<WingMode>.Instance.GetWingGrowAttrs((byte)(winginfo.grade + 1), 0);
            if (addValue == null) addValue = attrs.ConvertAll(o => new PCustomDataType.PKeyValue { key = o.key, val = o.val });

            #region bg
            // addValue is turned in place into deltas: attack 100 now and 120 next becomes +20.
            for (int i = 0; i < addValue.Count; i++)
            {
                PCustomDataType.PKeyValue preKV = attrs.Find(o => o.key == addValue[i].key);
                if (preKV != null)
                {
                    addValue[i].val -= preKV.val;
                }
            }
            #endregion

            #region 成长加成
            for (int i = 0; i < goodsgrowindex.Length; i++)
            {
                PCustomDataType.PKeyValue pvk = attrs.Find(o => o.key == goodsgrowindex[i][0]);
                if (pvk != null)
                {
                    // Growth adds grow times the per-point value; grow 3 and 10 per point add 30.
                    pvk.val += winginfo.grow * (uint)goodsgrowindex[i][1];
                }
                else
                {
                    pvk = new PCustomDataType.PKeyValue();
                    pvk.key = (uint)goodsgrowindex[i][0];
                    pvk.val = winginfo.grow * (uint)goodsgrowindex[i][1];
                    // A bonus for a property not in the list is added only when it is non-zero.
                    if (pvk.val != 0)
                    {
                        attrs.Add(pvk);
                    }
                }
            }
            #endregion
            #region 品阶加成
            foreach (int[] item in goodszizhiindex)
            {
                PCustomDataType.PKeyValue pvk = attrs.Find(i => i.key == item[0]);
                if (pvk != null)
                {
                    // Talent bonus is talent times the per-point value, added in the same way.
                    pvk.val += (uint)(winginfo.talent * item[1]);
                }
                else
                {
                    pvk = new PCustomDataType.PKeyValue();
                    pvk.key = (uint)item[0];
                    pvk.val = (uint)(winginfo.talent * item[1]);
                    if (pvk.val != 0)
                    {
                        attrs.Add(pvk);
                    }
                }
            }
            #endregion

            // Colour codes in the strings are NGUI markup for the current value and for the green
            // delta.
            String textvalue = "[402d27]";

            bool isNext = false;
            // Each current property fills row i; a property with a delta shows value(+delta)
            // except at MaxGrade.
            for (int i = 0; i < attrs.Count; i++)
            {
                if (i >= attrs.Count)
                    break;
                attrnames[i].text = PlayerConst.getPropertyNameById((PropertyConst)attrs[i].key) + "：";
                for (int j = 0; j < addValue.Count; j++)
                {
                    if (addValue[j].key == attrs[i].key)
                    {
                        if (VoUtils.IsPercent((PropertyConst)attrs[i].key))
                        {
                            attrgridattrs[i].text = textvalue + VoUtils.GetAttr(attrs[i].val) + (winginfo.grade == MaxGrade ? string.Empty : "[00cc2d](+" + VoUtils.GetAttr(addValue[j].val) + ")");
                        }
                        else
                        {
                            attrgridattrs[i].text = textvalue + attrs[i].val + (winginfo.grade == MaxGrade ? string.Empty : "[00cc2d](+" + addValue[j].val + ")");
                        }
                        isNext = true;
                        break;
                    }
                }
                if (isNext == true)
                {
                    isNext = false;
                    continue;
                }
                // Without a matching delta only the current value is shown, with percent
                // properties formatted by VoUtils.GetAttr.
                if (VoUtils.IsPercent((PropertyConst)attrs[i].key))
                {
                    attrgridattrs[i].text = textvalue + VoUtils.GetAttr(attrs[i].val);
                }
                else
                {
                    attrgridattrs[i].text = textvalue + attrs[i].val;
                }
            }
            //  下一阶新增的属性，当前值显示为0
            for (int i = 0; i < addValue.Count; i++)
            {
                // Properties that only the next step has are shown as 0 with the full next value
                // as the gain.
                PCustomDataType.PKeyValue preKV = attrs.Find(o => o.key == addValue[i].key);
                if (preKV == null)
                {
                    if (i >= addValue.Count)
                        break;
                    // Special properties show 0-0 and a range built from the matching pair in
                    // addValue.
                    if (PlayerConst.IsSpecialPro(addValue[i].key))
                    {
                        attrnames[i].text = PlayerConst.getPropertyNameById((PropertyConst)addValue[i].key, true) + "：";
                        attrgridattrs[i].text = textvalue + "0-0[00cc2d](+" + PlayerConst.GetSpecialPropertyByList(addValue[i], addValue) + ")";
                    }
                    else
                    {
                        attrnames[i].text = PlayerConst.getPropertyNameById((PropertyConst)addValue[i].key) + "：";
                        if (VoUtils.IsPercent((PropertyConst)addValue[i].key))
                        {
                            attrgridattrs[i].text = textvalue + "0[00cc2d](+" + VoUtils.GetAttr(addValue[i].val) + ")";
                        }
                        else
                        {
                            attrgridattrs[i].text = textvalue + "0[00cc2d](+" + addValue[i].val + ")";
                        }
                        // This loop stops after writing the first non-special property of this
                        // kind.
                        break;
                        
                    }
                }
            }
            // Row names beyond both lists are cleared so no earlier text stays.
            for (int i = 0; i < attrs.Count || i < attrnames.Count; i++)
            {
                if (i >= attrs.Count && i >= addValue.Count)
                {
                    attrnames[i].text = string.Empty;
                }
            }
            UpdatePowerInfo();
        }
        /// <summary>
        /// 阶数
        ///</summary>
       
        private void ZfValue(bool play = false)
        {
            // Draws stars and the experience bar for winginfo; play animates the bar instead of
            // setting it.
            starGrid.cellWidth = 45;
            UpdateStar(winginfo.star);

            // Fill is exp over the stage need: exp 30 and exp[1] 120 give 0.25 and the label
            // 30/120.
            float value = (float)winginfo.exp / wingnow.exp[1];
            lvl.text = wingnow.name;
            txt.text = winginfo.exp + "/" + wingnow.exp[1];
            if (play)
            {
                // SliderMove gets 1 when the star changed since the last call and 0 otherwise.
                sliderMove.SetSlider(value, winginfo.star == lastStar ? 0 : 1, 0.5f, txt);
            }
            else
            {
                slider.value = value;
            }
            lastStar = winginfo.star;
            // When WingMode's wingList is empty the material count is also refreshed here.
            int index = Singleton<WingMode>.Instance.wingList.Count;
            if (index > 0)
            {
                SysItemVo Svo = BaseDataMgr.instance.GetDataById<SysItemVo>(100303);
                int[][] data = StringUtils.GetArrayStringToInt2(Svo.other);
                for (int i = 0; i < data.Length; i++)
                {
                    if (data[i][0] > index)
                        break;
                    else
                        continue;
                }
            }
            else
            {
                UpdateGoodsNum();
            }
        }

        /// <summary>
        /// One advance: stops any auto run, then opens the guide when material is short or sends
        /// requset14.
        /// </summary>
        private void OnJJClick(GameObject obj)
        {
            OnStopClick(null);
            uint type_1_count = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)wingnow.goods[0]);
            if (type_1_count < wingnow.goods[1])
            {
                Singleton<GoodsGuideToGetView>.Instance.OpenTheView((uint)wingnow.goods[0]);
            }
            else
            {
                Singleton<WingControl>.Instance.requset14();
            }
        }

        /// <summary>
        /// 自动购买
        /// </summary>
        /// <param name="obj"></param>
        private void OnATJJClick(GameObject obj)
        {
            // Called by the button with its object and by DataUpdated with null to chain the next
            // attempt.
            uint type_1_count = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)wingnow.goods[0]);
            // Only a button press with short material and autobuy off opens the guide and stops
            // here.
            if (obj != null && type_1_count < wingnow.goods[1] && autobuy.value == false)
            {
                Singleton<GoodsGuideToGetView>.Instance.OpenTheView((uint)wingnow.goods[0]);
                return;
            }
            // When the last reply reached a new grade, the run stops and full wing data is
            // requested.
            if (Singleton<WingMode>.Instance.jinjiemsg != null && Singleton<WingMode>.Instance.jinjiemsg.grade != jinjiechenggong && Singleton<WingMode>.Instance.jinjiemsg.grade != 0)
            {
                OnStopClick(null);
                Singleton<WingControl>.Instance.request1();
                return;
            }
            if (type_1_count  < wingnow.goods[1])
            {                
                if (autobuy.value == true)
                {
                    // Short material with autobuy on asks to buy; confirming sends request2(true),
                    // cancelling stops the run.
                    ShowAutoBuyView((uint)wingnow.goods[0], "WingAdvanced", true,
                   () =>
                   {
                       Singleton<WingControl>.Instance.request2(true);
                   }, () =>
                   {
                       OnStopClick(null);
                   });
                }
                else
                {
                    OnStopClick(null);
                    Singleton<GoodsGuideToGetView>.Instance.OpenTheView((uint)wingnow.goods[0]);
                }
            }
            else
            {
                // Enough material: request2(false) advances without buying.
                Singleton<WingControl>.Instance.request2(false);
            }
        }

        public void OnStopClick(GameObject obj)
        {

        }

        /// <summary>
        /// 物品的一键购买
        /// </summary>
        /// <param name="confirmCommand"></param> 确认时要发送命令
        /// <param name="okFun"></param> 单选时点击“确认”的回调
        /// <param name="cancelFun"></param> 单选取消时的回调
        private void ShowAutoBuyView(uint itemId, string confirmCommand, bool useBindDiamond, ClickCallback okFun, ClickCallback cancelFun = null)
        {
            // Builds the purchase prompt from the item name and a mall price, looked up first with
            // 2 and then with 1.
            string itemName = BaseDataMgr.instance.GetDataById<SysItemVo>(itemId).name;
            PCustomDataType.PLimitGoods price = Singleton<MallMode>.Instance.GetPLimitgoods(2, itemId);
            if (price == null)
            {
                price = Singleton<MallMode>.Instance.GetPLimitgoods(1, itemId);
            }
            // The incoming useBindDiamond value is replaced: any bound diamonds pick the
            // MallMode_300 text, otherwise MallMode_200.
            useBindDiamond = MeVo.instance.bindingDiamond != 0;
            string content = null;
            if (useBindDiamond)
            {
                content = string.Format(LanguageManager.GetWord("MallMode_300"), itemName, price.price);
            }
            else  //使用元宝
            {
                content = string.Format(LanguageManager.GetWord("MallMode_200"), itemName, price.price);
            }
            // Shows a single-choice confirm with confirmCommand as its key and the given ok and
            // cancel callbacks.
            ConfirmMgr.Instance.ShowSelectOneAlert2(content, confirmCommand, okFun, LanguageManager.GetWord("ConfirmView.Ok"), cancelFun, LanguageManager.GetWord("ConfirmView.Cancel"));
        }


        #region 装备接口
        private void onEquipClick(GameObject go)
        {
            // Does nothing for a model with wing id 0; otherwise sends request9 with 0 in either
            // remaining case.
            if (RoleModel.GetVo().WingId == 0)
            {
                return;
            }
            if (RoleModel.GetVo().WingId == MeVo.instance.WingId)
            {
                Singleton<WingControl>.Instance.request9(0);
                return;
            }
            byte type = 0;
            Singleton<WingControl>.Instance.request9(type);
        }
        #endregion
        #region 模型
        private void loadRoleMode()
        {
            // Disposes the old model, then builds the worn wing or, with none worn, the default
            // shape WingModeId.
            if (RoleModel != null)
            {
                RoleModel.Dispose();
                RoleModel = null;
            }
            if (MeVo.instance.WingId == 0)
            {
                RoleModel = DisplayCreater.CreatWing(WingModeId, o =>
                {
                    //还未获取正式造型
                    //目前先将灵翼染色
                    if (o.body)
                    {
                        // The default shape is tinted mid grey (128/255 per channel) on its
                        // renderer 50029.
                        NGUITools.FindInChild<SkinnedMeshRenderer>(o.body, "50029").material.color = new Color(0.5019608f, 0.5019608f, 0.5019608f);
                    }
                });
            }
            else
            {
                RoleModel = DisplayCreater.CreatWing(MeVo.instance.WingId);
            }
            // Adds the model under modelContainer with modelSpin so the player can rotate it by
            // dragging.
            RoleModel.AddToUINode(modelContainer.transform, new Vector3(0, 0, 0), 150, 0, -1, modelSpin, 345);
            // The fixed rotation turns the wing to face the camera inside the UI node.
            RoleModel.transform.localRotation = Quaternion.Euler(new Vector3(0, 180, 270));
        }

        private void setEquipBtn()
        {
            if (RoleModel == null || RoleModel.GetVo() == null)
                return;

            uint curid = RoleModel.GetVo().WingId;


        }
        #endregion

        /// <summary>
        /// Disposes the model and clears the field; also called from Clear.
        /// </summary>
        public void destoryModel()
        {
            if (RoleModel != null)
            {
                RoleModel.Dispose();
                RoleModel = null;
            }
        }

        public override void CloseView()
        {
            // Hides the attribute sprites before the base close.
            foreach (UISprite var in attrgridsprites)
            {
                NGUITools.SetActive(var, false);
            }
            base.CloseView();
        }

        public override void Clear()
        {
            // The model is disposed before the base clean-up.
            destoryModel();
            base.Clear();
        }

        private void OnaptitudeClick(GameObject obj)
        {
            // Opens the talent tip with aptitude_max, the current talent and the wing tip type.
            Singleton<ZizhitipsView>.Instance.OpenView(wingnow.aptitude_max, Singleton<WingMode>.Instance.winginfo.talent, AdvancetipsView.Tipstype.Wing);
        }

        private void OngrowupClick(GameObject obj)
        {
            // The growth tip gets an array of item 100303, the growth cap and the current growth.
            int[] str = new int[] { 100303, Singleton<WingMode>.Instance.GetMaxCZ(), (int)Singleton<WingMode>.Instance.winginfo.grow };
            Singleton<GrowuptipsView>.Instance.OpenView(str, wingnow.aptitude_max[0], AdvancetipsView.Tipstype.Wing);
        }

        private void UpdateSkillEquip(UIGrid grid)
        {
            // Gives every grid child a container with no tip or bind mark that opens the equipment
            // tip on click.
            for (int i = 0; i < grid.transform.childCount; i++)
            {
                Transform t = grid.transform.GetChild(i);
                ItemContainer ic = t.gameObject.AddMissingComponent<ItemContainer>().initContainer();
                ic.setTipsActive(false);
                ic.SetBind(0);
                ic.updateGoodsSprite();
                ic.onClick = delegate(GameObject o)
                {
                    Singleton<OtherEquipTipsView>.Instance.OpenView();
                };
            }
        }

        public List<PCustomDataType.PGoods> GetEquip(byte pos)
        {
            // Returns GoodsMode's wing equipment list for position pos.
            List<PCustomDataType.PGoods> pglist = Singleton<GoodsMode>.Instance.GetEquipListByTypePos(GoodsConst.EquipType.WingEquip, pos);
            return pglist;
        }

        private void onItemRelease(GameObject go, object data)
        {
            Singleton<OtherEquipTipsView>.Instance.CloseView();
        }

        private void onItemRepeatePress(GameObject go, object data)
        {
            // Shows the read-only tip for the held item; null data shows nothing.
            if (data != null)
            {
                Singleton<OtherEquipTipsView>.Instance.OpenView((PCustomDataType.PGoods)data, EquiptTipsState.NoBtns);
            }
        }
    }
}
