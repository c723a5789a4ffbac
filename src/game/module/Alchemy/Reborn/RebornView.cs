/*
 * Drives the reborn panel (panel 126), where the player places two pieces of equipment from a side
 * bag and sends them to the server with a chosen side. The first pick fills item1. The second
 * fills item2 and also fills item3 with a preview built by RebornMode.TryReborn. Two exclusive
 * toggles pick the side; Reborn sends both ids with that choice. The view then waits for
 * RebornMode to raise code 111, which resets the slots and shows tips for item1 if it still holds
 * goods. Removing a slot clears the slots after it and reloads the bag.
 */
using com.game.vo;
using com.game.manager;
using com.game.data;
using com.game.consts;
using Com.Game.Module.Waiting;
using com.game.Public.Message;
using com.game.module.test;
using com.game.module.Alchemy.SimpleBag;
using Com.Game.Module.Tips;
using Com.Game.Module.Role;
using com.game.utils;
using com.game.Public.Rules;
using com.game.module.effect;
using PCustomDataType;
using UnityEngine;

namespace game.module.Alchemy.Reborn
{
    class RebornView : BaseView<RebornView>
    {
        public RebornView()
        {
        }

        /// <summary>
        /// Holds the first pick. Its Id is sent first by Reborn and is compared with the id carried
        /// by a code-111 update.
        /// </summary>
        private ItemContainer item1;
        /// <summary>
        /// Holds the second pick. Filling it triggers the item3 preview.
        /// </summary>
        private ItemContainer item2;
        /// <summary>
        /// Preview slot. Its GoodsInfo comes from RebornMode.TryReborn applied to item1 and item2.
        /// </summary>
        private ItemContainer item3;
        private ItemContainer item4;//辅助显示，进阶变化
        private ItemContainer item5;//辅助显示，进阶变化

        /// <summary>
        /// Remove buttons for item1 and item2. Each is shown only while its slot holds goods.
        /// </summary>
        private Button rm1;
        private Button rm2;
        private Button btnUp;

        private UISlider sliderExp;
        private UILabel labExp;
        /// <summary>
        /// Reborn reads this label back with int.Parse to check the cost, so its text doubles as
        /// the stored gold cost.
        /// </summary>
        private UILabel labGold;
        private UILabel labRebornPlan;
        /// <summary>
        /// Exclusive side toggles. Reborn sends 1 when the left one is on and 2 otherwise.
        /// </summary>
        private UIToggle ckb_left;
        private UIToggle ckb_right;
        private UILabel left_desc;
        private UILabel right_desc;
        private UILabel lbl_desc;
        /// <summary>
        /// Tick sprites kept in step with the toggles by onToggleChange and clearSelectPro.
        /// </summary>
        private UISprite left_gou;
        private UISprite right_gou;

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        public override bool isDestroy
        {
            get { return false; }
        }

        public override int panelID
        {
            get { return 126; }
        }

