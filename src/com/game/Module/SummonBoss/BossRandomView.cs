/*
 * Runs the random-boss screen. The left column lists the summoned bosses, and the right side shows
 * either a five-slot betting panel (bossState 1) or the spawned boss with its HP, countdown, map
 * entry and reward claims. All data comes from the BossRandomMode singleton, whose dataUpdated
 * event sends codes 1 to 5 that rebuild or refresh parts of the screen. On open the panel is
 * hidden behind the waiting view, and it is shown only once SetRightUIData runs, which happens
 * after code 4 arrives. A one-second vp_Timer chain drives the countdown and is cancelled when the
 * view closes.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using com.game.module.test;
using Com.Game.Module.Manager;
using com.game.consts;
using com.game.Public.Confirm;
using com.game.module.map;
using com.game.utils;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using Com.Game.Module.Waiting;
using Com.Game.Module.BOSS;
using com.game.Public.Message;
using com.game.Public.Rules;
using com.game.module.effect;
using com.game.manager;
using com.game.vo;
using com.game.data;
using Assets.Scripts.com.game.module.SummonBoss;

namespace Com.Game.Module.SummonBoss
{
    /// <summary>
    /// Panel that rebuilds its widgets from BossRandomMode state whenever the mode raises
    /// dataUpdated.
    /// </summary>
    public class BossRandomView : BaseView<BossRandomView>
    {

        private GameObject leftobj,btnlistobj,bossobj,guessobj,isGuessOk;

        private GameObject leftItem;

        private GameObject reward_winItem, reward_failItem, reward_winObj, reward_failObj;

        private GameObject winEffect, failEffect;
        private ItemContainer winItem, failItem;

        private UILabel lbl_wintxt, lbl_failtxt, lbl_rewardWin, lbl_rewardFail, lbl_winDesc, lbl_failDesc;

        private GameObject guessingObj, guessendObj;
        private GameObject rightTxtObj,rightTitleObj;
        private UIGrid leftGrid;

        Button[] btnlist = new Button[4];
        private TweenPlay tplay;
        private bool isTweenShow;

        private Button btn_back, btn_next, btn_guessNum,btn_buy,btn_GetFail,btn_GetWin;
        private UILabel lbl_guessNum, lbl_money;

        private Button btn_into,btn_history;
        private UILabel lbl_bossState;

        private UISlider hp_progress;
        private UILabel bossName, progress_value;
        private GameObject bossPoint1, bossPoint2, bossPoint3, bossPoint4, bossPoint5,bossItem;

        /// <summary>
        /// Cost string last computed by SetMoney. GuessingBuy shows it in the confirm dialog, so it
        /// must be refreshed before a purchase is confirmed.
        /// </summary>
        private string linshi = "0";

        /// <summary>
        /// A single handle is reused for every countdown tick, so one Cancel on it stops the whole
        /// self-rescheduling chain.
        /// </summary>
        vp_Timer.Handle vp_timeh = new vp_Timer.Handle();

        /// <summary>
        /// Five slot anchors. Each gets a clone of bossItem in Init, and slot i is paired with
        /// rightInfo.list_boss[i], so that list needs at least five entries.
        /// </summary>
        GameObject[] bossPoints;

        /// <summary>
        /// Left entries in list order. UpdateLeftItemData finds an entry by id - 1, which matches
        /// only when the boss at position i has id i + 1.
        /// </summary>
        GameObject[] leftItems;

        //左侧的boss随机信息
        public PCustomDataType.PRandomBoss currentRandomBossInfo;
        public List<PCustomDataType.PRandomBoss> list_ranBoss;

        //右边的全部集合
        public RightInfo rightInfo; 
        /// <summary>
        /// Boss model on the right side. It is disposed before it is replaced and again in Destroy,
        /// so only one is alive at a time.
        /// </summary>
        private MonsterDisplay MonModel;
        private GameObject modelBg;

        private UILabel rightTopTxt;
        /// <summary>
        /// Countdown value copied from rightInfo.boss_time and decremented once per timer tick.
        /// </summary>
        private uint time_end;

        public override string url
        {
            get
            {
                return "UI/SummonBoss/BossRandomView.assetbundle";
            }
        }
        public override int panelID
        {
            // Also passed to RulesView, so the rules window opened from this panel is keyed by the
            // same id.
            get { return 74; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override ViewType viewType
        {
            get { return ViewType.CityView; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        /// <summary>
        /// Looks up every widget by its hierarchy path once; all later methods rely on these
        /// references being set.
        /// </summary>
        protected override void Init()
        {
            this.FindInChild<Button>("btn_close").onClick = (GameObject go) => { CloseView(); };


            leftobj = FindChild("left/ScrolView/grid");
            leftItem = FindChild("left/ScrolView/grid/btnItem");
            leftGrid = FindInChild<UIGrid>("left/ScrolView/grid");

            guessingObj = FindChild("right/bottom/guessing");
            btn_guessNum = FindInChild<Button>("right/bottom/guessing/guessNum/btn_multiple");
            lbl_guessNum = FindInChild<UILabel>("right/bottom/guessing/guessNum/btn_multiple/label");
            lbl_money = FindInChild<UILabel>("right/bottom/guessing/lblxiaohao/num");
            tplay = FindInChild<TweenPlay>("right/bottom/guessing/guessNum/btn_multiple");

            btn_buy = FindInChild<Button>("right/bottom/guessing/btn_buy");
            btn_buy.onClick = GuessingBuy;

            btn_back = FindInChild<Button>("right/bottom/guessing/guessNum/btn_left");
            btn_back.onClick += SetGuessBackNum;
            btn_next = FindInChild<Button>("right/bottom/guessing/guessNum/btn_right");
            btn_next.onClick += SetGuessNextNum;

            guessendObj = FindChild("right/bottom/guessend");
            btn_into = FindInChild<Button>("right/bottom/guessend/btn_into");
            btn_into.onClick = IntoBossMap;
            lbl_bossState = FindInChild<UILabel>("right/bottom/guessend/boss_state");
            btn_history = FindInChild<Button>("right/bottom/guessend/btn_history");
            btn_history.onClick = openHistoryView;

            lbl_wintxt = FindInChild<UILabel>("right/reward/lbl_wintxt");
            reward_winItem = FindChild("right/reward/lbl_wintxt/reward_win");
            // AddMissingComponent reuses an existing ItemContainer if the object already has one,
            // so the container is not duplicated.
            winItem = NGUITools.AddMissingComponent<ItemContainer>(reward_winItem);
            winItem.initContainer();
            lbl_winDesc = FindInChild<UILabel>("right/reward/lbl_wintxt/reward_desc");
            // The claim button sits on the same object as the reward icon, so tapping the icon
            // claims. UpdateRewardState sets or clears its handler.
            btn_GetWin = FindInChild<Button>("right/reward/lbl_wintxt/reward_win");
            reward_winObj = FindChild("right/reward/lbl_wintxt/rewardimg");
            lbl_rewardWin = FindInChild<UILabel>("right/reward/lbl_wintxt/rewardimg/Label");
            winEffect = FindChild("right/reward/lbl_wintxt/reward_win/effect");

            lbl_failtxt = FindInChild<UILabel>("right/reward/lbl_failtxt");
            reward_failItem = FindChild("right/reward/lbl_failtxt/reward_fail");
            failItem = NGUITools.AddMissingComponent<ItemContainer>(reward_failItem);
            failItem.initContainer();
            lbl_failDesc = FindInChild<UILabel>("right/reward/lbl_failtxt/reward_desc");
            btn_GetFail = FindInChild<Button>("right/reward/lbl_failtxt/reward_fail");
            reward_failObj = FindChild("right/reward/lbl_failtxt/rewardimg");
            lbl_rewardFail = FindInChild<UILabel>("right/reward/lbl_failtxt/rewardimg/Label");
            failEffect = FindChild("right/reward/lbl_failtxt/reward_fail/effect");
            
            bossobj = FindChild("right/bossinfo");
            modelBg = FindChild("right/bossinfo/juesebg");
            hp_progress = FindInChild<UISlider>("right/bossinfo/hp_progress");
            progress_value = FindInChild<UILabel>("right/bossinfo/hp_progress/progress_value");
            bossName = FindInChild<UILabel>("right/bossinfo/bossname");

            isGuessOk = FindChild("right/bossinfo/isOKsprite");

            guessobj = FindChild("right/guessinfo");
            bossPoint1 = FindChild("right/guessinfo/1");
            bossPoint2 = FindChild("right/guessinfo/2");
            bossPoint3 = FindChild("right/guessinfo/3");
            bossPoint4 = FindChild("right/guessinfo/4");
            bossPoint5 = FindChild("right/guessinfo/5");
            bossItem = FindChild("right/guessinfo/bossItem");

            // Each anchor gets its own clone of the template at 0.85 scale. SetBossGuessData later
            // finds it by Unity's clone name "bossItem(Clone)", so renaming the clone would break
            // that lookup.
            bossPoints = new GameObject[]{bossPoint1,bossPoint2,bossPoint3,bossPoint4,bossPoint5};
            for (int i = 0; i < bossPoints.Length; i++)
            {
                GameObject item = NGUITools.AddChild(bossPoints[i], bossItem);
                item.transform.localScale=new Vector3(0.85f,0.85f,0.85f);
            }
            // The template is hidden only after cloning, because the clones copy its active state.
            bossItem.SetActive(false);

            rightTxtObj = FindChild("right/top/bosstitle");
            rightTopTxt = FindInChild<UILabel>("right/top/bosstitle");

            rightTitleObj = FindChild("right/top/right_title");

            // The handler ignores the state argument, so it runs on every onPress call the button
            // makes.
            FindInChild<Button>("title_bg/rule").onPress = (GameObject go, bool state) =>
                {
                    RulesView.instance.ShowWindow(this.panelID, null);
                };

        }

        protected override void HandleAfterOpenView()
        {
            // Hidden until SetRightUIData turns it back on, while the waiting view covers the
            // load.
            this.gameObject.SetActive(false);
            WaitingView.Instance.OpenView();
            // Builds the left list from whatever list the mode already holds; code 1 rebuilds it
            // again when fresh data arrives.
            UpdateRandomBossInfo();
        }

        public override void OpenView()
        {
            base.OpenView();
        }

        /// <summary>
        /// The countdown stops with the view; the next right-side update starts it again.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            vp_timeh.Cancel();
        }

        /// <summary>
        /// Destroys the previous entries and clones one entry per boss from the template. A null or
        /// empty list returns early and leaves the old entries in place.
        /// </summary>
        public void SetLeftItemsData()
        {
            if (list_ranBoss == null || list_ranBoss.Count <= 0)
            {
                return;
            }
            if (leftItems != null)
            {
                for (int i = 0; i < leftItems.Length; ++i)
                {
                    if (leftItems[i] != null)
                    {
                        // Off the grid now: Destroy waits for the frame's end, after the Reposition.
                        leftItems[i].transform.parent = null;
                        GameObject.Destroy(leftItems[i]);
                    }
                }
            }
            // The array is sized fresh each time, so it always has exactly one slot per current
            // boss.
            leftItems = new GameObject[list_ranBoss.Count];
            for (int i = 0; i < list_ranBoss.Count; ++i)
            {
                GameObject itemGO = NGUITools.AddChild(leftobj, leftItem);
                itemGO.SetActive(true);
                // Each entry is named after the boss id, which makes an entry identifiable in the
                // hierarchy.
                itemGO.name = list_ranBoss[i].id.ToString();
                leftItems[i] = itemGO;
                BossLeftItem bossLeftItem = new BossLeftItem(itemGO, list_ranBoss[i]);
                // The false flag marks a full build; UpdateLeftItemData passes true for a single
                // refresh.
                bossLeftItem.InitItemData(false);
            }

            // Repositions after all the clones exist, so the grid lays out the full new set in one
            // pass.
            leftGrid.Reposition();

            // The template lives under the grid and is hidden only after the first Reposition; on
            // later rebuilds it is already hidden.
            leftItem.SetActive(false);
        }

        /// <summary>
        /// Refreshes one left entry from the mode's leftRandombossinfo. For example, id 3 updates
        /// leftItems[2]. It relies on SetLeftItemsData having built the array first.
        /// </summary>
        private void UpdateLeftItemData()
        {
            PCustomDataType.PRandomBoss temp = Singleton<BossRandomMode>.Instance.leftRandombossinfo;
            if (temp != null)
            {
                BossLeftItem leftItem = new BossLeftItem(leftItems[temp.id - 1], temp);
                leftItem.InitItemData(true);
            }
        }

        /// <summary>
        /// Disposes any current model before creating the next one. The null check that follows is
        /// therefore always true.
        /// </summary>
        private void loadMonsterMode(MonsterVo monsterVo)
        {
            if (MonModel != null)
            {
                MonModel.Dispose();
                MonModel = null;
            }
            if (MonModel == null)
            {
                // The model loads asynchronously, and the callback can fire after the view has
                // closed.
                MonModel = DisplayCreater.CreateMonster(monsterVo, true, display => LoadMonsterCallback(display, monsterVo));
                // Parented under modelBg for now; LoadMonsterCallback moves it into modelContianer
                // once loading finishes.
                MonModel.gameObject.transform.parent = modelBg.transform;
            }
        }

        /// <summary>
        /// Finishes placing a loaded model. If the view has closed in the meantime, the display is
        /// disposed at once instead.
        /// </summary>
        private void LoadMonsterCallback(BaseDisplay display, MonsterVo monsterVo)
        {
            if (!this.IsOpened)
            {
                display.Dispose();
                return;
            }

            SysMonsterVo surfaceVo = BaseDataMgr.instance.GetDataById<SysMonsterVo>(monsterVo.monsterId);

            display.gameObject.transform.parent = FindChild("right/bossinfo/modelContianer").transform;
            
            // The Viewport layer puts the model on the same layer as the UI that displays it.
            NGUITools.SetLayer(display.gameObject, LayerMask.NameToLayer("Viewport"));
            display.gameObject.transform.localPosition = Vector3.zero;
            // Scale is 100 times model_radio percent. For example, model_radio 80 gives 100 × 80 ×
            // 0.01 = 80 on each axis.
            display.gameObject.transform.localScale = new Vector3(100f, 100f, 100f) * surfaceVo.model_radio * 0.01f;
            display.ChangeDirect(3);
        }


        public override void Destroy()
        {
            // The model is disposed after base.Destroy so it is cleaned up even though it was
            // created outside the view's prefab.
            base.Destroy();

            if (MonModel != null)
            {
                MonModel.Dispose();
                MonModel = null;
            }
        }

        /// <summary>
        /// Entry point for code 4. It does nothing until currentRandomBossInfo is set. bossState 1
        /// selects the betting layout and 3 marks the end; any other state uses the boss layout.
        /// </summary>
        public void SetRightUIData()
        {
            if(currentRandomBossInfo==null){
                return;
            }
            bool isGuess = currentRandomBossInfo.bossState == 1 ? true : false;
            bool isWait = currentRandomBossInfo.bossState == 2 ? true : false;
            bool isEnd = currentRandomBossInfo.bossState == 3 ? true : false;
            bool isShowResult = (currentRandomBossInfo.bossState != 0 && currentRandomBossInfo.bossState < 3) ? true : false;
            // The betting state shows the composed text title; the other states show the fixed
            // title object.
            rightTitleObj.SetActive(!isGuess);
            rightTxtObj.SetActive(isGuess);
            if(isGuess){
                // Splices the mode's bossTime, in white, between localized fragments.
                rightTopTxt.text = ColorConst.Color1Text(LanguageManager.GetWord("BossRandomView_100"))+ColorConst.WhiteText(Singleton<BossRandomMode>.Instance.bossTime.ToString()) + ColorConst.Color1Text(LanguageManager.GetWord("BossRandomView_200")+LanguageManager.GetWord("BossRandomView_300"));
            }
            // Order matters here. ChangeBottomState writes the buy label first, and
            // ChangeRightState then reloads the info from the mode and may overwrite that label;
            // it also starts the countdown outside the betting state.
            SetBossRewardInfo();
            ChangeBottomState(isGuess, isEnd);
            ChangeRightState(isGuess);
            // The panel becomes visible and the waiting view closes only here, once all parts are
            // filled.
            this.gameObject.SetActive(true);
            WaitingView.Instance.CloseView();
        }

        void SetBossRewardInfo()
        {
            // Fills both the win and the fail reward icons from the ids in rightInfo, then decides
            // which of them are claimable.
            updateItemInfo(winItem, rightInfo.win_reward, lbl_winDesc);
            updateItemInfo(failItem, rightInfo.fail_reward, lbl_failDesc);
            UpdateRewardState();
        }
        
        /// <summary>
        /// Sets the icon to the goods id and shows that item's use_tips text from the item table as
        /// its description.
        /// </summary>
        void updateItemInfo(ItemContainer item,uint goodsId,UILabel lbl_desc){
            ItemManager.Instance.InitItem(item, goodsId, ItemType.BaseGoods);
            item.setGoods(goodsId);
            item.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
            SysItemVo temp = BaseDataMgr.instance.GetDataById<SysItemVo>(goodsId);
            lbl_desc.text = temp.use_tips;
        }

        private void SetBossInfo()
        {
            bossName.text = Singleton<BossRandomMode>.Instance.bossName;
            UpdateBossHp();
        }

        /// <summary>
        /// boss_hp is in hundredths of a percent. For example, 5000 sets the slider to 0.5 and the
        /// label to "50%", and 5075 shows "51%" because N0 rounds. Zero shows a localized word
        /// instead of a number.
        /// </summary>
        public void UpdateBossHp()
        {
            if (rightInfo.boss_hp > 0)
            {
                this.hp_progress.value = rightInfo.boss_hp * 0.0001f;
                this.progress_value.text =string.Format("{0:N0}",(rightInfo.boss_hp)*0.01f)+"%";
            }
            else
            {
                this.hp_progress.value = 0f;
                this.progress_value.text = LanguageManager.GetWord("BossRandomView_400");
            }
        }

        /// <summary>
        /// In the betting state the five guess slots are shown; otherwise the boss block is shown.
        /// The model loads only when bornBoss is positive.
        /// </summary>
        void ChangeRightState(bool isGuess){
            bossobj.SetActive(!isGuess);
            guessobj.SetActive(isGuess);

            if (isGuess)
            {
                SetBossGuessData(false);
            }
            else
            {
                if (currentRandomBossInfo.bornBoss > 0)
                {
                    MonsterVo monsterVo = new MonsterVo();
                    monsterVo.Type = 400;
                    monsterVo.monsterId = Convert.ToUInt32(currentRandomBossInfo.bornBoss);
                    loadMonsterMode(monsterVo);
                }
                SetBossInfo();
                // The mark shows whether the mode reports the player's guess as correct.
                isGuessOk.SetActive(Singleton<BossRandomMode>.Instance.IsGuessOK());
            }
        }

        /// <summary>
        /// Reloads the current info from the mode, then builds all five slots when isAutoUpdate is
        /// false, or refreshes only their bet info for code 3.
        /// </summary>
        private void SetBossGuessData(bool isAutoUpdate)
        {
            currentRandomBossInfo = Singleton<BossRandomMode>.Instance.CureentRandomBossInfo;
            rightInfo = Singleton<BossRandomMode>.Instance.rightInfo;

            // Once a bet exists (betRate > 0), buying is disabled. This label replaces the one
            // ChangeBottomState just set.
            if (currentRandomBossInfo.betRate > 0) {
                btn_buy.label.text = LanguageManager.GetWord("BossRandomView_500");
                btn_buy.isEnabled = false;
            }

            for (int i = 0; i < bossPoints.Length; i++)
            {
                // Each slot finds its own clone created in Init and receives the whole anchor
                // array plus the shared info.
                BossRightItem item = new BossRightItem(NGUITools.FindChild(bossPoints[i],"bossItem(Clone)"), bossPoints, rightInfo.list_boss[i], currentRandomBossInfo, rightInfo);
                if (!isAutoUpdate)
                {
                    item.InitItemData();
                }
                else
                {
                    item.UpdateBetInfo();
                }
            }
        }

        private void IntoBossMap(GameObject go)
        {
            // Closes the view before the scene change, which also cancels the countdown through
            // HandleBeforeCloseView.
            this.CloseView();
            MapMode.Instance.changeScene(rightInfo.mapId, false); 
        }

        /// <summary>
        /// Switches the bottom bar between the betting controls and the after-bet controls.
        /// </summary>
        void ChangeBottomState(bool isGuess, bool isEnd)
        {
            guessendObj.SetActive(!isGuess);
            guessingObj.SetActive(isGuess);

            if (isGuess)
            {
                // These lines reset only the labels, to multiplier 1 and cost 0; the mode's
                // guessNum and linshi are not touched here.
                lbl_guessNum.text = string.Format("[FED600]{0}[-]", 1);
                lbl_money.text = "0";


                if (currentRandomBossInfo.betRate > 0) {
                    btn_buy.label.text = LanguageManager.GetWord("BossRandomView_600");
                    btn_buy.isEnabled = false;
                }
                else {
                    btn_buy.isEnabled = true;
                    btn_buy.label.text = LanguageManager.GetWord("BossRandomView_700");
                }
            }
            else
            {
                // Starts the countdown from the server's boss_time. Each call schedules a new
                // chain on the shared handle.
                time_end = rightInfo.boss_time;
                UpdateBossTime();

                // Entry is disabled when no entries are left or when bossState is 3.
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
        /// Sums the first bossNum entries of list_betMoney and multiplies by the multiplier. For
        /// example, [10, 20, 30] with bossNum 2 and bitNum 3 gives (10 + 20) × 3 = 90. A bossNum
        /// larger than the list sums every entry.
        /// </summary>
        public void SetMoney(int bitNum, int bossNum)
        {
            int temp = 0;
            for (int i = 0; i < rightInfo.list_betMoney.Count; i++)
            {
                if (i < bossNum)
                {
                    temp += rightInfo.list_betMoney[i];
                }
            }

            linshi = (temp * bitNum).ToString();
            lbl_money.text = (temp * bitNum).ToString();
        }

        /// <summary>
        /// Asks for confirmation only when at least one boss is selected, and shows linshi in
        /// green. RequestBet is sent only on OK.
        /// </summary>
        private void GuessingBuy(GameObject go)
        {
            if (Singleton<BossRandomMode>.Instance.selectBossNum > 0)
            {
                ConfirmMgr.Instance.ShowOkCancelAlert(string.Format(LanguageManager.GetWord("BossRandomView_800"), "[00cc2d]" + linshi + "[-]"), "OK_CANCEL", () =>
                {
                    Singleton<BossRandomMode>.Instance.RequestBet();
                });
            }
            else
            {
                MessageManager.Show(LanguageManager.GetWord("BossRandomView_900"), MessageManager.ShowType.NORMAL);
            }
        }

        private void SelecteGuessNum(GameObject go)
        { 
        }

        private void GetRewardWin(GameObject go)
        {
            // Type 1 claims through the win icon.
            Singleton<BossRandomMode>.Instance.RequestReward(1);
        }

        private void GetReardFail(GameObject go)
        {
            // Type 2 claims through the fail icon.
            Singleton<BossRandomMode>.Instance.RequestReward(2);
        }


        /// <summary>
        /// Hides both claim panels and effects and clears both handlers, then re-enables them by
        /// rewardState. This happens only when a bet exists and the state is not betting.
        /// </summary>
        void UpdateRewardState()
        {

            bool isGuess = currentRandomBossInfo.betRate == 0 ? false : true;
            
            reward_winObj.SetActive(false);
            reward_failObj.SetActive(false);
            creatRewardEffect(reward_winItem, false);
            creatRewardEffect(reward_failItem, false);
            btn_GetFail.onClick = null;
            btn_GetWin.onClick = null;
            
            if (isGuess && currentRandomBossInfo.bossState != 1)
            {
                switch (currentRandomBossInfo.rewardState)
                {
                    case 1:
                        // The fail reward needs at least two bosses bet on.
                        if (currentRandomBossInfo.betBoss.Count-1 > 0)
                        {
                            creatRewardEffect(reward_failItem, true);
                            reward_failObj.SetActive(true);
                            btn_GetFail.onClick = GetReardFail;

                            if (Singleton<BossRandomMode>.Instance.IsGuessOK())
                            {
                                // When the guess is right, one bet counts as the win. For example,
                                // betRate 2 with three bosses gives 2 × (3 - 1) = 4 here, and the
                                // wrong-guess branch gives 2 × 3 = 6.
                                lbl_rewardFail.text = string.Format(LanguageManager.GetWord("BossRandomView_1000"), currentRandomBossInfo.betRate * (currentRandomBossInfo.betBoss.Count - 1));
                            }
                            else
                            {
                                lbl_rewardFail.text = string.Format(LanguageManager.GetWord("BossRandomView_1100"), currentRandomBossInfo.betRate * currentRandomBossInfo.betBoss.Count);
                            }
                        }
                        break;
                    case 2:
                        // With rewardState 2, only a correct guess opens the win claim; otherwise
                        // nothing is shown.
                        if (Singleton<BossRandomMode>.Instance.IsGuessOK())
                        {
                            creatRewardEffect(reward_winItem, true);
                            btn_GetWin.onClick = GetRewardWin;
                            reward_winObj.SetActive(true);
                            lbl_rewardWin.text = string.Format(LanguageManager.GetWord("BossRandomView_1200"), currentRandomBossInfo.betRate);
                        }
                        break;
                    case 0:
                        // rewardState 0 can open both claims: win plus fail for the extra bosses
                        // when the guess is right, and fail for every boss when it is wrong.
                        if (Singleton<BossRandomMode>.Instance.IsGuessOK())
                        {
                            creatRewardEffect(reward_winItem, true);
                            reward_winObj.SetActive(true);
                            btn_GetWin.onClick = GetRewardWin;
                            lbl_rewardWin.text = string.Format(LanguageManager.GetWord("BossRandomView_1300"), currentRandomBossInfo.betRate);

                            if (currentRandomBossInfo.betBoss.Count-1 > 0)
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
                        // Any other rewardState keeps both panels hidden, the same as the reset
                        // above.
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
            // Takes the list from the mode and rebuilds the left column; this is used on open and
            // for code 1.
            list_ranBoss = Singleton<BossRandomMode>.Instance.List_RandomBossInfo;
            SetLeftItemsData();
        }

        private void UpdateRightInfo()
        {
            // Copies both infos from the mode so SetRightUIData and its helpers read the same
            // snapshot.
            currentRandomBossInfo = Singleton<BossRandomMode>.Instance.CureentRandomBossInfo;
            rightInfo = Singleton<BossRandomMode>.Instance.rightInfo;
            SetRightUIData();
        }

        public override void RegisterUpdateHandler()
        {
            // Must be paired with CancelUpdateHandler; otherwise the singleton keeps calling a
            // closed view.
            Singleton<BossRandomMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<BossRandomMode>.Instance.dataUpdated -= this.DataUpdated;
        }

        /// <summary>
        /// Routes mode events. Code 4 rebuilds the right side, 2 refreshes one left entry, 3
        /// refreshes bets, 1 rebuilds the list, 5 redoes the rewards, and other codes are ignored.
        /// Code 5 reads the stored currentRandomBossInfo, so it relies on an earlier code 4 having
        /// filled it.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (code == 4)
            {
                UpdateRightInfo();
            }else if (code == 2) {
                UpdateLeftItemData();
            }else if (code == 3) {
                SetBossGuessData(true);
            }else if (code == 1) {
                UpdateRandomBossInfo();
            }else if(code == 5) {
                UpdateRewardState();
            }
        }

        /// <summary>
        /// Steps the multiplier back through the mode's nums, wrapping from the first to the last.
        /// For example, nums [1, 2, 5, 10] with guessNum 1 gives 10. If guessNum is not in nums it
        /// stays unchanged, but the cost is recomputed either way.
        /// </summary>
        private void SetGuessBackNum(GameObject go)
        {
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
            SetMoney(Singleton<BossRandomMode>.Instance.guessNum, Singleton<BossRandomMode>.Instance.selectBossNum);
        }

        /// <summary>
        /// Steps forward with the same rules, wrapping from the last to the first. For example, 10
        /// becomes 1 with the nums above.
        /// </summary>
        private void SetGuessNextNum(GameObject go)
        {
            for (int i = 0; i < Singleton<BossRandomMode>.Instance.nums.Length; i++)
            {
                if (Singleton<BossRandomMode>.Instance.nums[i] == Singleton<BossRandomMode>.Instance.guessNum)
                {
                    if (i < Singleton<BossRandomMode>.Instance.nums.Length-1)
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
            SetMoney(Singleton<BossRandomMode>.Instance.guessNum, Singleton<BossRandomMode>.Instance.selectBossNum);
        }

        /// <summary>
        /// Decrements before it displays, so the first tick already shows boss_time - 1. The value
        /// is split by 60; for example, 125 becomes 124 and shows "02:04". While positive it
        /// reschedules itself after one second; at zero it shows red text and stops.
        /// </summary>
        private void UpdateBossTime()
        {
            if (time_end > 0)
            {
                time_end--;
                uint hour = time_end / 60;
                uint min = time_end % 60;
                this.lbl_bossState.text = ColorConst.Color1Text(LanguageManager.GetWord("BossRandomView_1600")) + ColorConst.WhiteText(string.Format("{0:D2}", hour) + ":" + string.Format("{0:D2}", min));
                vp_Timer.In(1f, UpdateBossTime, vp_timeh);
            }
            else
            {
                this.lbl_bossState.text = ColorConst.RedText(LanguageManager.GetWord("BossRandomView_1700")); 
            }
            
        }

        /// <summary>
        /// Hides any existing "effect" child under the parent. When asked to show, it loads the
        /// effect prefab asynchronously and replaces that child with a fresh instance.
        /// </summary>
        private void creatRewardEffect(GameObject parentObj, bool isShowEffect)
        {

            GameObject effect = NGUITools.FindChild(parentObj, "effect");
            if (effect != null)
            {
                effect.SetActive(false);
            }
            
            if (isShowEffect)
            {
                
                uint effectId = 30048;
                string url = UrlUtils.GetUIEffectUrl(effectId.ToString());

                AssetManager.Instance.LoadAsset<GameObject>(url, (prefab) =>
                {
                    
                    // Looks the child up again inside the callback, because another call may have
                    // added or removed it while the asset loaded.
                    effect = NGUITools.FindChild(parentObj, "effect");
                    if (effect != null)
                    {
                        effect.SetActive(false);
                        GameObject.Destroy(effect);
                    }
                    if (prefab != null)
                    {
                      
                        GameObject go = GameObject.Instantiate(prefab);
                      
                        CommonEffectControler.DoGameObject(go, url);
                        // The instance is kept inactive while it is configured and switched on
                        // only at the end.
                        go.SetActive(false);
                        // The name "effect" is how later calls find this instance and remove it.
                        go.name = "effect";
                        // Setting transform.parent keeps the world scale, so the prefab's own
                        // local scale is saved and restored after reparenting.
                        Vector3 tmep = go.transform.localScale;
                        go.transform.parent = parentObj.transform;
                        go.transform.localPosition = Vector3.zero;
                        go.transform.localScale = tmep;
                        go.transform.localEulerAngles = Vector3.zero;
                      
                        go.SetActive(true);
                    }
                });
            }
        }

        /// <summary>
        /// Opens the history view on top, without closing this one.
        /// </summary>
        private void openHistoryView(GameObject go)
        {
            BossHistoryView.Instance.OpenView();
        }
    }
}
