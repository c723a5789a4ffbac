/*
 * Walks the starter-egg flow with new instances of the pet control, the starter view and the
 * top-left panel, with replies from petviews.script. PetMode can only be reached by reflection
 * here, so the test subscribes to its dataUpdated event that way and collects the codes it raises.
 * The handler is kept in a field so that Dispose removes the same delegate it added. The
 * constructor puts the player on a field map and opens the main view, then waits for the panel;
 * Dispose sets the map back. PickEgg opens the starter view, clicks one egg button and waits for
 * the hatch info code.
 */
using System;
using System.Collections.Generic;
using com.game;
using com.game.module.main;
using com.game.module.test;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Companions
{
    // The starter egg and its hatching: the starter view (PetGetView) sends the egg picked (21_17),
    // the server's hatch info (21_15) shows the egg on the main screen's top-left panel
    // (MainTopLeftView, shown on field maps), and a ready egg pressed there is claimed (21_16).
    // Answers come from petviews.script.
    [Collection("AppNet")]
    public class PetHatchTests : IDisposable
    {
        private ServerSession server = new ServerSession("../Companions/petviews.script");
        private object mode = Internal.Fresh("Com.Game.Module.Pet.PetMode");
        private MainTopLeftView topLeft;
        private List<int> codes = new List<int>();
        private DataUpateHandler record;

        public PetHatchTests()
        {
            Internal.Fresh("Com.Game.Module.Pet.PetControl");
            ServerSession.Fresh<PetGetView>();
            topLeft = ServerSession.Fresh<MainTopLeftView>();
            record = (sender, code) => codes.Add(code);
            mode.GetType().GetEvent("dataUpdated").AddEventHandler(mode, record);
            // On a field map of the main city's line.
            MapParser.Instance.MapId = 10000;
            MapParser.Instance.IsWildMap = true;
            // Opening MainView is what brings up the top-left panel, and the wait makes sure it is
            // open before any test runs.
            Singleton<MainView>.Instance.OpenView();
            server.StepUntil(() => topLeft.IsOpened);
        }

        public void Dispose()
        {
            // This removes the same stored delegate that the constructor added, so later tests do
            // not record into this test's list.
            mode.GetType().GetEvent("dataUpdated").RemoveEventHandler(mode, record);
            server.Dispose();
            MapParser.Instance.MapId = 0;
            MapParser.Instance.IsWildMap = false;
        }

        private void PickEgg(string button)
        {
            Singleton<PetGetView>.Instance.OpenView();
            server.StepUntil(() => Singleton<PetGetView>.Instance.IsOpened);
            UICamera.Click(Singleton<PetGetView>.Instance.FindChild(button));
            // This waits on the hatch info code (15) that comes with the reply to the picked egg.
            server.StepUntil(() => codes.Contains(PetMode_UPDATE_HATCH_INFO));
        }

        [Fact]
        public void StarterEggPickedShowsItHatchingOnTheMainScreen()
        {
            PickEgg("btn_left");

            // Picking an egg closes the starter view. The name label wraps the pet name and the
            // hatching text in their colour tags.
            Assert.False(Singleton<PetGetView>.Instance.IsOpened);
            Assert.True(topLeft.FindChild("pet").activeSelf);
            Assert.Equal("[EFE05D]Fire pup[D2CEB4]孵化中", topLeft.FindInChild<UILabel>("pet/name").text);
        }

        [Fact]
        public void ReadyEggPressedOnTheMainScreenIsClaimed()
        {
            PickEgg("btn_right");
            // The right-hand egg's hatch info makes the time label show the claim text, and the
            // next click acts on that text.
            Assert.Equal("点击领取", topLeft.FindInChild<UILabel>("pet/time").text);

            UICamera.Click(topLeft.FindChild("pet"));
            server.StepUntil(() => codes.Contains(PetMode_DATA_SYN_14));
            Assert.False(topLeft.FindChild("pet").activeSelf);
        }

        /// <summary>
        /// These are local copies of PetMode's codes, because the constants of the reflected class
        /// are not named here.
        /// </summary>
        private const int PetMode_UPDATE_HATCH_INFO = 15;
        private const int PetMode_DATA_SYN_14 = 101;
    }
}
