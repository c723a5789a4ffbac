using System;
using System.Collections.Generic;
using com.game.module.test;
using com.game.Public.Message;
using Com.Game.Module.Chat;
using com.game.vo;
using Game.Tests.Net;
using PCustomDataType;
using Proto;
using UnityEngine;
using Xunit;

namespace Game.Tests.Social
{
    // The community module's classes are internal to the game: reached through Internal.
    [Collection("AppNet")]
    public class CommunityTests : IDisposable
    {
        private ServerSession server = new ServerSession("../Social/social.script");
        private object control;
        private object mode = Internal.Fresh("com.game.module.Community.CommunityMode");

        public CommunityTests()
        {
            // Singleton<CommunityControl> (the views call it) with its handlers on this session's Main.
            control = typeof(ServerSession).GetMethod("Listen").MakeGenericMethod(Internal.Type("com.game.module.Community.CommunityControl")).Invoke(null, null);
        }

        public void Dispose()
        {
            server.Dispose();
        }

        private ZoneInfoMsg_76_1 Info
        {
            get { return (ZoneInfoMsg_76_1) Internal.Get(mode, "Info"); }
        }

        /// <summary>
        /// Visiting another player's space (76-1) shows it in CommunityMode; liking it (76-5)
        /// raises its hotness.
        /// </summary>
        [Fact]
        public void VisitedSpaceIsShownAndALikeRaisesItsHotness()
        {
            Internal.Call(control, "GetInfo", 2002ul);
            server.StepUntil(() => Info != null && Info.roleId == 2002);
            Assert.Equal("Bo", Info.name);
            Assert.Equal("Hello there", Info.note);
            Assert.Equal(10u, Info.hot);

            Internal.Call(control, "ZoneLike", 2002ul);
            server.StepUntil(() => Info.hot == 11);
        }

        /// <summary>
        /// A space liked today already is refused with code 1207 and its hotness stays.
        /// </summary>
        [Fact]
        public void LikingASpaceTwiceADayIsRefused()
        {
            Internal.Call(control, "ZoneLike", 3003ul);
            server.StepUntil(() => MessageManager.messages.Count >= 1);
            Assert.Equal("You have liked this space today already", MessageManager.messages[0]);
        }

        /// <summary>
        /// On my own space (76-1) the signature editor opens on my signature; saving a new one
        /// (76-4) sends it trimmed and the space keeps what the server took. Words not allowed
        /// are refused with code 1211 and the signature stays.
        /// </summary>
        [Fact]
        public void SavedSignatureIsKeptAndOneWithWordsNotAllowedIsRefused()
        {
            MeVo.instance.Id = 1001;
            Internal.Call(control, "GetInfo", 1001ul);
            server.StepUntil(() => Info != null && Info.roleId == 1001);
            object edit = Internal.Fresh("com.game.module.Community.CommunitySetDescView");
            Internal.Call(edit, "OpenView", Info.note);
            Game.Tests.UI.UITest.StepUntil(() => (bool) Internal.Get(edit, "IsOpened"));
            UIInput input = ((GameObject) Internal.Call(edit, "FindChild", "input")).GetComponent<UIInput>();
            Assert.Equal("Hi", input.value);

            input.value = "  Glad to be here ";
            UICamera.Click((GameObject) Internal.Call(edit, "FindChild", "btn_ok"));
            Assert.False((bool) Internal.Get(edit, "IsOpened"));
            server.StepUntil(() => Info.note == "Glad to be here");

            Internal.Call(control, "SetNote", "bad words");
            server.StepUntil(() => server.Shown.Count >= 1);
            Assert.Equal("The signature has words that are not allowed", server.Shown[0]);
            Assert.Equal("Glad to be here", Info.note);
        }

        /// <summary>
        /// Opening my own space asks for my friends' circle (76-21); a moment written in its post
        /// form and sent (76-22) comes first in the circle and the form closes. An empty one is
        /// not sent.
        /// </summary>
        /// <summary>The community view, with its parts, opened on a player's space.</summary>
        private object OpenSpace(ulong roleId)
        {
            MeVo.instance.Id = 1001;
            foreach (string name in new[] { "CommunityView", "CommunityDynamicsView", "CommunityLiuYanView", "CommunityTipsView", "CommunityReplyView", "CommunityInteractiveView" })
            {
                Internal.Fresh("com.game.module.Community." + name);
            }
            object view = Internal.Instance("com.game.module.Community.CommunityView");
            Internal.Call(view, "OpenView", roleId, false);
            return view;
        }

