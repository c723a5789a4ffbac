/*
 * Runs the lucky-roulette window. Init builds one menu tab per wheel in
 * GiftLuckyRouletteMode.infoList, four reusable log rows and the button handlers. After the view
 * opens, it subscribes to the mode's update codes, hides itself behind the waiting view and polls
 * the server log every 2 seconds until code 5 arrives. Selecting a tab stores the wheel in pvo,
 * which the mode shares, and redraws labels, rewards and red points. A draw request leads to code
 * 1003, which spins the arrow to the reward's slot or snaps it there. isPlaying blocks closing,
 * tab switches, prompts and more draws until the spin ends.
 */
using Assets.Scripts.com.game.consts;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.GetTrumpEffectView;
using com.game.module.GiftLuckyRoulette;
using Com.Game.Module.Waiting;
using com.game.module.test;
using com.game.Public.Message;
using com.game.Public.Rules;
using com.game.sound;
using com.game.utils;
using com.game.vo;
using PCustomDataType;
using Proto;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
namespace com.game.module.TurnPlate
{
    public class GiftLuckyRouletteView : BaseView<GiftLuckyRouletteView>
    {
        //活动时间
        UILabel lab_activity_time;
        //活动说明
        UILabel lab_activity_explain;
        //剩余次数
        UILabel lab_surplus;
        //转盘按钮
        UILabel btn_openName;
        //充值按钮
        UILabel btn_payName;

        UILabel lbl_linshi1;
        /// <summary>
        /// Cost labels for the one-draw and ten-draw buttons. Init hides them and updateSurplusLab
        /// shows them only for type-4 wheels.
        /// </summary>
        UILabel lbl_linshi10;
        //菜单
        UIGrid menu_grid;
        GameObject menuTemplate;
        Button btn_Pay;
        Button btn_openOne;
        UISprite arrow;
        UIWidgetContainer lab_prompt;
        /// <summary>
        /// Count of prize slots on the wheel. Each slot spans 360 / 10 = 36 degrees, and the
        /// ten-draw cost is price times this count.
        /// </summary>
        const int ITEM_NUM = 10;
        /// <summary>
        /// Nine full turns (9 × 360) added before the target slot angle, so every animated spin
        /// circles several times before it stops.
        /// </summary>
        const int TURN_ROTATION = 3240;
        /// <summary>
        /// 获奖记录
        /// </summary>
        UIGrid logGrid;
        GameObject logTemplate;
        /// <summary>
        /// Keyed by wheel id and refilled by initMenu each time the view is built. A duplicate id
        /// in infoList would make Add throw.
        /// </summary>
        Dictionary<uint, UIToggle> toggleDic = new Dictionary<uint, UIToggle>();
        /// <summary>
        /// The four row views created by initLogItem. UpdateLog indexes them 0 to 3, so initLogItem
        /// must run first.
        /// </summary>
        List<RouletteRewardLogItem> logItemList = new List<RouletteRewardLogItem>();
        public GiftLuckyRouletteView()
        {

        }

        public override string url
        {
            get { return "UI/GiftLuckyRoulette/GiftLuckyRoulette.assetbundle"; }
        }

        /// <summary>
        /// 释放
        /// </summary>
        public override bool isDestroy
        {
            get { return true; }
        }
        /// <summary>
        /// 层次
        /// </summary>
        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        /// <summary>
        /// 是否显示货币
        /// </summary>
        public override bool IsShowMoney
        {
            get { return true; }
        }

        public override void CloseView()
        {
            base.CloseView();
        }

