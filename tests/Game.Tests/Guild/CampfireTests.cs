/*
 * Each test rebuilds the bonfire model, control and panel, opens the main screen and the panel on
 * map 10000, and waits for the scripted replies before it checks labels or clicks. The map id is
 * set before opening and put back to 0 in Dispose, so it does not carry into later tests. One test
 * picks and confirms an answer; the other checks two refusals in the order they are shown.
 */
using System;
using com.game.module.main;
using com.game.module.test;
using Com.Game.Module.Guild;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Guild
{
    // The guild bonfire panel (CampfireBattleView, part of the main screen, which opens it while
    // the bonfire is on): opening asks for the quiz (142_4) and the number joined (142_6); an
    // answer picked and confirmed is sent (142_5), the cheer button cheers the fire (142_2).
    // CampfireControl hands the replies to CampfireMode. Answers come from guild.script; the
    // question is the SysQuizVo row of data/config.txt.
    [Collection("AppNet")]
    public class CampfireTests : IDisposable
    {
        private ServerSession session = new ServerSession("../Guild/guild.script");
        private CampfireMode mode;
        private CampfireBattleView view;

        public CampfireTests()
        {
            mode = ServerSession.Fresh<CampfireMode>();
            ServerSession.Fresh<CampfireControl>();
            view = ServerSession.Fresh<CampfireBattleView>();
            com.game.MapParser.Instance.MapId = 10000;
            Singleton<MainView>.Instance.OpenView();
            session.StepUntil(() => Singleton<MainView>.Instance.IsOpened);
            view.OpenView();
            // Waits for both replies to be applied: quiz 501 and a need of 10 players. The "1 /
            // 10" and "4 / 10" labels below are read against that need.
            session.StepUntil(() => view.IsOpened && mode.QuizInfo.quizNo == 501 && mode.roleNeed == 10);
        }

        public void Dispose()
        {
            session.Dispose();
            com.game.MapParser.Instance.MapId = 0;
        }

        /// <summary>
        /// Returns the answer row by its number, as the view names its children; Option(2) is the
        /// "Dragon" row.
        /// </summary>
        private GameObject Option(int n)
        {
            return view.FindChild("questionsView/info/function/" + n);
        }

        [Fact]
        public void QuizIsShownAndAnAnswerPickedAndConfirmedIsTaken()
        {
            Assert.Equal("Which beast guards the guild?", view.FindInChild<UILabel>("questionsView/info/lab_questions").text);
            Assert.Equal("Dragon", view.FindInChild<UILabel>("questionsView/info/function/2/label").text);
            Assert.Equal("3人选择", view.FindInChild<UILabel>("questionsView/info/function/1/num").text);
            Assert.Equal("1 / 10", view.FindInChild<UILabel>("info/lab_progress").text);
            Assert.Equal("[DB0606]4 / 10", view.FindInChild<UILabel>("info/lab_number").text);

            UICamera.Click(Option(2));
            // The pick only asks for a confirm; the answer is sent after OK, so the test waits on
            // isSelect rather than checking it at once.
            session.PressConfirmOk();
            session.StepUntil(() => mode.isSelect);

            Assert.Equal(2, mode.answer);
            Assert.True(view.FindChild("questionsView/info/function/2/hightlight").activeSelf);
            Assert.False(view.FindChild("questionsView/info/function/1/hightlight").activeSelf);
        }

        [Fact]
        public void AnswerCannotBeChangedAndARefusedCheerShowsItsError()
        {
            // With isSelect set by hand, the answer counts as already taken, so clicking option 3
            // only shows the refusal, which is the sole message so far.
            mode.isSelect = true;
            UICamera.Click(Option(3));
            Assert.Equal(new[] { "不能更换答案" }, session.Shown);

            UICamera.Click(view.FindChild("entertainView/info/btnOK"));
            // The cheer's refusal arrives as the second shown message, after the answer refusal,
            // and the cost label still reads 20.
            session.StepUntil(() => session.Shown.Count > 1);
            Assert.Equal("The bonfire has been cheered its most today", session.Shown[1]);
            Assert.Equal("20", view.FindInChild<UILabel>("entertainView/info/lab_cost").text);
        }
    }
}