        [Fact]
        public void MomentPostedFromMySpaceComesFirstInTheCircleAndAnEmptyOneIsNotSent()
        {
            OpenSpace(1001);
            Func<ZoneMomentsMsg_76_21> moments = () => (ZoneMomentsMsg_76_21) Internal.Get(mode, "momentsMsg");
            server.StepUntil(() => moments() != null && moments().list.Count == 1);
            Assert.Equal("Nice day", moments().list[0].content);

            object dynamics = Internal.Instance("com.game.module.Community.CommunityDynamicsView");
            Func<string, GameObject> child = path => (GameObject) Internal.Call(dynamics, "FindChild", path);
            UICamera.Click(child("top_def/btn_dongtai"));
            Assert.True(child("send").activeSelf);
            UICamera.Click(child("top_send/btn_send"));
            Assert.Equal("随便写点什么吧...", server.Shown[server.Shown.Count - 1]);

            child("send/desc").GetComponent<UIInput>().value = "First post";
            UICamera.Click(child("top_send/btn_send"));
            server.StepUntil(() => moments().list.Count == 2);
            Assert.Equal("First post", moments().list[0].content);
            Assert.Equal("Nice day", moments().list[1].content);
            Assert.False(child("send").activeSelf);
        }

        /// <summary>
        /// On Bo's space the follow button follows him (76-32) and turns into "unfollow". Following
        /// one more player past the limit is refused with code 1213.
        /// </summary>
        [Fact]
        public void FollowPressedOnASpaceFollowsItsOwnerAndPastTheLimitIsRefused()
        {
            object view = OpenSpace(2002);
            server.StepUntil(() => Info != null && Info.roleId == 2002);
            Button follow = ((GameObject) Internal.Call(view, "FindChild", "btn_follow")).GetComponent<Button>();
            server.Step(1);
            Assert.Equal("关注", follow.label.text);

            UICamera.Click(follow.gameObject);
            server.StepUntil(() => Info.isFollow == 1);
            Assert.Equal("取消关注", follow.label.text);

            Internal.Call(control, "SetFollow", 3003ul);
            server.StepUntil(() => server.Shown.Count >= 1);
            Assert.Equal("You follow too many players already", server.Shown[0]);
        }
    
        /// <summary>
        /// On my own space the settings button opens the settings; saved as a woman in city 21
        /// (76-13, 76-14), the space keeps what the server took and shows the woman's sign. A
        /// birthday that is not a number is not sent.
        /// </summary>
        [Fact]
        public void SettingsSavedFromMySpaceAreKeptAndShown()
        {
            object view = OpenSpace(1001);
            server.StepUntil(() => Info != null && Info.roleId == 1001);
            UICamera.Click((GameObject) Internal.Call(view, "FindChild", "btn_setting"));
            object settings = Internal.Instance("com.game.module.Community.CommunitySettingView");
            server.StepUntil(() => (bool) Internal.Get(settings, "IsOpened"));
            Func<string, GameObject> child = path => (GameObject) Internal.Call(settings, "FindChild", path);
            child("sex/man").GetComponent<UIToggle>().value = false;
            child("city").GetComponent<UIInput>().value = "21";
            child("birthday").GetComponent<UIInput>().value = "soon";
            UICamera.Click(child("btn_ok"));
            Assert.False((bool) Internal.Get(settings, "IsOpened"));

            server.StepUntil(() => Info.sex == 2 && Info.city == 21);
            Assert.Equal("image_female_1", ((GameObject) Internal.Call(view, "FindChild", "sex/Sprite")).GetComponent<UISprite>().spriteName);
            Assert.Equal(0u, Info.birthday);
        }

