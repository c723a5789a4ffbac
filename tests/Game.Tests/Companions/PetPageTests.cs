using System;
using System.Collections.Generic;
using Assets.Scripts.com.game.module.Role.Goods;
using Com.Game.Module.Pet;
using Com.Game.Module.Role;
using com.game;
using com.game.manager;
using com.game.module.map;
using com.game.module.test;
using com.game.vo;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Companions
{
    // Pages of the pet view (PetView, internal: reached through Internal) opened on their tabs.
    // The card page (PetCardView) picks its first card and lists the spare pets it can devour; a
    // ticked pet adds its exp to the bar and the up button devours it into the card (21_25). The
    // lineup page (PetEmbattleView) opens the change-leader screen (PetChangeLeaderView), whose
    // button puts a pet at the lead (21_2), and its magic skill panel activates the pets' magic
    // skill with a spirit seal from the bag (21_21). Answers come from petpages.script.
    [Collection("AppNet")]
    public class PetPageTests : IDisposable
    {
        private ServerSession server = new ServerSession("../Companions/petpages.script");
        private object mode = Internal.Fresh("Com.Game.Module.Pet.PetMode");
        private object view;
        private GameObject prefab;
        private List<int> codes = new List<int>();
        private DataUpateHandler record;

        public PetPageTests()
        {
            Internal.Fresh("Com.Game.Module.Pet.PetControl");
            view = Internal.Fresh("Com.Game.Module.Pet.PetView");
            record = (sender, code) => codes.Add(code);
            mode.GetType().GetEvent("dataUpdated").AddEventHandler(mode, record);
            AssetManager.Instance.LoadAsset<GameObject>((string) Internal.Get(view, "url"), p => prefab = p);
            server.StepUntil(() => prefab != null);
        }

        public void Dispose()
        {
            mode.GetType().GetEvent("dataUpdated").RemoveEventHandler(mode, record);
            AppMap.Instance.me = null;
            server.Dispose();
        }

        private List<PetVo> Pets
        {
            get { return (List<PetVo>) Internal.Get(mode, "AllPets"); }
        }

        // Opens the view on page (PetView.OpenType) as the player does: the first press finds no
        // pet yet, the list arrives, the second press opens it. Returns the page's view.
        private object Open(int page, string pageView)
        {
            object sub = Internal.Fresh(pageView);
            object type = Enum.ToObject(Internal.Type("Com.Game.Module.Pet.PetView+OpenType"), page);
            Internal.Call(view, "OpenView", type, 0, false);
            server.StepUntil(() => Pets.Count == 3);
            Internal.Call(view, "OpenView", type, 0, false);
            server.StepUntil(() => (bool) Internal.Get(sub, "IsOpened"));
            return sub;
        }

        private static GameObject Find(object view, string path)
        {
            return ((GameObject) Internal.Get(view, "gameObject")).transform.Find(path).gameObject;
        }

        private static string Label(Transform slot, string path)
        {
            return slot.Find(path).GetComponent<UILabel>().text;
        }

        private object OpenLineup()
        {
            // The prefab's lineup page: the template cells of its five slots, of its pet list and
            // of the magic skill panel's present and next attributes.
            prefab.transform.Find("embattle/grid/0");
            prefab.transform.Find("embattle/petList/scrollview/grid/0");
            prefab.transform.Find("embattle/magicSkillView/panel/prop/now/0");
            prefab.transform.Find("embattle/magicSkillView/panel/prop/next/0");
            return Open(2, "Com.Game.Module.Pet.PetEmbattleView");
        }

        private object OpenCards()
        {
            // The prefab's card page: the template cells of its card list, pet grid and stars, and
            // its two effect holders, empty until the page makes their effects.
            prefab.transform.Find("card/scrollview/grid/0");
            prefab.transform.Find("card/item/grid/0");
            prefab.transform.Find("card/stars/0");
            foreach (string holder in new[] { "effect1", "effect2" })
            {
                new GameObject(holder).transform.SetParent(prefab.transform.Find("card"), false);
            }
            object cards = Open(4, "Com.Game.Module.Pet.PetCardView");
            // The pet grid fills and the devour effect loads over the next frames.
            server.StepUntil(() => (bool) Internal.Get(cards, "CreateItemEnd") && Internal.Get(cards, "effect1") != null);
            return cards;
        }

        [Fact]
        public void TickedSparePetIsDevouredIntoTheCardAndItsExpFillsTheBar()
        {
            object cards = OpenCards();
            Assert.Equal("Fire pup card", Find(cards, "name/name").GetComponent<UILabel>().text);
            Assert.Equal("0/100", Find(cards, "slider/value").GetComponent<UILabel>().text);
            // Only Mud can be devoured: the other two are not recyclable.
            Assert.Equal(new List<ulong> { 90003 }, ((List<PetVo>) Internal.Get(cards, "petList")).ConvertAll(p => p.Id));

            UICamera.Click(Find(cards, "item/grid/0/tog"));
            Assert.Equal("30/100", Find(cards, "slider/value").GetComponent<UILabel>().text);
            // The request goes after the 1.7 s devour effect.
            UICamera.Click(Find(cards, "btn_up"));
            server.StepUntil(() => codes.Contains(PetMode_UPDATE_CARD_COMBINE));
            Assert.Equal(new List<ulong> { 90001, 90002 }, Pets.ConvertAll(p => p.Id));
            Proto.PetCardMsg_21_24 info = (Proto.PetCardMsg_21_24) Internal.Get(mode, "cardInfo");
            Assert.Equal(30u, info.devourList.Find(o => o.key == 2201).val);
        }

        [Fact]
        public void UpPressedWithNothingTickedIsRefusedAndSendsNothing()
        {
            object cards = OpenCards();
            int shown = server.Shown.Count;
            UICamera.Click(Find(cards, "btn_up"));
            server.Step(90);
            Assert.Equal(new List<string> { "材料不足" }, server.Shown.GetRange(shown, server.Shown.Count - shown));
            Assert.DoesNotContain(PetMode_UPDATE_CARD_COMBINE, codes);
            Assert.Equal(3, Pets.Count);
        }

        [Fact]
        public void ChangeLeaderPutsTheSecondPetAtTheLead()
        {
            // A lineup change rebuilds the player's pets: the player's display is made first, on
            // the main city's map, as entering a scene makes them.
            MapParser.Instance.MapId = 10000;
            MeVo.instance.job = 1;
            MeVo.instance.sex = 1;
            ServerSession.Fresh<MapControl>().CreateMe(() => { });
            object lineup = OpenLineup();
            PetChangeLeaderView leader = ServerSession.Fresh<PetChangeLeaderView>();
            // The change-leader prefab's template slot.
            GameObject leaderPrefab = null;
            AssetManager.Instance.LoadAsset<GameObject>(leader.url, p => leaderPrefab = p);
            server.StepUntil(() => leaderPrefab != null);
            leaderPrefab.transform.Find("grid/0");

            UICamera.Click(Find(lineup, "btn_change"));
            server.StepUntil(() => leader.IsOpened);
            Transform slots = leader.FindChild("grid").transform;
            Assert.Equal("Ember", Label(slots.GetChild(0), "name"));
            Assert.False(slots.GetChild(0).Find("btn_change").gameObject.activeSelf);
            Assert.Equal("Spark", Label(slots.GetChild(1), "name"));
            Assert.Equal("Bites with fire.", Label(slots.GetChild(1), "skill1/desc"));

            UICamera.Click(slots.GetChild(1).Find("btn_change").gameObject);
            server.StepUntil(() => codes.Contains(PetMode_UPDATE_FORMATION));
            Assert.Equal("Spark", Label(slots.GetChild(0), "name"));
            Assert.Equal("Ember", Label(slots.GetChild(1), "name"));
            Assert.Equal(1u, Pets.Find(p => p.Id == 90002).pPet.fightState);
        }

        [Fact]
        public void MagicSkillIsActivatedWithTheSealAndItsNextLevelAsksForCrystals()
        {
            ServerSession.Fresh<GoodsMode>();
            ServerSession.Fresh<GoodsControl>();
            GoodsGuideToGetView guide = ServerSession.Fresh<GoodsGuideToGetView>();
            Singleton<GoodsControl>.Instance.RequestGoodsInfo(1);
            server.StepUntil(() => Singleton<GoodsMode>.Instance.getGoodsCountInBag(301002) == 1);
            object lineup = OpenLineup();
            UICamera.Click(Find(lineup, "mlbd"));
            Assert.True(Find(lineup, "magicSkillView").activeSelf);
            Assert.Equal("激活属性", Find(lineup, "magicSkillView/panel/prop").GetComponent<UILabel>().text);
            Assert.Equal("Spirit rush Lv.0", Find(lineup, "mlbdLvl").GetComponent<UILabel>().text);

            UICamera.Click(Find(lineup, "magicSkillView/panel/btn_use"));
            server.StepUntil(() => codes.Contains(PetMode_UPDATE_MAGIC));
            Assert.Equal("Spirit rush Lv.1", Find(lineup, "mlbdLvl").GetComponent<UILabel>().text);
            Assert.Equal("下级属性", Find(lineup, "magicSkillView/panel/prop").GetComponent<UILabel>().text);
            Assert.Equal("0/200", Find(lineup, "magicSkillView/panel/exp/txt").GetComponent<UILabel>().text);

            // Level 1 is raised with crystals, and the bag has none: the guide opens instead.
            UICamera.Click(Find(lineup, "magicSkillView/panel/btn_use"));
            server.StepUntil(() => guide.IsOpened);
            server.Step(10);
            Assert.Single(codes.FindAll(c => c == PetMode_UPDATE_MAGIC));
        }

        private const int PetMode_UPDATE_MAGIC = 20;
        private const int PetMode_UPDATE_CARD_COMBINE = 38;
        private const int PetMode_UPDATE_FORMATION = (int) PetModeEvent.Event_EmbattlePetsChange;
    }
}
