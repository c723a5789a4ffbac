/*
 * Seven-day event panel. Day toggles named by day number run down the left, and for the chosen day
 * there is a strip of type tabs, a task list and a strip of daily rewards. On open, UpdateInfo
 * caches the server snapshot Info and wires the day toggles. The toggles lock days beyond
 * Info.openDays. Then the red dots are refreshed, the daily rewards are filled and AutoJump picks
 * a day. Picking a day rebuilds the type tabs (OnLeftChange), and picking a tab fills the task
 * list (OnTypeChange). curDay and curType hold the selection. Mode update code 1 refreshes tasks,
 * dots and selection, and code 2 refreshes daily rewards.
 */
using Assets.Scripts.com.game.consts;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Message;
using com.game.utils;
using com.game.vo;
using Proto;
using System.Collections.Generic;
using com.game.module.effect;
using System;
using Com.Game.Module.Manager;
using UnityEngine;

namespace com.game.module.GiftSevenDay
{
    class GiftSevenDayView : BaseView<GiftSevenDayView>
    {
        private UIGrid itemsGrid;

        List<UIToggle> leftToggle = new List<UIToggle>();
        List<GiftSevenDayItem> items = new List<GiftSevenDayItem>();
        List<DailyRewardItem> dailyRewards = new List<DailyRewardItem>();

        /// <summary>
        /// Maps each subtype shown as a tab for the current day to that tab's "hhhd" red-dot
        /// object. It is rebuilt whenever the day changes.
        /// </summary>
        private Dictionary<uint, GameObject> hhhds = new Dictionary<uint, GameObject>();
        private List<SysSevenDayVo> sDayVos;

        /// <summary>
        /// Zero means nothing is selected yet. UpdateSevenDayShow does nothing until both curType
        /// and curDay are set.
        /// </summary>
        private uint curType;
        private uint curDay;

