/*
 * Shows the consecutive recharge or consumption gift panel, built from the first entry of
 * GitCornucopiaMode.m_RechargeInfo. Opening the panel sends request 29_74 and shows a waiting
 * view. When the mode later raises UPDATE_RECHARGE, UpdateInfo fills the header, builds one toggle
 * per cumulative day on the left and lists the day-0 rewards on the right. Selecting a toggle
 * lists that day's rewards through OnToggleChange and UpdateRewardInfo, each reward row's claim
 * button sends 29_75, and an UPDATE_RECHARGE_REWARD event redraws both reward lists in place. Rows
 * and toggles are reused by child index, and new ones are cloned from an "item" template only when
 * more are needed.
 */
using System;
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.Public.Message;
using com.game.utils;
using com.game.vo;
using Proto;
using UnityEngine;
using PCustomDataType;
using com.game.module.test;
using com.game.module.SystemData;
using com.game.consts;
using com.game.module.effect;
using com.game.Public.Hud;
using com.game.module.Mail;
using com.game.module.Role;

namespace com.game.module.GitCornucopia
{
    class GitRechargeView : BaseView<GitRechargeView>
    {
        public override string url
        {
            get { return "UI/GitCornucopia/GitRechargeView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Id passed to the rules window that the rule button opens.
        /// </summary>
        public override int panelID
        {
            get
            {
                return 312;
            }
        }

        private UILabel lab_time1;
        private UILabel lab_time2;
        private UILabel lab_value;
        private UILabel lab_txt;
        private UILabel lab_valuetxt;
        private UILabel lab_title;
        private UILabel lab_dec;

        /// <summary>
        /// The toggle grid (left), the per-day reward list (left scroll view) and the day-0 reward
        /// list (right scroll view); each has a template child named item that is cloned for new
        /// rows.
        /// </summary>
        private UIGrid m_DayGrid;
        private UIGrid m_AddUpGrid;
        private UIGrid m_TogGrid;
        private GameObject m_DayGridObj;
        private GameObject m_AddUpGridObj;
        private GameObject m_TogGridObj;

        private Button btn_pay;

        /// <summary>
        /// First entry of the recharge message, set by UpdateInfo. Type 1 selects the recharge
        /// texts and the pay page; any other type selects the consumption texts and the gift shop.
        /// </summary>
        private PRechargeGift m_info;


        /// <summary>
        /// Binds the buttons, caches labels and templates, and blanks every label so template text
        /// is not shown before data arrives.
        /// </summary>
        protected override void Init()
        {
            //按钮事件
            this.FindInChild<Button>("btn_close").onClick = (GameObject o) =>
            {
                CloseView();
            };

            //规则
            this.FindInChild<UIWidgetContainer>("rule").onClick = (GameObject o) =>
            {
                Public.Rules.RulesView.instance.ShowWindow(panelID);
            };

            lab_title = FindInChild<UILabel>("title/lab_title");
            lab_time1 = FindInChild<UILabel>("top/lab_time1");
            lab_time2 = FindInChild<UILabel>("top/lab_time2");
            lab_value = FindInChild<UILabel>("top/lab_value");
            lab_dec = FindInChild<UILabel>("top/lab_dec");

            lab_txt = FindInChild<UILabel>("right/lab_txt");
            lab_valuetxt = FindInChild<UILabel>("top/lab_value/lab_valuetxt");
            btn_pay = FindInChild<Button>("top/btn_pay");
            btn_pay.onClick = (GameObject o) =>
            {
                // The panel closes first and then the mall opens: the pay page for type 1,
                // otherwise the gift shop. The handler reads m_info, so it relies on UpdateInfo
                // having run.
                CloseView();

                if (m_info.type == 1)
                {
                    Singleton<com.game.module.Mall.MallMainView>.Instance.OpenView(com.game.module.Mall.MallMainView.OpenType.Pay);
                }
                else
                {
                    Singleton<com.game.module.Mall.MallShopView>.Instance.OpenView(com.game.module.Mall.MallShopView.OpenType.Gift, consts.StoreShopConst.StoreType.Gift);
                }

            };

            m_TogGrid = this.FindInChild<UIGrid>("left/toggrid");
            m_TogGridObj = NGUITools.FindChild(m_TogGrid.gameObject, "item");

            m_AddUpGrid = this.FindInChild<UIGrid>("left/scrollview/grid");
            m_AddUpGridObj = NGUITools.FindChild(m_AddUpGrid.gameObject, "item");

            m_DayGrid = this.FindInChild<UIGrid>("right/scrollview/grid");
            m_DayGridObj = NGUITools.FindChild(m_DayGrid.gameObject, "item");

            lab_title.text = lab_dec.text = lab_valuetxt.text = lab_txt.text = lab_value.text = lab_time2.text = lab_time1.text = string.Empty;
        }

        /// <summary>
        /// Returns without changes when no data exists. Otherwise it writes the header texts, the
        /// remaining time and the running sum, fills the day-0 list, and then rebuilds the day
        /// toggles.
        /// </summary>
        private void UpdateInfo()
        {
            if (Singleton<GitCornucopiaMode>.Instance.m_RechargeInfo != null
                && Singleton<GitCornucopiaMode>.Instance.m_RechargeInfo.list.Count > 0)
            {
                m_info = Singleton<GitCornucopiaMode>.Instance.m_RechargeInfo.list[0];
            }
            else
            {
                return;
            }

            // Sorts days in descending order, so days 0, 1, 3, 7 become 7, 3, 1, 0; toggles then
            // appear largest day first.
            m_info.list.Sort(delegate(PRechargeGiftDay o1, PRechargeGiftDay o2)
            {
                return o2.day - o1.day;
            });

            if (m_info.type == 1)
            {
                btn_pay.label.text = "立即充值";
                lab_txt.text = "每天累计充值奖励";
                lab_valuetxt.text = "今日已累计充值：";
                lab_title.text = "连充豪礼";
                lab_dec.text = "[i]充值送豪礼，连充有惊喜！！！[-]";
            }
            else
            {
                btn_pay.label.text = "立即消费";
                lab_txt.text = "每天累计消费奖励";
                lab_valuetxt.text = "今日已累计消费：";
                lab_title.text = "消费豪礼";
                lab_dec.text = "[i]消费送豪礼，累消有惊喜！！！[-]";
            }

            // Remaining time is endTime minus the current server timestamp, with endTime narrowed
            // to int first.
            int end_time = (int)m_info.endTime - ServerTime.Instance.Timestamp;

            lab_time1.text = TimeUtil.GetTimeDdHhmmss2(end_time);
            lab_time2.text = string.Format("{0}-{1}", TimeUtil.GetTimeYyyymmddHhmmss4(m_info.startTime), TimeUtil.GetTimeYyyymmddHhmmss4(m_info.endTime));
            lab_value.text = m_info.sum.ToString();


            UpdateNowRewardInfo();

            int i = 0;
            UIToggle togF = null;
            foreach (PRechargeGiftDay pd in m_info.list)
            {
                // Day 0 is the running group shown in the right list, so it gets no toggle.
                if (pd.day == 0)
                {
                    continue;
                }
                GameObject temobj;
                if (i < m_TogGrid.transform.childCount)
                {
                    temobj = m_TogGrid.transform.GetChild(i).gameObject;
                }
                else
                {
                    temobj = NGUITools.AddChild(m_TogGrid.gameObject, m_TogGridObj);
                }
                temobj.FindInChild<UILabel>("background/label").text = string.Format("累计{0}天", pd.day);
                temobj.FindInChild<UILabel>("hightlight/label").text = string.Format("累计{0}天", pd.day);
                UIToggle tog = temobj.FindInChild<UIToggle>(null);
                // Each toggle is renamed to its day so that OnToggleChange can recover the day
                // with int.Parse.
                tog.onStateChange = OnToggleChange;
                togF = tog;
                temobj.gameObject.name = pd.day.ToString();
                i++;
                //红点
                GameObject btn_hhhd = temobj.FindChild("hhhd");
                // The toggle's red dot turns on when any gift of that day has state 1.
                btn_hhhd.SetActive(false);
                for (int k = 0; k < pd.list.Count; k++)
                {
                    if (pd.list[k].state == 1)
                    {
                        btn_hhhd.SetActive(true);
                        break;
                    }
                }
            }
            //排序
            m_TogGrid.Reposition();
            // togF is the last toggle built, which after the descending sort is the smallest
            // non-zero day (day 1 in the example above). Turning it on lets OnToggleChange fill
            // the left reward list.
            togF.value = true;
        }

        /// <summary>
        /// Day whose rewards the left list currently shows; kept so a claim reply can redraw the
        /// same day.
        /// </summary>
        private int m_CurDay;
        /// <summary>
        /// Fills the left list with the chosen day's gifts, reusing existing rows by index and
        /// cloning the template for extra ones, then hides rows left over from a day with more
        /// gifts. Example: with 5 existing rows and 3 gifts, rows 0–2 are filled and rows 3–4 are
        /// hidden.
        /// </summary>
        public void UpdateRewardInfo(int day)
        {
            m_CurDay = day;
            PRechargeGiftDay info = GetReward(day);

            int i = 0;
            for (i = 0; i < info.list.Count; i++)
            {
                PRechargeGiftIndex rd = info.list[i];
                GameObject index3Obj;
                if (i < m_AddUpGrid.transform.childCount)
                {
                    index3Obj = m_AddUpGrid.transform.GetChild(i).gameObject;
                }
                else
                {
                    index3Obj = NGUITools.AddChild(m_AddUpGrid.gameObject, m_AddUpGridObj);
                }

                SetItemObj(index3Obj, rd, info.day);
            }
            //把未刷新的物体隐藏
            for (; i < m_AddUpGrid.transform.childCount; i++)
            {
                m_AddUpGrid.transform.GetChild(i).gameObject.SetActive(false);
            }

            //刷新
            this.m_AddUpGrid.Reposition();
        }

        /// <summary>
        /// Fills the right list from the day-0 group, using the same reuse-or-clone approach as
        /// UpdateRewardInfo.
        /// </summary>
        public void UpdateNowRewardInfo()
        {
            PRechargeGiftDay info = GetReward(0);
            for (int i = 0; i < info.list.Count; i++)
            {
                PRechargeGiftIndex rd = info.list[i];
                GameObject index3Obj;
                if (i < m_DayGrid.transform.childCount)
                {
                    index3Obj = m_DayGrid.transform.GetChild(i).gameObject;
                }
                else
                {
                    index3Obj = NGUITools.AddChild(m_DayGrid.gameObject, m_DayGridObj);
                }

                SetItemObj(index3Obj, rd, info.day);

            }
            //刷新
            this.m_DayGrid.Reposition();

        }
        public void OnToggleChange(bool start)
        {
            if (start)
            {
                // UIToggle.current is the toggle that raised the event; UpdateInfo set its name to
                // the day.
                int day = int.Parse(UIToggle.current.name);
                UpdateRewardInfo(day);
            }
        }

        /// <summary>
        /// Linear search of m_info's days; returns null when no day matches.
        /// </summary>
        public PRechargeGiftDay GetReward(int day)
        {
            List<PRechargeGiftDay> list = m_info.list;
            foreach (PRechargeGiftDay info in list)
            {
                if (info.day == day)
                {
                    return info;
                }
            }
            return null;
        }

        /// <summary>
        /// State 0 shows a disabled not-reached button, state 1 shows an enabled claim button with
        /// a red dot, and any other value hides the button and shows the claimed icon.
        /// </summary>
        public void SetItemObj(GameObject temobj, PRechargeGiftIndex info, byte day)
        {
            temobj.SetActive(true);
            temobj.FindInChild<UILabel>("num/lab_num").text = info.index.ToString();
            temobj.FindInChild<UILabel>("num/label").text = m_info.type == 1 ? "充" : "花";
            Button btn = temobj.FindInChild<Button>("btn_get");
            GameObject ico_lingqu = temobj.FindChild("ico_lingqu");

            UILabel lab_day = temobj.FindInChild<UILabel>("lab_day");
            if (lab_day != null)
            {
                // Only some row templates contain lab_day, so the label is optional; when present
                // it shows the gift's value.
                lab_day.text = string.Format("已累计{0}天", info.value);
            }

            GameObject hhhd = btn.gameObject.FindChild("hhhd");
            hhhd.SetActive(false);

            if (info.state == 0)
            {
                btn.gameObject.SetActive(true);
                btn.isEnabled = false;
                btn.label.text = "未达成";
                btn.onClick = null;
                ico_lingqu.SetActive(false);
            }
            else if (info.state == 1)
            {
                hhhd.SetActive(true);
                btn.gameObject.SetActive(true);
                btn.isEnabled = true;
                btn.background.color = Color.white;
                btn.label.text = "领取";
                // Copied to a local so the click handler sends this row's index.
                uint index = info.index;
                btn.onClick = (GameObject o) =>
                {
                    // Sends the activity id, the row's day and the gift index; the view changes
                    // only after the mode raises UPDATE_RECHARGE_REWARD.
                    Singleton<GitCornucopiaControl>.Instance.Send_29_75(m_info.id, day, index);
                };
                ico_lingqu.SetActive(false);
            }
            else
            {
                btn.gameObject.SetActive(false);
                ico_lingqu.SetActive(true);
            }


            // Each row has four fixed reward slots, items/item0 to item3. Slots past the reward
            // count are hidden, and rewards beyond the fourth are not shown.
            for (int k = 0; k < 4; k++)
            {
                if (k < info.reward.Count)
                {
                    ItemContainer ic = NGUITools.AddMissingComponent<ItemContainer>(temobj.FindChild("items/item" + k)).initContainer();
                    ic.gameObject.SetActive(true);
                    ic.setGoods(info.reward[k].key, 0, true);
                    ic.setItemCount(info.reward[k].val, true);
                    ic.updateGoodsSprite();
                }
                else
                {
                    temobj.FindChild("items/item" + k).SetActive(false);
                }
            }
        }

        /// <summary>
        /// Requests fresh data on every open; the panel stays blank until the reply reaches the
        /// mode.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            Singleton<GitCornucopiaControl>.Instance.Send_29_74();
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.OpenView();
        }

        public override void RegisterUpdateHandler()
        {
            // Uses the same handler method as CancelUpdateHandler, so the unsubscribe removes
            // exactly what was added here.
            Singleton<GitCornucopiaMode>.Instance.dataUpdated += DataUpdatedWithParam;
        }
        public override void CancelUpdateHandler()
        {
            Singleton<GitCornucopiaMode>.Instance.dataUpdated -= DataUpdatedWithParam;
        }

        /// <summary>
        /// UPDATE_RECHARGE rebuilds everything. UPDATE_RECHARGE_REWARD redraws only the current day
        /// and the day-0 list, since claiming changes gift states but not the set of days. Other
        /// codes are ignored.
        /// </summary>
        private void DataUpdatedWithParam(object sender, int code)
        {
            switch (code)
            {
                case GitCornucopiaMode.UPDATE_RECHARGE:
                    UpdateInfo();
                    break;
                case GitCornucopiaMode.UPDATE_RECHARGE_REWARD:
                    UpdateRewardInfo(m_CurDay);
                    UpdateNowRewardInfo();
                    break;
            }
        }

        /// <summary>
        /// State 1 turns the highlight effect on and state 0 grays the item. An existing r_effect
        /// child is simply shown or hidden. Otherwise effect 30054 is loaded and, if the panel is
        /// still open, instantiated under the item, keeping its prefab scale and taking the name
        /// r_effect so later calls find it.
        /// </summary>
        private void SetRewardEffect(ItemContainer ic, SysSevenDayRewardVo vo, PSevenDayDailyReward pdd, string title)
        {
            if (ic == null)
                return;
            bool showEffect = (pdd.state == 1);
            ic.IsGray = (pdd.state == 0);
            GameObject eff = NGUITools.FindChild(ic.gameObject, "r_effect");
            if (eff != null)
            {
                eff.SetActive(showEffect);
            }
            else if (showEffect)
            {
                string url = com.game.utils.UrlUtils.GetUIEffectUrl("30054");
                AssetManager.Instance.LoadAsset<GameObject>(url, delegate(GameObject prefab)
                {
                    if (!IsOpened)
                    {
                        return;
                    }
                    // Looked up again because another load for the same item may have finished
                    // first.
                    eff = NGUITools.FindChild(ic.gameObject, "r_effect");
                    if (eff != null)
                    {
                        eff.SetActive(showEffect);
                    }
                    else if (prefab != null)
                    {
                        eff = GameObject.Instantiate(prefab);
                        CommonEffectControler.DoGameObject(eff, url);
                        eff.SetActive(false);
                        Vector3 scale = eff.transform.localScale;
                        eff.transform.parent = ic.transform;
                        eff.transform.localPosition = Vector3.zero;
                        eff.transform.localScale = scale;
                        eff.transform.localEulerAngles = Vector3.zero;
                        eff.SetActive(true);
                        eff.name = "r_effect";
                    }
                });

            }
        }

    }
}