        protected override void Init()
        {
            // The rule button opens the rules window keyed by this panel's id, 126.
            FindInChild<UIWidgetContainer>("rule").onClick = (GameObject go) =>
            {
                RulesView.instance.ShowWindow(panelID);
            };

            // AddMissingComponent reuses an ItemContainer already on each child, or adds one,
            // before initContainer runs.
            item1 = NGUITools.AddMissingComponent<ItemContainer>(FindChild("item1")).initContainer();
            item2 = NGUITools.AddMissingComponent<ItemContainer>(FindChild("item2")).initContainer();
            item3 = NGUITools.AddMissingComponent<ItemContainer>(FindChild("item3")).initContainer();
            item4 = NGUITools.AddMissingComponent<ItemContainer>(FindChild("item4")).initContainer();
            item5 = NGUITools.AddMissingComponent<ItemContainer>(FindChild("item5")).initContainer();
            
            // Built-in tips are turned off so clicks reach OnItemTips, which adds a remove button
            // to the tips.
            item1.setTipsActive(false);
            item1.onClick = delegate(GameObject o)
            {
                OnItemTips(o,item1);
            };
            
            item2.setTipsActive(false);
            item2.onClick = delegate(GameObject o)
            {
                OnItemTips(o,item2);
            };

            // Preview slots use OnItem3Tips, which shows attributes taken from whichever side is
            // selected.
            item3.setTipsActive(false);
            item3.onClick = delegate(GameObject o)
            {
                OnItem3Tips(o,item3);
            };
            item4.setTipsActive(false);
            item4.onClick = delegate(GameObject o)
            {
                OnItem3Tips(o,item4);
            };
            item5.setTipsActive(false);
            item5.onClick = delegate(GameObject o)
            {
                OnItem3Tips(o, item5);
            };

            rm1 = this.FindInChild<Button>("rm1");
            rm2 = this.FindInChild<Button>("rm2");
            rm1.onClick = delegate(GameObject go)
            {
                RemoveItem1();
            };
            rm2.onClick = delegate(GameObject go)
            {
                RemoveItem2();
            };
            // Both remove buttons start hidden because the slots start empty.
            rm1.SetActive(false);
            rm2.SetActive(false);

            btnUp = this.FindInChild<Button>("btn_up");
            btnUp.onClick = Reborn;

            sliderExp = this.FindInChild<UISlider>("exp");
            labExp = this.FindInChild<UILabel>("exp/label");
            labGold = this.FindInChild<UILabel>("gold/num");
            labRebornPlan = this.FindInChild<UILabel>("bg/plan");
            ckb_left = this.FindInChild<UIToggle>("chb_left");
            left_desc = this.FindInChild<UILabel>("chb_left/label");
            left_gou = this.FindInChild<UISprite>("chb_left/gou");
            ckb_right = this.FindInChild<UIToggle>("chb_right");
            right_desc = this.FindInChild<UILabel>("chb_right/label");
            right_gou = this.FindInChild<UISprite>("chb_right/gou");
            // One handler serves both toggles and uses UIToggle.current to tell which one fired.
            ckb_left.onStateChange = ckb_right.onStateChange = onToggleChange;
            // Neither side starts selected, so Reborn asks the player to choose before anything is
            // sent.
            clearSelectPro();
            lbl_desc = this.FindInChild<UILabel>("bg/desc");//统一替代说明
            NGUITools.SetActive(lbl_desc, false);

            // Puts the preview slot, plan text and cost into their empty-state form.
            InitRebornOther();
        }

        /// <summary>
        /// Opens equipment tips for item1 or item2 with one extra button that removes the slot. The
        /// button treats any slot other than item1 as item2, so removing item1 through it also
        /// empties item2.
        /// </summary>
        private void OnItemTips(GameObject o,ItemContainer item)
        {
            // An empty slot shows no tips.
            if (item.GoodsInfo == null) return;

            Singleton<EquiptTipsView>.Instance.AddFuncBtns(LanguageManager.GetWord("RebornView_100"), (GameObject ojj) =>
            {
                Singleton<EquiptTipsView>.Instance.CloseView();
                if (item == item1)
                {
                    RemoveItem1();
                }
                else
                {
                    RemoveItem2();
                }
            });
            Singleton<EquiptTipsView>.Instance.OpenViewByVo(item.GoodsInfo, EquiptTipsState.FuncBtns, Com.Game.Module.Tips.PopupRule.NONE, o.transform.position.x, o.transform.position.y);
        }

        protected override void HandleAfterOpenView()
        {
            // The side bag opens inside this panel's UIPanel. BagSelectCallBack receives each
            // pick, ShowRule filters the entries, and showArrowRule is passed as the last
            // callback.
            Singleton<SimpleBagView>.Instance.OpenView(gameObject.GetComponent<UIPanel>(), SimpleBagState.BAG_STAR_BODY, BagSelectCallBack, ShowRule, false,
                null,showArrowRule);

        }

