using System;
using System.Collections.Generic;
using com.game;
using com.game.manager;
using com.game.module.login;
using com.game.module.rolecreate;
using com.game.module.test;
using com.game.Public.Confirm;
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
    // -> create (1_2) / choose (1_3) / delete (1_4), answered by the server stand-in from login.script.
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
            Assert.Equal(2001u, MeVo.instance.WingId);
            Assert.False(Singleton<RoleCreateView>.Instance.IsOpened);
        }

        [Fact]
        public void ANewAccountCreatesARoleAndTakenOrEmptyNamesAreRefused()
        {
            PressLogin("newbie");
            StepUntil(RoleViewShown);
            Assert.Empty(Singleton<LoginMode>.Instance.LoginInfos);

            // Create mode: an empty name is stopped by the view itself, which says so in the box.
            RoleCreateView view = Singleton<RoleCreateView>.Instance;
            UIInput input = view.FindInChild<UIInput>("view/create/bottom/inp_name");
            GameObject enter = view.FindChild("view/anchor/btn_enter");
            input.value = string.Empty;
            UICamera.Click(enter);
            Assert.Equal(LanguageManager.GetWord("RoleCreateView_600"), input.label.text);

            // A taken name comes back with the server's code 10; the server's code 11 for an
            // empty name never came, so the empty one was not sent.
            input.value = "Hero";
            UICamera.Click(enter);
            string taken = BaseDataMgr.instance.GetErrorCodeVo(10).desc;
            StepUntil(() => MessageManager.messages.Contains(taken));
            Assert.DoesNotContain(BaseDataMgr.instance.GetErrorCodeVo(11).desc, MessageManager.messages);
            Assert.True(view.IsOpened);

            // A free name makes the role, which enters the world at once.
            input.value = "Someone";
            UICamera.Click(enter);
            StepUntil(() => Singleton<LoginMode>.Instance.LoginInfos.Length == 1);
            Assert.Equal(1002u, Singleton<LoginMode>.Instance.LoginInfos[0].id);
        }

        [Fact]
        public void ASecondRoleIsDeletedThroughTheDialogAndTheLastOneIsKept()
        {
            PressLogin("twins");
            StepUntil(RoleViewShown);
            LoginMode mode = Singleton<LoginMode>.Instance;
            RoleCreateView view = Singleton<RoleCreateView>.Instance;
            GameObject delete = view.FindChild("view/select/TR/btn_del");

            // Alt (the second slot) chosen, deleted and confirmed (the dialog's OK waits 3 s): 1_4.
            UICamera.Click(view.FindChild("view/select/anchor/role/ScrollView/Grid/1"));
            UICamera.Click(delete);
            ConfirmView dialog = ConfirmMgr.Instance.current;
            StepUntil(() => dialog.gameObject != null && dialog.gameObject.FindInChild<Button>("tanchuang1/btn_ok").isEnabled);
            UICamera.Click(dialog.gameObject.FindChild("tanchuang1/btn_ok"));
            StepUntil(() => mode.LoginInfos.Length == 1);
            Assert.Equal("Hero", mode.LoginInfos[0].name);

            // The last role: the view's own rule refuses, with no dialog.
            int dialogs = ConfirmMgr.Instance.alertList.Count;
            UICamera.Click(delete);
            Assert.Contains(LanguageManager.GetWord("RoleCreateView_Del_Condition_RoleNum"), MessageManager.messages);
            Assert.Equal(dialogs, ConfirmMgr.Instance.alertList.Count);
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
