using System;
using System.Collections.Generic;
using Assets.Scripts.com.game.module.Role.Goods;
using Com.Game.Module.CommonNewItemsAlert;
using Com.Game.Module.Pet;
using Com.Game.Module.Role;
using com.game;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Companions
{
    // The pet view (PetView, internal: reached through Internal): its property page
    // (PetAdvanceView) with the level-up and rename dialogs, its release dialog and its lotto page
    // (PetLottoView), answered by the server stand-in from petviews.script. The view asks for the
    // pet list as it opens and opens only once the player has a pet (the main view's pet head
    // opens it on its advance page). The release dialog is opened as its first-commit callers
    // open it.
    [Collection("AppNet")]
    public class PetViewTests : IDisposable
    {
        private ServerSession server = new ServerSession("../Companions/petviews.script");
        private object mode = Internal.Fresh("Com.Game.Module.Pet.PetMode");
        private object view;
        private List<int> codes = new List<int>();
        private DataUpateHandler record;
        private int shownBefore;

        public PetViewTests()
        {
            ServerSession.Listen<RoleControl>();
            // No hero on a map (an earlier test's may be left without its skill controller, which
            // a pet list's lead skill reaches).
            AppMap.Instance.me = null;
            Internal.Fresh("Com.Game.Module.Pet.PetControl");
            view = Internal.Fresh("Com.Game.Module.Pet.PetView");
            ServerSession.Fresh<PetLottoView>();
            ServerSession.Fresh<PetAdvanceView>();
            ServerSession.Fresh<CommonNewItemsAlertView>();
            ServerSession.Fresh<GoodsGuideToGetView>();
            record = (sender, code) => codes.Add(code);
            mode.GetType().GetEvent("dataUpdated").AddEventHandler(mode, record);
        }

        public void Dispose()
        {
            mode.GetType().GetEvent("dataUpdated").RemoveEventHandler(mode, record);
            server.Dispose();
        }

        private List<PetVo> Pets
        {
            get { return (List<PetVo>) Internal.Get(mode, "AllPets"); }
        }

        // page: PetView.OpenType (0 the advance page, 1 the lotto page).
        private void OpenPetView(int page = 0)
        {
            Internal.Call(view, "OpenView", Enum.ToObject(Internal.Type("Com.Game.Module.Pet.PetView+OpenType"), page), 0, false);
        }

        // Opens the view as the player does: the first press finds no pet yet, the list arrives,
        // the second press opens it.
        private void OpenWithPets(int page = 0)
        {
            OpenPetView(page);
            server.StepUntil(() => Pets.Count == 2);
            OpenPetView(page);
            server.StepUntil(() => (bool) Internal.Get(view, "IsOpened"));
            shownBefore = server.Shown.Count;
        }

        // The messages shown since the view opened.
        private List<string> Shown
        {
            get { return server.Shown.GetRange(shownBefore, server.Shown.Count - shownBefore); }
        }

        [Fact]
        public void OpeningWithNoPetYetAsksForTheListAndStaysClosed()
        {
            OpenPetView();
            server.StepUntil(() => Pets.Count == 2);
            Assert.Equal(new List<string> { "你还没有宠物" }, server.Shown);
            Assert.False((bool) Internal.Get(view, "IsOpened"));
        }

        [Fact]
        public void ReleaseDialogReleasesARestingPetButNotOneInTheLineupNorTheLast()
        {
            OpenWithPets();
            PetReleaseView release = (PetReleaseView) Internal.Get(view, "petReleaseView");
            release.OpenView(Pets[0]);
            UICamera.Click(release.FindChild("btn_go"));
            Assert.Equal(new List<string> { "出战中的宠物不能放生" }, Shown);

            release.OpenView(Pets[1]);
            UICamera.Click(release.FindChild("btn_go"));
            server.StepUntil(() => codes.Contains(PetMode_UPDATE_RELEASED));
            Assert.Equal(new List<ulong> { 90001 }, Pets.ConvertAll(p => p.Id));
            Assert.False(release.FindChild("btn_go").activeInHierarchy);

            release.OpenView(Pets[0]);
            UICamera.Click(release.FindChild("btn_go"));
            Assert.Equal(new List<string> { "出战中的宠物不能放生", "只剩一只宠物，不能放生" }, Shown);
        }

        // The property tab shows the first pet; a press on a row of its list (the prefab's
        // template cell "0" and its copies) picks that pet.
        private PetAdvanceView OpenPropertyTab(int pet)
        {
            GameObject prefab = null;
            AssetManager.Instance.LoadAsset<GameObject>((string) Internal.Get(view, "url"), p => prefab = p);
            server.StepUntil(() => prefab != null);
            prefab.transform.Find("advanced/petList/scrollview/grid/0");
            OpenWithPets();
            UICamera.Click(((GameObject) Internal.Get(view, "gameObject")).transform.Find("toggles/ckb_pro").gameObject);
            PetAdvanceView page = Singleton<PetAdvanceView>.Instance;
            server.StepUntil(() => page.IsOpened);
            Assert.Equal("Ember", page.FindInChild<UILabel>("name").text);
            UICamera.Click(page.FindChild("petList/scrollview/grid").transform.GetChild(pet).gameObject);
            return page;
        }

        [Fact]
        public void PropertyTabLevelsThePetUpUntilTheGoldRunsShortAndSendsItToFight()
        {
            server.PushMoney(5000, 0);
            PetAdvanceView page = OpenPropertyTab(0);
            PetUpLevelView upLevel = (PetUpLevelView) Internal.Get(view, "petUpLevelView");
            UICamera.Click(page.FindChild("btn_upLevel"));
            Assert.True(upLevel.IsVisible);
            Assert.Equal("500", upLevel.FindInChild<UILabel>("gold").text);

            UICamera.Click(upLevel.FindChild("btn_up"));
            server.StepUntil(() => page.FindInChild<UILabel>("level").text == "Lv. 2");
            Assert.Equal("Lv. 3", upLevel.FindInChild<UILabel>("lvlNext").text);
            UICamera.Click(upLevel.FindChild("btn_up"));
            Assert.Equal(new List<string> { "金币不足" }, Shown);

            Button fight = page.FindInChild<Button>("btn_fight");
            Assert.Equal("出战", fight.label.text);
            UICamera.Click(fight.gameObject);
            server.StepUntil(() => fight.label.text == "休息");
        }

        [Fact]
        public void RenameDialogSendsTheNameTypedAndRefusesAnEmptyOne()
        {
            PetAdvanceView page = OpenPropertyTab(1);
            PetChangeNameView rename = (PetChangeNameView) Internal.Get(view, "petChangeNameView");
            UICamera.Click(page.FindChild("btn_rename"));
            UICamera.Click(rename.FindChild("btn_change"));
            Assert.Equal(new List<string> { "不能为空" }, Shown);

            rename.FindInChild<UIInput>("input").value = "Blaze";
            UICamera.Click(rename.FindChild("btn_change"));
            server.StepUntil(() => page.FindInChild<UILabel>("name").text == "Blaze");
            Assert.Equal("Blaze", Pets[1].pPet.name);
        }

        [Fact]
        public void LottoPageShowsTheDrawInfoAndTheFreeDrawGivesItsCard()
        {
            OpenWithPets(1);
            PetLottoView lotto = Singleton<PetLottoView>.Instance;
            server.StepUntil(() => codes.Contains(PetMode_UPDATE_LOTTO_INFO));
            Assert.Equal("[e9c984]再购买[129f31]10[e9c984]次必定获得", lotto.FindInChild<UILabel>("times").text);
            Assert.Equal("免费", lotto.FindInChild<UILabel>("time").text);

            // The request goes after the 2.5 s draw animation.
            UICamera.Click(lotto.FindChild("btn_one"));
            server.StepUntil(() => codes.Contains(PetMode_UPDATE_LOTTO));
            Assert.Equal("[e9c984]再购买[129f31]9[e9c984]次必定获得", lotto.FindInChild<UILabel>("times").text);
            Assert.NotEqual("免费", lotto.FindInChild<UILabel>("time").text);
            Assert.True(Singleton<CommonNewItemsAlertView>.Instance.IsOpened);
        }

        /// <summary>
        /// The new items pop-up of the free draw closed by its mask, a paid draw (diamonds) opens
        /// it again, with its card in its first slot.
        /// </summary>
        [Fact]
        public void ASecondDrawShowsItsCardInTheNewItemsPopUpAgain()
        {
            server.PushMoney(0, 1000);
            OpenWithPets(1);
            PetLottoView lotto = Singleton<PetLottoView>.Instance;
            CommonNewItemsAlertView alert = Singleton<CommonNewItemsAlertView>.Instance;
            server.StepUntil(() => codes.Contains(PetMode_UPDATE_LOTTO_INFO));
            UICamera.Click(lotto.FindChild("btn_one"));
            server.StepUntil(() => alert.IsOpened);
            UICamera.Click(alert.FindChild("mask"));
            Assert.False(alert.IsOpened);

            UICamera.Click(lotto.FindChild("btn_one"));
            server.StepUntil(() => alert.IsOpened);
            Transform slot = alert.FindInChild<UIGrid>("panel/grid").transform.GetChild(0);
            Assert.Equal(210101u, slot.GetComponent<ItemContainer>().GoodsId);
        }

        [Fact]
        public void TenDrawWithoutTheDiamondsOpensTheGuideAndDrawsNothing()
        {
            server.PushMoney(0, 0);
            OpenWithPets(1);
            PetLottoView lotto = Singleton<PetLottoView>.Instance;
            server.StepUntil(() => codes.Contains(PetMode_UPDATE_LOTTO_INFO));

            UICamera.Click(lotto.FindChild("btn_ten"));
            server.StepUntil(() => Singleton<GoodsGuideToGetView>.Instance.IsOpened);
            server.Step(90);
            Assert.DoesNotContain(PetMode_UPDATE_LOTTO, codes);
        }

        private const int PetMode_UPDATE_LOTTO_INFO = 21;
        private const int PetMode_UPDATE_LOTTO = 22;
        private const int PetMode_UPDATE_RELEASED = 8;
    }
}