        /// <summary>
        /// On Bo's space (of my server) a message typed in the guestbook and sent (76-6) is left
        /// in his guestbook: the new message (it carries only its id) comes first in the list
        /// kept. An empty message is not sent.
        /// </summary>
        [Fact]
        public void MessageLeftInBosGuestbookComesFirst()
        {
            MeVo.instance.servId = 1;
            OpenSpace(2002);
            server.StepUntil(() => Info != null && Info.roleId == 2002);
            object guestbook = Internal.Instance("com.game.module.Community.CommunityLiuYanView");
            Func<string, GameObject> child = path => (GameObject) Internal.Call(guestbook, "FindChild", path);
            Button send = child("btn_send").GetComponent<Button>();
            UICamera.Click(send.gameObject);
            child("input").GetComponent<UIInput>().value = "Nice space";
            UICamera.Click(send.gameObject);

            Func<List<PZoneMessage>> messages = () => (List<PZoneMessage>) Internal.Get(mode, "messagelist");
            server.StepUntil(() => messages().Count > 0 && messages()[0].id == 501);
            Assert.Equal(string.Empty, child("input").GetComponent<UIInput>().value);
            server.Step(10);
            Assert.Single(messages());
        }

        /// <summary>
        /// My message left in Bo's guestbook is not kept in the guestbook of my own space opened
        /// next: its first page (76-2, page 1) starts the list over.
        /// </summary>
        [Fact]
        public void GuestbookOfTheSpaceOpenedNextStartsOver()
        {
            MeVo.instance.servId = 1;
            OpenSpace(2002);
            server.StepUntil(() => Info != null && Info.roleId == 2002);
            object guestbook = Internal.Instance("com.game.module.Community.CommunityLiuYanView");
            Func<string, GameObject> child = path => (GameObject) Internal.Call(guestbook, "FindChild", path);
            child("input").GetComponent<UIInput>().value = "Nice space";
            UICamera.Click(child("btn_send"));
            Func<List<PZoneMessage>> messages = () => (List<PZoneMessage>) Internal.Get(mode, "messagelist");
            server.StepUntil(() => messages().Count == 1);

            List<int> updates = new List<int>();
            DataUpateHandlerWithParam record = (sender, code, param) => updates.Add(code);
            mode.GetType().GetEvent("dataUpdatedWithParam").AddEventHandler(mode, record);
            OpenSpace(1001);
            server.StepUntil(() => updates.Contains(6));
            Assert.Empty(messages());
        }

        /// <summary>
        /// In my friends' circle Bo's moment has its row; its heart likes it (76-24): I am among
        /// its likes and the row counts one like.
        /// </summary>
        [Fact]
        public void MomentLikedFromItsRowCountsMyLike()
        {
            GameObject row = OpenCircleOnBosMoment();
            Func<ZoneMomentsMsg_76_21> moments = () => (ZoneMomentsMsg_76_21) Internal.Get(mode, "momentsMsg");
            Assert.Equal("[FFFFFF]Nice day", row.FindInChild<UILabel>("base/desc/desc").text);

            UICamera.Click(row.FindInChild<UIWidgetContainer>("bodys/xin").gameObject);
            server.StepUntil(() => moments().list[0].likeNum == 1);
            Assert.Equal(1001ul, moments().list[0].like[0].id);
            Assert.Equal("1", row.FindInChild<UILabel>("bodys/xin/count").text);
        }

        /// <summary>
        /// My moment posted (76-22) comes first in the circle; the delete button of its row,
        /// confirmed, deletes it (76-23) and Bo's moment is left.
        /// </summary>
        [Fact]
        public void MyMomentDeletedFromItsRowLeavesTheCircle()
        {
            GameObject row = OpenCircleOnBosMoment();
            Func<ZoneMomentsMsg_76_21> moments = () => (ZoneMomentsMsg_76_21) Internal.Get(mode, "momentsMsg");
            Internal.Call(control, "AddZoneComment", "First post", new List<string>());
            server.StepUntil(() => moments().list.Count == 2);
            Assert.Equal(12u, moments().list[0].id);

            UICamera.Click(row.FindInChild<UIWidgetContainer>("bodys/del").gameObject);
            server.PressConfirmOk();
            server.StepUntil(() => moments().list.Count == 1);
            Assert.Equal(11u, moments().list[0].id);
        }

