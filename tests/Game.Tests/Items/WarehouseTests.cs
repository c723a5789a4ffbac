/*
 * Stores stacks into the warehouse and takes them back out through its view, against a scripted
 * server, checking the bag and warehouse dictionaries. The constructor asks for the bag and the
 * warehouse with two 5_1 requests. It waits until bag stack 903 and warehouse stack 902 have
 * arrived, then opens the view through guide id 175 and keeps the view's game object. `stored` is
 * the warehouse mode's AllGoods dictionary, taken once at setup. The tests read it directly, so
 * they rely on the mode filling that same dictionary rather than replacing it. Cells are found by
 * grid path or by their BagItemView pos, and some are made over several frames, so both lookups
 * step until the cell exists.
 */
using System;
using System.Collections.Generic;
using com.game;
using com.game.module.Bag;
using Assets.Scripts.com.game.consts;
using com.game.module.test;
using Com.Game.Module.Role;
using Game.Tests.Net;
using PCustomDataType;
using Proto;
using UnityEngine;
using Xunit;

namespace Game.Tests.Items
{
    // Storing into and taking out of the warehouse from its view (WarehouseView's bag and
    // warehouse grids, WarehouseTipeView -> WarehouseControl -> 5_22 / 5_23) against
    // warehouse.script.
    [Collection("AppNet")]
    public class WarehouseTests : IDisposable
    {
        private ServerSession test = new ServerSession("../Items/warehouse.script");
        /// <summary>
        /// Created by the field initializer, so the bag mode is fresh before the constructor body
        /// runs.
        /// </summary>
        private GoodsMode goods = ServerSession.Fresh<GoodsMode>();
        private Dictionary<uint, PGoods> stored;
        private GameObject view;

        public WarehouseTests()
        {
            // The controls' handlers on this test's Main; the warehouse control and mode are
            // internal to the game.
            ServerSession.Listen<GoodsControl>();
            Internal.Fresh("com.game.module.Warehouse.WarehouseControl");
            // The warehouse control and mode are internal to the game, so they are made through
            // Internal by type name and read by member name.
            object mode = Internal.Fresh("com.game.module.Warehouse.WarehouseMode");
            stored = (Dictionary<uint, PGoods>)Internal.Get(mode, "AllGoods");
            AppNet.gameNet.send(Module_5.write_5_1(1));
            // The first request loads the bag; the second loads the warehouse, whose stack 902 the
            // wait below needs.
            AppNet.gameNet.send(Module_5.write_5_1(3));
            test.StepUntil(() => goods.GoodsDic.ContainsKey(903) && stored.ContainsKey(902));

            // The warehouse button of the bag opens it through the guide table (175).
            UIGuideConst.openByUIGuideID(175);
            object warehouse = Internal.Instance("com.game.module.Warehouse.WarehouseView");
            test.StepUntil(() => (bool)Internal.Get(warehouse, "IsOpened"));
            view = (GameObject)Internal.Get(warehouse, "gameObject");
        }

        public void Dispose()
        {
            test.Dispose();
            // The next tests find a bag without these stacks.
            ServerSession.Fresh<GoodsMode>();
        }

        // The cell of slot pos in the bag grid ("right") or the warehouse grid ("left").
        private GameObject Cell(string side, int pos)
        {
            Transform cell = null;
            // The assignment keeps the cell once the path side/content/grid/pos resolves; the loop
            // keeps stepping frames until it does.
            test.StepUntil(() => (cell = view.transform.Find(side + "/content/grid/" + pos)) != null);
            return cell.gameObject;
        }

