/*
 * Opens the bag with the hero set to job 2 and sex 2, steps the scripted session until the
 * equipment list is open, and then checks the model that the list's display holds. The constructor
 * replaces both views and sets the hero, and Dispose closes the session and puts the job and sex
 * back.
 */
using System;
using com.game;
using com.game.module.test;
using com.game.vo;
using com.u3d.bases.display.character;
using Com.Game.Module.Role;
using Com.Game.Module.Role.Equip;
using Game.Tests.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests.Role
{
    // The hero's model on the bag's equipment page (GoodsView -> EquipList.loadRoleMode ->
    // DisplayCreater.CloneMe): the role row of the hero's job and sex gives its model.
    [Collection("AppNet")]
    public class BagModelTests : IDisposable
    {
        private ServerSession test = new ServerSession("../Role/role.script");
        /// <summary>
        /// Field initializers run before the constructor body, so these hold the job and sex from
        /// before the constructor sets both to 2.
        /// </summary>
        private byte job = MeVo.instance.job;
        private byte sex = MeVo.instance.sex;

        public BagModelTests()
        {
            ServerSession.Fresh<GoodsView>();
            ServerSession.Fresh<EquipList>();
            MeVo.instance.job = 2;
            MeVo.instance.sex = 2;
        }

        public void Dispose()
        {
            test.Dispose();
            MeVo.instance.job = job;
            MeVo.instance.sex = sex;
        }

        [Fact]
        public void OpeningTheBagShowsTheModelOfTheHerosJobAndSex()
        {
            GoodsView bag = Singleton<GoodsView>.Instance;
            bag.OpenView();
            test.StepUntil(() => Singleton<EquipList>.Instance.IsOpened);

            RoleDisplay model = (RoleDisplay)Internal.Get(Singleton<EquipList>.Instance, "display");
            // Job 2 and sex 2 give model 22, and the cloth URL is built around that id.
            Assert.Equal("22", model.GetVo().ModelID);
            Assert.Equal("Model/Role/22/Model/22.assetbundle", model.GetVo().ClothUrl);
        }
    }
}