        /// <summary>
        /// The report button of Bo's moment opens the report; with no reason picked nothing is
        /// sent, with the second reason it is reported (76-30) and the thanks are shown.
        /// </summary>
        [Fact]
        public void MomentReportedFromItsRowWithAReason()
        {
            GameObject row = OpenCircleOnBosMoment();
            UICamera.Click(row.FindInChild<UIWidgetContainer>("bodys/report").gameObject);
            object report = Internal.Instance("com.game.module.Community.CommunityReportView");
            server.StepUntil(() => (bool) Internal.Get(report, "IsOpened"));
            Func<string, GameObject> child = path => (GameObject) Internal.Call(report, "FindChild", path);
            UICamera.Click(child("btn_ok"));
            Assert.True((bool) Internal.Get(report, "IsOpened"));

            UICamera.Click(child("reason/2"));
            child("input").GetComponent<UIInput>().value = "spam";
            UICamera.Click(child("btn_ok"));
            Assert.False((bool) Internal.Get(report, "IsOpened"));
            server.StepUntil(() => server.Shown.Contains("举报成功"));
        }

        /// <summary>
        /// The forward button of Bo's moment opens the forward dialog; sent with my words (76-31),
        /// my forward comes first in the circle.
        /// </summary>
        [Fact]
        public void MomentForwardedFromItsRowComesFirst()
        {
            GameObject row = OpenCircleOnBosMoment();
            UICamera.Click(row.FindInChild<UIWidgetContainer>("bodys/zhuan").gameObject);
            object forward = Internal.Instance("com.game.module.Community.CommunityForwardView");
            server.StepUntil(() => (bool) Internal.Get(forward, "IsOpened"));
            ((GameObject) Internal.Call(forward, "FindChild", "desc")).GetComponent<UIInput>().value = "Look at this";
            UICamera.Click((GameObject) Internal.Call(forward, "FindChild", "btn_send"));

            Func<ZoneMomentsMsg_76_21> moments = () => (ZoneMomentsMsg_76_21) Internal.Get(mode, "momentsMsg");
            server.StepUntil(() => moments().list.Count == 2);
            Assert.Equal("Look at this", moments().list[0].content);
        }

        /// <summary>
        /// The comment button of Bo's moment turns the circle into the reply panel; my comment
        /// sent from it (76-25) is on the moment and the circle comes back. One with words not
        /// allowed is refused with code 1219 and the panel stays.
        /// </summary>
        [Fact]
        public void MomentCommentedFromItsRowCountsTheComment()
        {
            GameObject row = OpenCircleOnBosMoment();
            UICamera.Click(row.FindInChild<UIWidgetContainer>("bodys/liuyan").gameObject);
            object reply = Internal.Instance("com.game.module.Community.CommunityReplyView");
            object dynamics = Internal.Instance("com.game.module.Community.CommunityDynamicsView");
            Func<object, GameObject> objectOf = view => (GameObject) Internal.Get(view, "gameObject");
            Assert.False(objectOf(dynamics).activeSelf);
            Assert.Equal("Bo", ((GameObject) Internal.Call(reply, "FindChild", "title")).GetComponent<UILabel>().text);
            Func<ZoneMomentsMsg_76_21> moments = () => (ZoneMomentsMsg_76_21) Internal.Get(mode, "momentsMsg");

            ((GameObject) Internal.Call(reply, "FindChild", "input")).GetComponent<UIInput>().value = "bad words";
            UICamera.Click((GameObject) Internal.Call(reply, "FindChild", "btn_send"));
            server.StepUntil(() => server.Shown.Contains("The comment has words that are not allowed"));
            Assert.Equal(0u, moments().list[0].commentNum);
            Assert.False(objectOf(dynamics).activeSelf);

            ((GameObject) Internal.Call(reply, "FindChild", "input")).GetComponent<UIInput>().value = "Well said";
            UICamera.Click((GameObject) Internal.Call(reply, "FindChild", "btn_send"));
            server.StepUntil(() => moments().list[0].commentNum == 1);
            Assert.Equal(1001ul, moments().list[0].comments[0].roleName[0].id);
            Assert.True(objectOf(dynamics).activeSelf);
        }

