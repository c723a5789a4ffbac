/*
 * Shared helpers for the network tests: a collection that runs its tests one at a time, a fresh
 * Main installed as AppNet.main, a polling wait with a timeout, and a read of an exact number of
 * bytes from a socket.
 */
using System;
using System.Net.Sockets;
using System.Threading;
using com.game;
using UnityEngine;
using Xunit;

namespace Game.Tests.Net
{
    // Tests that use AppNet's statics (main, gameNet, uniq) or NetSocket.crypto run one at a time.
    [CollectionDefinition("AppNet", DisableParallelization = true)]
    public class AppNetCollection
    {
    }

    internal static class NetTestHelpers
    {
        /// <summary>A Main on a scene object, set as AppNet.main.</summary>
        public static com.game.Main.Main NewMain()
        {
            // Main is a component, so it needs a GameObject. Setting AppNet.main is what lets
            // Controls created afterwards register their handlers on it.
            com.game.Main.Main main = new GameObject("Main").AddComponent<com.game.Main.Main>();
            AppNet.main = main;
            return main;
        }

        public static void WaitFor(Func<bool> done)
        {
            // Polls every 5 ms and fails the test after 20 seconds instead of hanging.
            DateTime end = DateTime.UtcNow.AddSeconds(20);
            while (!done())
            {
                Assert.True(DateTime.UtcNow < end, "timed out");
                Thread.Sleep(5);
            }
        }

        public static byte[] Read(Socket socket, int count)
        {
            byte[] buffer = new byte[count];
            int got = 0;
            // A receive that waits longer than 5 seconds throws, so a missing frame fails the test
            // instead of blocking it.
            socket.ReceiveTimeout = 5000;
            while (got < count)
            {
                // Receive may return fewer bytes than asked for, so the loop keeps reading into
                // the rest of the buffer; a return of 0 means the peer closed.
                int n = socket.Receive(buffer, got, count - got, SocketFlags.None);
                Assert.True(n > 0, "peer closed");
                got += n;
            }
            return buffer;
        }
    }
}
