/*
 * Drives one row of the exchange list. The row shows a recipe of up to five cost items joined by
 * plus icons, an equals icon, and the reward, along with a countdown, a limit label, a quantity
 * box with +/- buttons that repeat while held, and the exchange button. SetExchangeInfo binds a
 * PExchange (null hides the row) and lays out the recipe. ShowNumInfo recomputes holdings, the
 * maximum quantity, colours and the button state. Update, called each frame by the owning view,
 * ticks the countdown and the held buttons. Clicking exchange asks for confirmation, with a second
 * alert when the 900002 cost is short, then sends DoExchange with the typed quantity.
 */
using UnityEngine;
using com.game.vo;
using com.game.module.test;
using PCustomDataType;
using System;
using com.game.consts;
using com.game.utils;
using Com.Game.Module.Role;

namespace Com.Game.Module.Exchange
{
    public class ActExchangeItem
    {
        private const byte sourceNums = 5; // 合成公式的数量
        public GameObject obj;
        public PExchange exchangeInfo;
        private UILabel labName;
        private UILabel labTime;
        private UILabel labelTimesLimit;
        private UIInput inpNum;
        private Button btnExchange;
        private Button btnNext;
        private Button btnPre;
        private GameObject[] jiahaoObjs;
        private ItemContainer[] sourceItems;
        private UILabel[] labNums;
        private ItemContainer destItem;
        private UILabel labDestNum;
        private GameObject dengyuObj;

        /// <summary>
        /// Set from the buttons' onPress while held. Update repeats the step while either flag is
        /// true.
        /// </summary>
        private bool pressNext;
        private bool pressPre;
        private UISprite spOver;    // 已兑换过的印章
        /// <summary>
        /// Set by ShowNumInfo when the 900002 cost exceeds what is held. ExchangeOnClick then asks
        /// a second time.
        /// </summary>
        private bool isDiambind_Mgr;
        /// <summary>
        /// Upper bound for the quantity box, recomputed on every ShowNumInfo.
        /// </summary>
        private int maxNum;
        private uint remainSecond; // 兑换剩余时间
        /// <summary>
        /// Time of the last repeated step while a button is held.
        /// </summary>
        private float lastAddTime;
        /// <summary>
        /// Time of the last countdown tick.
        /// </summary>
        private float lastTime;

        /// <summary>
        /// Default layout positions saved in initView and restored before each relayout.
        /// </summary>
        private Vector3 dengyuPos;
        private Vector3 destPos;

        public void Init(GameObject obj)
        {
            this.obj = obj;
            obj.SetActive(false);
            initView();
        }

        public void Update()
        {
            // Hidden rows neither count down nor repeat.
            if (!obj.activeSelf)
            {
                return;
            }
            // Ticks at most once per call, and lastTime is reset to now. A 2.5-second frame gap
            // therefore still subtracts only one second.
            if (remainSecond > 0 && Time.time - lastTime >= 1.0f)
            {
                remainSecond--;
                lastTime = Time.time;
                SetTime();
            }
            if (pressNext || pressPre)
            {
                // While a button is held, the quantity steps once every 0.3 s. onPress sets
                // lastAddTime to the press time, so the first repeat comes 0.3 s after the press.
                if (Time.time - lastAddTime > 0.3f)
                {
                    lastAddTime = Time.time;
                    int add = pressNext ? 1 : -1;
                    addInpNum(add);
                }
            }
        }

        /// <summary>
        /// 兑换数量增加
        /// </summary>
        private void addInpNum(int add)
        {

            // Relies on OnInpNumChange turning non-numeric text into "1".
            int value = int.Parse(inpNum.value);
            value += add;
            // Steps outside 1..maxNum are ignored: with value 1, pressing minus leaves it at 1,
            // and with maxNum 5 and value 5, pressing plus leaves it at 5.
            if (value > 0 && value <= maxNum)
            {
                inpNum.value = "" + value;
                // Recolours the cost labels and updates the button for the new quantity.
                ShowNumInfo(false);
            }
        }

