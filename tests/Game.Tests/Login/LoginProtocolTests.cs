/*
 * Sends each login request the way the game builds it, through the Module_1 writers or LoginMode,
 * over AppNet.gameNet, then checks the reply that the login.script session answers with. Every
 * test sends first and then calls Answer, which hooks a handler for the reply command on the
 * session's Main and steps the session until that handler has decoded a message. The command
 * number packs module and sub-command: 257 is 1*256+1 for 1_1, and 258 to 260 follow for 1_2 to
 * 1_4. xUnit makes a new instance per test, so every test gets its own session, and Dispose ends
 * it.
 */
using System;
using System.Collections.Generic;
using com.game;
using com.game.module.login;
using com.game.module.test;
using com.net;
using com.net.interfaces;
using Game.Tests.Net;
using Proto;
using UnityEngine;
using Xunit;

namespace Game.Tests.Login
{
    // The module-1 messages as written by Module_1 / LoginMode and read by the Login*Msg classes,
    // answered by the server stand-in from login.script over a real connection.
    [Collection("AppNet")]
    public class LoginProtocolTests : IDisposable
    {
        private ServerSession session = new ServerSession("login.script", false);

        public void Dispose()
        {
            session.Dispose();
        }

        /// <summary>
        /// Registers read for cmd on the session's Main before stepping, so a reply that arrives on
        /// the first step is not missed. It then steps until the handler has run. The class
        /// constraint lets null mean that no reply has come yet. The handler stays registered after
        /// the method returns.
        /// </summary>
        private T Answer<T>(uint cmd, Func<INetData, T> read) where T : class
        {
            T answer = null;
            session.Main.addCMD(cmd, data => answer = read(data));
            session.StepUntil(() => answer != null);
            return answer;
        }

        /// <summary>
        /// Both readers decode only the frame's body stream into a new message object, so each
        /// reply gets its own instance.
        /// </summary>
        private static LoginLoginMsg_1_1 ReadLogin(INetData data)
        {
            LoginLoginMsg_1_1 msg = new LoginLoginMsg_1_1();
            msg.read(data.GetMemoryStream());
            return msg;
        }

        private static LoginCreateRoleMsg_1_2 ReadCreate(INetData data)
        {
            LoginCreateRoleMsg_1_2 msg = new LoginCreateRoleMsg_1_2();
            msg.read(data.GetMemoryStream());
            return msg;
        }

        [Fact]
        public void LoginOfAnAccountWithARoleAnswersItsRoleList()
        {
            // Account player1 is known to the script with one role, so the reply lists role 1001,
            // Hero, level 12, with job and sex both 2.
            AppNet.gameNet.send(Module_1.write_1_1("player1", 1, 0, string.Empty));
            LoginLoginMsg_1_1 msg = Answer(257u, ReadLogin);

            Assert.Equal(0, msg.code);
            Assert.Equal(5, msg.serverOpenedDay);
            Assert.True(msg.paymentOpened);
            Assert.Single(msg.list);
            Assert.Equal(1001u, msg.list[0].id);
            Assert.Equal("Hero", msg.list[0].name);
            Assert.Equal(12, msg.list[0].level);
            Assert.Equal(2, msg.list[0].job);
            Assert.Equal(2, msg.list[0].sex);
        }

        [Fact]
        public void LoginOfANewAccountAnswersNoRole()
        {
            AppNet.gameNet.send(Module_1.write_1_1("newbie", 1, 0, string.Empty));
            LoginLoginMsg_1_1 msg = Answer(257u, ReadLogin);

            Assert.Equal(0, msg.code);
            Assert.Empty(msg.list);
        }

        [Fact]
        public void CreateRoleWithATakenNameIsRefusedByTheServer()
        {
            // This goes through LoginMode.createRole rather than a Module_1 writer, so it also
            // covers how LoginMode fills the 1_2 request. Hero is the name the first test shows on
            // an existing role, and the expected answer is code 10 with no role.
            Singleton<LoginMode>.Instance.createRole(1, 1, 0, 0, 0, 0, 0, "Hero", string.Empty);
            LoginCreateRoleMsg_1_2 msg = Answer(258u, ReadCreate);

            Assert.Equal(10, msg.code);
            Assert.Empty(msg.list);
        }

        [Fact]
        public void CreateRoleWithAnEmptyNameIsRefusedByTheServer()
        {
            // The empty name is still sent: the refusal with code 11 arrives as a 258 reply.
            Singleton<LoginMode>.Instance.createRole(1, 1, 0, 0, 0, 0, 0, string.Empty, string.Empty);
            LoginCreateRoleMsg_1_2 msg = Answer(258u, ReadCreate);

            Assert.Equal(11, msg.code);
            Assert.Empty(msg.list);
        }

        [Fact]
        public void CreateRoleWithAFreeNameAnswersTheNewRole()
        {
            Singleton<LoginMode>.Instance.createRole(1, 1, 0, 0, 0, 0, 0, "Someone", string.Empty);
            LoginCreateRoleMsg_1_2 msg = Answer(258u, ReadCreate);

            Assert.Equal(0, msg.code);
            // Assert.Single checks that the list has exactly one entry and returns it; the new
            // role is expected to get id 1002, the one after 1001.
            Assert.Equal(1002u, Assert.Single(msg.list).id);
        }

        [Fact]
        public void ChooseAndDeleteRoleAreAnswered()
        {
            // Select and delete run in this order in one test, both on role 1001. Each Answer call
            // adds its own handler, so the 259 handler is still registered while the 260 reply is
            // awaited.
            AppNet.gameNet.send(Module_1.write_1_3(1001));
            LoginSelectRoleMsg_1_3 chosen = Answer(259u, data => { var m = new LoginSelectRoleMsg_1_3(); m.read(data.GetMemoryStream()); return m; });
            Assert.Equal(0, chosen.code);
            Assert.Equal(1001u, chosen.roleId);
            Assert.Equal(3, chosen.loginNum);

            AppNet.gameNet.send(Module_1.write_1_4(1001));
            LoginDelRoleMsg_1_4 deleted = Answer(260u, data => { var m = new LoginDelRoleMsg_1_4(); m.read(data.GetMemoryStream()); return m; });
            Assert.Equal(0, deleted.code);
            Assert.Equal(1001u, deleted.roleId);
        }
    }
}
