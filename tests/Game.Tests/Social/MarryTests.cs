using System;
using System.Collections.Generic;
using System.IO;
using com.game;
using com.game.module.map;
using com.game.module.marry;
using com.game.module.test;
using com.game.Public.Message;
using com.game.vo;
using com.net;
using Game.Tests.Net;
using Proto;
using Xunit;

namespace Game.Tests.Social
{
    [Collection("AppNet")]
    public class MarryTests : IDisposable
    {
        private ServerSession server = new ServerSession("../Social/social.script");
        private MarryControl control;

        public MarryTests()
        {
            control = ServerSession.Listen<MarryControl>();
        }

        public void Dispose()
        {
            server.Dispose();
        }

        /// <summary>
        /// The marriage info asked for on entering the scene (152-1) is kept in MarryMode: the
        /// days married and the wedding ring with both oaths.
        /// </summary>
        [Fact]
        public void MarriageInfoAskedOnEnteringTheSceneIsKept()
        {
            MarryMode mode = Singleton<MarryMode>.Instance;
            control.Request_152_1();
            server.StepUntil(() => mode.info.days == 3);
            Assert.Equal((ushort) 2, mode.ringInfo.level);
            Assert.Equal("Always", mode.ringInfo.oathB);
            Assert.Equal("Forever", mode.ringInfo.oathA);
        }

        /// <summary>
        /// Proposing to a player already married (152-5) is refused with code 1206.
        /// </summary>
        [Fact]
        public void ProposingToAMarriedPlayerIsRefused()
        {
            control.Request_152_5(2002);
            server.StepUntil(() => MessageManager.messages.Count >= 1);
            Assert.Equal("That player is already married", MessageManager.messages[0]);
        }

        /// <summary>
        /// The booking list (opened from the wedding choice) asks for the time slots (152-2) and
        /// shows them; booking the free 09:30 slot, confirmed, (152-3) makes it my booked room
        /// (152-4). The slot booked by others is refused with code 1210.
        /// </summary>
        [Fact]
        public void BookingAFreeWeddingTimeMakesItMineAndABookedOneIsRefused()
        {
            MarryMode mode = ServerSession.Fresh<MarryMode>();
            ServerSession.Fresh<MarryOrderRoomView>();
            MeVo.instance.loveState = LoveState.Love;
            MarryOrderRoomView view = Singleton<MarryOrderRoomView>.Instance;
            view.OpenView(1);
            server.StepUntil(() => mode.roomInfo.list.Count == 2);
            Assert.Contains("09:30", view.FindInChild<UILabel>("timeList/grid/1/time").text);
            Assert.Contains("10:00", view.FindInChild<UILabel>("timeList/grid/2/time").text);
            Assert.True(view.FindChild("btn_go").activeSelf);

            UICamera.Click(view.FindInChild<Button>("btn_go").gameObject);
            server.PressConfirmOk();
            server.StepUntil(() => mode.MyRoomId == 1);
            Assert.True(mode.IsOrder);
            Assert.False(view.IsOpened);

            control.Request_152_3(2, 1);
            server.StepUntil(() => server.Shown.Count >= 1);
            Assert.Equal("That wedding time is booked already", server.Shown[0]);
            MeVo.instance.loveState = LoveState.Single;
        }

        /// <summary>
        /// Feeding the wedding ring an item (152-27, as the ring view's use button does) fills its
        /// exp; a full ring breaks through at once (152-28) to the next level. An item not in the
        /// bag is refused with code 1212.
        /// </summary>
        [Fact]
        public void FedRingBreaksThroughToTheNextLevelAndAnItemNotHeldIsRefused()
        {
            MarryMode mode = ServerSession.Fresh<MarryMode>();
            control.Request_152_1();
            server.StepUntil(() => mode.ringInfo.level == 2);
            List<int> codes = server.Record(mode);

            control.Request_152_27(130001);
            server.StepUntil(() => mode.ringInfo.level == 3);
            Assert.Equal(0u, mode.ringInfo.exp);
            Assert.Equal(new[] { MarryMode.UPDATE_ADVANCE, MarryMode.UPDATE_ADVANCE }, codes.ToArray());

            control.Request_152_27(130002);
            server.StepUntil(() => server.Shown.Count >= 1);
            Assert.Equal("You have no such item to feed the ring", server.Shown[0]);
            Assert.Equal((ushort) 3, mode.ringInfo.level);
        }
    