        private void SetTime()
        {
            if (remainSecond > 0)
            {
                labTime.text = TimeUtil.GetTimeDdHhmmss((int)remainSecond);
            }
            else
            {
                labTime.text = LanguageManager.GetWord("ActExchangeItem_100");
            }
        }

        private void initView()
        {
            btnExchange = NGUITools.FindInChild<Button>(obj, "btn_exchange");
            btnNext = NGUITools.FindInChild<Button>(obj, "btn_next");
            btnPre = NGUITools.FindInChild<Button>(obj, "btn_prev");
            labName = NGUITools.FindInChild<UILabel>(obj, "name");
            labTime = NGUITools.FindInChild<UILabel>(obj, "time");
            labelTimesLimit = NGUITools.FindInChild<UILabel>(obj, "timesLimit");

            inpNum = NGUITools.FindInChild<UIInput>(obj, "inp_exchnum");
            inpNum.value = "1";
            spOver = NGUITools.FindInChild<UISprite>(obj, "over");
            NGUITools.SetActive(spOver, false);

            labDestNum = NGUITools.FindInChild<UILabel>(obj, "numdest");
            labDestNum.color = ColorConst.WHITE_COLOR;

            // Four plus icons sit between the five source slots; plus icon k sits between source k
            // and source k+1.
            jiahaoObjs = new GameObject[4];
            for (int i = 0; i < jiahaoObjs.Length; i++)
            {
                jiahaoObjs[i] = NGUITools.FindChild(obj, "jaihao" + i);
            }

            sourceItems = new ItemContainer[sourceNums];
            labNums = new UILabel[sourceNums];
            GameObject item;
            for (int i = 0; i < sourceItems.Length; i++)
            {
                item = NGUITools.FindChild(obj, "source" + i);
                ItemContainer ic = NGUITools.AddMissingComponent<ItemContainer>(item);
                ic.initContainer();
                // Source slots and the reward slot are drawn at 0.7 scale.
                ic.gameObject.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
                sourceItems[i] = ic;
                labNums[i] = NGUITools.FindInChild<UILabel>(obj, "num" + i);
            }

            item = NGUITools.FindChild(obj, "dest");
            destPos = item.transform.localPosition;
            destItem = NGUITools.AddMissingComponent<ItemContainer>(item);
            destItem.initContainer();
            destItem.gameObject.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
            dengyuObj = NGUITools.FindChild(obj, "dengyu");
            dengyuPos = dengyuObj.transform.localPosition;

            btnExchange.onClick = ExchangeOnClick;
            btnNext.onClick = NextOnClick;
            btnPre.onClick = PreOnClick;
            btnNext.onPress = delegate (GameObject go, bool state) { pressNext = state; lastAddTime = state ? Time.time : 0; };
            btnPre.onPress = delegate (GameObject go, bool state) { pressPre = state; lastAddTime = 0; lastAddTime = state ? Time.time : 0; };
            // Validates typed text each time the box changes.
            inpNum.onChange.Add(new EventDelegate(OnInpNumChange));

            SetTime();
        }

        private void OnInpNumChange()
        {
            int value;
            // Unparsable text is reset to "1".
            if (!int.TryParse(inpNum.value, out value))
            {
                inpNum.value = "1";
                return;
            }

            // Clamps to 1..maxNum; for example, with maxNum 3, typing 7 becomes "3".
            if (value < 1)
            {
                inpNum.value = "1";
            }
            else if (value > maxNum)
            {
                inpNum.value = ""+maxNum;
            }
        }

