using System;
using System.Net;
using System.Net.Sockets;
using Assets.Scripts.com.game.consts;
using com.game;
using com.game.manager;
using com.game.module.test;
using com.net;
using com.net.interfaces;
using Com.Game.Module.SystemSetting;
using Game.Tests.Net;
using Game.Tests.UI;
using UnityEngine;
using Xunit;

namespace Game.Tests.World
{
    /// <summary>
    /// The scene's player cap set in the settings window is kept by SystemSettingMode and saved
    /// to the server (11_2) as the window closes; the peer reads what reaches the socket.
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
            BaseDataMgr.instance.Init();
            NetTestHelpers.NewMain();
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
            UITest.CloseAllAndReset();
            socket.close();
            peer.Close();
            listener.Stop();
            AppNet.gameNet = null;
            AppNet.main = null;
            ServerSession.Fresh(typeof(SystemSettingMode));
            ServerSession.Fresh(typeof(SystemSettingControl));
        }

        /// <summary>
        /// The value of the first 11_2 frame for key 1 (the player cap) the peer reads: a frame is
        /// its u16 length, then checksum (4), sequence (2), command (2), u32 key and u32 value.
        /// </summary>
        private uint SavedCap()
        {
            while (true)
            {
                byte[] length = NetTestHelpers.Read(peer, 2);
                byte[] frame = NetTestHelpers.Read(peer, length[0] << 8 | length[1]);
                if (frame[6] == 11 && frame[7] == 2 && frame[11] == 1)
                {
                    return (uint) (frame[12] << 24 | frame[13] << 16 | frame[14] << 8 | frame[15]);
                }
            }
        }

        [Fact]
        public void PlayerCapSetInTheSettingsWindowIsSavedAsItCloses()
        {
            // The window as the game opens it (UIGuideConst 559), then its window tab pressed.
            UIGuideConst.openByUIGuideID(559);
            SystemSettingNewView window = Singleton<SystemSettingNewView>.Instance;
            UITest.StepUntil(() => window.IsOpened);
            UICamera.Click(window.FindChild("tab/tog_window"));
            SystemSettingView view = Singleton<SystemSettingView>.Instance;
            Assert.True(view.IsOpened);

            // 0.4 of the slider's 50 players.
            view.FindInChild<UISlider>("window/sldPlayer").value = 0.4f;
            UICamera.Click(window.FindChild("btn_close"));

            Assert.Equal(20u, SavedCap());
            Assert.Equal(20u, Singleton<SystemSettingMode>.Instance.sysMaxPlayerNumInScene);
        }
    }
}
