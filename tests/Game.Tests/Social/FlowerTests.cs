using System;
using System.Collections.Generic;
using System.IO;
using Assets.Scripts.com.game.module.Flower;
using com.game;
using com.game.module.main;
using com.game.module.test;
using com.game.Public.Message;
using com.game.vo;
using com.net;
using Game.Tests.Net;
using Proto;
using UnityEngine;
using Xunit;

namespace Game.Tests.Social
{
    // FlowerControl is internal to the game: reached through Internal.
    [Collection("AppNet")]
    public class FlowerTests : IDisposable
    {
        private ServerSession server = new ServerSession("../Social/social.script");
        private object control;

        public FlowerTests()
        {
            // Singleton<FlowerControl> (the view calls it) with its handlers on this session's Main.
            control = typeof(ServerSession).GetMethod("Listen").MakeGenericMethod(Internal.Type("Assets.Scripts.com.game.module.Flower.FlowerControl")).Invoke(null, null);
        }

        public void Dispose()
        {
            MapParser.Instance.MapId = 0;
            server.Dispose();
        }

        /// <summary>
        /// Sending a rose to Bo (52-3) succeeds: the "sent" message shows, FlowerMode tells its
        /// views, and the server's flower history is asked for again (52-8).
        /// </summary>
        [Fact]
        public void SentRoseShowsTheSentMessageAndRefreshesTheHistory()
        {
            FlowerMode mode = Singleton<FlowerMode>.Instance;
            List<int> codes = server.Record(mode);
            Internal.Call(control, "request3", 2002ul, true, (byte) FlowerType.one, 1u, "for you");
            server.StepUntil(() => codes.Contains(mode.UPDATE_CODE_8));
            Assert.Equal(new[] { mode.UPDATE_CODE_3, mode.UPDATE_CODE_8 }, codes.ToArray());
            Assert.Equal("赠送成功", MessageManager.messages[0]);
        }

        /// <summary>
        /// A send the server refuses (code 1208) shows its error text and changes nothing.
        /// </summary>
        [Fact]
        public void RefusedSendShowsTheErrorText()
        {
            Internal.Call(control, "request3", 3003ul, false, (byte) FlowerType.two, 1u, string.Empty);
            server.StepUntil(() => MessageManager.messages.Count >= 1);
            Assert.Equal("Not enough diamonds to send flowers", MessageManager.messages[0]);
        }

        /// <summary>
        /// The flower view opens on Bo once his flower info arrives (52-4) and offers the four
        /// kinds of flower; with no rose in the bag, pressing the rose's button and confirming
        /// the price sends one rose paid in diamonds (52-3). The view does not open on myself.
        /// </summary>
        [Fact]
        public void RoseSentFromTheFlowerViewIsPaidInDiamondsWithNoneInTheBag()
        {
            MeVo.instance.Id = 1001;
            object view = Internal.Fresh("Assets.Scripts.com.game.module.Flower.FlowerView");
            Assert.False((bool) Internal.Call(view, "OpenView", 1001ul));
            Assert.Equal("不能给自己送花", server.Shown[0]);

            Assert.True((bool) Internal.Call(view, "OpenView", 2002ul));
            server.StepUntil(() => (bool) Internal.Get(view, "IsOpened"));
            Func<string, GameObject> child = path => (GameObject) Internal.Call(view, "FindChild", path);
            Assert.Equal("Bo", child("left/name").GetComponent<UILabel>().text);
            Assert.Equal("Rose", child("bottom/1/txt/title").GetComponent<UILabel>().text);
            Assert.Equal("Rotten egg", child("bottom/4/txt/title").GetComponent<UILabel>().text);

            GameObject send = child("bottom/1/btn_ok");
            UICamera.Click(send);
            server.PressConfirmOk();
            server.StepUntil(() => server.Shown.Contains("赠送成功"));
        }

