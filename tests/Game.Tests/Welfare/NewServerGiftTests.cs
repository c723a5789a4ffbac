using System;
using com.game.module.test;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Welfare
{
    // The new-server gift packs view (opened from the main view's button) on the packs bought
    // that the server sends on connecting (29_139: pack 2): one card a pack of config.txt, the
    // packs not bought first; a card's button buys its pack (29_140).
    [Collection("AppNet")]
    public class NewServerGiftTests : IDisposable
    {
        private ServerSession session = new ServerSession("../Welfare/nsa_more.script");
        private NewServerActivityMode mode;
        private NewServerLimitGiftView view;
        private Transform grid;

        public NewServerGiftTests()
        {
            mode = ServerSession.Fresh<NewServerActivityMode>();
            ServerSession.Fresh<NewServerActivityControl>();
            session.StepUntil(() => mode.HasBuyedGiftTypeList() != null);
            view = ServerSession.Fresh<NewServerLimitGiftView>();
            view.OpenView();
            session.StepUntil(() => view.IsOpened);
            grid = view.FindChild("list/sv_/grid_").transform;
        }

        public void Dispose()
        {
            session.Dispose();
        }

        private Button Buy(int card)
        {
            return grid.GetChild(card).Find("btn_get").GetComponent<Button>();
        }

        [Fact]
        public void PackBoughtFromItsCardMovesBehindThoseLeft()
        {
            Assert.Equal(3, grid.childCount);
            Assert.Equal("98", Buy(0).transform.Find("lab_price").GetComponent<UILabel>().text);
            Assert.True(Buy(0).isEnabled);
            Assert.True(Buy(1).isEnabled);
            Assert.False(Buy(2).isEnabled);

            UICamera.Click(Buy(0).gameObject);
            session.StepUntil(() => mode.IsBuyedWithGiftType(1));

            // Pack 3 is the only one left and comes first.
            Assert.Equal("198", Buy(0).transform.Find("lab_price").GetComponent<UILabel>().text);
            Assert.True(Buy(0).isEnabled);
            Assert.False(Buy(1).isEnabled);
            Assert.False(Buy(2).isEnabled);
            Assert.Empty(session.Shown);
        }

        [Fact]
        public void RefusedPackShowsTheErrorAndStaysToBuy()
        {
            UICamera.Click(Buy(1).gameObject);
            session.StepUntil(() => session.Shown.Count > 0);

            Assert.Equal(new[] { "Not enough diamonds for this pack" }, session.Shown);
            Assert.False(mode.IsBuyedWithGiftType(3));
            Assert.True(Buy(1).isEnabled);
        }
    }
}