        PLuckyRoulette _pvo;
        /// <summary>
        /// Setting the selected wheel also writes it to the mode's currRouletteVO, so the mode and
        /// the view always point at the same wheel.
        /// </summary>
        PLuckyRoulette pvo
        {
            get { return _pvo; }
            set
            {
                _pvo = value;
                Singleton<GiftLuckyRouletteMode>.Instance.currRouletteVO = _pvo;
            }
        }
        #region UI
        //构建界面
        UIToggle ckb_jumpanima;
        public UIToggle Ckb_jumpanima
        {
            get { return ckb_jumpanima; }
        }
        //初始化
        protected override void Init()
        {

            FindInChild<Button>("btn_close").onClick = delegate (GameObject e)
            {
                // Closing is refused while the arrow is spinning, so OnRotationEnd never runs on a
                // closed view.
                if (isPlaying) return;
                CloseView();
            };
            menu_grid = FindInChild<UIGrid>("menu_grid");
            menuTemplate = FindChild("menu_grid/btn_menu");
            arrow = FindInChild<UISprite>("arrow");
            lab_activity_time = FindInChild<UILabel>("right_bottom/lab_activity_time");
            lab_activity_explain = FindInChild<UILabel>("right_bottom/lab_activity_explain");
            btn_Pay = FindInChild<Button>("btn_Pay");
            btn_payName = FindInChild<UILabel>("btn_Pay/label");
            btn_openOne = FindInChild<Button>("btn_openOne");
            btn_openName = FindInChild<UILabel>("btn_openOne/label");
            lab_surplus = FindInChild<UILabel>("lab_surplus");
            logGrid = FindInChild<UIGrid>("right_up/logGrid");
            logTemplate = FindChild("right_up/logGrid/logItem");
            lbl_linshi1 = FindInChild<UILabel>("1_lsxiaohao");
            lbl_linshi1.gameObject.SetActive(false);
            lbl_linshi10 = FindInChild<UILabel>("10_lsxiaohao");
            lbl_linshi10.gameObject.SetActive(false);
            lab_prompt = FindInChild<UIWidgetContainer>("lab_prompt");
            lab_prompt.onClick = OnShowPrompt;
            btn_openOne.onClick = OnTurn;
            btn_Pay.onClick = Pay;
            // The order matters. initMenu selects the first tab, which fills labels and rewards.
            // The log rows must exist before AddRewardListLog and later UpdateLog calls use them.
            initMenu();
            initLogItem();
            AddRewardListLog();
            ckb_jumpanima = FindInChild<UIToggle>("ckb_jumpanima");
            ckb_jumpanima.onStateChange = JumpAnima;
            // The checkbox is restored from the mode, so the skip-animation choice outlives this
            // view. Its state-change handler writes each change back.
            ckb_jumpanima.value = Singleton<GiftLuckyRouletteMode>.Instance.IsJumpAnima;
        }

        private void JumpAnima(bool state)
        {
            Singleton<GiftLuckyRouletteMode>.Instance.IsJumpAnima = state;
        }

        //初始化日志条目
        private void initLogItem()
        {
            logItemList.Clear();
            for (int i = 0; i < 4; i++)
            {
                RouletteRewardLogItem item = new RouletteRewardLogItem();
                GameObject obj = NGUITools.AddChild(logGrid.gameObject, logTemplate);
                obj.SetActive(true);
                item.buildView(obj);
                logItemList.Add(item);
            }
            logGrid.Reposition();
        }
        protected override void HandleAfterOpenView()
        {
            // The view stays hidden behind the waiting view until the mode raises code 5 with log
            // data. That handler shows it again and closes the waiting view.
            Singleton<GiftLuckyRouletteMode>.Instance.dataUpdatedWithParam += OnDataUpdateParam;
            GiftLuckyRouletteGetLog();
            this.gameObject.SetActive(false);
            Singleton<WaitingView>.Instance.OpenView(true);
            vp_Timer.In(2, GiftLuckyRouletteGetLog, 100000000);//每2秒询问一次服务端日志数据
        }
        private void GiftLuckyRouletteGetLog()
        {
            // Polling is skipped during a spin, so a log refresh does not land mid-animation.
            if (isPlaying) return;
            Singleton<GiftLuckyRouletteControl>.Instance.GetLog();
        }