        /// <summary>
        /// 设置兑换信息
        /// </summary>
        /// <param name="info"></param>
        public void SetExchangeInfo(PExchange info)
        {
            exchangeInfo = info;
            // A null entry hides the row; the list view passes null to surplus rows.
            if (info == null)
            {
                obj.SetActive(false);
                return;
            }
            obj.SetActive(true);
            // The countdown starts from the entry's seconds, and lastTime is reset so the first
            // tick comes one second later.
            remainSecond = exchangeInfo.countdown;
            lastTime = Time.time;
            SetTime();
            labName.text = exchangeInfo.name;

            ExchangeMode.LimitType type = (ExchangeMode.LimitType)exchangeInfo.type;
            // The limit label is hidden for LimitType.No. Otherwise it shows the Day word or the
            // other word, followed by sum.
            labelTimesLimit.gameObject.SetActive(type != ExchangeMode.LimitType.No);
            labelTimesLimit.text = (type == ExchangeMode.LimitType.Day ? LanguageManager.GetWord("ActExchangeItem_200") : LanguageManager.GetWord("ActExchangeItem_300")) + exchangeInfo.sum;
            destItem.setGoods(exchangeInfo.goodsId);
            destItem.updateGoodsSprite();
            destItem.transform.localPosition = destPos;
            dengyuObj.transform.localPosition = dengyuPos;
            // The first unused source slot takes the reward and its count label, and the equals
            // sign moves to the preceding plus icon. For example, with two costs, the reward moves
            // to source2 and the equals sign to plus icon 1.
            bool findSpace = true;
            for (int i = 0; i < sourceItems.Length; i++)
            {
                if (i < exchangeInfo.costList.Count)
                {
                    sourceItems[i].SetActive(true);
                    NGUITools.SetActive(labNums[i], true);
                    sourceItems[i].setGoods(exchangeInfo.costList[i].id);
                    sourceItems[i].updateGoodsSprite();
                    // Plus icon i-1 links source i-1 and source i, so it is shown only when source
                    // i is used.
                    if (i > 0)
                    {
                        jiahaoObjs[i - 1].SetActive(true);
                    }
                }
                else
                {
                    sourceItems[i].SetActive(false);
                    NGUITools.SetActive(labNums[i], false);
                    if (i > 0)
                    {
                        jiahaoObjs[i - 1].SetActive(false);
                    }
                    if (findSpace)
                    {
                        findSpace = false;
                        destItem.transform.localPosition = sourceItems[i].transform.localPosition;
                        labDestNum.transform.localPosition = labNums[i].transform.localPosition;
                        dengyuObj.transform.localPosition = jiahaoObjs[i - 1].transform.localPosition;
                    }
                }
            }
            // Computes the quantity limits and colours for the new entry.
            ShowNumInfo(true);
        }

