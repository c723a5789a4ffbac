using System;
using System.Collections.Generic;
using Assets.Scripts.com.game.utils.Tile;
using com.game;
using com.game.module.main;
using com.game.module.map;
using com.game.module.test;
using com.game.vo;
using com.u3d.bases.display.character;
using Com.Game.Module.Role;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Welfare
{
    // Digging for treasure: with the dig sites the server sent (67_1), using the low dig item
    // (DiggerModle.AutoWabao, as the bag's use button calls it) walks the player to its site on
    // the map; on arrival the main screen's dig button (MianTipsView) shows. Answers come from
    // digger.script.
    [Collection("AppNet")]
    public class DiggerTests : IDisposable
    {
        private ServerSession server = new ServerSession("../Welfare/digger.script");
        private object mode = Internal.Fresh("Assets.Scripts.com.game.module.WaBao.DiggerModle");
        private int level = MeVo.instance.Level;

        public DiggerTests()
        {
            // The hero's action data, with its turn from idle to run (the walk).
            ActionMgr.initActData(Resources.Load<TextAsset>("actiondata").bytes);
            Internal.Fresh("Assets.Scripts.com.game.module.WaBao.DiggerControl");
            ServerSession.Listen<RoleControl>();
            ServerSession.Fresh<TransPowerMode>();
            ServerSession.Fresh<MianTipsView>();
            // The role on the main city's map (level 15, where the dig button shows), as logging
            // in and entering the scene make it.
            MeVo.instance.Level = 15;
            MeVo.instance.job = 1;
            MeVo.instance.sex = 1;
            MeVo.instance.mapId = 10000;
            MapParser.Instance.MapId = 10000;
            MapParser.Instance.Phase = 1;
            Singleton<MapMode>.Instance.CurMapId = 10000;
            Singleton<MapMode>.Instance.IsFirstInToScene = false;
            ServerSession.Fresh<MapControl>().CreateMe(() => { });
            Singleton<MainView>.Instance.OpenView();
            server.StepUntil(() => Singleton<MianTipsView>.Instance.IsOpened && AppMap.Instance.me != null
                && MeVo.instance.CurHp > 0 && Internal.Get(mode, "listDiggerPos") != null);
        }

        public void Dispose()
        {
            server.Dispose();
            AppMap.Instance.me = null;
            MapParser.Instance.MapId = 0;
            Singleton<MapMode>.Instance.CurMapId = 0;
            Singleton<MapMode>.Instance.IsFirstInToScene = true;
            MeVo.instance.mapId = 0;
            MeVo.instance.Level = level;
        }

        [Fact]
        public void DigItemWalksToItsSiteAndTheDigButtonShows()
        {
            MeDisplay me = AppMap.Instance.me;
            Assert.NotEqual(8, TileConstant.ToTile(me.Position.x));
            Internal.Call(mode, "AutoWabao", 100021u);
            Button dig = Singleton<MianTipsView>.Instance.btn_wabao;
            server.StepUntil(() => dig.gameObject.activeSelf);
            // Shown on arrival by the site (8, 5): the road leaves out its last tile (cut 1).
            Assert.Equal(7, TileConstant.ToTile(me.Position.x));
            Assert.Equal(5, TileConstant.ToTile(me.Position.y));
            Assert.True((bool)Internal.Get(mode, "ShowTips"));
        }
    }
}
