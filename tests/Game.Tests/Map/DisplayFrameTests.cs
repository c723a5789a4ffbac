using System;
using System.Collections.Generic;
using Assets.Scripts.com.game.utils.Tile;
using com.game;
using com.game.module.main;
using com.game.module.map;
using com.game.module.test;
using com.game.vo;
using com.u3d.bases.consts;
using com.u3d.bases.display.character;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Map
{
    // The map's displays move and act once a frame: Main's Update runs AppMap.Render, which
    // updates each display (its walk, controllers, AI and skills). The player's display is the
    // one entering the main city's scene makes (4_1 answered from frame.script).
    [Collection("AppNet")]
    public class DisplayFrameTests : IDisposable
    {
        private ServerSession client = new ServerSession("../Map/frame.script");

        public DisplayFrameTests()
        {
            NewHero();
            MapMode map = Singleton<MapMode>.Instance;
            MapParser.Instance.ResetMap();
            map.changeScene(10000u);
            client.StepUntil(() => map.CurMapId == 10000u);
            map.ChangeSceneOver();
            client.StepUntil(() => !MapParser.Instance.IsChange && AppMap.Instance.me != null);
        }

        /// <summary>
        /// The role the start chose, before its first scene makes its display (the gathering tests
        /// walk it too).
        /// </summary>
        internal static void NewHero()
        {
            // The models' action data, as the start loads it (its idle turns to run on walking).
            ActionMgr.initActData(Resources.Load<TextAsset>("actiondata").bytes);
            MeVo.instance.job = 1;
            MeVo.instance.sex = 1;
            // Alive, as the role info (3_1) makes the player before the scene: a dead display
            // neither jumps nor walks.
            MeVo.instance.CurHp = 100;
            ServerSession.Fresh<MapControl>();
            Singleton<MapMode>.Instance.Clear();
            AppMap.Instance.me = null;
        }

        public void Dispose()
        {
            Singleton<MapMode>.Instance.Clear();
            MapParser.Instance.MapId = 0;
            client.Dispose();
            AppMap.Instance.me = null;
            MeVo.instance.CurHp = 0;
        }

        /// <summary>
        /// The jump the battle view's jump button asks for (MeDisplay.Jump): the player's display
        /// rises over the following frames, then falls and lands.
        /// </summary>
        [Fact]
        public void PlayerJumpsAndLandsOverTheFrames()
        {
            MeDisplay me = AppMap.Instance.me;
            float startY = me.Position.y;
            me.Jump();

            client.Step(5);
            Assert.True(me.IsJumping);
            Assert.True(me.Position.y > startY);
            float high = me.Position.y;
            client.StepUntil(() => !me.IsJumping);
            Assert.True(me.Position.y < high);
        }

        /// <summary>
        /// The walk AutoRoad gives (MoveToTile): over Main's frames the player's display runs
        /// along the path a tile at a time, arrives at the target tile and stands idle there.
        /// </summary>
        [Fact]
        public void PlayerWalksToATileOverTheFrames()
        {
            MeDisplay me = AppMap.Instance.me;
            int startTx = TileConstant.ToTile(me.Position.x);
            int ty = TileConstant.ToTile(me.Position.y);
            // An open view (the city's side panels, once open) stops a walk below level 60
            // (MeAIController.CheckViewOpen): the game's walks close them first, as AutoWabao does.
            client.StepUntil(() => Singleton<MainRightView>.Instance.IsOpened);
            ViewManager.CloseAllView();
            bool arrived = false;
            Assert.True(me.MoveToTile((ushort)(startTx + 3), (ushort)ty, delegate { arrived = true; }));

            List<int> tiles = new List<int>();
            client.StepUntil(delegate
            {
                int tx = TileConstant.ToTile(me.Position.x);
                if (tiles.Count == 0 || tiles[tiles.Count - 1] != tx)
                {
                    tiles.Add(tx);
                }
                return arrived;
            });
            Assert.Equal(new List<int> { startTx, startTx + 1, startTx + 2, startTx + 3 }, tiles);
            Assert.Equal(ty, TileConstant.ToTile(me.Position.y));
            client.Step(2);
            Assert.Equal(ActionState.IDEL, me.ActState);
        }
    }
}
