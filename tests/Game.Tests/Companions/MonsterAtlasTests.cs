/*
 * Tests the monster atlas control and mode against a scripted server. The constructor empties the
 * mode's list, records its codes, asks for the atlas with 159_1 and waits for two entries. Tests
 * then send upgrade (159_2) or decompose (159_3) requests, or push an unasked 159_4 frame into
 * AppNet and check how essence, power and the entry list move.
 */
using System;
using System.Collections.Generic;
using System.IO;
using com.game;
using com.net;
using com.game.module.test;
using com.game.Public.Message;
using Com.Game.Module.MonsterAtlas;
using Game.Tests.Net;
using PCustomDataType;
using Proto;
using UnityEngine;
using Xunit;

namespace Game.Tests.Companions
{
    // Monster atlas (module 159) through MonsterAtlasControl and MonsterAtlasMode, answered by the
    // server stand-in from companions.script.
    [Collection("AppNet")]
    public class MonsterAtlasTests : IDisposable
    {
        private ServerSession server = new ServerSession("../Companions/companions.script");
        private MonsterAtlasControl control;
        private MonsterAtlasMode mode = Singleton<MonsterAtlasMode>.Instance;
        private List<int> codes;

        public MonsterAtlasTests()
        {
            control = new MonsterAtlasControl();
            // The list is emptied first, so the wait for a count of 2 can only end on this
            // session's answer.
            mode.Atlaslist = new List<PHandbook>();
            codes = server.Record(mode);
            // The start asks for the atlas after entering the scene (InitAfterIntoScene).
            control.Send_159_1();
            server.StepUntil(() => mode.Atlaslist.Count == 2);
        }

        public void Dispose()
        {
            server.Dispose();
        }

        [Fact]
        public void UpgradingAnEntryReplacesItAndMovesPowerByTheDifference()
        {
            // Upgrading 7001 costs 200 essence (500 to 300) and raises power by the level
            // difference of 30 (200 to 230), with the entry replaced at level 2.
            Assert.Equal(500u, mode.essence);
            Assert.Equal(200ul, mode.Power);
            Assert.Equal(new List<uint> { 159001, 159002 }, mode.AtlasGoodsIdlist);

            control.Send_159_2(7001);
            server.StepUntil(() => codes.Contains(MonsterAtlasMode.UPDATE_UPLVL));
            Assert.Equal(300u, mode.essence);
            Assert.Equal(2, mode.Atlaslist.Find(o => o.id == 7001).lvl);
            Assert.Equal(230ul, mode.Power);
        }

        [Fact]
        public void UpgradeWithoutEssenceIsRefusedAndDecomposingShowsTheEssenceGained()
        {
            // The refusal on 7002 leaves its level at 1 and essence at 500. Decomposing it then
            // adds 150 (500 to 650), empties selectId and shows the gain message.
            int shown = MessageManager.messages.Count;
            control.Send_159_2(7002);
            server.StepUntil(() => MessageManager.messages.Count > shown);
            Assert.Equal("Not enough atlas essence", MessageManager.messages[MessageManager.messages.Count - 1]);
            Assert.Equal(1, mode.Atlaslist.Find(o => o.id == 7002).lvl);
            Assert.Equal(500u, mode.essence);

            mode.selectId.Add(7002);
            // A copy of selectId is sent, so the mode can empty its own list without changing the
            // list being sent.
            control.Send_159_3(new List<uint>(mode.selectId));
            server.StepUntil(() => codes.Contains(MonsterAtlasMode.UPDATE_REMOVE));
            Assert.Equal(650u, mode.essence);
            Assert.Empty(mode.selectId);
            Assert.Equal("获得150图鉴精华", MessageManager.messages[MessageManager.messages.Count - 1]);
        }

        [Fact]
        public void ActivationPushedByTheServerAddsTheNewEntryWithItsPowerAndCard()
        {
            // 159_4 comes unasked when an atlas card is used from the bag.
            MemoryStream body = new MemoryStream();
            // The frame is built by hand: a module byte 159, a command byte 4, then the written
            // PHandbook, copied into a NetData buffer of the same length.
            proto_util.writeUByte(body, 159);
            proto_util.writeUByte(body, 4);
            new PHandbook { fightpoint = 60, lvl = 1, id = 7003, color = 4, type = 1 }.write(body);
            NetData frame = new NetData((int) body.Length);
            Array.Copy(body.ToArray(), frame.GetBuffer(), body.Length);

            // Pushing the frame and running one PlayerLoop step dispatches it without the script.
            // Power goes from 200 to 260 by the entry's 60, the list grows to 3, and goods id
            // 159003 is added.
            AppNet.main.PushData(frame);
            PlayerLoop.Step();

            Assert.Contains(MonsterAtlasMode.UPDATE_ACTION, codes);
            Assert.Equal(7003u, mode.ActionAtlas.id);
            Assert.Equal(3, mode.Atlaslist.Count);
            Assert.Equal(260ul, mode.Power);
            Assert.Contains(159003u, mode.AtlasGoodsIdlist);
        }
    }
}
