/*
 * A prompt popup that offers to use an item the player has just obtained, or to travel to a boss
 * location. It has three modes, chosen by the open method: a single goods item (OpenView), the
 * next item from the pgoods queue (OpenListView), and a monster or boss entry (OpenMonster,
 * OpenBoss). Each open method sets the isMonster and isBoss flags before base.OpenView, because
 * Init reads them to decide which click handler the use button gets. In goods mode, closing or
 * using an item moves on to the next queued goods until the queue is empty. Update auto-advances
 * after a ten-second deadline. GoodsMode update events prune the queue and refresh the display.
 */
using System.Collections.Generic;
using com.game.module.test;
using UnityEngine;
using com.game.manager;
using com.game.module.map;
using Com.Game.Module.Manager;
using com.game;
using com.game.vo;
using com.game.data;
using Assets.Scripts.com.game.module.Auction;
using Com.Game.Module.Role;
using com.game.Public.Confirm;
using com.game.Public.Message;
using System;
using com.game.module.login;
using com.game.consts;
using com.game.utils;
using Assets.Scripts.com.game.module.Role.Goods;
using com.game.module.SystemData;

namespace Assets.Scripts.com.game.module.Tips
{
    public class GoodsMindUseView : BaseView<GoodsMindUseView>
    {
        /// <summary>
        /// Item slot that shows the current goods icon; it is created once in Init through
        /// initContainer.
        /// </summary>
        private ItemContainer ic;
        private UISprite MonsterSprite;
        private Button btnUse;
        private UILabel txtGoodsName;
        /// <summary>
        /// Queue of goods still waiting to be shown; the head is taken by OpenListView and
        /// OnCloseClick.
        /// </summary>
        public List<PCustomDataType.PGoods> pgoods = new List<PCustomDataType.PGoods>();
        private PCustomDataType.PGoods cureentGoods;

        private UIToggle checkBox;

        /// <summary>
        /// Deadline in Time.time seconds; Update advances or closes the view once it passes.
        /// </summary>
        private float closeTime;

        /// <summary>
        /// Static, so the checkbox state saved in HandleBeforeCloseView survives this instance
        /// being destroyed.
        /// </summary>
        public static bool defultCkbValue;

        /// <summary>
        /// Merge target and per-merge cost; CheckIsMerge resets them and refills them from the item
        /// formula.
        /// </summary>
        private uint combimeGoodId;
        private uint combimeOneCost;
        private bool CanMerge;
        private bool isMonster;
        private bool isBoss;
        private bool isAuction;
        private SysItemVo sysItemVo;
        private SysBossFight bossVo;
        private uint count;
        /// <summary>
        /// Quantity passed to UseGoods; ShowBetterEquip sets it to the computed maximum.
        /// </summary>
        public int currentUseCount = 1;
        private int curCanUseMaxCount = 1;

        public override string url
        {
            get { return "UI/Tips/GoodsMindUseView.assetbundle"; }
        }
        public override bool isDestroy
        {
            get { return true; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.LowMiddleLayer; }
        }

        public override bool IsCloseCantrol
        {
            get { return false; }
        }
        protected override void Init()
        {
            FindInChild<Button>("anchor/btn_close").onClick = OnCloseClick;
            ic = NGUITools.AddMissingComponent<ItemContainer>(FindChild("anchor/item")).initContainer();
            MonsterSprite = FindInChild<UISprite>("anchor/item/icon");
            btnUse = FindInChild<Button>("anchor/btn_use");
            txtGoodsName = FindInChild<UILabel>("anchor/name");
            // The checkbox is looked up from the root gameObject instead of through FindInChild.
            checkBox = NGUITools.FindInChild<UIToggle>(gameObject, "anchor/notTips/ckb_danxuan_gou");
            // Only the boss and goods modes get a close deadline, and Update ignores monster mode
            // in any case.
            if (isMonster)
            {
                btnUse.onClick = OnMonsterClick;
            }
            else if (isBoss)
            {
                closeTime = UnityEngine.Time.time + 10;
                btnUse.onClick = OnBossClick;
            }else
            {
                closeTime = UnityEngine.Time.time + 10;
                btnUse.onClick = OnGoodsClick;
                // Fills the slot and counts for the goods that the open method has already set as
                // current.
                ShowBetterEquip();
            }
        }

