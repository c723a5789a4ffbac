using System;
using System.Collections.Generic;
using com.game.module.test;
using Game.Tests.Net;
using Xunit;

namespace Game.Tests.Copy
{
    // Gathering a resource node as the program joins it: the gathering bar (CollectView) starts
    // (CollectMode.CollectStart, 62_1) and, when full, finishes (CollectEnd, 62_2) the gathering;
    // CollectControl raises the start and stop events the bar follows and shows what was found. A
    // refused start stops the bar and shows its error. The bar itself opens on a trap in a scene,
    // so the tests go through the mode. Answered by the server stand-in from copy.script.
    [Collection("AppNet")]
    public class CollectTests : IDisposable
    {
        private ServerSession session = new ServerSession("../Copy/copy.script");
        private CollectMode mode;
        private List<int> events = new List<int>();
        private DataUpateHandlerWithParam handler;

        public CollectTests()
        {
            ServerSession.Fresh<CollectControl>();
            mode = ServerSession.Fresh<CollectMode>();
            handler = (sender, code, param) => events.Add(code);
            mode.dataUpdatedWithParam += handler;
        }

        public void Dispose()
        {
            mode.dataUpdatedWithParam -= handler;
            session.Dispose();
        }

        [Fact]
        public void GatheringStartsAndFinishesWithWhatWasFound()
        {
            mode.CollectStart(901, CollectType.Trap);
            session.StepUntil(() => events.Contains(CollectMode.EVENT_COLLECTSTART));
            Assert.Equal(901u, mode.collectId);

            mode.CollectEnd();
            session.StepUntil(() => events.Contains(CollectMode.EVENT_COLLECTSTOP));
            // Nothing found on a node without its own text: the plain message.
            Assert.Equal(LanguageManager.GetWord("CollectControl_100"), session.LastMessage);
        }

        [Fact]
        public void ARefusedStartStopsTheBarAndShowsItsError()
        {
            mode.CollectStart(902, CollectType.Trap);
            session.StepUntil(() => events.Contains(CollectMode.EVENT_COLLECTSTOP));
            Assert.DoesNotContain((int)CollectMode.EVENT_COLLECTSTART, events);
            Assert.Equal("Someone else is gathering this", session.LastMessage);
        }
    }
}
