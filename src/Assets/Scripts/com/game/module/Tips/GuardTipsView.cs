/*
 * Builds and shows a popup tip for a guard item. openViewByGoodsId stores the goods id, grow
 * level, popup rule, bag slot and click position, then opens the view. HandleAfterOpenView fills
 * the name, icon, base attributes, growth attributes, skill text, a 3D model and a list of sources
 * from table data. It reaches the guard record through the item's other field. When an OutPut
 * child exists, a clicked source may open a guide panel whose callback, OpenBuyItemView, reads the
 * pagetype and OutPutGoodsid set by that click. A tween slides the sources panel in and out, and
 * changeFinish blocks clicks until it ends.
 */
using Com.Game.Module.Guard;
using Com.Game.Module.Role;
using Com.Game.Module.Tips;
using com.game.data;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using com.game.vo;
using com.game.manager;
using com.game.utils;
using com.game.module.test;
using LitJson;
using Assets.Scripts.com.game.module.Role.Goods;
using com.game.Public.Message;
using com.game.module.map;
using Assets.Scripts.com.game.consts;
using PCustomDataType;
using com.game.module.Mall;
using com.game.module.Experience;
using Assets.Scripts.com.u3d.bases.display.character;
using com.u3d.bases.display.character;

namespace Assets.Scripts.com.game.module.Tips
{
    class GuardTipsView : BaseView<GuardTipsView>
    {
        override public string url
        {
            get { return "UI/Tips/GoodsTips/GuardTipsView.assetbundle"; }
        }
        public override bool IsAdaptive
        {
            get
            {
                return true;
            }
        }
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.HighLayer;
            }
        }

        private UILabel lblGoodsName;
        private Button btn_active;
        private ItemContainer goodsIcon;
        /// <summary>
        /// Item table id of the shown goods; set by openViewByGoodsId and read by
        /// HandleAfterOpenView and ShowModel.
        /// </summary>
        private uint currentGoodsId;
        /// <summary>
        /// Bag slot passed to UseGoods by the use button; 0 means no slot, so the button only
        /// closes the tip.
        /// </summary>
        private uint bagId;
        private UIPanel panel;
        private bool isShowUse_tips;
        /// <summary>
        /// Guard growth level; 0 hides the growth block and folds the level-0 growth attributes
        /// into the base attributes instead.
        /// </summary>
        private uint growLvl;
        private UITable table;
        private UIScrollView scrollView;
        /// <summary>
        /// Size of the bg sprite captured in Init and returned by GetPanelWidth/GetPanelHeight for
        /// tip placement.
        /// </summary>
        private float width;
        private float height;
        private GameObject ImageView;
        private Button btn_output;
        private GameObject outputNone;
        private UIGrid OutPutGrid;
        /// <summary>
        /// Hidden template row under the sources grid; ShowThisView clones it for each source and
        /// keeps it when clearing old rows.
        /// </summary>
        private GameObject OutPutMode;
        /// <summary>
        /// Goods id for the mall lookup; a click whose entry has OtherId 0 keeps the previous
        /// value.
        /// </summary>
        private uint OutPutGoodsid;
        private GameObject go_output;
        private TweenPosition outputView;
        private List<GuideSourceItemVO> voList = new List<GuideSourceItemVO>();
        private Button btn_OutPut;
        private GuarderDisplay guardMode;
        /// <summary>
        /// False while the sources tween is running; OnOutPut ignores clicks until showOutPutfinish
        /// sets it back.
        /// </summary>
        private bool changeFinish = true;
        private bool IsOutPutShow = false;
        /// <summary>
        /// Mall page type taken from the clicked entry's parm1, read later by OpenBuyItemView.
        /// </summary>
        private byte pagetype;

        /// <summary>
        /// Looks up the widgets once per view instance; all source-panel parts are wired only when
        /// an OutPut child exists, so layouts without it skip the source list entirely.
        /// </summary>
        override protected void Init()
        {
            panel = gameObject.GetComponent<UIPanel>();

            lblGoodsName = FindInChild<UILabel>("lab_name");

            GameObject itemObj = FindChild("item");
            goodsIcon = itemObj.AddMissingComponent<ItemContainer>();
            goodsIcon.initContainer();

            btn_active = FindInChild<Button>("btn_active");
            btn_active.onClick = OnActive;

            table = FindInChild<UITable>("panel/table");
            scrollView = FindInChild<UIScrollView>("panel");


            UISprite bg = FindInChild<UISprite>("bg");
            // Taken once from the background here, so later size changes of that sprite are not
            // reported by GetPanelWidth/GetPanelHeight.
            width = bg.width;
            height = bg.height;

            ImageView = FindChild("ImageView");

            btn_output = FindInChild<Button>("btn_OutPut");
            if (btn_output)
            {
                btn_output.onClick = OnOutPut;
            }
            go_output = FindChild("OutPut");
            if (go_output)
            {
                outputView = go_output.FindInChild<TweenPosition>("view");
            }
            if (go_output)
            {
                outputNone = outputView.gameObject.FindChild("none");
            }
            if (go_output)
            {
                OutPutGrid = outputView.gameObject.FindInChild<UIGrid>("sc_/Grid");
            }
            if (go_output)
            {
                OutPutMode = OutPutGrid.FindChild("0");
            }
            if (go_output)
            {
                // The template stays hidden so that only its clones appear in the grid.
                OutPutMode.SetActive(false);
            }
        }

        /// <summary>
        /// Disposes any model from an earlier open before creating a new one, so reopening does not
        /// stack models under the model node; it is scaled to 0.4 of its ScaleN and put on the
        /// TopUI layer.
        /// </summary>
        private void ShowModel(SysGuarder guardVo)
        {
            if (ImageView != null)
            {
                if (guardMode != null)
                {
                    guardMode.Dispose();
                }
                guardMode = DisplayCreater.CreateGuarder(guardVo.id);
                guardMode.AddToUINode(NGUITools.FindChild(ImageView, "model").transform, Vector3.zero, guardMode.ScaleN * 0.4f, 0, LayerMask.NameToLayer("TopUI"));
                SysItemVo sysItemVO = BaseDataMgr.instance.GetDataById<SysItemVo>(currentGoodsId);
                NGUITools.FindInChild<UILabel>(ImageView, "itemName").text = sysItemVO.name;
            }

        }

        /// <summary>
        /// Uses the goods from its bag slot only when a non-zero slot was given, and closes the tip
        /// in both cases.
        /// </summary>
        private void OnActive(GameObject go)
        {
            if (bagId != 0)
                Singleton<GoodsControl>.Instance.UseGoods(bagId);
            CloseView();
        }

        protected override void HandleAfterOpenView()
        {
            // The source list is rebuilt on every open, before the id check, so ShowThisView
            // always sees entries for the current goods.
            voList = GetGoodsData(currentGoodsId);
            if (currentGoodsId != 0)
            {
                SysItemVo goodsVo = BaseDataMgr.instance.GetDataById<SysItemVo>(currentGoodsId);
                if (goodsVo != null)
                {
                    lblGoodsName.text = ColorUtils.GetGoodsColorName(goodsVo);
                    goodsIcon.SetGuard(currentGoodsId, growLvl);
                    goodsIcon.updateGoodsSprite();
                    goodsIcon.setGemEffect(currentGoodsId);

                    // The item's other field must hold a numeric guard id; uint.Parse throws on
                    // any other text.
                    uint guarderId = uint.Parse(goodsVo.other);
                    SysGuarder guarderVo = BaseDataMgr.instance.GetDataById<SysGuarder>(guarderId);
                    InitBaseAttr(guarderVo);
                    InitGrowAttr(guarderVo);
                    InitSkillDesc(guarderVo);
                    // ShowThisView runs only when the sources panel exists, since it uses the grid
                    // and template found in Init.
                    if (go_output)
                    {
                        ShowThisView();
                    }
                    //wait one frame to reposition grid
                    vp_Timer.In(0, delegate()
                    {
                        if (table)
                        {
                            table.Reposition();
                        }
                        if (scrollView)
                        {
                            scrollView.ResetPosition();
                        }
                    });
                    ShowModel(guarderVo);
                }
            }

            // The use button's visibility follows the caller's flag even when no item record was
            // found.
            btn_active.SetActive(isShowUse_tips);
        }

        /// <summary>
        /// Fills the growth block only for a non-zero level. At max level the slider is full and
        /// the next-level part is hidden. Below it, it shows current and next-level attributes,
        /// experience progress and the max-level attributes.
        /// </summary>
        private void InitGrowAttr(SysGuarder guardVo)
        {
            GameObject growAttr = FindChild("panel/table/growAttr");
            if (growLvl != 0)
            {
                growAttr.SetActive(true);

                UILabel curLvlLab = growAttr.FindInChild<UILabel>("curLvl");
                UILabel nextLvlLab = growAttr.FindInChild<UILabel>("nextLvl");
                UILabel specAttrLab = growAttr.FindInChild<UILabel>("curLvl/slider");
                UILabel attrLab = growAttr.FindInChild<UILabel>("lab");
                UILabel attrValue = growAttr.FindInChild<UILabel>("value");
                UILabel nextAttrLab = growAttr.FindInChild<UILabel>("nextLvl/lab");
                UILabel nextAttrValue = growAttr.FindInChild<UILabel>("nextLvl/value");
                UILabel nextSpecAttrValue = growAttr.FindInChild<UILabel>("nextLvl/value2");
                UISlider sprc = curLvlLab.FindInChild<UISlider>("slider");
                uint maxLvl = Singleton<GuarderMode>.Instance.GetGuardMaxLvl(guardVo.id);

                curLvlLab.text = string.Format("Lv.{0}", growLvl);
                List<uint[]> curGrowList = Singleton<GuarderMode>.Instance.GetGrowAttr(guardVo.id, (int)growLvl);
                VoUtils.FormatAttr(curGrowList, attrLab, attrValue);

                // Treats any level at or above the guard's max as full, so the next-level lookups
                // below never ask for a level past the max.
                if (maxLvl <= growLvl)
                {
                    specAttrLab.text = "已满级";
                    sprc.value = 1;
                    growAttr.FindChild("nextLvl").SetActive(false);
                }
                else
                {
                    growAttr.FindChild("nextLvl").SetActive(true);

                    nextLvlLab.text = string.Format("下一级 Lv.{0} 效果", growLvl + 1);
                    // The 1.0f factor forces float division; with 30 of 120 exp the slider gets
                    // 0.25 instead of an integer 0.
                    sprc.value = Singleton<GuarderMode>.Instance.GetGuardExp(guardVo.id) * 1.0f / Singleton<GuarderMode>.Instance.GetLvlUpExp(guardVo.id);
                    specAttrLab.text = string.Format("{0}/{1}",
                        Singleton<GuarderMode>.Instance.GetGuardExp(guardVo.id),
                        Singleton<GuarderMode>.Instance.GetLvlUpExp(guardVo.id));
                    List<uint[]> nextGrowList = Singleton<GuarderMode>.Instance.GetGrowAttr(guardVo.id, (int)growLvl + 1);
                    VoUtils.FormatAttr(nextGrowList, nextAttrLab, nextAttrValue);

                    // The max-level attributes go into the second next-level value label through
                    // the format string given here.
                    List<uint[]> specAttr = Singleton<GuarderMode>.Instance.GetGrowAttr(guardVo.id, (int)maxLvl);
                    VoUtils.FormatAttr(specAttr, null, nextSpecAttrValue, null, "满级{0}");
                }

            }
            else
            {
                growAttr.SetActive(false);
            }
        }

        /// <summary>
        /// Joins the descriptions of all the guard's skills with a newline between entries and none
        /// at the end, so skills A and B give "A\nB"; with no skills the block is hidden.
        /// </summary>
        private void InitSkillDesc(SysGuarder guardVo)
        {
            uint[] skill = guardVo.skill;
            GameObject skillObj = FindChild("panel/table/skill");
            if (skill.Length > 0)
            {
                skillObj.SetActive(true);
                UILabel descLab = skillObj.FindInChild<UILabel>("desc");
                var skillDesc = string.Empty;
                for (int i = 0; i < skill.Length; i++)
                {
                    skillDesc = skillDesc + (i > 0 ? "\n" : string.Empty) + BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(skill[i]).desc;
                }
                descLab.text = skillDesc;
            }
            else
            {
                skillObj.SetActive(false);
            }
        }

        /// <summary>
        /// Starts from the guard's own attribute list. At level 0 the growth block is hidden, so
        /// the level-0 growth pairs are merged in here, each row's first two values passed to
        /// MergeAttr. At any other level they show in the growth block instead.
        /// </summary>
        private void InitBaseAttr(SysGuarder guardVo)
        {
            List<uint[]> attrList = guardVo.attribute.ToList();
            if (growLvl == 0)
            {
                List<uint[]> growAttr = Singleton<GuarderMode>.Instance.GetGrowAttr(guardVo.id, 0);
                foreach (var attr in growAttr)
                {
                    attrList = VoUtils.MergeAttr(attrList, attr[0], attr[1]);
                }
            }
            UILabel attrLab = FindInChild<UILabel>("panel/table/baseAttr/lab");
            UILabel attrValue = FindInChild<UILabel>("panel/table/baseAttr/value");
            VoUtils.FormatAttr(attrList, attrLab, attrValue);
        }

        private void CloseView(GameObject go)
        {
            CloseView();
        }

        /// <summary>
        /// All state is stored before OpenView because HandleAfterOpenView reads it when the view
        /// opens.
        /// </summary>
        public void openViewByGoodsId(uint goodsId, PopupRule rule, uint level, float clickX = 0, float clickY = 0,bool isShowUse_tips = true, uint bagId = 0)
        {
            growLvl = level;
            popupRule = rule;
            this.isShowUse_tips = isShowUse_tips;
            currentGoodsId = goodsId;
            this.bagId = bagId;
            SetClickWorldPos(clickX, clickY);
            OpenView();
        }

        public override float GetPanelWidth()
        {
            return width;
        }
        public override float GetPanelHeight()
        {
            return height;
        }

        /// <summary>
        /// Parses the guide_to string of the goods' product record into one entry per int row. Rows
        /// with fewer than 2 values are skipped. The first two values go to the constructor. A
        /// 3-value row adds OtherId, and a 5-value row adds parm1, parm2 and OtherId. For example,
        /// [a, b, 1, 0, 7] gives parm1 1, parm2 0 and OtherId 7. Rows of other lengths keep only
        /// the first two values. A missing product record gives an empty list.
        /// </summary>
        public List<GuideSourceItemVO> GetGoodsData(uint goodsId)
        {
            var idList = new List<GuideSourceItemVO>();
            SysGuideProduct vo = BaseDataMgr.instance.GetDataById<SysGuideProduct>(goodsId);
            if (vo != null)
            {
                string guideStr = vo.guide_to;
                int[][] guideLis = StringUtils.GetArrayStringToInt2(guideStr);

                foreach (var item in guideLis)
                {
                    if (item.Length < 2)
                        continue;
                    GuideSourceItemVO obj = new GuideSourceItemVO(item[0], item[1]);
                    if (item.Length == 3)
                        obj.OtherId = (uint)item[2];
                    else if (item.Length == 5)
                    {
                        obj.parm1 = item[2];
                        obj.parm2 = item[3];
                        obj.OtherId = (uint)item[4];
                    }
                    idList.Add(obj);
                }
            }
            return idList;
        }

        private void OnOutPut(GameObject go)
        {
            if (!changeFinish)
                return;
            changeFinish = false;
            if (IsOutPutShow)
            {
                // The finish callback is added only while none is registered, so repeated toggles
                // do not register it more than once.
                if (outputView.onFinished.Count == 0)
                {
                    EventDelegate.Add(outputView.onFinished, showOutPutfinish);
                }
                // Replays the tween with false when the panel is shown and with true when it is
                // hidden, then flips the flag to match.
                outputView.Replay(false);
                IsOutPutShow = false;
            }
            else
            {
                if (outputView.onFinished.Count == 0)
                {
                    EventDelegate.Add(outputView.onFinished, showOutPutfinish);
                }
                outputView.Replay(true);
                IsOutPutShow = true;
            }
        }

        void showOutPutfinish()
        {
            changeFinish = true;
        }

        private void ShowThisView()
        {
            // Walks the children backwards so destroying them does not disturb the indexes still
            // to visit, and keeps the template.
            for (int c = OutPutGrid.transform.childCount - 1; c >= 0; c--)
            {
                GameObject child = OutPutGrid.transform.GetChild(c).gameObject;
                if (child != OutPutMode)
                {
                    GameObject.Destroy(child);
                }
            }
            string outputPlace = string.Empty;
            int i = 0;
            foreach (GuideSourceItemVO vo in voList)
            {
                int id = (int)vo.id;
                SysGuideLimitVo guideLimitvo = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>(vo.id);
                // Entries with id 1000 get no row and do not count towards i.
                if (id == 1000)
                {
                    continue;
                }

                int parm1 = vo.parm1;
                int parm2 = vo.parm2;

                // Each clone is parented to the grid and activated, because the template it copies
                // is inactive.
                GameObject newObj = NGUITools.AddChild(OutPutGrid.gameObject, OutPutMode);
                newObj.SetActive(true);
                // An entry with parm1 1 and id 446 gets a fixed label instead of the table name.
                if (vo.parm1 == 1 && vo.id == 446)
                {
                    NGUITools.FindInChild<UILabel>(newObj, "lblUse").text = "特惠礼包";
                    // outputPlace is only used below to decide whether the empty marker shows.
                    outputPlace = outputPlace + "特惠礼包" + (i != voList.Count - 1 ? "\n" : string.Empty);
                }
                else
                {
                    NGUITools.FindInChild<UILabel>(newObj, "lblUse").text = guideLimitvo.name;
                    outputPlace = outputPlace + guideLimitvo.name + (i != voList.Count - 1 ? "\n" : string.Empty);
                }
                Button btn = NGUITools.FindInChild<Button>(newObj, null);
                // The button is renamed to the entry id so OnBTNClick can find the entry again
                // from the clicked object.
                btn.name = vo.id.ToString();
                // Sources that need a higher level than the player's are disabled and show their
                // required level; only the others get a click handler.
                if (guideLimitvo.lvl > MeVo.instance.Level)
                {
                    btn.isEnabled = false;
                    NGUITools.FindInChild<UILabel>(newObj, "disable/name").text = guideLimitvo.name;
                    NGUITools.FindInChild<UILabel>(newObj, "disable/desc").text = string.Format("({0}级开启)",guideLimitvo.lvl);
                }
                else
                {
                    btn.onClick = OnBTNClick;
                }
                i++;
            }
            outputNone.SetActive(outputPlace == string.Empty);
            // Above 4 rows the background grows by 30 per extra row from 180 at width 240; for
            // example, 6 rows give 240 by 240.
            if (i > 4)
            {
                NGUITools.FindInChild<UISprite>(outputView.gameObject, "bg").SetDimensions(240, (i - 4) * 30 + 180);
            }
        }

        private void OnBTNClick(GameObject obj)
        {
            // Parses the button name back to the id; Find returns the first entry with that id if
            // there are duplicates.
            GuideSourceItemVO vo = voList.Find(o => o.id == int.Parse(obj.name));
            PActivityStatus pAct = Singleton<ExperienceMode>.Instance.activityList.Find(o => { return o.actId == vo.id; });
            // If a matching activity is not in its time window, a message is shown and the tip
            // stays open.
            if (pAct != null && !ExperienceMode.CheckTime((int)(pAct.actId)))
            {
                MessageManager.Show("活动未开启");
                return;
            }
            pagetype = (byte)vo.parm1;

            SysGuideLimitVo guideLimitvo = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>(vo.id);

            // Table type 2 changes scene to the jump id. Other types show a message for id 10000
            // and keep the tip open, open the bag's destroy page for id 451, or open the guide
            // panel with OpenBuyItemView as its callback.
            if (guideLimitvo.type == 2)
            {
                Singleton<MapMode>.Instance.changeScene(guideLimitvo.jump_id, true, 0f, 0f);
            }
            else
            {
                if (vo.id == 10000)
                {
                    MessageManager.Show("请关注运营活动");
                    return;
                }
                if (vo.id == 451)
                {
                    Singleton<GoodsView>.Instance.OpenViewWithParam(GoodsView.BagSubPageType.Destroy);
                }
                else
                {
                    OutPutGoodsid = vo.OtherId == 0 ? OutPutGoodsid : vo.OtherId;
                    Singleton<CommonMode>.Instance.OpenGoodsGuidePanel((int)vo.id, OpenBuyItemView, OutPutGoodsid,vo);
                }
            }
            // Reached by every branch except the early returns above.
            CloseView();

        }

        /// <summary>
        /// Looks up a limited mall item from the page type and goods id stored by the last click,
        /// and opens the purchase view only when one is found.
        /// </summary>
        public void OpenBuyItemView()
        {
            PLimitGoods goods = Singleton<MallMode>.Instance.GetPLimitgoods(pagetype, OutPutGoodsid);
            if (goods != null)
            {
                Singleton<MallPuyView>.Instance.OpenView(goods, pagetype);
            }
        }
    }
}
