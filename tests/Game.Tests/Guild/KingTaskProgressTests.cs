using System;
using System.Collections.Generic;
using com.game.module.test;
using Com.Game.Module.KingWar;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Guild
{
    // The king war's task grid (KingWarOneSimpleView) told of one task's progress: the server
    // pushes it (155_15) and KingWarControl hands it to KingWarMode; the panel redraws that task
    // and, when a row is thereby finished, lights its reward. Answers come from
    // kingprogress.script.
    [Collection("AppNet")]
    public class KingTaskProgressTests : IDisposable
    {
        private ServerSession session = new ServerSession("../Guild/kingprogress.script");

        public void Dispose()
        {
            session.Dispose();
        }

        [Fact]
        public void PushedProgressFinishingARowMakesItsRewardClaimable()
        {
            KingWarMode mode = ServerSession.Fresh<KingWarMode>();
            ServerSession.Fresh<KingWarControl>();
            KingWarView view = ServerSession.Fresh<KingWarView>();
            List<int> codes = session.Record(mode);
            view.OpenViewByType(KingWarView.KingWarEnum.war);
            session.StepUntil(() => view.IsOpened && codes.Contains(KingWarMode.UPDATE_SOMETASKINFO));
            PlayerLoop.Step();

            const string panel = "KingWarView/PhaseOne/";
            Assert.Equal("[00cc2d]1[-][62432b]/1[-]", view.FindInChild<UILabel>(panel + "bag/grid/3/lab_num").text);
            Assert.True(view.FindChild(panel + "bag/grid/3/Ok").activeSelf);
            Assert.True(mode.KingTaskRewardTips);
            Assert.True(view.FindChild(panel + "award/grid1/1/ui_effect").activeSelf);
        }
    }
}
