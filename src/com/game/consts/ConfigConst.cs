/*
 * Holds shared game constants and one config lookup. BuffConst and EquipIdentificationConst are
 * plain int tables. ColorConst pairs bracketed hex color tags, which open with a six-digit hex
 * code in square brackets and close with "[-]", with Unity Color values and small helpers that
 * wrap text in those tags. ConfigConst, a Singleton subclass, reads named entries from a string
 * dictionary and parses each as one int or as a bracketed, comma-separated int list. None of these
 * types calls another, and the only state is the dictionary inside ConfigConst.
 */
using System.Collections.Generic;
using com.game.module.test;
using com.u3d.bases.debug;
using UnityEngine;

namespace com.game.consts
{
	public class BuffConst
	{
		public const int BUFF_ID_ELEM_FIRE = 0;

		public const int BUFF_ID_ELEM_GOLD = 0;

		public const int BUFF_ID_ELEM_WOOD = 0;

		public const int BUFF_ID_ELEM_WATER = 0;

		public const int BUFF_ID_ELEM_EARTH = 0;

		/// <summary>
		/// Effect positions are numbered from 1, so a value of 0 matches none of head, body or
		/// foot.
		/// </summary>
		public const int BUFF_EFFECT_POS_HEAD = 1;

		public const int BUFF_EFFECT_POS_BODY = 2;

		public const int BUFF_EFFECT_POS_FOOT = 3;

		public const int BUFF_CHECK_INTERVAL = 500;

		/// <summary>
		/// The LASTTYPE and SWEEPTYPE sets number the same ideas differently: expire time is 1 here
		/// but 2 among the SWEEPTYPE values, and expire-time-all is 4 here but 5 there. A value
		/// from one set must therefore never be compared against the other set.
		/// </summary>
		public const int LASTTYPE_EXPIRE_TIME = 1;

		public const int LASTTYPE_ONLINE = 2;

		public const int LASTTYPE_CONSUME_VALUE = 3;

		public const int LASTTYPE_EXPIRE_TIME_ALL = 4;

		public const int SWEEPTYPE_REMAIN_COUNT = 1;

		public const int SWEEPTYPE_EXPIRE_TIME = 2;

		public const int SWEEPTYPE_ONLINE = 3;

		public const int SWEEPTYPE_VALUE = 4;

		public const int SWEEPTYPE_EXPIRE_TIME_ALL = 5;

		public const int SLEEP_BUFFID = 100007;

		public const int HIDE_UFFID = 100010;

		public const int SHIELDDEF_BUFFID = 100024;

		public const int BUFF_TYPE_EXP_MEDICINE = 400100;

		public const int ShuiJingDun = 100055;

		public const int MageshieldBuff = 600001;

		/// <summary>
		/// The BUFF_TYPE values are not declared in numeric order, but all eight are distinct: 1,
		/// 5, 6, 11 to 14, and 31.
		/// </summary>
		public const int BUFF_TYPE_ATTR = 1;

		public const int BUFF_TYPE_STREN = 11;

		public const int BUFF_TYPE_REFINE = 12;

		public const int BUFF_TYPE_MOUNT_STEP = 13;

		public const int BUFF_TYPE_STRENSTONE = 14;

		public const int BUFF_TYPE_OVERLAP = 5;

		public const int BUFF_TYPE_BEATTACK_SPREAD = 6;

		public const int BUFF_ID_WORLD_LVL_EXP = 999999;

		public const int BUFF_TYPE_CHANGE_CARD = 31;

		public const int BUFF_MONSTER_SHIELD = 400001;
	}
	/// <summary>
	/// Most colors come in pairs. The bare tag opens a color and leaves it open, so the caller must
	/// close it with "[-]". The _FORMAT twin places {0} between the tag and "[-]" for use with
	/// string.Format.
	/// </summary>
	public class ColorConst
	{
		public const string Color1 = "[96612d]";

		public const string Color1_format = "[96612d]{0}[-]";

		public const string Color2 = "[925d3c]";

		public const string Color2_format = "[925d3c]{0}[-]";

		public const string Color3 = "[ba926e]";

		public const string Color3_format = "[ba926e]{0}[-]";

		public const string Color4 = "[9d7354]";

		public const string Color4_format = "[9d7354]{0}[-]";

		public const string LoveNameColor = "[d248fa]";

		public const string LoveNameColor_F = "[d248fa]{0}[-]";

		public const string WHITE = "[FFFFFF]";

		public const string WHITE_FORMAT = "[FFFFFF]{0}[-]";

		public const string BLACK = "[000000]";