        protected override void HandleBeforeCloseView()
        {
            Singleton<GiftLuckyRouletteMode>.Instance.dataUpdatedWithParam -= OnDataUpdateParam;
            // Unsubscribing here stops mode events from reaching a view that is about to be
            // destroyed. The mode's random-log interval and the polling timer are stopped as well.
            Singleton<GiftLuckyRouletteMode>.Instance.StopRandomLogInterval();
            vp_Timer.CancelAll("GiftLuckyRouletteGetLog");
        }
        private void OnDataUpdateParam(object sender, int code, object param)
        {
            switch (code)
            {
                case 1002://返回剩余转转转次数
                    updateSurplusLab();
                    break;
                case 1003://开始转试试试
                    // A result that arrives during a spin does not start a second animation; only
                    // the queued rewards are logged.
                    if (isPlaying)
                    {
                        AddRewardListLog();
                        return;
                    }
                    GiftLuckyRouletteOpenMsg_29_36 msg = Singleton<GiftLuckyRouletteMode>.Instance.GetNextReward();
                    // When the reward belongs to a different wheel, that wheel's tab is turned on.
                    // The tab handler then selects that wheel, since isPlaying is still false at
                    // this point.
                    if (msg.id != pvo.id) toggleDic[msg.id].value = true;
                    int idx = Singleton<GiftLuckyRouletteMode>.Instance.getRewardIndexById(pvo, msg.goodsid, msg.num);

                    // With skip-animation on, the arrow is set straight to the slot angle and the
                    // end handler runs at once. For example, idx 3 gives -108 degrees.
                    if (Ckb_jumpanima.value)
                    {
                        float positionVolund = 36.0f;
                        float rotationIndex= positionVolund * idx;
                        arrow.transform.localRotation = Quaternion.Euler(0, 0, rotationIndex * -1);
                        OnRotationEnd();
                    }
                    else
                    {
                        TurnToIndex(idx);
                    }

                    AddRewardListLog();
                    break;
                case 1004://刷新记录
                    UpdateRewardLog();
                    break;
                case 5:
                    if (gameObject != null && gameObject.activeSelf == false)
                    {
                        gameObject.SetActive(true);
                        Singleton<WaitingView>.Instance.CloseView();
                    }
                    UpdateLog();
                    break;
                case 6:
                    GiftLuckyRouletteGetLog();
                    break;
                default: break;
            }
        }
        void UpdateLog()
        {
            // Log rows show only the current wheel's entries from the mode's dicLog. With no wheel
            // selected or no entry for its id, the rows keep their previous content.
            if (pvo == null || !Singleton<GiftLuckyRouletteMode>.Instance.dicLog.ContainsKey(pvo.id))
            {
                return;
            }
            List<PLuckyRouletteLog> logList = Singleton<GiftLuckyRouletteMode>.Instance.dicLog[pvo.id];
            if (logList == null) return;
            // The four rows are filled in list order. Rows past the end of the list are hidden, so
            // a list of two shows rows 0 and 1 only.
            for (int i = 0; i < 4; i++)
            {
                RouletteRewardLogItem item = logItemList[i];
                if (i < logList.Count)
                {
                    item.setInfo(logList[i]);
                    item.Show();
                }
                else
                {
                    item.Hide();
                }
            }
            logGrid.Reposition();
        }
        void AddRewardListLog()
        {
            // For each queued draw result, a pet reward is logged with goodsid and num and any
            // other reward with showid and shownum. The same rule applies in OnRotationEnd. The
            // queue is cleared afterwards, so no result is logged twice.
            foreach (GiftLuckyRouletteOpenMsg_29_36 msg in Singleton<GiftLuckyRouletteMode>.Instance.rewardList)
            {
                SysPetBase petBase = BaseDataMgr.instance.GetDataById<SysPetBase>(msg.showid);
                if (petBase != null)//是宠物
                {
                    Singleton<GiftLuckyRouletteMode>.Instance.AddLog(MeVo.instance.Name, msg.goodsid, msg.num);
                }
                else
                {
                    Singleton<GiftLuckyRouletteMode>.Instance.AddLog(MeVo.instance.Name, msg.showid, msg.shownum);
                }
            }
            UpdateRewardLog();
            Singleton<GiftLuckyRouletteMode>.Instance.rewardList.Clear();
        }
        void initMenu()
        {
            // One cloned tab per wheel, keyed by wheel id in toggleDic. The handler captures each
            // loop's own vo, so a tab always selects its own wheel.
            List<PLuckyRoulette> lst = Singleton<GiftLuckyRouletteMode>.Instance.infoList;
            toggleDic.Clear();
            for (int i = 0; i < lst.Count; i++)
            {
                PLuckyRoulette vo = lst[i];
                GameObject obj = NGUITools.AddChild(menu_grid.gameObject, menuTemplate);
                UIToggle tog = obj.GetComponent<UIToggle>();
                tog.SetActive(true);
                UILabel back_lab = tog.FindInChild<UILabel>("background/label");
                back_lab.text = vo.name;
                UILabel light_lab = tog.FindInChild<UILabel>("hightlight/label");
                light_lab.text = vo.name;
                tog.onStateChange = (value) =>
                {
                    if (value)
                    {
                        // During a spin, a tab click is undone by turning the current wheel's tab
                        // back on, so the selection cannot change mid-animation.
                        if (isPlaying)
                        {
                            toggleDic[pvo.id].value = true;
                            return;
                        }
                        SelectActivity(vo);
                    }
                };
                toggleDic.Add(vo.id, tog);
            }
            // infoList must hold at least one wheel here, because the first entry is read directly
            // and its tab is turned on to trigger the first selection.
            PLuckyRoulette firstPvo = lst[0];
            // this.pvo is dropped (it may hold the wheel of a destroyed build) and only the mode is
            // set here. The reference check in SelectActivity therefore does not skip the first
            // selection.
            _pvo = null;
            Singleton<GiftLuckyRouletteMode>.Instance.currRouletteVO = firstPvo;
            toggleDic[firstPvo.id].value = true;
            menu_grid.Reposition();
        }
        void SelectActivity(PLuckyRoulette pvo)
        {
            // Reselecting the same wheel object does nothing. Otherwise the shared selection is
            // updated, a fresh log is requested and every label and reward slot is redrawn.
            if (this.pvo == pvo) return;
            this.pvo = pvo;
            GiftLuckyRouletteGetLog();
            // A wheel whose start and end times are both 0 shows the fixed no-date text instead of
            // a formatted date range.
            if (pvo.startTime == 0 && pvo.endTime == 0)
                lab_activity_time.text = LanguageManager.GetWord("GiftLuckyRouletteView_100");
            else
                lab_activity_time.text = string.Format(LanguageManager.GetWord("GiftLuckyRouletteView_200"),
                        TimeUtil.GetTimeYyyymmdd2(pvo.startTime), TimeUtil.GetTimeYyyymmdd2(pvo.endTime));
            lab_activity_explain.text = pvo.desc;
            updateSurplusLab();
            resetItems(pvo.reward);
        }