        /// <summary>
        /// Counts the pieces sharing goods' goodsId across worn equipment and the bag, and returns
        /// true when there are at least two. For example, one worn copy plus one bag copy gives 2
        /// and returns true, while a single bag copy gives 1 and returns false.
        /// </summary>
        private bool showArrowRule(PGoods goods) 
        {
            byte count = 0;

            byte flag = getEquipIsWhere(goods);

            foreach (PGoods vo in Singleton<RoleMode>.Instance.equipList)
            {
                if (vo.goodsId == goods.goodsId && flag != 2)
                {
                    count++;
                }
            }
            foreach (PGoods vo2 in Singleton<GoodsMode>.Instance.AllDic.Values)
            {
                if (vo2.goodsId == goods.goodsId)
                {
                    count++;
                }
            }
            return count >= 2;
        }

        /// <summary>
        /// 判断装备位置
        /// </summary>
        /// <param name="goods"></param>
        /// <returns>0为背包或其他，1为已装备装备</returns>
        private byte getEquipIsWhere(PGoods goods)
        {
            // The bag is searched first by unique id, so an id present in both lists reports 0. A
            // piece found in neither list also reports 0.
            foreach (PGoods vo in Singleton<GoodsMode>.Instance.AllDic.Values)
            {
                if (vo.id == goods.id)
                {
                    return 0;
                }
            }
            foreach (PGoods vo in Singleton<RoleMode>.Instance.equipList)
            {
                if (vo.id == goods.id)
                {
                    return 1;
                }
            }
            return 0;
        }

        private bool ShowRule(PGoods good)
        {
            // Only equipment passes. Its config must have type 1 and color at least 5, so color 4
            // is hidden and color 5 is listed.
            if (!GoodsConst.IsEquip(good.goodsId))
                return false;
            SysEquipVo vo = BaseDataMgr.instance.GetDataById<SysEquipVo>(good.goodsId);
            if (vo.type != 1 || vo.color < 5)
            {
                return false;
            }
            return true;
        }

        protected override void HandleBeforeCloseView()
        {
            // RemoveItem1 empties both slots, the previews and the side texts, so the panel
            // reopens empty.
            RemoveItem1();
            Singleton<SimpleBagView>.Instance.CloseView();
        }

        public override void RegisterUpdateHandler()
        {
            // Must be balanced by CancelUpdateHandler, or this view stays subscribed to the
            // singleton mode.
            Singleton<RebornMode>.Instance.dataUpdatedWithParam += Instance_dataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<RebornMode>.Instance.dataUpdatedWithParam -= Instance_dataUpdatedWithParam;
        }

        private void Instance_dataUpdatedWithParam(object sender,int code, object param)
        {
            // Only code 111 is handled. Its param is a boxed uint equipment id, and the cast below
            // throws for any other type.
            if (code == 111)
            {
                uint id = (uint)param;
                if (id != item1.Id)//不是当前点击的物品，重置温养
                {
                    item1.Clear();

                    NGUITools.FindChild(item1.gameObject, "label").SetActive(true);
                    rm1.SetActive(false);
                }
                else
                {
                    // Calls setGoods again with item1's own ids, so the slot is rebuilt in place.
                    item1.setGoods(item1.GoodsId,item1.Id, true);
                }
                // Whichever branch ran, the second slot is emptied after a code-111 result.
                item2.Clear();
                NGUITools.FindChild(item2.gameObject, "label").SetActive(true);
                rm2.SetActive(false);

                //清空洗练物品
                InitRebornOther();

                // Shows tips for item1 again; nothing appears if the first branch emptied it.
                OnItemTips(item1.gameObject, item1);
                return;
            }
        }

