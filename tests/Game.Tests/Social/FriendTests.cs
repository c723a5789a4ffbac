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
            // A new friend view: the last search of an earlier test's (its 3 s wait) goes with it.
            Internal.Fresh("Com.Game.Module.Friend.FriendView");
        }

        public void Dispose()
        {
            mode.Clear();
            server.Dispose();
        }

        /// <summary>
        /// The friend view asks for the friend info as its close button closes it: the friend list
        /// and the friend requests fill; accepting a request takes it off the list and the server's
        /// new friend list has the new friend.
        /// </summary>
        [Fact]
        public void FriendInfoFillsTheListsAndAnAcceptedRequestBecomesAFriend()
        {
            object view = Internal.Instance("Com.Game.Module.Friend.FriendView");
            Internal.Call(view, "OpenView");
            server.StepUntil(() => (bool) Internal.Get(view, "IsOpened"));
            UICamera.Click(Child(view, "btn_close"));
            server.StepUntil(() => mode.friendsList.Count == 1 && mode.applyList.Count == 1);
            Assert.Equal("Bo", mode.findFriend(2002).name);
            Assert.Equal("Cy", mode.findApplyList(3003).name);
            Assert.Equal("好友", mode.GetRelationStr(2002));
            Assert.Equal("陌生人", mode.GetRelationStr(3003));

            // No press reaches the answer: the view's accept button sits in its request panel,
            // hidden as the view is made (FriendView.Init: NGUITools.SetActive(FriendTipsPanel,
            // false)) and shown by nothing, and no view lists the requests; it is sent directly.
            control.ReplyFriendAskInfo(3003, true);
            server.StepUntil(() => mode.friendsList.Count == 2);
            Assert.Empty(mode.applyList);
            Assert.Equal("Cy", mode.findFriend(3003).name);
        }

        /// <summary>
        /// A friend found by a search from the friend view and asked to be a friend again (his
        /// row's add button, 7-2) is refused with code 1201, shown from the error table.
        /// </summary>
        [Fact]
        public void AskingAFriendAgainIsRefusedWithItsErrorText()
        {
            object view = OpenFriendView();
            Search(view, "Bo");
            server.StepUntil(() => mode.findSearchResult(2002) != null);
            UICamera.Click(NGUITools.FindInChild<Button>(Row(view, "2002"), "btn").gameObject);
            server.StepUntil(() => server.Shown.Contains("This player is already your friend"));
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
        /// them; an entry deleted with its row's button, confirmed (7-9), leaves the list and its
        /// row is hidden.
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

            Button delete = NGUITools.FindInChild<Button>(row, "btn");
            UICamera.Click(delete.gameObject);
            server.PressConfirmOk();
            server.StepUntil(() => mode.revengeList.Count == 0);
            Assert.False(row.activeSelf);
            panel.Hide();
        }

        /// <summary>
        /// On entering the scene FriendControl is made (InitAfterIntoScene) before the
        /// announcements are asked for (10-54); the server sends my friend lists and requests with
        /// them, so they are there before the friend view ever closes.
        /// </summary>
        [Fact]
        public void FriendListsArriveWithTheAnnouncementsAskedOnEnteringTheScene()
        {
            Singleton<com.game.module.Mail.MailMode>.Instance.GetGongGaoInfo();
            server.StepUntil(() => mode.friendsList.Count == 1 && mode.applyList.Count == 1);
            Assert.Equal("Bo", mode.findFriend(2002).name);
            Assert.Equal("Cy", mode.findApplyList(3003).name);
        }

        /// <summary>
        /// A name searched from the friend view (7-5) lists the player found; the add button on his
        /// row asks him to be a friend (7-2). A one-letter name is not searched, and a name nobody
        /// has is refused with code 1214.
        /// </summary>
        [Fact]
        public void PlayerFoundBySearchIsAskedToBeAFriend()
        {
            object view = OpenFriendView();
            Search(view, "D");
            Assert.Equal(LanguageManager.GetWord("FriendRecommendListView_400"), server.Shown[0]);
            Search(view, "Nobody");
            server.StepUntil(() => server.Shown.Contains("No player has that name"));

            // The view searches at most once in 3 s.
            PlayerLoop.Step(3f);
            Search(view, "Dan");
            server.StepUntil(() => Row(view, "4004") != null && Row(view, "4004").activeSelf);
            Assert.Equal("Dan", NGUITools.FindInChild<UILabel>(Row(view, "4004"), "name").text);
            UICamera.Click(NGUITools.FindInChild<Button>(Row(view, "4004"), "btn").gameObject);
            server.StepUntil(() => server.Shown.Contains(LanguageManager.GetWord("FriendControl_Ask")));
        }

        /// <summary>
        /// The name typed into the friend view's search box and its search button pressed.
        /// </summary>
        private static void Search(object view, string name)
        {
            UIInput input = Child(view, "friend/left/txt_found").GetComponent<UIInput>();
            // The prefab's search box has its label (the view reads it on each edit); a
            // placeholder's has none until asked for.
            input.label = Child(view, "friend/left/txt_found/label").GetComponent<UILabel>();
            input.value = name;
            UICamera.Click(Child(view, "friend/left/btn_search"));
        }

        /// <summary>
        /// The friend selected in the friend view, deleted with the confirmed delete button (7-4),
        /// leaves the friend list and his row is hidden.
        /// </summary>
        [Fact]
        public void FriendDeletedFromTheFriendViewLeavesTheList()
        {
            object view = OpenFriendView();
            server.StepUntil(() => Child(view, "friend/right").activeSelf);
            Assert.Equal("Bo", Child(view, "friend/right/name").GetComponent<UILabel>().text);

            Button delete = Child(view, "friend/right/btn_friend_delete").GetComponent<Button>();
            UICamera.Click(delete.gameObject);
            // The OK button of the delete prompt waits 3 s.
            server.Step(100);
            server.PressConfirmOk();
            server.StepUntil(() => mode.friendsList.Count == 0);
            Assert.False(Row(view, "2002").activeSelf);
        }

        /// <summary>
        /// Bo has stamina for me: the view's claim-all button (7-24, every friend) takes it, and
        /// the button turns off with nothing left to claim.
        /// </summary>
        [Fact]
        public void ClaimAllTakesTheStaminaFriendsGave()
        {
            object view = OpenFriendView();
            Button claim = Child(view, "friend/left/btn_Get").GetComponent<Button>();
            Assert.True(claim.isEnabled);
            UICamera.Click(claim.gameObject);
            server.StepUntil(() => mode.findFriend(2002).vigourStatus == 0);
            Assert.False(claim.isEnabled);
        }

        /// <summary>
        /// The friend view opened once the friend info has arrived (with the announcements asked
        /// on entering the scene), with Bo's row shown.
        /// </summary>
        private object OpenFriendView()
        {
            Singleton<com.game.module.Mail.MailMode>.Instance.GetGongGaoInfo();
            server.StepUntil(() => mode.friendsList.Count == 1);
            object view = Internal.Instance("Com.Game.Module.Friend.FriendView");
            Internal.Call(view, "OpenView");
            server.StepUntil(() => (bool) Internal.Get(view, "IsOpened") && Row(view, "2002") != null && Row(view, "2002").activeSelf);
            return view;
        }

        /// <summary>
        /// The block tab lists Dan from my black list (7-1 carries it after my friends, with the
        /// announcements asked on entering the scene) in place of my friends; his row's remove
        /// button unblocks him, and the server's new friend list leaves the tab empty.
        /// </summary>
        [Fact]
        public void BlockTabListsTheBlockedPlayerAndRemoveUnblocksHim()
        {
            object view = OpenFriendView();
            Assert.Equal(1, mode.blacksList.Count);

            UICamera.Click(Child(view, "friend/func/ckb_shield"));
            server.StepUntil(() => Row(view, "4004") != null && Row(view, "4004").activeSelf);
            Assert.Equal("Dan", NGUITools.FindInChild<UILabel>(Row(view, "4004"), "name").text);
            Assert.True(Row(view, "2002") == null || !Row(view, "2002").activeSelf);

            Button remove = NGUITools.FindInChild<Button>(Row(view, "4004"), "btn_unBind");
            UICamera.Click(remove.gameObject);
            server.StepUntil(() => mode.blacksList.Count == 0);
            server.Step(2);
            Assert.Contains(LanguageManager.GetWord("ChatMode_RemoveBlock"), server.Shown);
            Assert.False(Row(view, "4004").activeSelf);
            Assert.Equal(1, mode.friendsList.Count);
        }

        private static GameObject Child(object view, string path)
        {
            return (GameObject) Internal.Call(view, "FindChild", path);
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