		public const string BLACK_FORMAT = "[000000]{0}[-]";

		public const string RED1 = "[ee7474]";

		public const string RED1_FORMAT = "[ee7474]{0}[-]";

		public const string RED2 = "[db0606]";

		public const string RED2_FORMAT = "[db0606]{0}[-]";

		public const string GREEN1 = "[129F31]";

		public const string GREEN1_FORMAT = "[129F31]{0}[-]";

		public const string AZURE = "[32e1d3]";

		public const string AZURE_FORMAT = "[32e1d3]{0}[-]";

		public const string GREEN_HIGH = "[00d124]";

		public const string GREEN_HIGH_FORMAT = "[00d124]{0}[-]";

		/// <summary>
		/// LOW and LOW_FORMAT hold the same tag as WHITE, and PURPLE repeats LoveNameColor. Editing
		/// one member of such a pair leaves the other unchanged.
		/// </summary>
		public const string LOW = "[FFFFFF]";

		public const string LOW_FORMAT = "[FFFFFF]{0}[-]";

		public const string GREEN = "[00cc2d]";

		public const string GREEN_FORMAT = "[00cc2d]{0}[-]";

		public const string BLUE = "[00aeee]";

		public const string BLUE_FORMAT = "[00aeee]{0}[-]";

		public const string PURPLE = "[d248fa]";

		public const string PURPLE_FORMAT = "[d248fa]{0}[-]";

		public const string ORANGE = "[ff7e00]";

		public const string ORANGE_FORMAT = "[ff7e00]{0}[-]";

		/// <summary>
		/// RED differs from RED2 only in the letter case of its hex digits, and RED_COLOR below
		/// holds the same channels as RED2_COLOR.
		/// </summary>
		public const string RED = "[DB0606]";

		public const string RED_FORMAT = "[DB0606]{0}[-]";

		public const string PINK = "[fdf901]";

		public const string PINK_FORMAT = "[fdf901]{0}[-]";

		public const string GRAY_FORMAT1 = "[8e8e8e]{0}[-]";

		public const string GRAY_BROWN1 = "[62432b]{0}[-]";

		public const string YELLOW = "[FED600]";

		public const string YELLOW_FORMAT = "[FED600]{0}[-]";

		public const string GRAY_STR = "[7c7c7c]";

		public const string GRAY_FORMAT = "[7c7c7c]{0}[-]";

		public const string GRAY2_STR = "[aeaeae]";

		public const string CYAN = "[00FFFF]";

		public const string CYAN_FORMAT = "[00FFFF]{0}[-]";

		/// <summary>
		/// Formatting the name "Ann" gives "[1da5f3][[/b]Ann][-]". The brackets in the format
		/// appear around the name in the output.
		/// </summary>
		public const string CHAT_NAME = "[1da5f3][[/b]{0}][-]";

		public const string CHAT_CHANNEL_SYSTEM = "[ffde6b]{0}[-]";

		public const string CHAT_CHANNEL_GUILD = "[63eb63]{0}[-]";

		public const string CHAT_CHANNEL_PRIVATE = "[BA00FF]{0}[-]";

		public const string CHAT_CHANNEL_WORLD = "[7cb5fb]{0}[-]";

		public const string CHAT_CHANNEL_TEAM = "[3140FF]{0}[-]";

		public const string CHAT_CHANNEL_CAMP = "[BA00FF]{0}[-]";

		/// <summary>
		/// Channels are hex bytes divided by 255: 0x96 = 150 gives 0.5882353, 0x61 = 97 gives
		/// 0.38039216, and 0x2d = 45 gives 0.1764706. So this value matches the Color1 tag, and
		/// Common_Color holds the same three numbers.
		/// </summary>
		public static readonly Color Color1_color = new Color(0.5882353f, 0.38039216f, 0.1764706f);

		public static readonly Color Color2_color_1 = new Color(0.2509804f, 0.1764706f, 0.15294118f);

		public static readonly Color Common_Color = new Color(0.5882353f, 0.38039216f, 0.1764706f);

		public static readonly Color GrayColor = new Color(0.5803922f, 0.5372549f, 0.4862745f);

		public static readonly Color Color3_color = new Color(0.91764706f, 0.9098039f, 0.8509804f);

		public static readonly Color Color4_color = new Color(0.6156863f, 0.4509804f, 0.32941177f);

		/// <summary>
		/// Attr_Format is static readonly rather than const, and it takes two arguments.
		/// string.Format(Attr_Format, "Atk: ", "120") gives "[925d3c]Atk: [-][96612d]120[-]", so
		/// the first part uses the Color2 tag and the second uses the Color1 tag.
		/// </summary>
		public static readonly string Attr_Format = "[925d3c]{0}[-][96612d]{1}[-]";

