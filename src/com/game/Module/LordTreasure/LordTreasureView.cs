/*
 * Runs a three-reel slot machine panel for timed gamble events held in LordTreasureMode. Init
 * wires the buttons and reels. initMenu then creates the event tabs, and turning a tab on runs
 * SelectActivity. SelectActivity publishes the event to the mode, restarts the once-a-second
 * countdown, shows the price, prize grid and win log, and fills the reels. A spin starts from Pay,
 * which sends the request and spins at once, or from a code-2 mode update that arrives while idle;
 * TurnToIndex rotates the reels and OnRotationEnd shows the won goods. DataUpdated is attached
 * only between HandleAfterOpenView and HandleBeforeCloseView.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using com.game.module.test;
using UnityEngine;
using Proto;
using com.game.utils;
using com.game.consts;
using com.game.vo;
using com.game.Public.Message;
using com.game.module.SystemData;
using com.game.sound;

namespace Com.Game.Module.LordTreasure
{
    public class LordTreasureView : BaseView<LordTreasureView>
    {
        /// <summary>
        /// Current event. It is read and written through PGambleVo so that the mode's currGambleVO
        /// stays in step, except in initMenu, which clears it directly.
        /// </summary>
        PCustomDataType.PGamble _pvo;
        PCustomDataType.PGambleLog curLog;
        UIGrid grid;
        public GameObject itemL;
        public GameObject itemR;
        public GameObject itemC;
        public GameObject camera;
        Button button;
        Button btn_warehouse;
        UISprite priceSprite;
        UILabel priceLab;
        /// <summary>
        /// Number of slots on each reel. Slot i sits at (i-1)*45 degrees, so the eight slots make
        /// one full 360-degree ring.
        /// </summary>
        private const int ITEM_NUM = 8;
        /// <summary>
        /// Spin target angle in degrees around X. 1800 is five times 360, so the target matches
        /// angle 0, where slot 1 sits; setRoller loads slot 1 with the shown result.
        /// </summary>
        private const int TURN_POSITION = 1800;
        UILabel time_label;
        /// <summary>
        /// True from TurnToIndex until OnRotationEnd. While it is set, closing, switching tabs,
        /// paying and server-started spins are all refused.
        /// </summary>
        bool isPlaying = false;

        GameObject[] PreciousRewardItem = new GameObject[4];
        /// <summary>
        /// Event tab for each event id, filled by initMenu. The tab handler and DataUpdated change
        /// the selection by turning a tab on through this map.
        /// </summary>
        Dictionary<UInt32, UIToggle> toggleDic = new Dictionary<UInt32, UIToggle>();
        public LordTreasureView() { }

        public override string url { get { return "UI/LordTreasure/LordTreasureView.assetbundle"; } }
        public override bool isDestroy { get { return true; } }
        public override ViewLayer layerType { get { return ViewLayer.MiddleLayer; } }
        public override bool IsShowMoney { get { return true; } }

        public override void CloseView()
        {
            base.CloseView();
        }

        /// <summary>
        /// Setting this also stores the event in LordTreasureMode.currGambleVO, so the mode sees
        /// the same selection as the view.
        /// </summary>
        private PCustomDataType.PGamble PGambleVo
        {
            get { return _pvo; }
            set
            {
                _pvo = value;
                Singleton<LordTreasureMode>.Instance.currGambleVO = _pvo;
            }
        }

        protected override void Init()
        {

            Button ruleBtn = FindInChild<Button>("LordTreasure/rule");
            ruleBtn.onClick = (o) => com.game.Public.Rules.RulesView.instance.ShowWindow(331, null);

            time_label = FindInChild<UILabel>("LordTreasure/left/time");
            time_label.text = string.Empty;

            camera = FindChild("LordTreasure/left/laohujibg/camera");

            // The warehouse panel is a child of this view, handed to the RewardWareHouseView
            // singleton, which works only on this object. It starts hidden until the warehouse
            // button is pressed.
            Singleton<RewardWareHouseView>.Instance.go = FindChild("RewardWareHouse");
            Singleton<RewardWareHouseView>.Instance.go.SetActive(false);

            priceSprite = FindInChild<UISprite>("LordTreasure/left/laohujibg/price/Sprite");
            priceLab = FindInChild<UILabel>("LordTreasure/left/laohujibg/price");

            FindInChild<Button>("LordTreasure/btn_close").onClick = (e) =>
            {
                if (!isPlaying)
                CloseView();
            };
            btn_warehouse = FindInChild<Button>("LordTreasure/left/warehouse");
            btn_warehouse.onClick = (o) =>
            {
                // The warehouse list is re-initialised and refilled on every open, then the reel
                // camera is hidden; the warehouse close button turns the camera back on.
                Singleton<RewardWareHouseView>.Instance.HandleAfterOpenView();
                Singleton<RewardWareHouseView>.Instance.go.SetActive(true);
                camera.SetActive(false);
            };
            button = FindInChild<Button>("LordTreasure/left/laohujibg/btn");
            button.onClick = (GameObject o) =>
            {
                Pay(o);
            };

            itemC = FindChild("LordTreasure/left/laohujibg/camera/Center/Items");
            itemL = FindChild("LordTreasure/left/laohujibg/camera/Left/Items");
            itemR = FindChild("LordTreasure/left/laohujibg/camera/Right/Items");
            // Each reel has children named 1 to 8. Each child gets an ItemContainer and is tilted
            // (i-1)*45 degrees around X, e.g. child 3 at 90 degrees, so the slots form a drum.
            for (int i = 1; i <= ITEM_NUM; i++)
            {
                var centerItem = NGUITools.FindChild(itemC, i.ToString()).AddMissingComponent<ItemContainer>().initContainer();
                var leftItem = NGUITools.FindChild(itemL, i.ToString()).AddMissingComponent<ItemContainer>().initContainer();
                var rightItem = NGUITools.FindChild(itemR, i.ToString()).AddMissingComponent<ItemContainer>().initContainer();
                centerItem.gameObject.transform.localEulerAngles = new Vector3((i - 1) * 45, 0, 0);
                leftItem.gameObject.transform.localEulerAngles = new Vector3((i - 1) * 45, 0, 0);
                rightItem.gameObject.transform.localEulerAngles = new Vector3((i - 1) * 45, 0, 0);
            }

            grid = FindInChild<UIGrid>("LordTreasure/left/PreciousReward/grid");
            for (int i = 0; i < grid.transform.childCount; i++)
            {
                PreciousRewardItem[i] = FindChild("LordTreasure/left/PreciousReward/grid" + i);
            }
            initMenu();
        }

        private void initMenu()
        {
            List<PCustomDataType.PGamble> list = Singleton<LordTreasureMode>.Instance.infoList;
            toggleDic.Clear();
            // Events of type 1 share tab 0 and all other types share tab 1. Dictionary.Add throws
            // if two events have the same id.
            for (int i = 0; i < list.Count; i++)
            {
                PCustomDataType.PGamble vo = list[i];
                UIToggle Test;
                if (vo.type == 1)
                {
                    Test= FindInChild<UIToggle>("LordTreasure/function/0");
                    Test.SetActive(true);
                }
                else
                {
                    Test = FindInChild<UIToggle>("LordTreasure/function/1");
                    Test.SetActive(true);
                }
                Test.onStateChange = (value) =>
                {
                    if (value)
                    {
                        // During a spin the change is undone by turning the current event's tab
                        // back on, and the event is not switched.
                        if (isPlaying)
                        {
                            toggleDic[PGambleVo.id].value = true;
                            return;
                        }
                        SelectActivity(vo);
                    }
                };
                toggleDic.Add(vo.id, Test);
            }

            // infoList must hold at least one event, or this throws. Turning the tab on is what
            // selects the first event through its handler; the event of a destroyed build is
            // dropped first, so that the selection is not skipped.
            var cur = list[0];
            _pvo = null;
            toggleDic[cur.id].value = true;
            // With a single event there is nothing to choose, so the tab's highlight and
            // background sprites are hidden.
            if (toggleDic.Count == 1)
            {
                NGUITools.SetActive(NGUITools.FindInChild<UISprite>(toggleDic[cur.id].gameObject, "hightlight"), false);
                NGUITools.SetActive(NGUITools.FindInChild<UISprite>(toggleDic[cur.id].gameObject, "background"), false);
            }
        }

        /// <summary>
        /// Switches the view to another event. The reference check makes re-selecting the current
        /// event do nothing.
        /// </summary>
        private void SelectActivity(PCustomDataType.PGamble pvo)
        {
            if(PGambleVo == pvo)
            {
                return;
            }
            // The label is refreshed once now. Then any running countdown is cancelled and a new
            // one is scheduled to tick every second, as many times as there are seconds left
            // before pvo.expire.
            SetLordTimeValue();
            vp_Timer.CancelAll("SetLordTimeValue");
            vp_Timer.In(1, SetLordTimeValue, pvo.expire- ServerTime.Instance.Timestamp, 1, null);
            PGambleVo = pvo;
            // Type 1 shows the diamond icon and other types the bound-diamond icon, matching the
            // currency Pay checks for each type.
            if (pvo.type == 1)
            {
                priceSprite.spriteName = "icon_ls_1";
            }
            else
            {
                priceSprite.spriteName = "icon_bz_1";
            }
            Singleton<LordTreasureControl>.Instance.GetStorageList(pvo.id);
            priceLab.text = pvo.price.ToString();
            resetItems(pvo.treasureReward);
            vp_Timer.In(0.2f, setRoller);
            UpdateLog();
        }
        /// <summary>
        /// Sends an activity-info request, then shows up to three entries of
        /// LordTreasureMode.Curlog() as held at this call. Each label gets the winner's name plus
        /// the count and colored name of the first item in that entry. Labels past the list's end
        /// are hidden and left empty.
        /// </summary>
        private void UpdateLog()
        {
            Singleton<LordTreasureControl>.Instance.SendActivityInfo();
            List<PCustomDataType.PGambleLog> list = Singleton<LordTreasureMode>.Instance.Curlog();
            for (int i = 0; i < 3; i++)
            {
                var label = FindInChild<UILabel>("LordTreasure/right/tips/ScrollView/Grid/" + i);
                label.text = string.Empty;
                NGUITools.SetActive(label, i + 1 <= list.Count);

                if (list == null || i + 1 > list.Count)
                    continue;
                string name, color;
                GoodsConst.GetNameColor(list[i].list[0].id, out name, out color);
                label.text = string.Format("恭喜{0}人品大爆发，获得{1}个{2}", list[i].name, list[i].list[0].count, ColorUtils.GetColorText(color, name));
            }
        }

        /// <summary>
        /// Fills the prize grid from the end, so grid child i shows reward[i]. For example, with 4
        /// ids, i runs 3, 2, 1, 0.
        /// </summary>
        private void resetItems(List<uint> reward)
        {
            
            int i = reward.Count;
            while(--i > -1)
            {
                ItemContainer itemContainer = FindChild("LordTreasure/left/PreciousReward/grid/" + i).AddMissingComponent<ItemContainer>().initContainer();
                itemContainer.setGoods(reward[i], 0, true);
                itemContainer.SetBind(0);
                itemContainer.updateGoodsSprite();
            }
        }

        /// <summary>
        /// Loads slot 1 of each reel, the slot at angle 0, with the result to show, and slots 2 to
        /// 8 with random fillers from the storage data. Index 0 goes to the left reel, 1 to the
        /// center and 2 to the right. This holds both for a spin result from GetNextReward and for
        /// the event's lastReward.
        /// </summary>
        private void setRoller()
        {
            if (isPlaying)
            {
                GiftDoGambleMsg_29_94 currGamble = Singleton<LordTreasureMode>.Instance.GetNextReward();
                setInfo(itemC.transform.Find(1.ToString()).GetComponent<ItemContainer>(), currGamble.reward[1] );
                setInfo(itemR.transform.Find(1.ToString()).GetComponent<ItemContainer>(), currGamble.reward[2] );
                setInfo(itemL.transform.Find(1.ToString()).GetComponent<ItemContainer>(), currGamble.reward[0] );
            }
            else
            {
                // With no previous result for this event, slot 1 also gets random items.
                if (PGambleVo.lastReward.Count <= 0)
                {
                    /*首次默认打开去随机值*/
                    setInfo(itemC.transform.Find(1.ToString()).GetComponent<ItemContainer>(), Singleton<LordTreasureMode>.Instance.RandomStorageDataId());
                    setInfo(itemR.transform.Find(1.ToString()).GetComponent<ItemContainer>(), Singleton<LordTreasureMode>.Instance.RandomStorageDataId());
                    setInfo(itemL.transform.Find(1.ToString()).GetComponent<ItemContainer>(), Singleton<LordTreasureMode>.Instance.RandomStorageDataId());
                }
                else
                {
                    setInfo(itemC.transform.Find(1.ToString()).GetComponent<ItemContainer>(), PGambleVo.lastReward[1]);
                    setInfo(itemR.transform.Find(1.ToString()).GetComponent<ItemContainer>(), PGambleVo.lastReward[2]);
                    setInfo(itemL.transform.Find(1.ToString()).GetComponent<ItemContainer>(), PGambleVo.lastReward[0]);
                }
            }
            for (int i = 2; i <= ITEM_NUM; i++)
            {
                setInfo(itemC.transform.Find(i.ToString()).GetComponent<ItemContainer>(), Singleton<LordTreasureMode>.Instance.RandomStorageDataId());
                setInfo(itemR.transform.Find(i.ToString()).GetComponent<ItemContainer>(), Singleton<LordTreasureMode>.Instance.RandomStorageDataId());
                setInfo(itemL.transform.Find(i.ToString()).GetComponent<ItemContainer>(), Singleton<LordTreasureMode>.Instance.RandomStorageDataId());
            }
        }

        /// <summary>
        /// Shows a reel slot and points it at goods itemId with count 0 and bind flag 0, then
        /// redraws its sprite.
        /// </summary>
        private void setInfo(ItemContainer go, uint itemId)
        {
            go.SetActive(true);
            go.setGoods(itemId, 0, true);
            go.SetBind(0);
            go.updateGoodsSprite();
        }

        /// <summary>
        /// Classifies a three-item result as [item id, number]: all equal gives [A, 9], two equal
        /// gives [the repeated id, 4], all different gives [B, 1]. Examples: (5,5,7) gives [5,4],
        /// (5,7,5) gives [5,4], (5,7,7) gives [7,4] and (1,2,3) gives [2,1]. A null list, or one
        /// without exactly three items, gives an empty list.
        /// </summary>
        private List<UInt32> GetCurReset(List<UInt32> Reward) {
            List<UInt32> result = new List<uint>();
            if (null != Reward && Reward.Count == 3)
            {
                uint A = Reward[0];
                uint B = Reward[1];
                uint C = Reward[2];
                if (A == B && A == C)
                {
                    result.Add(A);
                    result.Add(9);
                }
                else if ((A == B && B != C) || (A == C && A != B))
                {
                    result.Add(A);
                    result.Add(4);
                }
                else if (A != B && B == C)
                {
                    result.Add(B);
                    result.Add(4);
                }
                else
                {
                    result.Add(B);
                    result.Add(1);
                }
            }
            return result;
        }

        /// <summary>
        /// HandleBeforeCloseView removes this handler and stops the countdown. The two must stay
        /// paired, or reopening the view would attach DataUpdated twice.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            Singleton<LordTreasureMode>.Instance.dataUpdatedWithParam += DataUpdated;

        }

        protected override void HandleBeforeCloseView()
        {
            vp_Timer.CancelAll("SetLordTimeValue");
            Singleton<LordTreasureMode>.Instance.dataUpdatedWithParam -= DataUpdated;
        }

        public override void Destroy()
        {
            base.Destroy();
        }

        /// <summary>
        /// Reacts to LordTreasureMode updates by code: 1 restarts the countdown, 2 starts a spin
        /// from the server result, and 3 is ignored.
        /// </summary>
        private void DataUpdated(object sender, int code, object param)
        {
            switch (code)
            {
                case 1:
                    // The current event is looked up again by type in the refreshed infoList, and
                    // the countdown is rescheduled from that entry's expire. For example, an
                    // expire 1000 s after now gives 1000 one-second ticks.
                    if(PGambleVo!=null&& Singleton<LordTreasureMode>.Instance.infoList.Find(o => o.type == PGambleVo.type) != null)
                    {
                        SetLordTimeValue();
                        vp_Timer.CancelAll("SetLordTimeValue");
                        vp_Timer.In(1, SetLordTimeValue, Singleton<LordTreasureMode>.Instance.infoList.Find(o=>o.type==PGambleVo.type).expire - ServerTime.Instance.Timestamp, 1, null);
                    }
                    break;
                case 2:
                    // A spin started by Pay is already running, so the result is not played as a
                    // second spin.
                    if (isPlaying)
                    {
                        return;
                    }
                   var Gamble= Singleton<LordTreasureMode>.Instance.GetNextReward();
                    // If the result belongs to another event, turning its tab on runs
                    // SelectActivity through the tab handler before the spin starts, because
                    // isPlaying is still false here.
                    if (Gamble.id != PGambleVo.id)
                    {
                        toggleDic[Gamble.id].value = true;
                    }
                    TurnToIndex();
                    break;
                case 3:
                    break;
            }
        }

        /// <summary>
        /// Sets isPlaying and tweens all three reels toward TURN_POSITION over 5 seconds with a
        /// cubic ease-out. Only the center reel's tween has an oncomplete, so OnRotationEnd runs
        /// once per spin. One second in, setRoller reloads the reels, and because isPlaying is now
        /// set, it puts the spin result into slot 1.
        /// </summary>
        private void TurnToIndex()
        {
            isPlaying = true;
            Vector3 newRotation = new Vector3(-TURN_POSITION, 0x0, 0x0);
            var hash = new Hashtable();
            hash.Add("time", 5.0f);
            hash.Add("rotation", newRotation);
            hash.Add("oncomplete", new Action(OnRotationEnd));
            hash.Add("easeType", iTween.EaseType.easeOutCubic);
            var Hash = new Hashtable();
            Hash.Add("time", 5.0f);
            Hash.Add("rotation", newRotation);
            Hash.Add("easeType", iTween.EaseType.easeOutCubic);

            iTween.RotateTo(this.itemC, hash);
            iTween.RotateTo(this.itemL, Hash);
            iTween.RotateTo(this.itemR, Hash);

            vp_Timer.In(1,setRoller);
            SoundMgr.Instance.PlayUIAudio("3026");/*摇号的声音*/
        }

        /// <summary>
        /// Ends a spin: it clears isPlaying, re-enables the spin button, adds each won goods of
        /// LordTreasureMode.currGamble to the new-items alert, and refreshes the log. With no
        /// currGamble, only the flag and button are reset.
        /// </summary>
        void OnRotationEnd()
        {
            isPlaying = false;
            button.isEnabled = true;

            var data = Singleton<LordTreasureMode>.Instance.currGamble;

            if (null == data)
            {
                return;
            }
            for (int i = 0; i < data.goodsList.Count; ++i)
            {
                Singleton<CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addOneGoods(data.goodsList[i].id, data.goodsList[i].count, 0);
            }
            Singleton<CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addComplete(false, false, string.Empty);
            UpdateLog();
        }

        /// <summary>
        /// Spin button handler. It does nothing when no event is selected or while a spin runs.
        /// </summary>
        private void Pay(GameObject go)
        {
            if (PGambleVo==null)
            {
                return;
            }
            if (isPlaying)
            {
                return;
            }
            if (PGambleVo.type==1)
            {
                // With too few diamonds the request is still sent, but no spin is started here.
                // The reels turn only if a code-2 update then reaches DataUpdated while idle.
                if (MeVo.instance.GetMoneyByType(StoreShopConst.MoneyType.Diamond) < PGambleVo.price)
                {
                    Singleton<LordTreasureControl>.Instance.SendOpenRoulette(PGambleVo.id);
                    return;
                }
                else
                {
                    Singleton<LordTreasureControl>.Instance.SendOpenRoulette(PGambleVo.id);
                    TurnToIndex();
                    // The button stays disabled until OnRotationEnd re-enables it.
                    button.isEnabled = false;
                }
            }
            else
            {
                if (MeVo.instance.GetMoneyByType(StoreShopConst.MoneyType.Diam_Bind) < PGambleVo.price)
                {
                    // With too few bound diamonds a confirm dialog showing the price appears, and
                    // the request is sent and the spin started only on OK.
                    com.game.Public.Confirm.ConfirmMgr.Instance.ShowOkCancelAlert2(string.Format(LanguageManager.GetWord("LordTreasureView_100"), PGambleVo.price), "OK_CANCEL", () =>
                    {
                        Singleton<LordTreasureControl>.Instance.SendOpenRoulette(PGambleVo.id);
                        TurnToIndex();
                        button.isEnabled = false;
                    }
                    );
                }
                else
                {
                    Singleton<LordTreasureControl>.Instance.SendOpenRoulette(PGambleVo.id);
                    TurnToIndex();
                    button.isEnabled = false;
                }
            }
        }

        /// <summary>
        /// Shows the time left until LordTreasureMode.timeExpire, formatted by
        /// TimeUtil.GetTimeDdHhmmss. A past expiry is clamped to 0, which shows the ended text
        /// instead; e.g. an expiry 90 s ago gives 0.
        /// </summary>
        private void SetLordTimeValue()
        {
            int timeExpire = Singleton<LordTreasureMode>.Instance.timeExpire - ServerTime.Instance.Timestamp;
            if (timeExpire < 0)
            {
                timeExpire = 0;
            }
            string date = TimeUtil.GetTimeDdHhmmss(timeExpire);
            if (timeExpire == 0) {
                time_label.text = LanguageManager.GetWord("GodTreeView_600");
                return;
            }
            time_label.text = string.Format(LanguageManager.GetWord("GodTreeView_500"), date);
        }
    }
}
