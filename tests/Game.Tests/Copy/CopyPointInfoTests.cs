using System;
using System.Collections.Generic;
using System.IO;
using com.game;
using com.game.module.test;
using com.net;
using Com.Game.Module.Copy;
using Game.Tests.Net;
using PCustomDataType;
using Proto;
using UnityEngine;
using Xunit;

namespace Game.Tests.Copy
{
    [Collection("AppNet")]
    public class CopyPointInfoTests : IDisposable
    {
        public CopyPointInfoTests()
        {
            PlayerLoop.Reset();
        }

        public void Dispose()
        {
            AppNet.main = null;
            PlayerLoop.Reset();
        }

        /// <summary>
        /// An 8_2 frame (the normal difficulty's info) dispatched by AppNet.main reaches
        /// CopyControl, which hands it to CopyPointMode: the attempts left and bought are kept,
        /// the stages passed count one star, and the mode raises UPDATE_SUPER_HARD_COUNT and
        /// UPDATE_COPYS_INFO.
        /// </summary>
        [Fact]
        public void DungeonMapInfoFrameUpdatesCopyPointMode()
        {
            com.game.Main.Main main = NetTestHelpers.NewMain();
            // CopyControl registers its handlers on AppNet.main when it is first created.
            ServerSession.Fresh<CopyControl>();
            CopyPointMode mode = Singleton<CopyPointMode>.Instance;
            List<int> codes = new List<int>();
            DataUpateHandler handler = (sender, code) => codes.Add(code);
            mode.dataUpdated += handler;
            try
            {
                PDungeonMapInfo info = new PDungeonMapInfo();
                info.group = 1;
                info.remainTimes = 7;
                info.buyTimes = 2;
                info.passedList.Add(10101);
                info.passedList.Add(10102);
                MemoryStream body = new MemoryStream();
                proto_util.writeUByte(body, 8);
                proto_util.writeUByte(body, 2);
                info.write(body);
                NetData frame = new NetData((int)body.Length);
                Array.Copy(body.ToArray(), frame.GetBuffer(), body.Length);

                main.PushData(frame);
                PlayerLoop.Step();

                Assert.Equal(new List<int> { mode.UPDATE_SUPER_HARD_COUNT, mode.UPDATE_COPYS_INFO }, codes);
                Assert.Equal(7u, mode.NormalRemainTimes);
                Assert.Equal(2u, mode.NormalAddTimes);
                Assert.Equal(1, mode.GetStarNum(10102));
                Assert.Equal(0, mode.GetStarNum(10103));
                Assert.Equal(new List<uint> { 10101, 10102 }, mode.GetPointInfo(1).passedList);
            }
            finally
            {
                mode.dataUpdated -= handler;
            }
        }
    }
}