		public const string EquipTipsClolorEnabled = "[a0a0a0]";

		public const string RedTrueFormat = "[ff0000]{0}[-]";

		public const string Main_GREEN = "[00ff00]";

		public const string condition_green = "[25a750]";

		public const string condition_red = "[ff0000]";

		public const string condition_white = "[ffffff]";

		public static readonly Color WHITE_COLOR = new Color(1f, 1f, 1f);

		public static readonly Color BLACK_COLOR = new Color(0f, 0f, 0f);

		/// <summary>
		/// 238/255, 116/255 and 116/255 give the hex ee7474, the same color as the RED1 tag.
		/// </summary>
		public static readonly Color RED1_COLOR = new Color(0.93333334f, 0.45490196f, 0.45490196f);

		public static readonly Color RED2_COLOR = new Color(0.85882354f, 0.023529412f, 0.023529412f);

		public static readonly Color GREEN1_COLOR = new Color(0.07058824f, 0.62352943f, 0.19215687f);

		public static readonly Color AZURE_COLOR = new Color(0f, 0.88235295f, 0.827451f);

		public static readonly Color GREEN_HIGH_COLOR = new Color(0f, 0.81960785f, 0.14117648f);

		public static readonly Color LOW_COLOR = new Color(1f, 1f, 1f);

		public static readonly Color GREEN_COLOR = new Color(0f, 0.8f, 0.18039216f);

		public static readonly Color BLUE_COLOR = new Color(0f, 0.68235296f, 0.93333334f);

		public static readonly Color BLUE_COLOR2 = new Color(0.12156863f, 0.36862746f, 1f);

		public static readonly Color PURPLE_COLOR = new Color(0.8235294f, 0.28235295f, 0.98039216f);

		public static readonly Color ORANGE_COLOR = new Color(1f, 0.49411765f, 0f);

		public static readonly Color RED_COLOR = new Color(0.85882354f, 0.023529412f, 0.023529412f);

		public static readonly Color PINK_COLOR = new Color(0.99215686f, 0.9764706f, 0.003921569f);

		public static readonly Color YELLOW_COLOR = new Color(0.99607843f, 0.8392157f, 0f);

		public static readonly Color GRAY_COLOR = new Color(0.4862745f, 0.4862745f, 0.4862745f);

		public static readonly Color CYAN_COLOR = new Color(0f, 1f, 1f);

		public static readonly Color MY_NAME_COLOR = new Color(0.59607846f, 1f, 0.5176471f);

		public static readonly Color TEAM_NAME_COLOR = new Color(1f, 0.93333334f, 0.49411765f);

		public static readonly Color OTHER_NAME_COLOR = new Color(0.46666667f, 0.89411765f, 1f);

		public static readonly Color MY_GUILD_NAME_COLOR = new Color(0.19607843f, 0.88235295f, 0.827451f);

		public static readonly Color OTHER_GUILD_NAME_COLOR = new Color(0.40784314f, 0.7294118f, 1f);

		public static readonly Color RED_NAME_COLOR = Color.red;

		/// <summary>
		/// The VIP colors come in groups of three for tiers 1, 3 and 6. In each group the third
		/// color is the darkest.
		/// </summary>
		public static readonly Color VIP1_COLOR1 = new Color(0.40392157f, 0.74509805f, 0.57254905f);

		public static readonly Color VIP1_COLOR2 = new Color(0.5882353f, 0.8392157f, 0.64705884f);

		public static readonly Color VIP1_COLOR3 = new Color(0.10980392f, 0.3254902f, 0.22745098f);

		public static readonly Color VIP3_COLOR1 = new Color(0.3019608f, 0.5058824f, 0.8862745f);

		public static readonly Color VIP3_COLOR2 = new Color(0.5058824f, 0.70980394f, 0.9490196f);

		public static readonly Color VIP3_COLOR3 = new Color(0.09803922f, 0.20392157f, 0.29803923f);

		public static readonly Color VIP6_COLOR1 = new Color(0.6431373f, 0.36078432f, 0.8156863f);

		public static readonly Color VIP6_COLOR2 = new Color(0.7529412f, 0.6156863f, 0.90588236f);

		public static readonly Color VIP6_COLOR3 = new Color(0.21960784f, 0.1882353f, 0.34509805f);

		public static readonly Color GreenOutline = new Color(0.25490198f, 0.45490196f, 0.13725491f);

		public static readonly Color BlueOutline = new Color(0.1254902f, 0.37254903f, 0.54509807f);

