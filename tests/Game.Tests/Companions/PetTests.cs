/*
 * Covers listing, level-up, sending to fight and renaming of pets through PetControl and PetMode,
 * both reached by reflection through Internal, with replies from companions.script. A dataUpdated
 * handler added by reflection collects the mode's update codes. Pets reads the mode's private
 * _allPets list on every access. The constructor clears that list and sends requset1, then steps
 * until the single scripted pet arrives, so each test starts with exactly one pet.
 */
using System;
using System.Collections.Generic;
using com.game.module.test;
using com.game.Public.Message;
using com.game.vo;
using Game.Tests.Net;
using Xunit;

namespace Game.Tests.Companions
{
    // Pets (module 21) through PetControl and PetMode (internal: reached through Internal),
    // answered by the server stand-in from companions.script.
    [Collection("AppNet")]
    public class PetTests : IDisposable
    {
        /// <summary>
        /// These are the mode's update codes, and each request waits on one of them.
        /// </summary>
        private const int UPDATE_UPLEVEL = 3;
        private const int UPDATE_RENAME = 9;
        private const int UPDATE_GOTO_FIGHT = 12;

        private ServerSession server = new ServerSession("../Companions/companions.script");
        private object control;
        private object mode = Internal.Instance("Com.Game.Module.Pet.PetMode");
        private List<int> codes = new List<int>();
        private DataUpateHandler record;

        public PetTests()
        {
            control = Internal.New("Com.Game.Module.Pet.PetControl");
            record = (sender, code) => codes.Add(code);
            mode.GetType().GetEvent("dataUpdated").AddEventHandler(mode, record);
            // The list is cleared first so that a count of 1 can only come from this test's reply
            // and not from a list left behind by an earlier test.
            Pets.Clear();
            // The pet view asks for the list when it opens (PetView).
            Internal.Call(control, "requset1");
            server.StepUntil(() => Pets.Count == 1);
        }

        public void Dispose()
        {
            mode.GetType().GetEvent("dataUpdated").RemoveEventHandler(mode, record);
            server.Dispose();
        }

        private List<PetVo> Pets
        {
            // The list is fetched by reflection on each access rather than held, so a test always
            // sees what the mode holds at that moment.
            get { return (List<PetVo>) Internal.Get(mode, "_allPets"); }
        }

        [Fact]
        public void PetListThenLevelUpAndSendToFightUpdateThatPet()
        {
            PetVo pet = Pets[0];
            Assert.Equal(90001ul, pet.Id);
            Assert.Equal("Ember", pet.pPet.name);
            Assert.Equal(1u, pet.pPet.level);
            // The same object sits in the embattle list, so a change to this pet shows in both
            // lists.
            Assert.Same(pet, ((List<PetVo>) Internal.Get(mode, "_embattlePets"))[0]);
            Assert.Equal("Fire pup", pet.SysPet.name);

            Internal.Call(control, "requset3", 90001ul);
            server.StepUntil(() => codes.Contains(UPDATE_UPLEVEL));
            // The level-up reply changes the PetVo that was read before the request, taking the
            // level from 1 to 5 and the fight point to 500.
            Assert.Equal(5u, pet.pPet.level);
            Assert.Equal(500u, pet.pPet.fightPoint);

            Internal.Call(control, "requset13", 90001ul, (byte) 1);
            server.StepUntil(() => codes.Contains(UPDATE_GOTO_FIGHT));
            Assert.Equal(1u, pet.pPet.fightState);
        }

        [Fact]
        public void EmptyNameIsRefusedWithItsErrorAndAGoodNameRenamesThePet()
        {
            int shown = MessageManager.messages.Count;
            // An empty name brings back an error message and leaves the name unchanged, and the
            // wait on the message count picks that error up.
            Internal.Call(control, "requset11", 90001ul, string.Empty);
            server.StepUntil(() => MessageManager.messages.Count > shown);
            Assert.Equal("The pet name is empty", MessageManager.messages[MessageManager.messages.Count - 1]);
            Assert.Equal("Ember", Pets[0].pPet.name);

            Internal.Call(control, "requset11", 90001ul, "Rex");
            server.StepUntil(() => codes.Contains(UPDATE_RENAME));
            Assert.Equal("Rex", Pets[0].pPet.name);
        }
    }
}