        public override string url
        {
            get { return "UI/GiftSevenDay/GiftSevenDayView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }
        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override int panelID
        {
            get
            {
                return 286;
            }
        }

        /// <summary>
        /// Server snapshot. list holds one achieve record per (day type, subtype), dailyReward
        /// holds one record per day, and openDays counts the unlocked days.
        /// </summary>
        Proto.GiftSevenDayAchieveMsg_29_63 Info;
        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = (GameObject o) => { CloseView(); };
            GameObject group = FindChild("left/panel/grid");
            // Day toggles are collected in child order. Each toggle's name must parse as its day
            // number.
            foreach (Transform child in group.transform)
            {
                leftToggle.Add(child.GetComponent<UIToggle>());
            }

            sDayVos = BaseDataMgr.instance.GetDataListByType<SysSevenDayVo>();

            itemsGrid = FindInChild<UIGrid>("list/grid");
            foreach (Transform child in itemsGrid.transform)
            {
                GiftSevenDayItem item = new GiftSevenDayItem(child.gameObject);
                items.Add(item);
            }

            GameObject rGroup = FindChild("reachs/grid");
            foreach (Transform child in rGroup.transform)
            {
                DailyRewardItem drt = new DailyRewardItem(child.gameObject);
                dailyRewards.Add(drt);
            }
            // reachAll is added last, so its index equals the number of reach children. In
            // DailyRewards it therefore uses day count+1; for example, seven reach slots make
            // reachAll read reward id 8.
            dailyRewards.Add(new DailyRewardItem(FindChild("reachAll")));
        }

        protected override void HandleAfterOpenView()
        {
            // UpdateInfo must run first because every later step reads Info.
            UpdateInfo();
            UpdateLefthhhd();

            DailyRewards();
            AutoJump(true);
        }

        private void OnTypeChange(uint type)
        {
            curType = type;
            UpdateSevenDayShow();
        }

        private void UpdateSevenDayShow()
        {
            if (curType == 0)
            {
                return;
            }

            if (curDay == 0)
            {
                return;
            }
            // The record for the selected day and type supplies doneList, doList and n for every
            // row.
            PCustomDataType.PAchieve achieve = Info.list.Find(p => { return p.type == curDay && p.subtype == curType; });

            List<SysSevenDayVo> ssds = sDayVos.FindAll(d => { return d.type == curDay && d.subtype == curType; });
            // Unclaimed tasks sort before claimed ones because false compares below true. Ties are
            // ordered by ascending condition. For example, claimed c=1, unclaimed c=5 and
            // unclaimed c=3 sort to 3, 5, 1.
            ssds.Sort((x, y) => { return SevenDayComparison(x, y, achieve); });

            // The loop runs to the larger of the two counts. Spare rows are hidden, and missing
            // rows are cloned from items[0] and kept for later use.
            for (int i = 0; i < ssds.Count || i < items.Count; i++)
            {
                if (i >= ssds.Count)
                {
                    items[i].SetActive(false);
                }
                else
                {
                    SysSevenDayVo ssd = ssds[i];
                    GiftSevenDayItem item = null;
                    if (i < items.Count)
                    {
                        item = items[i];
                    }
                    else
                    {
                        item = items[0].Clone(itemsGrid.gameObject);
                        items.Add(item);
                    }
                    // On days past openDays the rows are shown with isShow, so no claim button is
                    // offered.
                    if (Info.openDays < curDay)
                    {
                        item.SetData(ssd, achieve, true);
                    }
                    else
                    {
                        item.SetData(ssd, achieve);
                    }
                    item.SetActive(true);
                }
            }
            itemsGrid.Reposition();
        }

        private int SevenDayComparison(SysSevenDayVo x, SysSevenDayVo y, PCustomDataType.PAchieve achieve)
        {
            int com = achieve.doneList.Contains(x.id).CompareTo(achieve.doneList.Contains(y.id));
            return com == 0 ? x.condition.CompareTo(y.condition) : com;
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<GiftSevenDayMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GiftSevenDayMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
        }

        private void DataUpdatedWithParam(object sender, int code, object param)
        {
            // Code 1 covers task progress and code 2 covers the daily-reward strip.
            if (code == 1)
            {
                UpdateLefthhhd();
                UpdateSevenDayShow();
                AutoJump();
            }
            else if (code == 2)
            {
                DailyRewards();
            }
        }

        private void DailyRewards()
        {
            for (int i = 0; i < dailyRewards.Count; i++)
            {
                DailyRewardItem item = dailyRewards[i];
                // Slot i maps to day i+1, which is also the SysSevenDayRewardVo id.
                uint day = (uint)i + 1;
                SysSevenDayRewardVo vo = BaseDataMgr.instance.GetDataById<SysSevenDayRewardVo>(day);
                PCustomDataType.PSevenDayDailyReward achieve = Info.dailyReward.Find(p => { return p.day == day; });
                item.SetData(vo, achieve);
                SetRewardEffect(item.itemContainer, vo, achieve, item.name);
            }
        }

        private void SetRewardEffect(ItemContainer ic, SysSevenDayRewardVo vo, PCustomDataType.PSevenDayDailyReward pdd, string title)
        {
            if (ic == null)
                return;
            // State 1 is claimable and gets the effect and a claim click. State 0 is grayed. Any
            // other state shows neither, and clicks open the tips popup.
            bool showEffect = pdd.state == 1;
            ic.IsGray = (pdd.state == 0);
            // An effect already attached under the name r_effect is reused, so repeated refreshes
            // only toggle it.
            GameObject eff = NGUITools.FindChild(ic.gameObject, "r_effect");
            if (eff != null)
            {
                eff.SetActive(showEffect);
            }
            else if (showEffect)
            {

                string url = UrlUtils.GetUIEffectUrl("30054");
                // The load is asynchronous. The callback exits if the view has closed meanwhile,
                // and it looks for r_effect again in case an earlier load for the same slot
                // already attached one.
                AssetManager.Instance.LoadAsset<GameObject>(url, (prefab) =>
                {
                    if (!IsOpened)
                        return;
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
                        // Setting transform.parent keeps the world scale, so the prefab's own
                        // local scale is saved first and restored after reparenting.
                        Vector3 scale = eff.transform.localScale;
                        eff.transform.parent = ic.transform;
                        eff.transform.localPosition = Vector3.zero;
                        eff.transform.localScale = scale;
                        eff.transform.localEulerAngles = Vector3.zero;
                        eff.SetActive(true);
                        eff.name = "r_effect";
                    }
                }, null, true, true);
            }

            // The click handler is replaced on each refresh and captures this slot's record and
            // entry.
            if (showEffect)
            {
                ic.onClick = (GameObject o) =>
                {
                    Singleton<GiftSevenDayControl>.Instance.GetDailyReward(pdd.day);
                };
            }
            else
            {
                ic.onClick = (GameObject e) =>
                {
                    Singleton<GiftSevenDayTipsView>.Instance.OpenView(vo, ic.gameObject, title);
                };
            }
        }

