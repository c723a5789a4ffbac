using System;
using System.Collections.Generic;
using Assets.Scripts.com.game.module.Blood;
using com.game.module.test;
using Game.Tests.Net;
using Xunit;

namespace Game.Tests.Role
{
    [Collection("AppNet")]
    public class BloodTests : IDisposable
    {
        private ServerSession client = new ServerSession("../Role/role.script");

        public BloodTests()
        {
            ServerSession.Listen<BloodControl>();
        }

        public void Dispose()
        {
            client.Dispose();
        }

        /// <summary>
        /// The bloodline info asked for on entering the world (137_1) sets the level; the level-up
        /// the blood view sends (137_2) moves BloodMode to the next level's row.
        /// </summary>
        [Fact]
        public void LevelUpMovesTheBloodlineToTheNextLevel()
        {
            BloodMode mode = Singleton<BloodMode>.Instance;
            Singleton<BloodControl>.Instance.SendInfo();
            client.StepUntil(() => mode.curBlood != null && mode.curBlood.level == 1);
            Assert.Equal(2u, mode.nextBlood.level);

            List<int> codes = client.Record(mode);
            Singleton<BloodControl>.Instance.SendUpLevel();
            client.StepUntil(() => mode.curBlood.level == 2);

            Assert.Contains(BloodMode.UPLEVEL, codes);
            Assert.Equal(3u, mode.nextBlood.level);
        }

        /// <summary>
        /// The spirits owned (137_4, asked for on entering the world) are kept; using one the
        /// spirit list offers (137_5) makes it the spirit in use and raises SOULUSE.
        /// </summary>
        [Fact]
        public void UsingAnOwnedSpiritPutsItInUse()
        {
            BloodMode mode = ServerSession.Fresh<BloodMode>();
            Singleton<BloodControl>.Instance.SendSoulInfo();
            client.StepUntil(() => mode.posseseedSoulList != null);
            Assert.True(mode.HaveBlood(2));

            List<int> codes = client.Record(mode);
            Singleton<BloodControl>.Instance.SendSoulUse(2);
            client.StepUntil(() => codes.Contains(BloodMode.SOULUSE));
            Assert.Equal(2u, mode.soulId);
        }

        /// <summary>
        /// The talents (137_6, asked for when the main view opens) are kept by type; the talent
        /// panel's level-up (137_7) moves the talent to the level the answer gives.
        /// </summary>
        [Fact]
        public void TalentLevelUpMovesTheTalentToTheNextLevel()
        {
            BloodMode mode = ServerSession.Fresh<BloodMode>();
            List<int> codes = client.Record(mode);
            Singleton<BloodControl>.Instance.SendTalentInfo();
            client.StepUntil(() => codes.Contains(BloodMode.TALENTINFO));
            Assert.Equal(1u, mode.posseseedTalentList.Find(t => t.key == 100).val);

            Singleton<BloodControl>.Instance.SendTalentUpLevel(100, 900031);
            client.StepUntil(() => codes.Contains(BloodMode.TALENTUPLEVEL));
            Assert.Equal(2u, mode.posseseedTalentList.Find(t => t.key == 100).val);
        }
    }
}
