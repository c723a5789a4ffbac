/*
 * One map row held as plain public fields: identity and text, fight and monster settings, revive
 * costs, transfer points and display switches. Many list-like columns, such as npcList, trapList,
 * through_data and open_condition, stay as raw strings. Others arrive already split into uint
 * arrays, such as revive_cost, money and map_scale. The nested enums give names to some type and
 * subtype values, and the class computes nothing itself.
 */
namespace com.game.data
{
	public class SysMapVo
	{
		public uint unikey;

		public int id;

		public string resource;

		public string name;

		public string desc;

		public int fight_capacity;

		public uint show_blood;

		public int formula;

		public int elements_formula;

		public int monster_ai;

		public string bgMusic;

		public string bg_sound_effect;

		public int zoom;

		public string npcList;

		public string trapList;

		/// <summary>
		/// type and subtype are plain ints, so checking them against MapType or DungeonType needs a
		/// cast, for example type == (int)MapType.dungeon, which compares against 2.
		/// </summary>
		public int type;

		public int subtype;

		public uint mirror_mapid;

		public int durability;

		public int lvl;

		public uint sublvl;

		public string pre_mapid;

		public int pre_taskid;

		public int team_num_min;

		public int group;

		public bool need_synchronization;

		public bool skill_limited;

		public bool adapt;

		public string ai;

		public int withhold_vigour;

		public int vigour;

		public int enter_count;

		public string open_condition;

		public int duration;

		public int through_con;

		public string through_data;

		public string through_desc;

		public string evaluation;

		public string enter_condition;

		public int icon_id;

		public string scene_pos;

		public uint revive_type;

		public int can_revive;

		public uint[] revive_cost;

		public int revive;

		public int pet_revive;

		public string embrave;

		public string trans_pos;

		public string world_trans_pos;

		public string monster_words;

		public bool with_trump;

		public bool with_dancer;

		public bool with_robot;

		public string add_hp;

		public bool can_ride;

		public bool talk_button;

		public uint[] transfer;

		public uint[] money;

		/// <summary>
		/// Unlike the flat arrays around it, power is jagged: each inner array is one row, so
		/// power[0][1] is the second value of the first row.
		/// </summary>
		public uint[][] power;

		public string memo;

		public uint[] choice_pk;

		public uint is_blood;

		public uint is_full;

		public uint is_display;

		public uint min_map;

		public uint[] map_scale;

		public uint model_ratio;

		public uint chapter_target;

		public uint[] role;

		public uint ps;

		public uint hide_btn_close;

		public uint is_hook;

		public uint main_icon;

		// Map kinds of the type column (MapParser: 2 dungeon, 4 wild).
		public enum MapType
		{
			dungeon = 2,
			wild = 4
		}

		// Dungeon subtypes: 5 is the story (PvE) dungeon (MapParser.IsStoryCopy).
		public enum DungeonType
		{
			pve = 5
		}

		// Wild-map subtypes: 3 is the one wild subtype MapParser gives no other meaning.
		public enum wildType
		{
			deathFiled = 3
		}
	}
}