        /// <summary>
        /// The share button of my moment (only mine have one) asks for a channel; the world channel
        /// (its first button) shares it (76-37): my world line links to the moment and I am told it
        /// is shared. In the guild channel it is refused with code 1217.
        /// </summary>
        [Fact]
        public void MomentSharedFromItsRowInTheWorldChannelAndRefusedInTheGuildOne()
        {
            GameObject row = OpenCircleOnBosMoment();
            Singleton<ChatMode>.Instance.Clear();
            // My moment posted (76-22) takes the first row.
            Internal.Call(control, "AddZoneComment", "First post", new List<string>());
            server.StepUntil(() => row.FindChild("bodys/btn_share").activeInHierarchy);
            UICamera.Click(row.FindInChild<Button>("bodys/btn_share").gameObject);
            server.PressConfirmOk();
            List<ChatVo> world = Singleton<ChatMode>.Instance.GetChatList(ChatType.World);
            server.StepUntil(() => world.Count == 1);
            Assert.Contains("[url=ZoneMoment#1001#12]", world[0].content);
            Assert.Equal("Hero", world[0].senderName);
            Assert.Contains("分享成功", server.Shown);

            UICamera.Click(row.FindInChild<Button>("bodys/btn_share").gameObject);
            Button guild = null;
            server.StepUntil(() => (guild = Array.Find(UnityEngine.Object.FindObjectsOfType<Button>(), b => b.name == "btn_cancel" && b.transform.parent.name == "tanchuang1" && b.gameObject.activeInHierarchy)) != null);
            UICamera.Click(guild.gameObject);
            server.StepUntil(() => server.Shown.Contains("You are in no guild"));
            Assert.Single(world);
        }

        /// <summary>
        /// In the reply panel of Bo's moment a link to Cy's comment ("11#Cy", clicked through
        /// CommunityURLOnClick) makes my words an answer to it (76-26): the moment has my answer
        /// to Cy and the circle comes back. An answer to a comment gone meanwhile is refused with
        /// code 1218.
        /// </summary>
        [Fact]
        public void CommentAnsweredFromItsLinkInTheReplyPanel()
        {
            GameObject row = OpenCircleOnBosMoment();
            UICamera.Click(row.FindInChild<UIWidgetContainer>("bodys/liuyan").gameObject);
            object reply = Internal.Instance("com.game.module.Community.CommunityReplyView");
            Func<string, GameObject> child = path => (GameObject) Internal.Call(reply, "FindChild", path);
            // The comment link as the panel's prefab holds it: a label carrying CommunityURLOnClick.
            GameObject link = child("comment");
            link.AddComponent(Internal.Type("CommunityURLOnClick"));
            link.GetComponent<UILabel>().text = "[url=11#Cy]Cy[/url]";
            UICamera.Click(link);
            Assert.Equal("Cy", child("title").GetComponent<UILabel>().text);

            child("input").GetComponent<UIInput>().value = "Thanks Cy";
            UICamera.Click(child("btn_send"));
            Func<ZoneMomentsMsg_76_21> moments = () => (ZoneMomentsMsg_76_21) Internal.Get(mode, "momentsMsg");
            server.StepUntil(() => moments().list[0].commentNum == 1);
            Assert.Equal(3003ul, moments().list[0].comments[0].roleName[1].id);
            Assert.True(((GameObject) Internal.Get(Internal.Instance("com.game.module.Community.CommunityDynamicsView"), "gameObject")).activeSelf);

            Internal.Call(control, "RepZoneRepComment", 11u, "Too late");
            server.StepUntil(() => server.Shown.Contains("That comment is gone"));
            Assert.Single(moments().list[0].comments);
        }

