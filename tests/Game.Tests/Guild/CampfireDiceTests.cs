using System;
using com.game.module.main;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.Guild;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Guild
{
    // The bonfire's dice (CampfireBattleView): when the quiz is over the server starts the dice
    // (142_7) and the panel shows the dice view to a player who may roll; its button rolls (142_8)
    // and the view shows the dice and their total; after the quiz the quiz button asks for the
    // dice ranking (142_9) and shows it. CampfireControl hands the replies to CampfireMode.
    // Answers come from campfiredice.script; the rank rewards are SysMiscClient 1078-1080.
    [Collection("AppNet")]
    public class CampfireDiceTests : IDisposable
    {
        private ServerSession session = new ServerSession("../Guild/campfiredice.script");
        private CampfireMode mode;
        private CampfireBattleView view;

        public CampfireDiceTests()
        {
            mode = ServerSession.Fresh<CampfireMode>();
            ServerSession.Fresh<CampfireControl>();
            view = ServerSession.Fresh<CampfireBattleView>();
            com.game.MapParser.Instance.MapId = 10000;
            Singleton<MainView>.Instance.OpenView();
            session.StepUntil(() => Singleton<MainView>.Instance.IsOpened);
            view.OpenView();
            session.StepUntil(() => view.IsOpened && mode.canRoll == 1 && mode.QuizInfo != null);
            PlayerLoop.Step();
        }

        public void Dispose()
        {
            session.Dispose();
            com.game.MapParser.Instance.MapId = 0;
        }

        [Fact]
        public void DiceStartedShowTheDiceViewAndARollShowsTheTotal()
        {
            Assert.True(view.FindChild("diceView").activeSelf);
            Assert.Equal("未投掷", view.FindInChild<UILabel>("diceView/info/lab_num").text);

            UICamera.Click(view.FindChild("diceView/info/btnOK"));
            session.StepUntil(() => mode.rollNum.Count == 3);
            PlayerLoop.Step();

            Assert.Equal("[00cc2d]10", view.FindInChild<UILabel>("info/lab_dice").text);
            Assert.Equal("关闭", view.FindInChild<Button>("diceView/info/btnOK").label.text);
            // Pressed again once rolled, the button closes the dice view.
            UICamera.Click(view.FindChild("diceView/info/btnOK"));
            Assert.False(view.FindChild("diceView").activeSelf);
        }

        [Fact]
        public void QuizButtonAfterTheQuizShowsTheDiceRankingWithThePlayersPlace()
        {
            ulong id = MeVo.instance.Id;
            MeVo.instance.Id = 1001;
            try
            {
                UICamera.Click(view.FindChild("btns/btn_questions"));
                session.StepUntil(() => mode.list != null && mode.list.Count == 2);
                PlayerLoop.Step();

                Assert.True(view.FindChild("rankingView").activeSelf);
                Assert.Equal("Ann", view.FindInChild<UILabel>("rankingView/info/Grid/0/name").text);
                Assert.Equal("15点", view.FindInChild<UILabel>("rankingView/info/Grid/0/num").text);
                Assert.Equal("虚位以待", view.FindInChild<UILabel>("rankingView/info/Grid/2/name").text);
                Assert.Equal("2", view.FindInChild<UILabel>("rankingView/info/lab_pos").text);
                Assert.Equal("10点", view.FindInChild<UILabel>("rankingView/info/lab_num").text);
            }
            finally
            {
                MeVo.instance.Id = id;
            }
        }
    }
}