        void updateSurplusLab()
        {
            // The remaining-count text is chosen in this order: free draws first, then the text
            // for a limit of 0, then count and sum. For example, free 2 shows the free-draw text
            // with 2, whatever the limit is.
            if(pvo.free> 0)
            {
                lab_surplus.text = LanguageManager.GetWord("GiftLuckyRouletteView_1200") + pvo.free;
            }
            else if (pvo.limit == 0)
            {
                lab_surplus.text = LanguageManager.GetWord("GiftLuckyRouletteView_1300");
            }
            else
            {
                lab_surplus.text = string.Format(LanguageManager.GetWord("GiftLuckyRouletteView_300"), pvo.count, pvo.sum);
            }
            // For wheels other than type 4, the cost labels are hidden and the open button's text
            // depends on whether at least 10 draws remain.
            if(pvo.type!=4)
            {
                lbl_linshi1.gameObject.SetActive(false);
                lbl_linshi10.gameObject.SetActive(false);
                if (pvo.count >= 10)
                {
                    btn_openName.text = LanguageManager.GetWord("GiftLuckyRouletteView_700");
                }
                else
                {
                    btn_openName.text = LanguageManager.GetWord("GiftLuckyRouletteView_800");
                }
                btn_payName.text = LanguageManager.GetWord("GiftLuckyRouletteView_900");//充值按钮的文本
            }
            else
            {
                // Type-4 wheels show diamond prices. The one-draw price is hidden while free draws
                // remain, and the ten-draw label shows price × 10, so price 20 shows 200.
                lbl_linshi1.gameObject.SetActive((pvo.free!=0)?false:true);   
                lbl_linshi1.text = pvo.price.ToString();
                lbl_linshi10.gameObject.SetActive(true); 
                lbl_linshi10.text = (pvo.price * ITEM_NUM).ToString();
                btn_openName.text = LanguageManager.GetWord("GiftLuckyRouletteView_1000");
                btn_payName.text = LanguageManager.GetWord("GiftLuckyRouletteView_1100");//充值按钮的文本
            }

            UpdateTabRedPoint();
        }

