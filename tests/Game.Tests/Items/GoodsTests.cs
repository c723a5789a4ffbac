/*
 * Drives the bag's item jobs (use, sell, gift choice, slot opening and item previews) through the
 * goods views against a scripted server session, then checks bag counts and the messages shown.
 * The constructor hooks the GoodsControl and RoleControl handlers, pushes level 20 and sets the
 * hero's job and sex before asking for bag 1. It waits for that reply, so every test starts on the
 * script's stacks. The helpers OpenBatchUse, PressCell, OpenSell and OpenGiftChoices each open one
 * view on a stack by its id, and the tests click inside that view. A refusal is checked by its
 * message text and by the stack count staying as it was.
 */
using System;
using System.Collections.Generic;
using Com.Game.Module.SelectGift;
using com.game.module.test;
using com.game.Public.Message;
using com.game.vo;
using Com.Game.Module.Role;
using com.game.module.Bag;
using Assets.Scripts.com.game.module.Role.Goods;
using Game.Tests.Net;
using Game.Tests.UI;
using PCustomDataType;
using UnityEngine;
using Xunit;

namespace Game.Tests.Items
{
    // The bag jobs of GoodsControl / GoodsMode / the goods views against goods.script.
    [Collection("AppNet")]
    public class GoodsTests : IDisposable
    {
        private ServerSession test = new ServerSession("../Items/goods.script");
        /// <summary>
        /// The shared GoodsMode singleton is not replaced here; the constructor's bag request
        /// refills it for each test.
        /// </summary>
        private GoodsMode mode = Singleton<GoodsMode>.Instance;

        public GoodsTests()
        {
            // The control's handlers on this test's Main.
            ServerSession.Listen<GoodsControl>();
            ServerSession.Listen<RoleControl>();
            test.PushLevel(20);
            // The hero as the login leaves it: job and sex pick the role row of the bag's model.
            MeVo.instance.job = 1;
            MeVo.instance.sex = 1;
            // Waiting for goodsUpdate to change, instead of for a fixed value, works whatever
            // counter an earlier test left behind; the wait ends once the bag reply has been
            // applied.
            uint before = mode.goodsUpdate;
            Singleton<GoodsControl>.Instance.RequestGoodsInfo(1);
            test.StepUntil(() => mode.goodsUpdate != before);
        }

        public void Dispose()
        {
            test.Dispose();
        }

        private GoodsBatchUseView OpenBatchUse(uint id)
        {
            GoodsBatchUseView view = Singleton<GoodsBatchUseView>.Instance;
            view.OpenView();
            UITest.StepUntil(() => view.IsOpened);
            Assert.True(view.IsOpened);
            // The stack is given only after the view reports itself opened.
            view.SetGoodsInfo(mode.GetPGoodsById(id));
            return view;
        }

        // The bag's cell of a stack pressed: the detail view opens on it.
        private GoodsDetailView PressCell(uint id)
        {
            GoodsView bag = ServerSession.Fresh<GoodsView>();
            bag.OpenView();
            BagItemView cell = null;
            // The assignment inside the lambda keeps the cell it finds. The bag makes its cells
            // over several frames, so it steps until a cell holding a stack with this id exists;
            // passing true to GetComponentsInChildren also searches inactive cells.
            test.StepUntil(() => (cell = Array.Find(bag.gameObject.GetComponentsInChildren<BagItemView>(true), c => c.pGoods != null && c.pGoods.id == id)) != null);
            UICamera.Click(cell.gameObject);
            GoodsDetailView detail = Singleton<GoodsDetailView>.Instance;
            test.StepUntil(() => detail.IsOpened);
            return detail;
        }

