using System;
using System.Collections.Generic;
using com.game;
using com.game.module.main;
using com.game.module.map;
using com.game.module.test;
using com.game.vo;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.World
{
    /// <summary>
    /// Going to another map through the world map as the program joins it: the map block of the
    /// main screen's left part opens MapView, its world tab opens SubWorldMapView with an entry a
    /// map (config SysMapVo), and pressing an entry closes the map and asks for the scene change
    /// (4_1); the server's answer puts the player on the new map.
    /// </summary>
    [Collection("AppNet")]
    public class WorldMapTests : IDisposable
    {
        private ServerSession session = new ServerSession("../World/world.script");
        private List<int> codes;

        public WorldMapTests()
        {
            ServerSession.Fresh<MapControl>();
            Singleton<MapMode>.Instance.Clear();
            codes = session.Record(Singleton<MapMode>.Instance);
            Internal.Fresh("Assets.Scripts.com.game.module.Map.MapView");
            Internal.Fresh("Assets.Scripts.com.game.module.Map.SubWorldMapView");
            Internal.Fresh("Assets.Scripts.com.game.module.Map.SubCurMapView");
            // The role the start chose (job 1, sex 1), whose display the new scene makes.
            MeVo.instance.job = 1;
            MeVo.instance.sex = 1;
            AppMap.Instance.me = null;
            MapParser.Instance.MapId = 10000;
            Singleton<MainView>.Instance.OpenView();
            session.StepUntil(() => Singleton<MainLeftView>.Instance.IsOpened);
            // The loads the main view asked for are delivered first: a load whose callback throws
            // (a view left in a state by another test) drops the rest of its frame's loads.
            session.Step(5);
        }

        public void Dispose()
        {
            Singleton<MapMode>.Instance.Clear();
            MapParser.Instance.MapId = 0;
            session.Dispose();
            AppMap.Instance.me = null;
        }

        /// <summary>
        /// Opens the world map from the main screen and presses entry index (the gathering tests
        /// take the player to the wild field this way too).
        /// </summary>
        internal static void PressWorldMapEntry(ServerSession session, int index)
        {
            Button map = Singleton<MainLeftView>.Instance.FindInChild<Button>("map");
            UICamera.Click(map.gameObject);
            object view = Internal.Instance("Assets.Scripts.com.game.module.Map.MapView");
            session.StepUntil(() => (bool)Internal.Get(view, "IsOpened"));
            GameObject mapView = (GameObject)Internal.Get(view, "gameObject");
            UICamera.Click(mapView.FindChild("toggleWorld"));
            object world = Internal.Instance("Assets.Scripts.com.game.module.Map.SubWorldMapView");
            Assert.True((bool)Internal.Get(world, "IsOpened"));

            UIWidgetContainer entry = mapView.FindInChild<UIWidgetContainer>("worldMap/" + index);
            UICamera.Press(entry.gameObject, true);
            Assert.False((bool)Internal.Get(view, "IsOpened"));
        }

        [Fact]
        public void PressingAWorldMapEntryTakesThePlayerToThatMap()
        {
            PressWorldMapEntry(session, 0);
            session.StepUntil(() => codes.Contains(MapMode.UPDATE_CHANGE_SCENE_OVER));
            Assert.Equal(99999u, Singleton<MapMode>.Instance.CurMapId);
            Assert.Equal(99999u, MapParser.Instance.MapId);
        }

        [Fact]
        public void RefusedMapChangeShowsTheErrorAndKeepsTheMap()
        {
            PressWorldMapEntry(session, 12);
            session.StepUntil(() => session.Shown.Contains("The server is full"));
            Assert.False(Singleton<MapMode>.Instance.IsChangingScene);
            Assert.Equal(10000u, MapParser.Instance.MapId);
            // The main screen's map block stays, for another travel.
            Assert.True(Singleton<MainLeftView>.Instance.IsOpened);
            Assert.True(Singleton<MainLeftView>.Instance.FindChild("map").activeInHierarchy);
        }
    }
}
