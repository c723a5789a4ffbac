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
    }
}
