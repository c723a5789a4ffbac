using System;
using System.Collections.Generic;
using Com.Game.Module.CommonNewItemsAlert;
using com.game;
using com.game.module.main;
using com.game.module.map;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.Waiting;
using Game.Tests.Net;
using Xunit;

namespace Game.Tests.Copy
{
    // Gathering a resource node as the program joins it: the world map takes the player to the
    // wild field (map 10001), whose layout places the moon herb patch (trap 1001, MapParser.ShowTrap);
    // walking up to it, its trap controller opens the trap view, whose gather button lets the
    // gathering bar (CollectView) start (CollectMode.CollectStart, 62_1) and, when full, finish
    // (CollectEnd, 62_2) the gathering; CollectControl raises the start and stop events the bar
    // follows and shows what was found. A refused start stops the bar and shows its error.
    // Answered by the server stand-in from collect.script.
    [Collection("AppNet")]
    public class CollectTests : IDisposable
    {
        private ServerSession session = new ServerSession("../Copy/collect.script");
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
            // The patch's view asks again while the player stands by it; the goods' window.
            Singleton<CollectTrapView>.Instance.CloseView();
            Singleton<CommonNewItemsAlertView>.Instance.CloseView();
            Singleton<MapMode>.Instance.Clear();
            MapParser.Instance.MapId = 0;
            session.Dispose();
            AppMap.Instance.me = null;
            MeVo.instance.CurHp = 0;
        }

        [Fact]
        public void WalkingToTheWildFieldsHerbPatchGathersItsHerbs()
        {
            Game.Tests.Map.DisplayFrameTests.NewHero();
            MapMode map = Singleton<MapMode>.Instance;
            MapParser.Instance.MapId = 10000;
            Singleton<MainView>.Instance.OpenView();
            session.StepUntil(() => Singleton<MainLeftView>.Instance.IsOpened);
            session.Step(5);
            Game.Tests.World.WorldMapTests.PressWorldMapEntry(session, 2);
            session.StepUntil(() => map.CurMapId == 10001 && !MapParser.Instance.IsChange && AppMap.Instance.me != null);
            TrapDisplay patch = AppMap.Instance.trapList.Find(t => t.GetVo().Id == 1001);
            Assert.NotNull(patch);

            // A low-level walk stops while a view that waits or that the player closes is open.
            ViewManager.CloseAllView();
            session.StepUntil(() => !Singleton<WaitingView>.Instance.IsOpened);
            Assert.True(AppMap.Instance.me.MoveToTile(9, 5));
            session.StepUntil(() => Singleton<CollectTrapView>.Instance.IsOpened);
            Button gather = Singleton<CollectTrapView>.Instance.FindInChild<Button>("anchor/btn_equip");
            UICamera.Click(gather.gameObject);

            CollectView bar = Singleton<CollectView>.Instance;
            session.StepUntil(() => bar.IsShow);
            Assert.Equal(1001u, bar.collectId);
            Assert.Equal("Gathering moon herbs", bar.FindInChild<UILabel>("collect/ts").text);
            session.StepUntil(() => Singleton<CommonNewItemsAlertView>.Instance.IsOpened);
            Assert.Equal(0u, bar.collectId);
            Assert.False(bar.IsShow);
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
