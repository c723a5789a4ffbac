using com.game.data;
using UnityEngine;

namespace com.game.utils
{
    /// <summary>
    /// Quality colours (the tags and colours of ColorConst). Grades run from 1 (white) through
    /// green, blue, purple and orange to 6 (red); ColorStrings holds the text tags and colors the
    /// matching Color values, both indexed by grade - 1.
    /// </summary>
    public class ColorUtils
    {
        public static readonly string[] ColorStrings = new string[]
        {
            "[FFFFFF]", "[00cc2e]", "[00aeee]", "[d248fa]", "[ff7e00]", "[db0606]"
        };

        public static readonly Color[] colors = new Color[]
        {
            new Color(1f, 1f, 1f), new Color(0f, 0.8f, 0.18039216f), new Color(0f, 0.68235296f, 0.93333334f),
            new Color(0.8235294f, 0.28235295f, 0.98039216f), new Color(1f, 0.49411765f, 0f), new Color(0.85882354f, 0.023529412f, 0.023529412f)
        };

        private static readonly Color Gray = new Color(0.4862745f, 0.4862745f, 0.4862745f);

        /// <summary>
        /// Monster atlas grades come in tens (1-10 first grade, 11-20 second, ...).
        /// </summary>
        public static readonly string[] MonsterAtlasColorStrings = new string[]
        {
            "[FFFFFF]", "[00cc2e]", "[00aeee]", "[d248fa]", "[ff7e00]", "[db0606]", "[db0606]"
        };

        private static readonly string[] MonsterAtlasColorNames = new string[]
        {
            "白色", "绿色", "蓝色", "紫色", "橙色", "红色", "红色"
        };

        /// <summary>
        /// text wrapped in the colour tag color ("[rrggbb]").
        /// </summary>
        public static string GetColorText(string color, string text)
        {
            return color + text + "[-]";
        }

        /// <summary>
        /// text in the colour of grade color; a grade out of range leaves the text as it is.
        /// </summary>
        public static string GetEquipColor(int color, string text)
        {
            if (color < 1 || color > ColorStrings.Length) return text;
            return GetColorText(ColorStrings[color - 1], text);
        }

        public static string GetEquipColor(uint color, string text)
        {
            return GetEquipColor((int)color, text);
        }

        /// <summary>
        /// The goods' name in its grade colour.
        /// </summary>
        public static string GetGoodsColorName(SysItemVo vo)
        {
            if (vo == null) return string.Empty;
            return GetEquipColor(vo.color, vo.name);
        }

        public static void SetEqNameColor(UILabel label, int color)
        {
            if (label == null) return;
            label.color = color >= 1 && color <= colors.Length ? colors[color - 1] : Gray;
        }

        /// <summary>
        /// Name of a monster atlas grade (0 first).
        /// </summary>
        public static string GetMonsterAtlasColorLanguage(int grade)
        {
            if (grade < 0) grade = 0;
            if (grade >= MonsterAtlasColorNames.Length) grade = MonsterAtlasColorNames.Length - 1;
            return MonsterAtlasColorNames[grade];
        }
    }
}