        /// <summary>
        /// Bo's moment shared in the world channel (76-37, pushed) is a line of the main view's chat
        /// strip; its link opens Bo's space on that moment (76-36): the reply panel is on it, and
        /// his moments (76-28) are the space's list; my comment from the panel (76-25) is counted.
        /// </summary>
        [Fact]
        public void SharedMomentsLinkInTheChatStripOpensItsOwnersSpaceOnIt()
        {
            MeVo.instance.Id = 1001;
            foreach (string name in new[] { "CommunityView", "CommunityDynamicsView", "CommunityLiuYanView", "CommunityTipsView", "CommunityReplyView", "CommunityInteractiveView" })
            {
                Internal.Fresh("com.game.module.Community." + name);
            }
            ServerSession.Fresh<com.game.module.main.MainView>();
            // A chat of this test's own: earlier tests' strips (the strip never closes) stay
            // subscribed to theirs, and Bo may be blocked there.
            ServerSession.Fresh<ChatMode>();
            object strip = Internal.Fresh("Com.Game.Module.Chat.ChatSmallView");
            com.game.MapParser.Instance.MapId = 10000;
            Singleton<com.game.module.main.MainView>.Instance.OpenView();
            server.StepUntil(() => (bool) Internal.Get(strip, "IsOpened"));

            System.IO.MemoryStream push = new System.IO.MemoryStream();
            proto_util.writeUByte(push, 76);
            proto_util.writeUByte(push, 37);
            proto_util.writeUShort(push, 0);
            proto_util.writeULong(push, 2002);
            proto_util.writeUInt(push, 11);                 // moment
            proto_util.writeUInt(push, (uint) ChatType.World);
            proto_util.writeUByte(push, 2);
            proto_util.writeUInt(push, 30);
            proto_util.writeString(push, "Bo");
            proto_util.writeUByte(push, 1);
            proto_util.writeUByte(push, 0);
            proto_util.writeUInt(push, 0);
            server.Push(push);
            GameObject line = null;
            server.StepUntil(() => (line = Array.Find(((GameObject) Internal.Get(strip, "gameObject")).GetComponentsInChildren<UILabel>(), l => l.name == "content" && l.text.Contains("[url=ZoneMoment#2002#11]"))?.gameObject) != null);
            UICamera.Click(line);

            object view = Internal.Instance("com.game.module.Community.CommunityView");
            GameObject reply = null;
            server.StepUntil(() => (bool) Internal.Get(view, "IsOpened") && (reply = (GameObject) Internal.Call(view, "FindChild", "reply")).FindInChild<UILabel>("title").text == "Bo");
            Assert.True(reply.activeSelf);
            Assert.False(((GameObject) Internal.Call(view, "FindChild", "dongtai")).activeSelf);
            Func<ZoneMomentsMsg_76_21> moments = () => (ZoneMomentsMsg_76_21) Internal.Get(mode, "momentsMsg");
            server.StepUntil(() => moments() != null && moments().list.Count == 1);
            Assert.Equal(2002ul, (ulong) Internal.Get(mode, "RoleId"));
            Assert.Equal("Nice day", moments().list[0].content);
            // The moment list's row (CommunityView's layout gives its template) shows it, and my
            // comment sent from the reply panel (76-25) is counted on it.
            GameObject row = (GameObject) Internal.Call(view, "FindChild", "dongtai/dynamics/panel/0");
            Assert.Equal("[FFFFFF]Nice day", row.FindInChild<UILabel>("base/desc/desc").text);
            reply.FindInChild<UIInput>("input").value = "Well said";
            UICamera.Click(reply.FindChild("btn_send"));
            server.StepUntil(() => row.FindInChild<UILabel>("bodys/liuyan/count").text == "1");
            com.game.MapParser.Instance.MapId = 0;
        }

        /// <summary>My space opened on my friends' circle, whose first row is Bo's moment.</summary>
        private GameObject OpenCircleOnBosMoment()
        {
            OpenSpace(1001);
            Func<ZoneMomentsMsg_76_21> moments = () => (ZoneMomentsMsg_76_21) Internal.Get(mode, "momentsMsg");
            object dynamics = Internal.Instance("com.game.module.Community.CommunityDynamicsView");
            GameObject row = null;
            server.StepUntil(() => moments() != null && moments().list.Count == 1 && (row = (GameObject) Internal.Call(dynamics, "FindChild", "dynamics/panel/0")).activeSelf);
            return row;
        }
}
}
