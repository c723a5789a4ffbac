using System;
using System.Collections.Generic;
using com.game.module.main;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.Buff;
using Game.Tests.Net;
using Xunit;

namespace Game.Tests.Role
{
    [Collection("AppNet")]
    public class BuffTests : IDisposable
    {
        private ServerSession client = new ServerSession("../Role/role.script");

        public BuffTests()
        {
            ServerSession.Listen<BuffControl>();
        }

        public void Dispose()
        {
            client.Dispose();
        }

        /// <summary>
        /// The buff list asked for on entering the world (3_2) becomes the role's buffs; a timed
        /// buff's seconds are kept in milliseconds, and BuffMode raises UPDATE_ME_BUFF.
        /// </summary>
        [Fact]
        public void OwnBuffListBecomesTheRolesBuffs()
        {
            BuffMode mode = Singleton<BuffMode>.Instance;
            List<int> codes = client.Record(mode);
            Singleton<BuffControl>.Instance.RequestBuffList();
            client.StepUntil(() => codes.Contains(mode.UPDATE_ME_BUFF));

            Assert.Equal(3001u, Assert.Single(MeVo.instance.Buffer).pBuff.id);
            Assert.Equal(30000u, MeVo.instance.Buffer[0].pBuff.val);
        }

        /// <summary>
        /// The main view's buff corner (GlobalBuffView) counts the role's shown buffs when the
        /// list comes in.
        /// </summary>
        [Fact]
        public void MainViewBuffCornerCountsTheRolesBuffs()
        {
            // The main view binds the corner to its "topleft/globalBuff" child and opens it.
            GlobalBuffView corner = ServerSession.Fresh<GlobalBuffView>();
            corner.gameObject = UnityEngine.GameObject.CreatePlaceholder("globalBuff");
            corner.OpenView();
            client.StepUntil(() => corner.IsOpened);

            Singleton<BuffControl>.Instance.RequestBuffList();
            client.StepUntil(() => corner.FindChild("buffIcon/value").GetComponent<UILabel>().text == "1");
        }
    }
}