        void UpdateTabRedPoint()
        {
            List<PLuckyRoulette> lst = Singleton<GiftLuckyRouletteMode>.Instance.infoList;
            foreach (var p in lst)
            {
                UIToggle tag = toggleDic[p.id];
                UISprite sprite = tag.FindInChild<UISprite>("tips");
                // A tab shows its red point when it has draws left and is not type 4, or when it
                // has free draws. The tab of the selected wheel never shows one.
                NGUITools.SetActive(sprite, (p.count > 0 && p.type != 4) || p.free!=0);
                if(pvo!=null&&p.id == pvo.id)
                {
                    NGUITools.SetActive(sprite, false);
                }
            }
        }
        void resetItems(List<PGoodsSimple> reward)
        {
            // Walks the rewards from the last index down to 0 and binds reward i to the child
            // "items/reward_i". The prefab needs one such child per reward. AddMissingComponent
            // reuses the container left by an earlier selection.
            int i = reward.Count;
            while (--i > -1)
            {
                PGoodsSimple vo = reward[i];
                ItemContainer container = NGUITools.AddMissingComponent<ItemContainer>(FindChild("items/reward_" + i)).initContainer();
                container.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
                container.setGoods(vo.id, 0, true);
                container.SetBind(vo.bind);
                container.updateGoodsSprite();
                container.setItemCount(vo.count);
            }
        }
        void OnTurn(GameObject go)
        {
            if (pvo == null) return;
            if (isPlaying) return;
            // Wheels other than type 4 spend stored draws. With none left, a message is shown and
            // nothing is sent. With 10 or more, a ten-draw is requested. Otherwise one draw is
            // sent and the button is disabled until OnRotationEnd turns it back on.
            if (pvo.type != 4)
            {
                if (pvo.count == 0)//0次抽奖
                {
                    MessageManager.Show(LanguageManager.GetWord("GiftLuckyRouletteView_400"), MessageManager.ShowType.NORMAL);
                    return;
                }
                if (pvo.count >= 10)
                {
                    Singleton<GiftLuckyRouletteControl>.Instance.SendOpenTenRoulette(pvo.id);
                }
                else
                {
                    Singleton<GiftLuckyRouletteControl>.Instance.SendOpenRoulette(pvo.id);
                    btn_openOne.isEnabled = false;
                }
            }
            else
            {
                // With fewer diamonds than the price, the request is still sent, but the open
                // button is left enabled.
                if (MeVo.instance.GetMoneyByType(StoreShopConst.MoneyType.Diamond) < pvo.price)
                {
                    Singleton<GiftLuckyRouletteControl>.Instance.SendOpenRoulette(pvo.id);
                    return;
                }
                Singleton<GiftLuckyRouletteControl>.Instance.SendOpenRoulette(pvo.id);
                btn_openOne.isEnabled = false;
            }
        }