        /// <summary>
        /// 温养按钮
        /// </summary>
        /// <param name="obj"></param>
        private void Reborn(GameObject obj)
        {
            // Both slots must be filled. A click with either slot empty does nothing and shows no
            // message.
            if (item1.GoodsId == 0)
            {
                return;
            }
            if (item2.GoodsId == 0)
            {
                return;
            }
            // A side must be chosen; otherwise a message is shown and nothing is sent.
            if (!ckb_left.value && !ckb_right.value)
            {
                MessageManager.Show(LanguageManager.GetWord("RebornView_600"), MessageManager.ShowType.NORMAL);
                return;
            }

            // The cost is read back from labGold's text, so that text must be numeric whenever
            // both slots are filled.
            if(!GoodsConst.isGoldEnough(int.Parse(labGold.text))) {
                return;
            }

            // byte.Parse("1") and byte.Parse("2") simply yield 1 for the left side and 2 for the
            // right.
            Singleton<RebornControl>.Instance.Reborn(item1.Id, item2.Id,ckb_left.value?byte.Parse("1"):byte.Parse("2"));
            // resetAttr(3) copies the right text into the left label when the right side was
            // chosen, then clears the choice.
            resetAttr(3);

            // The waiting view is opened after the request is sent, while the reply is pending.
            Singleton<WaitingView>.Instance.OpenView();
        }

        /// <summary>
        /// 移除物品一
        /// </summary>
        private void RemoveItem1()
        {
            // Removing the first slot also empties the second, so no lone second piece remains.
            item1.Clear();
            NGUITools.FindChild(item1.gameObject, "label").SetActive(true);
            rm1.SetActive(false);
            item2.Clear();
            NGUITools.FindChild(item2.gameObject, "label").SetActive(true);
            rm2.SetActive(false);
            // The bag is reloaded with false here, whereas RemoveItem2 passes true and then passes
            // item1's goodsId on to the bag.
            Singleton<SimpleBagView>.Instance.ReLoad(false);

            //清空洗练物品
            InitRebornOther();
            resetAttr(1);

            // The extra preview slots item4 and item5 are cleared only on this path.
            item4.Clear();
            item5.Clear();
        }

        /// <summary>
        /// 移除物品二
        /// </summary>
        private void RemoveItem2()
        {
            // If item1 is still filled, the bag is reloaded and given item1's goodsId and goods,
            // as after the first pick in SetItem. Otherwise it is reloaded again with false.
            Singleton<SimpleBagView>.Instance.ReLoad(true);
            if (item1.Id > 0)
            {
                Singleton<SimpleBagView>.Instance.ChangeFromGoodsId(item1.GoodsId);
                Singleton<SimpleBagView>.Instance.UpdateCurItem(item1.GoodsInfo);
            }
            else
            {
                Singleton<SimpleBagView>.Instance.ReLoad(false);
            }
            item2.Clear();
            NGUITools.FindChild(item2.gameObject, "label").SetActive(true);
            rm2.SetActive(false);

            InitRebornOther();
            // resetAttr(2) clears only the right text and the side choice.
            resetAttr(2);
        }

        /// <summary>
        /// 清空洗练后的属性
        /// </summary>
        private void InitRebornOther()
        {
            // Empties the preview and shows its placeholder label. SetExp then rewrites the plan
            // text from whichever slots remain.
            item3.Clear();
            NGUITools.FindChild(item3.gameObject, "label").SetActive(true);
            SetExp();
        }

