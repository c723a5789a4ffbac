/*
 * Checks that a frame pushed from another thread is only queued. The next player-loop step
 * delivers it on the test thread to every handler of its command, in the order the handlers were
 * added. The frame's first two bytes are the command (5 and 1 give 0x0501), and each handler's
 * stream starts at the body byte 42.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using com.game;
using com.net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Net
{
    [Collection("AppNet")]
    public class DispatchTests : IDisposable
    {
        public DispatchTests()
        {
            PlayerLoop.Reset();
        }

        public void Dispose()
        {
            // Clears the static Main so that later tests in the collection do not dispatch to this
            // one.
            AppNet.main = null;
            PlayerLoop.Reset();
        }

        [Fact]
        public void FrameFromReaderThreadReachesEveryHandlerOfItsCommandOnMainThread()
        {
            com.game.Main.Main main = NetTestHelpers.NewMain();
            int mainThread = Thread.CurrentThread.ManagedThreadId;
            List<string> calls = new List<string>();
            main.addCMD(0x0501, data => calls.Add("a" + data.GetMemoryStream().ReadByte() + (Thread.CurrentThread.ManagedThreadId == mainThread)));
            main.addCMD(0x0501, data => calls.Add("b" + data.GetMemoryStream().ReadByte() + (Thread.CurrentThread.ManagedThreadId == mainThread)));

            NetData frame = new NetData(3);
            frame.GetBuffer()[0] = 5;
            frame.GetBuffer()[1] = 1;
            frame.GetBuffer()[2] = 42;
            Thread reader = new Thread(() => main.PushData(frame));
            reader.Start();
            // Join makes sure PushData has returned, so an empty call list proves the push only
            // queued the frame.
            reader.Join();
            Assert.Empty(calls);
            Assert.Equal(1, main.GetDataPackNum());

            PlayerLoop.Step();
            // Both handlers ran on the test thread and both read 42. Each one gets a stream that
            // starts at the body, not one the other handler has already read.
            Assert.Equal(new[] { "a42True", "b42True" }, calls.ToArray());
            Assert.Equal(0, main.GetDataPackNum());
        }
    }
}
