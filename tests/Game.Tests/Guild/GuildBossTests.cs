using System;
using System.Net;
using System.Net.Sockets;
using com.game;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Message;
using com.net;
using Com.Game.Module.Guild;
using Com.Game.Module.Guild.GuildBoss;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Guild
{
    // The requests the start sends after entering the scene for the guild boss (161_1) and guild
    // assistance (31_75), answered by the server stand-in (guild.script) or read off the wire.
    [Collection("AppNet")]
    public class GuildBossTests : IDisposable
    {
        public GuildBossTests()
        {
            PlayerLoop.Reset();
            BaseDataMgr.instance.Init();
            NetSocket.crypto = 0;
            NetTestHelpers.NewMain();
        }

        public void Dispose()
        {
            if (AppNet.gameNet != null)
            {
                AppNet.gameNet.close();
            }
            AppNet.gameNet = null;
            AppNet.main = null;
            PlayerLoop.Reset();
        }

        private static void Connect(int port)
        {
            AppNet.gameNet = NetFactory.newSocket();
            AppNet.gameNet.connect("127.0.0.1", port);
            NetTestHelpers.WaitFor(() => AppNet.gameNet.GetNetStatus() == "linked");
        }

        [Fact]
        public void BossInfoAskedAtStartReachesGuildBossModeAndRefusedCheerShowsItsError()
        {
            using (ServerSession session = new ServerSession("../Guild/guild.script"))
            {
                // Made here rather than through Singleton, so its handlers are on this Main.
                GuildBossControl control = new GuildBossControl();
                GuildBossMode mode = Singleton<GuildBossMode>.Instance;
                mode.bossId = 0;
                control.send_161_1();
                session.StepUntil(() => mode.bossId != 0);
                Assert.Equal(16101u, mode.bossId);
                Assert.Equal((byte)GuildBossState.Opening, mode.state);
                Assert.Equal(5, mode.myFamilyMember);

                int shown = MessageManager.messages.Count;
                control.send_161_4();
                session.StepUntil(() => GuildJoinTests.ShownSince(shown, "Your guild has cheered its most today"));
            }
        }

        [Fact]
        public void AssistRequestCarriesTheTimeItAsksFrom()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                Connect(((IPEndPoint)listener.LocalEndpoint).Port);
                using (Socket peer = listener.AcceptSocket())
                {
                    new GuildAssistControl().Send_31_75(1765584000);
                    byte[] seq = ByteUtil.Number2Bytes((uint)AppNet.uniq, 2);
                    // length 12 | checksum 0 | sequence | 31_75 | time
                    Assert.Equal(new byte[] { 0, 12, 0, 0, 0, 0, seq[0], seq[1], 31, 75, 0x69, 0x3C, 0xAC, 0x80 },
                        NetTestHelpers.Read(peer, 14));
                }
            }
            finally
            {
                listener.Stop();
            }
        }
    }
}
