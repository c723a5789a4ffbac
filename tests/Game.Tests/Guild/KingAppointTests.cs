/*
 * Tests that a king can appoint and dismiss a princess, is refused a second one, and never sees
 * the queen on the pick list. Each test starts from the constructor's state: fresh king war mode,
 * control and view, the player's id set to 1001, two friends (5001 and 5002) in the friend mode,
 * and the king tab opened until the mode reports the player as king. Appoint drives the button,
 * the friend row and the confirm dialog in that order, and tests then wait on the mode's princess
 * id or the shown messages. Dispose restores the saved player id and empties the friend mode.
 */
using System;
using System.Collections.Generic;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.Friend;
using Com.Game.Module.KingWar;
using Game.Tests.Net;
using PCustomDataType;
using UnityEngine;
using Xunit;

namespace Game.Tests.Guild
{
    // The king appointing a princess (KingWarView's king tab, KingInfoSimpleView): a player who is
    // king presses the appoint button, picks a friend from the list and confirms, which sends
    // 155_2; KingWarControl hands the reply to KingWarMode, which records the princess. Answers
    // come from kingappoint.script.
    [Collection("AppNet")]
    public class KingAppointTests : IDisposable
    {
        private ServerSession session = new ServerSession("../Guild/kingappoint.script");
        private KingWarMode mode;
        private KingWarView view;
        private ulong id;

        public KingAppointTests()
        {
            mode = ServerSession.Fresh<KingWarMode>();
            ServerSession.Fresh<KingWarControl>();
            view = ServerSession.Fresh<KingWarView>();
            // The player's own id is kept so Dispose can restore it after it is set to 1001 for
            // these tests.
            id = MeVo.instance.Id;
            MeVo.instance.Id = 1001;
            ServerSession.Fresh<FriendMode>().friendsList = new List<PRelationInfo>
            {
                new PRelationInfo { roleId = 5001, name = "Lily" },
                new PRelationInfo { roleId = 5002, name = "Tom" },
            };
            // In the prefab the friend list holds its first row.
            GuildPrefab.Shape(view.url, "KingInfoView/friendView/ScrolView/grid/0");
            view.OpenViewByType(KingWarView.KingWarEnum.king);
            session.StepUntil(() => view.IsOpened && mode.MeIsKing);
            // The extra loop step after the wait gives the opened view one more frame before tests
            // click into it.
            PlayerLoop.Step();
        }

        public void Dispose()
        {
            session.Dispose();
            MeVo.instance.Id = id;
            ServerSession.Fresh<FriendMode>();
        }

        private void Appoint(int row)
        {
            UICamera.Click(view.FindChild("KingInfoView/btn_appoint"));
            // Rows follow the friend list's order, so row 0 is Lily (5001) and row 1 is Tom (5002)
            // unless the queen is left off.
            UICamera.Click(view.FindChild("KingInfoView/friendView/ScrolView/grid/" + row));
            session.PressConfirmOk();
        }

        [Fact]
        public void KingPicksAFriendWhoIsMadePrincess()
        {
            Assert.Equal("任免", view.FindInChild<Button>("KingInfoView/btn_appoint").label.text);
            Appoint(0);
            session.StepUntil(() => mode.PrincessId == 5001);

            Assert.Equal(new[] { "任免Lily为公主成功" }, session.Shown);
            Assert.Equal(2, mode.RoleSurfaceInfoList.Count);
        }

        [Fact]
        public void KingDismissesThePrincessHeAppointed()
        {
            Appoint(0);
            session.StepUntil(() => mode.PrincessId == 5001);
            // With a princess held, the same button and a confirm dismiss her; no friend row is
            // picked.
            UICamera.Click(view.FindChild("KingInfoView/btn_appoint"));
            session.PressConfirmOk();
            session.StepUntil(() => mode.PrincessId == 0);

            Assert.Equal(new[] { "任免Lily为公主成功", "罢免Lily公主成功" }, session.Shown);
            Assert.Single(mode.RoleSurfaceInfoList);
        }

        [Fact]
        public void QueenAmongTheFriendsIsLeftOffTheListAndStaysAFriend()
        {
            // Setting the queen before the list opens makes Tom (5002) its first row, while the
            // friend mode still holds both entries.
            mode.QueenId = 5001;
            UICamera.Click(view.FindChild("KingInfoView/btn_appoint"));

            Assert.Equal("Tom", view.FindInChild<UILabel>("KingInfoView/friendView/ScrolView/grid/0/Label").text);
            Assert.Equal(2, FriendMode.Instance.friendsList.Count);
        }

        [Fact]
        public void SecondPrincessInATermIsRefused()
        {
            // Tom's appointment is answered with a refusal, so the princess id stays 0.
            Appoint(1);
            session.StepUntil(() => session.Shown.Count > 0);

            Assert.Equal(new[] { "任免期间已任免过公主，不能再任免公主" }, session.Shown);
            Assert.Equal(0ul, mode.PrincessId);
        }
    }
}
