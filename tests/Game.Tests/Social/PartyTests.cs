using System;
using System.IO;
using Assets.Scripts.com.game.consts;
using com.game;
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

        public void Dispose()
        {
            server.Dispose();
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
        /// Once the ball has started (pushed, 94-1) the party view (guide 230) lets me in: its
        /// enter button takes me to the ballroom (4-1 97103).
        /// </summary>
        [Fact]
        public void StartedBallIsEnteredFromThePartyView()
        {
            ServerSession.Fresh<MapControl>();
            MapMode map = Singleton<MapMode>.Instance;
            map.Clear();
            map.changeScene(10000);
            server.StepUntil(() => map.CurMapId == 10000);
            map.ChangeSceneOver();
            typeof(ServerSession).GetMethod("Listen").MakeGenericMethod(Internal.Type("com.game.module.Party.PartyControl")).Invoke(null, null);
            object view = Internal.Fresh("com.game.module.Party.PartyView");
            // The view shows my role in its ball dress with my weapon (one of the wardrobe): the
            // show model's default weapon (no weapon) is not looked up, as it has no sex to look
            // it up by.
            MeVo.instance.WeaponId = 1101;
            UIGuideConst.openByUIGuideID(230);
            server.StepUntil(() => (bool) Internal.Get(view, "IsOpened"));
            Button enter = ((GameObject) Internal.Call(view, "FindChild", "btn_go")).GetComponent<Button>();
            Assert.False(enter.isEnabled);

            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 94);
            proto_util.writeUByte(ms, 1);
            proto_util.writeUInt(ms, 1);    // state: started
            proto_util.writeUInt(ms, 3);    // round
            proto_util.writeUInt(ms, 60);   // countdown
            byte[] bytes = ms.ToArray();
            NetData frame = new NetData(bytes.Length);
            bytes.CopyTo(frame.GetBuffer(), 0);
            AppNet.main.PushData(frame);
            server.StepUntil(() => enter.isEnabled);

            enter.onClick(enter.gameObject);
            server.StepUntil(() => map.CurMapId == 97103);
            map.Clear();
        }
    }
}