        private void OnBossClick(GameObject go)
        {
            // Travel is only offered from a wild map; elsewhere a message is shown and the view
            // stays open.
            if (MapParser.Instance.MapVo.type==(int)SysMapVo.MapType.wild)
            {
                ConfirmMgr.Instance.ShowOkCancelAlert2(string.Format("是否前往击杀{0}", bossVo.name), "BOSS_HOME_GO", () =>
                {
                    // The scene change takes OnGoCallBack, so the player walks to the boss once
                    // the new map is loaded.
                    Singleton<MapMode>.Instance.changeScene(bossVo.map, false, 0, 0, 0, OnGoCallBack);
                });
            }
            else
            {
                MessageManager.Show("已在副本中");
                return;
            }
            CloseView();
        }

        private void OnMonsterClick(GameObject go)
        {
            // Group 2 needs a VIP right (row 4 for the player's VIP level) whose value reaches the
            // boss floor. Players below it get a confirm that shows a diamond price first; players
            // who meet it travel directly.
            if (bossVo.group==2 && MapParser.Instance.MapVo.type == (int)SysMapVo.MapType.wild)
            {
                SysVipDroitVo droitVo = BaseDataMgr.instance.GetDataById<SysVipDroitVo>(MeVo.instance.vip, 4);
                if (droitVo == null || int.Parse(droitVo.value) < bossVo.floor)
                {
                    ConfirmMgr.Instance.ShowOkCancelAlert2(string.Format(LanguageManager.GetWord("BossHomeView_200"), BaseDataMgr.instance.GetDataById<SysPriceVo>(4917).diam[0]), "BOSS_HOME_GO", () =>
                    {
                        Singleton<MapMode>.Instance.changeScene(bossVo.map, false, 0, 0, 0, OnGoCallBack);
                    });
                }
                else
                {
                        Singleton<MapMode>.Instance.changeScene(bossVo.map, false, 0, 0, 0, OnGoCallBack);
                }
            }
            else if(bossVo.group==1 && MapParser.Instance.MapVo.type == (int)SysMapVo.MapType.wild)
            {
                ConfirmMgr.Instance.ShowOkCancelAlert2(string.Format("是否前往击杀{0}", bossVo.name), "BOSS_HOME_GO", () =>
                {
                    Singleton<MapMode>.Instance.changeScene(bossVo.map, false, 0, 0, 0, OnGoCallBack);
                });
            }
            // Unlike OnBossClick, this closes the view in every branch, including the not-in-wild
            // case.
            if (MapParser.Instance.MapVo.type != (int)SysMapVo.MapType.wild)
            {
                MessageManager.Show("已在副本中");
            }
            CloseView();
        }
        private void OnGoCallBack()
        {
            // Boss coordinates are multiplied by 0.2 to get a world position; for example, (100,
            // 50) becomes (20, 10).
            if (AppMap.Instance.me != null)
                AppMap.Instance.me.MoveByPoint(new Vector3(bossVo.coordinate[0] * 0.2f,
                    bossVo.coordinate[1] * 0.2f));
        }
        private void OnCloseClick(GameObject o)
        {
            // Acts as "next" rather than plain close: the view only closes when no queued goods
            // remain.
            if (pgoods.Count == 0)
            {
                CloseView();
                return;
            }
            cureentGoods = pgoods[0];

            // canAuction holds a timestamp; the goods still count as auctionable while it is later
            // than the server time.
            isAuction = (long)cureentGoods.canAuction - ServerTime.Instance.Timestamp > 0;
            btnUse.label.text = isAuction ? "使用" : "使用";
            currentUseCount = 1;
            curCanUseMaxCount = 1;
            combimeGoodId = 0;
            combimeOneCost = 0;
            sysItemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(cureentGoods.goodsId);
            CheckIsMerge(cureentGoods);
            // The head is removed only after it has been copied into cureentGoods and checked for
            // merging.
            pgoods.RemoveAt(0);
            // Recomputes the use counts that CheckIsMerge just set, and restarts the ten-second
            // timer.
            ShowBetterEquip();
        }

        protected override void HandleBeforeCloseView()
        {
            defultCkbValue = checkBox.value;

            // Queued goods are dropped on close, so a later OpenListView needs pgoods to be filled
            // again.
            pgoods.Clear();
            cureentGoods = null;
        }

