/*
 * Builds a 14_2 frame by hand from two slot records, pushes it into a fresh Main and steps the
 * player loop once so the frame is dispatched. A handler on RoleMode's dataUpdated records the
 * update codes, and it is removed in finally because the RoleMode singleton outlives the test.
 * PlayerLoop is reset before and after the test, and Dispose clears AppNet.main.
 */
using System;
using System.Collections.Generic;
using System.IO;
using com.game;
using com.game.module.test;
using com.net;
using Com.Game.Module.Role;
using Game.Tests.Net;
using PCustomDataType;
using Proto;
using UnityEngine;
using Xunit;

namespace Game.Tests.Role
{
    [Collection("AppNet")]
    public class RoleEquipPosTests : IDisposable
    {
        public RoleEquipPosTests()
        {
            PlayerLoop.Reset();
        }

        public void Dispose()
        {
            AppNet.main = null;
            PlayerLoop.Reset();
        }

        /// <summary>
        /// A 14_2 frame (the slot records) dispatched by AppNet.main reaches RoleControl, which
        /// stores it in RoleMode; RoleMode raises UPDATE_EQUIP and recounts allLvl.
        /// </summary>
        [Fact]
        public void EquipPosFrameUpdatesRoleModeAndRaisesUpdateEquip()
        {
            com.game.Main.Main main = NetTestHelpers.NewMain();
            // RoleControl's handlers on this Main (the singleton may come from an earlier test).
            ServerSession.Listen<RoleControl>();
            RoleMode mode = Singleton<RoleMode>.Instance;
            List<int> codes = new List<int>();
            DataUpateHandler handler = (sender, code) => codes.Add(code);
            mode.dataUpdated += handler;
            try
            {
                PEquipPos weapon = new PEquipPos();
                weapon.pos = 1;
                weapon.stren = 12;
                PEquipPos ring = new PEquipPos();
                ring.pos = 7;
                ring.stren = 3;
                ring.gemList.Add(501);
                MemoryStream body = new MemoryStream();
                // The module byte and the command byte come first, and the slot list follows them.
                proto_util.writeUByte(body, 14);
                proto_util.writeUByte(body, 2);
                PEquipPos.writeLoop(body, new List<PEquipPos> { weapon, ring });
                // The frame is sized to exactly the bytes written, with no length header in front.
                NetData frame = new NetData((int)body.Length);
                Array.Copy(body.ToArray(), frame.GetBuffer(), body.Length);

                main.PushData(frame);
                PlayerLoop.Step();

                Assert.Contains(mode.UPDATE_EQUIP, codes);
                Assert.Equal(12, mode.GetEquipPos(1).stren);
                Assert.Equal(new List<uint> { 501 }, mode.GetEquipPos(7).gemList);
                // allLvl is the sum of the slots' stren: 12 + 3 = 15.
                Assert.Equal(15, mode.allLvl);
            }
            finally
            {
                mode.dataUpdated -= handler;
            }
        }
    }
}
