/*
 * Checks polishing against a scripted server session. The constructor loads worn piece 701 through
 * RoleControl and only then starts recording PolishMode's update codes. Each test sends one
 * PolishControl request, steps the session until a code or message arrives, and reads the piece's
 * polishAttrs and polishingAttrs back from RoleMode. Dispose ends the session before clearing the
 * equipment list, so the next test starts without a worn piece.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.com.game.module.Alchemy.Polish;
using com.game;
using com.game.module.test;
using Com.Game.Module.Role;
using Game.Tests.Net;
using PCustomDataType;
using Proto;
using Xunit;

namespace Game.Tests.Items
{
    // Polishing (rerolling a worn piece's stats) through PolishControl / PolishMode against
    // polish.script; the worn piece arrives through RoleControl as at the start.
    [Collection("AppNet")]
    public class PolishTests : IDisposable
    {
        private ServerSession test = new ServerSession("../Items/polish.script");
        private List<int> codes;

        public PolishTests()
        {
            // The controls' handlers on this test's Main.
            ServerSession.Listen<RoleControl>();
            ServerSession.Listen<PolishControl>();
            // Cleared before the request, so the wait below can only succeed on this session's
            // reply and not on a piece an earlier test left behind.
            Singleton<RoleMode>.Instance.equipList.Clear();
            AppNet.gameNet.send(Module_5.write_5_1(2));
            test.StepUntil(() => Singleton<RoleMode>.Instance.getEquipById(701) != null);
            // Recording starts after the equipment has arrived, so codes holds only what the
            // test's own request raises.
            codes = test.Record(Singleton<PolishMode>.Instance);
        }

        public void Dispose()
        {
            test.Dispose();
            // The next tests find no worn piece without an equipment row.
            Singleton<RoleMode>.Instance.equipList.Clear();
        }

        [Fact]
        public void RerollKeepsTheNewStatsPendingBesideTheKeptOnes()
        {
            // With an empty list of kept stats, the reply puts the rerolled stats 12 and 13 into
            // polishingAttrs. The single existing stat of 40 stays in polishAttrs until it is
            // saved.
            Singleton<PolishControl>.Instance.Request_14_11(701, new List<uint>());
            test.StepUntil(() => codes.Count > 0);

            Assert.Equal(new List<int> { PolishMode.UPDATE_INFO }, codes);
            PEquip equip = Singleton<RoleMode>.Instance.getEquipById(701).equip[0];
            Assert.Equal(new uint[] { 12, 13 }, equip.polishingAttrs.ConvertAll(p => p.attrId).ToArray());
            Assert.Equal(55u, equip.polishingAttrs[0].attrVal);
            Assert.Equal(40u, Assert.Single(equip.polishAttrs).attrVal);
        }

        [Fact]
        public void SaveKeepsTheRerolledStats()
        {
            Singleton<PolishControl>.Instance.Request_14_12(701);
            // The wait also requires two saved stats, so the assertions run only once the piece's
            // row carries the saved values, not merely once the code has been raised.
            test.StepUntil(() => codes.Count > 0 && Singleton<RoleMode>.Instance.getEquipById(701).equip[0].polishAttrs.Count == 2);

            Assert.Equal(new List<int> { PolishMode.UPDATE_SAVE }, codes);
            PEquip equip = Singleton<RoleMode>.Instance.getEquipById(701).equip[0];
            Assert.Equal(new uint[] { 55, 20 }, equip.polishAttrs.ConvertAll(p => p.attrVal).ToArray());
            Assert.Empty(equip.polishingAttrs);
        }

        [Fact]
        public void RefusedRerollShowsTheErrorAndChangesNothing()
        {
            // Piece 799 is not the worn 701, so the script refuses. The test then checks that no
            // code was raised and that 701 gained no pending stats.
            Singleton<PolishControl>.Instance.Request_14_11(799, new List<uint> { 1 });
            test.StepUntil(() => test.LastMessage != null);

            Assert.Equal("This equipment is not worn", test.LastMessage);
            Assert.Empty(codes);
            Assert.Empty(Singleton<RoleMode>.Instance.getEquipById(701).equip[0].polishingAttrs);
        }
    }
}
