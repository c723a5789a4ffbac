using System;
using System.Collections.Generic;
using Com.Game.Module.Pet;
using com.game.manager;
using com.game.vo;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Companions
{
    // The pet cards the server pushes (21_24 on entering the world, 21_26 when a count changes)
    // shown on the pet view's card page (PetCardView, internal: reached through Internal): each
    // card's toggle shows how many are owned, and a devour that fills a card shows the new count
    // once the card's effect ends. Answers come from petcards.script.
    [Collection("AppNet")]
    public class PetCardCountTests : IDisposable
    {
        private ServerSession server = new ServerSession("../Companions/petcards.script");
        private object mode = Internal.Fresh("Com.Game.Module.Pet.PetMode");
        private object view;
        private object cards;

        public PetCardCountTests()
        {
            Internal.Fresh("Com.Game.Module.Pet.PetControl");
            view = Internal.Fresh("Com.Game.Module.Pet.PetView");
            cards = Internal.Fresh("Com.Game.Module.Pet.PetCardView");
            // The prefab's card page: the template cells of its card list, pet grid and stars, and
            // its two effect holders.
            GameObject prefab = null;
            AssetManager.Instance.LoadAsset<GameObject>((string) Internal.Get(view, "url"), p => prefab = p);
            server.StepUntil(() => prefab != null);
            prefab.transform.Find("card/scrollview/grid/0");
            prefab.transform.Find("card/item/grid/0");
            prefab.transform.Find("card/stars/0");
            foreach (string holder in new[] { "effect1", "effect2" })
            {
                new GameObject(holder).transform.SetParent(prefab.transform.Find("card"), false);
            }
        }

        public void Dispose()
        {
            server.Dispose();
        }

        private GameObject Find(string path)
        {
            return ((GameObject) Internal.Get(cards, "gameObject")).transform.Find(path).gameObject;
        }

        private string Label(string path)
        {
            return Find(path).GetComponent<UILabel>().text;
        }

        [Fact]
        public void PushedCardCountsShowOnTheCardPageAndAFilledCardAddsOne()
        {
            // The card page (PetView.OpenType 4): the first press finds no pet yet, the pet list
            // and the cards arrive, the second press opens it.
            object type = Enum.ToObject(Internal.Type("Com.Game.Module.Pet.PetView+OpenType"), 4);
            Internal.Call(view, "OpenView", type, 0, false);
            server.StepUntil(() => ((Dictionary<uint, List<PetVo>>) Internal.Get(mode, "cardDic")).Count == 1);
            Internal.Call(view, "OpenView", type, 0, false);
            server.StepUntil(() => (bool) Internal.Get(cards, "CreateItemEnd") && Internal.Get(cards, "effect2") != null);
            Assert.Equal("已有数量X2", Label("scrollview/grid/0/num"));
            Assert.Equal("80/100", Label("slider/value"));

            UICamera.Click(Find("item/grid/0/tog"));
            UICamera.Click(Find("btn_up"));
            server.StepUntil(() => Label("scrollview/grid/0/num") == "已有数量X3");
            Assert.Equal(3, ((Dictionary<uint, List<PetVo>>) Internal.Get(mode, "cardDic"))[2201].Count);
            Assert.False((bool) Internal.Get(cards, "IsShowEffect"));
        }
    }
}
