using System;
using System.Collections.Generic;
using Assets.Scripts.com.game.module.Role.Goods;
using com.game.module.test;
using Com.Game.Module.KingWar;
using Com.Game.Module.Role;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Guild
{
    // The king war's challenge tab from nobility 7 on (KingWarView's war tab, its phase-two panel
    // KingWarTwoSimpleView): the ranking and the targets from the task bingo (155_4), the ranking
    // asked for again every five seconds (155_8), new targets (155_9), the player's log (155_11),
    // the egg thrown, paid with a small potion (SysMiscClient 1021, 155_7), and a chosen target
    // challenged, paid with a large potion (1020, 155_5). KingWarControl hands the replies to
    // KingWarMode. Answers come from kingtwo.script.
    [Collection("AppNet")]
    public class KingWarTwoTests : IDisposable
    {
        private ServerSession session = new ServerSession("../Guild/kingtwo.script");
        private KingWarMode mode;
        private KingWarView view;
        private List<int> codes;

        private const string Panel = "KingWarView/PhaseTwo/";

        public KingWarTwoTests()
        {
            mode = ServerSession.Fresh<KingWarMode>();
            ServerSession.Fresh<KingWarControl>();
            view = ServerSession.Fresh<KingWarView>();
            ServerSession.Fresh<GoodsMode>();
            ServerSession.Fresh<GoodsGuideToGetView>();
            // In the prefab the log's grid holds its first row.
            GuildPrefab.Shape(view.url, Panel + "kingLogView/scrollView/grid/0");
        }

        public void Dispose()
        {
            session.Dispose();
            ServerSession.Fresh<GoodsMode>();
        }

        private void Open()
        {
            codes = session.Record(mode);
            view.OpenViewByType(KingWarView.KingWarEnum.war);
            // The panel's first tick with the ranking in asks for it again (155_8): at once, or
            // five seconds on when the ranking came after the tick.
            session.StepUntil(() => view.IsOpened && mode.RoleSurfaceInfoList.Count == 1 && codes.Contains(4) && codes.Contains(KingWarMode.UPDATE_CONTENTION));
            PlayerLoop.Step();
        }

        private string Label(string path)
        {
            return view.FindInChild<UILabel>(Panel + path).text;
        }

        // Row i of a list filled from its first row (the clones keep the first row's name).
        private string RowLabel(string grid, int i, string label)
        {
            return view.FindChild(Panel + grid).transform.GetChild(i).gameObject.FindInChild<UILabel>(label).text;
        }

        [Fact]
        public void PhaseTwoShowsRankingAndTargetsAndNewTargetsReplaceThem()
        {
            Open();
            Assert.True(view.FindChild(Panel.TrimEnd('/')).activeSelf);
            Assert.False(view.FindChild("KingWarView/PhaseOne").activeSelf);
            Assert.Equal("Gawain", Label("info/scrollView/grid/0/lab_name"));
            Assert.Equal("Percival", RowLabel("info/scrollView/grid", 1, "lab_name"));
            Assert.Equal("45", Label("war/award/0/lab_num"));

            UICamera.Click(view.FindChild(Panel + "war/btn_refresh"));
            session.StepUntil(() => codes.Contains(KingWarMode.UPDATE_RENOVATEOBJECT));

            Assert.Equal(new[] { "刷新成功" }, session.Shown);
            Assert.Equal("20", Label("war/award/0/lab_num"));
            Assert.False(view.FindChild(Panel + "war/award/1").activeSelf);
        }

        [Fact]
        public void RankingIsAskedAgainAfterFiveSecondsAndTheTargetsFollowIt()
        {
            Open();
            codes.Clear();
            session.StepUntil(() => codes.Contains(KingWarMode.UPDATE_CONTENTION));

            Assert.Equal("45", Label("info/scrollView/grid/0/lab_num"));
            Assert.Equal("45", Label("war/award/0/lab_num"));
        }

        [Fact]
        public void LogButtonShowsTheWonChallengeAndTheEgg()
        {
            Open();
            UICamera.Click(view.FindChild(Panel + "war/btn_show"));
            session.StepUntil(() => codes.Contains(KingWarMode.UPDATE_HISTORY));

            Assert.True(view.FindChild(Panel + "kingLogView").activeSelf);
            Assert.Equal("挑战3002成功，人气值[60E263]+5[-]", Label("kingLogView/scrollView/grid/0/desc"));
            Assert.Equal("收到臭鸡蛋攻击，人气值[fe0000]-3[-]", RowLabel("kingLogView/scrollView/grid", 1, "desc"));
        }

        [Fact]
        public void EggPaidFromTheBagIsThrown()
        {
            ServerSession.Listen<GoodsControl>().RequestGoodsInfo(1);
            session.StepUntil(() => GoodsMode.Instance.getGoodsCountInBag(100001) == 1);
            Open();

            UICamera.Click(view.FindChild(Panel + "war/btn_zadan"));
            session.StepUntil(() => session.Shown.Count == 1);

            Assert.Equal("砸蛋成功", session.Shown[0]);
        }

        [Fact]
        public void ChosenTargetsChallengePaidFromTheBagIsAnsweredWithTheOpponent()
        {
            ServerSession.Listen<GoodsControl>().RequestGoodsInfo(1);
            session.StepUntil(() => GoodsMode.Instance.getGoodsCountInBag(100002) == 1);
            Open();

            UICamera.Click(view.FindChild(Panel + "war/award/0/btn_go"));
            session.StepUntil(() => mode.vsPlayerAttr.Name == "Gawain");

            Assert.Equal(6000UL, mode.vsPlayerAttr.FightPoint);
        }

        [Fact]
        public void WithNoPotionTheEggSendsNothingAndShowsWhereToGetOne()
        {
            Open();
            UICamera.Click(view.FindChild(Panel + "war/btn_zadan"));
            session.StepUntil(() => GoodsGuideToGetView.Instance.IsOpened);
            session.Step(30);

            Assert.Empty(session.Shown);
        }
    }
}
