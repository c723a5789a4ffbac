/*
 * Holds the settings for one floating head info label: its text, start position, direction, type,
 * display time in seconds, font size and crit flag, plus optional prefix, base value and color
 * prefix strings. The constructor sets every field, and spacingX defaults to -8.
 */
using UnityEngine;

namespace com.game.Public.Hud
{
	public class HeadInfoItemVO
	{
		public string value;
		public Vector3 startPosition;
		public int dir;
		public HeadInfoItemType type;
		public float totalShowTime; // 秒
		public int spacingX = -8;
		public int labelSize;
		public bool isCrit;
		public string prefix;
		public string baseVal;
		public string colorPrefix;

		public HeadInfoItemVO(string value, Vector3 startPosition, int dir, HeadInfoItemType type, float totalShowTime, int labelSize, bool isCrit, string prefix = null, string baseVal = null, string colorPrefix = null,int spacingX = -8)
		{
			this.value = value;
			this.startPosition = startPosition;
			this.dir = dir;
			this.type = type;
			this.totalShowTime = totalShowTime;
			this.labelSize = labelSize;
			this.isCrit = isCrit;
			this.prefix = prefix;
			this.baseVal = baseVal;
			this.colorPrefix = colorPrefix;
			this.spacingX = spacingX;
		}
	}
}
