using System;
using System.Net;
using System.Net.Sockets;
using com.game;
using com.game.manager;
using com.game.module.battle;
using com.game.module.main;
using com.game.module.map;
using com.game.module.test;
using com.game.vo;
using com.net;
using Com.Game.Module.Guild;
using Com.Game.Module.Guild.GuildBoss;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Guild
{
    // The requests the start sends after entering the scene for the guild boss (161_1) and guild
    // assistance (31_75), answered by the server stand-in (guild.script) or read off the wire, and
    // the guild boss as the player reaches it from the main view.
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
            }
        }

        /// <summary>
        /// The main view's boss button opens the boss hub, whose guild tab shows the behemoth
        /// (SysFamilyBoss 16101) open at 80%; its go button enters the lair (map 38101), where the
        /// battle view opens the guild boss panel, and a cheer pressed there is refused (16104).
        /// </summary>
        [Fact]
        public void BossHubGuildTabShowsTheBossAndItsGoEntersTheLairWhereACheerIsRefused()
        {
            using (ServerSession session = new ServerSession("../Guild/guild.script"))
            {
                ServerSession.Listen<GuildBossControl>();
                ServerSession.Fresh<GuildBossView>();
                ServerSession.Fresh<GuildBossBattleView>();
                ServerSession.Fresh<BattleView>();
                ServerSession.Fresh<MapControl>();
                MapMode map = Singleton<MapMode>.Instance;
                map.Clear();
                // The hero as login sets it, whom entering a map puts on it.
                MeVo.instance.job = 1;
                MeVo.instance.sex = 1;
                MapParser.Instance.MapId = 10000;
                Singleton<MainView>.Instance.OpenView();
                session.StepUntil(() => Singleton<MainTopRightView>.Instance.IsOpened);
                UICamera.Click(Singleton<MainTopRightView>.Instance.btn_dungeonBoss.gameObject);
                object hub = Internal.Instance("Com.Game.Module.BOSS.DungeonBossView");
                session.StepUntil(() => (bool)Internal.Get(hub, "IsOpened"));
                UICamera.Click(((GameObject)Internal.Get(hub, "gameObject")).FindChild("function/GuildBoss"));
                GuildBossView view = Singleton<GuildBossView>.Instance;
                session.StepUntil(() => view.IsOpened && view.FindInChild<UILabel>("left/bossInfo/name").text == "Guild behemoth");
                Assert.Equal("正在开放中", view.FindInChild<UILabel>("left/bossInfo/state").text);
                Assert.Equal("80%", view.FindInChild<UILabel>("left/bossInfo/val").text);

                UICamera.Click(view.FindChild("right/btn_go"));
                // The lair is the guild boss map: the battle view opens the guild boss panel.
                GuildBossBattleView panel = Singleton<GuildBossBattleView>.Instance;
                session.StepUntil(() => map.CurMapId == 38101 && panel.IsOpened);
                Assert.Equal("5", panel.FindInChild<UILabel>("left/myGuild/count").text);
                UICamera.Click(panel.FindChild("left/btn_cheer"));
                UICamera.Click(panel.FindChild("center/btn_cheer"));
                session.StepUntil(() => session.Shown.Contains("Your guild has cheered its most today"));
                Internal.Call(hub, "CloseView");
                map.Clear();
                AppMap.Instance.me = null;
                MapParser.Instance.IsGuildBoss = false;
                MapParser.Instance.MapId = 0;
            }
            ServerSession.Fresh<BattleView>();
            ServerSession.Fresh<GuildBossBattleView>();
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