        /// <summary>
        /// 指针旋转到对应奖品位置
        /// </summary>
        void TurnToIndex(int index)
        {
            isPlaying = true;
            // The target angle is slot width times index plus the nine extra turns, negated to
            // turn the other way. For example, index 3 gives -(3240 + 108) = -3348 degrees over 5
            // seconds, slowing down at the end.
            float positionVolund = 360.0f / ITEM_NUM;
            float rotationIndex= positionVolund * index;
            Vector3 v3 = new Vector3(0, 0, (TURN_ROTATION + rotationIndex) * -1);
            Hashtable ht = new Hashtable();
            ht.Add("time", 5f);
            ht.Add("rotation", v3);
            ht.Add("oncomplete",new Action(OnRotationEnd));
            ht.Add("easeType", iTween.EaseType.easeOutCubic);
            iTween.RotateTo(arrow.gameObject, ht);
            // The spin sound started here is stopped by name in OnRotationEnd.
            SoundMgr.Instance.PlayUIAudio("3026");
        }
        bool isPlaying;
        /// <summary>
        /// Ends a spin from either path. It clears isPlaying, re-enables the button and logs the
        /// mode's currReward. A pet opens the treasure view and returns without the new-item alert
        /// or a log request.
        /// </summary>
        void OnRotationEnd()
        {
            SoundMgr.Instance.Stop("3026");
            isPlaying = false;
            btn_openOne.isEnabled = true;
            GiftLuckyRouletteOpenMsg_29_36 msg = Singleton<GiftLuckyRouletteMode>.Instance.currReward;
            SysPetBase petBase = BaseDataMgr.instance.GetDataById<SysPetBase>(msg.showid);
            if (petBase != null)//是宠物
            {
                Singleton<GiftLuckyRouletteMode>.Instance.AddLog(MeVo.instance.Name, msg.goodsid, msg.num);
                UpdateRewardLog();
                Singleton<CommonGetTreasureView>.Instance.OpenGetTrump(petBase.id);
                return;
            }
            Singleton<GiftLuckyRouletteMode>.Instance.AddLog(MeVo.instance.Name, msg.showid, msg.shownum);   
            UpdateRewardLog();
            GiftLuckyRouletteGetLog();
            Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addOneGoods(msg.showid, msg.shownum);
            Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addComplete();
        }
        void OnShowPrompt(GameObject go)
        {
            if (pvo == null) return;
            if (isPlaying) return;
            RulesView.instance.ShowWindow(LanguageManager.GetWord("GiftLuckyRouletteView_600"),
                pvo.sweetPrompt, null);
        }
        public void UpdateRewardLog()
        {
        }

        public override void Destroy()
        {
            toggleDic.Clear();
        }
        float lastTime;
        private void Pay(GameObject go)
        {
            // Clicks within 1.5 seconds of the last accepted one are ignored. lastTime only moves
            // when a click gets past every check.
            if (Time.time - lastTime < 1.5f)
            {
                return;
            }
            if(isPlaying) return;
            // Wheels other than type 4 open guide 41 from this button. Type-4 wheels use it to
            // request a ten-draw.
            if (pvo.type != 4)
            {
                UIGuideConst.openByUIGuideID(41);
            }
            else
            {
                Singleton<GiftLuckyRouletteControl>.Instance.SendOpenTenRoulette(pvo.id);
            }
            lastTime = Time.time;
        }
        #endregion
    }
}
