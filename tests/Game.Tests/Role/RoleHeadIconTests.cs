using System;
using com.game.module.test;
using com.game.Public.Message;
using com.game.vo;
using Game.Tests.Net;
using Xunit;

namespace Game.Tests.Role
{
    [Collection("AppNet")]
    public class RoleHeadIconTests : IDisposable
    {
        private ServerSession client = new ServerSession("../Role/role.script");

        public RoleHeadIconTests()
        {
            ServerSession.Listen<RoleHeadIconControl>();
            // The list asked for on entering the world (11_5); each answer is a new list.
            object before = RoleHeadIconModel.Instance.GetHeadIconInfo();
            RoleHeadIconControl.Instance.RequestCustomHeadIconList();
            client.StepUntil(() => RoleHeadIconModel.Instance.GetHeadIconInfo() != before);
        }

        public void Dispose()
        {
            client.Dispose();
        }

        /// <summary>
        /// Activating a portrait that can be activated (11_6) marks it active in the model.
        /// </summary>
        [Fact]
        public void ActivatedPortraitBecomesActive()
        {
            Assert.Equal(2u, RoleHeadIconModel.Instance.GetHeadIconInfo(2).isActivation);
            RoleHeadIconControl.Instance.RequestFireCustomHeadIcon(2);
            client.StepUntil(() => RoleHeadIconModel.Instance.GetHeadIconInfo(2).isActivation == 1);
        }

        /// <summary>
        /// The use button of the portrait view sends the entry's print (11_4); the answer makes it
        /// the role's portrait.
        /// </summary>
        [Fact]
        public void UsedPortraitBecomesTheRolesPortrait()
        {
            MeVo.instance.custom_icon = string.Empty;
            RoleHeadIconControl.Instance.RequestUseCustomHeadIcon(RoleHeadIconModel.Instance.GetHeadIconInfo(2).print);
            client.StepUntil(() => MeVo.instance.custom_icon == "1005");
        }

        /// <summary>
        /// Activating a locked portrait is refused: the error text shows and it stays locked.
        /// </summary>
        [Fact]
        public void ActivatingALockedPortraitIsRefused()
        {
            RoleHeadIconControl.Instance.RequestFireCustomHeadIcon(3);
            client.StepUntil(() => MessageManager.messages.Contains("Portrait: still locked"));
            Assert.Equal(0u, RoleHeadIconModel.Instance.GetHeadIconInfo(3).isActivation);
        }
    }
}
