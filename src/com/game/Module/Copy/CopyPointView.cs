/*
 * Builds a panel for dungeon tree 101 with one row per map, showing remaining attempts, stars,
 * unlock level and reward icons, plus a sweep button and a reset button. Init finds the widgets
 * and calls InitDate. InitDate rebuilds the rows and two totals: attempts left on three-star maps
 * (TotalNum, used for sweeping) and attempts left on unlocked maps (CopyTotalNum, used for
 * resetting). ShowButton then shows one of the two buttons. A sweep passes item-count and diamond
 * checks before CopyPointMode.ApplyFastFight, and a reset passes item or VIP-diamond checks before
 * ResetCopyCount. Model events reaching DataUpdated refresh the reset label or rebuild the whole
 * list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using com.game.manager;
using com.game.module.test;
using com.game.data;
using com.game.vo;
using com.game.consts;
using com.game.Public;
using com.game.Public.Confirm;
using com.game.Public.LocalVar;
using com.game.module.map;
using com.game.module.main;
using com.net.debug;
using Com.Game.Module.Role;
using Message = com.game.Public.Message;


namespace Com.Game.Module.Copy
{
    public class CopyPointView : BaseView<CopyPointView>
    {
        private GameObject itemModel;
        private UIGrid itemGrid;
        private SysDungeonTreeVo DungeonTreeVo;

        private Button btn_saodang;
        private UILabel saodangjuan;
        private Button btn_reset;
        private UILabel reset;
        private int Count = 0;

        /// <summary>
        /// Icon beside the sweep label; Init sets it to goods 100238, the same item id that
        /// OnSaoDang counts in the bag.
        /// </summary>
        private UISprite juan;

        public override com.game.module.test.ViewLayer layerType
        {
            get { return com.game.module.test.ViewLayer.NoneLayer; }
        }

        public override int panelID
        {
            get { return 280; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        /// <summary>
        /// Goods ids from the reward lists of all maps, with no duplicates. Init creates the list
        /// once and InitDate only appends ids not already present, so repeated rebuilds do not grow
        /// it.
        /// </summary>
        List<uint> reward = new List<uint>();
        UIGrid rewardGrid;
        GameObject rewardModel;

        int ResetNum;
        /// <summary>
        /// TotalNum sums attempts left only over three-star maps and drives sweeping. CopyTotalNum
        /// sums them over maps the player's level unlocks and gates resetting. InitDate sets both
        /// back to zero before summing.
        /// </summary>
        int CopyTotalNum = 0, TotalNum = 0;

        /// <summary>
        /// Widgets are looked up and the buttons wired before InitDate runs, because InitDate
        /// writes into these labels. The row template is hidden so only its clones show in the
        /// grid.
        /// </summary>
        protected override void Init()
        {
            reward = new List<uint>();
            itemGrid = FindInChild<UIGrid>("CopydetailViews/Grid");
            itemModel = FindChild("CopydetailViews/Grid/CopyDetailView");

            btn_saodang = FindInChild<Button>("remain/btn_saodang");
            btn_saodang.onClick = OnSaoDang;
            saodangjuan = FindInChild<UILabel>("remain/saodangjuan");
            btn_reset = FindInChild<Button>("remain/btn_reset");
            btn_reset.onClick = OnReset;
            reset = FindInChild<UILabel>("remain/reset");
            reset.text = string.Empty;
            juan = FindInChild<UISprite>("remain/saodangjuan/juan");
            juan.SetItemIcon(100238);

            itemModel.SetActive(false);

            rewardGrid = FindInChild<UIGrid>("Reward/Grid");
            // Child "1" of the reward grid serves as both the first reward slot and the template
            // that UpdateRewaed clones for further slots.
            rewardModel = NGUITools.FindChild(rewardGrid.gameObject, "1");
            InitDate();
        }

        public void InitDate()
        {

            TotalNum = 0; CopyTotalNum = 0;
            DungeonTreeVo = BaseDataMgr.instance.GetSysDungeonTree(101);
            uint[] maps = com.game.utils.StringUtils.GetStringToUInt(DungeonTreeVo.list);
            for (int i = 0; i < maps.Length; i++)
            {
                uint Id = maps[i];
                // Rows are named by map id, so a rebuild reuses an existing row instead of cloning
                // another one.
                GameObject go = NGUITools.FindChild(itemGrid.gameObject, Id.ToString());
                if (go == null)
                {
                    go = NGUITools.AddChild(itemGrid.gameObject, itemModel);
                }
                go.name = Id.ToString();
                // A clone copies the hidden template's inactive state, so each row is switched on
                // here.
                go.SetActive(true);
                SysMapVo vo = BaseDataMgr.instance.GetMapVo(Id);
                go.FindInChild<UILabel>("name").text = vo.name;
                UISprite v1 = go.FindInChild<UISprite>("monsterGrid/1");
                v1.atlas = Singleton<Module.Manager.AtlasManager>.Instance.GetAtlas("MonsterHeadAtlas");
                v1.spriteName = BaseDataMgr.instance.GetSysDungeonTree(Id).icon;

                // The per-map limit is player level plus one. For example, level 20 gives 21, and
                // with 5 recorded times the residue is 16, shown as "16/21".
                int maxCount = MeVo.instance.Level + 1;
                int residue = maxCount - Singleton<CopyPointMode>.Instance.GetTimes(Id);
                // Only maps rated three stars add to TotalNum, independent of the unlock check
                // below.
                if (Singleton<CopyPointMode>.Instance.GetStarNum(Id) >= 3)
                    TotalNum += residue;

                go.FindInChild<UILabel>("sd_count").text = residue + "/" + maxCount;

                Button btn = go.FindInChild<Button>("btn");
                UILabel btnDesc = go.FindInChild<UILabel>("btnDesc");

                // Maps above the player's level show their required level and hide the fight
                // button. Only unlocked maps add to CopyTotalNum.
                if (vo.lvl > MeVo.instance.Level)
                {
                    btnDesc.text = string.Format(LanguageManager.GetWord("CopyPointView_3600"), vo.lvl);
                    btn.SetActive(false);
                }
                else
                {
                    CopyTotalNum += residue;
                    btnDesc.text = string.Empty;
                    btn.label.text=LanguageManager.GetWord("CopyPointView_3100");
                    if(residue<=0)
                    {
                        btn.isEnabled=false;
                    }
                    else
                    {
                        btn.isEnabled=true;
                        // Id is declared inside the loop, so each closure captures its own map id.
                        btn.onClick = delegate(GameObject o)
                        {
                            FihtOnClick(Id);
                        };
                    }

                    

                }
                
                
                go.FindInChild<UILabel>("fightValue").text = ColorConst.Color2Text(LanguageManager.GetWord("CopyDetailView_100"))+ColorConst.Color2Text(vo.fight_capacity.ToString());

                int starnum = Singleton<CopyPointMode>.Instance.GetStarNum(Id);
                // Star slots 1 to 3 light up to the stored count; for example, 2 stars lights
                // slots 1 and 2.
                for (int j = 1; j <= 3; j++)
                {
                    go.FindChild("star/" + j + "/star1").SetActive(j <= starnum);
                }
                int k = 1;
                // Reward slots under itemGrid2 are named 1, 2, and so on. GetGoodsRewards(Id, 4)
                // is called again on every pass, and each goods id is also recorded once in the
                // panel-wide reward list.
                for (int r = 1; r <= CopyMode.GetGoodsRewards(Id, 4).Length; r++)
                {
                    uint gid = CopyMode.GetGoodsRewards(Id, 4)[r - 1];
                    ItemContainer skillIcon = go.FindChild("itemGrid2/" + r).AddMissingComponent<ItemContainer>().initContainer();
                    skillIcon.gameObject.SetActive(true);
                    skillIcon.setGoods(gid, 0, true);
                    skillIcon.updateGoodsSprite();
                    k++;
                    if (!reward.Contains(gid))
                    {
                        reward.Add(gid);
                    }
                }
                for (; k < CopyMode.GetGoodsRewards(Id, 4).Length; k++)
                {
                    go.FindChild("itemGrid2" + k).SetActive(false);
                }
            }
            // The sweep label shows the three-star total just summed.
            saodangjuan.text = string.Format(LanguageManager.GetWord("CopyPointView_2500"), TotalNum);

            // Resets left equal the VIP free count from GetGrowFreeTime(vip, 37), plus item 100298
            // in the bag, minus resets used. Because int plus uint promotes to long, an overdrawn
            // count prints as a negative number instead of wrapping.
            reset.text = ( int.Parse( BaseDataMgr.instance.GetGrowFreeTime(MeVo.instance.vip, 37u).value) + Singleton<GoodsMode>.Instance.getGoodsCountInBag(100298) - Singleton<CopyPointMode>.Instance.ResetNum).ToString();
            itemGrid.Reposition();
            // Must run after the loop, since ShowButton reads the TotalNum it just computed.
            ShowButton();
          

        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            // Runs after the base open step. Later list rebuilds arrive through DataUpdated when
            // CopyPointMode raises UPDATE_COPYS_INFO.
            Singleton<CopyPointMode>.Instance.DungeonMapInfo();
        }

        protected override void HandleBeforeCloseView()
        {
            base.HandleBeforeCloseView();
            // Clears RoleLocked on MainBottomLeftView when this panel closes.
            Singleton<MainBottomLeftView>.Instance.RoleLocked = false;
        }

        void FihtOnClick(uint mapId)
        {
            SysMapVo copyMap = BaseDataMgr.instance.GetMapVo(mapId);
            StatisLog.SendNewbieStep(10080);
            // CheckShowQuitTips receives the enter-map action as a callback. When it returns true
            // this method stops and entering is left to that callback. Otherwise the scene changes
            // at once, skipping the fight-capacity warning.
            if (com.game.module.Experience.ExperienceMode.CheckShowQuitTips(() =>
            {
                // Players at level 30 or below whose fight point is below the map's fight capacity
                // get a warning. Confirming enters anyway, while the other button closes all views
                // and opens UI guide 107. Both values are compared as ulong.
                if (MeVo.instance.Level <= 30 && (ulong)copyMap.fight_capacity > (ulong)MeVo.instance.FightPoint)
                {
                    ConfirmMgr.Instance.ShowCommonAlert(LanguageManager.GetWord("CopyDetailView_300"), "OK_CANCEL", () =>
                    {
                        Singleton<MapMode>.Instance.changeScene(mapId);
                    }, LanguageManager.GetWord("CopyDetailView_400"), () =>
                        {
                            ViewManager.CloseAllView();
                            Assets.Scripts.com.game.consts.UIGuideConst.openByUIGuideID(107, null);
                        }, LanguageManager.GetWord("CopyDetailView_500"));
                }
                else
                {
                    Singleton<MapMode>.Instance.changeScene(mapId);
                }
                // Stored as soon as the callback runs, even while the warning is still open and
                // the scene has not changed.
                LocalVarManager.SetInt("last_fight_copyid", (int)mapId);
            }))
            {
                return;
            }
            Singleton<MapMode>.Instance.changeScene(mapId);
            LocalVarManager.SetInt("last_fight_copyid", (int)mapId);
        }

        /// <summary>
        /// Lays out the reward list in rewardGrid. Slot i reuses the child named i when the grid
        /// has at least i children and clones rewardModel otherwise. Each slot is scaled to 0.7.
        /// </summary>
        void UpdateRewaed()
        {
            GameObject item;
            for (int i = 1; i <= reward.Count; i++)
            {
                if (rewardGrid.transform.childCount >= i)
                {
                    item = rewardGrid.gameObject.FindChild("" + i);
                }
                else
                {
                    item = rewardGrid.gameObject.AddChild(rewardModel);
                }
                item.name = i.ToString();
                item.transform.localScale = new Vector3(.7f, .7f, 1f);
                ItemContainer skillIcon = item.FindChild("background").AddMissingComponent<ItemContainer>().initContainer();
                skillIcon.gameObject.SetActive(true);
                skillIcon.setGoods(reward[i - 1], 0, true);
                skillIcon.updateGoodsSprite();
            }
            rewardGrid.Reposition();
        }

        void OnSaoDang(GameObject go)
        {
            // No three-star map has attempts left, so only a message is shown.
            if (TotalNum <= 0)
            {
                Message.MessageManager.Show(LanguageManager.GetWord("CopyPointView_3200"));
                return;
            }
            // If the bag holds fewer of goods 100238 than TotalNum, the shortfall is offered for
            // diamonds. For example, TotalNum 5 with 2 in the bag calls openDiamSD(3).
            if (Singleton<Module.Role.GoodsMode>.Instance.getGoodsCountInBag(100238) < TotalNum)
            {
                openDiamSD(TotalNum - (int)Singleton<Module.Role.GoodsMode>.Instance.getGoodsCountInBag(100238));
                return;
            }

            fastFight();
        }

        void openDiamSD(int count)
        {
            String name = BaseDataMgr.instance.getGoodsVo(100238).name;
            uint diamState = BaseDataMgr.instance.GetSysPriceVos(1100u).diam[0];
            // The cost is the first diam entry of price 1100 times the shortfall; for example, 10
            // per unit and count 3 gives 30. Confirming calls diamSDCallBack, which sweeps with
            // the full TotalNum.
            int diam = (int)diamState * count;
            ConfirmMgr.Instance.ShowCommonAlert2(string.Format(LanguageManager.GetWord("FastFightView_700"), name, diam), "DAMIN_SD",
                diamSDCallBack, LanguageManager.GetWord("ConfirmView.Ok"), null, LanguageManager.GetWord("ConfirmView.Cancel"));
        }

       

        void diamSDCallBack()
        {
            fastFight();
        }

        void fastFight()
        {
            // For example, a TotalNum of 300 is sent as 255.
            int num = Math.Min(TotalNum, byte.MaxValue);
            Singleton<CopyPointMode>.Instance.fightNum = num;
            // The attempt count is capped to the byte range, so the request and fightNum agree.
            Singleton<CopyPointMode>.Instance.ApplyFastFight(0, (byte)num);
        }

        void OnReset(GameObject go)
        {
            SysVipDroitVo vip = BaseDataMgr.instance.GetGrowFreeTime(MeVo.instance.vip, 37u);

            int vipCount = int.Parse(vip.value);
            uint useCount = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100298);
            // Resetting is allowed only when no unlocked map has attempts left. The reset button
            // can show while CopyTotalNum is still positive, because ShowButton checks TotalNum.
            // An unlocked two-star map with attempts left therefore leads to message 3500.
            if (CopyTotalNum <= 0)
            {
                // Resets left are computed as in InitDate, in long. With item 100298 in the bag a
                // plain confirmation is shown. Otherwise VIP 4 or above is offered the diamond
                // price from price 4904, and lower VIP levels get message 3000.
                if (vipCount + (long)useCount - Singleton<CopyPointMode>.Instance.ResetNum > 0)
                {
                    if (Singleton<GoodsMode>.Instance.getGoodsCountInBag(100298) > 0)
                    {

                        ConfirmMgr.Instance.ShowOkCancelAlert(string.Format(LanguageManager.GetWord("CopyPointView_3300")), "OK_CANCEL", delegate()
                        {
                            Singleton<CopyPointMode>.Instance.ResetCopyCount();
                        });
                    }
                    else if (MeVo.instance.vip >= 4)
                    {
                        uint[] price = BaseDataMgr.instance.GetSysPriceVos(4904u).diam;
                        uint diamMultiply = price[0];
                        ConfirmMgr.Instance.ShowOkCancelAlert(string.Format(LanguageManager.GetWord("CopyPointView_2800"), diamMultiply), "OK_CANCEL", delegate()
                         {
                             Singleton<CopyPointMode>.Instance.ResetCopyCount();
                         });
                    }
                    else
                    {
                        Message.MessageManager.Show(LanguageManager.GetWord("CopyPointView_3000"));
                    }
                   
                }
                else
                {
                    Message.MessageManager.Show(LanguageManager.GetWord("CopyPointView_2900"));
                }
            }
            else
            {
                Message.MessageManager.Show(LanguageManager.GetWord("CopyPointView_3500"));
            }

         
        }


        /// <summary>
        /// Subscribes the same handler on both models; CancelUpdateHandler must remove exactly
        /// these two subscriptions.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<CopyPointMode>.Instance.dataUpdated += DataUpdated;
            Singleton<GoodsMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<CopyPointMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<GoodsMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            // Copy-info events refresh only the reset count, fast-fight award events are ignored,
            // and copy-list events rebuild everything. Goods events match no action, so labels
            // that depend on bag counts change only on a copy event.
            if (sender == Singleton<CopyPointMode>.Instance && code == Singleton<CopyPointMode>.Instance.UPDATE_COPY_INFO)
            {
                reset.text = (int.Parse(BaseDataMgr.instance.GetGrowFreeTime(MeVo.instance.vip, 37u).value) + Singleton<GoodsMode>.Instance.getGoodsCountInBag(100298) - Singleton<CopyPointMode>.Instance.ResetNum).ToString();
            }
            else if (sender == Singleton<CopyPointMode>.Instance && code == Singleton<CopyPointMode>.Instance.UPDATE_FAST_FIGHT_AWARDS)
            {

                return;
            }
            else if (sender == Singleton<CopyPointMode>.Instance && code == Singleton<CopyPointMode>.Instance.UPDATE_COPYS_INFO)
            {
                // A full rebuild also recomputes both totals and the visible button.
                InitDate();
            }
            else if (sender == Singleton<GoodsMode>.Instance && code == Singleton<GoodsMode>.Instance.UPDATE_GOODS)
            {

            }

        }


        /// <summary>
        /// The sweep button and its label show only while TotalNum is positive, and the reset
        /// button and its count show otherwise, so exactly one pair is visible.
        /// </summary>
        void ShowButton()
        {
            btn_saodang.SetActive(TotalNum > 0);
            btn_reset.SetActive(TotalNum <= 0);

            NGUITools.SetActive(saodangjuan, TotalNum > 0);
            NGUITools.SetActive(reset, TotalNum <= 0);
        }





    }


}
