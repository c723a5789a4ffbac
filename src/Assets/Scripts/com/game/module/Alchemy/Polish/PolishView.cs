/*
 * Drives the equipment polish panel. A left grid lists the current equipment, the middle compares
 * an item's current polish attributes with its candidate ones, and two buttons request a new
 * polish or save the candidate. Selecting a grid toggle sets currentPos and clears lockList, then
 * UpdateInfo and UpdateAttr rebuild the middle and compute nowFight and nextFight, which the
 * confirm prompts use. Lock toggles add or remove attribute slot ids in lockList; that list is
 * sent with each polish request and multiplies the lock-item cost. Changes from PolishMode and
 * GoodsMode arrive through UpdateHandler, which refetches the item, redraws and plays a looping
 * effect.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Proto;
using PCustomDataType;
using Com.Game.Module.Role;
using com.game.manager;
using com.game.data;
using com.game.Public.Message;
using Assets.Scripts.com.game.module.Alchemy.Polish;
using com.game.utils;
using com.game.Public.Confirm;
using com.game.module.test;
using com.game.module.effect;
using Com.Game.Module.Tips;
using Com.Game.Module.Manager;
using Assets.Scripts.com.game.module.Role.Goods;
using Assets.Scripts.com.game.consts;
using com.game.module.fight.vo;
using System.Linq;
using com.game.consts;

namespace Assets.Scripts.com.game.module.Alchemy.Polish
{
    public class PolishView : BaseView<PolishView>
    {
        private GameObject go_right;
        private GameObject go_equip;

        private GameObject go_middle;
        private GameObject go_none;

        private UILabel lbl_leftFight;
        private UILabel lbl_rightFight;
        private UILabel lbl_polishNum;
        private UILabel lbl_lockNum;

        /// <summary>
        /// Seven fixed rows per side. UpdateAttr shows the first Count rows and hides the rest.
        /// </summary>
        private GameObject[] leftAttr = new GameObject[7];
        private GameObject[] rightAttr = new GameObject[7];
        private Button btn_save;
        private Button btn_polish;

        /// <summary>
        /// Cost row for the selected item, loaded in UpdateInfo. PolishOnClick reads it, so
        /// UpdateInfo must have run for the current selection.
        /// </summary>
        private SysPolishPrice priceVo;

        private SysPolishTerm termVo;
        private UIGrid gri_equip;
        /// <summary>
        /// Selected item, null until a grid toggle fires. After each polish or save it is replaced
        /// by the object found again in RoleMode's list.
        /// </summary>
        private PGoods currentPos;
        /// <summary>
        /// Slot ids of the locked rows on the current item. It is cleared whenever a different item
        /// is selected.
        /// </summary>
        private List<uint> lockList = new List<uint>();

        /// <summary>
        /// First star value of the selected item's equip config, compared with ColorNeed.
        /// </summary>
        private int currentColor;

        private int currentGrade;

        /// <summary>
        /// Read once in Init from client misc config. MaxLock caps lockList, and GradeNeed with
        /// ColorNeed decide whether polishing is offered.
        /// </summary>
        private uint MaxLock;
        private uint ColorNeed;
        private uint GradeNeed;

        private UISprite m_icon;
        private GameObject m_redPoint;

        /// <summary>
        /// Maps each grid cell to the item it shows. It is rebuilt in UpdateEquipList and walked by
        /// UpdateRedPoint.
        /// </summary>
        public Dictionary<GameObject, PGoods> dic = new Dictionary<GameObject, PGoods>();

        //特效
        private GameObject polishEffect;
        private GameObject saveEffect;

        private UISprite sp_effect;

        /// <summary>
        /// Scores of the current (now) and candidate (next) attributes, using the same score/100
        /// times value sum as PolishMode.GetFight.
        /// </summary>
        private float nowFight;
        private float nextFight;

        public override ViewLayer layerType
		{
			get
			{
				return ViewLayer.NoneLayer;
			}
		}
		
		public override int panelID
		{
			get
			{
				return 2;
			}
		}

        protected override void Init()
        {
            // The config row with id 1002 supplies the lock cap; the row with id 1003 supplies the
            // grade minimum and then the star minimum.
            MaxLock = BaseDataMgr.instance.GetDataById<SysMiscClient>(1002).num[0][0];
            GradeNeed = BaseDataMgr.instance.GetDataById<SysMiscClient>(1003).num[0][0];
            ColorNeed = BaseDataMgr.instance.GetDataById<SysMiscClient>(1003).num[0][1];
            lbl_leftFight = FindInChild<UILabel>("middle/left/fight");
            lbl_rightFight = FindInChild<UILabel>("middle/right/fight");
            lbl_polishNum = FindInChild<UILabel>("middle/bottom/item1");
            lbl_lockNum = FindInChild<UILabel>("middle/bottom/item2");
            btn_save = FindInChild<Button>("btn_save");
            btn_polish = FindInChild<Button>("btn_polish");
            btn_polish.onClick = PolishOnClick;
            btn_save.onClick = SaveOnClick;
            // Row children are named 0 to 6 under middle/left and middle/right.
            for (int i = 0; i < 7; i++)
            {
                leftAttr[i] = FindChild("middle/left/" + i);
                rightAttr[i] = FindChild("middle/right/" + i);
            }
            gri_equip = FindInChild<UIGrid>("left/grid");
            go_equip = FindChild("left/grid/0");

            go_middle = FindChild("middle");
            go_none = FindChild("none");

            m_icon = FindInChild<UISprite>("middle/bottom/suo (3)");
            m_icon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            m_redPoint = FindChild("btn_polish/hhhd");
            m_redPoint.SetActive(false);

            sp_effect = FindInChild<UISprite>("effect");
        }

        /// <summary>
        /// Refreshes the polish button's dot for the selected item and every grid cell's dot, all
        /// through AlchemyMode.CheckEquipPolishShowTip.
        /// </summary>
        public void UpdateRedPoint()
        {
            m_redPoint.SetActive(Singleton<AlchemyMode>.Instance.CheckEquipPolishShowTip(currentPos));
            foreach (KeyValuePair<GameObject, PGoods> pair in dic)
            {
                UpdateRedPoint(pair.Key, pair.Value);
            }
        }

        private void UpdateRedPoint(GameObject obj, PGoods goods)
        {
            NGUITools.FindChild(obj, "hhhd").SetActive(Singleton<AlchemyMode>.Instance.CheckEquipPolishShowTip(goods));
        }

        /// <summary>
        /// Rebuilds the grid from the current equip set. Each cell gets the name, polish score,
        /// icon and red point. posVo and vo are declared inside the loop, so each toggle handler
        /// keeps its own item.
        /// </summary>
        private void UpdateEquipList()
        {
            dic.Clear();
            List<PGoods> l = Singleton<RoleMode>.Instance.GetCurEquipSetList(0, true);
            List<GameObject> list = VoUtils.GetGameObjList(gri_equip, go_equip, l.Count, true);
            for(int i=0;i<list.Count;i++)
            {
                SysEquipVo vo = BaseDataMgr.instance.GetDataById<SysEquipVo>(l[i].goodsId);
                PGoods posVo = l[i];
                NGUITools.FindInChild<UILabel>(list[i], "bg/name").text = vo.name;
                NGUITools.FindInChild<UILabel>(list[i], "select/name").text = vo.name;
                NGUITools.FindInChild<UILabel>(list[i], "tips").text = "洗炼战力：" + Singleton<PolishMode>.Instance.GetFight(posVo.equip[0].polishAttrs);
                ItemContainer ic = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(list[i], "icon")).initContainer();
                ic.setGoods(l[i].goodsId, l[i].id, true);
                ic.updateGoodsSprite();
                if (!dic.ContainsKey(list[i]))
                {
                    dic[list[i]] = new PGoods();
                }
                dic[list[i]] = l[i];
                UpdateRedPoint(list[i], l[i]);
                // Only the switch-on edge acts. It makes this item current, drops the previous
                // item's locks and redraws the middle.
                NGUITools.FindInChild<UIToggle>(list[i]).onStateChange = delegate(bool o)
                {
                    if (o)
                    {
                        currentPos = posVo;
                        currentColor = (int)vo.star[0];
                        currentGrade = vo.grade;
                        lockList.Clear();
                        UpdateInfo();
                        m_redPoint.SetActive(Singleton<AlchemyMode>.Instance.CheckEquipPolishShowTip(currentPos));
                    }
                };
            }
            // With nothing selected, the first cell is forced on so its handler runs. If it is
            // already on, it is switched off and on with optionCanBeNone briefly true, so
            // onStateChange still fires with true and the value ends unchanged.
            if (currentPos == null &&list.Count>0)
            {

                UIToggle toggle = NGUITools.FindInChild<UIToggle>(list[0]);
                if (toggle.value == true)
                {
                    toggle.optionCanBeNone = true;
                    toggle.value = false;
                    toggle.optionCanBeNone = false;
                    toggle.value = true;
                }
                else
                {
                    toggle.value = true;
                }
            }
            gri_equip.Reposition();
        }

        /// <summary>
        /// Checks both costs before sending: the grade's polish item, and the lock item at
        /// exgoodsnum per lock (2 locks at 3 each need 6). A shortage opens the get-item guide for
        /// the missing item and stops. A new polish replaces the candidate attributes, so a confirm
        /// prompt appears when the candidate outscores the current set.
        /// </summary>
        private void PolishOnClick(GameObject go)
        {
            PKeyValue p = Singleton<PolishMode>.Instance.GetGoodsIdByGrade(priceVo, (uint)BaseDataMgr.instance.GetDataById<SysEquipVo>(currentPos.goodsId).grade);
            bool pc = (Singleton<GoodsMode>.Instance.getGoodsCountInBag(p.key,-1) >= p.val);
            bool pc1 = (Singleton<GoodsMode>.Instance.getGoodsCountInBag(priceVo.exgoods, -1) >= priceVo.exgoodsnum * lockList.Count);


            if (!pc)
            {
                Singleton<GoodsGuideToGetView>.Instance.OpenTheView(p.key);
                return;
            }
            if (!pc1)
            {
                Singleton<GoodsGuideToGetView>.Instance.OpenTheView(priceVo.exgoods);
                return;
            }

            if (nextFight > nowFight)
            {
                ConfirmMgr.Instance.ShowOkCancelAlert("洗炼结果战力高于当前战力，是否继续洗炼？", "OK_CANCEL", delegate()
                {
                    Singleton<PolishControl>.Instance.Request_14_11(currentPos.id, lockList);
                }, 0, NGUIText.Alignment.Automatic);
            }
            else
            {
                Singleton<PolishControl>.Instance.Request_14_11(currentPos.id, lockList);
            }
        }

        /// <summary>
        /// Saving a candidate that scores below the current set asks for confirmation first. Equal
        /// or higher scores send at once.
        /// </summary>
        private void SaveOnClick(GameObject go)
        {
            if (nextFight < nowFight)
            {
                ConfirmMgr.Instance.ShowOkCancelAlert("洗炼结果战力低于当前战力，是否继续保存？", "OK_CANCEL", delegate()
                {
                    Singleton<PolishControl>.Instance.Request_14_12(currentPos.id);
                }, 0, NGUIText.Alignment.Automatic);
            }
            else
            {
                Singleton<PolishControl>.Instance.Request_14_12(currentPos.id);
            }
        }

        /// <summary>
        /// Save shows only when candidate attributes exist. Polishing needs a star value of at
        /// least ColorNeed and a grade of at least GradeNeed; otherwise the none panel replaces the
        /// middle. Costs read bag count/required, green when enough and red otherwise. With no
        /// locks, the lock cost reads N/0 and stays green.
        /// </summary>
        private void UpdateInfo()
        {
            btn_save.SetActive(currentPos.equip[0].polishingAttrs.Count > 0);
            if (currentColor >= ColorNeed && GradeNeed <= currentGrade)
            {
                btn_polish.SetActive(true);
                go_none.SetActive(false);
                go_middle.SetActive(true);
                // The cost row is looked up by the item's pos field, not its goods id.
                priceVo = BaseDataMgr.instance.GetDataById<SysPolishPrice>(currentPos.pos);
                PKeyValue p = Singleton<PolishMode>.Instance.GetGoodsIdByGrade(priceVo, (uint)BaseDataMgr.instance.GetDataById<SysEquipVo>(currentPos.goodsId).grade);
                uint g_id = p.key;
                uint count = p.val;

                m_icon.spriteName = BaseDataMgr.instance.GetDataById<SysItemVo>(g_id).icon.ToString();
                // Strips padding and uses native size before scaling to 0.55 to fit the cost slot.
                m_icon.GetAtlasSprite().SetPadding(0, 0, 0, 0);
                m_icon.MakePixelPerfect();
                m_icon.transform.localScale = new Vector3(0.55f, 0.55f, 0);

                lbl_polishNum.text =  Singleton<GoodsMode>.Instance.getGoodsCountInBag(g_id,-1)+"/"+count;
                lbl_polishNum.color = (Singleton<GoodsMode>.Instance.getGoodsCountInBag(g_id, -1) >= count ? ColorConst.GREEN_COLOR : ColorConst.RED_COLOR);
                lbl_lockNum.text = Singleton<GoodsMode>.Instance.getGoodsCountInBag(priceVo.exgoods, -1) + "/" + priceVo.exgoodsnum * lockList.Count;
                lbl_lockNum.color = Singleton<GoodsMode>.Instance.getGoodsCountInBag(priceVo.exgoods, -1) >= priceVo.exgoodsnum * lockList.Count ? ColorConst.GREEN_COLOR : ColorConst.RED_COLOR;
                UpdateAttr();
            }
            else
            {
                go_middle.SetActive(false);
                go_none.SetActive(true);
                btn_polish.SetActive(false);
            }
        }

        /// <summary>
        /// Fills up to 7 rows per side: left from polishAttrs, right from polishingAttrs. It resets
        /// and sums nowFight and nextFight, and shows both truncated to int.
        /// </summary>
        private void UpdateAttr()
        {
            nowFight = 0;
            nextFight = 0;
            for (int i = 0; i < 7; i++)
            {
                if (i < currentPos.equip[0].polishAttrs.Count)
                {
                    SysPolishTerm current = BaseDataMgr.instance.GetDataById<SysPolishTerm>(currentPos.equip[0].polishAttrs[i].attrId);
                    SysEquipVo vo = BaseDataMgr.instance.GetDataById<SysEquipVo>(currentPos.goodsId);
                    leftAttr[i].SetActive(true);
                    // Slider fill is the value divided by element [1] of the grade's range array.
                    // For example, 30 against 60 fills half.
                    NGUITools.FindInChild<UISlider>(leftAttr[i], "slider").value = (float)currentPos.equip[0].polishAttrs[i].attrVal / Singleton<PolishMode>.Instance.GetAtteValue(current, vo.grade)[1];
                    // Percent-type attributes are formatted by VoUtils.GetAttr; others show the
                    // raw number.
                    if (VoUtils.IsPercent((PropertyConst)currentPos.equip[0].polishAttrs[i].attrKey))
                    {
                        NGUITools.FindInChild<UILabel>(leftAttr[i], "slider/label").text = VoUtils.GetAttr(currentPos.equip[0].polishAttrs[i].attrVal);
                    }
                    else
                    {
                        NGUITools.FindInChild<UILabel>(leftAttr[i], "slider/label").text = currentPos.equip[0].polishAttrs[i].attrVal.ToString();
                    }
                    UILabel c = NGUITools.FindInChild<UILabel>(leftAttr[i], "name");
                    c.text = current.name;
                    c.color = GoodsConst.ConvertColor((int)current.color);
                    UIToggle t = NGUITools.FindInChild<UIToggle>(leftAttr[i], "suo");
                    t.value = lockList.Contains((uint)currentPos.equip[0].polishAttrs[i].slot);
                    nowFight += current.score / 100f * currentPos.equip[0].polishAttrs[i].attrVal;
                    // index copies i because the closure would otherwise see the shared loop
                    // variable's final value.
                    int index = i;
                    t.onStateChange = delegate(bool o)
                    {
                        if (o)
                        {

                            // Locking is refused once lockList holds MaxLock slots or all but one
                            // of the current attributes, so at least one stays unlocked. With 4
                            // attributes, at most 3 can be locked. A slot already in the list
                            // passes without a warning.
                            if (lockList.Count >= MaxLock || lockList.Count >= currentPos.equip[0].polishAttrs.Count - 1)
                            {
                                if (!lockList.Contains((uint)currentPos.equip[0].polishAttrs[index].slot))
                                {
                                    UIToggle.current.value = false;
                                    MessageManager.Show(LanguageManager.GetWord("PolishView_100"));
                                    return;
                                }
                            }
                            if (!lockList.Contains((uint)currentPos.equip[0].polishAttrs[index].slot))
                            {
                                lockList.Add((uint)currentPos.equip[0].polishAttrs[index].slot);
                                // UpdateInfo recomputes the lock cost and rebinds every row's
                                // handler.
                                UpdateInfo();
                            }
                        }
                        else
                        {
                            if (lockList.Contains((uint)currentPos.equip[0].polishAttrs[index].slot))
                            {
                                lockList.Remove((uint)currentPos.equip[0].polishAttrs[index].slot);
                                UpdateInfo();
                            }
                        }
                    };
                }
                else
                {
                    leftAttr[i].SetActive(false);
                }
                if (i < currentPos.equip[0].polishingAttrs.Count)
                {
                    SysPolishTerm current = BaseDataMgr.instance.GetDataById<SysPolishTerm>(currentPos.equip[0].polishingAttrs[i].attrId);
                    SysEquipVo vo = BaseDataMgr.instance.GetDataById<SysEquipVo>(currentPos.goodsId);
                    rightAttr[i].SetActive(true);
                    NGUITools.FindInChild<UISlider>(rightAttr[i], "slider").value = (float)currentPos.equip[0].polishingAttrs[i].attrVal / Singleton<PolishMode>.Instance.GetAtteValue(current, vo.grade)[1];
                    if (VoUtils.IsPercent((PropertyConst)currentPos.equip[0].polishingAttrs[i].attrKey))
                    {
                        NGUITools.FindInChild<UILabel>(rightAttr[i], "slider/label").text = VoUtils.GetAttr(currentPos.equip[0].polishingAttrs[i].attrVal);
                    }
                    else
                    {
                        NGUITools.FindInChild<UILabel>(rightAttr[i], "slider/label").text = currentPos.equip[0].polishingAttrs[i].attrVal.ToString();
                    }
                    UILabel c = NGUITools.FindInChild<UILabel>(rightAttr[i], "name");
                    c.text = current.name;
                    c.color = GoodsConst.ConvertColor((int)current.color);
                    nextFight += current.score / 100f * currentPos.equip[0].polishingAttrs[i].attrVal;
                }
                else
                {
                    rightAttr[i].SetActive(false);
                }
            }
            lbl_leftFight.text = ((int)nowFight).ToString();
            lbl_rightFight.text = ((int)nextFight).ToString();
        }

        /// <summary>
        /// Clearing currentPos makes UpdateEquipList auto-select the first cell. Effects left from
        /// an earlier opening are destroyed, so the Set*Effect methods create them again.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            currentPos = null;
            UpdateEquipList();
            if (saveEffect)
            {
                UnityEngine.Object.Destroy(saveEffect);
                saveEffect = null;
            }
            if (polishEffect)
            {
                UnityEngine.Object.Destroy(polishEffect);
                polishEffect = null;
            }
        }


        /// <summary>
        /// Listens to both modes: polish results redraw the panel, and goods changes refresh the
        /// cost labels.
        /// </summary>
        public override void RegisterUpdateHandler()
		{
            Singleton<PolishMode>.Instance.dataUpdated += UpdateHandler;
            Singleton<GoodsMode>.Instance.dataUpdated += UpdateHandler;
		}
		 
		public override void CancelUpdateHandler()
		{
            Singleton<PolishMode>.Instance.dataUpdated -= UpdateHandler;
            Singleton<GoodsMode>.Instance.dataUpdated -= UpdateHandler;
		}
		
		/// <summary>
		/// On UPDATE_INFO the item is found again by id, so currentPos holds the object PolishMode
		/// wrote, then the panel redraws and the polish effect plays. UPDATE_SAVE also rebuilds the
		/// grid so the score labels are recomputed. Goods updates redraw only while an item is
		/// selected.
		/// </summary>
		public void UpdateHandler(object sender, int code)
		{
            if (sender == Singleton<PolishMode>.Instance)
            {
                if (code == PolishMode.UPDATE_INFO)
                {
                    currentPos = Singleton<RoleMode>.Instance.GetCurEquipSetList(2, false).Find(o => o.id == currentPos.id);
                    UpdateInfo();
                    SetPolishEffect();
                }
                else if (code == PolishMode.UPDATE_SAVE)//保存的
                {
                    currentPos = Singleton<RoleMode>.Instance.GetCurEquipSetList(2, false).Find(o => o.id == currentPos.id);
                    UpdateInfo();
                    UpdateEquipList();
                    SetSaveEffect();
                }
            }
            else if (sender == Singleton<GoodsMode>.Instance)
            {
                if (code == Singleton<GoodsMode>.Instance.UPDATE_GOODS && currentPos != null)
                {
                    UpdateInfo();
                }
            }
		}

        /// <summary>
        /// The first call creates the effect through the callback, which stores it, sets it to
        /// loop, and parents it under sp_effect at scale 270 on the TopUI layer. Later calls switch
        /// the stored object off and on again.
        /// </summary>
        private void SetPolishEffect()
        {
            if (polishEffect)
            {
                polishEffect.SetActive(false);
                polishEffect.SetActive(true);
                return;
            }
            EffectMgr.Instance.CreateUIEffect("10040", Vector3.zero, null, true, delegate(GameObject o)
            {
                if (o)
                {
                    polishEffect = o;
                    EffectControler ec = o.GetComponent<EffectControler>();
                    ec.SetLoop(true);
                    o.transform.parent = sp_effect.transform;
                    o.transform.localPosition = new Vector3(0, 0, 0);
                    o.transform.localScale = Vector3.one * 270;
                    NGUITools.SetLayer(o, LayerMask.NameToLayer("TopUI"));
                }
            }, false, false, false, Priority.UIObj);
        }

        /// <summary>
        /// Same pattern as SetPolishEffect with another effect id; here the layer is set before
        /// reparenting.
        /// </summary>
        private void SetSaveEffect()
        {

            if (saveEffect)
            {
                saveEffect.SetActive(false);
                saveEffect.SetActive(true);
                return;
            }
            EffectMgr.Instance.CreateUIEffect("10041", Vector3.zero, null, true, delegate(GameObject o)
            {
                if (o)
                {
                    saveEffect = o;
                    EffectControler ec = o.GetComponent<EffectControler>();
                    ec.SetLoop(true);

                    NGUITools.SetLayer(o, LayerMask.NameToLayer("TopUI"));
                    o.transform.parent = sp_effect.transform;
                    o.transform.localPosition = new Vector3(0, 0, 0);
                    o.transform.localScale = Vector3.one * 270;
                }
            }, false, false, false, Priority.UIObj);
        }
    }
}
