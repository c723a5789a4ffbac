/*
 * Renders one row of a reward list from an ItemInfo. UpdateData stores the gift config and row
 * index, then InitItems writes a description chosen by gift id, wires the claim button and fills
 * up to five goods slots. Those goods come from the gift's per-job goods, or else from the
 * ItemInfo reward list. GetAward sends the claim to the ActivityMode request that matches the same
 * gift id rules, and the status setter switches the row between waiting, claimable and claimed
 * looks. For ItemInfo type 2 rows, Update replaces the description with a countdown to restTime
 * and sets the button state itself.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.game.data;
using com.game.module.test;
using PCustomDataType;
using com.game.vo;
using com.game.utils;
using com.game.Public.Message;
using Com.Game.Module.Role;

namespace Com.Game.Module.Activity
{
    public class ActivityItem : ItemRender
    {
        /// <summary>
        /// Gift config taken from the row's ItemInfo: its id picks the description and the claim
        /// request, and its type is the number shown in the description and sent with some claims.
        /// </summary>
        public SysGiftVo gift;
        private ItemInfo _info;
        private UILabel desc;
        public Button btn_get;
        private UISprite ok;
        private GameObject hhhd;
        private StatusReward _status;
        public List<ItemContainer> itemContainerList = new List<ItemContainer>();
        /// <summary>
        /// Zero-based row position; claims for ids 1000003, 1000004 and 1000005 send it as index +
        /// 1, so row 0 claims entry 1.
        /// </summary>
        private byte index;
        /// <summary>
        /// Absolute Time.time value at which a type 2 row becomes claimable; Update compares it
        /// against the current Time.time.
        /// </summary>
        public float restTime = 0;
        private float temptime = 0;

        public override void UpdateData(object info)
        {
            _info = info as ItemInfo;
            gift = _info.giftVO; 
            index = _info.index;
            // For gift.type 3 the object name becomes "10000003".
            gameObject.name = (10000000 + gift.type).ToString();
            InitItems();
        }

        public void Update()
        {
            // Only type 2 rows run the countdown. Each call overwrites the description text and
            // button state, including what the status setter wrote.
            if (_info.type == 2)
            {
                if (restTime > Time.time)
                {
                    // Remaining seconds, rounded to an int by Convert.ToInt32 before formatting;
                    // e.g. restTime 100 at Time.time 35.4 leaves 64.6, shown as 65 seconds.
                    temptime = restTime - Time.time;
                    btn_get.label.text = LanguageManager.GetWord("ActivityItem_900");
                    btn_get.isEnabled = false;
                }
                else
                {
                    // Once restTime has passed, the countdown shows zero and the button becomes
                    // claimable.
                    temptime = 0;
                    btn_get.label.text = LanguageManager.GetWord("ActivityItem_1000");
                    btn_get.isEnabled = true;
                }
                desc.text = TimeUtil.GetTimeHhmmss(Convert.ToInt32(temptime));
            }
        }

        public void InitItems()
        {
            // desc is only looked up here, so Update and the status setter depend on InitItems
            // having run first.
            desc = gameObject.FindInChild<UILabel>("desc");

            // Id 1000001 and every four-digit id share one description. Five-digit ids get a
            // wording chosen by ItemInfo type, matching the mode GetAward sends for them.
            if (gift.id == 1000001 ||
                gift.id.ToString().Length == 4)
                desc.text = LanguageManager.GetWord("ActivityItem_100") + gift.type + LanguageManager.GetWord("ActivityItem_200");
            else if (gift.id == 1000003)
                desc.text = LanguageManager.GetWord("ActivityItem_300") + gift.type + LanguageManager.GetWord("ActivityItem_400");
            else if (gift.id == 1000005)
                desc.text = LanguageManager.GetWord("ActivityItem_1100") + gift.type;
            else if (gift.id == 1000010)
                desc.text = LanguageManager.GetWord("ActivityItem_1200") + gift.type + LanguageManager.GetWord("ActivityItem_1300");
            else if (gift.id == 1000004)
            {
                // Formats gift.type by its quotient and remainder by 60. Below 60 the value is
                // shown as is, and an exact multiple shows only the quotient. Otherwise both
                // values go into format 800; e.g. 150 gives 2 and 30, while 120 gives just 2.
                desc.text = LanguageManager.GetWord("ActivityItem_500") +
                    (gift.type < 60 ? gift.type + LanguageManager.GetWord("ActivityItem_600") :
                     (gift.type % 60 == 0 ? (gift.type / 60) + LanguageManager.GetWord("ActivityItem_700") :
                             string.Format(LanguageManager.GetWord("ActivityItem_800"), gift.type / 60, gift.type % 60)));
            }
            else if (gift.id.ToString().Length == 5)
            {
                if (_info.type == 3)
                {
                    desc.text = string.Format(LanguageManager.GetWord("ActivityItem_1500"), gift.type);
                }
                else
                {
                    // [00FFFF] is NGUI color markup that tints this wording cyan.
                    desc.text = "[00FFFF]" + string.Format(LanguageManager.GetWord("ActivityItem_1600"), gift.type);
                }
            }
            btn_get = gameObject.FindInChild<Button>("btn_get");
            btn_get.InitView();
            // onClick is assigned, not added to, so running InitItems again still leaves one
            // handler.
            btn_get.onClick = GetAward;
            hhhd = btn_get.gameObject.FindChild("hhhd");
            ok = gameObject.FindInChild<UISprite>("Ok");
            if (gift != null && gift.goods != null)
            {
                // Goods are stored per job and indexed by job - 1. A job past the end of the array
                // falls back to the first entry; e.g. job 3 with a one-entry array uses goods[0].
                int goodJob = MeVo.instance.job - 1;
                uint[][] nowGoodData = null;
                if (gift.goods.Length > goodJob)
                {
                    nowGoodData = gift.goods[goodJob];
                }
                else
                {
                    nowGoodData = gift.goods[0];
                }
                if (nowGoodData != null)
                {
                    // Five fixed slots, items/0 to items/4, each taking an id/count pair. Slots
                    // past the list are hidden, and entries past the fifth are not shown.
                    for (int i = 0; i < 5; i++)
                    {
                        GameObject itemGo = gameObject.FindChild("items/" + i);
                        if (i < nowGoodData.Length)
                        {
                            SetItemContainer(itemGo, nowGoodData[i][0], nowGoodData[i][1], 0);
                        }
                        else
                        {
                            itemGo.SetActive(false);
                        }
                    }
                }
            }
            else if (_info.reward != null)
            {
                // Without config goods, the ItemInfo reward list fills the slots instead and
                // passes its own bind flag; config goods are always shown with bind 0.
                for (int i = 0; i < 5; i++)
                {
                    GameObject itemGo = gameObject.FindChild("items/" + i);
                    if (i < _info.reward.Count)
                    {
                        SetItemContainer(itemGo, _info.reward[i].id, _info.reward[i].count, _info.reward[i].bind);
                    }
                    else
                    {
                        itemGo.SetActive(false);
                    }
                }
            }
        }

        private void SetItemContainer(GameObject go, uint id, uint count, byte bind)
        {
            go.SetActive(true);
            // AddMissingComponent reuses a container already on the slot, so refreshes do not
            // stack components. The container is initialised before goods, count and bind are set,
            // and its sprite is refreshed last.
            ItemContainer item = NGUITools.AddMissingComponent<ItemContainer>(go);
            item.initContainer();
            item.setGoods(id, 0, true);
            item.setItemCount(count, true, false, false, 1);
            item.SetBind(bind);
            item.updateGoodsSprite();
            item.SetActive(true);
            itemContainerList.Add(item);
        }

        private void GetAward(GameObject obj)
        {
            if (gift.id == 1000001)
            {
                // 1000001 claims by gift type, unlike the next three ids, which claim by row
                // position.
                ActivityMode.Instance.ApplyAward((byte)gift.type);
                // Each server claim opens the waiting view; only the 1000006 branch skips it.
                Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.OpenView(true);
            }
            else if (gift.id == 1000003)
            {
                ActivityMode.Instance.ApplyGetLevelGift((byte)(index + 1));
                Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.OpenView(true);
            }
            else if (gift.id == 1000004)
            {
                ActivityMode.Instance.ApplyGetOnlineGift((byte)(index + 1));
                Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.OpenView(true);
            }
            else if (gift.id == 1000005)
            {
                ActivityMode.Instance.ApplyGetZhanliGift((uint)(index + 1));
                Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.OpenView(true);
            } else if( gift.id.ToString().Length == 4){
                ActivityMode.Instance.ApplyGetLoginLimitTimeGift(((uint)gift.id), (byte)gift.type);
                Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.OpenView(true);
            }
            else if (gift.id.ToString().Length == 5)
            {
                // Mode 1 is sent for ItemInfo type 3 rows and mode 2 otherwise, the same split
                // InitItems uses for the description.
                if (_info.type == 3)
                {
                    ActivityMode.Instance.ApplyGetReturnLandingGift(((uint)gift.id), (byte)gift.type,1);
                }
                else
                {
                    ActivityMode.Instance.ApplyGetReturnLandingGift(((uint)gift.id), (byte)gift.type, 2);    
                }
                Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.OpenView(true);
            }
            else if (gift.id == 1000010)
            {
                ActivityMode.Instance.GetFbInviteReward((ushort)gift.type);
                Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.OpenView(true);
            }else if(gift.id == 1000006){
                // If binding is still needed, the bind flow starts with prompt 1400 and no claim
                // is sent; otherwise the bind reward is requested directly.
                if (Singleton<RoleMode>.Instance.TwCheckNeedBind())
                {
                    Singleton<RoleMode>.Instance.TwBindUser(LanguageManager.GetWord("ActivityItem_1400"));
                }
                else
                {
                    ActivityMode.Instance.ApplySDKBindAcountAward(1000006u);
                }
            }
        }

        /// <summary>
        /// Setting the status restyles the row; the getter returns the last value set.
        /// </summary>
        public StatusReward status
        {
            get { return _status; }
            set
            {
                _status = value;
                // NotToTime and Get both show the button and description; they differ only in
                // button text, outline color and whether the button is enabled.
                if (value == StatusReward.NotToTime)
                {
                    NGUITools.SetActive(ok, false);
                    btn_get.SetActive(true);
                    btn_get.label.text = LanguageManager.GetWord("ActivityItem_900");
                    btn_get.label.effectColor = new Color32(48, 48, 48, 255);
                    btn_get.isEnabled = false;
                    NGUITools.SetActive(desc, true);
                }
                else if (value == StatusReward.Get)
                {
                    NGUITools.SetActive(ok, false);
                    btn_get.SetActive(true);
                    btn_get.label.text = LanguageManager.GetWord("ActivityItem_1000");
                    btn_get.label.effectColor = new Color32(108, 38, 13, 255);
                    btn_get.isEnabled = true;
                    NGUITools.SetActive(desc, true);
                }
                else if (value == StatusReward.hadGet)
                {
                    // hadGet hides the button and description and then deactivates the whole row,
                    // so a claimed entry disappears from the list.
                    NGUITools.SetActive(ok, true);
                    btn_get.SetActive(false);
                    NGUITools.SetActive(desc, false);
                    gameObject.SetActive(false);
                }

                // hhhd is the child found under the button in InitItems; it is shown only in the
                // Get state, and rows without it skip this step.
                if (hhhd)
                {
                    hhhd.SetActive(value == StatusReward.Get);
                }
            }
        }
    }
}
