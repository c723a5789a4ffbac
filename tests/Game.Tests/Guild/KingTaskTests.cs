/*
 * Exercises the king war's phase-one challenge tab against a scripted server session, one panel
 * path per test. The constructor resets the king war and goods singletons and fills the bag first.
 * It then starts recording the mode's update codes before opening the war tab, so the codes sent
 * while the tab opens are captured too. Each test presses panel controls and steps the session
 * until the mode shows the reply. Dispose resets GoodsMode so the next test in the shared
 * collection finds an empty bag.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.Role.Goods;
using com.game.module.test;
using Com.Game.Module.KingWar;
using Com.Game.Module.Role;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Guild
{
    // The king war's challenge tab (KingWarView's war tab, its phase-one panel
    // KingWarOneSimpleView): the 3x3 task grid from the task bingo (155_4, SysKingTask rows), a
    // full line's reward claimed by pressing it (155_14 with its slot), and the challenge button,
    // paid with a large potion (SysMiscClient 1019), which sends 155_5 and KingWarMode keeps the
    // opponent. Answers come from kingtask.script.
    [Collection("AppNet")]
    public class KingTaskTests : IDisposable
    {
        private ServerSession session = new ServerSession("../Guild/kingtask.script");
        private KingWarMode mode;
        private KingWarView view;
        private List<int> codes;

        public KingTaskTests()
        {
            mode = ServerSession.Fresh<KingWarMode>();
            ServerSession.Fresh<KingWarControl>();
            view = ServerSession.Fresh<KingWarView>();
            ServerSession.Fresh<GoodsMode>();
            ServerSession.Fresh<GoodsGuideToGetView>();
            ServerSession.Listen<GoodsControl>().RequestGoodsInfo(1);
            // Waits until the bag holds exactly one 100002, so the challenge tests can pay from
            // it.
            session.StepUntil(() => GoodsMode.Instance.getGoodsCountInBag(100002) == 1);
            // Recording must start before the open below, or code 4 awaited next would be missed.
            codes = session.Record(mode);
            view.OpenViewByType(KingWarView.KingWarEnum.war);
            session.StepUntil(() => view.IsOpened && mode.RoleSurfaceInfoList.Count == 1 && codes.Contains(4));
            // One more frame after the replies land, before any test reads the panel.
            PlayerLoop.Step();
        }

        public void Dispose()
        {
            session.Dispose();
            // Without this, the next test would find this test's bag stack.
            ServerSession.Fresh<GoodsMode>();
        }

        private const string Panel = "KingWarView/PhaseOne/";

        [Fact]
        public void FinishedRowsRewardPressedIsClaimedAndShownTaken()
        {
            Assert.Equal("Task 1", view.FindInChild<UILabel>(Panel + "bag/grid/0/lab_desc").text);
            Assert.True(view.FindChild(Panel + "bag/grid/0/Ok").activeSelf);
            Assert.False(view.FindChild(Panel + "bag/grid/3/Ok").activeSelf);
            // Before the claim, the reward tip and the cell's effect are both on.
            Assert.True(mode.KingTaskRewardTips);
            Assert.True(view.FindChild(Panel + "award/grid1/0/ui_effect").activeSelf);

            UICamera.Click(view.FindChild(Panel + "award/grid1/0"));
            session.StepUntil(() => codes.Contains(KingWarMode.UPDATE_GETAWARD));

            // Pressing cell 0 of grid1 leaves awardPos at 1.
            Assert.Equal(1, (int)mode.awardPos);
            Assert.False(mode.KingTaskRewardTips);
            // After the claim, the taken flag replaces the effect.
            Assert.True(view.FindChild(Panel + "award/grid1/0/go_flag").activeSelf);
            Assert.False(view.FindChild(Panel + "award/grid1/0/ui_effect").activeSelf);
        }

        [Fact]
        public void ChallengePaidFromTheBagIsAnsweredWithTheOpponent()
        {
            Assert.Equal("Lancelot", view.FindInChild<UILabel>(Panel + "war/lab_name").text);

            UICamera.Click(view.FindChild(Panel + "war/challenge/btn_go"));
            session.StepUntil(() => mode.vsPlayerAttr.Name == "Lancelot");

            Assert.Equal(9000UL, mode.vsPlayerAttr.CurHp);
        }

        [Theory]
        [InlineData(PropertyConst.armorBreak, 11UL)]
        [InlineData(PropertyConst.no_heal, 21UL)]
        [InlineData(PropertyConst.wound, 31UL)]
        [InlineData(PropertyConst.mp_burning, 6UL)]
        [InlineData(PropertyConst.rage_ahurt_resistance, 41UL)]
        public void ChallengedOpponentKeepsTheAttributesItWasSent(PropertyConst key, ulong value)
        {
            // Each theory case repeats the whole challenge, so the opponent comes from a fresh
            // reply every time.
            UICamera.Click(view.FindChild(Panel + "war/challenge/btn_go"));
            session.StepUntil(() => mode.vsPlayerAttr.Name == "Lancelot");

            // Each of the five attributes must read back exactly the value the script sent for it.
            Assert.Equal(value, mode.vsPlayerAttr.GetAttrValueById(key));
        }

        [Fact]
        public void AnUnfinishedLineSendsNothingAndARefusedChallengeShowsItsError()
        {
            UICamera.Click(view.FindChild(Panel + "award/grid1/1"));
            // With the first target pointed at 3003, the script answers the challenge with the
            // error asserted below.
            mode.challengeObject[0].roleId = 3003;
            UICamera.Click(view.FindChild(Panel + "war/challenge/btn_go"));
            session.StepUntil(() => session.Shown.Count == 1);
            // Thirty further frames let any late award reply or second message show before the
            // asserts.
            session.Step(30);

            Assert.Equal(new[] { "King war: this one can't be challenged" }, session.Shown);
            Assert.False(codes.Contains(KingWarMode.UPDATE_GETAWARD));
            Assert.Null(mode.vsPlayerAttr.Name);
        }
    }
}