		public static readonly Color YellowOutline = new Color(0.6313726f, 0.4392157f, 0.07058824f);

		public static readonly Color GrayOutline = new Color(0.4392157f, 0.4392157f, 0.4392157f);

		public static readonly Color GreenStart = new Color(0.3529412f, 1f, 0.23529412f);

		public static readonly Color GreenEnd = new Color(0.14901961f, 0.43529412f, 0.09411765f);

		public static readonly Color RedStart = new Color(1f, 0.8627451f, 0.8627451f);

		public static readonly Color RedEnd = new Color(1f, 0f, 0f);

		public static readonly Color WhiteStart = new Color(0.14901961f, 0.43529412f, 0.09411765f);

		public static readonly Color WhiteEnd = new Color(0.14901961f, 0.43529412f, 0.09411765f);

		/// <summary>
		/// All three hit colors keep red at 1, while green and blue fall from about 0.74 to 0.31
		/// and then to about 0.08 and 0.04.
		/// </summary>
		public static readonly Color BeAttackStep1Color = new Color(1f, 0.7372549f, 0.7372549f);

		public static readonly Color BeAttackStep2Color = new Color(1f, 0.3137255f, 0.3137255f);

		public static readonly Color BeAttackMaintainColor = new Color(1f, 0.078431375f, 0.039215688f);

		public static readonly Color Blood = Color.green;

		/// <summary>
		/// These are written as byte/255, so 223f / 255f is the same kind of value as the decimal
		/// channels above, only spelled out.
		/// </summary>
		public static readonly Color purple = new Color(223f / 255f, 18f / 255f, 82f / 255f);

		public static readonly Color orange = new Color(1f, 58f / 255f, 0f);

		public static readonly Color red = new Color(1f, 0f, 0f);

		/// <summary>
		/// Static readonly fields are initialized in textual order. This works only because
		/// WHITE_COLOR is declared earlier. If it were moved below this line, FIGHT_DAMAGE would
		/// copy the all-zero default Color.
		/// </summary>
		public static readonly Color FIGHT_DAMAGE = WHITE_COLOR;

		public static readonly Color FIGHT_BAOJI = new Color(0.89411765f, 0f, 1f);

		public static readonly Color FIGHT_SHENGMING = new Color(0f, 1f, 0.14117648f);

		public static readonly Color FIGHT_JINGBI = new Color(1f, 0.8235294f, 0f);

		public static readonly Color FIGHT_FALI = new Color(0f, 0.78431374f, 0.9529412f);

		public static readonly Color FIGHT_SELFBLOOD = new Color(0.9529412f, 0f, 0f);

		public static readonly Color FIGHT_DEBUFF = new Color(0.9529412f, 0.49411765f, 0f);

		public static readonly Color FIGHT_MISS = new Color(0.8392157f, 0.8392157f, 0.8392157f);

		public static readonly Color FIGHT_FIVE_DAMAGE = new Color(1f, 0.4f, 0f);

		public static readonly Color OtherJobEquipmentMask = new Color(0.9529412f, 0.13333334f, 0f);

		public static readonly Color flagColor1 = new Color(1f, 0.12941177f, 0.12941177f);

		public static readonly Color flagColor2 = new Color(1f, 0.5019608f, 0f);

		public static readonly Color flagColor3 = new Color(1f, 1f, 0f);

		public static readonly Color flagColor4 = new Color(1f, 1f, 1f);

		public static readonly Color flagColor5 = new Color(0.21568628f, 0.9607843f, 0.24313726f);

		public static readonly Color flagColor6 = new Color(0.2901961f, 0.81960785f, 0.9607843f);

		public static readonly Color flagColor7 = new Color(0.9843137f, 0.13725491f, 0.73333335f);

		public static readonly Color flagColor8 = new Color(0.61960787f, 0.05882353f, 0.88235295f);

		/// <summary>
		/// Each helper passes str as a format argument, not as the format itself, so braces inside
		/// str are output unchanged. A null str yields only the tags, for example "[96612d][-]".
		/// </summary>
		public static string Color1Text(string str)
		{
			return string.Format(Color1_format, str);
		}

		public static string Color2Text(string str)
		{
			return string.Format(Color2_format, str);
		}

		public static string Color3Text(string str)
		{
			return string.Format(Color3_format, str);
		}

		public static string Color4Text(string str)
		{
			return string.Format(Color4_format, str);
		}

		/// <summary>
		/// WhiteText uses a literal equal to WHITE_FORMAT rather than the constant itself, so
		/// editing WHITE_FORMAT does not change what this returns. LowText and PurpleText below
		/// work the same way.
		/// </summary>
		public static string WhiteText(string str)
		{
			return string.Format("[FFFFFF]{0}[-]", str);
		}

