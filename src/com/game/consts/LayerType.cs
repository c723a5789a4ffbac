/*
 * Unity layer names kept as string constants, each value spelled the same as its constant's name.
 */
using UnityEngine;

namespace com.game.consts
{
    public class LayerType
    {
        public const string Default = "Default";
        public const string Mode = "Mode";
        public const string NGUI = "NGUI";
        public const string TopUI = "TopUI";
        public const string Viewport = "Viewport";
        public const string NotRender = "NotRender";
    }

}