        /// <summary>
        /// The marriage view opened on its wishing-tree tab shows the tree (its exp to the next
        /// level from the tree rows); a wish made there (152-32) asks the couple's question, and
        /// the answer pressed (152-34) grows the tree, which the tab shows.
        /// </summary>
        [Fact]
        public void WishAnsweredTogetherGrowsTheWishingTree()
        {
            MarryMode mode = ServerSession.Fresh<MarryMode>();
            ServerSession.Fresh<MarryView>();
            ServerSession.Fresh<MarryWishView>();
            ServerSession.Fresh<MarryQuestionView>();
            Singleton<MarryView>.Instance.OpenTheView(MarryView.OpenType.wish);
            MarryWishView wish = Singleton<MarryWishView>.Instance;
            server.StepUntil(() => wish.IsOpened && mode.info.days == 3);
            Assert.Equal("0/100", wish.FindInChild<UILabel>("grow/txt").text);

            UICamera.Click(wish.FindInChild<Button>("btn_wish").gameObject);
            MarryQuestionView question = Singleton<MarryQuestionView>.Instance;
            server.StepUntil(() => question.IsOpened);
            Assert.Equal("Where did we first meet?", question.FindInChild<UILabel>("tip").text);

            UICamera.Click(question.FindInChild<Button>("btn_A").gameObject);
            Assert.False(question.IsOpened);
            server.StepUntil(() => mode.wishInfo.exp == 30);
            Assert.Equal("30/100", wish.FindInChild<UILabel>("grow/txt").text);
            Assert.Equal("2", wish.FindInChild<UILabel>("times").text);
            Singleton<MarryView>.Instance.CloseView();
        }

        /// <summary>
        /// On the wishing-tree tab, buying wish times (152-31) shows the wishes and my one buy used;
        /// the tree's level-up button (152-33) takes it to level 2.
        /// </summary>
        [Fact]
        public void WishTimesBoughtAndTheTreeLevelledUpOnTheWishingTreeTab()
        {
            MarryMode mode = ServerSession.Fresh<MarryMode>();
            ServerSession.Fresh<MarryView>();
            ServerSession.Fresh<MarryWishView>();
            Singleton<MarryView>.Instance.OpenTheView(MarryView.OpenType.wish);
            MarryWishView wish = Singleton<MarryWishView>.Instance;
            server.StepUntil(() => wish.IsOpened && mode.info.days == 3);
            Assert.Equal("1/1", wish.FindInChild<UILabel>("myTimes").text);

            UICamera.Click(wish.FindInChild<Button>("btn_buy").gameObject);
            server.StepUntil(() => mode.wishInfo.count == 3);
            Assert.Equal("3", wish.FindInChild<UILabel>("times").text);
            Assert.Equal("0/1", wish.FindInChild<UILabel>("myTimes").text);

            UICamera.Click(wish.FindInChild<Button>("btn_get").gameObject);
            server.StepUntil(() => mode.wishInfo.lvl == 2);
            Assert.Equal("LV.2", wish.FindInChild<UILabel>("lvl").text);
            Singleton<MarryView>.Instance.CloseView();
        }

