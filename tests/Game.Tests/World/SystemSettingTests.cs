using System;
using System.Net;
using System.Net.Sockets;
using com.game;
using com.game.module.test;
using com.net;
using com.net.interfaces;
using Com.Game.Module.SystemSetting;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.World
{
    /// <summary>
    /// The scene's player cap set through SystemSettingControl is kept by SystemSettingMode and
    /// saved to the server (11_2) only when it changes; the peer reads what reaches the socket.
    /// </summary>
    [Collection("AppNet")]
    public class SystemSettingTests : IDisposable
    {
        private TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        private ISocket socket;
        private Socket peer;

        public SystemSettingTests()
        {
            PlayerLoop.Reset();
            NetSocket.crypto = 0;
            listener.Start();
            socket = NetFactory.newSocket();
            AppNet.gameNet = socket;
            socket.connect(IPAddress.Loopback.ToString(), ((IPEndPoint) listener.LocalEndpoint).Port);
            peer = listener.AcceptSocket();
            NetTestHelpers.WaitFor(() => socket.GetNetStatus() == "linked");
            ServerSession.Fresh<SystemSettingMode>();
            ServerSession.Fresh<SystemSettingControl>();
        }

        public void Dispose()
        {
            socket.close();
            peer.Close();
            listener.Stop();
            AppNet.gameNet = null;
            ServerSession.Fresh<SystemSettingMode>();
            ServerSession.Fresh<SystemSettingControl>();
            PlayerLoop.Reset();
        }

        /// <summary>An 11_2 frame as it reaches the peer: key 1 (player cap) and the value.</summary>
        private static byte[] SaveFrame(byte value)
        {
            byte[] seq = ByteUtil.Number2Bytes((uint) AppNet.uniq, 2);
            return new byte[] { 0, 16, 0, 0, 0, 0, seq[0], seq[1], 11, 2, 0, 0, 0, 1, 0, 0, 0, value };
        }

        [Fact]
        public void PlayerCapIsSavedOnlyWhenItChanges()
        {
            SystemSettingControl control = Singleton<SystemSettingControl>.Instance;
            SystemSettingMode mode = Singleton<SystemSettingMode>.Instance;

            control.SetMaxPlayerNum(20);
            Assert.Equal(SaveFrame(20), NetTestHelpers.Read(peer, 18));
            Assert.Equal(20u, mode.sysMaxPlayerNumInScene);
            Assert.Equal(20u, mode.GetSystemSetting(SystemSettingMode.SettingType.maxPlayerNumInScene));

            // The same cap again sends nothing: the next frame on the wire is the later change.
            control.SetMaxPlayerNum(20);
            control.SetMaxPlayerNum(35);
            Assert.Equal(SaveFrame(35), NetTestHelpers.Read(peer, 18));
            Assert.Equal(35u, mode.sysMaxPlayerNumInScene);
        }
    }
}
