using UnityEngine;

namespace com.game.module.hud
{
    /// <summary>
    /// HudView's record of one item: the group it is in and the depth it draws at.
    /// </summary>
    public class HudItem : MonoBehaviour
    {
        public HudView.Type type;
        public int depth;
    }
}