        /// <summary>
        /// On the marriage view's crystal-box tab, buying the box for my partner (confirmed,
        /// 152-37) shows her box bought (152-36); the first-buy reward taken (152-39) turns its
        /// button off.
        /// </summary>
        [Fact]
        public void CrystalBoxBoughtForMyPartnerAndItsFirstBuyRewardTaken()
        {
            MarryMode mode = ServerSession.Fresh<MarryMode>();
            ServerSession.Fresh<MarryView>();
            ServerSession.Fresh<MarryBoxView>();
            Singleton<MarryView>.Instance.OpenTheView(MarryView.OpenType.box);
            MarryBoxView box = Singleton<MarryBoxView>.Instance;
            server.StepUntil(() => box.IsOpened && mode.info.days == 3);
            Assert.Equal("520", box.FindInChild<UILabel>("price/price").text);
            Assert.Equal("未购买", box.FindInChild<UILabel>("loveTime").text);

            UICamera.Click(box.FindInChild<Button>("btn_buy").gameObject);
            server.PressConfirmOk();
            server.StepUntil(() => mode.boxInfo.otherFatalism != 0);
            Assert.EndsWith("天", box.FindInChild<UILabel>("loveTime").text);

            Button first = box.FindInChild<Button>("btn_getBuy");
            Assert.True(first.isEnabled);
            UICamera.Click(first.gameObject);
            server.StepUntil(() => !first.isEnabled);
            Singleton<MarryView>.Instance.CloseView();
        }

        /// <summary>
        /// Married, the marriage menu's first button divorces: the agreed divorce (152-6), its price
        /// confirmed, is refused with code 6120 as my partner is offline, and the forced divorce
        /// then offered, confirmed, is sent.
        /// </summary>
        [Fact]
        public void DivorceRefusedWhileThePartnerIsOfflineIsForced()
        {
            MarryMode mode = ServerSession.Fresh<MarryMode>();
            ServerSession.Fresh<MarryTalkView>();
            control.Request_152_1();
            server.StepUntil(() => mode.info.days == 3);
            MarryTalkView menu = Singleton<MarryTalkView>.Instance;
            menu.OpenView();
            server.StepUntil(() => menu.IsOpened);
            Button divorce = menu.FindInChild<Button>("GameObject/func/0");
            Assert.Equal("离婚", divorce.label.text);

            UICamera.Click(divorce.gameObject);
            server.PressConfirmOk();
            server.StepUntil(() => server.Shown.Contains("Your partner is not online"));
            server.PressConfirmOk();
            server.StepUntil(() => server.Shown.Contains("已向对方发送离婚"));
        }

        /// <summary>
        /// The wedding view's go button lets only the leader of a team of two of different sex
        /// propose: with Di in my team, the same sex shows the hint; of different sex it opens the
        /// proposal on her, which sent (152-5) and agreed (152-9) opens the ring vow.
        /// </summary>
        [Fact]
        public void LeaderProposesToHisTeammateAndSheAgrees()
        {
            ServerSession.Fresh<MarryGoView>();
            ServerSession.Fresh<MarryPrayView>();
            object team = typeof(ServerSession).GetMethod("Listen").MakeGenericMethod(Internal.Type("com.game.module.Team.TeamControl")).Invoke(null, null);
            object teamMode = Internal.Fresh("com.game.module.Team.TeamMode");
            MeVo.instance.Id = 1001;
            Internal.Call(team, "CreateTeam", 10002u, false);
            server.StepUntil(() => Internal.Get(teamMode, "MyTeamInfo") != null);
            MarryGoView go = Singleton<MarryGoView>.Instance;
            go.OpenView();
            server.StepUntil(() => go.IsOpened);
            MeVo.instance.sex = 1;
            UICamera.Click(go.FindInChild<Button>("go/btn_go").gameObject);
            Assert.Equal("异性单身双方组队，队长可发起求婚", server.Shown[server.Shown.Count - 1]);

            MeVo.instance.sex = 2;
            UICamera.Click(go.FindInChild<Button>("go/btn_go").gameObject);
            MarryPrayView view = Singleton<MarryPrayView>.Instance;
            server.StepUntil(() => view.IsOpened);
            Assert.Equal("你是否向Di发起求婚呢？", view.FindInChild<UILabel>("marry/tips").text);
            UICamera.Click(view.FindInChild<Button>("btn_send").gameObject);
            Assert.False(view.IsOpened);
            server.StepUntil(() => view.IsOpened && view.FindChild("barrage").activeSelf);
            view.CloseView();
        }

