using System;
using Assets.Scripts.com.game.module.Friend;
using com.game.module.test;
using com.game.Public.Message;
using Com.Game.Module.Friend;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Social
{
    [Collection("AppNet")]
    public class FriendTests : IDisposable
    {
        private ServerSession server = new ServerSession("../Social/social.script");
        private FriendMode mode = Singleton<FriendMode>.Instance;
        private FriendControl control;

        public FriendTests()
        {
            mode.Clear();
            control = new FriendControl();
        }

        public void Dispose()
        {
            mode.Clear();
            server.Dispose();
        }

        /// <summary>
        /// Asking for the friend info (as the friend view does on closing) fills the friend list
        /// and the friend requests; accepting a request takes it off the list and the server's
        /// new friend list has the new friend.
        /// </summary>
        [Fact]
        public void FriendInfoFillsTheListsAndAnAcceptedRequestBecomesAFriend()
        {
            control.SendRequestForFriendInfo();
            server.StepUntil(() => mode.friendsList.Count == 1 && mode.applyList.Count == 1);
            Assert.Equal("Bo", mode.findFriend(2002).name);
            Assert.Equal("Cy", mode.findApplyList(3003).name);
            Assert.Equal("FriendMode_Friend", mode.GetRelationStr(2002));
            Assert.Equal("FriendMode_Stranger", mode.GetRelationStr(3003));

            control.ReplyFriendAskInfo(3003, true);
            server.StepUntil(() => mode.friendsList.Count == 2);
            Assert.Empty(mode.applyList);
            Assert.Equal("Cy", mode.findFriend(3003).name);
        }

        /// <summary>
        /// Asking a friend to be a friend again is refused with code 1201, shown from the error
        /// table; a request the server takes shows the "request sent" message.
        /// </summary>
        [Fact]
        public void AskingAFriendAgainIsRefusedWithItsErrorText()
        {
            control.SendFriendAskInfo(2002);
            server.StepUntil(() => MessageManager.messages.Count >= 1);
            Assert.Equal("This player is already your friend", MessageManager.messages[0]);

            control.SendFriendAskInfo(4004);
            server.StepUntil(() => MessageManager.messages.Count == 2);
            Assert.Equal("FriendControl_Ask", MessageManager.messages[1]);
        }

        /// <summary>
        /// The friend view opened after the friend info arrived lists the friends: a row named
        /// after the friend's role id, with the friend's name.
        /// </summary>
        [Fact]
        public void OpenedFriendViewListsTheFriends()
        {
            control.SendRequestForFriendInfo();
            server.StepUntil(() => mode.friendsList.Count == 1);

            // FriendView is internal to the game: reached through Internal.
            object view = Internal.Instance("Com.Game.Module.Friend.FriendView");
            Internal.Call(view, "OpenView");
            // The friend tab is switched on 0.1 s after opening.
            server.StepUntil(() => (bool) Internal.Get(view, "IsOpened") && Row(view, "2002") != null);
            Assert.Equal("Bo", NGUITools.FindInChild<UILabel>(Row(view, "2002"), "name").text);
        }

        /// <summary>
        /// The revenge panel asks for the players who attacked me (7-8) when shown and lists
        /// them; a deleted entry (7-9) leaves the list and its row is hidden.
        /// </summary>
        [Fact]
        public void RevengePanelListsMyAttackersAndADeletedOneLeaves()
        {
            RevengeView panel = new RevengeView();
            panel.buildView(GameObject.CreatePlaceholder("RevengeView"));
            panel.Show();
            server.StepUntil(() => mode.revengeList.Count == 1);
            GameObject row = panel.view.transform.Find("panel/grid/0").gameObject;
            Assert.True(row.activeSelf);
            Assert.Equal("Dan", NGUITools.FindInChild<UILabel>(row, "name").text);
            Assert.Equal("7", NGUITools.FindInChild<UILabel>(row, "value").text);

            control.RequestDeleteRevenge(4004);
            server.StepUntil(() => mode.revengeList.Count == 0);
            Assert.False(row.activeSelf);
            panel.Hide();
        }

        private static GameObject Row(object view, string name)
        {
            GameObject grid = (GameObject) Internal.Call(view, "FindChild", "friend/left/ScrollView/Grid");
            foreach (Transform row in grid.transform)
            {
                if (row.name == name)
                {
                    return row.gameObject;
                }
            }
            return null;
        }
    }
}
