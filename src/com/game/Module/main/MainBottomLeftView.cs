using com.game.module.test;
using UnityEngine;

namespace com.game.module.main
{
    /// <summary>
    /// Bottom-left panel of the main screen, on MainView's "bottomleft" child: the on-screen
    /// joystick that moves the role. ResetJoystick lets go of the stick (used when an automatic
    /// walk arrives). RoleLocked is set while a view holds the role in place.
    /// </summary>
    public class MainBottomLeftView : BaseView<MainBottomLeftView>
    {
        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        public bool RoleLocked;

        private NGUIJoystick joystick;

        protected override void Init()
        {
            joystick = FindChild("joystick/button").AddMissingComponent<NGUIJoystick>();
        }

        protected override void HandleBeforeCloseView()
        {
            ResetJoystick();
        }

        public void ResetJoystick()
        {
            NGUIJoystick.IsPressed = false;
            if (joystick != null)
            {
                joystick.ResetStick();
            }
        }
    }
}