        /// <summary>
        /// 显示兑换数量信息
        /// </summary>
        public void ShowNumInfo(bool bSetNum)
        {
            // Reset on every pass; only a 900002 shortage sets it again.
            isDiambind_Mgr = false;
            int inputNum = int.Parse(inpNum.value);
            btnExchange.label.color = Color.white;
            NGUITools.SetButtonEnabled(btnExchange, true);
            // Sentinel for "no cost limits the quantity", replaced by 1 at the end.
            maxNum = 999999999;
            // The exchanged stamp appears only for limited types (type not 0) with no exchanges
            // left.
            NGUITools.SetActive(spOver, exchangeInfo.type == 0? false : exchangeInfo.count == 0);
            for (int i = 0; i < sourceNums; i++)
            {
                if (i < exchangeInfo.costList.Count)
                {
                    // Starts with the bag count; the currency ids below replace it with a balance.
                    uint count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(exchangeInfo.costList[i].id, -1);
                    // Total needed for the typed quantity; for example, a unit cost of 3 with an
                    // input of 4 needs 12.
                    int needNum = (int)exchangeInfo.costList[i].count * inputNum;                

                    // Ids 900001 and 900002 read the bind-first diamond balance and 900003 reads
                    // gold. These show only the unit cost, while other items show held/needed.
                    if (exchangeInfo.costList[i].id == 900001u)
                    {
                        count = MeVo.instance.GetMoneyByType(StoreShopConst.MoneyType.Diam_Bind_First);
                        labNums[i].text = exchangeInfo.costList[i].count + "";
                    }
                    else if (exchangeInfo.costList[i].id == 900002u)
                    {
                        count = MeVo.instance.GetMoneyByType(StoreShopConst.MoneyType.Diam_Bind_First);
                        labNums[i].text = exchangeInfo.costList[i].count + "";
                        // Only this id records a shortage in isDiambind_Mgr, and it is also exempt
                        // from disabling the button below.
                        isDiambind_Mgr = needNum > count;
                    }
                    else if (exchangeInfo.costList[i].id == 900003u)
                    {
                        count = MeVo.instance.gold;
                        labNums[i].text = exchangeInfo.costList[i].count + "";
                    }
                    else
                    {
                        labNums[i].text = count + "/" + exchangeInfo.costList[i].count;
                    }

                    // Number of units affordable with this cost, floored and at least 1. For
                    // example, holding 10 at a cost of 3 gives 3, and holding 2 at a cost of 3
                    // gives 1.
                    int tempMax = (int)(count / exchangeInfo.costList[i].count);
                    tempMax = tempMax > 0 ? tempMax : 1;

                    maxNum = Mathf.Min(maxNum, tempMax);
                    // Limited types are also capped by the remaining count.
                    maxNum = exchangeInfo.type == 0 ? maxNum : Mathf.Min(maxNum, exchangeInfo.count);
                    labNums[i].color = count >= needNum ? Color.white : Color.red;

                    // Any short cost other than 900002, or a limited entry with none left, greys
                    // out and disables the button.
                    if (count < needNum || (exchangeInfo.type != 0 && exchangeInfo.count == 0))
                    {
                        if (exchangeInfo.costList[i].id != 900002u)
                        {
                            // 比如物品不够
                            btnExchange.label.color = Color.gray;
                            NGUITools.SetButtonEnabled(btnExchange, false);
                        }
                    }
                }
            }
            labDestNum.text = exchangeInfo.num + "";
            // With no cost entries the sentinel remains, and a zero remaining count gives 0; both
            // become 1.
            if (maxNum == 999999999 || maxNum == 0)
            {
                maxNum = 1;
            }

            // With true, runs one more pass with false, so the recursion stops after one step.
            if (bSetNum)
            {
                ShowNumInfo(false);
            }
        }

        private void ExchangeOnClick(GameObject go)
        {
            string name, color;
            GoodsConst.GetNameColor(exchangeInfo.goodsId, out name, out color);
            // The prompt shows the coloured reward name, "× num" when the reward count is not 1,
            // and then "×" with the typed quantity.
            com.game.Public.Confirm.ConfirmMgr.Instance.ShowOkCancelAlert(LanguageManager.GetWord("ActExchangeItem_400") + color + name + (exchangeInfo.num == 1 ? string.Empty : " × " + exchangeInfo.num) + "[-] ×" + inpNum.value + "？",
                "OK_CANCEL",
                delegate ()
                {
                    // When the 900002 cost is short, a second alert must be confirmed before the
                    // exchange is sent.
                    if (isDiambind_Mgr) // 货币不足
                    {
                        com.game.Public.Confirm.ConfirmMgr.Instance.ShowCommonAlert2(LanguageManager.GetWord("ActExchangeItem_500"), "ActExchange_Item", delegate ()
                        {
                            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.DelayOpenView(btnExchange);

                            // 兑换
                            ushort itemNum = UInt16.Parse(inpNum.value);
                            Singleton<ExchangeMode>.Instance.DoExchange(exchangeInfo.id, itemNum);
                        }, LanguageManager.GetWord("ConfirmView.Ok"), null, LanguageManager.GetWord("ConfirmView.Cancel"));
                    }
                    else
                    {
                        Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.DelayOpenView(btnExchange);                 

                        // 兑换
                        ushort itemNum = UInt16.Parse(inpNum.value);
                        Singleton<ExchangeMode>.Instance.DoExchange(exchangeInfo.id, itemNum);
                    }
                });
        }

        private void NextOnClick(GameObject go)
        {
            // A single step; the held repeat is handled in Update.
            addInpNum(1);
        }

        private void PreOnClick(GameObject go)
        {
            addInpNum(-1);
        }
    }
}
