using System;
using System.Collections.Generic;
using System.Reflection;
using com.game;
using com.game.manager;
using com.game.module.login;
using com.game.module.rolecreate;
using com.game.module.test;
using com.game.Public.Message;
using com.game.vo;
using com.net;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Login
{
    // The login path as a player goes it: LoginView (server restored from PlayerPrefs, account
    // typed, login pressed) -> connect -> account login (1_1) -> RoleCreateView with the role list
    // -> create (1_2) / choose (1_3), answered by the server stand-in from login.script.
    [Collection("AppNet")]
    public class LoginFlowTests : IDisposable
    {
        private GameServerProcess server = new GameServerProcess("login.script");

        public LoginFlowTests()
        {
            PlayerLoop.Reset();
            NetSocket.crypto = 0;
            BaseDataMgr.instance.Init();
            ActionMgr.initActData(Resources.Load<TextAsset>("actiondata").bytes);
            com.game.Main.Main main = NetTestHelpers.NewMain();
            AppNet.gameNet = NetFactory.newSocket();
            ServerSession.Listen<LoginControl>();
            MessageManager.messages.Clear();
            // The view outlives a test while the clock starts again with each: its last try goes.
            typeof(LoginView).GetField("startConnectTime", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(Singleton<LoginView>.Instance, 0f);

            // The server LoginView restores: the stand-in on this test's port.
            PlayerPrefs.SetString("UserServer", "1");
            PlayerPrefs.SetString("UserServerShowId", "1");
            PlayerPrefs.SetString("UserServerName", "Local");
            PlayerPrefs.SetString("UserServerIP", "127.0.0.1");
            PlayerPrefs.SetString("UserServerPort", server.Port.ToString());
            PlayerPrefs.SetString("UserServerState", ServerInfo.SERVER_STATE_NORMAL.ToString());
            PlayerPrefs.SetString("UserServerStateDesc", "");
            PlayerPrefs.SetString("UserServerOpenTime", "open");
        }

        public void Dispose()
        {
            foreach (IView view in new List<IView>(ViewManager.openViewList))
            {
                view.CloseView();
            }
            AppNet.gameNet.close();
            AppNet.gameNet = null;
            AppNet.main = null;
            PlayerLoop.Reset();
            server.Dispose();
        }

        private static void StepUntil(Func<bool> done)
        {
            NetTestHelpers.WaitFor(() => { PlayerLoop.Step(); return done(); });
        }

        // The role view shows itself once its icons have loaded.
        private static bool RoleViewShown()
        {
            return Singleton<RoleCreateView>.Instance.IsOpened && Singleton<RoleCreateView>.Instance.gameObject.activeSelf;
        }

        private static void PressLogin(string account)
        {
            LoginView view = Singleton<LoginView>.Instance;
            view.OpenView();
            StepUntil(() => view.IsOpened);
            // LoginView connects only once 8 s have passed since its last try (from the start).
            PlayerLoop.Step(8.5f);
            view.FindInChild<UIInput>("denglu/inp_account").value = account;
            UICamera.Click(view.FindChild("denglu/btn_daanniu2"));
        }

        [Fact]
        public void LoginShowsTheAccountsRolesAndEnteringTakesTheChosenOne()
        {
            PressLogin("player1");
            StepUntil(RoleViewShown);

            LoginMode mode = Singleton<LoginMode>.Instance;
            Assert.Equal("player1", mode.userName);
            Assert.Equal(1, mode.serverId);
            Assert.Equal(5, mode.serverOpenedDay);
            Assert.Equal("Hero", Assert.Single(mode.LoginInfos).name);
            Assert.Equal("player1", MeVo.instance.accountName);
            Assert.False(Singleton<LoginView>.Instance.IsOpened);

            // Select mode: the enter button chooses the selected role.
            UICamera.Click(Singleton<RoleCreateView>.Instance.FindChild("view/anchor/btn_enter"));
            StepUntil(() => mode.roleCreateTime != 0);
            Assert.Equal(3, mode.LogInNum);
            Assert.Equal("Hero", MeVo.instance.Name);
            Assert.False(Singleton<RoleCreateView>.Instance.IsOpened);
        }

        [Fact]
        public void ANewAccountCreatesARoleAndTakenOrEmptyNamesAreRefusedByTheServer()
        {
            PressLogin("newbie");
            StepUntil(RoleViewShown);
            Assert.Empty(Singleton<LoginMode>.Instance.LoginInfos);

            // Create mode: a taken name comes back with the server's code 10.
            RoleCreateView view = Singleton<RoleCreateView>.Instance;
            view.FindInChild<UIInput>("view/create/bottom/inp_name").value = "Hero";
            UICamera.Click(view.FindChild("view/anchor/btn_enter"));
            string taken = BaseDataMgr.instance.GetErrorCodeVo(10).desc;
            StepUntil(() => MessageManager.messages.Contains(taken));
            Assert.True(view.IsOpened);

            // An empty name sent to the server comes back with code 11.
            int shown = MessageManager.messages.Count;
            Singleton<LoginMode>.Instance.createRole(1, 1, 0, 0, 0, 0, 0, string.Empty, string.Empty);
            StepUntil(() => MessageManager.messages.Count > shown);
            Assert.Empty(Singleton<LoginMode>.Instance.LoginInfos);

            // A free name makes the role, which enters the world at once.
            Singleton<LoginMode>.Instance.createRole(1, 1, 0, 0, 0, 0, 0, "Someone", string.Empty);
            StepUntil(() => Singleton<LoginMode>.Instance.LoginInfos.Length == 1);
            Assert.Equal(1002u, Singleton<LoginMode>.Instance.LoginInfos[0].id);
        }

        [Fact]
        public void AnEmptyAccountNameGetsTheGamesMessageAndNoConnection()
        {
            PressLogin(string.Empty);
            PlayerLoop.Step();

            Assert.Contains(LanguageManager.GetWord("LoginView_1900"), MessageManager.messages);
            Assert.Equal("unlink", AppNet.gameNet.GetNetStatus());
        }
    }
}
