using System;
using System.Collections.Generic;
using System.IO;
using com.game;
using com.game.module.map;
using com.game.module.test;
using com.net;
using com.net.interfaces;
using Game.Tests.Net;
using Proto;
using UnityEngine;
using Xunit;

namespace Game.Tests.Map
{
    // A scene change through MapMode (request out), AppNet.main's dispatch (the server's 4_1 in),
    // MapControl and MapMode's data codes.
    [Collection("AppNet")]
    public class SceneChangeTests : IDisposable
    {
        // Keeps the frames the code sends instead of sending them.
        private class RecordingSocket : ISocket
        {
            public List<byte[]> Sent = new List<byte[]>();

            public void connect(string ip, int port)
            {
            }

            public void send(MemoryStream ms)
            {
                Sent.Add(ms.ToArray());
            }

            public string GetNetStatus()
            {
                return "linked";
            }

            public void close()
            {
            }
        }

        private RecordingSocket socket = new RecordingSocket();
        private com.game.Main.Main main;
        private MapMode mode;
        private List<int> codes = new List<int>();

        public SceneChangeTests()
        {
            PlayerLoop.Reset();
            main = NetTestHelpers.NewMain();
            AppNet.gameNet = socket;
            // MapControl registers its handlers on the Main it is created with: a fresh one for
            // each test.
            MapControl control = ServerSession.Fresh<MapControl>();
            mode = Singleton<MapMode>.Instance;
            mode.Clear();
            mode.dataUpdated += OnData;
        }

        public void Dispose()
        {
            mode.dataUpdated -= OnData;
            mode.Clear();
            AppNet.gameNet = null;
            AppNet.main = null;
            PlayerLoop.Reset();
        }

        private void OnData(object sender, int code)
        {
            codes.Add(code);
        }

        private static byte[] Be(uint value)
        {
            return new byte[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value };
        }

        // Frame 4_1 as the server sends it: u16 code, u32 map, u32 x, u32 y, u16 line.
        private void ServerSendsChangeScene(ushort code, uint mapId, uint x, uint y, ushort line)
        {
            List<byte> body = new List<byte>();
            body.Add(4);
            body.Add(1);
            body.Add((byte)(code >> 8));
            body.Add((byte)code);
            body.AddRange(Be(mapId));
            body.AddRange(Be(x));
            body.AddRange(Be(y));
            body.Add((byte)(line >> 8));
            body.Add((byte)line);
            NetData frame = new NetData(body.Count);
            body.CopyTo(frame.GetBuffer());
            main.PushData(frame);
            PlayerLoop.Step();
        }

        [Fact]
        public void ChangeSceneSendsRequestAndServerAnswerChangesMapAndLine()
        {
            Assert.True(mode.changeScene(10000u, false, 5f, 3f, 7u));
            Assert.Single(socket.Sent);
            List<byte> expected = new List<byte> { 4, 1 };
            expected.AddRange(Be(10000));
            expected.AddRange(Be(5));
            expected.AddRange(Be(3));
            expected.AddRange(Be(7));
            Assert.Equal(expected.ToArray(), socket.Sent[0]);
            Assert.True(mode.IsChangingScene);

            // A second change while the first is not answered is not sent.
            Assert.False(mode.changeScene(99999u));
            Assert.Single(socket.Sent);

            ServerSendsChangeScene(0, 10000u, 5, 3, 2);
            Assert.Equal(10000u, mode.CurMapId);
            Assert.Equal(2u, mode.Line);
            // The scene then loads (on this frame when it is the map already loaded).
            Assert.Equal(new[] { MapMode.UPDATE_LINE, MapMode.UPDATE_CHANGE_SCENE }, codes.GetRange(0, 2).ToArray());
        }

        [Fact]
        public void SceneOverRaisesItsCodeRunsTheCallbacksOnceAndEndsTheFirstEntry()
        {
            int called = 0;
            int opened = 0;
            mode.changeScene(10000u, true, 0f, 0f, 0u, delegate { called++; });
            mode.changeMapFunc = delegate { opened++; };
            ServerSendsChangeScene(0, 10000u, 0, 0, 1);
            mode.ChangeSceneOver();
            mode.ChangeSceneOver();
            Assert.Equal(new[] { MapMode.UPDATE_CHANGE_SCENE, MapMode.UPDATE_CHANGE_SCENE_OVER, MapMode.UPDATE_CHANGE_SCENE_OVER }, codes.ToArray());
            Assert.Equal(1, called);
            Assert.Equal(1, opened);
            Assert.False(mode.IsChangingScene);
            // The first entry ends on the next frame: the main view, which ends the change as it
            // opens, still reads it as the first.
            Assert.True(mode.IsFirstInToScene);
            PlayerLoop.Step();
            Assert.False(mode.IsFirstInToScene);

            // Already on 10000: nothing is sent unless forced.
            socket.Sent.Clear();
            Assert.False(mode.changeScene(10000u));
            Assert.True(mode.changeScene(10000u, true, 0f, 0f, 0u, null, true));
            Assert.Single(socket.Sent);
        }

        [Fact]
        public void RefusedChangeEndsTheWaitAndKeepsTheMap()
        {
            mode.changeScene(10000u);
            ServerSendsChangeScene(0, 10000u, 0, 0, 1);
            mode.ChangeSceneOver();
            // The main view, loaded on a later frame, ends the change again when it opens.
            for (int i = 0; i < 3; i++)
            {
                PlayerLoop.Step();
            }
            codes.Clear();

            Assert.True(mode.changeScene(99999u));
            ServerSendsChangeScene(3, 99999u, 0, 0, 1);
            Assert.Equal(10000u, mode.CurMapId);
            Assert.False(mode.IsChangingScene);
            Assert.Empty(codes);
            Assert.True(mode.changeScene(99999u));
        }
    }
}
