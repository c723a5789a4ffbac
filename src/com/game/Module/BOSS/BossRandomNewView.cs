/*
 * Drives the random-boss betting screen. A list of bosses sits on the left. The right panel
 * switches between a betting layout (boss grid, bet-multiplier stepper, buy button) and a
 * boss-info layout (HP bar, entry countdown, enter and history buttons). Reward-claim items appear
 * on the right as well. All data comes from the BossRandomMode singleton, and DataUpdated sends
 * each change code to a refresh routine. Opening hides the root and shows a waiting view. The left
 * list is built right away, but the root is shown again only when a code-4 update fills the right
 * panel. currentRandomBossInfo and rightInfo are shared by every right-side routine.
 */
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.effect;
using com.game.module.Experience;
using com.game.module.map;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.utils;
using com.game.vo;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using Com.Game.Module.Manager;
using Com.Game.Module.SummonBoss;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Com.Game.Module.BOSS
{
    /// <summary>
    /// The view is a BaseView singleton. Init looks up widgets by hierarchy path, so the paths must
    /// match the prefab layout.
    /// </summary>
    public class BossRandomNewView : BaseView<BossRandomNewView>
    {
        //左边物体comment
        private GameObject leftobj;
        private GameObject btnlistobj;
        //右下角的物体comment
        private GameObject bossobj;
        private GameObject guessobj;
        private GameObject isGuessOk;

        private GameObject leftItem;
        private GameObject reward_winItem;
        private GameObject reward_failItem;

        private GameObject reward_winObj;
        private GameObject reward_failObj;

        private GameObject winEffect;
        private GameObject failEffect;

        private ItemContainer winItem;
        private ItemContainer failItem;
        private UILabel lbl_wintxt;
        private UILabel lbl_failtxt;

        private UILabel lbl_rewardWin;
        private UILabel lbl_rewardFail;

        private UILabel lbl_winDesc;
        private UILabel lbl_failDesc;

        //下注物体
        private GameObject guessingObj;
        //结束竞猜物体
        private GameObject guessendObj;

        private GameObject rightTxtObj;
        private GameObject rightTitleObj;
        private UIGrid leftGrid;
        private TweenPlay tplay;
        private bool isTweenShow = false;

        private Button btn_back;
        private Button btn_next;
        private Button btn_guessNum;
        private Button btn_buy;
        private Button btn_GetFail;
        private Button btn_GetWin;

        private Button[] btnlist = new Button[4];

        private UILabel lbl_guessNum;
        private UILabel lbl_money;

        private Button btn_into;
        private Button btn_history;
        private UILabel lbl_bossState;

        private UISlider hp_progress;
        private UILabel bossName;
        private UILabel progress_value;

        private GameObject bossPoint1;
        private GameObject bossPoint2;
        private GameObject bossPoint3;
        private GameObject bossPoint4;
        private GameObject bossPoint5;


        private GameObject bossItem;
        /// <summary>
        /// Holds five grid slots, each with one bossItem clone. Slot i is paired with
        /// rightInfo.list_boss[i] in SetBossGuessData.
        /// </summary>
        private GameObject[] bossPoints;
        /// <summary>
        /// Left rows in list order. UpdateLeftItemData indexes this by boss id minus one.
        /// </summary>
        private GameObject[] leftItems;
        //右侧顶部文字显示
        private UILabel rightTopTxt;

        private GameObject reward;     // Boss奖励parent节点
        #region Data info

        /// <summary>
        /// Reloaded from BossRandomMode in UpdateRightInfo and again in SetBossGuessData.
        /// </summary>
        public PCustomDataType.PRandomBoss currentRandomBossInfo;
        public List<PCustomDataType.PRandomBoss> list_ranBoss;
        ///竞猜完成后的信息和主界面右下角竞猜完成后的信息
        public RightInfo rightInfo;

        #endregion


        private MonsterDisplay MonModel;
        private GameObject modelBg;

        /// <summary>
        /// Seconds left on the boss countdown. It is seeded from rightInfo.boss_time and
        /// decremented once per UpdateBossTime tick.
        /// </summary>
        uint time_end;
        /// <summary>
        /// The last bet cost computed by SetMoney, kept as text for the buy confirmation dialog. It
        /// reads "0" until the stepper is first used.
        /// </summary>
        private string linshi = "0";

        public override int panelID
        {
            get { return 74; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        public override bool isDestroy
        {
            get { return false; }
        }

        protected override void Init()
        {
            leftobj = FindChild("left/ScrolView/grid");
            leftItem = FindChild("left/ScrolView/grid/btnItem");
            leftGrid = FindInChild<UIGrid>("left/ScrolView/grid");

            guessingObj = FindChild("right/bottom/guessing");//底部积分和竞猜按键
            btn_guessNum = FindInChild<Button>("right/bottom/guessing/guessNum/btn_multiple");
            lbl_guessNum = FindInChild<UILabel>("right/bottom/guessing/guessNum/btn_multiple/label");
            lbl_money = FindInChild<UILabel>("right/bottom/guessing/lblxiaohao/num");
            tplay = FindInChild<TweenPlay>("right/bottom/guessing/guessNum/btn_multiple");
            btn_buy = FindInChild<Button>("right/bottom/guessing/btn_buy");
            // Click handlers for the win and fail reward items are not set here. UpdateRewardState
            // sets them, depending on the reward state.
            btn_buy.onClick = GuessingBuy;//购买按键添加事件
            btn_back = FindInChild<Button>("right/bottom/guessing/guessNum/btn_left");
            btn_back.onClick += SetGuessBackNum;
            btn_next = FindInChild<Button>("right/bottom/guessing/guessNum/btn_right");
            btn_next.onClick += SetGuessNextNum;

            guessendObj = FindChild("right/bottom/guessend");//底部竞猜结束是两个按钮的
            btn_into = FindInChild<Button>("right/bottom/guessend/btn_into");//进去按键
            btn_into.onClick = IntoBossMap;
            lbl_bossState = FindInChild<UILabel>("right/bottom/guessend/boss_state");
            btn_history = FindInChild<Button>("right/bottom/guessend/btn_history");//查看BOSS挑战历史记录
            btn_history.onClick = openHistoryView;

            lbl_wintxt = FindInChild<UILabel>("right/reward/lbl_wintxt");
            reward_winItem = FindChild("right/reward/lbl_wintxt/reward_win");
            // AddMissingComponent reuses an ItemContainer already on the object or adds one, and
            // initContainer prepares it before updateItemInfo fills it.
            winItem = reward_winItem.AddMissingComponent<ItemContainer>();
            winItem.initContainer();
            lbl_winDesc = FindInChild<UILabel>("right/reward/lbl_wintxt/reward_desc");
            // The win claim button is the same object as reward_winItem, so clicking the reward
            // icon claims it once a handler is attached.
            btn_GetWin = FindInChild<Button>("right/reward/lbl_wintxt/reward_win");
            //Win的提示框
            reward_winObj = FindChild("right/reward/lbl_wintxt/rewardimg");
            lbl_rewardWin = FindInChild<UILabel>("right/reward/lbl_wintxt/rewardimg/Label");
            // This is the prefab's own "effect" child. creatRewardEffect later finds effects under
            // this parent by that same name.
            winEffect = FindChild("right/reward/lbl_wintxt/reward_win/effect");
            //失败信息
            lbl_failtxt = FindInChild<UILabel>("right/reward/lbl_failtxt");
            reward_failItem = FindChild("right/reward/lbl_failtxt/reward_fail");
            failItem = reward_failItem.AddMissingComponent<ItemContainer>();
            failItem.initContainer();
            lbl_failDesc = FindInChild<UILabel>("right/reward/lbl_failtxt/reward_desc");
            // Like the win side, the fail claim button shares the reward_failItem object.
            btn_GetFail = FindInChild<Button>("right/reward/lbl_failtxt/reward_fail");
            //提示框
            reward_failObj = FindChild("right/reward/lbl_failtxt/rewardimg");
            lbl_rewardFail = FindInChild<UILabel>("right/reward/lbl_failtxt/rewardimg/Label");
            failEffect = FindChild("right/reward/lbl_failtxt/reward_fail/effect");

            bossobj = FindChild("right/bossinfo");//boss信息界面
            modelBg = FindChild("right/bossinfo/juesebg");
            hp_progress = FindInChild<UISlider>("right/bossinfo/hp_progress");
            progress_value = FindInChild<UILabel>("right/bossinfo/hp_progress/progress_value");
            bossName = FindInChild<UILabel>("right/bossinfo/bossname");
            isGuessOk = FindChild("right/bossinfo/isOKsprite");

            guessobj = FindChild("right/guessinfo");//竞猜界面
            bossPoint1 = FindChild("right/guessinfo/1");
            bossPoint2 = FindChild("right/guessinfo/2");
            bossPoint3 = FindChild("right/guessinfo/3");
            bossPoint4 = FindChild("right/guessinfo/4");
            bossPoint5 = FindChild("right/guessinfo/5");
            bossItem = FindChild("right/guessinfo/bossItem");
            // Each of the five slots gets one clone of the bossItem template at 0.85 scale. The
            // template is then hidden. SetBossGuessData finds these clones by the name
            // "bossItem(Clone)".
            bossPoints = new GameObject[] { bossPoint1, bossPoint2, bossPoint3, bossPoint4, bossPoint5 };
            for (int i = 0; i < bossPoints.Length; i++)
            {
                GameObject itemObj = NGUITools.AddChild(bossPoints[i], bossItem);
                itemObj.transform.localScale = new Vector3(0.85f, 0.85f, 0.85f);
            }
            bossItem.SetActive(false);

            rightTxtObj = FindChild("right/top/bosstitle");
            rightTopTxt = FindInChild<UILabel>("right/top/bosstitle");
            rightTitleObj = FindChild("right/top/right_title");

            reward = FindChild("right/reward");
        }

        protected override void HandleAfterOpenView()
        {
            // The root stays hidden until SetRightUIData has filled the right panel. Until then
            // the waiting view covers the gap.
            gameObject.SetActive(false);
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.OpenView(true);
            UpdateRandomBossInfo();
        }

        protected override void HandleBeforeCloseView()
        {
            // The countdown stops with the view; the next right-side update starts it again.
            vp_timeh.Cancel();
            // Re-checks the left toggle for the currently selected boss. Toggles are found by
            // name, and the names are boss ids, as set in SetLeftItemsData.
            if (leftobj != null && Singleton<BossRandomMode>.Instance.List_RandomBossInfo != null)
            {
                UIToggle toggle = NGUITools.FindInChild<UIToggle>(leftobj, Singleton<BossRandomMode>.Instance.SelectedBossId().ToString());
                if (toggle != null)
                {
                    toggle.value = true;
                }
            }
        }

        public override void OpenView()
        {
            base.OpenView();
        }


        #region 信息界面左边的信息刷新
        public void SetLeftItemsData()
        {
            // With no boss data, existing rows are left as they are and the grid is not
            // repositioned.
            if (list_ranBoss == null || list_ranBoss.Count <= 0)
            {
                return;
            }
            leftItems = new GameObject[list_ranBoss.Count];
            for (int i = 0; i < list_ranBoss.Count; i++)
            {
                // A row whose name matches the boss id is reused, so a repeated code-1 refresh
                // updates rows instead of adding duplicates.
                GameObject itemobj = NGUITools.FindChild(leftobj, list_ranBoss[i].id.ToString());
                if (itemobj == null)
                {
                    itemobj = NGUITools.AddChild(leftobj, leftItem);
                }
                itemobj.name = list_ranBoss[i].id.ToString();
                leftItems[i] = itemobj;
                BossLeftItem item = new BossLeftItem(itemobj, list_ranBoss[i]);
                item.InitItemData();
            }
            // The template row is hidden only after cloning. Reposition then lays out the active
            // rows.
            leftItem.SetActive(false);
            leftGrid.Reposition();

        }
        private void UpdateLeftItemData()
        {
            // Refreshes only the single boss entry the mode has marked as changed (code 2).
            PCustomDataType.PRandomBoss itemInfo = Singleton<BossRandomMode>.Instance.leftRandombossinfo;
            if (itemInfo != null)
            {
                // Assumes SetLeftItemsData has already run and that ids run 1..n in list order.
                // For example, id 3 updates leftItems[2].
                BossLeftItem item = new BossLeftItem(leftItems[itemInfo.id - 1], itemInfo);
                item.InitItemData(true);
            }
        }
        #endregion



        #region monster模型

        /// <summary>
        /// Disposes any model currently shown and clears the reference.
        /// </summary>
        private void loadMonsterMode(MonsterVo monsterVo)
        {
            if (MonModel != null)
            {
                MonModel.Dispose();
                MonModel = null;
            }
        }

        private void LoadMonsterCallback(BaseDisplay display, MonsterVo monsterVo)
        {
            // If the view closed while the display was loading, the display is disposed at once
            // instead of being kept.
            if (!IsOpened)
            {
                display.Dispose();
                return;
            }

            SysMonsterVo data = BaseDataMgr.instance.GetDataById<SysMonsterVo>(monsterVo.monsterId);
        }
        #endregion

        public override void Destroy()
        {
            base.Destroy();
            // The model is disposed here as well, because the view itself is not destroyed on
            // close.
            if (MonModel != null)
            {
                MonModel.Dispose();
                MonModel = null;
            }
        }


        /// <summary>
        /// 设置右侧信息,竞猜前后展示的内容
        /// </summary>
        public void SetRightUIData()
        {

            // Does nothing until right-side data has arrived. UpdateRightInfo is the usual caller.
            if (currentRandomBossInfo == null)
                return;

            // bossState 1 selects the betting layout for both the bottom and the right, and shows
            // the title with bossTime. bossState 3 is passed on so the enter button stays
            // disabled. Any other state shows the boss-info layout.
            bool isOver = currentRandomBossInfo.bossState == 1 ? true : false;

            bool isEnd = currentRandomBossInfo.bossState == 2 ? true : false;

            bool isOpen = currentRandomBossInfo.bossState == 3 ? true : false;


            bool isGuess = (currentRandomBossInfo.bossState != 0 && currentRandomBossInfo.bossState < 3) ? true : false;

            rightTitleObj.SetActive(!isOver);
            rightTxtObj.SetActive(isOver);
            if (isOver)
            {
                rightTopTxt.text = ColorConst.Color1Text(LanguageManager.GetWord("BossRandomView_100")) + ColorConst.WhiteText(Singleton<BossRandomMode>.Instance.bossTime.ToString()) + ColorConst.Color1Text(LanguageManager.GetWord("BossRandomView_200") + LanguageManager.GetWord("BossRandomView_300"));
            }

            // Rewards are set first. ChangeRightState then reloads currentRandomBossInfo and
            // rightInfo from the mode when it shows the betting grid.
            SetBossRewardInfo();
            ChangeBottomState(isOver, isOpen);
            ChangeRightState(isOver);



            // Reveals the root hidden in HandleAfterOpenView and dismisses the waiting view.
            gameObject.SetActive(true);
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();
        }

        /// <summary>
        /// Boss竞猜奖励设置
        /// </summary>
        private void SetBossRewardInfo()
        {
            // The win and fail goods ids come from rightInfo, so rightInfo must be set before this
            // runs.
            updateItemInfo(winItem, rightInfo.win_reward, lbl_winDesc);
            updateItemInfo(failItem, rightInfo.fail_reward, lbl_failDesc);

            UpdateRewardState();
        }

        private void updateItemInfo(ItemContainer item, uint goodsId, UILabel lbl_desc)
        {
            com.game.module.test.Singleton<ItemManager>.Instance.InitItem(item, goodsId, ItemType.BaseGoods);
            item.setGoods(goodsId);
            item.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);

            SysItemVo goodsItem = BaseDataMgr.instance.GetDataById<SysItemVo>(goodsId);
            // The description text is the item table's use_tips for the same goods id.
            lbl_desc.text = goodsItem.use_tips;
        }

        /// <summary>
        /// 设置Boss信息
        /// </summary>
        private void SetBossInfo()
        {
            bossName.text = Singleton<BossRandomMode>.Instance.bossName;//boss名字
            UpdateBossHp();
        }

        public void UpdateBossHp()
        {
            // boss_hp is measured in hundredths of a percent. For example, 2575 gives a slider
            // value of 0.2575 and a label of "26%" after N0 rounding. Zero shows an empty bar with
            // a localized text instead.
            if (rightInfo.boss_hp > 0)
            {
                hp_progress.value = rightInfo.boss_hp * 0.0001f;
                progress_value.text = string.Format("{0:N0}", rightInfo.boss_hp * 0.01f) + "%";
            }
            else
            {
                hp_progress.value = 0;
                progress_value.text = LanguageManager.GetWord("BossRandomView_400");
            }
        }
        /// <summary>
        /// 改变右侧状态
        /// </summary>
        /// <param name="isGuess"></param>
        private void ChangeRightState(bool isGuess)
        {
            // The betting layout hides the boss info and raises the reward panel to y -59. The
            // info layout puts it at y -110.
            bossobj.SetActive(!isGuess);
            guessobj.SetActive(isGuess);
            if (isGuess)
            {
                reward.transform.localPosition = new Vector3(52f, -59f, 0f);
                SetBossGuessData(false);
            }
            else
            {
                reward.transform.localPosition = new Vector3(52f, -110f, 0f);
                // A model is handled only when bornBoss is positive.
                if (currentRandomBossInfo.bornBoss > 0)
                {
                    MonsterVo vo = new MonsterVo();
                    vo.Type = 400;
                    vo.monsterId = Convert.ToUInt32(currentRandomBossInfo.bornBoss);
                    loadMonsterMode(vo);
                }
                    
                SetBossInfo();
                // The check mark reflects BossRandomMode.IsGuessOK.
                isGuessOk.SetActive(Singleton<BossRandomMode>.Instance.IsGuessOK());
            }
        }

        /// <summary>
        /// 竞猜界面boss信息设置
        /// </summary>
        /// <param name="isAutoUpdate">只更新Bet信息</param>
        private void SetBossGuessData(bool isAutoUpdate)
        {
            // Reloads data from the mode, so a code-3 update works with the latest bet figures.
            currentRandomBossInfo = Singleton<BossRandomMode>.Instance.CureentRandomBossInfo;
            rightInfo = Singleton<BossRandomMode>.Instance.rightInfo;
            // A positive betRate means a bet is already placed, so buying is locked.
            if (currentRandomBossInfo.betRate > 0)
            {
                btn_buy.label.text = LanguageManager.GetWord("BossRandomView_500");
                btn_buy.isEnabled = false;
            }

            // rightInfo.list_boss needs at least five entries, one per slot. Fewer would throw on
            // the index.
            for (int i = 0; i < bossPoints.Length; i++)
            {
                BossRightItem btnitem = new BossRightItem(NGUITools.FindChild(bossPoints[i], "bossItem(Clone)"), bossPoints, rightInfo.list_boss[i], currentRandomBossInfo, rightInfo);
                // A full refresh rebuilds each slot. An auto update (code 3) only refreshes the
                // bet figures.
                if (!isAutoUpdate)
                    btnitem.InitItemData();
                else
                {
                    btnitem.UpdateBetInfo();
                }
            }
        }

        /// <summary>
        /// 进入boss场景
        /// </summary>
        /// <param name="go"></param>
        private void IntoBossMap(GameObject go)
        {
            // CheckShowQuitTips receives the scene change as a callback. When it returns true, the
            // change is left to that callback. Otherwise the scene is changed directly.
            if (ExperienceMode.CheckShowQuitTips(() => Singleton<MapMode>.Instance.changeScene(rightInfo.mapId)))
            {
                return;
            }
            Singleton<MapMode>.Instance.changeScene(rightInfo.mapId);
        }

        /// <summary>
        /// 改变底部显示状态
        /// </summary>
        /// <param name="isGuess"></param>
        private void ChangeBottomState(bool isGuess, bool isEnd)
        {
            // The betting controls reset the multiplier label to 1 and the cost to 0 each time
            // they are shown.
            guessendObj.SetActive(!isGuess);
            guessingObj.SetActive(isGuess);

            if (isGuess)
            {
                lbl_guessNum.text = string.Format("[FED600]{0}[-]", "1");
                lbl_money.text = "0";

                // With a bet already placed, the buy button is disabled with a different label.
                // Otherwise it is enabled.
                if (currentRandomBossInfo.betRate > 0)
                {
                    btn_buy.label.text = LanguageManager.GetWord("BossRandomView_600");
                    btn_buy.isEnabled = false;
                }
                else
                {
                    btn_buy.isEnabled = true;
                    btn_buy.label.text = LanguageManager.GetWord("BossRandomView_700");
                }
            }
            else
            {
                // UpdateBossTime decrements before it displays. For example, boss_time 125 first
                // shows 02:04.
                time_end = rightInfo.boss_time;
                UpdateBossTime();
                // Entry is blocked when no entries are left or when bossState is 3.
                if (currentRandomBossInfo.restEnterTimes <= 0 || isEnd)
                {
                    btn_into.isEnabled = false;
                }
                else
                {
                    btn_into.isEnabled = true;
                }
                btn_history.SetActive(Singleton<BossRandomMode>.Instance.ShowBossHistory());
            }
        }

        /// <summary>
        /// 设置竞猜花费的钱
        /// </summary>
        /// <param name="bitNum"></param>
        /// <param name="bossNum"></param>
        public void SetMoney(int bitNum, int bossNum)
        {
            // Adds the first bossNum entries of list_betMoney and multiplies by the bet
            // multiplier. For example, [100, 200, 300] with bossNum 2 and multiplier 3 gives (100
            // + 200) × 3 = 900. A bossNum above the count sums every entry.
            int lingshi = 0;
            for (int i = 0; i < this.rightInfo.list_betMoney.Count; i++)
            {
                if (i < bossNum)
                {
                    lingshi = lingshi + this.rightInfo.list_betMoney[i];
                }
            }
            // The cost is cached as text so the confirmation dialog in GuessingBuy can show it.
            linshi = (lingshi * bitNum).ToString();

            lbl_money.text = (lingshi * bitNum).ToString();

        }

        /// <summary>
        /// 购买（确认）竞猜
        /// </summary>
        /// <param name="go"></param>
        private void GuessingBuy(GameObject go)
        {
            // At least one boss must be selected. The confirmation shows the cached cost in green,
            // and RequestBet is sent only on OK.
            if (Singleton<BossRandomMode>.Instance.selectBossNum > 0)
            {
                ConfirmMgr.Instance.ShowOkCancelAlert(string.Format(LanguageManager.GetWord("BossRandomView_800"), "[00cc2d]" + linshi + "[-]"), "OK_CANCEL", () =>
                {
                    Singleton<BossRandomMode>.Instance.RequestBet();
                });
                return;
            }
            MessageManager.Show(LanguageManager.GetWord("BossRandomView_900"));
        }
        private void SelecteGuessNum(GameObject go)
        {

        }

        private void GetRewardWin(GameObject go)
        {
            // Reward type 1 claims the win reward.
            Singleton<BossRandomMode>.Instance.RequestReward(1);
        }

        private void GetReardFail(GameObject go)
        {
            // Reward type 2 claims the fail reward.
            Singleton<BossRandomMode>.Instance.RequestReward(2);
        }

        /// <summary>
        /// 更新奖励领取显示状态
        /// </summary>
        private void UpdateRewardState()
        {

            // Both prompts, both effects and both click handlers are cleared first, so no claim
            // button stays live from an earlier state. Rewards appear only after a bet and when
            // bossState is not 1.
            bool isEnd = currentRandomBossInfo.betRate == 0 ? false : true;
            reward_winObj.SetActive(false);
            reward_failObj.SetActive(false);
            creatRewardEffect(reward_winItem, false);
            creatRewardEffect(reward_failItem, false);
            btn_GetFail.onClick = null;
            btn_GetWin.onClick = null;
            if (isEnd && currentRandomBossInfo.bossState != 1)
            {
                switch (currentRandomBossInfo.rewardState)
                {
                    case 1://都没有领取过
                        // The fail reward needs more than one boss bet. With betRate 2 and three
                        // bosses bet, the amount is 2 × 2 = 4 if the guess was right, else 2 × 3 =
                        // 6.
                        if (currentRandomBossInfo.betBoss.Count - 1 > 0)
                        {
                            creatRewardEffect(reward_failItem, true);
                            reward_failObj.SetActive(true);
                            btn_GetFail.onClick = GetReardFail;
                            if (Singleton<BossRandomMode>.Instance.IsGuessOK())
                            {
                                lbl_rewardFail.text = string.Format(LanguageManager.GetWord("BossRandomView_1000"), currentRandomBossInfo.betRate * (currentRandomBossInfo.betBoss.Count - 1));
                            }
                            else
                            {
                                lbl_rewardFail.text = string.Format(LanguageManager.GetWord("BossRandomView_1100"), currentRandomBossInfo.betRate * (currentRandomBossInfo.betBoss.Count));
                            }
                        }
                        break;
                    case 2://领取过失败的了
                        // Only a correct guess can still claim the win reward, which is worth
                        // betRate.
                        if (Singleton<BossRandomMode>.Instance.IsGuessOK())
                        {
                            creatRewardEffect(reward_winItem, true);
                            btn_GetWin.onClick = GetRewardWin;
                            reward_winObj.SetActive(true);
                            lbl_rewardWin.text = string.Format(LanguageManager.GetWord("BossRandomView_1200"), currentRandomBossInfo.betRate);
                        }
                        break;
                    case 0://还能领取
                        // With a correct guess, the win reward is offered, plus the fail reward
                        // for the other bosses when more than one was bet. With a wrong guess,
                        // only the fail reward is offered, worth betRate × number of bosses bet.
                        if (Singleton<BossRandomMode>.Instance.IsGuessOK())
                        {
                            creatRewardEffect(reward_winItem, true);
                            reward_winObj.SetActive(true);
                            btn_GetWin.onClick = GetRewardWin;
                            lbl_rewardWin.text = string.Format(LanguageManager.GetWord("BossRandomView_1300"), currentRandomBossInfo.betRate);

                            if (currentRandomBossInfo.betBoss.Count - 1 > 0)
                            {
                                creatRewardEffect(reward_failItem, true);
                                reward_failObj.SetActive(true);
                                btn_GetFail.onClick = GetReardFail;
                                lbl_rewardFail.text = string.Format(LanguageManager.GetWord("BossRandomView_1400"), currentRandomBossInfo.betRate * (currentRandomBossInfo.betBoss.Count - 1));
                            }
                        }
                        else
                        {
                            creatRewardEffect(reward_failItem, true);
                            reward_failObj.SetActive(true);
                            btn_GetFail.onClick = GetReardFail;
                            lbl_rewardFail.text = string.Format(LanguageManager.GetWord("BossRandomView_1500"), currentRandomBossInfo.betRate * currentRandomBossInfo.betBoss.Count);
                        }
                        break;
                    default:
                        // Any other reward state leaves both rewards hidden.
                        creatRewardEffect(reward_winItem, false);
                        creatRewardEffect(reward_failItem, false);
                        reward_winObj.SetActive(false);
                        reward_failObj.SetActive(false);
                        break;
                }
            }
        }

        private void UpdateRandomBossInfo()
        {
            // Reloads the boss list and rebuilds or updates the left rows.
            list_ranBoss = Singleton<BossRandomMode>.Instance.List_RandomBossInfo;
            SetLeftItemsData();
        }

        private void UpdateRightInfo()
        {
            // Triggered by code 4. It pulls fresh data and redraws the whole right panel.
            currentRandomBossInfo = Singleton<BossRandomMode>.Instance.CureentRandomBossInfo;
            rightInfo = Singleton<BossRandomMode>.Instance.rightInfo;

            SetRightUIData();
        }

        #region 数据更新处理

        public override void RegisterUpdateHandler()
        {
            // Handlers are attached and detached in pairs, so updates reach the view only while it
            // is registered.
            Singleton<BossRandomMode>.Instance.dataUpdated += DataUpdated;
        }
        public override void CancelUpdateHandler()
        {
            Singleton<BossRandomMode>.Instance.dataUpdated -= DataUpdated;
        }
        public override void DataUpdated(object sender, int code)
        {
            // The change codes map as follows. 4 redraws the right panel, 2 updates one left row,
            // 3 refreshes bet figures only, 1 rebuilds the left list and 5 refreshes the reward
            // state.
            if (code == 4)
            {
                UpdateRightInfo();
            }
            else if (code == 2)
            {
                UpdateLeftItemData();
            }
            else if (code == 3)
            {
                SetBossGuessData(true);
            }
            else if (code == 1)
            {
                UpdateRandomBossInfo();
            }
            else if (code == 5)
            {
                UpdateRewardState();
            }
        }

        #endregion


        /// <summary>
        /// 减数量
        /// </summary>
        /// <param name="go"></param>
        private void SetGuessBackNum(GameObject go)
        {
            // Steps guessNum back through nums, wrapping from the first value to the last. For
            // example, nums [1, 5, 10] with guessNum 1 becomes 10. If guessNum is not in nums, it
            // stays unchanged and only the cost is recomputed.
            for (int i = 0; i < Singleton<BossRandomMode>.Instance.nums.Length; i++)
            {
                if (Singleton<BossRandomMode>.Instance.nums[i] == Singleton<BossRandomMode>.Instance.guessNum)
                {
                    if (i > 0)
                    {
                        Singleton<BossRandomMode>.Instance.guessNum = Singleton<BossRandomMode>.Instance.nums[i - 1];
                        lbl_guessNum.text = string.Format("[FED600]{0}[-]", Singleton<BossRandomMode>.Instance.guessNum.ToString());
                    }
                    else
                    {
                        Singleton<BossRandomMode>.Instance.guessNum = Singleton<BossRandomMode>.Instance.nums[Singleton<BossRandomMode>.Instance.nums.Length - 1];
                        lbl_guessNum.text = string.Format("[FED600]{0}[-]", Singleton<BossRandomMode>.Instance.guessNum.ToString());
                    }
                    break;
                }
            }
            // The cost is recomputed for the new multiplier and the current number of selected
            // bosses.
            SetMoney(Singleton<BossRandomMode>.Instance.guessNum, Singleton<BossRandomMode>.Instance.selectBossNum);
        }

        /// <summary>
        /// 加数量
        /// </summary>
        /// <param name="go"></param>
        private void SetGuessNextNum(GameObject go)
        {
            // Steps guessNum forward through nums, wrapping from the last value to the first. For
            // example, 10 becomes 1 in [1, 5, 10].
            for (int i = 0; i < Singleton<BossRandomMode>.Instance.nums.Length; i++)
            {
                if (Singleton<BossRandomMode>.Instance.nums[i] == Singleton<BossRandomMode>.Instance.guessNum)
                {
                    if (i < Singleton<BossRandomMode>.Instance.nums.Length - 1)
                    {
                        Singleton<BossRandomMode>.Instance.guessNum = Singleton<BossRandomMode>.Instance.nums[i + 1];
                        lbl_guessNum.text = string.Format("[FED600]{0}[-]", Singleton<BossRandomMode>.Instance.guessNum.ToString());
                    }
                    else
                    {
                        Singleton<BossRandomMode>.Instance.guessNum = Singleton<BossRandomMode>.Instance.nums[0];
                        lbl_guessNum.text = string.Format("[FED600]{0}[-]", Singleton<BossRandomMode>.Instance.guessNum.ToString());
                    }
                    break;
                }
            }
            // As when stepping back, the cost display follows the new multiplier.
            SetMoney(Singleton<BossRandomMode>.Instance.guessNum, Singleton<BossRandomMode>.Instance.selectBossNum);
        }

        /// <summary>
        /// 更新Boss出现的倒计时
        /// </summary>
        private void UpdateBossTime()
        {
            // Each tick decrements first and then shows mm:ss, then schedules the next tick one
            // second later on vp_timeh. For example, 61 shows 01:00. At zero, the label switches
            // to red text and no further tick is scheduled.
            if (time_end > 0)
            {
                time_end--;
                uint minute = time_end / 60; uint second = time_end % 60;
                lbl_bossState.text = ColorConst.Color1Text(LanguageManager.GetWord("BossRandomView_1600")) + ColorConst.WhiteText(string.Format("{0:D2}", minute) + ":" + string.Format("{0:D2}", second));
                vp_Timer.In(1, UpdateBossTime, vp_timeh);
            }
            else
            {
                lbl_bossState.text = ColorConst.RedText(LanguageManager.GetWord("BossRandomView_1700"));
            }
        }
        /// <summary>
        /// A single handle for the countdown, so HandleBeforeCloseView can cancel the pending tick.
        /// </summary>
        private vp_Timer.Handle vp_timeh = new vp_Timer.Handle();

        private static ClickCallback byu;

        /// <summary>
        /// 创建特效，用于奖励背景光
        /// </summary>
        /// <param name="parentObj"></param>
        /// <param name="isShowEffect"></param>
        private void creatRewardEffect(GameObject parentObj, bool isShowEffect)
        {
            // Any existing effect is hidden at once. When isShowEffect is false, the method only
            // hides it.
            GameObject effect = NGUITools.FindChild(parentObj, "effect");
            if (effect != null)
            {
                effect.SetActive(false);
            }
            if (isShowEffect)
            {
                uint effectId = 30048;
                string url = UrlUtils.GetUIEffectUrl(effectId.ToString());
                // The asset loads asynchronously. The callback looks the "effect" child up again
                // and destroys it, so only one effect remains under the parent.
                AssetManager.Instance.LoadAsset<GameObject>(url, (prefab) =>
                {
                    effect = NGUITools.FindChild(parentObj, "effect");
                    if (effect != null)
                    {
                        effect.SetActive(false);
                        GameObject.Destroy(effect);
                    }
                    if (prefab != null)
                    {
                        // The new instance is named "effect" so later calls can find it. It keeps
                        // its own scale, gets a zero position and rotation, and is activated only
                        // after it is parented and placed.
                        GameObject eff = GameObject.Instantiate(prefab);
                        CommonEffectControler.DoGameObject(eff, url);
                        eff.SetActive(false);
                        eff.name = "effect";
                        Vector3 localScale = eff.transform.localScale;
                        eff.transform.parent = parentObj.transform;
                        eff.transform.localPosition = Vector3.zero;
                        eff.transform.localScale = localScale;
                        eff.transform.localEulerAngles = Vector3.zero;
                        eff.SetActive(true);
                    }

                });
            }
        }

        //打开Boss竞猜记录
        private void openHistoryView(GameObject go)
        {
            // Opens the boss challenge history view.
            Singleton<Assets.Scripts.com.game.module.SummonBoss.BossHistoryView>.Instance.OpenView();
        }

    }
}
