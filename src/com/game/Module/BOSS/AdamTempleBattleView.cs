/*
 * Side panel opened during battle on the Adam Temple map that lists that map's bosses and the
 * player's team. TryOpen opens it when MapParser reports that map. After opening it requests boss
 * states for the current map and fills the team rows. A BossHomeMode update with code 1 rebuilds
 * the boss rows and timeDic, which Update reads once a second to show countdowns. A TeamMode
 * update with code 4 rebuilds the team rows. Clicking a boss row walks there, changing scene first
 * when needed, and the left button slides the panel in and out.
 */
using com.game;
using com.game.manager;
using com.game.module.map;
using com.game.Public.Message;
using com.game.utils;
using com.game.vo;
using System;
using System.Collections.Generic;
using com.game.data;
using com.game.module.test;
using com.game.module.Team;
using com.game.module;
using com.game.module.SystemData;
using com.game.autoroad;

namespace Com.Game.Module.BOSS
{
    public class AdamTempleBattleView : BaseView<AdamTempleBattleView>, BattleViewNode
    {
        /// <summary>
        /// The panel starts expanded. Hide and Show call FunctionMenuSwitch only when the state
        /// differs, so toggles stay in step.
        /// </summary>
        private bool isOpen = true;
        Button btnLeft;//左按钮
        UnityEngine.GameObject container;
        UnityEngine.GameObject rankItem;
        UIGrid grid_rank;
        List<SysBossFight> infoList = new List<SysBossFight>();
        /// <summary>
        /// Maps a boss id to its row's state label; UpdateInfo rebuilds it and Update reads it.
        /// Boss ids in bossInfo must be distinct, or Add throws.
        /// </summary>
        Dictionary<uint, UILabel> timeDic = new Dictionary<uint, UILabel>();

        UnityEngine.GameObject panel;
        UnityEngine.GameObject task;

        UnityEngine.GameObject m_noTeam;
        UnityEngine.GameObject m_teamMember;
        UIGrid m_teamGrid;
        UnityEngine.GameObject m_prefab;
        List<UnityEngine.GameObject> m_members = new List<UnityEngine.GameObject>();

