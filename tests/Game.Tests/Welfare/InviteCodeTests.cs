using System;
using com.game.module.test;
using Com.Game.Module.Activity;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Welfare
{
    // The invite-code page of the activity view, filled from what the server sends on connecting
    // (invite.script: 89_1 my code, 89_2 the goals; config.txt: the goals' rows).
    [Collection("AppNet")]
    public class InviteCodeTests : IDisposable
    {
        private ServerSession session = new ServerSession("../Welfare/invite.script");
        private ActivityMode mode;
        private ActivityView view;

        public InviteCodeTests()
        {
            mode = ServerSession.Fresh<ActivityMode>();
            ServerSession.Fresh<ActivityControl>();
            session.StepUntil(() => mode.ICode != null && mode.CodeTargets != null);
            view = ServerSession.Fresh<ActivityView>();
            view.OpenView(ActivityView.ActivityType.LEVEL);
            session.StepUntil(() => view.IsOpened);
            UICamera.Click(view.FindChild("left/grid/999_yq"));
        }

        public void Dispose()
        {
            session.Dispose();
        }

        // The page shows my code and the goals; the reached goal's button takes its reward (89_3).
        [Fact]
        public void ReachedGoalIsTakenFromItsButton()
        {
            Assert.Equal("ABC123", view.FindInChild<UILabel>("right_yq/code").text);
            Assert.True(view.FindChild("right_yq/unfinished").activeSelf);
            Assert.Equal("(3/3)", view.FindInChild<UILabel>("right_yq/tg1/count/count").text);
            Assert.Equal("(1/5)", view.FindInChild<UILabel>("right_yq/tg2/count/count").text);
            Assert.False(view.FindInChild<Button>("right_yq/tg2/btnGet").isEnabled);
            Button take = view.FindInChild<Button>("right_yq/tg1/btnGet");
            Assert.True(take.isEnabled);

            UICamera.Click(take.gameObject);
            session.StepUntil(() => mode.CodeTargets[0].state == 2);

            Assert.Equal(0u, mode.CodeTargets[1].state);
            Assert.Empty(session.Shown);
        }

        // A friend's code that does not exist (89_4) shows the error and leaves no friend bound.
        [Fact]
        public void UnknownFriendCodeShowsTheError()
        {
            view.FindInChild<UIInput>("right_yq/input").value = "NOPE";
            Button ok = view.FindInChild<Button>("right_yq/input/btnOk");
            UICamera.Click(ok.gameObject);
            session.StepUntil(() => session.Shown.Count > 0);

            Assert.Equal(new[] { "This invite code does not exist" }, session.Shown);
            Assert.Equal(0u, mode.ICode.friendId);
        }
    }
}
