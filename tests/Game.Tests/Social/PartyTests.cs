using System;
using System.Collections.Generic;
using System.IO;
using Assets.Scripts.com.game.consts;
using com.game;
using com.game.module.main;
using com.game.module.map;
using com.game.module.test;
using com.game.vo;
using com.net;
using Game.Tests.Net;
using Proto;
using UnityEngine;
using Xunit;

namespace Game.Tests.Social
{
    // The party module's classes are internal to the game: reached through Internal.
    [Collection("AppNet")]
    public class PartyTests : IDisposable
    {
        private ServerSession server = new ServerSession("../Social/social.script");
        private List<int> codes;

        public void Dispose()
        {
            server.Dispose();
            Singleton<MapMode>.Instance.Clear();
            MapParser.Instance.MapId = 0;
            AppMap.Instance.me = null;
        }

        /// <summary>
        /// Using fireworks at the ball (94-4) is taken and the fireworks info that follows (94-3)
        /// reaches PartyMode: one of five uses spent.
        /// </summary>
        [Fact]
        public void UsedFireworksUpdateTheFireworksInfo()
        {
            object control = Internal.New("com.game.module.Party.PartyControl");
            object mode = Internal.Instance("com.game.module.Party.PartyMode");
            Internal.Call(control, "UseFireworks");
            server.StepUntil(() => Internal.Get(mode, "MarryFireworksInfoMsg") != null);
            BallFireworksInfoMsg_94_3 info = (BallFireworksInfoMsg_94_3) Internal.Get(mode, "MarryFireworksInfoMsg");
            Assert.Equal(5, info.totalTimes);
            Assert.Equal(1, info.useTimes);
        }

        /// <summary>
        /// Once the ball has started (pushed, 94-1) the party view (the main view's ball button) lets
        /// me in from the main city: its enter button asks for the ballroom (4-1 97103) and the server's answer
        /// takes me there. The ballroom is a party map: the main view opens again on it with its
        /// quit button and without its top-right buttons.
        /// </summary>
        [Fact]
        public void StartedBallIsEnteredFromThePartyView()
        {
            EnterBallroom();
            Assert.Equal(97103u, MeVo.instance.mapId);
            Assert.True(MapParser.Instance.IsPartyMap);
            Assert.True(Singleton<MainView>.Instance.IsOpened);
            Assert.True(Singleton<MainView>.Instance.FindChild("quit").activeSelf);
            Assert.False(Singleton<MainTopRightView>.Instance.gameObject.activeSelf);
        }

        /// <summary>
        /// The main view's quit button leaves the ballroom (8-4): the server puts me back in the
        /// main city, where the main view has no quit button.
        /// </summary>
        [Fact]
        public void BallroomIsLeftByTheMainViewsQuitButton()
        {
            EnterBallroom();
            codes.Clear();
            Button quit = Singleton<MainView>.Instance.FindInChild<Button>("quit/btn_exit");
            UICamera.Click(quit.gameObject);
            server.StepUntil(() => codes.Contains(MapMode.UPDATE_CHANGE_SCENE_OVER));
            Assert.Equal(10000u, MeVo.instance.mapId);
            Assert.False(Singleton<MainView>.Instance.FindChild("quit").activeSelf);
        }

        /// <summary>
        /// In the main city as the start leaves it, the ball starts (pushed, 94-1): the main view's
        /// ball button shows, and the party view it opens (my role in its ball dress, the job's
        /// default weapon) lets me in.
        /// </summary>
        private void EnterBallroom()
        {
            ServerSession.Fresh<MapControl>();
            typeof(ServerSession).GetMethod("Listen").MakeGenericMethod(Internal.Type("com.game.module.Party.PartyControl")).Invoke(null, null);
            Internal.Fresh("com.game.module.Party.PartyMode");
            object view = Internal.Fresh("com.game.module.Party.PartyView");
            MapMode map = Singleton<MapMode>.Instance;
            map.Clear();
            codes = server.Record(map);
            // The role the start chose (job 1, sex 1, no weapon), whose display the scene makes.
            MeVo.instance.job = 1;
            MeVo.instance.sex = 1;
            MeVo.instance.WeaponId = 0;
            AppMap.Instance.me = null;
            map.changeScene(10000);
            server.StepUntil(() => codes.Contains(MapMode.UPDATE_CHANGE_SCENE_OVER));
            Assert.False(Singleton<MainView>.Instance.FindChild("quit").activeSelf);
            Button party = Singleton<MainTopRightView>.Instance.btn_party;
            Assert.False(party.gameObject.activeSelf);

            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 94);
            proto_util.writeUByte(ms, 1);
            proto_util.writeUInt(ms, 1);    // state: started
            proto_util.writeUInt(ms, 3);    // round
            proto_util.writeUInt(ms, 60);   // countdown
            server.Push(ms);
            server.StepUntil(() => party.gameObject.activeSelf);
            UICamera.Click(party.gameObject);
            server.StepUntil(() => (bool) Internal.Get(view, "IsOpened"));
            Button enter = ((GameObject) Internal.Call(view, "FindChild", "btn_go")).GetComponent<Button>();
            Assert.True(enter.isEnabled);
            Assert.Equal(1, ((GameObject) Internal.Call(view, "FindChild", "mode")).transform.childCount);

            codes.Clear();
            UICamera.Click(enter.gameObject);
            server.StepUntil(() => codes.Contains(MapMode.UPDATE_CHANGE_SCENE_OVER));
        }
    }
}
