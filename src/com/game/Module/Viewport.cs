using UnityEngine;

namespace com.game.module
{
    /// <summary>
    /// The node under the UI root for widgets that float over every view (kill tips, red
    /// packets). Made on first use, after the layer nodes, so it draws in front of them; made
    /// again if a scene reset destroyed it.
    /// </summary>
    public class Viewport
    {
        private static GameObject node;

        public static GameObject go
        {
            get
            {
                if (node == null)
                {
                    node = new GameObject("Viewport");
                    node.transform.SetParent(ViewTree.go.transform, false);
                }
                return node;
            }
        }
    }
}
