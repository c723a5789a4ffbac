/*
 * Lets the player pick skill items from the bag and shows how much experience they would add to a
 * level held in SkillDestoryModel. It then sends the picks and animates the gain. Before opening,
 * setParent must be called, because HandleAfterOpenView puts the view under that transform.
 * Opening also loads the effects, reads the level rows and empties the grid. Auto-select fills the
 * grid, and clicking a slot toggles it in selectList and changes the advanceNum preview. The
 * upgrade button sends selectList. When the model sends UPDATE_INFO, ShowEffect plays the effects
 * and sets timer, and Update then moves CurExp toward advanceNum, going up a level as it passes
 * each level's exp.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Com.Game.Module.Role;
using com.game.consts;
using com.game.Public.Confirm;
using com.game.data;
using com.game.Public.Message;
using com.game.manager;
using com.game.module.effect;
using com.game.Public.Rules;
using com.game.module.test;
using PCustomDataType;
using UnityEngine;

namespace Com.Game.Module.Skill
{
    public class SkillDestoryView : BaseView<SkillDestoryView>
    {
        #region Enum
        /// <summary>
        /// Each entry holds an item id as key and the full stack count as val, and the upgrade
        /// button sends the list as it stands. selectItemContainer holds the matching slots, used
        /// for the fly-out effect.
        /// </summary>
        private List<PKeyValue> selectList = new List<PKeyValue>();
        private List<ItemContainer> selectItemContainer = new List<ItemContainer>();
        #endregion

        #region Func
        public SkillDestoryView() { }
        #endregion

        #region Override
        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        public override string url
        {
            get { return "UI/Role/SkillDestoryView.assetbundle"; }
        }

        public override void Destroy() 
        {
            base.Destroy();
        }

        #endregion

        #region Control
        private Transform parent;
        /// <summary>
        /// This must be called before the view opens, because HandleAfterOpenView reads parent and
        /// its UIPanel.
        /// </summary>
        public void setParent(Transform transform)
        {
            this.parent = transform;
        }

        private GameObject none;
        private GameObject jianTou;
        private UIScrollView _sc;
        private UIGrid _grid;
        private UISlider _slider;
        private UILabel lab_zhanli;
        private UILabel lab_exp;
        private UILabel lab_Lvl;
        private UILabel lab_curLvl;
        private UILabel lab_nextLvl;
        private UIGrid _attrGrid1;
        private UIGrid _attrGrid2;
        private GameObject advanceShow;

        /// <summary>
        /// CurExp is the experience the bar shows. advanceNum is the total after the selected items
        /// are added. addExp is how far CurExp moves for each unit of timer, and timer counts down
        /// in Update.
        /// </summary>
        private float CurExp;
        private uint advanceNum;
        private bool IsMax;
        private SysFurnaceGrow curGrow;
        private SysFurnaceGrow nextGrow;
        private TweenPosition go_target;
        private GameObject effect_xishuo;
        private GameObject effect_qiu;
        private GameObject effect_bao;
        private UITexture bg;
        private GameObject go_sliderTarget;
        private GameObject TargetEffect;
        private GameObject Effect;
        private GameObject Effect1;
        private GameObject Effect2;
        private float addExp;
        private float timer;

        protected override void Init()
        {
            bg = FindInChild<UITexture>("right/bg1");
            go_target = FindInChild<TweenPosition>("left/target");
            advanceShow = FindChild("left/slider/show"); 

            go_sliderTarget = FindChild("left/target1");

            go_sliderTarget.SetActive(false);

            none = FindChild("left/nonr");
            jianTou = FindChild("right/arrs/jiantou");
            _sc = FindInChild<UIScrollView>("left/list/sv_");
            _grid = FindInChild<UIGrid>("left/list/sv_/grid_");
            _slider = FindInChild<UISlider>("left/slider");
            lab_exp = FindInChild<UILabel>("left/slider/lab_exp");
            lab_zhanli = FindInChild<UILabel>("right/zhanli/zhanli");
            lab_Lvl = FindInChild<UILabel>("right/Lvl");
            lab_curLvl = FindInChild<UILabel>("right/curLvl");
            lab_nextLvl = FindInChild<UILabel>("right/nextLvl");
            _attrGrid1 = FindInChild<UIGrid>("right/arrs/grid1");
            _attrGrid2 = FindInChild<UIGrid>("right/arrs/grid2");

            FindInChild<Button>("right/btn_ruls").onClick = (GameObject o) =>
            {
                RulesView.instance.ShowWindow(550);
            };

            // Auto-select replaces the whole grid with every item GoodsMode reports, and each one
            // starts selected.
            FindInChild<Button>("left/btn_autoSelect").onClick = (GameObject o) =>
            {
                List<PGoods> skillBagItems = Singleton<GoodsMode>.Instance.GetCanDestroySkillListInBag();
                if (skillBagItems != null && skillBagItems.Count > 0)
                {
                    ShowSkillList(skillBagItems);
                    MessageManager.Show("放入成功", MessageManager.ShowType.NORMAL);
                }
                else
                {
                    MessageManager.Show("没有可以放入的道具", MessageManager.ShowType.NORMAL);
                }
            };

            // The request is refused when the level is at its maximum or nothing is selected, and
            // a message is shown instead.
            FindInChild<Button>("left/btn_up").onClick = (GameObject o) =>
            {
                if (IsMax)
                {
                    MessageManager.Show("已满级", MessageManager.ShowType.NORMAL);
                    return;
                }
                if (selectList.Count > 0)
                {
                    Singleton<SkillDestoryControl>.Instance.Sen_164_2(selectList);             
                }
                else
                    MessageManager.Show("先放入道具", MessageManager.ShowType.NORMAL);
            };
        }

        protected override void HandleAfterOpenView()
        {
            CreateEffect();
            UtilsHelper.AddChild(parent, this.transform, true);
            // Any child panel whose depth is below the parent's gets the parent's depth added, so
            // it draws above the parent. For example, with a parent depth of 10, a child at 3
            // becomes 13 and a child at 15 stays at 15.
            int index = parent.GetComponent<UIPanel>().depth;
            UIPanel[] panels = this.transform.GetComponentsInChildren<UIPanel>(true);
            if (panels != null)
            {
                int panelLen = panels.Length;
                for (int i = 0; i < panelLen; ++i)
                {
                    if (panels[i].depth < index)
                    {
                        panels[i].depth += index;
                    }
                }
            }
            // This must run first, because the next line reads IsMax and curGrow.
            UpdateAttrInfo();
            // Both values get the same number, so no preview gain shows at open. At the maximum
            // level the bar starts at that level's full exp, and otherwise it starts at the
            // model's exp.
            CurExp = advanceNum = (uint)(IsMax ? curGrow.exp : (int)Singleton<SkillDestoryModel>.Instance.exp);
            ShowSkillList(null, true);
            base.HandleAfterOpenView();
        }

        /// <summary>
        /// Each effect is created only while its field is still null or destroyed, so reopening
        /// reuses what exists, and a reused Effect2 is hidden again. Each callback checks
        /// lab_zhanli, go_target or IsOpened before attaching, so a load that finishes after those
        /// are gone attaches nothing.
        /// </summary>
        private void CreateEffect()
        {
            if (!Effect)
            {
                AssetManager.Instance.LoadAsset<GameObject>("Effect/UI/10457.assetbundle", obj =>
                {
                    if (obj != null && lab_zhanli)
                    {
                        obj.name = "effect";
                        Effect = NGUITools.AddChild(lab_zhanli.transform.gameObject, obj);
                        NGUITools.SetLayer(Effect.gameObject, LayerMask.NameToLayer("Viewport"));
                        
                    }
                }, null, true, true, Priority.defalt);
            }
            if (!TargetEffect)
            {
                AssetManager.Instance.LoadAsset<GameObject>("Effect/UI/550004.assetbundle", obj =>
                {
                    if (obj != null && go_target)
                    {
                        obj.name = "targetEffect";
                        TargetEffect = NGUITools.AddChild(go_target.gameObject, obj);
                        // ShowEffect uses these three particle children in turn, so they are found
                        // here and start inactive.
                        effect_xishuo = TargetEffect.transform.Find("EFFECT/lizi_xishuo").gameObject;
                        effect_qiu = TargetEffect.transform.Find("EFFECT/lizi_qiu").gameObject;
                        effect_bao = TargetEffect.transform.Find("EFFECT/lizi_bao").gameObject;
                        effect_xishuo.SetActive(false);
                        effect_qiu.SetActive(false);
                        effect_bao.SetActive(false);
                    }
                }, null, true, true, Priority.defalt);
            }
            if (!Effect1)
            {
                EffectMgr.Instance.CreateUIEffect("550001", Vector3.zero, null, true, delegate(GameObject child)
                {
                    if (IsOpened && child)
                    {
                        child.name = "effect1";
                        Effect1 = child;
                        Effect1.transform.parent = bg.transform;
                        Effect1.transform.localPosition = Vector3.zero;
                        Effect1.transform.localScale = Vector3.one;
                        var ed = NGUITools.AddMissingComponent<Assets.Scripts.com.game.module.effect.EffectDepth>(Effect1);
                        ed.AddLayer(lab_zhanli, "Viewport", false);
                    }
                }, false, false, false, Priority.UIObj);
            }
            if (!Effect2)
            {
                AssetManager.Instance.LoadAsset<GameObject>("Effect/UI/550002.assetbundle", obj =>
                {
                    if (obj != null && lab_zhanli)
                    {
                        obj.name = "effect2";
                        Effect2 = NGUITools.AddChild(bg.transform.gameObject, obj);
                        Effect2.transform.localPosition = new Vector3(0, 10, 0);
                        Effect2.SetActive(false);
                        var ed = NGUITools.AddMissingComponent<Assets.Scripts.com.game.module.effect.EffectDepth>(Effect2);
                        ed.AddLayer(lab_zhanli, "TopUI", false);
                    }
                }, null, true, true, Priority.defalt);
            }
            else
            {
                Effect2.SetActive(false);
            }
        }

        protected override void HandleBeforeCloseView()
        {
            // The list is emptied, which clears both selection lists, and the ShowEffect coroutine
            // is stopped.
            ShowSkillList(null, true);
            CoroutineManager.StopCoroutine("ShowEffect");
        }


        /// <summary>
        /// 熔炉等级属性
        /// </summary>
        /// <param name="Update">是否升级后</param>
        private void UpdateAttrInfo(bool Update = false)
        {
            // With Update set, the rows step from the current curGrow.level instead of the model.
            // Otherwise they come from the model level: at level 5, curGrow is row 5 and nextGrow
            // is row 6.
            if (Update)
            {
                curGrow = BaseDataMgr.instance.GetDataById<SysFurnaceGrow>((uint)(curGrow.level + 1));
                nextGrow = BaseDataMgr.instance.GetDataById<SysFurnaceGrow>((uint)(curGrow.level + 2));
            }
            else
            {
                curGrow = BaseDataMgr.instance.GetDataById<SysFurnaceGrow>(Singleton<SkillDestoryModel>.Instance.level);
                nextGrow = BaseDataMgr.instance.GetDataById<SysFurnaceGrow>((uint)(Singleton<SkillDestoryModel>.Instance.level + 1));
            }
            // A missing next row marks the maximum level. This hides the arrow and the next-level
            // grid and moves the current labels left.
            IsMax = nextGrow == null;

            // The level label reads the model's level, not curGrow.level.
            lab_Lvl.text = Singleton<SkillDestoryModel>.Instance.level + "\n级";
            jianTou.SetActive(!IsMax);
            _attrGrid2.SetActive(!IsMax);
            if (IsMax)
            {
                lab_curLvl.text = "已满级";
                lab_nextLvl.text = string.Empty;
                lab_curLvl.transform.localPosition = new Vector3(-20, -225, 0);
                _attrGrid1.transform.localPosition = new Vector3(-40, 0, 0);
            }
            else
            {
                lab_curLvl.text = Singleton<SkillDestoryModel>.Instance.level + "级";
                lab_nextLvl.text = Singleton<SkillDestoryModel>.Instance.level + 1 + "级";
                lab_curLvl.transform.localPosition = new Vector3(-150, -225, 0);
                _attrGrid1.transform.localPosition = new Vector3(-195, 0, 0);
                UpdateAttrByAttribute(_attrGrid2, nextGrow.attribute);
            }
            UpdateAttrByAttribute(_attrGrid1, curGrow.attribute, true);
        }

        /// <summary>
        /// 显示属性
        /// </summary>
        private void UpdateAttrByAttribute(UIGrid grid, uint[][] attr,bool showPower=false)
        {
            // One grid child is fetched per attribute entry. In each entry, [0] is the attribute
            // key and [1] is its value.
            List<GameObject> goList = VoUtils.GetGameObjList(grid, attr.Length);
            string attrName;
            string attrValue;
            Dictionary<uint, uint> intAttr = new Dictionary<uint, uint>();
            for (int i = 0; i < goList.Count; i++)
            {
                uint[] attrItem = attr[i];
                if (showPower)
                 { intAttr.Add( attr[i][0] , attr[i][1]);} 
                VoUtils.GetAttr3(attrItem, out attrName, out attrValue);
                goList[i].FindInChild<UILabel>().text = string.Format("[96612D]{0}:[402d27]{1}", attrName, attrValue);
            }
            if(showPower)
            {
                // The fight power shown comes only from the current level's attributes, since only
                // the call for _attrGrid1 passes showPower.
                uint power = GoodsConst.CalcFightPoint(VoUtils.RevertFormatAttr(intAttr), true);
                lab_zhanli.text = power.ToString();

            }
        }

        private void ShowSkillList(List<PGoods> list = null, bool reset = false)
        {
            // A null list empties the grid and leaves advanceNum as it is, which lets ShowEffect
            // keep the new total after clearing. A non-null list resets advanceNum to the model's
            // exp before adding up the items.
            if (list == null)
                list = new List<PGoods>();
            else
                advanceNum = Singleton<SkillDestoryModel>.Instance.exp;
            selectList.Clear();
            selectItemContainer.Clear();
            // There are at least 35 slots, rounded up to whole rows of 7. For example, 40 items
            // gives ceil(40/7)=6 rows, which is 42 slots, while exactly 35 items stays at 35.
            int max = list.Count > 35 ? (int)Math.Ceiling(list.Count / 7f) * 7 : 35;
            List<GameObject> items = VoUtils.GetGameObjList(_grid, max);
            for (int i = 0; i < items.Count; i++)
            {
                var ic = items[i].gameObject.AddMissingComponent<ItemContainer>().initContainer();
                var yes = NGUITools.FindChild(items[i].gameObject, "go_flag");
                // Slots past the list are emptied and get no click handler.
                if (i >= list.Count)
                {
                    yes.SetActive(false);
                    ic.Clear();
                    ic.onClick = null;
                    continue;
                }
                var v = list[i];
                ic.setGoods(v.goodsId, v.id);
                ic.SetBind(0);
                ic.updateGoodsSprite();
                ic.setTipsActive();
                ic.FindInChild<UILabel>("num").text = "0/" + v.count;
                yes.SetActive(true);
                // The click closure captures this slot's p, ic and yes, so each click toggles only
                // its own entry.
                PKeyValue p = new PKeyValue();
                p.key = v.id;
                p.val = v.count;
                selectList.Add(p);
                selectItemContainer.Add(ic);
                SetEffect(items[i].transform, "550003", "go_effect");
                // Each selected item adds its SysFurnaceItem furnace_num times its stack count.
                // For example, furnace_num 20 with a count of 3 adds 60.
                advanceNum += (uint)(BaseDataMgr.instance.GetDataById<SysFurnaceItem>(v.goodsId).furnace_num * v.count);
                // The whole stack is selected, so the label shows count/count.
                ic.FindInChild<UILabel>("num").text = v.count + "/" + v.count;
                ic.onClick = (GameObject o) =>
                {
                    if (selectList.Contains(p))
                    {
                        yes.SetActive(false);
                        selectList.Remove(p);
                        selectItemContainer.Remove(ic);
                        advanceNum -= (uint)(BaseDataMgr.instance.GetDataById<SysFurnaceItem>(v.goodsId).furnace_num * v.count);
                        UpdateAdvanceShow(true);
                    }
                    else
                    {
                        yes.SetActive(true);
                        selectList.Add(p);
                        selectItemContainer.Add(ic);
                        advanceNum += (uint)(BaseDataMgr.instance.GetDataById<SysFurnaceItem>(v.goodsId).furnace_num * v.count);
                        UpdateAdvanceShow(true);
                    }
                };
            }

            if (reset)
            {
                this._sc.ResetPosition();
            }
            UpdateAdvanceShow(true);
        }

        private void SetEffect(Transform item, string effectId, string effName)
        {
            // A slot that already has this effect only hides it. Otherwise the effect is created
            // once, named effName and attached hidden.
            Transform effect = item.Find(effName);
            if (effect != null)
            {
                effect.gameObject.SetActive_EX(false);
                return;
            }
            EffectMgr.Instance.CreateUIEffect(effectId, item.position, null, false, delegate(GameObject child)
            {
                if (child != null)
                {
                    if (IsOpened)
                    {
                        // A copy attached by an earlier request is destroyed first, so each slot
                        // ends up with only one. If the view has closed, the new child is
                        // destroyed instead.
                        if (item.Find(effName) != null)
                            GameObject.Destroy(item.Find(effName).gameObject);
                        child.name = effName;
                        UtilsHelper.AddChild(item, child.transform, true);
                        var ed = NGUITools.AddMissingComponent<Assets.Scripts.com.game.module.effect.EffectDepth>(child);
                        ed.AddLayer(NGUITools.FindInChild<UIWidget>(item.gameObject, "icon"), "TopUI", true);
                        child.SetActive_EX(false);
                    }
                    else
                    {
                        GameObject.Destroy(child);
                    }
                }
            }, false, false, false, Priority.UIObj);
        }

        /// <summary>
        /// When show is set, the preview overlay is scaled by advanceNum/curGrow.exp, capped at 1,
        /// and hidden when there is no gain. For example, with curGrow.exp 100, CurExp 30 and
        /// advanceNum 40, the scale is 0.4 and the label reads "30/100 +10". When show is false,
        /// the overlay keeps its scale.
        /// </summary>
        private void UpdateAdvanceShow(bool show)
        {
            if (show)
            {
                if (advanceNum > CurExp)
                {
                    float value = (float)advanceNum / curGrow.exp;
                    advanceShow.transform.localScale = new Vector3(value > 1 ? 1 : value, 1, 1);
                }
                else
                    advanceShow.transform.localScale = Vector3.zero;
            }
            _slider.value = IsMax ? 1 : CurExp / curGrow.exp;
            lab_exp.text = IsMax ? "[DB0606]已满级" : string.Format("{0}/{1} [00cc2d]{2}", (int)CurExp, curGrow.exp, advanceNum - CurExp > 0 ? "+" + (advanceNum - (int)CurExp).ToString() : string.Empty);
        }

        private void UpdateSlider()
        {
            // Once the animated exp reaches the level's requirement, the leftover exp is worked
            // out first, because UpdateUpLvlAddExp reads the old curGrow.level before
            // UpdateAttrInfo replaces it.
            if (CurExp >= curGrow.exp)
            {
                UpdateUpLvlAddExp();
                UpdateAttrInfo();
                ShowUpLvlEffect();
            }
            UpdateAdvanceShow(false);
        }


        /// <summary>
        /// Takes the exp of each level crossed from advanceNum, and the bar restarts at 0. For
        /// example, with curGrow.level 3, model level 5 and rows 3 and 4 needing 100 and 150, an
        /// advanceNum of 300 becomes 50.
        /// </summary>
        private void UpdateUpLvlAddExp()
        {
            CurExp = 0;
            for (uint i = (uint)curGrow.level; i < Singleton<SkillDestoryModel>.Instance.level; i++)
            {
                advanceNum -= (uint)BaseDataMgr.instance.GetDataById<SysFurnaceGrow>(i).exp;
            }
            addExp = advanceNum - CurExp;
        }

        private void ShowUpLvlEffect()
        {
            if (Effect2 != null)
            {
                // Switching the effect off and then on restarts it even while it is already
                // active.
                Effect2.SetActive_EX(false);
                Effect2.SetActive_EX(true);
            }
        }
        #endregion

        #region MEvent
        public override void RegisterUpdateHandler()
        {
            base.RegisterUpdateHandler();
            // This subscription is paired with the removal in CancelUpdateHandler, so DataUpdated
            // runs only while registered.
            Singleton<SkillDestoryModel>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            base.CancelUpdateHandler();
            Singleton<SkillDestoryModel>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<SkillDestoryModel>.Instance)
            {
                // UPDATE_FURNACE causes no change here.
                if (code == Singleton<SkillDestoryModel>.Instance.UPDATE_FURNACE)
                {

                }
                else if (code == Singleton<SkillDestoryModel>.Instance.UPDATE_INFO)
                {
                    foreach (var v in selectItemContainer)
                    {
                        Transform itemInfo = v.transform;
                        // Giving IsVisible the same point for all four corners makes it test only
                        // the slot's position, so only slots shown in the scroll panel fly to
                        // go_target.
                        if (itemInfo != null && this._sc.GetComponent<UIPanel>().IsVisible(itemInfo.transform.position, itemInfo.transform.position, itemInfo.transform.position, itemInfo.transform.position))
                        {
                            v.ShowDestoryItemEffect(go_target.transform, 0.5f);
                        }
                    }
                    CoroutineManager.StartCoroutine(ShowEffect(), true);
                }
            }
        }

        /// <summary>
        /// Plays a fixed sequence of about 3.2 seconds (0.4 + 1.5 + 1 + 0.3). The effect_ fields
        /// must already be loaded by CreateEffect. The sequence then sets addExp to the remaining
        /// gain and sets timer from SysMiscClient row 1060, or to 1 if that row is missing.
        /// </summary>
        private IEnumerator ShowEffect()
        {
            yield return new WaitForSeconds(0.4f);
            // The grid is emptied with a null list, so advanceNum keeps the new total for the bar
            // animation.
            ShowSkillList(null, true);
            go_target.transform.localPosition = new Vector3(0, 55, 0);
            effect_xishuo.SetActive(true);
            effect_qiu.SetActive(true);
            yield return new WaitForSeconds(1.5f);
            effect_xishuo.SetActive(false);
            go_target.to = go_sliderTarget.transform.localPosition;
            go_target.Begin();
            yield return new WaitForSeconds(1);
            effect_qiu.SetActive(false);
            effect_bao.SetActive(true);
            yield return new WaitForSeconds(0.3f);
            effect_bao.SetActive(false);
            addExp = advanceNum - CurExp;
            SysMiscClient vo = BaseDataMgr.instance.GetDataById<SysMiscClient>(1060);
            if (vo != null)
            {
                timer = vo.num[0][0];
            }
            else
            {
                timer = 1;
            }
            CoroutineManager.StopCoroutine("ShowEffect");
        }

        /// <summary>
        /// The timer falls at three times real time, so a timer of 1 lasts about a third of a
        /// second. Over that time the per-frame steps add about addExp * timer to CurExp. When the
        /// timer runs out, CurExp is set to advanceNum whatever the steps added.
        /// </summary>
        public override void Update()
        {
            if (timer > 0)
            {
                timer -= Time.deltaTime * 3;
                if (timer <= 0)
                {
                    CurExp = advanceNum;
                    // UpdateSlider runs every frame, so a level crossed partway through the
                    // animation is handled as soon as CurExp reaches it.
                    UpdateSlider();
                    UpdateAdvanceShow(true);
                    go_sliderTarget.SetActive(false);
                }
                else
                {
                    this.CurExp += addExp * Time.deltaTime * 3;
                    UpdateSlider();
                }

            }
        }
        #endregion
    }
}