        [Fact]
        public void UsePressedOnASmallPotionsDetailUsesOneAndItsSellOpensTheSale()
        {
            // Stack 501 holds item 100001: after one use 4 remain, so the script gives it 5.
            GoodsDetailView detail = PressCell(501);
            Button use = (Button)Internal.Get(detail, "btnUse");
            Assert.True(use.isEnabled);

            UICamera.Click(use.gameObject);
            test.StepUntil(() => MessageManager.messages.Contains(LanguageManager.GetWord("Goods.UseSuccess")));
            Assert.Equal(4u, mode.getGoodsCountInBag(100001));

            // No gift to preview: its sell button opens the sale.
            UICamera.Click(PressCell(501).FindChild("background/Grid/btn_sell"));
            test.StepUntil(() => Singleton<GoodsSellView>.Instance.IsOpened);
            // With the gift preview still closed, the sell press is known to have led to the sale
            // and not to a preview.
            Assert.False(Singleton<Assets.Scripts.com.game.module.Preview.GiftBagPreviewView>.Instance.IsOpened);
        }

        [Fact]
        public void ATextTitlesPreviewAfterAnAnimatedOneKeepsNoAnimation()
        {
            GoodsDetailView detail = ServerSession.Fresh<GoodsDetailView>();
            // Counts the children named "effect" under the title; the animated title gives 1, and
            // a text title must leave 0.
            Func<int> effects = () =>
            {
                int n = 0;
                foreach (Transform t in detail.gameObject.transform.Find("ImageView/title"))
                    n += t.name == "effect" ? 1 : 0;
                return n;
            };
            detail.OpenView(new PGoods { goodsId = 100901 });
            test.StepUntil(() => detail.IsOpened && effects() == 1);

            detail.OpenView(new PGoods { goodsId = 100902 });
            // A fixed number of frames is stepped, because the check is that no effect comes back,
            // and there is no event to wait for.
            test.Step(5);
            Assert.Equal("Scholar", detail.FindInChild<UILabel>("ImageView/title/titlelab").text);
            Assert.Equal(0, effects());
        }

        [Fact]
        public void AMountsPreviewAfterAPetsShowsOnlyTheMount()
        {
            GoodsDetailView detail = ServerSession.Fresh<GoodsDetailView>();
            detail.OpenView(new PGoods { goodsId = 100904 });
            test.StepUntil(() => detail.IsOpened);
            Transform model = detail.FindChild("ImageView/model").transform;
            Assert.Equal(1, model.childCount);

            detail.OpenView(new PGoods { goodsId = 100903 });
            test.Step(5);
            // Still one child: the second item's model replaces the first one's instead of being
            // added beside it.
            Assert.Equal(1, model.childCount);
        }

        [Fact]
        public void RefusedUseShowsTheErrorAndKeepsTheStack()
        {
            // Stack 502 is item 100002, with a count of 1 that must survive the refusal.
            GoodsBatchUseView view = OpenBatchUse(502);
            UICamera.Click(view.FindChild("btn_use"));
            test.StepUntil(() => MessageManager.messages.Count > 0);

            Assert.Equal("This item cannot be used now", test.LastMessage);
            Assert.Equal(1u, mode.getGoodsCountInBag(100002));
        }

        private GoodsSellView OpenSell(uint id)
        {
            // The stack is set as the bag's current goods before the sell view opens, as a press
            // in the bag would leave it.
            Singleton<GoodsView>.Instance.currentGoods = mode.GetPGoodsById(id);
            GoodsSellView view = Singleton<GoodsSellView>.Instance;
            view.OpenView();
            test.StepUntil(() => view.IsOpened && view.gameObject != null);
            return view;
        }

        [Fact]
        public void SellPressedInTheSellViewSellsTheChosenCountAndTheRestStays()
        {
            GoodsSellView view = OpenSell(501);
            UICamera.Click(view.FindChild("btn_plus"));
            // One plus press raises the count to 2, and the price shown for two is 20.
            Assert.Equal("20", view.FindInChild<UILabel>("lab_price").text);

            UICamera.Click(view.FindChild("btn_sell"));
            test.StepUntil(() => test.MessageCount > 0);

            Assert.Equal(LanguageManager.GetWord("GoodsControl_200"), test.LastMessage);
            // Selling 2 of the 5 small potions leaves 3.
            Assert.Equal(3u, mode.getGoodsCountInBag(100001));
            Assert.True(view.IsOpened);
            // The view stays open, still showing the chosen count.
            Assert.Equal("2", view.FindInChild<UILabel>("lab_count").text);
        }

