/*
 * Resets the map camera when run; it keeps the base CanInterrupt, so the story never waits on it.
 */
namespace Com.Game.Module.Story
{
    using com.game;
    using com.game.module.map;
    using com.game.module.test;

    public class CameraResetAction : BaseAction
    {
        public CameraResetAction()
        {
        }

        public override void Run()
        {
            MyCamera camera = Singleton<MapControl>.Instance.MyCamera;
            camera.ResetCamera();
        }
    }
}
