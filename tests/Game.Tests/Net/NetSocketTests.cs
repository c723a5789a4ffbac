/*
 * Runs NetSocket against a loopback TcpListener peer, so both wire directions can be checked byte
 * by byte. The constructor resets the loop, sets crypto to 0, connects the socket (set as
 * AppNet.gameNet) and waits until the socket reports linked. Dispose closes both ends and clears
 * the statics. A frame is a 2-byte length counting the bytes after it, a 4-byte checksum, a 2-byte
 * sequence, a 2-byte command and the body. A frame with no body therefore has length 8 and is 10
 * bytes in all.
 */
using System;
using System.Net;
using System.Net.Sockets;
using com.game;
using com.net;
using com.game.module.test;
using com.net.interfaces;
using Proto;
using UnityEngine;
using Xunit;

namespace Game.Tests.Net
{
    [Collection("AppNet")]
    public class NetSocketTests : IDisposable
    {
        /// <summary>
        /// Port 0 lets the system pick a free port, which is read back from LocalEndpoint once the
        /// listener has started.
        /// </summary>
        private TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        private ISocket socket;
        private Socket peer;

        public NetSocketTests()
        {
            PlayerLoop.Reset();
            NetSocket.crypto = 0;
            listener.Start();
            socket = NetFactory.newSocket();
            AppNet.gameNet = socket;
            socket.connect(IPAddress.Loopback.ToString(), ((IPEndPoint) listener.LocalEndpoint).Port);
            peer = listener.AcceptSocket();
            // The status is polled because it may only become linked after connect has returned.
            NetTestHelpers.WaitFor(() => socket.GetNetStatus() == "linked");
        }

        public void Dispose()
        {
            socket.close();
            peer.Close();
            listener.Stop();
            NetSocket.crypto = 0;
            AppNet.gameNet = null;
            AppNet.main = null;
            PlayerLoop.Reset();
        }

        [Fact]
        public void ControlRequestReachesPeerAsEncodedAndReplyReachesControlHandler()
        {
            // Main first: a Control's constructor registers its handlers on AppNet.main. The
            // Control is made here rather than through Singleton, so its handlers are on this Main
            // even if another test made the singleton earlier.
            NetTestHelpers.NewMain();
            DragonBallControl control = new DragonBallControl();

            control.GetEnterNum();
            // The expected sequence bytes come from AppNet.uniq as it stands after the send.
            byte[] seq = ByteUtil.Number2Bytes((uint) AppNet.uniq, 2);
            // length 8 | checksum 0 (no crypto) | sequence | command 138_1, no body
            Assert.Equal(new byte[] { 0, 8, 0, 0, 0, 0, seq[0], seq[1], 138, 1 }, NetTestHelpers.Read(peer, 10));

            DragonBallSnatchInfoMsg_138_1 reply = null;
            // The model passes the decoded reply as the event's parameter, so the cast gives back
            // the message the control handled.
            Singleton<DragonBallModel>.Instance.dataUpdatedWithParam += (sender, code, param) => reply = (DragonBallSnatchInfoMsg_138_1) param;
            // 138_1: remainTimes u32 3, totalTimes u32 5
            peer.Send(new byte[] { 0, 16, 0, 0, 0, 0, 0, 1, 138, 1, 0, 0, 0, 3, 0, 0, 0, 5 });
            // Each poll steps the loop, because received frames reach their handlers only during a
            // step.
            NetTestHelpers.WaitFor(() => { PlayerLoop.Step(); return reply != null; });
            Assert.Equal(3u, reply.remainTimes);
            Assert.Equal(5u, reply.totalTimes);
        }

        [Fact]
        public void FrameWithWrongChecksumIsDroppedWhenCryptoIsSet()
        {
            com.game.Main.Main main = NetTestHelpers.NewMain();
            // With crypto set, the bad frame keeps checksum 1. The good frame gets the checksum
            // computed from its byte 6 onward with the same key, written into bytes 2 to 5.
            NetSocket.crypto = 0x5a5a;
            System.Collections.Generic.List<byte> bodies = new System.Collections.Generic.List<byte>();
            main.addCMD(0x0501, data => bodies.Add(data.GetBuffer()[2]));

            byte[] bad = { 0, 9, 0, 0, 0, 1, 0, 1, 5, 1, 1 };
            byte[] good = { 0, 9, 0, 0, 0, 0, 0, 2, 5, 1, 2 };
            ByteUtil.Number2Bytes(proto_util.CalcChecksum(good, 6, 0x5a5a), 4).CopyTo(good, 2);
            peer.Send(bad);
            peer.Send(good);
            NetTestHelpers.WaitFor(() => { PlayerLoop.Step(); return bodies.Count > 0; });
            // Only body byte 2 arrives: the bad frame, sent first, never reached the handler, and
            // the good frame after it still did.
            Assert.Equal(new byte[] { 2 }, bodies.ToArray());
        }
    }
}