        /// <summary>
        /// The main view's function button opens its menu; its flowers entry opens the flower log,
        /// which asks for the log (52-11) and shows it a gift a row; its close button closes it.
        /// </summary>
        [Fact]
        public void FunctionMenusFlowersEntryShowsTheFlowerLog()
        {
            ServerSession.Fresh<MainView>();
            Internal.Fresh("com.game.module.main.MainFunctionView");
            MapParser.Instance.MapId = 10000;
            Singleton<MainView>.Instance.OpenView();
            server.StepUntil(() => Singleton<MainTopLeftView>.Instance.IsOpened);
            GameObject function = (GameObject) Internal.Get(Internal.Instance("com.game.module.main.MainFunctionView"), "gameObject");
            UICamera.Click(function);
            GameObject entry = function.FindChild("nodes/grid/btn_flower");
            UICamera.Press(entry, true);
            UICamera.Click(entry);

            FlowerLogView log = Singleton<FlowerLogView>.Instance;
            server.StepUntil(() => log.IsOpened && log.FindInChild<UILabel>("Scroll View/Grid/0/num").text == "[FFFFFF]Rose X3[-]");
            Assert.Equal("[FED600]Bo[-]", log.FindInChild<UILabel>("Scroll View/Grid/0/name").text);
            Assert.Equal("送给", log.FindInChild<UILabel>("Scroll View/Grid/0/desc").text);
            UICamera.Click(log.FindChild("btn_close"));
            Assert.False(log.IsOpened);
        }

        /// <summary>
        /// A flower shower (pushed, 52-9: 99 roses holding three potions) opens the falling-flower
        /// view; with as many potions as flowers every flower caught holds one: the first shown
        /// turns into the potion and the catch is claimed from the server (52-10).
        /// </summary>
        [Fact]
        public void FlowerCaughtInAShowerTurnsIntoItsPotionAndIsClaimed()
        {
            MeVo.instance.mapId = 10000;
            FlowerMode mode = Singleton<FlowerMode>.Instance;
            List<int> codes = server.Record(mode);
            object view = Internal.Instance("Assets.Scripts.com.game.module.Flower.FlowerDropView");
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 52);
            proto_util.writeUByte(ms, 9);
            proto_util.writeUInt(ms, (uint) FlowerType.three);
            proto_util.writeUShort(ms, 1);
            proto_util.writeUInt(ms, 3);               // three potions
            proto_util.writeUInt(ms, 100001);
            proto_util.writeUByte(ms, 0);
            proto_util.writeUInt(ms, 55);              // effect id
            byte[] bytes = ms.ToArray();
            NetData frame = new NetData(bytes.Length);
            bytes.CopyTo(frame.GetBuffer(), 0);
            AppNet.main.PushData(frame);

            // The shower effect lasts as long as its prefab's animation and closes the view when
            // done; a placeholder has none, so it is given the shower's 12 s here.
            com.game.module.effect.EffectControler shower = null;
            server.StepUntil(() => (shower = (com.game.module.effect.EffectControler) Internal.Get(view, "effectControler")) != null);
            shower.Effect.LastTime = 12f;
            // The first flower shows 2 s after the view opens.
            GameObject flower = null;
            server.StepUntil(() => (bool) Internal.Get(view, "IsOpened") && (flower = ActiveChild((GameObject) Internal.Call(view, "FindChild", "flower"))) != null);
            UICamera.Click(flower);
            Assert.Equal("100001", NGUITools.FindInChild<UISprite>(flower, "itemIcon").spriteName);
            server.StepUntil(() => codes.Contains(mode.UPDATE_CODE_10));
            Assert.Contains("获得了Small potion", server.Shown);
            Internal.Call(view, "CloseView");
        }

        /// <summary>
        /// Flowers falling from the sky for me (pushed, 52-14: three) fall one after another on
        /// the screen, a flower effect every 0.2 s.
        /// </summary>
        [Fact]
        public void SkyFlowersFallOneAfterAnother()
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUByte(ms, 52);
            proto_util.writeUByte(ms, 14);
            proto_util.writeUInt(ms, 3);
            byte[] bytes = ms.ToArray();
            NetData frame = new NetData(bytes.Length);
            bytes.CopyTo(frame.GetBuffer(), 0);
            AppNet.main.PushData(frame);

            Func<int> falling = () => Array.FindAll(UnityEngine.Object.FindObjectsOfType<com.game.module.effect.EffectControler>(), e => e.gameObject.name == "Effect/UI/20079.assetbundle").Length;
            server.StepUntil(() => falling() == 1);
            server.StepUntil(() => falling() == 3);
        }

        private static GameObject ActiveChild(GameObject parent)
        {
            foreach (Transform child in parent.transform)
            {
                if (child.gameObject.activeSelf)
                {
                    return child.gameObject;
                }
            }
            return null;
        }
    }
}