        private void UpdateLefthhhd()
        {
            foreach (UIToggle item in leftToggle)
            {
                // A day's dot shows only when the day is open and one of its records has a
                // non-empty doList.
                uint index = uint.Parse(item.name);
                UISprite hhhd = NGUITools.FindInChild<UISprite>(item.gameObject, "hhhd");
                if (index > Info.openDays)
                {
                    NGUITools.SetActive(hhhd, false);
                }
                else
                {
                    NGUITools.SetActive(hhhd, Info.list.FindIndex((p) => { return p.type == index && p.doList.Count > 0; }) >= 0);
                }
            }

            // Tab dots check the records of curDay, one per subtype in hhhds.
            foreach (var item in hhhds)
            {
                uint index = uint.Parse(item.Key.ToString());
                PCustomDataType.PAchieve achieve = Info.list.Find(p => { return p.type == curDay && p.subtype == index && p.doList.Count > 0; });
                item.Value.SetActive(achieve != null && achieve.type <= Info.openDays);
            }
        }

        private void UpdateInfo()
        {
            Info = Singleton<GiftSevenDayMode>.Instance.Info;

            GameObject group = FindChild("left/panel/grid");
            foreach (UIToggle item in leftToggle)
            {
                uint index = uint.Parse(item.name);
                UILabel lab = NGUITools.FindInChild<UILabel>(item.gameObject, "label");
                // Locked days get the disable overlay and lose their collider. If such a toggle
                // still becomes active, it shows a message and switches back to curTog, the last
                // opened day chosen.
                if (index > Info.openDays)
                {
                    NGUITools.FindChild(item.gameObject, "disable").SetActive(true);
                    item.GetComponent<BoxCollider>().enabled = false;
                    item.onStateChange = (bool s) =>
                    {
                        lab.color = new Color(0.243137255f, 0.231372549f, 0.223529412f);
                        if (s)
                        {
                            MessageManager.Show(lab.text + LanguageManager.GetWord("GiftSevenDayView_100"), MessageManager.ShowType.NORMAL);
                            if (curTog != null)
                            {
                                curTog.value = true;
                            }
                        }
                    };
                }
                else
                {
                    NGUITools.FindChild(item.gameObject, "disable").SetActive(false);
                    item.GetComponent<BoxCollider>().enabled = true;
                    item.onStateChange = (bool s) =>
                    {
                        if (s)
                        {
                            // curTog remembers the last open day the user selected, so a locked
                            // toggle can switch back to it.
                            curTog = UIToggle.current;
                            OnLeftChange(index); ;
                        }
                    };
                }
            }
        }