        /// <summary>
        /// 设置经验slider
        /// </summary>
        private void SetExp()
        {
            // The plan text comes from the first filled source in this order: the item3 preview
            // when item2 is filled, then item1, then empty-state text with zero cost. A transLvl
            // above 0 is formatted into RebornView_200, and 0 uses RebornView_300.
            if (item2.GoodsId > 0)
            {
                // Reads the preview built by SetItem3, not item2 itself.
                PEquip equip = item3.GoodsInfo.equip[0];
                if (equip == null)
                {
                    return;
                }

                if (equip.transLvl > 0)
                {
                    labRebornPlan.text = string.Format(LanguageManager.GetWord("RebornView_200"), equip.transLvl);
                }
                else
                {
                    labRebornPlan.text = LanguageManager.GetWord("RebornView_300");
                }
            }
            else if (item1.GoodsId > 0)
            {
                PEquip equip = item1.GoodsInfo.equip[0];

                if (equip.transLvl > 0)
                {
                    labRebornPlan.text = string.Format(LanguageManager.GetWord("RebornView_200"), equip.transLvl);
                }
                else
                {
                    labRebornPlan.text = LanguageManager.GetWord("RebornView_300");
                }
            }
            else
            {
                // The exp bar and gold cost are reset to 0 only when both slots are empty.
                labExp.text = string.Empty;
                sliderExp.value = 0;
                updateGold(0);
                labRebornPlan.text = LanguageManager.GetWord("RebornView_400");
            }
        }

        /// <summary>
        /// 设置经验slider
        /// </summary>
        /// <param name="gold">消耗</param>
        /// <param name="exp">上限</param>
        /// <param name="transExp">当前经验值</param>
        private void SetExp(uint gold,uint exp,int transExp)
        {
            // A gold value of 0 blanks the bar and the cost. Otherwise the label reads
            // transExp/exp and the bar shows their ratio; for example, 30 and 120 give 0.25, and
            // an exp of 0 leaves the bar empty.
            if (gold == 0)
            {
                labExp.text = string.Empty;
                sliderExp.value = 0;
                updateGold(0);
            }
            else if (exp < 0)
            {
                labExp.text = LanguageManager.GetWord("RebornView_500");
                sliderExp.value = 1;
                updateGold(0);
            }
            else
            {
                labExp.text = transExp + "/" + exp;
                if (exp > 0)
                {
                    sliderExp.value = transExp / ((float)exp);
                }
                else
                {
                    sliderExp.value = 0;
                }
                updateGold(gold);
            }
        }

        private void updateGold(uint gold)
        {
            // The cost turns red when it exceeds the player's gold. For example, a cost of 500
            // against 400 held is red, while a cost of 400 is white.
            if (gold <= MeVo.instance.gold)
            {
                labGold.color = ColorConst.WHITE_COLOR;
            }
            else
            {
                labGold.color = ColorConst.RED_COLOR;
            }
            labGold.text = gold.ToString();
        }

        private void SetItem3()
        {
            // Needs both slots filled. The preview first takes item1's goods with id 0, then its
            // GoodsInfo is replaced by TryReborn's result.
            if (item1.GoodsId == 0)
            {
                return;
            }
            if (item2.GoodsId == 0)
            {
                return;
            }
            item3.setGoods(item1.GoodsId,0,true);
            item3.updateGoodsSprite();

            item3.GoodsInfo = Singleton<RebornMode>.Instance.TryReborn(item1.GoodsInfo, item2.GoodsInfo);
            NGUITools.FindChild(item3.gameObject, "label").SetActive(false);
            SetExp();
            
        }

        private ItemContainer SetItem(uint goodsId,uint id)
        {
            // Puts a pick into the first empty slot, item1 before item2. With both slots full it
            // returns null and the pick is ignored.
            ItemContainer ic = null;
            Button b = null;
            if (item1.GoodsId == 0)
            {
                ic = item1;
                b = rm1;
                item1.setGoods(goodsId,id,true);
                PGoods pg = GoodsConst.GetEquipPGoodsInfoById(id);
                left_desc.text = GoodsConst.getEquipAttrStr(pg);
                SetExp();
                // After the first pick, the bag is given that pick's goodsId through
                // ChangeFromGoodsId.
                Singleton<SimpleBagView>.Instance.ChangeFromGoodsId(goodsId);
            }
            else if (item2.GoodsId == 0)
            {
                ic = item2;
                b = rm2;
                item2.setGoods(goodsId, id, true);
                PGoods pg = GoodsConst.GetEquipPGoodsInfoById(id);
                right_desc.text = GoodsConst.getEquipAttrStr(pg);
                // Filling the second slot builds the preview and shows the shared description
                // label.
                SetItem3();
                NGUITools.SetActive(lbl_desc, true);
            }

            // Unity's implicit object test is false when no slot was filled.
            if (ic)
            {
                ic.updateGoodsSprite();
                b.SetActive(true);
                NGUITools.FindChild(ic.gameObject, "label").SetActive(false);
                return ic;
            }
            return null;
        }