        protected override void HandleAfterOpenView()
        {
            if (isMonster)
            {
                btnUse.label.text = "前往";
                txtGoodsName.text = bossVo.name;
                SysMonsterVo monstervo = BaseDataMgr.instance.GetDataById<SysMonsterVo>(bossVo.monster);
                MonsterSprite.atlas = Singleton<AtlasManager>.Instance.GetAtlas("MonsterHeadAtlas");
                MonsterSprite.spriteName = monstervo.icon.ToString();
            }else if (isBoss)
            {
                btnUse.label.text = "前往";
                SysMonsterVo monstervo = BaseDataMgr.instance.GetDataById<SysMonsterVo>(bossVo.monster);
                string groupName = string.Empty;
                if (bossVo.group == 5)
                {
                    groupName = "玛雅神殿";
                }
                // The name shows the group label plus the floor; for group 5 and floor 3 the floor
                // part reads "3层".
                txtGoodsName.text = groupName + bossVo.floor+"层";
                MonsterSprite.atlas = Singleton<AtlasManager>.Instance.GetAtlas("MonsterHeadAtlas");
                MonsterSprite.spriteName = monstervo.icon.ToString();
            }
            else
            {
                btnUse.label.text = isAuction ? "使用" : "使用";
            }
        }

        public override void Update()
        {
            // In boss or goods mode, reaching the deadline behaves like a close click, which
            // advances the queue or closes the view.
            if (!isMonster && UnityEngine.Time.time > closeTime)
            {
                OnCloseClick(null);
            }
        }

        public void OpenView(PCustomDataType.PGoods pgoods)
        {
            // Displays one given goods item without taking anything from the pgoods queue.
            isMonster = false;
            isBoss = false;
            cureentGoods = pgoods;
            isAuction = (long)cureentGoods.canAuction - ServerTime.Instance.Timestamp > 0;
            sysItemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(cureentGoods.goodsId);
            CheckIsMerge(cureentGoods);
            base.OpenView();
        }

        public void OpenListView()
        {
            // While the view is already showing an item, newly queued goods only trigger a refresh
            // and prune. Otherwise pgoods must be non-empty, because its head is read without a
            // check.
            if (cureentGoods != null && IsOpened && gameObject != null)
            {
                ShowBetterEquip();
                return;
            }
            isMonster = false;
            isBoss = false;
            cureentGoods = pgoods[0];
            isAuction = (long)cureentGoods.canAuction - ServerTime.Instance.Timestamp > 0;
            pgoods.RemoveAt(0);
            sysItemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(cureentGoods.goodsId);
            CheckIsMerge(cureentGoods);
            base.OpenView();
        }

        public void OpenMonster(uint monster)
        {
            isMonster = true;
            isBoss = false;
            isAuction = false;
            bossVo = BaseDataMgr.instance.GetDataById<SysBossFight>(monster);
            base.OpenView();
        }