        /// <summary>
        /// In Bo's team, his proposal (pushed, 152-8) opens the proposal view naming him; agreeing
        /// (152-7) turns it to the ring vow: an empty vow is not sent, the vow taken (152-25) is on
        /// the ring; one with words not allowed is refused with code 1215.
        /// </summary>
        [Fact]
        public void ProposalFromTheTeamLeaderIsAgreedAndTheRingVowGiven()
        {
            MarryMode mode = ServerSession.Fresh<MarryMode>();
            ServerSession.Fresh<MarryPrayView>();
            object team = typeof(ServerSession).GetMethod("Listen").MakeGenericMethod(Internal.Type("com.game.module.Team.TeamControl")).Invoke(null, null);
            object teamMode = Internal.Fresh("com.game.module.Team.TeamMode");
            Internal.Call(team, "AgreeInvite", 88u, 10000u);
            server.StepUntil(() => Internal.Get(teamMode, "MyTeamInfo") != null);

            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 152);
            proto_util.writeUByte(ms, 8);
            proto_util.writeUByte(ms, 1);              // a proposal
            proto_util.writeULong(ms, 2002);
            proto_util.writeString(ms, "Bo");
            proto_util.writeUByte(ms, 0);
            proto_util.writeString(ms, string.Empty);
            byte[] bytes = ms.ToArray();
            NetData frame = new NetData(bytes.Length);
            bytes.CopyTo(frame.GetBuffer(), 0);
            AppNet.main.PushData(frame);
            MarryPrayView view = Singleton<MarryPrayView>.Instance;
            server.StepUntil(() => view.IsOpened);
            Assert.Equal("Bo向你求婚，并送上求婚戒指。", view.FindInChild<UILabel>("marry/tips").text);
            Button send = view.FindInChild<Button>("btn_send");
            Assert.Equal("同意", send.label.text);

            UICamera.Click(send.gameObject);
            Assert.True(view.FindChild("barrage").activeSelf);
            UICamera.Click(send.gameObject);
            Assert.Equal("誓言不能为空", server.Shown[server.Shown.Count - 1]);
            view.FindInChild<UIInput>("barrage/input").value = "Forever yours";
            UICamera.Click(send.gameObject);
            Assert.False(view.IsOpened);
            server.StepUntil(() => mode.ringInfo.oathA == "Forever yours");

            control.Request_152_25("bad words");
            server.StepUntil(() => server.Shown.Contains("The vow has words that are not allowed"));
        }

        /// <summary>
        /// The marriage menu asks for the wedding feast going on as it opens (152-40); its feast
        /// button then takes me to the feast's wedding hall (4-1 97152), where the ritual is ready
        /// (152-20): the confirm's OK starts it (152-21) and the answer says the invitation went
        /// to my partner.
        /// </summary>
        [Fact]
        public void FeastButtonOfTheMarriageMenuTakesMeToTheWeddingHallAndItsRitualIsStarted()
        {
            ServerSession.Fresh<MapControl>();
            MapMode map = Singleton<MapMode>.Instance;
            map.Clear();
            map.changeScene(10000);
            server.StepUntil(() => map.CurMapId == 10000);
            map.ChangeSceneOver();
            ServerSession.Fresh<MarryTalkView>();
            MarryTalkView menu = Singleton<MarryTalkView>.Instance;
            menu.OpenView();
            server.StepUntil(() => menu.IsOpened && (uint) Internal.Get(menu, "mapid") == 97152);

            UICamera.Click(menu.FindInChild<Button>("GameObject/func/2").gameObject);
            Assert.False(menu.IsOpened);
            server.StepUntil(() => map.CurMapId == 97152);
            // The wedding hall is a wedding map (type 8): the main view shows the wedding panel.
            server.StepUntil(() => MapParser.Instance.IsMarryMap);
            server.PressConfirmOk();
            server.StepUntil(() => server.Shown.Contains("已向对方发送开始婚宴邀请"));
            map.Clear();
            // The wedding map's flags go with it, so later tests are not on a wedding map.
            MapParser.Instance.CacheMapTypes(true);
        }
}
}