		public static string BlackText(string str)
		{
			return string.Format(BLACK_FORMAT, str);
		}

		public static string Red1Text(string str)
		{
			return string.Format(RED1_FORMAT, str);
		}

		public static string Red2Text(string str)
		{
			return string.Format(RED2_FORMAT, str);
		}

		public static string Green1Text(string str)
		{
			return string.Format(GREEN1_FORMAT, str);
		}

		public static string GreenHighText(string str)
		{
			return string.Format(GREEN_HIGH_FORMAT, str);
		}

		public static string LowText(string str)
		{
			return string.Format("[FFFFFF]{0}[-]", str);
		}

		public static string GreenText(string str)
		{
			return string.Format(GREEN_FORMAT, str);
		}

		/// <summary>
		/// GreenText1 uses the same format as GreenText and returns identical output.
		/// </summary>
		public static string GreenText1(string str)
		{
			return string.Format(GREEN_FORMAT, str);
		}

		public static string BlueText(string str)
		{
			return string.Format(BLUE_FORMAT, str);
		}

		public static string PurpleText(string str)
		{
			return string.Format("[d248fa]{0}[-]", str);
		}

		public static string OrangeText(string str)
		{
			return string.Format(ORANGE_FORMAT, str);
		}

		public static string RedText(string str)
		{
			return string.Format(RED_FORMAT, str);
		}

		public static string PinkText(string str)
		{
			return string.Format(PINK_FORMAT, str);
		}

		public static string YellowText(string str)
		{
			return string.Format(YELLOW_FORMAT, str);
		}
	}
	/// <summary>
	/// ConfigConst turns raw string entries into ints. Every lookup goes through configDatas, and a
	/// missing name is logged rather than thrown.
	/// </summary>
	public class ConfigConst : Singleton<ConfigConst>
	{
		/// <summary>
		/// Maps a config name to its raw text. The default string comparer is ordinal and
		/// case-sensitive, so names must match exactly. A null name makes ContainsKey throw
		/// ArgumentNullException.
		/// </summary>
		private Dictionary<string, string> configDatas = new Dictionary<string, string>();

		/// <summary>
		/// Returns 0 in three cases: when the name is missing, when the stored text is not an int,
		/// or when the stored value really is 0.
		/// </summary>
		public int GetConfigData(string name)
		{
			int result = 0;
			if (configDatas.ContainsKey(name))
			{
				// The bool returned by TryParse is ignored. On failure it resets result to 0. For
				// example, "12" gives 12, " 7 " gives 7, and "abc" gives 0 with no log.
				int.TryParse(configDatas[name], out result);
			}
			else
			{
				// After logging, the method still returns 0, so callers cannot tell a missing
				// entry from one that holds "0".
				Log.error(this, "配置项不存在:" + name);
			}
			return result;
		}

		/// <summary>
		/// Builds a new list on every call. A missing name logs and returns an empty list rather
		/// than null.
		/// </summary>
		public List<int> GetConfigDatas(string name)
		{
			List<int> list = new List<int>();
			if (configDatas.ContainsKey(name))
			{
				string text = configDatas[name];
				// Drops the first and last character, which are expected to be the brackets around
				// the list, so "[3,5,8]" becomes "3,5,8" and yields 3, 5 and 8. A stored value
				// shorter than two characters throws here, and "[]" leaves an empty string that
				// yields an empty list.
				text = text.Substring(1, text.Length - 2);
				// Splitting an empty string would return one empty element, which int.Parse
				// rejects. The length check avoids that, so "[]" yields no items.
				string[] array = (text.Length == 0) ? new string[0] : text.Split(',');
				string[] array2 = array;
				foreach (string value in array2)
				{
					// int.Parse allows spaces around a number, so "[3, 5]" works. An empty or
					// non-numeric element, as in "[3,,5]", throws FormatException out of the
					// method, and the partly built list is lost.
					list.Add(int.Parse(value));
				}
			}
			else
			{
				Log.error(this, "配置项不存在:" + name);
			}
			return list;
		}
	}
	/// <summary>
	/// Each name ends with its own value, such as EQUIPMAX_12 = 12. Changing a value would leave
	/// the name stating the old number.
	/// </summary>
	public class EquipIdentificationConst
	{
		public const int PAGEMIN_1 = 1;

		public const int EQUIPMAX_12 = 12;

		public const int COPYSOURCE_3 = 3;

		public const int POOR_GRADES_10 = 10;
	}
}
