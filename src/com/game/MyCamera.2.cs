using com.u3d.bases.display;

namespace com.game
{
    /// <summary>
    /// MyCamera's part that knows the scene's displays.
    /// </summary>
    public partial class MyCamera
    {
        /// <summary>
        /// Follows display (null: stays where it is) at speed.
        /// </summary>
        public void SetFollowDisplay(BaseDisplay display, int speed)
        {
            if (display == null)
            {
                return;
            }
            MeTransform = display.transform;
        }
    }
}
