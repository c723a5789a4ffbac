/*
 * Drives the tower-selection panel. Ten group toggles and five floor toggles pick a level numbered
 * group*10+floor. That number is compared with DevilsTowerMode's progress (newLevel, maxLevel,
 * newGroup, newFloor) to lock or unlock entry. Each toggle change refreshes the attempts text, the
 * reward preview and the fight-power comparison from the DevilsTowerList entry that matches the
 * selection; a group change also redraws the floor icons. A countdown slider measures time from
 * the mode's serverTime, and mode code 1 makes the view jump to the newest group and floor and
 * redraw everything. UpdateTimesLeft assigns vo, which SetMagicValue reads, so it has to run
 * first.
 */
using System;
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using Proto;
using UnityEngine;
using com.game.module.map;
using Assets.Scripts.com.game.utils;
using com.game.module.SystemData;
using com.game.utils;
using com.game.module.effect;
using com.game.consts;
using com.game.vo;
using com.game.Public.Message;
using Assets.Scripts.com.game.vo;
using Assets.Scripts.com.game.consts;

namespace Assets.Scripts.com.game.module.DevilsTower
{
    public class DevilsTowerView : BaseView<DevilsTowerView>
    {
        public override string url
        {
            get { return "UI/DevilsTower/DevilsTowerView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        private Button btn_exit;
        private Button btn_enter;
        /// <summary>
        /// Group toggles indexed 0..9. Init binds index i to child "grid/i", and the toggle's name
        /// parsed plus one gives the 1-based group.
        /// </summary>
        private UIToggle[] tog_group = new UIToggle[10];
        /// <summary>
        /// Floor toggles indexed 0..4, bound to children named "0".."4". A name plus one gives the
        /// 1-based floor.
        /// </summary>
        private UIToggle[] tog_floor = new UIToggle[5];
        private UIGrid grid_rewards;
        private UILabel lab_recScore;
        private UILabel lab_curScore;
        private UILabel lab_timesLeft;
        private UILabel lab_timesCount;

        private GameObject score;
        private GameObject group;
        private GameObject floor;
        private GameObject reward;
        private GameObject timesLeft;

        private GameObject timesCount;
        /// <summary>
        /// Pool of reward slots reused across selections. It only grows; slots beyond the current
        /// item count are hidden.
        /// </summary>
        private List<ItemContainer> rewardList;
        UILabel lab_downTime;
        UISlider slider;

        /// <summary>
        /// Both selections are 1-based and start at group 1, floor 1.
        /// </summary>
        private uint selectedGroup = 1;
        public uint SelectedGroup
        {
            get { return selectedGroup; }
        }
        private uint selectedFloor = 1;
        public uint SelectedFloor
        {
            get { return selectedFloor; }
        }
        /// <summary>
        /// Encodes the selection as one level number, e.g. group 2 floor 3 gives 23, on the same
        /// scale as the mode's newLevel and maxLevel.
        /// </summary>
        private uint selectedLevel
        {
            get { return selectedFloor + selectedGroup * 10; }
        }
        /// <summary>
        /// Looks up the map of the selected tower entry. A matching entry must exist in
        /// DevilsTowerList, since its map field is read without a check.
        /// </summary>
        private int mapId
        {
            get
            {
                var dt =
                    Singleton<DevilsTowerMode>.Instance.DevilsTowerList.Find(
                        o =>
                        o.group == selectedGroup && o.floor == selectedFloor);
                return dt.map;
            }
        }
        /// <summary>
        /// Any level up to and including the newest one reached may be entered, e.g. newLevel 23
        /// allows 11 and 23 but not 24.
        /// </summary>
        private bool isEnterAvailable
        {
            get
            {
                return selectedLevel <= Singleton<DevilsTowerMode>.Instance.newLevel;
            }
        }
        /// <summary>
        /// Config entry 1026, whose num array length minus one sets the countdown span in hours.
        /// </summary>
        private SysMiscClient miscClient = BaseDataMgr.instance.GetDataById<SysMiscClient>(1026);
        /// <summary>
        /// Captured once at construction. Update compares against it to hold off the countdown for
        /// the first second.
        /// </summary>
        private float time = Time.time;
        /// <summary>
        /// Set once the countdown has expired, so Update stops refreshing it.
        /// </summary>
        private bool over = false;
        /// <summary>
        /// Map data of the selected level, assigned in UpdateTimesLeft and read by SetMagicValue.
        /// </summary>
        private SysMapVo vo;
        protected override void Init()
        {
            lab_downTime = this.FindInChild<UILabel>("slider/tips");
            slider = FindInChild<UISlider>("slider");
            rewardList = new List<ItemContainer>();

            score = FindChild("top/score");
            group = FindChild("right/group");
            floor = FindChild("bottom/floor");
            reward = FindChild("bottom/reward");
            timesLeft = FindChild("bottom/timesLeft");
            timesCount = timesLeft.FindChild("timesCount");

            grid_rewards = reward.FindInChild<UIGrid>(null);

            btn_exit = FindInChild<Button>("btn_close");
            btn_enter = FindInChild<Button>("bottom/btn_enter");
            btn_exit.onClick = OnExit;
            btn_enter.onClick = OnEnter;

            var tu1 = FindChild("bg/tu_1");
            GameUtils.AdaptGameObject(tu1);

            for (int i = 0; i < tog_group.Length; i++)
            {
                tog_group[i] = group.FindInChild<UIToggle>("grid/" + (i));
                tog_group[i].onStateChange = OnGroupStateChange;
            }
            for (int i = 0; i < tog_floor.Length; i++)
            {
                tog_floor[i] = floor.FindInChild<UIToggle>((i).ToString());
                tog_floor[i].onStateChange = OnFloorStateChange;
            }

            lab_recScore = score.FindInChild<UILabel>("rec_score");
            lab_curScore = score.FindInChild<UILabel>("cur_score");
            lab_timesLeft = timesLeft.FindInChild<UILabel>("timesLeft");
            lab_timesCount = timesLeft.FindInChild<UILabel>("timesCount");

            //set up all group names
            for (int i = 0; i < tog_group.Length; i++)
            {
                // Each group's name comes from the first list entry of group i+1. Both the
                // highlighted and the background label get it, so the name reads the same in
                // either toggle state.
                var item =
                    Singleton<DevilsTowerMode>.Instance.DevilsTowerList.Find(
                        o => o.group == (i + 1));

                var lab_ =
                    NGUITools.FindInChild<UILabel>(
                        tog_group[i].gameObject, "hightlight/label");
                lab_.text = item.group_name;

                lab_ =
                   NGUITools.FindInChild<UILabel>(
                       tog_group[i].gameObject, "background/label");
                lab_.text = item.group_name;
            }
        }

        /// <summary>
        /// Opens the panel only if the feature tied to UIGuideID passes the open-level check;
        /// otherwise nothing happens.
        /// </summary>
        public void OpenView(int UIGuideID)
        {
            if (!OpenLevelLimitManager.CheckOpenState(UIGuideID, true))
            {
                return;
            }

            base.OpenView();
        }

        void OnExit(GameObject go)
        {
            CloseView();
        }

        void OnEnter(GameObject go)
        {
            // Entry is blocked below the map's required level, with a message naming that level.
            // Otherwise the panel closes before the scene change starts.
            SysMapVo map = BaseDataMgr.instance.GetMapVo((uint)mapId);
            if (!(MeVo.instance.Level >= map.lvl))
            {
                MessageManager.Show("达到" + map.lvl.ToString() + "级开启", MessageManager.ShowType.NORMAL);
                return;
            }
            CloseView();
            Singleton<MapMode>.Instance.changeScene((uint)mapId);
        }

        void OnGroupStateChange(bool state)
        {
            if (state)
            {
                // Toggle "grid/0" yields group 1. Only the toggle that turns on does any work, so
                // the paired off event is ignored.
                selectedGroup = uint.Parse(UIToggle.current.name) + 1;

                btn_enter.isEnabled = isEnterAvailable;
                // A locked group is still selected and redrawn. The message names the required
                // level and asks for the previous stage to be cleared.
                if (!isEnterAvailable)
                {
                    SysMapVo map = BaseDataMgr.instance.GetMapVo((uint)mapId);
                    MessageManager.Show("达到" + map.lvl.ToString() + "级且通关前一关卡开启", MessageManager.ShowType.NORMAL);
                }

                this.UpdateTimesLeft();

                this.UpdatePossibleReward();

                this.UpdateScore();

                // Only a group change redraws floor icons, because each floor's lock state and
                // name depend on the group.
                this.UpdateFloorIcon();
            }
        }

        public override void Update()
        {
            // time is not reset in the shown code. Once a second has passed since construction,
            // this refreshes the countdown every frame until over is set.
            if (!over && Time.time - time >= 1)
            {
                SetMagicValue();
            }
        }
        void OnFloorStateChange(bool state)
        {
            if (state)
            {
                // Floor toggle "0" yields floor 1.
                selectedFloor = uint.Parse(UIToggle.current.name) + 1;

                btn_enter.isEnabled = isEnterAvailable;

                this.UpdateTimesLeft();

                this.UpdatePossibleReward();

                this.UpdateScore();
            }
        }

        void UpdateScore()
        {
            // Shows the player's own fight power next to the power recommended by the selected
            // entry.
            lab_curScore.text = MeVo.instance.FightPoint.ToString();

            var DT =
                        Singleton<DevilsTowerMode>.Instance.DevilsTowerList.Find(
                            o =>
                            o.group == selectedGroup && o.floor == selectedFloor);
            lab_recScore.text = DT.power.ToString();
        }

        void UpdateGroupIcon()
        {
            uint newGroup = Singleton<DevilsTowerMode>.Instance.newGroup;
            for (int i = 0; i < tog_group.Length; i++)
            {
                GameObject item = group.FindChild("grid/" + i);

                // i is 0-based, so with newGroup 3, indices 0..2 are unlocked and 3..9 show the
                // lock and fade to 40% alpha.
                if (i >= newGroup) //未解锁的组显示锁并变暗
                {
                    item.FindChild("suo").SetActive(true);
                    item.FindInChild<UISprite>("background").alpha = 0.4f;
                }
                else
                {
                    item.FindChild("suo").SetActive(false);
                    item.FindInChild<UISprite>("background").alpha = 1;
                }
            }
        }

        void UpdateFloorIcon()
        {
            uint level = Singleton<DevilsTowerMode>.Instance.newLevel;

            for (int i = 0; i < tog_floor.Length; i++)
            {
                // Level number for floor i+1 in the selected group, e.g. group 1 and i 0 give 11.
                // Floors above newLevel show the lock.
                int lv = i + (int)(selectedGroup * 10) + 1;
                floor.FindChild(i + "/suo").SetActive(lv > level);

                // The new marker sits only on the newest level. It shows only while the tower is
                // not at its maximum and the newest floor is not maxFloor.
                floor.FindChild(i + "/new").SetActive(
                    (lv == level) && (!Singleton<DevilsTowerMode>.Instance.isMaxLevel) && (!(Singleton<DevilsTowerMode>.Instance.newFloor == Singleton<DevilsTowerMode>.Instance.maxFloor)));

                var DT =
                        Singleton<DevilsTowerMode>.Instance.DevilsTowerList.Find(
                            o =>
                            o.group == selectedGroup && o.floor == (i+1));
                var lab_ =
                    NGUITools.FindInChild<UILabel>(
                        floor, i + "/level");
                lab_.text = DT.floor_name;
            }
        }

        void UpdateTimesLeft()
        {
            // Refreshes vo for the current selection before the branches below, since
            // SetMagicValue depends on it.
            vo = BaseDataMgr.instance.GetDataById<SysMapVo>((uint)mapId);

            // Branches in order: levels up to maxLevel show daily attempts, then a player-level
            // requirement, then the free first clear of the newest level. Anything else reads as
            // locked.
            if (selectedLevel <= Singleton<DevilsTowerMode>.Instance.maxLevel)
            {
                lab_timesLeft.text = "今日剩余次数";
                lab_timesCount.text = Singleton<DevilsTowerMode>.Instance.timesLeft + "/" +
                    Singleton<DevilsTowerMode>.Instance.maxTimes;
                timesCount.SetActive(true);
            }
            else if (this.vo.lvl > MeVo.instance.Level)
            {
                lab_timesLeft.text = vo.lvl + "级开启";
                timesCount.SetActive(false);
            }
            else if ((selectedLevel == Singleton<DevilsTowerMode>.Instance.newLevel) && !Singleton<DevilsTowerMode>.Instance.isMaxLevel)
            {
                lab_timesLeft.text = "首次通关免次数";
                timesCount.SetActive(false);
            }
            else
            {
                lab_timesLeft.text = "未解锁";
                timesCount.SetActive(false);
            }
        }

        void UpdatePossibleReward()
        {
            SysDemonTower model =
                Singleton<DevilsTowerMode>.Instance.DevilsTowerList.Find(o =>
                    o.group == selectedGroup && o.floor == selectedFloor);

            List<uint> items = new List<uint>();
            int start = 0;
            int end = 0;
            // First-clear rewards are listed only for the newest level or beyond, and only while
            // the tower is not maxed.
            if ((selectedLevel >= Singleton<DevilsTowerMode>.Instance.newLevel) &&
                (!Singleton<DevilsTowerMode>.Instance.isMaxLevel))
            {
                uint[] raw1 = model.show_reward_first;

                for (int i = 0; i < raw1.Length; ++i)
                {
                    int id = (int)raw1[i];

                    // Odd equipment ids are shifted by sex minus one, so a sex value of 2 turns id
                    // 101 into 102. Even ids are kept.
                    if (GoodsConst.IsEquip(raw1[i]) && (raw1[i] % 2 != 0))
                    {
                        id += (MeVo.instance.sex - 1);
                    }

                    items.Add((uint)id);
                }
            }

            // Items fall into three ranges: [0, start) first-clear, [start, end] guaranteed, then
            // ordinary. For example, 2 first-clear and 3 guaranteed items give start 2 and end 4.
            // With no guaranteed items, end is start minus one and the middle range is empty.
            start = items.Count;

            items.AddRange(model.show_reward_must);

            end = items.Count - 1;

            items.AddRange(model.show_reward);

            // Creates slots named by their index until there is one per item.
            while (rewardList.Count < items.Count)
            {
                GameObject item = reward.AddMissingChild(rewardList.Count);
                ItemContainer container = item.AddMissingComponent<ItemContainer>().initContainer();
                rewardList.Add(container);
            }

            for (int j = items.Count; j < rewardList.Count; ++j)
            {
                rewardList[j].gameObject.SetActive(false);
            }

            for (int k = 0; k < items.Count; ++k)
            {
                rewardList[k].gameObject.SetActive(true);
                rewardList[k].SetItem(items[k], 1, true);

                // First-clear slots get the mall_12 badge, guaranteed ones mall_11, and ordinary
                // ones no badge.
                UISprite mail = rewardList[k].FindInChild<UISprite>("mall");
                if (k < start)
                {
                    mail.SetActive(true);
                    mail.spriteName = "mall_12";
                }
                else if (k >= start && k <= end)
                {
                    mail.SetActive(true);
                    mail.spriteName = "mall_11";
                }
                else
                    mail.SetActive(false);
            }

            // Repositions after slots are shown or hidden, so the layout follows the new set of
            // visible slots.
            grid_rewards.Reposition();
        }

        void SetMagicValue()
        {
            // A serverTime of 0 means there is no start time yet, so the countdown is left as it
            // is.
            if (Singleton<DevilsTowerMode>.Instance.serverTime == 0)
            {
                return;
            }
            // Seconds elapsed since the mode's serverTime.
            var time = ((uint)ServerTime.Instance.Timestamp - Singleton<DevilsTowerMode>.Instance.serverTime);
            uint downLimit = 0;
            // The loop breaks after the first entry, so only vo.power[0] is read. downLimit takes
            // its hour value while fewer hours have elapsed; otherwise it stays 0 and the check
            // below ends the countdown.
            for (int i = 0; i < vo.power.Length; i++)
            {
                if (vo.power[i][0] * 3600 > time)
                {
                    downLimit = vo.power[i][0];
                }
                break;
            }
            if (time >= downLimit * 3600)
            {
                over = true;
                slider.SetActive(false);
                return;
            }
            // The slider shows the fraction of the span still left. With num.Length 5 the span is
            // 4 hours, and after 3600 seconds the value is (14400 - 3600) / 4 / 3600 = 0.75.
            slider.value = (((miscClient.num.Length - 1) * 3600f - time) / (miscClient.num.Length - 1)) / 3600f;

            // The label shows the same remaining seconds, formatted as hh:mm:ss.
            lab_downTime.text = TimeUtil.GetTimeHhmmss2((int)((miscClient.num.Length - 1) * 3600f - time)) + "后魔气耗尽，怪物实力将被削弱至最低";
        }

        /// <summary>
        /// Draws the countdown as soon as the panel opens, rather than waiting for Update.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            SetMagicValue();
        }

        public override void RegisterUpdateHandler()
        {
            // Paired with CancelUpdateHandler, so the view only receives mode events between
            // registration and cancellation.
            Singleton<DevilsTowerMode>.Instance.dataUpdated += this.DataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<DevilsTowerMode>.Instance.dataUpdated -= this.DataUpdatedWithParam;
        }


        private void DataUpdatedWithParam(object sender, int code)
        {
            // Only code 1 triggers the jump to the newest progress; other codes are ignored.
            if (code != 1)
            {
                return;
            }

            // The selection is set before the toggle, and newGroup and newFloor are 1-based, so
            // tog index newGroup - 1 matches the group.
            selectedGroup = Singleton<DevilsTowerMode>.Instance.newGroup;
            tog_group[selectedGroup - 1].value = true;
            UpdateGroupIcon();

            selectedFloor = Singleton<DevilsTowerMode>.Instance.newFloor;
            tog_floor[selectedFloor - 1].value = true;
            UpdateFloorIcon();

            UpdateScore();

            UpdateTimesLeft();

            // UpdateTimesLeft above has already refreshed vo for the new selection, so the
            // countdown recomputes against it.
            SetMagicValue();
        }
    }
}
