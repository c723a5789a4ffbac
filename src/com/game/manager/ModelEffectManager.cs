using System.Collections.Generic;
using UnityEngine;

namespace com.game.manager
{
    /// <summary>
    /// Colour and alpha effects on models (the flash when hit, the grey of a dead monster, a
    /// see-through model). Without a renderer the effect is kept as state per object: the tint
    /// shown and the alpha set, which is what the callers change.
    /// </summary>
    public class ModelEffectManager
    {
        /// <summary>
        /// The tint shown on each object that has one.
        /// </summary>
        public static readonly Dictionary<GameObject, Color> spriteColors = new Dictionary<GameObject, Color>();

        /// <summary>
        /// The alpha of each see-through object.
        /// </summary>
        public static readonly Dictionary<GameObject, float> alphas = new Dictionary<GameObject, float>();

        public static void Init()
        {
            spriteColors.Clear();
            alphas.Clear();
        }

        /// <summary>
        /// Shaders of a loaded model are bound again after loading; there are none to bind here.
        /// </summary>
        public static void ReloadShader(GameObject go)
        {
        }

        public static void ShowSpriteColorEffect(GameObject go, Color color)
        {
            if (go == null) return;
            spriteColors[go] = color;
        }

        public static void RemoveSpriteColorEffect(GameObject go)
        {
            if (go == null) return;
            spriteColors.Remove(go);
        }

        /// <summary>
        /// Makes the model see-through (alpha below 1) or solid again.
        /// </summary>
        public static void ChangeAlpha(GameObject go, float alpha, bool includeChildren)
        {
            if (go == null) return;
            if (alpha >= 1f) alphas.Remove(go); else alphas[go] = alpha;
        }
    }
}
