/*
 * Shows the team-dungeon selection panel, with one toggle per map in
 * DungeonTeamMode.DungeonTeamDic, three difficulty toggles, and details, rewards and remaining
 * attempts for the chosen pair. Init binds the buttons and toggles. HandleAfterOpenView asks for
 * attempt data; a later dataUpdated event with code 1 scrolls to the latest unlocked map, selects
 * it and refreshes every tile and the detail pane. Toggle callbacks store selectedMap and the
 * 1-based selectedDiff, which copyId, UpdateMap and UpdateDetailedInfo use to read
 * DungeonTeamDic[map][diff - 1]. UpdateDetailedInfo sets selectVo, the entry that the enter,
 * team-up and match buttons act on.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using PCustomDataType;
using com.game;
using com.game.module.test;
using com.game.vo;
using com.game.manager;
using com.game.sound;
using com.game.consts;
using com.game.data;
using Proto;
using com.game.Public.Message;
using com.game.Public.Confirm;
using Assets.Scripts.com.game.module.DungeonTeam;
using com.game.module.Team;
using Assets.Scripts.com.game.module.BloodTask;
using Com.Game.Module.TeamCopy;

namespace Assets.Scripts.com.game.module.DungeonTeam
{
    public class DungeonTeamView : BaseView<DungeonTeamView>
    {
        private Button btn_teamUp; // 组队按钮
        private Button btn_enter; // 进入按钮
        private Button btn_match; // 匹配按钮

        private UIGrid grid_rewards;

        private UISlider sld_time;
        private UILabel lab_name; // 副本名称
        private UILabel lab_desc; // 副本描述

        private UILabel lab_recScore;  // 推荐战力
        private UILabel lab_myScore;  // 自身战力
        private UILabel lab_teamLimit;  // 组队人数限制
        private UILabel lab_timesLeft;  // 剩余


        /// <summary>
        /// Filled by Init in child order, so list position i is meant to match map index i.
        /// </summary>
        private List<UIToggle> tog_maps = new List<UIToggle>();
        private UIToggle[] tog_diff = new UIToggle[3];

        private UILabel lab_title;
        private UILabel lab_time;

        /// <summary>
        /// Index into DungeonTeamDic; also the position of the map's toggle in tog_maps.
        /// </summary>
        private int selectedMap;
        /// <summary>
        /// Difficulty is 1-based, so the entry list is always read at selectedDiff - 1.
        /// </summary>
        private int selectedDiff = 1;
        private float time = -1f;
        private float totalTime = -1f;
        /// <summary>
        /// Set only by UpdateDetailedInfo; the button handlers dereference it, so a detail refresh
        /// must run before they are used.
        /// </summary>
        private SysDungeonTeam selectVo;

        private UIScrollView scrollView;

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public int SelectedMap
        {
            get { return selectedMap; }
        }

        public int SelectedDiff
        {
            get { return selectedDiff; }
        }

        private uint copyId
        {
            // Uses list position, not the entry's diff field: map 2 with difficulty 3 reads
            // DungeonTeamDic[2][2].map.
            get { return Singleton<DungeonTeamMode>.Instance.DungeonTeamDic[selectedMap][SelectedDiff - 1].map; }
        }

        private int teamLimit
        {
            get
            {
                // Minimum team size comes from the map config of copyId, so it follows the current
                // map and difficulty.
                SysMapVo vo = BaseDataMgr.instance.GetMapVo(copyId);
                return vo.team_num_min;
            }
        }

        public override int panelID
        {
            get { return 62; }
        }

        /// <summary>
        /// Binds each map tile found at "maps/grid/&lt;i&gt;" for every DungeonTeamDic key, then
        /// the label fields and the difficulty toggles "diff/0" to "diff/2".
        /// </summary>
        protected override void Init()
        {
            btn_teamUp = FindInChild<Button>("btn_teamUp");
            btn_enter = FindInChild<Button>("btn_enter");
            btn_match = FindInChild<Button>("btn_match");

            btn_teamUp.onClick = OnTeamUp;
            btn_enter.onClick = OnEnter;
            btn_match.onClick = OnMatch;

            for (int i = 0; i < Singleton<DungeonTeamMode>.Instance.DungeonTeamDic.Keys.Count; i++)
            {
                GameObject item = FindChild("maps/grid/" + i);
                // The Contains check stops the same toggle being added twice; tog_maps[i] below
                // still assumes list position equals the child index.
                if (!tog_maps.Contains(item.FindInChild<UIToggle>()))
                    tog_maps.Add(item.FindInChild<UIToggle>());
                tog_maps[i].onStateChange = OnMapStateChange;
                // A tile's name and background always come from the first entry of that map,
                // whatever difficulty is selected.
                SysDungeonTeam vo = Singleton<DungeonTeamMode>.Instance.DungeonTeamDic[i][0];
                item.FindInChild<UILabel>("name").text = vo.name;

                item.FindInChild<UITextureLoader>("background")
                .Load(Singleton<DungeonTeamMode>.Instance.GetTextureUrl(vo.texture));
                // The lock sprite starts gray; whether it shows is decided later by UpdateMap.
                item.FindInChild<UISprite>("suo").IsGray = true;
            }

            scrollView = FindInChild<UIScrollView>("maps");

            lab_name = FindInChild<UILabel>("name");
            lab_desc = FindInChild<UILabel>("desc");

            lab_recScore = FindInChild<UILabel>("recScore");
            lab_myScore = FindInChild<UILabel>("myScore");
            lab_teamLimit = FindInChild<UILabel>("teamLimit");
            lab_timesLeft = FindInChild<UILabel>("timesLeft");


            for (int i = 0; i < tog_diff.Length; i++)
            {
                tog_diff[i] = FindInChild<UIToggle>("diff/" + i);
                tog_diff[i].onStateChange = OnDiffcultyStateChange;
            }
        }
        /// <summary>
        /// The guide id is ignored, and the view opens as usual.
        /// </summary>
        public void OpenView(int UIGuideID)
        {
            OpenView();
        }
        public override void Clear()
        {
            // Emptying the list lets the next Init rebuild it from the current children.
            tog_maps.Clear();
        }

        #region 按钮事件
        void OnTeamUp(GameObject go)
        {
            Singleton<TeamSelectView>.Instance.OpenView(true, selectVo.map);
        }

        void OnMatch(GameObject go)
        {
            // A full team cannot start matching; the map id is stored on TeamCopyMode before Match
            // is called.
            if (Singleton<TeamMode>.Instance.IsTeamFull())
            {
                MessageManager.Show("队伍已满");
                return;
            }
            Singleton<TeamCopyMode>.Instance.mapId = selectVo.map;
            Singleton<TeamCopyMode>.Instance.Match(selectVo.map);
        }

        void OnEnter(GameObject go)
        {
            // Checks run in order: player level, having a team, member count against teamLimit,
            // then leader or DungeonTeamMode.isCaptain. Only the first failing check shows its
            // message.
            if (MeVo.instance.Level < selectVo.lvl)
            {
                MessageManager.Show("等级不足");
                return;
            }
            if (Singleton<TeamMode>.Instance.MyTeamInfo == null)
            {
                MessageManager.Show(string.Format(LanguageManager.GetWord("DungeonTeamView_400")));
            }
            else if (Singleton<TeamMode>.Instance.MyTeamInfo.list.Count < teamLimit)
            {
                MessageManager.Show(string.Format(LanguageManager.GetWord("DungeonTeamView_500")));
            }
            else if (!Singleton<TeamMode>.Instance.IsLeader() && !Singleton<DungeonTeamMode>.Instance.isCaptain)
            {
                MessageManager.Show(string.Format(LanguageManager.GetWord("DungeonTeamView_300")));
            }
            else if (Singleton<TeamMode>.Instance.IsLeader())
            {
                // A leader whose team has exactly three members with id not above 1000000000 gets
                // the local confirm view. Any other team composition sends an accept (1) straight
                // to the server.
                if (Singleton<TeamMode>.Instance.MyTeamInfo.list.FindAll((o) => o.id <= 1000000000ul).Count == 3)
                {
                    Singleton<DungeonTeamConfirmView>.Instance.OpenView(selectVo.map);
                }
                else
                {
                    Singleton<TeamConfirmControl>.Instance.SendConfirmMsg(selectVo.map, 1);
                }
            }
            else if (Singleton<DungeonTeamMode>.Instance.isCaptain)
            {
                // A captain who is not the team leader skips the confirm view and accepts
                // directly.
                Singleton<TeamConfirmControl>.Instance.SendConfirmMsg(selectVo.map, 1);
            }
            else if (Singleton<TeamCopyMode>.Instance.isMatching)
            {
                MessageManager.Show(string.Format(LanguageManager.GetWord("DungeonTeamView_600")));
            }
        }

        void OnMapStateChange(bool state)
        {
            if (state)
            {
                // The toggle's GameObject name is its map index, e.g. "3" selects map 3;
                // difficulty goes back to the first toggle before details refresh.
                selectedMap = int.Parse(UIToggle.current.name);
                tog_diff[0].value = true;
                UpdateDetailedInfo();
            }
        }

        void OnDiffcultyStateChange(bool state)
        {
            if (state)
            {
                // Toggle names "0" to "2" map to difficulty 1 to 3, e.g. "2" gives selectedDiff 3
                // and entry index 2.
                selectedDiff = int.Parse(UIToggle.current.name) + 1;
                // Only the selected map's tile changes, because lock state and level depend on the
                // chosen difficulty's entry.
                UpdateMap(SelectedMap);
                UpdateDetailedInfo();
            }
        }
        #endregion

        private void UpdateMap(int mapIndex)
        {
            GameObject go = tog_maps[mapIndex].gameObject;
            SysDungeonTeam vo = Singleton<DungeonTeamMode>.Instance.DungeonTeamDic[mapIndex][selectedDiff - 1];

            // A tile is locked while the player's level is below the entry's lvl: the lock icon
            // shows and the background turns gray.
            bool lockLev = MeVo.instance.Level < vo.lvl;
            go.FindChild("suo").SetActive(lockLev);
            go.FindInChild<UITexture>("background").IsGray = lockLev;
            go.FindInChild<UILabel>("level").text = "LV." + vo.lvl;
        }

        private void UpdateDetailedInfo()
        {
            // Reads the same entry as copyId and caches it in selectVo for the button handlers.
            SysDungeonTeam vo = Singleton<DungeonTeamMode>.Instance.DungeonTeamDic[SelectedMap][selectedDiff - 1];
            selectVo = vo;

            // 更新副本名称
            lab_name.text = vo.name;
            // 更新描述
            lab_desc.text = vo.desc;
            // 更新推荐战力
            lab_recScore.text = vo.power.ToString();
            // Green when the recommended power is at most the player's FightPoint, else red; power
            // 5000 against FightPoint 4800 shows red.
            lab_recScore.color = (ulong)vo.power <= MeVo.instance.FightPoint ? ColorConst.GREEN1_COLOR : ColorConst.RED1_COLOR;
            // 更新自身战力
            lab_myScore.text = MeVo.instance.FightPoint.ToString();
            // 更新组队限制
            lab_teamLimit.text = string.Format(LanguageManager.GetWord("CopyDetailView.teamLimit"), teamLimit);
            // 更新剩余次数
            if (Singleton<DungeonTeamMode>.Instance.TimesLeftList.Count > SelectedMap)
            {
                // The label changes only when TimesLeftList has an element for this map index,
                // otherwise it keeps its old text. An entry whose unikey is in passList shows the
                // count; otherwise the first-clear text shows.
                if (Singleton<DungeonTeamMode>.Instance.passList.Contains(vo.unikey))
                {
                    lab_timesLeft.text = "剩余次数：" + Singleton<DungeonTeamMode>.Instance.TimesLeftList[SelectedMap];
                }
                else
                {
                    lab_timesLeft.text = "首次通关不计次数";
                }
            }
            // 更新图标
            uint[][] drops = BaseDataMgr.instance.GetDropVo(vo.show_reward).drop_list;
            // Four fixed reward slots, each fed the first two values of a drop row. With 2 drop
            // rows, slots 0 and 1 show and slots 2 and 3 hide.
            for (int i = 0; i < 4; i++)
            {
                GameObject icon = FindChild("rewards/" + i);
                if (i < drops.Length)
                {
                    ItemContainer.SetItem(icon, "icon", drops[i][0], drops[i][1]);
                    icon.SetActive(true);
                }
                else
                {
                    icon.SetActive(false);
                }
            }
            // 更新难度选择
            for (int i = 0; i < 3; i++)
            {
                // Difficulty toggle i shows only if the map has an entry whose diff equals i + 1.
                tog_diff[i].gameObject.SetActive(Singleton<DungeonTeamMode>.Instance.DungeonTeamDic[SelectedMap].Find((o) => o.diff == (i + 1)) != null);
            }
        }


        #region 生命周期
        protected override void HandleAfterOpenView()
        {
            // Attempt data is requested on every open, and the map index returns to 0 until the
            // code-1 update picks the latest unlocked map.
            Singleton<DungeonTeamControl>.Instance.RequestForTimesLeft();

            selectedMap = 0;
        }



        public override void RegisterUpdateHandler()
        {
            // Must stay paired with CancelUpdateHandler, or repeated opens add the handler more
            // than once.
            Singleton<DungeonTeamMode>.Instance.dataUpdated += DataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<DungeonTeamMode>.Instance.dataUpdated -= DataUpdatedWithParam;
        }

        private void DataUpdatedWithParam(object sender, int code)
        {
            if (code == 1) // 副本挑战时间数据返回刷新
            {
                // 刷新header
                selectedMap = Singleton<DungeonTeamMode>.Instance.GetLatestUnlockedMap();
                int cnt = FindChild("maps/grid").transform.childCount;
                // Scroll offset is 94.5 per tile, capped at content height minus clip w plus 36
                // and floored at 0. With 6 tiles, clip w 400 and map 3: min(283.5, 203) gives 203,
                // so y becomes 328.
                float lerp = Mathf.Min(94.5f * selectedMap, Mathf.Max(0, cnt * 94.5f - scrollView.panel.baseClipRegion.w + 36));
                scrollView._MoveTo(new Vector3(-304, 125 + lerp, 0), 8);

                // Setting the toggles here keeps the highlighted map and difficulty in step with
                // selectedMap and selectedDiff.
                tog_maps[SelectedMap].value = true;
                tog_diff[SelectedDiff - 1].value = true;

                for (int i = 0; i < Singleton<DungeonTeamMode>.Instance.DungeonTeamDic.Keys.Count; i++)
                {
                    // Every tile is refreshed, because lock state depends on the player's level
                    // and the current difficulty.
                    UpdateMap(i);
                }
                UpdateDetailedInfo();
            }
        }
        #endregion
    }
}