        private UIToggle curTog;
        private void OnLeftChange(uint day)
        {
            // Choosing the current day again does nothing, so the open tab is kept.
            if (day != curDay)
            {
                hhhds.Clear();
                Dictionary<uint, string> ts = new Dictionary<uint, string>();
                // Maps each subtype of the day to its display name. When several entries share a
                // subtype, the last one's name wins.
                List<SysSevenDayVo> sDays = sDayVos.FindAll(d => { return d.type == day; });
                foreach (SysSevenDayVo sday in sDays)
                {
                    ts[sday.subtype] = sday.name;
                }

                // Every tab is hidden, then one tab is shown per subtype. Missing tabs are cloned
                // from type/1 and named after the subtype.
                UIGrid types = FindInChild<UIGrid>("type");
                foreach (Transform child in types.transform)
                {
                    child.gameObject.SetActive(false);
                }

                GameObject deafultType = FindChild("type/1");
                foreach (uint key in ts.Keys)
                {
                    GameObject go = NGUITools.FindChild(types.gameObject, key.ToString());
                    if (go == null)
                    {
                        go = NGUITools.AddChild(types.gameObject, deafultType);
                        go.name = key.ToString();
                    }
                    hhhds[key] = NGUITools.FindChild(go, "hhhd");
                    hhhds[key].SetActive(false);
                    go.SetActive(true);
                    UILabel labname = NGUITools.FindInChild<UILabel>(go, "label");
                    UILabel labhightname = NGUITools.FindInChild<UILabel>(go, "hightlight/label");

                    labhightname.text = ts[key];
                    labname.text = ts[key];

                    UIToggle toggle = go.GetComponent<UIToggle>();
                    uint index = key;
                    toggle.onStateChange = (bool s) =>
                    {
                        if (s)
                        {
                            OnTypeChange(index); ;
                        }
                    };
                };

                // curDay must be set before UpdateSevenDayShow and UpdateLefthhhd, which both read
                // it.
                curDay = day;
                types.Reposition();
                UpdateSevenDayShow();
                UpdateLefthhhd();

                // A tab that has claimable tasks is selected if the day is open. Otherwise type/1
                // is selected. Setting the toggle's value fires its handler, which calls
                // OnTypeChange.
                foreach (var item in hhhds)
                {
                    uint index = uint.Parse(item.Key.ToString());
                    PCustomDataType.PAchieve achieve = Info.list.Find(p => { return p.type == curDay && p.subtype == index && p.doList.Count > 0; });
                    if (achieve != null && achieve.type <= Info.openDays)
                    {
                        item.Value.transform.parent.GetComponent<UIToggle>().value = true;
                        return;
                    }
                }
                deafultType.GetComponent<UIToggle>().value = true;
            }
        }

        /// <summary>
        /// On later updates, AutoJump first looks in the current day for a type tab with claimable
        /// tasks. It then selects the first open day in toggle order that has claimable tasks. When
        /// called on open with none found, it falls back to the first day toggle.
        /// </summary>
        private void AutoJump(bool isopenview = false)
        {
            if (!isopenview)
            {
                foreach (var item in hhhds)
                {
                    uint index = uint.Parse(item.Key.ToString());
                    PCustomDataType.PAchieve achieve = Info.list.Find(p => { return p.type == curDay && p.subtype == index && p.doList.Count > 0; });
                    if (achieve != null && achieve.type <= Info.openDays)
                    {
                        item.Value.transform.parent.GetComponent<UIToggle>().value = true;
                        return;
                    }
                }
            }
            foreach (UIToggle item in leftToggle)
            {
                uint index = uint.Parse(item.name);
                if (index > Info.openDays)
                {
                    continue;
                }
                bool hasMsg = Info.list.FindIndex((p) => { return p.type == index && p.doList.Count > 0; }) >= 0;
                if (hasMsg)
                {
                    item.value = true;
                    return;
                }
            }

            if (isopenview)
            {
                leftToggle[0].value = true;
            }
        }
    }
}
