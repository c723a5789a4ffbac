using System;
using com.game.vo;
using Com.Game.Module.Role;
using Com.Game.Module.LordTreasure;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Welfare
{
    /// <summary>
    /// The treasure slot view opened on the slots the server sends on connecting (29_93; nothing
    /// in the client asks for them before a spin); it asks for the slot's prize store (29_95).
    /// </summary>
    internal sealed class TreasureSlot : IDisposable
    {
        public ServerSession session;
        public LordTreasureMode mode;
        public LordTreasureView view;
        private uint diamond = MeVo.instance.diamond;

        public TreasureSlot(string script)
        {
            session = new ServerSession(script);
            mode = ServerSession.Fresh<LordTreasureMode>();
            ServerSession.Fresh<LordTreasureControl>();
            session.StepUntil(() => mode.infoList.Count == 1);
            // Fewer diamonds than a spin costs: the spin is asked for and the server's answer
            // turns the reels.
            ServerSession.Listen<RoleControl>();
            session.PushMoney(0, 0);
            view = ServerSession.Fresh<LordTreasureView>();
            view.OpenView();
            session.StepUntil(() => view.IsOpened && mode.StorageList.Count == 2);
        }

        public void Spin()
        {
            GameObject spin = view.FindChild("LordTreasure/left/laohujibg/btn");
            UICamera.Click(spin);
        }

        public void Dispose()
        {
            MeVo.instance.diamond = diamond;
            session.Dispose();
        }
    }

    // A spin (29_94): the player has fewer diamonds than the price, so the request goes out
    // alone and the server's result starts the reels, which stop on the result.
    [Collection("AppNet")]
    public class LordTreasureTests : IDisposable
    {
        private TreasureSlot slot = new TreasureSlot("../Welfare/lordtreasure.script");

        public void Dispose()
        {
            slot.Dispose();
        }

        [Fact]
        public void SpinResultTurnsTheReelsToItsPrizes()
        {
            Assert.Equal(701u, slot.mode.currGambleVO.id);
            Assert.Equal("100", slot.view.FindInChild<UILabel>("LordTreasure/left/laohujibg/price").text);

            slot.Spin();
            slot.session.StepUntil(() => slot.mode.currGamble != null);
            Assert.True((bool) Internal.Get(slot.view, "isPlaying"));
            // The reels turn for five seconds.
            slot.session.StepUntil(() => !(bool) Internal.Get(slot.view, "isPlaying"));

            Assert.Equal(new uint[] { 100001, 100001, 100002 }, slot.mode.currGamble.reward);
            Assert.Empty(slot.session.Shown);
        }

        [Fact]
        public void ClosedAndOpenedAgainTheSlotOpensOnItsEvent()
        {
            UICamera.Click(slot.view.FindChild("LordTreasure/btn_close"));
            Assert.False(slot.view.IsOpened);

            slot.view.OpenView();
            slot.session.StepUntil(() => slot.view.IsOpened);
            Assert.Equal("100", slot.view.FindInChild<UILabel>("LordTreasure/left/laohujibg/price").text);
        }
    }

    // A spin the server refuses (lordtreasure_refused.script, code 2912): its error is shown and
    // the reels do not turn.
    [Collection("AppNet")]
    public class LordTreasureRefusedTests : IDisposable
    {
        private TreasureSlot slot = new TreasureSlot("../Welfare/lordtreasure_refused.script");

        public void Dispose()
        {
            slot.Dispose();
        }

        [Fact]
        public void RefusedSpinShowsTheErrorAndTheReelsStay()
        {
            slot.Spin();
            slot.session.StepUntil(() => slot.session.Shown.Count > 0);
            slot.session.Step(40);

            Assert.Equal(new[] { "Not enough diamonds for the treasure slot" }, slot.session.Shown);
            Assert.Null(slot.mode.currGamble);
            Assert.False((bool) Internal.Get(slot.view, "isPlaying"));
        }
    }
}
