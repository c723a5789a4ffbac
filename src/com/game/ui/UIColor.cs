/*
 * Sets the Awake-cached UISprite's color from a Color or a string parsed by NGUITools.ParseColor;
 * other types are ignored, and null throws at GetType.
 */
using UnityEngine;

namespace com.game.ui
{
    public class UIColor: MonoBehaviour
    {
		protected UISprite sprite;

        void Awake()
        {
			sprite = GetComponent<UISprite>();
        }
        public void setColor(System.Object color)
        {
			System.Type type = color.GetType();
			if (type == typeof(string)) {
				sprite.color = NGUITools.ParseColor((string)color,0);
			} else if (type == typeof(Color)){
				sprite.color = (Color)color;
			}
        }

    }
}
