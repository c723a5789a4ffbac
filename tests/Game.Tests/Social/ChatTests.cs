/*
 * Drives chat over a real loopback TCP link. The constructor listens on a free port, connects the
 * game socket to it and keeps the accepted end as the peer, so the bytes the client sends can be
 * read back and compared. Server frames skip the socket and go straight into AppNet.main.PushData,
 * and one PlayerLoop.Step dispatches every pushed frame to ChatControl's handlers. ChatMode and
 * PrivateChatMode are singletons, so both are cleared before each test and ChatMode again after
 * it; Dispose closes the link and nulls the AppNet globals.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using com.game;
using com.game.module.test;
using com.net;
using com.net.interfaces;
using Com.Game.Module.Chat;
using Game.Tests.Net;
using Proto;
using UnityEngine;
using Xunit;

namespace Game.Tests.Social
{
    [Collection("AppNet")]
    public class ChatTests : IDisposable
    {
        /// <summary>
        /// Port 0 lets the system pick a free port, which the constructor reads back from
        /// LocalEndpoint.
        /// </summary>
        private TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        private ISocket socket;
        private Socket peer;
        private ChatControl control;

        public ChatTests()
        {
            PlayerLoop.Reset();
            NetSocket.crypto = 0;
            Singleton<ChatMode>.Instance.Clear();
            Singleton<PrivateChatMode>.Instance.Clear();
            listener.Start();
            socket = NetFactory.newSocket();
            AppNet.gameNet = socket;
            socket.connect(IPAddress.Loopback.ToString(), ((IPEndPoint) listener.LocalEndpoint).Port);
            // AcceptSocket blocks until the connect above arrives, and WaitFor then holds the test
            // until the client side also reports linked.
            peer = listener.AcceptSocket();
            NetTestHelpers.WaitFor(() => socket.GetNetStatus() == "linked");
            // Main first: the Control's constructor registers its handlers on AppNet.main. It is made
            // here rather than through Singleton, so its handlers are on this Main.
            NetTestHelpers.NewMain();
            control = new ChatControl();
        }

        public void Dispose()
        {
            socket.close();
            peer.Close();
            listener.Stop();
            AppNet.gameNet = null;
            AppNet.main = null;
            Singleton<ChatMode>.Instance.Clear();
            Game.Tests.UI.UITest.CloseAllAndReset();
        }

        /// <summary>A 10-1 frame (a world line) as the server pushes it, without the header.</summary>
        private static NetData ChatLine(ulong senderId, string content, ChatType type = ChatType.World)
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 10);
            proto_util.writeUByte(ms, 1);
            // The chat type comes right after 10 and 1, so the same builder makes both world lines
            // and system lines.
            proto_util.writeUByte(ms, (byte) type);
            proto_util.writeULong(ms, senderId);
            // Every line built here carries the sender name Ann, which is why the view shows
            // system lines as Ann: followed by the text.
            proto_util.writeString(ms, "Ann");
            proto_util.writeUByte(ms, 2);   // sex
            proto_util.writeUByte(ms, 3);   // job
            proto_util.writeUShort(ms, 45); // level
            proto_util.writeUByte(ms, 1);   // vip
            proto_util.writeString(ms, string.Empty);
            proto_util.writeUByte(ms, 0);   // turnLvl
            proto_util.writeUInt(ms, 0);    // title
            proto_util.writeUByte(ms, 0);   // camp
            proto_util.writeUInt(ms, 0);    // bubble
            proto_util.writeString(ms, content);
            proto_util.writeString(ms, string.Empty);
            proto_util.writeUByte(ms, 0);   // soundLen
            proto_util.writeUInt(ms, 0);    // roll
            byte[] bytes = ms.ToArray();
            NetData frame = new NetData(bytes.Length);
            bytes.CopyTo(frame.GetBuffer(), 0);
            return frame;
        }

        [Fact]
        public void ReceivedWorldLineReachesChatModeAndRaisesMainChatContent()
        {
            List<int> codes = new List<int>();
            DataUpateHandler handler = (sender, code) => codes.Add(code);
            // The handler is removed in finally, so a throw during dispatch can't leave it
            // attached to the shared ChatMode.
            Singleton<ChatMode>.Instance.dataUpdated += handler;
            try
            {
                AppNet.main.PushData(ChatLine(1001, "hello /001"));
                PlayerLoop.Step();
            }
            finally
            {
                Singleton<ChatMode>.Instance.dataUpdated -= handler;
            }

            // Exactly one update code is expected: a world line raises UPDATE_MAIN_CHAT_CONTENT
            // and nothing else.
            Assert.Equal(new[] { Singleton<ChatMode>.Instance.UPDATE_MAIN_CHAT_CONTENT }, codes.ToArray());
            ChatVo vo = Singleton<ChatMode>.Instance.smallChatVo;
            Assert.Equal("hello /001", vo.content);
            Assert.Equal(1001ul, vo.senderId);
            Assert.Equal("Ann", vo.senderName);
            Assert.Equal((ushort) 45, vo.senderLvl);
            // The small chat line and the first world entry are the same object, not two equal
            // copies.
            Assert.Same(vo, Singleton<ChatMode>.Instance.GetChatList(ChatType.World)[0]);
        }

        [Fact]
        public void SentLineReachesPeerAndBlockedSendersLinesAreDropped()
        {
            // The empty line goes out first so the read below can prove it made no frame: had it
            // been sent, its bytes would be the first 20 read.
            Singleton<ChatMode>.Instance.SendPublicMsg((byte) ChatType.World, string.Empty);
            Singleton<ChatMode>.Instance.SendPublicMsg((byte) ChatType.World, "hi");
            // AppNet.uniq is read after the send, so it holds the sequence the hi frame went out
            // with, written as two bytes.
            byte[] seq = ByteUtil.Number2Bytes((uint) AppNet.uniq, 2);
            // length 18 | checksum 0 | sequence | 10_1 | chatType 1 | "hi" | "" | soundLen 0 | 0 goods
            // (the empty line before it was never sent)
            Assert.Equal(new byte[] { 0, 18, 0, 0, 0, 0, seq[0], seq[1], 10, 1, 1, 0, 2, (byte) 'h', (byte) 'i', 0, 0, 0, 0, 0 },
                NetTestHelpers.Read(peer, 20));

            // The block on 1001 is recorded at once, and FindBlockListById returns the stored
            // name.
            Singleton<ChatMode>.Instance.SendBlockPlayer(1001, "Ann", false);
            Assert.Equal("Ann", Singleton<ChatMode>.Instance.FindBlockListById(1001));
            AppNet.main.PushData(ChatLine(1001, "spam"));
            AppNet.main.PushData(ChatLine(1002, "fine"));
            // One step dispatches both pushed lines, and only the line from 1002 gets past the
            // block list.
            PlayerLoop.Step();
            List<ChatVo> world = Singleton<ChatMode>.Instance.GetChatList(ChatType.World);
            Assert.Single(world);
            Assert.Equal("fine", world[0].content);
        }

        [Fact]
        public void PrivateLineFromStrangerIsUnreadUntilMarkedAndMakesThemARecentContact()
        {
            // A 10_2 private line from 2002 is built inline because its layout differs from
            // ChatLine's: it has no chat type, and a flag saying who wrote it stands where title
            // and camp would be.
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 10);
            proto_util.writeUByte(ms, 2);
            proto_util.writeULong(ms, 2002);  // partner
            proto_util.writeString(ms, "Bo");
            proto_util.writeUByte(ms, 1);     // sex
            proto_util.writeUByte(ms, 2);     // job
            proto_util.writeUShort(ms, 12);   // level
            proto_util.writeUByte(ms, 0);     // vip
            proto_util.writeString(ms, string.Empty);
            proto_util.writeUByte(ms, 0);     // turnLvl
            proto_util.writeBool(ms, false);  // not written by me
            proto_util.writeUInt(ms, 0);      // bubble
            proto_util.writeString(ms, "psst");
            proto_util.writeString(ms, string.Empty);
            proto_util.writeUByte(ms, 0);     // soundLen
            proto_util.writeUInt(ms, 1700000000);
            byte[] bytes = ms.ToArray();
            NetData frame = new NetData(bytes.Length);
            bytes.CopyTo(frame.GetBuffer(), 0);
            List<int> codes = new List<int>();
            DataUpateHandler handler = (sender, code) => codes.Add(code);
            PrivateChatMode mode = Singleton<PrivateChatMode>.Instance;
            mode.dataUpdated += handler;
            try
            {
                AppNet.main.PushData(frame);
                PlayerLoop.Step();
            }
            finally
            {
                mode.dataUpdated -= handler;
            }

            Assert.Contains(mode.UPDATA_ADD_MSG, codes);
            Assert.Equal(2002ul, mode.PrivChatEventRoleId);
            Assert.Equal("Bo", mode.findStranger(2002).name);
            // The line was not written by me, so it counts as unread, and 2002 is then found among
            // the strangers.
            Assert.True(mode.checkMsgUnRead(2002));
            Assert.True(mode.haveUnReadStrangerdMsg);
            mode.markMsgRead(mode.findPrivChat(2002));
            // Marking the chat with 2002 as read clears the overall unread flag, because that chat
            // held the only unread line.
            Assert.False(mode.haveUnReadMsg);
            Assert.Equal("psst", mode.findPrivChat(2002).contentList[0].content);
        }

        [Fact]
        public void SendPressedInOpenChatViewReachesPeerAndReceivedLineShowsInTheView()
        {
            control.OpenChatUI(false);
            ChatView view = Singleton<ChatView>.Instance;
            Game.Tests.UI.UITest.StepUntil(() => view.IsOpened);
            Assert.True(view.IsOpened);

            // The spaces around hi are trimmed: the bytes read match the plain hi frame in the
            // test above.
            view.FindInChild<UIInput>("bottom/input").value = "  hi ";
            UICamera.Click(view.FindChild("bottom/btn_send"));
            byte[] seq = ByteUtil.Number2Bytes((uint) AppNet.uniq, 2);
            Assert.Equal(new byte[] { 0, 18, 0, 0, 0, 0, seq[0], seq[1], 10, 1, 1, 0, 2, (byte) 'h', (byte) 'i', 0, 0, 0, 0, 0 },
                NetTestHelpers.Read(peer, 20));
            Assert.Equal(string.Empty, view.FindInChild<UIInput>("bottom/input").value);

            AppNet.main.PushData(ChatLine(1003, "hi there"));
            PlayerLoop.Step();
            // The view shows a line as the sender name, a colon, a space and then the content.
            Assert.Equal("Ann: hi there", view.FindInChild<UILabel>("content/label").text);
        }

        [Fact]
        public void ChannelTabsShowTheirOwnLinesAndSendToTheirChannel()
        {
            AppNet.main.PushData(ChatLine(1003, "hi there"));
            AppNet.main.PushData(ChatLine(0, "Maintenance at 05:00", ChatType.System));
            PlayerLoop.Step();
            control.OpenChatUI(false);
            ChatView view = Singleton<ChatView>.Instance;
            Game.Tests.UI.UITest.StepUntil(() => view.IsOpened);
            UILabel content = view.FindInChild<UILabel>("content/label");
            Assert.Equal("Ann: hi there", content.text);

            // Tab 4 shows only the system line and switches the send channel to ChatType.System.
            UICamera.Click(view.FindChild("channels/4"));
            Assert.Equal("Ann: Maintenance at 05:00", content.text);
            Assert.Equal((byte) ChatType.System, view.sendMessage.sendChatType);

            UICamera.Click(view.FindChild("channels/3"));
            // Tab 3 has no lines, so its label is empty.
            Assert.Equal(string.Empty, content.text);
            view.FindInChild<UIInput>("bottom/input").value = "yo";
            UICamera.Click(view.FindChild("bottom/btn_send"));
            byte[] seq = ByteUtil.Number2Bytes((uint) AppNet.uniq, 2);
            // The chat type byte after 10, 1 is now 3, the channel of tab 3, where the earlier
            // sends carried 1.
            Assert.Equal(new byte[] { 0, 18, 0, 0, 0, 0, seq[0], seq[1], 10, 1, 3, 0, 2, (byte) 'y', (byte) 'o', 0, 0, 0, 0, 0 },
                NetTestHelpers.Read(peer, 20));
        }
    }
}
