/*
 * Runs the gift lottery panel. The middle shows the current lottery's rewards, cost and draw
 * buttons; the left shows recent history records and the player's own numbers; the right shows all
 * history and recent draws; a popup holds the paged participant list. Init binds the widgets and
 * hides the template rows that later rows are cloned from. Each Update method reuses cloned rows
 * by index and hides any extra ones. Data flows from control reply to model to a DataUpdated code,
 * and code 1 sends a draw-info request whose reply, code 2, redraws the left and right columns.
 * While the lottery is showing, Update polls draw info every 2 seconds, and a vp_Timer refreshes
 * the countdown label once a second.
 */
using System;
using System.Collections.Generic;
using com.game.module.test;
using com.game.vo;
using com.game.data;
using com.game.manager;
using com.game.utils;
using Com.Game.Module.Role;
using UnityEngine;
using Com.Game;
using com.game.module.effect;
using com.game.Public.Message;
using Com.Game.Module.Manager;
using com.game.consts;
using Proto;
using com.game.sound;
using com.game.module.main;
using com.game.Public.Confirm;
using Assets.Scripts.com.game.module.Tips;
using Assets.Scripts.com.game.module.Role.Goods;

namespace com.game.module.giftlottery
{
    class GiftLotteryView : BaseView<GiftLotteryView>
    {
        private Button btn_close;
        private Button btn_rule;


        private UIScrollView LeftScrollView;
        private UIGrid LeftGrid;
        private GameObject leftItem;
        private UILabel lab_surplus_mantime;
        private UILabel lab_now_mantime;
        private UILabel lab_me_mantime;
        private UILabel lab_time;
        private List<GameObject> leftItems;
        private UILabel lab_mynum;
        private UIScrollView LeftBottomScrollView;

        private UIToggle tog_local;
        private UIToggle tog_all;
        private UIGrid gri_tog;


        private UILabel lab_activitytime;
        private UILabel lab_costone;
        private UILabel lab_costten;
        private UILabel lab_bigGift;
        private UIScrollView MiddleScrollView;
        private UIGrid MiddleGrid;
        private GameObject middleItem;
        private Button btn_one;
        private Button btn_ten;
        private UISprite oneprice;
        private UISprite tenprice;
        private List<GameObject> middleItems;
        private GameObject goods;

        private UIScrollView RightScrollView;
        private UIGrid RightGrid;
        private GameObject rightItem;
        private List<GameObject> rightItems;
        private List<GameObject> rightbottomItems;
        private UIScrollView RightBottomScrollView;
        private UIGrid RightBottomGrid;
        private GameObject rightbottomItem;
        private GameObject BuyDynamics;
        private Button btn_participant;

        private GameObject playList;
        private Button btn_hide;
        private UIScrollView playScrollView;
        private UIGrid playGrid;
        private GameObject playitem;
        private List<GameObject> playItems;
        private UIWidgetContainer addMore;

        private bool ishuodongUpdate;
        private float time;
        private bool ischoujiang;
        public override string url
        {
            get
            {
                return "UI/GiftLottery/GiftLotteryView.assetbundle";
            }
        }

        public override com.game.module.test.ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }


