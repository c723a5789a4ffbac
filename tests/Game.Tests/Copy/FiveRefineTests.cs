using System;
using System.Collections.Generic;
using com.game;
using com.game.module.battle;
using com.game.module.map;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.FiveRefine;
using Com.Game.Module.Role;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Copy
{
    // The inscription trials (the copy hub's five-refine tab) as the program joins them: the tab
    // asks for the trials on opening (FiveRefineMode.RequestRefineInfo), FiveRefineControl hands
    // them to the mode and the tab's view shows a card a trial; a 3-star trial's sweep (from level
    // 50) gets its result, which opens the reward screen, whose free claim is taken; a refused
    // double reward claim (the reward screen's double button) shows its error. Answered by the
    // server stand-in from copy.script.
    [Collection("AppNet")]
    public class FiveRefineTests : IDisposable
    {
        private const string Panel = "com.game.module.ResourceFight.FivereFineBattleView";
        private ServerSession session = new ServerSession("../Copy/copy.script");
        private FiveRefineMode mode;
        private int level = MeVo.instance.Level;
        private uint mapId = com.game.MapParser.Instance.MapId;

        public FiveRefineTests()
        {
            ServerSession.Fresh<FiveRefineControl>();
            mode = ServerSession.Fresh<FiveRefineMode>();
        }

        public void Dispose()
        {
            MeVo.instance.Level = level;
            com.game.MapParser.Instance.MapId = mapId;
            session.Dispose();
        }

        [Fact]
        public void TrialsAreKeptByTheirMaps()
        {
            mode.RequestRefineInfo();
            session.StepUntil(() => mode.refineList != null);
            Assert.Equal(3, mode.GetRefineInfo(93001).grade);
            Assert.Equal(2, mode.GetRefineInfo(93002).wave);
            Assert.Equal(0, mode.GetRefineInfo(93003).wave);
        }

        /// <summary>
        /// The hub's five-refine tab opens the trials' view, whose cards show each trial's name
        /// and waves (the first one all cleared).
        /// </summary>
        [Fact]
        public void TheHubsTabShowsTheTrialsCards()
        {
            Transform first = Card(OpenTab(), "Inscription trial 1");
            Assert.Equal("已全部通关", first.Find("sldWave/wave").GetComponent<UILabel>().text);
            Singleton<CopyMainView>.Instance.CloseView();
        }

        // The events screen's daily row of the trials (136) opens the copy hub, whose five-refine
        // tab is pressed.
        private FiveRefineView OpenTab()
        {
            CopyMainView hub = ServerSession.Fresh<CopyMainView>();
            FiveRefineView view = ServerSession.Fresh<FiveRefineView>();
            Game.Tests.Welfare.EventsScreenTests.JoinDailyRow(session, "136");
            session.StepUntil(() => hub.IsOpened);
            UICamera.Click(hub.ckb_FiveRefine.gameObject);
            session.StepUntil(() => view.IsOpened && mode.refineList != null);
            return view;
        }

        private Transform Card(FiveRefineView view, string name)
        {
            Transform grid = view.FindChild("main/Items/Grid").transform;
            Transform found = null;
            session.StepUntil(() =>
            {
                foreach (Transform card in grid)
                {
                    if (card.gameObject.activeSelf && card.Find("lab_name").GetComponent<UILabel>().text == "[5B3818]" + name + "[-]")
                        found = card;
                }
                return found != null;
            });
            return found;
        }

        /// <summary>
        /// A 3-star trial's sweep (offered from level 50), once its price and the missing sweep
        /// ticket are confirmed, gets the trial's result, which opens the reward screen with the
        /// double price of its goods; the free claim is taken and the screen closes.
        /// </summary>
        [Fact]
        public void AThreeStarTrialsSweepOpensItsRewardWhoseFreeClaimIsTaken()
        {
            // A level-50 hero in the main city.
            ServerSession.Listen<RoleControl>();
            session.PushLevel(50);
            com.game.MapParser.Instance.MapId = 10000;
            Transform second = Card(OpenTab(), "Inscription trial 2");
            FiveRefineRewardView reward = ServerSession.Fresh<FiveRefineRewardView>();
            Button sweep = second.Find("btnGrp/btn_sd").GetComponent<Button>();
            Assert.True(sweep.gameObject.activeInHierarchy);
            UICamera.Click(sweep.gameObject);
            // The sweep's price, then the missing sweep ticket, are confirmed.
            session.PressConfirmOk();
            session.PressConfirmOk();
            session.StepUntil(() => reward.IsOpened);
            // The result updates the swept trial's record and keeps the other trials' ones.
            Assert.Equal(3, mode.GetRefineInfo(93002).wave);
            Assert.Equal(3, mode.GetRefineInfo(93001).grade);
            Assert.Equal(3, mode.refineList.Count);
            Assert.Equal("6", reward.FindInChild<UILabel>("top/rank_up/btn_duobei/reward/num").text);
            Button free = reward.FindInChild<Button>("top/rank_up/btn_danbei");
            UICamera.Click(free.gameObject);
            Assert.False(reward.IsOpened);
            session.Step(10);
            Assert.Empty(session.Shown);
        }

        /// <summary>
        /// A 3-star trial's enter enters the trial's map, where the battle view opens the trial's
        /// panel with its wave and its three stone counters.
        /// </summary>
        [Fact]
        public void AThreeStarTrialsEnterOpensItsPanelWithTheStoneCounters()
        {
            ServerSession.Fresh<MapControl>();
            ServerSession.Fresh<BattleView>();
            object panel = Internal.Fresh(Panel);
            MapMode map = Singleton<MapMode>.Instance;
            map.Clear();
            MeVo.instance.job = 1;
            MeVo.instance.sex = 1;
            Transform second = Card(OpenTab(), "Inscription trial 2");
            UICamera.Click(second.Find("btnGrp/btn_enter").gameObject);
            session.StepUntil(() => map.CurMapId == 93002 && (bool)Internal.Get(panel, "IsOpened"));
            GameObject container = ((GameObject)Internal.Get(panel, "gameObject")).FindChild("container");
            Assert.Equal("波数：2/3", container.FindInChild<UILabel>("wave").text);
            Assert.Equal("初级强化石 x 0", container.FindInChild<UILabel>("tones/0").text);
            Assert.Equal("高级强化石 x 0", container.FindInChild<UILabel>("tones/2").text);
            map.Clear();
            AppMap.Instance.me = null;
            ServerSession.Fresh<BattleView>();
            Internal.Fresh(Panel);
        }

        [Fact]
        public void ARefusedDoubleRewardShowsItsError()
        {
            mode.GetReward(FiveRefineMode.REWARD_DOUBLE);
            session.StepUntil(() => session.LastMessage == "Not enough diamonds for the double trial reward");
        }
    }
}