        [Fact]
        public void RefusedSaleShowsTheErrorAndKeepsTheStack()
        {
            GoodsSellView view = OpenSell(502);
            UICamera.Click(view.FindChild("btn_sell"));
            test.StepUntil(() => test.MessageCount > 0);

            Assert.Equal("This item cannot be sold", test.LastMessage);
            Assert.Equal(1u, mode.getGoodsCountInBag(100002));
        }

        // Uses the choose-one gift as the detail view's use button does; its choices open.
        private List<ItemContainer> OpenGiftChoices(SelectGiftView view)
        {
            // Stack 503 is used directly, as the use button would use it, with an empty callback.
            mode.UseGoods(mode.GetPGoodsById(503), 1, false, 0, null, () => { });
            test.StepUntil(() => view.IsOpened && view.gameObject != null);
            Assert.Equal("Choice chest", view.FindInChild<UILabel>("title").text);
            List<ItemContainer> choices = new List<ItemContainer>();
            foreach (Transform child in view.FindChild("grid").transform)
            {
                // Inactive children and children without an ItemContainer are skipped, so only the
                // offered choices are collected.
                if (child.gameObject.activeSelf && child.GetComponent<ItemContainer>() != null)
                {
                    choices.Add(child.GetComponent<ItemContainer>());
                }
            }
            return choices;
        }

        [Fact]
        public void ChoosingFromTheGiftOpensItWithTheChoiceAndClosesTheChoices()
        {
            SelectGiftView view = Singleton<SelectGiftView>.Instance;
            List<ItemContainer> choices = OpenGiftChoices(view);
            // The choices come in table order, so choices[0] is the small potion and choices[1]
            // the large one.
            Assert.Equal(new uint[] { 100001, 100002 }, choices.ConvertAll(c => c.GoodsId).ToArray());

            UICamera.Click(choices[0].gameObject);
            UICamera.Click(view.FindChild("btn_ok"));
            test.StepUntil(() => mode.GetPGoodsById(503) == null);

            Assert.False(view.IsOpened);
        }

        [Fact]
        public void RefusedChoiceShowsTheErrorAndTheChoicesStayOpen()
        {
            SelectGiftView view = Singleton<SelectGiftView>.Instance;
            List<ItemContainer> choices = OpenGiftChoices(view);
            // OK is pressed once before any choice is made. The single message asserted below
            // shows that this press added no message of its own.
            UICamera.Click(view.FindChild("btn_ok"));
            UICamera.Click(choices[1].gameObject);
            UICamera.Click(view.FindChild("btn_ok"));
            test.StepUntil(() => test.MessageCount > 0);

            Assert.Equal("This choice is no longer offered", test.LastMessage);
            Assert.Equal(1, test.MessageCount);
            Assert.True(view.IsOpened);
            Assert.NotNull(mode.GetPGoodsById(503));
        }

        [Fact]
        public void OpeningBagSlotsRaisesTheCapacityAndARefusalLeavesIt()
        {
            System.Collections.Generic.List<int> codes = test.Record(mode);
            // The capacity is reset because the mode singleton is shared, and an earlier test may
            // have raised it.
            mode.capacity = GoodsMode.CapacityStart;
            Singleton<GoodsControl>.Instance.OpenBagItem(50);
            test.StepUntil(() => test.LastMessage != null);
            Assert.Equal("No more bag slots can be opened", test.LastMessage);
            // A request for 50 slots is refused, and the capacity stays at 55.
            Assert.Equal(55, mode.capacity);

            Singleton<GoodsControl>.Instance.OpenBagItem(5);
            test.StepUntil(() => codes.Contains(mode.UPDATE_BAG_COUNT));
            Assert.Equal(60, mode.capacity);
            // Opening 5 slots raises the capacity from 55 to 60, and the reply also sets the
            // control's bagCD to 120.
            Assert.Equal(120u, Singleton<GoodsControl>.Instance.bagCD);
        }
    }
}