        public void OpenBoss(uint monster)
        {
            isMonster = false;
            isBoss = true;
            isAuction = false;
            bossVo = BaseDataMgr.instance.GetDataById<SysBossFight>(monster);
            base.OpenView();
        }
        private void ShowBetterEquip()
        {
            // Monster and boss modes have no goods to show.
            if (isMonster || isBoss)
                return;
            // Queued copies of the current goods uid are removed; decrementing i re-checks the
            // index that the next element shifted into.
            for (int i = 0; i < pgoods.Count; i++)
            {
                if (pgoods[i].id == cureentGoods.id)
                {
                    pgoods.Remove(pgoods[i]);
                    --i;
                }
            }


            // Packs, apart from subtypes 9 and 13, are capped by max_use and the owned count, then
            // by their cost. For example, with max_use 10, 6 owned and a cost of 3 of an item of
            // which the bag holds 7, the result is min(6, 7/3=2) = 2.
            if (sysItemVo.type == (int)BagConst.GoodsType.Packs && sysItemVo.subtype!=9 && sysItemVo.subtype != 13)
            {
                curCanUseMaxCount = Math.Min((int)sysItemVo.max_use, cureentGoods.count);
                currentUseCount = curCanUseMaxCount;
                // need_goods is parsed as id,count pairs, and a length of 2 characters or fewer
                // means the pack has no cost.
                if (sysItemVo.need_goods.Length > 2)
                {
                    int[] IdAndCountList = StringUtils.GetStringToInt(sysItemVo.need_goods);
                    // When the first id is 900001, the cost is checked against the player's
                    // diamonds instead of bag items.
                    if (IdAndCountList[0] == 900001)
                    {
                        int valueCount = (int)MeVo.instance.diamond / IdAndCountList[1];
                        curCanUseMaxCount = Math.Min(curCanUseMaxCount, valueCount);
                        currentUseCount = curCanUseMaxCount;
                    }
                    else
                    {
                        // Every cost pair limits the maximum, so the scarcest ingredient decides
                        // it.
                        for (int i = 0; i < IdAndCountList.Length; i += 2)
                        {
                            int valueCount = (int)Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)IdAndCountList[i], -1) / IdAndCountList[i + 1];
                            curCanUseMaxCount = Math.Min(curCanUseMaxCount, valueCount);
                            currentUseCount = curCanUseMaxCount;
                        }
                    }
                }
                // The use button is disabled when the player cannot afford even one use.
                btnUse.isEnabled = curCanUseMaxCount > 0;
            }
            else if (sysItemVo.type == 6 && sysItemVo.subtype == 19)
            {
                curCanUseMaxCount = Math.Min((int)sysItemVo.max_use, cureentGoods.count);
                currentUseCount = curCanUseMaxCount;
                btnUse.isEnabled = true;
            }
            else
            {
                // A max_use of 0 means no cap; for example, max_use 0 with 5 owned gives 5.
                curCanUseMaxCount = sysItemVo.max_use != 0 ? Math.Min((int)sysItemVo.max_use, cureentGoods.count) : cureentGoods.count;
                currentUseCount = curCanUseMaxCount;
                btnUse.isEnabled = true;
            }
            closeTime = UnityEngine.Time.time + 10;

            SysItemVo itemn = BaseDataMgr.instance.GetDataById<SysItemVo>(cureentGoods.goodsId);
            ic.setGoods(cureentGoods.goodsId, cureentGoods.id, true);
            // Replaces the current goods with GoodsMode's latest record for the same uid when one
            // exists, so counts reflect the bag as it is now.
            PCustomDataType.PGoods latestGoods = Singleton<GoodsMode>.Instance.GetPGoodsById(cureentGoods.id);
            if (latestGoods != null)
            {
                cureentGoods = latestGoods;
            }