        [Fact]
        public void StorePressedInTheTipsMovesTheStackIntoTheWarehouse()
        {
            // Bag slot 1 holds the small potion 901, so its tips open with that name.
            UICamera.Click(Cell("right", 1));
            WarehouseTipeView tips = Singleton<WarehouseTipeView>.Instance;
            test.StepUntil(() => tips.IsOpened);
            Assert.Equal("Small potion", tips.FindInChild<UILabel>("name").text);

            UICamera.Click(tips.FindChild("use"));
            test.StepUntil(() => stored.ContainsKey(901));

            Assert.False(goods.GoodsDic.ContainsKey(901));
            // The script's reply puts the stored stack in warehouse slot 2, and it is gone from
            // the bag.
            Assert.Equal(2, stored[901].pos);
        }

        [Fact]
        public void PressingAWarehouseSlotTakesTheStackBackIntoTheBag()
        {
            // A press on a warehouse cell takes the stack straight back, with no tips view; 902
            // lands in bag slot 3.
            UICamera.Click(Cell("left", 1));
            test.StepUntil(() => goods.GoodsDic.ContainsKey(902));

            Assert.False(stored.ContainsKey(902));
            Assert.Equal(3, goods.GoodsDic[902].pos);
        }

        [Fact]
        public void RefusedStoreShowsTheErrorAndKeepsTheStackInTheBag()
        {
            // Bag slot 2 holds the large potion 903, which the script refuses to store; both
            // dictionaries stay as they were.
            UICamera.Click(Cell("right", 2));
            WarehouseTipeView tips = Singleton<WarehouseTipeView>.Instance;
            test.StepUntil(() => tips.IsOpened);
            Assert.Equal("Large potion", tips.FindInChild<UILabel>("name").text);
            UICamera.Click(tips.FindChild("use"));
            test.StepUntil(() => test.LastMessage != null);

            Assert.Equal("This item cannot be stored", test.LastMessage);
            Assert.True(goods.GoodsDic.ContainsKey(903));
            Assert.False(stored.ContainsKey(903));
        }

        // The warehouse page's slot pos once the page has made it (it makes its cells a few a
        // frame; asking the placeholder by name would make a blank one).
        private BagItemView WarehouseSlot(int pos)
        {
            BagItemView slot = null;
            test.StepUntil(() =>
            {
                // The grid's children are checked by their BagItemView pos and not by name. If
                // more than one matches, the last one found is kept.
                foreach (Transform cell in view.transform.Find("left/content/grid"))
                {
                    BagItemView item = cell.GetComponent<BagItemView>();
                    if (item != null && item.pos == pos)
                    {
                        slot = item;
                    }
                }
                return slot != null;
            });
            return slot;
        }

        [Fact]
        public void PressingALockedSlotOpensTheSlotsUpToItWithTheKeys()
        {
            BagItemView slot = WarehouseSlot(22);
            // Slot 22 starts locked, so the warehouse capacity begins below 22.
            Assert.True(slot.isLock);

            UICamera.Click(slot.gameObject);
            // The press asks for confirmation, and the slots open only after OK is pressed.
            test.PressConfirmOk();
            test.StepUntil(() => !slot.isLock);

            Assert.Equal(22, Internal.Get(Internal.Instance("com.game.module.Warehouse.WarehouseMode"), "capacity"));
            // The capacity ends at exactly 22, so slots open up to and including the pressed one,
            // and slot 23 stays locked.
            Assert.True(WarehouseSlot(23).isLock);
        }

        [Fact]
        public void SortPressedOnTheSecondPageSortsThatPage()
        {
            UICamera.Click(view.FindChild("left/btn_add"));
            // btn_add moves the warehouse to its second page, of 2.
            Assert.Equal("2/2", view.FindInChild<UILabel>("left/lab_page").text);
            UICamera.Click(view.FindChild("left/btn_sort"));
            object mode = Internal.Instance("com.game.module.Warehouse.WarehouseMode");
            // Sorting on this page is seen when the mode's AllGoods1 comes to hold stack 906.
            test.StepUntil(() => ((Dictionary<uint, PGoods>)Internal.Get(mode, "AllGoods1")).ContainsKey(906));
        }
    }
}
