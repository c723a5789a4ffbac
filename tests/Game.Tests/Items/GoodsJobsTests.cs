using System;
using Assets.Scripts.com.game.module.Role.Goods;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.Role;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Items
{
    /// <summary>
    /// The bag of goodsjobs.script (7 gem shards in slot 1, 5 small potions in slot 3) asked for
    /// as the start asks for it (5_1), with GoodsControl's handlers on the test's Main.
    /// </summary>
    internal sealed class GoodsJobsBag : IDisposable
    {
        public ServerSession session;
        public GoodsMode mode;

        public GoodsJobsBag(string script)
        {
            session = new ServerSession(script);
            mode = ServerSession.Fresh<GoodsMode>();
            ServerSession.Listen<GoodsControl>();
            ServerSession.Listen<RoleControl>();
            session.PushLevel(20);
            // The hero as the login leaves it: job and sex pick the role row of the bag's model.
            MeVo.instance.job = 1;
            MeVo.instance.sex = 1;
            Singleton<GoodsControl>.Instance.RequestGoodsInfo(1);
            session.StepUntil(() => mode.GetPGoodsById(601) != null);
        }

        /// <summary>
        /// Presses use in the item's detail view (opened from the bag on the shard stack): a
        /// material with a combine formula is combined, as many as the stack makes.
        /// </summary>
        public void PressUseOnTheShards()
        {
            GoodsDetailView view = ServerSession.Fresh<GoodsDetailView>();
            view.OpenView(mode.GetPGoodsById(601));
            session.StepUntil(() => view.IsOpened);
            Button use = view.FindInChild<Button>("background/Grid/btn_use");
            Assert.True(use.gameObject.activeSelf);
            UICamera.Click(use.gameObject);
        }

        public void Dispose()
        {
            session.Dispose();
            // The next tests find a bag without these stacks.
            ServerSession.Fresh<GoodsMode>();
        }
    }

    // The bag jobs combine (5_8, from the detail view's use button) and sort (5_17, from the bag
    // view's sort button) against goodsjobs.script.
    [Collection("AppNet")]
    public class GoodsJobsTests : IDisposable
    {
        private GoodsJobsBag bag = new GoodsJobsBag("../Items/goodsjobs.script");

        public void Dispose()
        {
            bag.Dispose();
        }

        [Fact]
        public void UseOnShardsCombinesThemIntoGems()
        {
            bag.PressUseOnTheShards();
            bag.session.StepUntil(() => bag.session.Shown.Count > 0);

            Assert.Equal(2u, bag.mode.getGoodsCountInBag(100031));
            Assert.Equal(1u, bag.mode.getGoodsCountInBag(100030));
            Assert.Equal(new[] { LanguageManager.GetWord("GoodsControl_400") }, bag.session.Shown);
            Assert.False(Singleton<GoodsDetailView>.Instance.IsOpened);
        }

        [Fact]
        public void SortPressedInTheBagMovesTheStacksUp()
        {
            GoodsView view = ServerSession.Fresh<GoodsView>();
            view.OpenView();
            bag.session.StepUntil(() => view.IsOpened);

            UICamera.Click(view.btn_sort.gameObject);
            // GetItemView (internal to the game) holds its pop-ups back while a sort is on.
            System.Reflection.FieldInfo holding = Internal.Type("GetItemView").GetField("CanNotOpen");
            Assert.True((bool)holding.GetValue(null));
            bag.session.StepUntil(() => !(bool)holding.GetValue(null));

            Assert.Equal(2, bag.mode.GetPGoodsById(602).pos);
            Assert.Empty(bag.session.Shown);
        }
    }

    // A refused combine (goodsjobs_refused.script, code 506): its error is shown and the shards
    // stay.
    [Collection("AppNet")]
    public class GoodsJobsRefusedTests : IDisposable
    {
        private GoodsJobsBag bag = new GoodsJobsBag("../Items/goodsjobs_refused.script");

        public void Dispose()
        {
            bag.Dispose();
        }

        [Fact]
        public void RefusedCombineShowsTheErrorAndKeepsTheShards()
        {
            bag.PressUseOnTheShards();
            bag.session.StepUntil(() => bag.session.Shown.Count > 0);

            Assert.Equal(new[] { "Not enough materials to combine" }, bag.session.Shown);
            Assert.Equal(7u, bag.mode.getGoodsCountInBag(100030));
            Assert.Equal(0u, bag.mode.getGoodsCountInBag(100031));
        }
    }
}