        public override bool IsLazyUI
        {
            get
            {
                return true;
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        protected override void Init()
        {
            btnLeft = this.FindInChild<Button>("container/btnLeft");
            btnLeft.onClick = FunctionMenuSwitch;
            container = FindChild("container");
            panel = FindChild("container/panel");
            task = FindChild("container/panel/task");
            // Row "0" serves as the template when more rows are needed.
            rankItem = FindChild("container/panel/task/ScrollView/members/0");
            grid_rank = FindInChild<UIGrid>("container/panel/task/ScrollView/members");

            FindInChild<Button>("container/panel/team/members/fly (2)").onClick = (go) =>
            {
                Singleton<TeamSelectView>.Instance.OpenView();
            };

            m_noTeam = FindChild("container/panel/team/no_team");
            m_teamMember = FindChild("container/panel/team/members");
            m_teamGrid = FindInChild<UIGrid>("container/panel/team/members/grid");

            m_prefab = NGUITools.FindChild(m_teamGrid.gameObject, "0");
            // The template stays hidden; its clones are activated one by one in
            // InitTeamMemberInfo.
            m_prefab.SetActive(false);

            FindInChild<UIWidgetContainer>("container/panel/team/no_team/find").onClick = (go) =>
            {
                Singleton<TeamSelectView>.Instance.OpenView();
            };
            FindInChild<UIWidgetContainer>("container/panel/team/no_team/create").onClick = (go) =>
            {
                Singleton<TeamSelectView>.Instance.OpenView();
            };

        }

        void InitTeamMemberInfo()
        {
            m_noTeam.SetActive(Singleton<TeamMode>.Instance.MyTeamInfo == null);
            m_teamMember.SetActive(Singleton<TeamMode>.Instance.MyTeamInfo != null);
            if (Singleton<TeamMode>.Instance.MyTeamInfo != null)
            {
                List<PCustomDataType.PTeamMember> infoList = Singleton<TeamMode>.Instance.MyTeamInfo.list;
                for (int i = 0; i < infoList.Count; i++)
                {
                    UnityEngine.GameObject go = null;
                    // Pooled rows are reused, and new ones are cloned only when the team is larger
                    // than any shown before.
                    if (m_members.Count > i)
                        go = m_members[i];
                    else
                    {
                        UnityEngine.GameObject item = NGUITools.AddChild(m_teamGrid.gameObject, m_prefab);

                        m_members.Add(item);

                        go = item;
                    }

                    go.SetActive(true);
                    // Rows are spaced 18 units apart, so row 2 sits at y -36.
                    go.transform.localPosition = new UnityEngine.Vector3(0, i * -18);
                    NGUITools.FindInChild<UILabel>(go, "name").text = infoList[i].name;

                    NGUITools.FindInChild<UILabel>(go, "lvl").text = infoList[i].lvl.ToString();
                }

                if (m_members.Count > Singleton<TeamMode>.Instance.MyTeamInfo.list.Count)
                {
                    // Hides surplus pooled rows. For example, with 4 pooled rows and a team of 2,
                    // rows 0 and 1 stay active and rows 2 and 3 are hidden.
                    for (int i = 0; i < m_members.Count; i++)
                    {
                        m_members[i].SetActive(i < Singleton<TeamMode>.Instance.MyTeamInfo.list.Count);
                    }
                }
                m_teamGrid.Reposition();
            }
        }

        protected override void HandleAfterOpenView()
        {
            infoList = BaseDataMgr.instance.GetDataListByType<SysBossFight>().FindAll(i => i.group == 2);
            // Boss rows are built later, in UpdateInfo, when BossHomeMode raises code 1.
            Singleton<BossHomeControl>.Instance.RequestBossStates(MapParser.Instance.MapId);

            InitTeamMemberInfo();
        }

        void DataUpdatedWithParam(object sender, int code, object prama)
        {
            switch (code)
            {
                case 4:
                    InitTeamMemberInfo();
                    break;
            }
        }


        private void UpdateInfo()
        {
            var bossInfo = Singleton<BossHomeMode>.Instance.bossInfo;
            if (bossInfo == null || bossInfo.Count == 0)//代表不在这个场景
            {
                // Rows are found by name, so every row must be named by its index.
                for (int i = 0; i < grid_rank.transform.childCount; i++)
                {
                    grid_rank.FindChild(i.ToString()).SetActive(false);
                }
                return;
            }
            timeDic.Clear();
            // Runs to the larger of the boss count and the row count. With 3 bosses and 5 rows,
            // rows 0–2 are filled and 3–4 hidden; with 6 bosses and 4 rows, two rows are cloned
            // from rankItem.
            for (int i = 0; i < bossInfo.Count || i < grid_rank.transform.childCount; i++)
            {
                UnityEngine.GameObject item = grid_rank.FindChild(i.ToString());
                if (item == null) { item = NGUITools.AddChild(grid_rank.gameObject, rankItem); }
                if (i >= bossInfo.Count)
                {
                    item.SetActive(false);
                    continue;
                }
                item.SetActive(true);
                // Naming by index lets FindChild locate the row on the next rebuild.
                item.name = i.ToString();
                SysMonsterVo vo = BaseDataMgr.instance.GetDataById<SysMonsterVo>(bossInfo[i].bossId);
                NGUITools.FindInChild<UILabel>(item, "name").text = vo.name;
                NGUITools.FindInChild<UILabel>(item, "lvl").text = vo.lvl + "级";
                // vo is declared inside the loop, so each closure keeps its own boss id.
                item.GetComponent<Button>().onClick = (o) =>
                {
                    OnGoBtnClick((uint)vo.id);
                };
                timeDic.Add(bossInfo[i].bossId, NGUITools.FindInChild<UILabel>(item, "state"));
            }
            grid_rank.Reposition();
        }


        private void OnGoBtnClick(uint bossID)
        {
            SysBossFight data = BaseDataMgr.instance.GetDataById<SysBossFight>(bossID);
            if (data.map == MapParser.Instance.MapId)
            {
                // The target is the config's coordinate pair on data.map.
                RunPathVo d = new RunPathVo(data.map, data.coordinate[0], data.coordinate[1]);
                AutoRoad.intance.moveTo(d, null);
            }
            else
            {
                // On another map the walk is passed as the callback of changeScene instead of
                // starting at once.
                Singleton<MapMode>.Instance.changeScene(data.map, true, 0, 0, 0, delegate
                {
                    RunPathVo d = new RunPathVo(data.map, data.coordinate[0], data.coordinate[1]);
                    AutoRoad.intance.moveTo(d, null);
                });
            }
        }
        public override void RegisterUpdateHandler()
        {
            // These subscriptions are removed in CancelUpdateHandler; the two lists must stay
            // paired.
            Singleton<TeamMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
            Singleton<BossHomeMode>.Instance.dataUpdated += UpdateBossHandler;
        }
        public override void CancelUpdateHandler()
        {
            Singleton<TeamMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
            Singleton<BossHomeMode>.Instance.dataUpdated -= UpdateBossHandler;
        }
        void UpdateBossHandler(object sender, int code)
        {
            if (code == 1)
            {
                UpdateInfo();
            }
        }
        float time = UnityEngine.Time.time;
        public override void Update()
        {
            // The countdown labels refresh at most once a second, measured from the time field.
            if (UnityEngine.Time.time - time >= 1)
            {
                time = UnityEngine.Time.time;
                if (Singleton<BossHomeMode>.Instance.bossInfo.Count == 0) { return; }
                if (timeDic.Count > 0)
                {
                    foreach (var item in timeDic)
                    {
                        uint t = Singleton<BossHomeMode>.Instance.bossInfo.Find(i => i.bossId == item.Key).rebornTime;
                        // A rebornTime of 0 or in the past shows as refreshed. Otherwise the
                        // remaining seconds are formatted; for example, a rebornTime 3661 ahead of
                        // the timestamp passes 3661.
                        if (t == 0 || t <= ServerTime.Instance.Timestamp)
                        {
                            item.Value.text = "[28ff28]已刷新";
                            continue;
                        }
                        item.Value.text = TimeUtil.GetTimeHhmmss((int)t - ServerTime.Instance.Timestamp);
                    }
                }
            }
        }

        public bool TryOpen(com.game.module.battle.BattleView battle)
        {
            // Only on this map does it close the top view, show the exit button and open the
            // panel, returning true.
            if (MapParser.Instance.IsAdamTempleMap)
            {
                battle.CloseTopView(false);
                Singleton<com.game.module.main.MainTopRightView>.Instance.SetShowExit(true);
                OpenView(); gameObject.SetActive(true); return true;
            }
            return false;
        }

        private void FunctionMenuSwitch(UnityEngine.GameObject go)
        {
            isOpen = !isOpen;
            UnityEngine.Vector3 newLocalPos = panel.transform.localPosition;
            // Each toggle turns the button 180 degrees. The panel moves to x 0 when open or -260
            // when closed over 0.2 s, and the button tweens over 0.15 s.
            btnLeft.transform.Rotate(new UnityEngine.Vector3(0f, 0f, 180f));
            if (isOpen)
            {
                newLocalPos.x = 0f;
                TweenPosition.Begin(btnLeft.gameObject, 0.15f, new UnityEngine.Vector3(76f, 58f, 0f));
            }
            else
            {
                newLocalPos.x = -260f;
                TweenPosition.Begin(btnLeft.gameObject, 0.15f, new UnityEngine.Vector3(-70f, 55f, 0f));
            }

            TweenPosition.Begin(panel, 0.2f, newLocalPos);
        }

        public void Hide()
        {
            if (isOpen)
                FunctionMenuSwitch(null);
            btnLeft.SetActive(false);
        }

        public void Show()
        {
            if (!isOpen)
                FunctionMenuSwitch(null);
            btnLeft.SetActive(true);
        }


        public void SetActive(bool active)
        {
            if (gameObject.activeSelf)
            {
                gameObject.SetActive(false);
                gameObject.SetActive(true);//隐藏时对象被某界面覆盖要重置界面位置
            }

            // The container slides in from x -190 to 0 when shown, and out from 0 to -190 when
            // hidden, over 0.5 s while keeping its y and z.
            if (active)
            {
                UnityEngine.Vector3 temp = container.transform.localPosition;
                TweenUtils.AddTweenPositionComponent(container,
                                                  new UnityEngine.Vector3(-190f, temp.y, temp.z),
                                                  new UnityEngine.Vector3(0f, temp.y, temp.z),
                                                  0.5f, true, UITweener.Method.EaseIn);
            }
            else
            {
                UnityEngine.Vector3 temp = container.transform.localPosition;
                TweenUtils.AddTweenPositionComponent(container,
                                                     new UnityEngine.Vector3(0f, temp.y, temp.z),
                                                     new UnityEngine.Vector3(-190f, temp.y, temp.z),
                                                     0.5f, true, UITweener.Method.EaseIn);
            }
        }
    }
}
