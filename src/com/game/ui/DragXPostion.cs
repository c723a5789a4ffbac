/*
 * Plain data holder pairing an x value with a moved flag.
 */
using UnityEngine;
namespace com.game.ui
{
    public class DragXPostion
    {
		public float x;
		public bool moved;
    }
}
