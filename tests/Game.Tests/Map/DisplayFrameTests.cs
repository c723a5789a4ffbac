using System;
using com.game;
using com.game.module.map;
using com.game.module.test;
using com.game.vo;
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
            // The models' action data, as the start loads it.
            ActionMgr.initActData(Resources.Load<TextAsset>("actiondata").bytes);
            MeVo.instance.job = 1;
            MeVo.instance.sex = 1;
            ServerSession.Fresh<MapControl>();
            MapMode map = Singleton<MapMode>.Instance;
            map.Clear();
            AppMap.Instance.me = null;
            MapParser.Instance.ResetMap();
            map.changeScene(10000u);
            client.StepUntil(() => map.CurMapId == 10000u);
            map.ChangeSceneOver();
            client.StepUntil(() => !MapParser.Instance.IsChange && AppMap.Instance.me != null);
            // Alive, as the role info (3_1) makes the player: a dead display does not jump.
            MeVo.instance.CurHp = 100;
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
    }
}
