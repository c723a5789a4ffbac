using System;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.Chat;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Social
{
    [Collection("AppNet")]
    public class HornTests : IDisposable
    {
        private ServerSession server = new ServerSession("../Social/social.script", false);

        public HornTests()
        {
            Singleton<ChatMode>.Instance.Clear();
            // I am Hero (1001), who sends the line.
            MeVo.instance.Id = 1001;
        }

        public void Dispose()
        {
            server.Dispose();
            Singleton<ChatMode>.Instance.Clear();
        }

        /// <summary>
        /// A horn line typed in the chat opened on the horn goes to the server (10-1, channel 5);
        /// the broadcast that comes back is kept in the horn channel and scrolls across the main
        /// view's horn panel.
        /// </summary>
        [Fact]
        public void HornLineSentFromTheChatIsBroadcastOnTheHornPanel()
        {
            // The main view builds the horn panel on its "LabaView" child (a new panel: one left
            // from an earlier test may still be in the middle of showing a line).
            LabaView.INSTANCE = new LabaView();
            LabaView.INSTANCE.buildView(GameObject.CreatePlaceholder("LabaView"));
            new ChatControl().OpenChatUI(true);
            ChatView view = Singleton<ChatView>.Instance;
            Game.Tests.UI.UITest.StepUntil(() => view.IsOpened);

            view.FindInChild<UIInput>("bottom/input").value = "hello all";
            UICamera.Click(view.FindChild("bottom/btn_send"));
            server.StepUntil(() => Singleton<ChatMode>.Instance.GetChatList(ChatType.Laba).Count == 1);

            Assert.Equal("Hero", Singleton<ChatMode>.Instance.GetChatList(ChatType.Laba)[0].senderName);
            Assert.True(LabaView.INSTANCE.isShowLaba);
            Assert.Equal("Hero：[FFFFFF]hello all[-]", NGUITools.FindInChild<UILabel>(LabaView.INSTANCE.view, "view/zy/content").text);
        }
    }
}
