/*
 * Collects goods from callers and shows them in a popup that closes itself after a countdown. The
 * add methods turn each goods entry into a PKvt holding id, count and the config colour, and
 * append it to needLoadItemDataList. addComplete then starts the countdown. It either opens the
 * view or, when _hasTrumpItem is set or CommonGetTreasureView is open, only sets
 * ShowAfterTrumpEffect. OpenView refuses to open during a scene change or when nothing was added,
 * and it drops the pending goods in that case. HandleAfterOpenView sorts the entries by colour and
 * fills and places the grid slots. HandleBeforeCloseView resets the pending state so the next
 * batch starts empty.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using com.game.vo;
using com.game.manager;
using com.game.consts;
using com.game.module.test;
using com.u3d.bases.debug;
using com.game.utils;
using com.game.consts;
using com.game.data;
using com.game.Public.Message;
using com.game.module.effect;
using com.game.module.map;
using com.game.sound;
using com.game.module.GetTrumpEffectView;
using Com.Game.Module.Copy;
using Com.Game.Module.Tips;
using Com.Game.Module.Buff;
using Assets.Scripts.com.game.module.Tips;
using PCustomDataType;
using com.game.module.Tips;
using Com.Game.Module.Manager;

namespace Com.Game.Module.CommonNewItemsAlert
{
    public class CopyWinReward : BaseView<CopyWinReward>
    {

        public override string url { get { return "UI/CommonNewItemsAlert/CopyWinReward.assetbundle"; } }
        public override ViewLayer layerType { get { return ViewLayer.TopUILabyer; } }
        public override ShowTweenType isShowTween { get { return ShowTweenType.SCALE; } }
        public override bool isDestroy { get { return true; } }

        private string _strTitle = string.Empty;

        /// <summary>
        /// CloseView invokes this after the base close and then clears it, so each assigned
        /// callback runs at most once.
        /// </summary>
        public Action CallBack;
        /// <summary>
        /// Seconds left on the countdown; addComplete sets it to 6 and every ChangeTime step lowers
        /// it by one.
        /// </summary>
        private int autoCloseS = 5;
        private UIPanel panel;

        private bool _hasTrumpItem = false;
        /// <summary>
        /// True when addComplete deferred opening instead of showing the view; HandleAfterOpenView
        /// sets it back to false.
        /// </summary>
        public bool ShowAfterTrumpEffect { get; private set; }

        private List<ItemContainer> itemContainerList = new List<ItemContainer>();
        private List<UILabel> itemNameList = new List<UILabel>();
        private List<PGoodsSimple> tempItemDataList = new List<PGoodsSimple>();
        /// <summary>
        /// Pending entries for the next open; the add methods append to it and resetGoods empties
        /// it, both after a close and when OpenView declines to open.
        /// </summary>
        private List<PKvt> needLoadItemDataList = new List<PKvt>();
        /// <summary>
        /// Starting value of the countdown; ChangeTime only closes the view when this was positive,
        /// so a countdown that started at zero never closes it.
        /// </summary>
        private int closeTime;
        private bool isShowEffect = true;
        private vp_Timer.Handle autoStepHandler = new vp_Timer.Handle();
        private Action guideCallBack;
        private bool showAnim;
        private UIScrollView scrollView;
        private UIPanel scrollViewPanel;
        private UILabel lab_downTime;
        private UIGrid reward_grid;

        private bool isAddEffet = false;

        /// <summary>
        /// Set by any add call that passes the exclude check, even one whose id then fails the
        /// config lookup; OpenView will not open while it is false.
        /// </summary>
        private bool needOpenView = false;

        private uint[] GetGoods;

        /// <summary>
        /// Goods ids dropped by addOneGoods; addComplete clears the list, so exclusions only last
        /// for one batch.
        /// </summary>
        private List<uint> excludeList = new List<uint>();

        protected override void Init()
        {
            lab_downTime = FindInChild<UILabel>("time");
            scrollView = FindInChild<UIScrollView>("panel");
            scrollViewPanel = FindInChild<UIPanel>("panel");

            panel = gameObject.GetComponent<UIPanel>();
            reward_grid = FindInChild<UIGrid>("panel/grid");

            // Clicking the mask closes the view and then runs updateCallback once, nulling it so a
            // second click cannot fire it again.
            FindInChild<UIWidgetContainer>("mask").onClick = delegate (GameObject go)
            {
                CloseView();
                if (updateCallback != null)
                {
                    updateCallback();
                    updateCallback = null;
                }

            };

        }

        public void AddGuideCallBack(Action callBack = null)
        {
            guideCallBack = callBack;
        }

        public override void OpenView()
        {



            // Returning here also clears the pending goods, so a batch that could not be shown
            // does not leak into the next one.
            if (Singleton<MapMode>.Instance.IsChangingScene || !needOpenView)
            {
                resetGoods();
                return;
            }

            base.OpenView();
        }

        /// <summary>
        /// The view object may be gone or closed by the time the effect arrives; in that case the
        /// effect is not attached.
        /// </summary>
        private void BgEffectCreatedCallback(GameObject obj)
        {
            if (!gameObject || !IsOpened)
            {
                return;
            }

            GameObject effect = NGUITools.AddChild(gameObject, obj);
            CommonEffectControler.DoGameObject(effect, UrlUtils.GetUIEffectUrl("30017"));
            effect.transform.localPosition = new Vector3(-12.5f, 115.7f);//这个锚点是以中心为原点的
            NGUITools.SetLayer(effect, LayerMask.NameToLayer("TopUI"));
        }


        protected override void HandleAfterOpenView()
        {
            // addComplete has already run the first ChangeTime step, taking autoCloseS from 6 to
            // 5, so this text matches; later ticks overwrite it.
            lab_downTime.text = 5 + "秒后自动关闭";

            NGUITools.SetLayer(FindChild("mask"), LayerMask.NameToLayer("Viewport"));
            // Both panels are raised above other UI so the popup and its scrolling list draw on
            // top.
            panel.depth += 1000;
            scrollViewPanel.depth += 1000;
            ShowAfterTrumpEffect = false;



            int len = needLoadItemDataList.Count;
            // Entries are sorted by descending type, the colour taken from config, e.g. colours 2,
            // 5, 3 come out as 5, 3, 2.
            needLoadItemDataList.Sort(delegate (PKvt a, PKvt b)
            {
                return (int)b.type - (int)a.type;
            });
            // The helper may hand back more slots than len; the hiding loop below switches off
            // every slot past len.
            List<GameObject> gos = VoUtils.GetGameObjList(reward_grid, len);
            itemNameList.Clear();
            itemContainerList.Clear();

            for (int i = 0; i < gos.Count; i++)
            {
                GameObject go = gos[i];

                UILabel lab = NGUITools.FindInChild<UILabel>(go, "ItemName");
                itemNameList.Add(lab);
                lab.text = string.Empty;

                ItemContainer ict = go.AddMissingComponent<ItemContainer>();
                ict.initContainer();
                itemContainerList.Add(ict);
            }
            //提前隐藏
            for (int i = len; i < itemContainerList.Count; i++)
            {
                itemContainerList[i].SetActive(false);
                itemNameList[i].SetActive(false);
            }

            for (int i = 0; i < len; i++)
            {
                itemContainerList[i].setGoods(needLoadItemDataList[i].key);
                itemContainerList[i].updateGoodsSprite();
                itemContainerList[i].setItemCount(needLoadItemDataList[i].val, true);

                // Equipment takes the name and colour from EquipVo, other goods from ItemVo; when
                // neither applies, the label keeps the empty text set above.
                if (itemContainerList[i].IsEquip)
                {
                    itemNameList[i].text = itemContainerList[i].EquipVo.name;
                    itemNameList[i].color = GoodsConst.ConvertColor(itemContainerList[i].EquipVo.color, false);
                    itemNameList[i].SetActive(true);
                }
                else if (itemContainerList[i].ItemVo != null)
                {
                    itemNameList[i].text = itemContainerList[i].ItemVo.name;
                    itemNameList[i].color = GoodsConst.ConvertColor(itemContainerList[i].ItemVo.color, false);
                    itemNameList[i].SetActive(true);
                }

                itemContainerList[i].gameObject.SetActive_EX(true);

                if (showAnim)
                {
                    itemContainerList[i].gameObject.transform.localPosition = Vector3.up * 120;

                    TweenPosition pos = itemContainerList[i].gameObject.AddMissingComponent<TweenPosition>();
                    TweenScale scale = itemContainerList[i].gameObject.AddMissingComponent<TweenScale>();
                    pos.ResetToBeginning();
                    scale.ResetToBeginning();
                    itemContainerList[i].gameObject.transform.localScale = Vector3.zero;

                    pos.from = Vector3.up * 120;
                    scale.from = Vector3.zero;
                    scale.to = Vector3.one;
                    // Slots are centred on x = 0 at 110 apart: len 3 gives -110, 0, 110, and len 4
                    // gives -165, -55, 55, 165; each slot starts 120 above at zero scale and grows
                    // in 0.1 s, with delays of 0.2 s, 0.3 s and so on.
                    if (len % 2 != 0)
                    {
                        pos.to = Vector3.right * ((i - len / 2) * 110);
                    }
                    else
                    {
                        pos.to = Vector3.right * ((i - len / 2 + 0.5f) * 110);
                    }
                    scale.duration = pos.duration = 0.1f;
                    scale.delay = pos.delay = i * 0.1f + 0.2f;
                    pos.PlayForward();
                    scale.PlayForward();
                }
                else
                {
                    Vector3 vec;
                    // Up to nine goods are centred at 120 apart; with more, slots start at x =
                    // -415 and run right into the scroll panel, e.g. len 10 spans -415 to 665.
                    if (len <= 9)
                    {
                        if (len % 2 != 0)
                        {
                            vec = Vector3.right * ((i - len / 2) * 120);
                        }
                        else
                        {
                            vec = Vector3.right * ((i - len / 2 + 0.5f) * 120);
                        }
                    }
                    else
                    {
                        vec = Vector3.right * ( i * 120 - 415);
                    }

                    itemContainerList[i].transform.localPosition = vec;
                }
            }

            SoundMgr.Instance.PlayUIAudio("3006");
            // Turning the root off and back on makes its components run their disable and enable
            // handlers again after the slots were changed.
            gameObject.SetActive(false);
            gameObject.SetActive(true);
        }

        protected override void HandleBeforeCloseView()
        {
            // Closing resets every per-batch field to its default, runs the guide callback once
            // and closes an open goods tip, so the next batch starts from a clean state.
            showAnim = false;
            if (guideCallBack != null)
            {
                guideCallBack();
                guideCallBack = null;
            }
            resetGoods();
            // This stops countdown ticks named ChangeTime from continuing after the view has
            // closed.
            vp_Timer.CancelAll("ChangeTime");
            _strTitle = string.Empty;
            isAddEffet = false;
            isShowEffect = true;
            needOpenView = false;
            if (Singleton<GoodsTipsView>.Instance.IsOpened)
            {
                Singleton<GoodsTipsView>.Instance.CloseView();
            }
        }

        public void resetGoods()
        {
            _hasTrumpItem = false;
            needLoadItemDataList.Clear();
        }


        public void setTitle(string title = "")
        {
            _strTitle = title;
        }

        public void ShowEffect(bool value = true)
        {
            isShowEffect = value;
        }

        public void addPKeyValueList(List<PKeyValue> goods)
        {
            foreach (PKeyValue good in goods)
            {
                addOneGoods(good.key, good.val, 0);
            }
        }

        public void addPGoodsList(List<PGoodsSimple> goods)
        {
            foreach (PGoodsSimple good in goods)
            {
                addOneGoods(good.id, good.count, good.bind);
            }
        }

        /// <summary>
        /// Excluded ids are dropped silently; the colour used for sorting comes from the equipment
        /// or item config depending on GoodsConst.IsEquip.
        /// </summary>
        public void addOneGoods(uint tgoodsId, uint tcount, byte tbind)
        {
            if (IsInExcludeList(tgoodsId))
            {
                return;
            }

            // The flag is raised before the config lookup, so an id missing from config still
            // marks the batch for opening even though nothing is added; the failure is only
            // logged.
            needOpenView = true;

            try
            {
                PKvt gSimpleData = new PKvt()
                {
                    key = tgoodsId, val = tcount,
                    type = (uint)(GoodsConst.IsEquip(tgoodsId) ?
                    BaseDataMgr.instance.GetDataById<SysEquipVo>(tgoodsId).color :
                    BaseDataMgr.instance.GetDataById<SysItemVo>(tgoodsId).color)
                };
                needLoadItemDataList.Add(gSimpleData);
            }
            catch (Exception)
            {
                Assets.Scripts.com.game.utils.GameUtils.PrintError("道具id不存在", tgoodsId);
            }

        }

        private bool IsInExcludeList(uint goodsId)
        {
            return excludeList != null && excludeList.Contains(goodsId);
        }

        /// <summary>
        /// Each row is [goodsId, count]. Unlike addOneGoods, there is no exclude check and no catch
        /// for unknown ids. needOpenView is set for each row.
        /// </summary>
        public void addAllGoods(uint[][] sv, byte tbind)
        {
            // Each row must have at least two elements, and the config lookup here has no catch,
            // so an unknown id throws out of the loop.
            foreach (uint[] aItem in sv)
            {
                needOpenView = true;
                PKvt gSimpleData = new PKvt()
                {
                    key = aItem[0], val = aItem[1],
                    type = (uint)(GoodsConst.IsEquip(aItem[0]) ?
                    BaseDataMgr.instance.GetDataById<SysEquipVo>(aItem[0]).color :
                    BaseDataMgr.instance.GetDataById<SysItemVo>(aItem[0]).color)
                };
                needLoadItemDataList.Add(gSimpleData);
            }
        }

        /// <summary>
        /// The exclude list is cleared first, so ids excluded for this batch are accepted again
        /// afterwards; the countdown restarts at 6 and its first step runs at once.
        /// </summary>
        public void addComplete(bool showAnim = false)
        {
            this.showAnim = showAnim;
            ClearExclude();
            autoCloseS = 6;
            closeTime = autoCloseS;
            if (autoCloseS > 0)
            {
                ChangeTime();
            }
            if (_hasTrumpItem || Singleton<CommonGetTreasureView>.Instance.IsOpened)
            {
                ShowAfterTrumpEffect = true;
                _hasTrumpItem = false;
            }
            else
            {
                OpenView();
            }
        }

        /// <summary>
        /// Each call lowers the count and schedules itself one second later; from 6 the steps at 0
        /// to 5 s show 5 down to 0, and the call at about 6 s closes the view.
        /// </summary>
        private void ChangeTime()
        {
            if (autoCloseS > 0)
            {
                autoCloseS--;
                if (lab_downTime != null)
                {
                    lab_downTime.text = autoCloseS + "秒后自动关闭";
                }
                vp_Timer.In(1f, ChangeTime);
            }
            else if (closeTime > 0)
            {
                CloseView();
            }
        }

        /// <summary>
        /// The base close runs first; CallBack is then invoked and cleared, so it does not run
        /// again on a later close.
        /// </summary>
        public override void CloseView()
        {
            base.CloseView();
            if (CallBack != null)
            {
                CallBack();
            }
            CallBack = null;
        }

        /// <summary>
        /// The list is recreated if it is null, and duplicates are skipped, so each id is stored
        /// once.
        /// </summary>
        public void AddExcludeId(uint goodsId)
        {
            if (excludeList == null)
            {
                excludeList = new List<uint>();
            }

            if (!excludeList.Contains(goodsId))
            {
                excludeList.Add(goodsId);
            }
        }

        public void ClearExclude()
        {
            if (excludeList != null)
            {
                excludeList.Clear();
            }
        }
    }
}
