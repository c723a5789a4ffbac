/*
 * Checks the fight-power gift page against the scripted welfare session with the player's power
 * set to 5000. The constructor asks for the taken gifts as entering the world does, then opens the
 * activity view on the fight-power page, which asks again, and waits for the page's two rows
 * before clicking its tab. Codes that the mode reports are recorded, and the waits watch them.
 * Dispose puts back the player's real power.
 */
using System;
using System.Collections.Generic;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.Activity;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Welfare
{
    // Fight-power gifts: the gifts taken, asked on entering the world and again when the activity
    // view opens (29_41), mark the fight-power page's rows (config.txt: gifts for 1000 and 3000
    // power), and a row's button takes its gift (29_42 with the row's number). The player has
    // 5000 power.
    [Collection("AppNet")]
    public class FightPowerGiftTests : IDisposable
    {
        private ServerSession session = new ServerSession("../Welfare/welfare.script");
        private ActivityMode mode;
        private ActivityRewardView page;
        private List<int> codes;
        /// <summary>
        /// The player's real power is saved before the constructor overwrites it, and Dispose
        /// restores it.
        /// </summary>
        private ulong power = MeVo.instance.FightPoint;

        public FightPowerGiftTests()
        {
            MeVo.instance.FightPoint = 5000;
            mode = ServerSession.Fresh<ActivityMode>();
            ServerSession.Fresh<ActivityControl>();
            ServerSession.Fresh<ActivityView>();
            codes = session.Record(mode);
            // As on entering the world.
            mode.ApplyZhanliGiftInfo();
            session.StepUntil(() => codes.Contains(ActivityMode.ZHANLI_GIFT_INFO));
            // Clearing codes between the two requests means the next wait needs the
            // ZHANLI_GIFT_INFO sent when the view opens, not the entry one.
            codes.Clear();
            Singleton<ActivityView>.Instance.OpenView(ActivityView.ActivityType.ZhanLi);
            session.StepUntil(() => codes.Contains(ActivityMode.ZHANLI_GIFT_INFO));
            // viewDic is not public, so it is read by name; the tests drive the page stored under
            // key 1000005.
            page = ((Dictionary<int, ActivityRewardView>) Internal.Get(Singleton<ActivityView>.Instance, "viewDic"))[1000005];
            // Two rows, one for each configured gift.
            session.StepUntil(() => page.itemDic.Count == 2);
            UICamera.Click(Singleton<ActivityView>.Instance.FindChild("left/grid/902tab_zl"));
        }

        public void Dispose()
        {
            MeVo.instance.FightPoint = power;
            session.Dispose();
        }

        [Fact]
        public void ReachedGiftsCanBeTakenAndATakenOneIsMarked()
        {
            // With 5000 power both the 1000 and 3000 gifts are reached, so both rows offer Get.
            Assert.Equal(StatusReward.Get, page.statusList[0]);
            Assert.Equal(StatusReward.Get, page.statusList[1]);
            Assert.True(mode.ZhanliTips);

            UICamera.Click(page.itemDic[0].btn_get.gameObject);
            session.StepUntil(() => codes.Contains(ActivityMode.ZHANLI_GIFT_AWAR));
            // Two more frames let the page refresh after the mode reports the award.
            session.Step(2);

            // Row 0 sends gift number 1, which is now the only taken gift.
            Assert.Equal(new List<uint> { 1 }, mode.ZhanliGiftList);
            Assert.Equal(StatusReward.OK, page.statusList[0]);
            // Gift 2 still waits.
            Assert.True(mode.ZhanliTips);
            Assert.Empty(session.Shown);
        }

        [Fact]
        public void RefusedGiftShowsTheErrorAndStaysToTake()
        {
            UICamera.Click(page.itemDic[1].btn_get.gameObject);
            session.StepUntil(() => session.Shown.Count > 0);

            // The script refuses the second gift, so the list stays empty and the row still offers
            // Get.
            Assert.Equal(new[] { "Your fight power is too low for this gift" }, session.Shown);
            Assert.Empty(mode.ZhanliGiftList);
            Assert.Equal(StatusReward.Get, page.statusList[1]);
        }
    }
}
