using System;
using com.game.module.test;

namespace com.game.module.GameSetting
{
    /// <summary>
    /// The screen effect shown while a map goes over to its next phase (MapParser): the view
    /// covers the scene for a while, then the caller's callback runs (it closes the view).
    /// </summary>
    public class GameSettingView : BaseView<GameSettingView>
    {
        public override string url
        {
            get { return "UI/GameSetting/GameSettingView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopLayer; }
        }

        /// <summary>
        /// Opens the effect of kind type and calls callback after duration seconds.
        /// </summary>
        public static void ShowChangePhaseEffect(Action callback, int type, float duration)
        {
            Instance.OpenView();
            vp_Timer.In(duration, delegate
            {
                if (callback != null)
                {
                    callback();
                }
            });
        }
    }
}
