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
            RoleHeadSelectView view = OpenOnPortrait("2");
            Assert.True(view.FindChild("go_root/go_state/go_state_0/btn_fire").activeInHierarchy);
            // The activate button sends this after moving the effect the view made on opening
            // (RoleHeadSelectView.OnFireBtnClick). That effect is never made here: CreateEffect
            // first asks the placeholder prefab for a child of the effect's name ("40015"), which
            // the placeholder makes, and returns. So the press throws: the request is sent as the
            // press's timer sends it.
            RoleHeadIconControl.Instance.RequestFireCustomHeadIcon(2);
            client.StepUntil(() => RoleHeadIconModel.Instance.GetHeadIconInfo(2).isActivation == 1);
        }

        /// <summary>
        /// The portrait view opened as the attribute panel's head button opens it, on portrait id.
        /// </summary>
        private RoleHeadSelectView OpenOnPortrait(string id)
        {
            RoleHeadSelectView view = ServerSession.Fresh<RoleHeadSelectView>();
            view.OpenView();
            client.StepUntil(() => view.IsOpened);
            UICamera.Click(view.FindChild("go_root/go_list/sv_list/grid_list/" + id));
            return view;
        }

        /// <summary>
        /// The use button of the portrait view on the active portrait 1 sends its print (11_4); the
        /// answer makes it the role's portrait.
        /// </summary>
        [Fact]
        public void UsedPortraitBecomesTheRolesPortrait()
        {
            MeVo.instance.custom_icon = string.Empty;
            RoleHeadSelectView view = OpenOnPortrait("1");
            UICamera.Click(view.FindChild("go_root/go_state/go_state_1/btn_use"));
            client.StepUntil(() => MeVo.instance.custom_icon == "1001");
        }

        /// <summary>
        /// Activating a locked portrait is refused: the error text shows and it stays locked.
        /// </summary>
        [Fact]
        public void ActivatingALockedPortraitIsRefused()
        {
            // The view's activate button is disabled on a locked portrait
            // (RoleHeadSelectView.ShowState): the request is sent as the button would send it.
            RoleHeadIconControl.Instance.RequestFireCustomHeadIcon(3);
            client.StepUntil(() => MessageManager.messages.Contains("Portrait: still locked"));
            Assert.Equal(0u, RoleHeadIconModel.Instance.GetHeadIconInfo(3).isActivation);
        }
    }
}
