using System;
using System.Collections.Generic;

namespace com.game.utils
{
    /// <summary>
    /// Reads the list strings of the config tables. They are written as bracketed lists:
    /// "[1,2,3]", pairs "[[101,2],[102,5]]", and one list per job "[[[101,2]],[[201,2]],[[301,2]]]".
    /// "[]" (or an empty string) is an empty list.
    /// </summary>
    public class StringUtils
    {
        /// <summary>
        /// key plus its [key, value] pairs, e.g. a star reward and its items.
        /// </summary>
        public class SingleKeyAndKeyPairArrayData
        {
            public string key;
            public List<KeyValuePair<string, string>> kvList = new List<KeyValuePair<string, string>>();
        }

        /// <summary>
        /// Null, empty or blank text.
        /// </summary>
        public static bool isEmpty(string str)
        {
            return str == null || str.Trim().Length == 0;
        }

        /// <summary>
        /// The text with every bracket removed: "[[1,2],[3]]" gives "1,2,3".
        /// </summary>
        public static string GetValueString(string str)
        {
            if (str == null) return string.Empty;
            return str.Replace("[", string.Empty).Replace("]", string.Empty).Trim();
        }

        /// <summary>
        /// The text without brackets, split at sep: "[1,2,3]" with ',' gives "1","2","3".
        /// </summary>
        public static string[] GetValueListFromString(string str, char sep = ',')
        {
            string value = GetValueString(str);
            if (value.Length == 0) return new string[0];
            return value.Split(sep);
        }

        /// <summary>
        /// The top-level entries without their brackets: "[[1,500],[3,600]]" gives "1,500" and
        /// "3,600".
        /// </summary>
        public static string[] GetValueListFromString1(string str)
        {
            List<string> parts = SplitTop(str);
            for (int i = 0; i < parts.Count; i++)
            {
                parts[i] = GetValueString(parts[i]);
            }
            return parts.ToArray();
        }

        /// <summary>
        /// The top-level entries as written: "[[1,2],[3,4]]" gives "[1,2]" and "[3,4]".
        /// </summary>
        public static string[] GetValueListFromString2(string str)
        {
            return SplitTop(str).ToArray();
        }

        /// <summary>
        /// The top-level entries as written, for lists of pair lists (one a job):
        /// "[[[1,2]],[[3,4],[5,6]]]" gives "[[1,2]]" and "[[3,4],[5,6]]".
        /// </summary>
        public static string[] GetValueListFromString3(string str)
        {
            return SplitTop(str).ToArray();
        }

        /// <summary>
        /// Every number in the text: "[[1,2],[3]]" gives {1, 2, 3}.
        /// </summary>
        public static int[] GetStringToInt(string str)
        {
            string[] parts = GetValueListFromString(str, ',');
            List<int> list = new List<int>();
            foreach (string p in parts)
            {
                string s = p.Trim();
                if (s.Length > 0) list.Add(int.Parse(s));
            }
            return list.ToArray();
        }

        public static uint[] GetStringToUInt(string str)
        {
            string[] parts = GetValueListFromString(str, ',');
            List<uint> list = new List<uint>();
            foreach (string p in parts)
            {
                string s = p.Trim();
                if (s.Length > 0) list.Add(uint.Parse(s));
            }
            return list.ToArray();
        }

        public static int[] GetArrayStringToInt(string str)
        {
            return GetStringToInt(str);
        }

        /// <summary>
        /// A list of lists: "[[101,2],[102,5]]" gives {{101,2},{102,5}}; a flat "[1,2]" gives
        /// {{1,2}}.
        /// </summary>
        public static int[][] GetArrayStringToInt2(string str)
        {
            List<string> parts = SplitTop(str);
            bool nested = false;
            foreach (string p in parts)
            {
                if (p.StartsWith("[")) { nested = true; break; }
            }
            if (!nested)
            {
                int[] flat = GetStringToInt(str);
                return flat.Length == 0 ? new int[0][] : new int[][] { flat };
            }
            int[][] result = new int[parts.Count][];
            for (int i = 0; i < parts.Count; i++)
            {
                result[i] = GetStringToInt(parts[i]);
            }
            return result;
        }

        /// <summary>
        /// Three levels: "[[[101,2]],[[102,5],[103,1]]]" gives one int[][] per top-level entry,
        /// each read as GetArrayStringToInt2 reads it.
        /// </summary>
        public static int[][][] GetArrayStringToInt3(string str)
        {
            List<string> parts = SplitTop(str);
            int[][][] result = new int[parts.Count][][];
            for (int i = 0; i < parts.Count; i++)
            {
                result[i] = GetArrayStringToInt2(parts[i]);
            }
            return result;
        }

        /// <summary>
        /// A url read from the update list, with its %xx escapes turned back into characters.
        /// </summary>
        public static string GetDecodeUrl(string url)
        {
            if (url == null) return null;
            return Uri.UnescapeDataString(url);
        }

        /// <summary>
        /// The entries of the outermost list, split at the commas that are not inside brackets.
        /// </summary>
        private static List<string> SplitTop(string str)
        {
            List<string> parts = new List<string>();
            if (str == null) return parts;
            string s = str.Trim();
            if (s.StartsWith("[") && s.EndsWith("]"))
            {
                s = s.Substring(1, s.Length - 2);
            }
            int depth = 0;
            int start = 0;
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '[') depth++;
                else if (c == ']') depth--;
                else if (c == ',' && depth == 0)
                {
                    AddPart(parts, s.Substring(start, i - start));
                    start = i + 1;
                }
            }
            AddPart(parts, s.Substring(start));
            return parts;
        }

        private static void AddPart(List<string> parts, string part)
        {
            part = part.Trim();
            if (part.Length > 0) parts.Add(part);
        }
    }
}