            ic.GoodsInfo = cureentGoods;
            ic.updateGoodsSprite();
            count = ic.itemCount();
            txtGoodsName.text = itemn.name;
        }
        /// <summary>
        /// 点击立即使用
        /// </summary>
        private void OnGoodsClick(GameObject go)
        {
            // Auctionable goods open the sell tip in place of being used.
            if (isAuction)
            {
                Singleton<AuctionSellTipsView>.Instance.Open(cureentGoods.goodsId, cureentGoods.id, cureentGoods, AuctionMode.Opr.On);
                OnCloseClick(null);
            }
            else if(cureentGoods.goodsId == 191200)
            {
                Singleton<GoodsRandomSelectTipsView>.Instance.OpenView(cureentGoods.goodsId, cureentGoods.id);
                if (Singleton<GoodsMode>.Instance.getGoodsCountInBag(cureentGoods.goodsId) <= 1)
                {
                    OnCloseClick(null);
                }
            }
            else
            {
                // The item is used directly when batch use does not apply: a single copy, show_num
                // not 1, can_use false, max_use 1, or type 6 subtype 19. The callback advances to
                // the next queued goods.
                if (Singleton<GoodsMode>.Instance.getGoodsCountInBag(cureentGoods.goodsId) <= 1 || sysItemVo.show_num != 1 || !sysItemVo.can_use || sysItemVo.max_use == 1 || (sysItemVo.type == 6 && sysItemVo.subtype == 19))
                {
                    Singleton<GoodsMode>.Instance.UseGoods(cureentGoods, currentUseCount, CanMerge, combimeGoodId, btnUse,() =>
                    {
                        OnCloseClick(null);
                    });
                }
                else
                {
                    // Otherwise the batch-use view takes over this item, and this prompt moves on
                    // at once.
                    Singleton<GoodsBatchUseView>.Instance.OpenView();
                    Singleton<GoodsBatchUseView>.Instance.SetGoodsInfo(cureentGoods);
                    OnCloseClick(null);
                }
            }
        }

        /// <summary>
        /// Sets the merge state for the goods and returns whether the item takes part in alchemy.
        /// It returns false with CanMerge false when cost is not CanAlchemy.CAN, or when no
        /// composite target exists.
        /// </summary>
        private bool CheckIsMerge(PCustomDataType.PGoods goods)
        {
            uint id = goods.goodsId;
            CanMerge = false;
            combimeGoodId = 0;
            if (sysItemVo.cost != (int)GoodsConst.CanAlchemy.CAN)
            {
                return false;
            }
            uint count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(id, goods.bind);
            int remainCount = 0;
            string goodsName = string.Empty;
            // Type 20 subtype 1 reads its own formula as [target equip id, count needed, cost].
            if (sysItemVo.type == 20 && sysItemVo.subtype==1)
            {
                int[] formula = StringUtils.GetArrayStringToInt(sysItemVo.formula);
                combimeGoodId = (uint)sysItemVo.id;
                remainCount = formula[1];
                SysEquipVo itemVo = BaseDataMgr.instance.getEquipVo((uint)formula[0]);
                goodsName = ColorUtils.GetEquipColor(itemVo.color, itemVo.name); ;
                combimeOneCost = (uint)formula[2];
            }
            else
            {
                // Other items look up their merge target in the composite relations map and use
                // the target's formula for the count needed and the cost.
                Dictionary<uint, uint> compositeRelations = BaseDataMgr.instance.getCompositeRelations();
                combimeGoodId = compositeRelations.ContainsKey(id) ? compositeRelations[id] : 0;
                if (combimeGoodId == 0)
                {
                    return false;
                }
                SysItemVo itemVo = BaseDataMgr.instance.getGoodsVo(combimeGoodId);
                int[] formula = StringUtils.GetArrayStringToInt(itemVo.formula);
                remainCount = formula[1];
                goodsName = ColorUtils.GetEquipColor(itemVo.color, itemVo.name); ;
                if (sysItemVo.type == 20 && sysItemVo.subtype == 3)
                {
                    // Type 20 subtype 3 merges cost nothing.
                    combimeOneCost =0;
                }
                else
                {
                    combimeOneCost = (uint)formula[2];
                }
                                
            }

            currentUseCount = 1;
            // The merge count is the bag count divided by the count needed per merge; for example,
            // 7 owned with 3 needed gives 2, so CanMerge is true. ShowBetterEquip, when it runs
            // afterwards, overwrites both counts.
            curCanUseMaxCount = (int)(count / remainCount);
            CanMerge = curCanUseMaxCount > 0;

            return true;
        }

        public override void RegisterUpdateHandler()
        {
            // Subscribes to both GoodsMode events; CancelUpdateHandler removes the same two
            // handlers.
            Singleton<GoodsMode>.Instance.dataUpdated += Handler;
            Singleton<GoodsMode>.Instance.dataUpdatedWithParam += HandlerWithParam;
             
        }
        public override void CancelUpdateHandler()
        {
            Singleton<GoodsMode>.Instance.dataUpdated -= Handler;
            Singleton<GoodsMode>.Instance.dataUpdatedWithParam -= HandlerWithParam;
        }

        private void HandlerWithParam(object sender, int code, object param)
        {
            // param is the uid of the changed goods. Queued entries with that uid are dropped, and
            // if it is the shown item the view advances.
            if (code == Singleton<GoodsMode>.Instance.UPDATE_GOODS)
            {
                uint uid = (uint)param;
                for (int i = 0; i < pgoods.Count; i++)
                {
                    if (pgoods[i].id == uid)
                    {
                        pgoods.Remove(pgoods[i]);
                        --i;
                    }
                }

                if (cureentGoods != null && uid == cureentGoods.id)
                {
                    OnCloseClick(null);
                }
            }
        }
        void Handler(object sender, int code)
        {
            if (code == Singleton<GoodsMode>.Instance.UPDATE_GOODS)
            {
                // Any plain goods update refreshes the shown item's counts and display.
                ShowBetterEquip();
            }

        }
    }

}
