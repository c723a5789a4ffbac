/*
 * Checks the level gift page against the scripted welfare session with the player at level 2. The
 * constructor asks for the taken gifts as entering the world does, then opens the activity view on
 * the level page, which asks again, and waits until the page has its two rows. Codes that the mode
 * reports are recorded, and the waits watch them. Dispose puts back the player's real level.
 */
using System;
using System.Collections.Generic;
using Com.Game.Module.Role;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.Activity;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Welfare
{
    // Level gifts: the gifts taken, asked on entering the world and again when the activity view
    // opens (29_7), mark the level page's rows (config.txt: gifts for levels 1 and 2), and a
    // row's button takes its gift (29_8 with the row's number). The player is level 2.
    [Collection("AppNet")]
    public class LevelGiftTests : IDisposable
    {
        private ServerSession session = new ServerSession("../Welfare/welfare.script");
        private ActivityMode mode;
        private ActivityRewardView page;
        private List<int> codes;
        /// <summary>
        /// The real level is saved before PushLevel changes it, and Dispose restores it.
        /// </summary>
        private int level = MeVo.instance.Level;

        public LevelGiftTests()
        {
            ServerSession.Listen<RoleControl>();
            // At level 2 both configured gifts, for levels 1 and 2, are reached.
            session.PushLevel(2);
            mode = ServerSession.Fresh<ActivityMode>();
            ServerSession.Fresh<ActivityControl>();
            ServerSession.Fresh<ActivityView>();
            codes = session.Record(mode);
            // As on entering the world.
            mode.ApplyLevelGiftInfo();
            session.StepUntil(() => codes.Contains(ActivityMode.LEVEL_GIFT_INFO));
            // Clearing codes means the next wait needs the LEVEL_GIFT_INFO sent when the view
            // opens, not the entry one.
            codes.Clear();
            Singleton<ActivityView>.Instance.OpenView(ActivityView.ActivityType.LEVEL);
            session.StepUntil(() => codes.Contains(ActivityMode.LEVEL_GIFT_INFO));
            // viewDic is not public, so it is read by name; the tests drive the page stored under
            // key 1000003.
            page = ((Dictionary<int, ActivityRewardView>) Internal.Get(Singleton<ActivityView>.Instance, "viewDic"))[1000003];
            session.StepUntil(() => page.itemDic.Count == 2);
        }

        public void Dispose()
        {
            MeVo.instance.Level = level;
            session.Dispose();
        }

        [Fact]
        public void ReachedGiftsCanBeTakenAndATakenOneIsMarked()
        {
            // Both rows offer Get because level 2 reaches both gifts.
            Assert.Equal(StatusReward.Get, page.statusList[0]);
            Assert.Equal(StatusReward.Get, page.statusList[1]);
            Assert.True(mode.LevelTips);

            UICamera.Click(page.itemDic[0].btn_get.gameObject);
            session.StepUntil(() => codes.Contains(ActivityMode.LEVEL_GIFT_AWAR));
            // Two more frames let the page refresh after the mode reports the award.
            session.Step(2);

            // Row 0 sends gift number 1, kept as a byte in LevelGiftList.
            Assert.Equal(new List<byte> { 1 }, mode.LevelGiftList);
            Assert.Equal(StatusReward.OK, page.statusList[0]);
            // Gift 2 still waits.
            Assert.True(mode.LevelTips);
            Assert.Empty(session.Shown);
        }

        [Fact]
        public void RefusedGiftShowsTheErrorAndStaysToTake()
        {
            UICamera.Click(page.itemDic[1].btn_get.gameObject);
            session.StepUntil(() => session.Shown.Count > 0);

            // The script refuses the second gift, so nothing is recorded and the row still offers
            // Get.
            Assert.Equal(new[] { "This level gift is already taken" }, session.Shown);
            Assert.Empty(mode.LevelGiftList);
            Assert.Equal(StatusReward.Get, page.statusList[1]);
        }
    }
}
