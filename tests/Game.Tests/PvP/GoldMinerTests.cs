/*
 * Exercises gold mining against several PvP scripts, one per test, each giving the player's miner
 * a different starting state. Open builds the session for a script, calls Fresh for the control,
 * model and view, records the model's update codes, opens the view and steps until the miner-info
 * reply has been handled, so every test starts from a loaded model. The tests then press view
 * buttons and wait for a model code before checking model fields and which panels are active.
 * Dispose clears the guild id, ends the session and calls Fresh on the singletons, including the
 * help popup.
 */
using System;
using System.Collections.Generic;
using com.game.module.test;
using com.game.vo;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.PvP
{
    /// <summary>
    /// Gold mining as the program joins it: GoldMinerView asks GoldMinerControl for the player's
    /// miner (151_1) when it opens, GoldMinerModel keeps it and the view offers the hire panel;
    /// its start button sends the dig (151_2) and the reply starts the dig.
    /// </summary>
    [Collection("AppNet")]
    public class GoldMinerTests : IDisposable
    {
        /// <summary>
        /// The session is set by Open or directly by the help test; Dispose calls it
        /// unconditionally, so every test must create one.
        /// </summary>
        private ServerSession session;
        private GoldMinerModel model;
        private List<int> codes;

        private GameObject Open(string script)
        {
            session = new ServerSession("../PvP/" + script);
            ServerSession.Fresh<GoldMinerControl>();
            model = ServerSession.Fresh<GoldMinerModel>();
            ServerSession.Fresh<GoldMinerView>();
            // Recording starts before the view opens, so the code raised by the opening reply is
            // caught.
            codes = session.Record(model);
            Singleton<GoldMinerView>.Instance.OpenView();
            session.StepUntil(() => codes.Contains(GoldMinerModel.UpdateMyMinerInfo));
            return Singleton<GoldMinerView>.Instance.gameObject;
        }

        public void Dispose()
        {
            // The guild id lives on the shared MeVo instance, so it goes back to 0 for tests that
            // expect no guild.
            MeVo.instance.guildId = 0;
            session.Dispose();
            ServerSession.Fresh(typeof(GoldMinerControl));
            ServerSession.Fresh(typeof(GoldMinerHelpView));
            ServerSession.Fresh(typeof(GoldMinerModel));
            ServerSession.Fresh(typeof(GoldMinerView));
        }

        private static void PressStart(GameObject view)
        {
            Button start = view.FindInChild<Button>("employ/btn_start");
            UICamera.Click(start.gameObject);
        }

        [Fact]
        public void OpeningOffersTheHirePanelAndStartDigs()
        {
            GameObject view = Open("pvp.script");
            // Before digging there are 3 digs left and the quality is 4, and both the idle and
            // hire panels are shown.
            Assert.Equal(3u, model.MinerSum);
            Assert.Equal((byte)4, model.MyMinersQuality);
            Assert.True(view.FindChild("virgin").activeSelf);
            Assert.True(view.FindChild("employ").activeSelf);

            PressStart(view);
            session.StepUntil(() => codes.Contains(GoldMinerModel.StartMinerInfo));
            // The start reply lowers the digs left from 3 to 2 and sets the remaining time. The
            // view then switches to the doing panel and hides the other two.
            Assert.Equal(2u, model.MinerSum);
            Assert.Equal(2000000000, model.MyRemainTime);
            Assert.True(view.FindChild("doing").activeSelf);
            Assert.False(view.FindChild("virgin").activeSelf);
            Assert.False(view.FindChild("employ").activeSelf);
        }

        [Fact]
        public void RefusedDigShowsTheErrorAndKeepsTheDigsLeft()
        {
            GameObject view = Open("goldminer_refused.script");
            PressStart(view);
            // The wait is on the shown error text. Afterwards the digs left are still 1 and the
            // idle panel is still shown.
            session.StepUntil(() => session.Shown.Contains("No gold mine is free now"));
            Assert.Equal(1u, model.MinerSum);
            Assert.True(view.FindChild("virgin").activeSelf);
        }
    
        [Fact]
        public void ClaimingTheFinishedDigEmptiesTheMine()
        {
            GameObject view = Open("goldminer_finish.script");
            // This script's miner info already holds a finished dig, so the finish panel shows 500
            // as soon as the view opens.
            Assert.True(view.FindChild("finish").activeSelf);
            Assert.Equal("500", view.FindInChild<UILabel>("finish/num").text);

            Button claim = view.FindInChild<Button>("finish/btn_employ");
            UICamera.Click(claim.gameObject);
            session.StepUntil(() => codes.Contains(GoldMinerModel.MyMinerFinishInfo));
            // Claiming empties the reward list and returns the view to the idle panel.
            Assert.Empty(model.RewardList);
            Assert.False(view.FindChild("finish").activeSelf);
            Assert.True(view.FindChild("virgin").activeSelf);
        }

        [Fact]
        public void AskingTheGuildForHelpHidesTheHelpButton()
        {
            // Set before Open, so the player is in guild 12 for the whole test; Dispose sets it
            // back to 0.
            MeVo.instance.guildId = 12;
            GameObject view = Open("pvp.script");
            PressStart(view);
            session.StepUntil(() => codes.Contains(GoldMinerModel.StartMinerInfo));
            Button help = view.FindInChild<Button>("doing/btn_help");
            Assert.True(help.gameObject.activeSelf);

            UICamera.Click(help.gameObject);
            session.StepUntil(() => codes.Contains(GoldMinerModel.UpdateMyHelpInfo));
            // A successful request shows 求助成功！, sets IsAid to 1 and hides the help button.
            Assert.Contains("求助成功！", session.Shown);
            Assert.Equal(1u, model.IsAid);
            Assert.False(help.gameObject.activeSelf);
        }

        [Fact]
        public void WithoutAGuildNoHelpIsAsked()
        {
            GameObject view = Open("pvp.script");
            PressStart(view);
            session.StepUntil(() => codes.Contains(GoldMinerModel.StartMinerInfo));
            Button help = view.FindInChild<Button>("doing/btn_help");
            UICamera.Click(help.gameObject);
            // Five fixed steps, because no model update is expected to wait for. Only the shown
            // text changes: IsAid stays 0 and the button stays visible.
            session.Step(5);
            Assert.Contains("请先加入家族", session.Shown);
            Assert.Equal(0u, model.IsAid);
            Assert.True(help.gameObject.activeSelf);
        }

        [Fact]
        public void HelpingAGuildMateUsesOneHelpReward()
        {
            // The start asks for the miner info after entering the world (AppFacde).
            session = new ServerSession("../PvP/goldminer_help.script");
            ServerSession.Fresh<GoldMinerControl>();
            model = ServerSession.Fresh<GoldMinerModel>();
            codes = session.Record(model);
            // Only the control and the model are set up here. The help popup opens from the
            // miner-info reply alone, without GoldMinerView being opened.
            Singleton<GoldMinerControl>.Instance.GetMyMinerInfo();
            GoldMinerHelpView popup = Singleton<GoldMinerHelpView>.Instance;
            session.StepUntil(() => popup.IsOpened);
            // The title begins with the asking mate's name, Ann.
            Assert.Equal("Ann请求你协助挖矿", popup.FindInChild<UILabel>("title").text);
            Assert.Equal(2u, model.HelpRewardTimes);

            Button help = popup.FindInChild<Button>("btn_help");
            UICamera.Click(help.gameObject);
            // The popup closes on the click itself, before any reply has been stepped.
            Assert.False(popup.IsOpened);
            session.StepUntil(() => codes.Contains(GoldMinerModel.UpdateRewardTimes));
            Assert.Contains("协助成功", session.Shown);
            // Helping uses one of the help rewards, so 2 becomes 1.
            Assert.Equal(1u, model.HelpRewardTimes);
        }
    
        [Fact]
        public void HiringFromTheHirePanelRaisesTheMinersQuality()
        {
            GameObject view = Open("goldminer_hire.script");
            Assert.True(view.FindChild("employ").activeSelf);
            // The slider reads 0 of 200 before hiring.
            Assert.Equal("0/200", view.FindInChild<UILabel>("employ/slider/value").text);

            Button hire = view.FindInChild<Button>("employ/btn_employ");
            UICamera.Click(hire.gameObject);
            session.StepUntil(() => codes.Contains(GoldMinerModel.UpdateHireMinersInfo));
            Assert.Equal((byte)3, model.MyMinersQuality);
            Assert.Equal("0/300", view.FindInChild<UILabel>("employ/slider/value").text);
            // After hiring, the model's quality is 3 and the slider reads 0 of 300; the level-up
            // code UPDATE_UP_LVL is raised as well.
            Assert.Contains(GoldMinerModel.UPDATE_UP_LVL, codes);
        }
    }
}