        public override int panelID
        {
            get
            {
                return 335;
            }
        }

        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }
      

        protected override void Init()
        {
            // Pressing the final-reward texture opens that item's detail view, and releasing it
            // closes the tips view.
            FindInChild<UIWidgetContainer>("middle/texture").onPress = OnShowTips;
            btn_close = FindInChild<Button>("btn_close");
            btn_close.onClick = delegate
            {
                CloseView();
            };
            btn_rule = FindInChild<Button>("rule");
            btn_rule.onClick = delegate
            {
                com.game.Public.Rules.RulesView.instance.ShowWindow(panelID, null);
            };


            gri_tog = FindInChild<UIGrid>("toggle");
            tog_all = FindInChild<UIToggle>("toggle/1");
            tog_local = FindInChild<UIToggle>("toggle/0");
            // Both toggles share one handler, which reads the lottery type from the toggled
            // object's name, "0" or "1".
            tog_local.onStateChange = tog_all.onStateChange = OnStateChange;


            LeftScrollView = FindInChild<UIScrollView>("left/LeftScrollView");
            // Scrolling is switched off on the left record list; its position is only reset from
            // code.
            LeftScrollView.enabled = false;
            LeftGrid = FindInChild<UIGrid>("left/LeftScrollView/LeftGrid");
            leftItem = FindChild("left/LeftScrollView/LeftGrid/item");
            // Template rows stay hidden and are cloned with NGUITools.AddChild when more rows are
            // needed.
            leftItem.SetActive(false);
            lab_surplus_mantime = FindInChild<UILabel>("left/Grid/surplus_mantime");
            lab_now_mantime = FindInChild<UILabel>("left/Grid/now_mantime");
            lab_me_mantime = FindInChild<UILabel>("left/Grid/me_mantime");
            lab_time = FindInChild<UILabel>("left/Grid/time");
            leftItems = new List<GameObject>();

            lab_mynum = FindInChild<UILabel>("left/mynum/NumScrollView/num");

            LeftBottomScrollView = FindInChild<UIScrollView>("left/mynum/NumScrollView");


            MiddleScrollView = FindInChild<UIScrollView>("middle/MiddleScrollView");
            MiddleGrid = FindInChild<UIGrid>("middle/MiddleScrollView/MiddleGrid");
            middleItem = FindChild("middle/MiddleScrollView/MiddleGrid/item");
            middleItem.SetActive(false);
            btn_one = FindInChild<Button>("middle/btn_one");
            btn_one.onClick = delegate
            {
                // Single draw. The labels show the single cost and ten times it, e.g. cost.val 20
                // shows 20 and 200.
                Singleton<GiftLotteryControl>.Instance.RequestGiftLotteryDraw(1);
            };
            btn_ten = FindInChild<Button>("middle/btn_ten");
            btn_ten.onClick = delegate
            {
                Singleton<GiftLotteryControl>.Instance.RequestGiftLotteryDraw(10);
            };
            lab_costone = FindInChild<UILabel>("middle/btn_one/costone");
            lab_costten = FindInChild<UILabel>("middle/btn_ten/costten");
            oneprice = FindInChild<UISprite>("middle/btn_one/type");
            tenprice = FindInChild<UISprite>("middle/btn_ten/type");
            middleItems = new List<GameObject>();
            lab_activitytime = FindInChild<UILabel>("middle/activitytime");

            lab_bigGift = FindInChild<UILabel>("middle/bigGift");
            goods = FindChild("middle/bigGift/goods");


            RightScrollView = FindInChild<UIScrollView>("right/RightScrollView");
            RightGrid = FindInChild<UIGrid>("right/RightScrollView/RightGrid");
            rightItem = FindChild("right/RightScrollView/RightGrid/item");
            rightItem.SetActive(false);
            rightItems = new List<GameObject>();


            rightbottomItems = new List<GameObject>();
            RightBottomScrollView = FindInChild<UIScrollView>("right/bottom/bottomrightScrollView");
            RightBottomGrid = FindInChild<UIGrid>("right/bottom/bottomrightScrollView/BottomGrid");
            rightbottomItem = FindChild("right/bottom/bottomrightScrollView/BottomGrid/item");
            // Unlike the other lists, the bottom-right template is itself the first row, so
            // drawLog[0] reuses it and only later rows are cloned.
            rightbottomItems.Add(rightbottomItem);
            btn_participant = FindInChild<Button>("right/bottom/btn_participant");
            btn_participant.onClick = delegate
            {
                // Requests page 1, or the next page if a list is already held, and shows the popup
                // before the reply arrives.
                AddMore(null);
                playList.SetActive(true);
            };

            playList = FindChild("playList");
            playList.SetActive(false);
            btn_hide = FindInChild<Button>("playList/btn_hide");
            btn_hide.onClick = delegate
            {
                // Dropping the stored list makes the next opening start from page 1; the rows are
                // hidden but kept for reuse.
                Singleton<GiftLotteryMode>.Instance.GiftLotteryJoinInfoMsg = null;
                playList.SetActive(false);
                foreach (var item in playItems)
                {
                    item.SetActive(false);
                }

            };
            playScrollView = FindInChild<UIScrollView>("playList/ScrollView");
            playGrid = FindInChild<UIGrid>("playList/ScrollView/Grid");
            playitem = FindChild("playList/ScrollView/Grid/item");
            playitem.SetActive(false);
            addMore = FindInChild<UIWidgetContainer>("playList/ScrollView/Grid/z");
            // The "z" cell loads the next page, and UpdatePlayList only shows it while page is
            // below maxPage.
            addMore.onClick = AddMore;
            playItems = new List<GameObject>();


            // time is the clock for the 2-second poll, and ischoujiang makes the first left
            // refresh reset its scroll position.
            time = UnityEngine.Time.time;
            ischoujiang = true;
            ishuodongUpdate = false;
            
        }

        private void OnStateChange(bool b)
        {
            if (b)
            {
                // Only the toggle being switched on acts, so one change calls SetCurInfo once
                // rather than also for the toggle turning off.
                Singleton<GiftLotteryMode>.Instance.SetCurInfo(int.Parse(UIToggle.current.transform.name));
            }
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<GiftLotteryMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GiftLotteryMode>.Instance.dataUpdated -= DataUpdated;
        }

        public void DataUpdated(object sender, int code)
        {
            // Code 1, the selected lottery changed: restart the countdown, rebuild the middle,
            // restart the poll clock and fetch draw info for the new curId.
            if (code == GiftLotteryMode.UPDATE_CODE_1)
            {
                vp_Timer.CancelAll("SetTimeValue");
                SetTimeValue();
                // Runs SetTimeValue after 1 s and then every 1 s, with the seconds left until
                // expire passed as the count.
                vp_Timer.In(1f, SetTimeValue, Singleton<GiftLotteryMode>.Instance.GiftLotteryBasicInfoMsg.expire - com.game.module.SystemData.ServerTime.Instance.Timestamp, 1f);
                UpdateMiddle();
                time = UnityEngine.Time.time;
                Singleton<GiftLotteryControl>.Instance.RequestGiftLotteryDrawInfo();
                // Marks the next draw-info reply as belonging to a new lottery, so code 2 resets
                // all three record scroll views once.
                ishuodongUpdate = true;
            }
            else if (code == GiftLotteryMode.UPDATE_CODE_2)
            {
                UpdateLeft();
                UpdateRight();

                if (ishuodongUpdate)
                {
                    ishuodongUpdate = false;
                    LeftScrollView.ResetPosition();
                    RightScrollView.ResetPosition();
                    RightBottomScrollView.ResetPosition();
                }
            }
            else if (code == GiftLotteryMode.UPDATE_CODE_3)
            {
                // After a successful draw, draw info is fetched at once instead of waiting for the
                // poll, and the next left refresh resets its scroll position.
                ischoujiang = true;
                time = UnityEngine.Time.time;
                Singleton<GiftLotteryControl>.Instance.RequestGiftLotteryDrawInfo();
            }
            else if (code == GiftLotteryMode.UPDATE_CODE_4)
            {
                UpdatePlayList();
            }
        }

        protected override void HandleAfterOpenView()
        {
            // Opening repeats the code 1 refresh directly, then sets up the toggles for the
            // lotteries received.
            time = UnityEngine.Time.time;
            Singleton<GiftLotteryControl>.Instance.RequestGiftLotteryDrawInfo();
            vp_Timer.CancelAll("SetTimeValue");
            SetTimeValue();
            vp_Timer.In(1f, SetTimeValue, Singleton<GiftLotteryMode>.Instance.GiftLotteryBasicInfoMsg.expire - com.game.module.SystemData.ServerTime.Instance.Timestamp, 1f);
            UpdateMiddle();
            MiddleScrollView.ResetPosition();

            SetTog();


        }

        private void SetTog()
        {
            // The toggle named 1 shows when there are two lotteries or the only one has type 1,
            // and the toggle named 0 likewise for type 0. When both show, the one named 1 is
            // selected.
            tog_all.SetActive(Singleton<GiftLotteryMode>.Instance.GiftLotteryBasicInfo.list.Count == 2 || Singleton<GiftLotteryMode>.Instance.GiftLotteryBasicInfo.list[0].type == 1);
            tog_local.SetActive(Singleton<GiftLotteryMode>.Instance.GiftLotteryBasicInfo.list.Count == 2 || Singleton<GiftLotteryMode>.Instance.GiftLotteryBasicInfo.list[0].type == 0);
            if (tog_all.gameObject.activeSelf)
            {
                tog_all.value = true;
            }
            else
            {
                tog_local.value = true;
            }
            gri_tog.Reposition();
        }

        protected override void HandleBeforeCloseView()
        {
            // Dropping the join info makes the participant list restart at page 1; the cached row
            // lists are emptied so the next opening clones fresh rows.
            Singleton<GiftLotteryMode>.Instance.GiftLotteryJoinInfoMsg = null;
            vp_Timer.CancelAll("SetTimeValue");
            leftItems.Clear();
            middleItems.Clear();
            rightItems.Clear();          
        }



        public override void Update()
        {
            // Polls draw info after 2 s of game time, but only while ShowGiftLottery holds.
            // Otherwise time is not reset, so the check runs again every frame until it holds.
            if (UnityEngine.Time.time - time >= 2f)
            {
                if (Singleton<GiftLotteryMode>.Instance.ShowGiftLottery)
                {
                    time = UnityEngine.Time.time;
                    Singleton<GiftLotteryControl>.Instance.RequestGiftLotteryDrawInfo();
                }
            }
        }


        void SetTimeValue()
        {
            // With no draws left, both buttons are disabled, the countdown shows the 1200 text and
            // the timer stops. Only a code 1 update or reopening the panel starts it again.
            if (Singleton<GiftLotteryMode>.Instance.GiftLotteryDrawInfoMsg != null && Singleton<GiftLotteryMode>.Instance.GiftLotteryDrawInfoMsg.remainDrawTimes == 0)
            {
                btn_one.isEnabled = false;
                btn_ten.isEnabled = false;
                lab_time.text = string.Format(LanguageManager.GetWord("GiftLotteryView_1000"), LanguageManager.GetWord("GiftLotteryView_1200"));
                vp_Timer.CancelAll("SetTimeValue");
                return;
            }
            else
            {
                // The buttons come back on once draws remain, e.g. after switching to another
                // lottery.
                if (btn_one.isEnabled == false)
                {
                    btn_one.isEnabled = true;
                    btn_ten.isEnabled = true;
                }
            }
            var timer = Singleton<GiftLotteryMode>.Instance.GiftLotteryBasicInfoMsg.expire - com.game.module.SystemData.ServerTime.Instance.Timestamp;
            // Clamped to 0 so an expired lottery shows the 1100 text instead of a negative time.
            if (timer < 0)
            {
                timer = 0;
            }
            string time = TimeUtil.GetTimeDdHhmmss2(timer);
            if (timer == 0)
            {
                lab_time.text = string.Format(LanguageManager.GetWord("GiftLotteryView_1000"), LanguageManager.GetWord("GiftLotteryView_1100"));
            }
            else
            {
                lab_time.text = string.Format(LanguageManager.GetWord("GiftLotteryView_1000"), time);
            }
        }

        private void UpdateLeft()
        {
            var add = false;
            var giftLotteryDrawInfoMsg = Singleton<GiftLotteryMode>.Instance.GiftLotteryDrawInfoMsg;

            foreach (var item in leftItems)
            {
                item.SetActive(false);
            }

            for (var i = 0; i < giftLotteryDrawInfoMsg.historyLog.Count; i++)
            {
                // The left column shows at most the first 5 history records, while the right
                // column shows all of them.
                if (i == 5)
                {
                    break;
                }
                GameObject obj = null;
                if (leftItems.Count <= i)
                {
                    obj = NGUITools.AddChild(LeftGrid.gameObject, leftItem);
                    leftItems.Add(obj);
                    add = true;
                }
                else
                {
                    obj = leftItems[i];
                }

                PCustomDataType.PLotteryHistoryLog plotteryHistoryLog = giftLotteryDrawInfoMsg.historyLog[i];
                obj.GetComponent<UILabel>().text = string.Format(LanguageManager.GetWord("GiftLotteryView_100"), plotteryHistoryLog.id, plotteryHistoryLog.luckyNum);
                obj.SetActive(true);
            }
            LeftGrid.Reposition();

            lab_surplus_mantime.text = string.Format(LanguageManager.GetWord("GiftLotteryView_200"), giftLotteryDrawInfoMsg.remainDrawTimes);
            lab_now_mantime.text = string.Format(LanguageManager.GetWord("GiftLotteryView_300"), giftLotteryDrawInfoMsg.drawTimes);
            lab_me_mantime.text = string.Format(LanguageManager.GetWord("GiftLotteryView_400"), giftLotteryDrawInfoMsg.myDrawTimes);

            string myluckynum = string.Empty;
            // Joins the sorted numbers as red text with a colored full-width comma between them
            // and none after the last; e.g. [3, 8] gives red 3, comma, red 8.
            for (var i = 0; i < giftLotteryDrawInfoMsg.myNumList.Count; i++)
            {
                if (i == giftLotteryDrawInfoMsg.myNumList.Count - 1)
                {
                    myluckynum += ColorConst.RedText(giftLotteryDrawInfoMsg.myNumList[i].ToString());
                }
                else
                {
                    myluckynum += ColorConst.RedText(giftLotteryDrawInfoMsg.myNumList[i].ToString()) +
                                  ColorConst.Color1Text("，");
                }
            }
            lab_mynum.text = myluckynum;
            // Resets only after opening or a draw, so the 2-second poll does not jump the list
            // back to the top.
            if (ischoujiang)
            {
                ischoujiang = false;
                LeftScrollView.ResetPosition();
            }
        }

        private void UpdateMiddle()
        {
           var p = Singleton<GiftLotteryMode>.Instance.GiftLotteryBasicInfoMsg;

            foreach (var item in middleItems)
            {
                item.SetActive(false);
            }

            for (var i = 0; i < p.drawReward.Count; i++)
            {

                GameObject obj = null;
                if (middleItems.Count <= i)
                {
                    obj = NGUITools.AddChild(MiddleGrid.gameObject, middleItem);
                    middleItems.Add(obj);
                }
                else
                {
                    obj = middleItems[i];
                }

                // Reward cells are scaled to 0.8, and their ItemContainer is filled with the item
                // id from key and the count from val.
                obj.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                var container = NGUITools.AddMissingComponent<ItemContainer>(obj).initContainer();
                container.setGoods(p.drawReward[i].key);
                container.setItemCount(p.drawReward[i].val);
                container.updateGoodsSprite();
                obj.SetActive(true);
            }
            MiddleGrid.Reposition();

            // Only the first finalReward entry is shown. Its item's color is 1-based, so color 1
            // picks ColorStrings[0].
            var sys = BaseDataMgr.instance.GetDataById<SysItemVo>(p.finalReward[0].key);
            var color = ColorUtils.ColorStrings[sys.color - 1];
            var name = ColorUtils.GetColorText(color, sys.name) + ColorConst.GreenText("x" + p.finalReward[0].val);
            lab_bigGift.text = string.Format(LanguageManager.GetWord("GiftLotteryView_500"), name);

            lab_costone.text = string.Format(LanguageManager.GetWord("GiftLotteryView_600"), p.cost.val);
            lab_costten.text = string.Format(LanguageManager.GetWord("GiftLotteryView_600"), p.cost.val * 10);

            oneprice.atlas = tenprice.atlas = Singleton<AtlasManager>.Instance.GetAtlas("common");
            // The cost key is cast to a money type, which picks the currency icon for both
            // buttons.
            oneprice.spriteName = tenprice.spriteName = StoreShopConst.getMoneyIconByMoneyType((StoreShopConst.MoneyType)p.cost.key);

        }

        void UpdateRight()
        {
            var add = false;
            var sa = Singleton<GiftLotteryMode>.Instance.GiftLotteryDrawInfoMsg;
            foreach (var item in rightItems)
            {
                item.SetActive(false);
            }
            
            for (var i = 0; i < sa.historyLog.Count; i++)
            {
                var s = sa.historyLog[i];
                GameObject obj = null;
                if (rightItems.Count <= i)
                {
                    obj = NGUITools.AddChild(RightGrid.gameObject, rightItem);
                    rightItems.Add(obj);
                    add = true;
                }
                else
                {
                    obj = rightItems[i];
                }
                // A null name is replaced by the 800 text.
                obj.GetComponent<UILabel>().text = string.Format(LanguageManager.GetWord("GiftLotteryView_700"), s.id, s.name == null ? LanguageManager.GetWord("GiftLotteryView_800") : s.name);
                obj.SetActive(true);
            }
            RightGrid.Reposition();
            // Scroll position is reset only when new rows were cloned, so a list that grew scrolls
            // back while an unchanged one keeps its place.
            if (add)
            {
                RightScrollView.ResetPosition();
            }

            var add2 = false;
            foreach (var item in rightbottomItems)
            {
                item.SetActive(false);
            }

            for (var i = 0; i < sa.drawLog.Count; i++)
            {
                UILabel label = null;
                if (rightbottomItems.Count > i)
                {
                    label = rightbottomItems[i].GetComponent<UILabel>();
                }
                else
                {
                    var obj = NGUITools.AddChild(RightBottomGrid.gameObject, rightbottomItem);
                    rightbottomItems.Add(obj);
                    label = obj.GetComponent<UILabel>();
                    add2 = true;
                }

                var s = sa.drawLog[i];
                label.text = string.Format(LanguageManager.GetWord("GiftLotteryView_900"), s.name, s.num);
                NGUITools.SetActive(label, true);
            }
            RightBottomGrid.Reposition();
            if (add2)
            {
                RightBottomScrollView.ResetPosition();
            }
        }

        private void UpdatePlayList()
        {
            // The load-more cell stays visible while pages remain, e.g. on page 2 of 3.
            addMore.SetActive(Singleton<GiftLotteryMode>.Instance.GiftLotteryJoinInfoMsg.page < Singleton<GiftLotteryMode>.Instance.GiftLotteryJoinInfoMsg.maxPage);
            // Rows cover the whole accumulated drawLog: existing rows are refilled, and new ones
            // are cloned and named by index, e.g. 0 becomes 0000.
            for (int i = 0, d = Singleton<GiftLotteryMode>.Instance.GiftLotteryJoinInfoMsg.drawLog.Count; i < d; i++)
            {
                if (i >= playItems.Count)
                {
                    playItems.Add(NGUITools.AddChild(playGrid.gameObject, playitem));
                    playItems[i].name = string.Format("{0:d4}", i);
                }
                setInfo(playItems[i], Singleton<GiftLotteryMode>.Instance.GiftLotteryJoinInfoMsg.drawLog[i]);
            }
            playGrid.Reposition();
            // Only the first page resets the scroll position, so appended pages keep where the
            // reader is.
            if (Singleton<GiftLotteryMode>.Instance.GiftLotteryJoinInfoMsg.page == 1)
            {
                playScrollView.ResetPosition();
            }
        }

        private void setInfo(GameObject obj, PCustomDataType.PLotteryDrawLog log)
        {



            var qufu = NGUITools.FindInChild<UILabel>(obj, "qufu");
            var name = NGUITools.FindInChild<UILabel>(obj, "name");
            var num = NGUITools.FindInChild<UILabel>(obj, "num");


            // The server number gets an S prefix, e.g. servId 12 shows S12.
            qufu.text = "S" + log.servId;
            name.text = log.name;
            num.text = log.num.ToString();





            var photo = NGUITools.AddMissingComponent<HeadSpriteIcon>(NGUITools.FindChild(obj, "photo"));
            photo.SetInfo(log.id, log.job, 0, log.customIcon, true, false, 1, true);
            var btn = NGUITools.FindInChild<Button>(obj, "photo/bg");
            btn.onClick = (p) =>
            {
            };
            obj.SetActive(true);

        }

        private void AddMore(GameObject obj)
        {           
            // Page 1 when no list is held, otherwise the stored page plus one.
            Singleton<GiftLotteryControl>.Instance.RequestGiftLotteryJoinInfo(Singleton<GiftLotteryMode>.Instance.GiftLotteryJoinInfoMsg == null ? (byte)1 : (byte)(Singleton<GiftLotteryMode>.Instance.GiftLotteryJoinInfoMsg.page + 1));
        }


        private void OnShowTips(GameObject go, bool state)
        {
            if (state)
            {

                Singleton<GoodsDetailView>.Instance.OpenView(Singleton<GoodsMode>.Instance.GetPGoodsByGoodsId1(Singleton<GiftLotteryMode>.Instance.GiftLotteryBasicInfoMsg.finalReward[0].key), false, true, false);
                
            }
            else
            {
                Singleton<GoodsTipsView>.Instance.CloseView();
            }
        }
    }
}
