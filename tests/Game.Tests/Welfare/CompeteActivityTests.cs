using System;
using com.game;
using com.game.manager;
using com.game.module.main;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.Activity;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Welfare
{
    /// <summary>
    /// The rank-sprint view opened from the main view's rank-sprint button: the sprints asked for
    /// (29_133) and their reply opening the view. The prefabs are given the row templates the real
    /// ones carry (a blank placeholder has none): the sprint tab (a toggle of the tabs' group, with
    /// its collider) under left/grid_left, a goal row under reward/items/grid, a place row under
    /// reward/ranking/grid and a ranking row under the ranking view's right/grid.
    /// </summary>
    internal sealed class SprintPage : IDisposable
    {
        public ServerSession session;
        public ActivityMode mode;
        public CompeteActivityView view;
        public CompeteActivityRankView ranking;
        private string name = MeVo.instance.Name;

        public SprintPage(string script)
        {
            // The player's name as login sets it: second in the level sprint's ranking.
            MeVo.instance.Name = "Hero";
            session = new ServerSession(script);
            mode = ServerSession.Fresh<ActivityMode>();
            ServerSession.Fresh<ActivityControl>();
            ServerSession.Fresh<NewServerActivityMode>();
            ServerSession.Fresh<NewYearActivityControl>();
            ServerSession.Fresh<NewServerCelebration_BossView>();
            view = ServerSession.Fresh<CompeteActivityView>();
            ranking = ServerSession.Fresh<CompeteActivityRankView>();

            Transform prefab = Prefab(view.url);
            UIToggle tab = prefab.Find("left/grid_left/0").gameObject.GetComponent<UIToggle>();
            tab.group = 1;
            tab.gameObject.GetComponent<BoxCollider>();
            prefab.Find("reward/items/grid/0");
            prefab.Find("reward/ranking/grid/0");
            Prefab(ranking.url).Find("right/grid/0");

            MapParser.Instance.MapId = 10000;
            Singleton<MainView>.Instance.OpenView();
            session.StepUntil(() => Singleton<MainTopRightView>.Instance.IsOpened);
            Button sprints = Singleton<MainTopRightView>.Instance.FindInChild<Button>("container/content/horizontal/btn_compete");
            session.StepUntil(() => sprints.gameObject.activeInHierarchy);
            UICamera.Click(sprints.gameObject);
            session.StepUntil(() => view.IsOpened);
        }

        private Transform Prefab(string url)
        {
            GameObject prefab = null;
            AssetManager.Instance.LoadAsset<GameObject>(url, p => prefab = p);
            session.StepUntil(() => prefab != null);
            return prefab.transform;
        }

        public GameObject Row(string grid, int i)
        {
            return view.FindChild(grid).transform.GetChild(i).gameObject;
        }

        public string Text(GameObject row, string label)
        {
            return row.FindInChild<UILabel>(label).text;
        }

        public void Dispose()
        {
            MeVo.instance.Name = name;
            MapParser.Instance.MapId = 0;
            session.Dispose();
        }
    }

    // The open level sprint's tab is chosen: its goal rows (29_133's goal states) and place rows
    // (config) fill the right side; the places row opens the full ranking (29_134); the goal to
    // take is taken from its row (29_136) and the row shows it taken.
    [Collection("AppNet")]
    public class CompeteActivityTests : IDisposable
    {
        private SprintPage page = new SprintPage("../Welfare/compete_sprint.script");

        public void Dispose()
        {
            page.Dispose();
        }

        private GameObject Goal(int i)
        {
            return page.Row("reward/items/grid", i);
        }

        [Fact]
        public void OpenSprintsTabShowsItsGoalsAndPlaces()
        {
            GameObject level = page.Row("left/grid_left", 0);
            GameObject power = page.Row("left/grid_left", 1);
            Assert.Equal("Level sprint", page.Text(level, "hightlight/name"));
            Assert.True(level.GetComponent<UIToggle>().value);
            Assert.Equal("Power sprint", page.Text(power, "background/name"));
            Assert.True(power.FindChild("suo").activeSelf);

            Assert.Equal("第2名", page.view.FindInChild<UILabel>("reward/diban/lab_myRank").text);
            Assert.Equal("Level 30", page.Text(Goal(0), "lab_rank"));
            Assert.Equal("[402d27]领取", page.Text(Goal(0), "btn_get/lab_btn"));
            Assert.Equal("Level 40", page.Text(Goal(1), "lab_rank"));
            Assert.Equal("[d7b488]尚未达标", page.Text(Goal(1), "btn_get/lab_btn"));
            GameObject first = page.Row("reward/ranking/grid", 0);
            Assert.Equal("Ayla", page.Text(first, "lab_name"));
            Assert.Equal("Places 4-10", page.Text(page.Row("reward/ranking/grid", 1), "lab_rank"));
            Assert.Empty(page.session.Shown);
        }

        [Fact]
        public void PlacesRowOpensTheFullRanking()
        {
            UICamera.Click(page.Row("reward/ranking/grid", 1).FindChild("btn_rank"));
            page.session.StepUntil(() => page.ranking.IsOpened);

            Assert.Equal("Level sprint", page.ranking.FindInChild<UILabel>("lab_title").text);
            GameObject second = page.ranking.FindChild("right/grid").transform.GetChild(1).gameObject;
            Assert.Equal("Hero", page.Text(second, "Label"));
            Assert.Equal("58", page.Text(second, "Label1"));
            Assert.Equal("Hero", page.ranking.FindInChild<UILabel>("myRank/lab_name").text);
            Assert.Equal("icon_LVtwo", page.ranking.FindInChild<UISprite>("myRank/sp_rank_icon").spriteName);
            Assert.Empty(page.session.Shown);
        }

        [Fact]
        public void GoalTakenFromItsRowShowsTaken()
        {
            Assert.True(page.mode.CheckRankHHHDByType(1));
            UICamera.Click(Goal(0).FindChild("btn_get"));
            page.session.StepUntil(() => page.mode.RankOpenList[0].goalReward[0].val == 2);

            // The taken goal sorts after the one not reached.
            Assert.Equal("Level 30", page.Text(Goal(1), "lab_rank"));
            Assert.Equal("[d7b488]已领取", page.Text(Goal(1), "btn_get/lab_btn"));
            Assert.False(page.mode.CheckRankHHHDByType(1));
            Assert.Empty(page.session.Shown);
        }
    }

    // What the sprint view refuses (compete_refused.script): a goal the server refuses to give
    // (code 2940) shows the error and stays to take; the tab of a sprint not open yet shows its
    // opening day and the open sprint's tab is chosen again.
    [Collection("AppNet")]
    public class CompeteActivityRefusedTests : IDisposable
    {
        private SprintPage page = new SprintPage("../Welfare/compete_refused.script");

        public void Dispose()
        {
            page.Dispose();
        }

        [Fact]
        public void RefusedGoalShowsTheErrorAndStaysToTake()
        {
            GameObject goal = page.Row("reward/items/grid", 0);
            UICamera.Click(goal.FindChild("btn_get"));
            page.session.StepUntil(() => page.session.Shown.Count > 0);

            Assert.Equal(new[] { "This sprint goal reward cannot be taken now" }, page.session.Shown);
            Assert.Equal(1u, page.mode.RankOpenList[0].goalReward[0].val);
            Assert.Equal("[402d27]领取", page.Text(goal, "btn_get/lab_btn"));
        }

        [Fact]
        public void SprintNotOpenYetShowsItsOpeningDay()
        {
            UICamera.Click(page.Row("left/grid_left", 1));

            Assert.Equal(new[] { "该排行榜开服第3天开启" }, page.session.Shown);
            Assert.True(page.Row("left/grid_left", 0).GetComponent<UIToggle>().value);
            Assert.False(page.Row("left/grid_left", 1).GetComponent<UIToggle>().value);
        }
    }
}