        private void BagSelectCallBack(PGoods pGoods)
        {
            ItemContainer ic = SetItem(pGoods.goodsId, pGoods.id);
            // Only a pick that was placed is removed from the bag list and passed to SwitchToggle.
            // With both slots full, the bag is left unchanged.
            if (ic)
            {
                Singleton<SimpleBagView>.Instance.RemoveItem(ic.GoodsInfo, true);
                Singleton<SimpleBagView>.Instance.SwitchToggle(pGoods.goodsId);
            }
        }

        //通灵/天启切换
        private void onToggleChange(bool state)
        {
            // Only the turn-on event acts: it switches the other toggle off and moves the tick.
            // The resulting off event for the other toggle does nothing here.
            if (state)
            {
                if (UIToggle.current == ckb_left)
                {
                    ckb_right.value = false;
                    NGUITools.SetActive(left_gou, true);
                    NGUITools.SetActive(right_gou, false);
                }
                else
                {
                    ckb_left.value = false;
                    NGUITools.SetActive(left_gou, false);
                    NGUITools.SetActive(right_gou, true);
                }
            }
        }

        private void resetAttr(uint removeId)
        {
            // Case 1 clears both side texts and case 2 clears only the right one. Any other value
            // (3 from Reborn) first copies the right text into the left when the right side is on.
            // Every case clears the choice and hides the shared description.
            if (removeId == 1)
            {
                clearSelectPro();
                left_desc.text = right_desc.text = string.Empty;
                NGUITools.SetActive(lbl_desc, false);
            }
            else if (removeId == 2)
            {
                clearSelectPro();
                right_desc.text = string.Empty;
                NGUITools.SetActive(lbl_desc, false);
            }
            else
            {
                if (ckb_right.value)
                {
                    left_desc.text = right_desc.text;
                }
                clearSelectPro();
                right_desc.text = string.Empty;
                NGUITools.SetActive(lbl_desc, false);
            }
        }

        /// <summary>
        /// 当前洗练属性
        /// </summary>
        /// <param name="o"></param>
        /// <param name="item"></param>
        private void OnItem3Tips(GameObject o,ItemContainer item)
        {
            if (item.GoodsInfo == null)
            {
                return;
            }
            // Before the tips open, the preview's first equip takes appraiseAttr from item2 when
            // the right side is on, else from item1. This overwrites the preview's own value each
            // time and needs both slots to hold equip data.
            if (ckb_right.value)
            {
                item.GoodsInfo.equip[0].appraiseAttr = item2.GoodsInfo.equip[0].appraiseAttr;
            }
            else
            {
                item.GoodsInfo.equip[0].appraiseAttr = item1.GoodsInfo.equip[0].appraiseAttr;
            }
            Singleton<EquiptTipsView>.Instance.OpenViewByVo(item.GoodsInfo, EquiptTipsState.FuncBtns, Com.Game.Module.Tips.PopupRule.NONE, o.transform.position.x, o.transform.position.y);
        }

        private void clearSelectPro()
        {
            // onToggleChange ignores these off events, so the ticks are hidden here directly.
            ckb_left.value = ckb_right.value = false;
            NGUITools.SetActive(left_gou, false);
            NGUITools.SetActive(right_gou, false);
        }
    }
}
