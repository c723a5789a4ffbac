/*
 * Each method here fills one record object, supplied by the caller, from a MemoryStream by reading
 * its fields strictly in sequence. Scalar values come from Proto.proto_util, and list-valued
 * fields come from the DataRead_Ex loop readers. No field tags or names are read here, so a
 * value's position in the stream alone decides which member it lands in. The only state shared
 * across calls is the stream's read position: each call starts where the previous one stopped,
 * which lets one stream hold several records back to back. Nothing is validated or range-checked,
 * and the methods return nothing beyond the object they filled.
 */
using System.IO;

namespace com.game.data
{
	public partial class SysDataRead
	{
		/// <summary>
		/// Reads the largest record in this file, about seventy-five members, from the stream's
		/// current position. The caller must create obj beforehand; a null obj throws
		/// NullReferenceException at the first field. Because reads are positional, inserting,
		/// removing or reordering any block shifts every later member onto the wrong bytes, and it
		/// does so without raising an error. For example, dropping the zoom read would put the
		/// npcList string into zoom's slot and push every later member one slot forward. The braces
		/// around each assignment only scope that statement and have no runtime effect.
		/// </summary>
		public static void ReadSysMapVo(SysMapVo obj, MemoryStream msdata)
		{
			{
				// Every reader in this file begins with unikey via readUInt, so this value is
				// always the first thing consumed for a record.
				obj.unikey = Proto.proto_util.readUInt(msdata);
			}
			{
				// The id is read as signed here, but several other readers in this file read their
				// id as unsigned. The call used has to match how that column was written for this
				// record, not how sibling records do it.
				obj.id = Proto.proto_util.readInt(msdata);
			}
			{
				// Strings such as resource and name are stored as read, with no trimming or
				// lookup. An empty string stays empty on obj.
				obj.resource = Proto.proto_util.readString(msdata);
			}
			{
				obj.name = Proto.proto_util.readString(msdata);
			}
			{
				obj.desc = Proto.proto_util.readString(msdata);
			}
			{
				obj.fight_capacity = Proto.proto_util.readInt(msdata);
			}
			{
				obj.show_blood = Proto.proto_util.readUInt(msdata);
			}
			{
				obj.formula = Proto.proto_util.readInt(msdata);
			}
			{
				obj.elements_formula = Proto.proto_util.readInt(msdata);
			}
			{
				obj.monster_ai = Proto.proto_util.readInt(msdata);
			}
			{
				obj.bgMusic = Proto.proto_util.readString(msdata);
			}
			{
				obj.bg_sound_effect = Proto.proto_util.readString(msdata);
			}
			{
				obj.zoom = Proto.proto_util.readInt(msdata);
			}
			{
				// The npcList and trapList strings are kept in their raw form. Any splitting into
				// individual entries happens outside this reader.
				obj.npcList = Proto.proto_util.readString(msdata);
			}
			{
				obj.trapList = Proto.proto_util.readString(msdata);
			}
			{
				obj.type = Proto.proto_util.readInt(msdata);
			}
			{
				obj.subtype = Proto.proto_util.readInt(msdata);
			}
			{
				// mirror_mapid is unsigned while the map's own id above is signed. Comparing the
				// two elsewhere needs a cast.
				obj.mirror_mapid = Proto.proto_util.readUInt(msdata);
			}
			{
				obj.durability = Proto.proto_util.readInt(msdata);
			}
			{
				obj.lvl = Proto.proto_util.readInt(msdata);
			}
			{
				obj.sublvl = Proto.proto_util.readUInt(msdata);
			}
			{
				// pre_mapid is read as a string even though mirror_mapid is numeric. Whatever the
				// string holds is left unparsed.
				obj.pre_mapid = Proto.proto_util.readString(msdata);
			}
			{
				obj.pre_taskid = Proto.proto_util.readInt(msdata);
			}
			{
				obj.team_num_min = Proto.proto_util.readInt(msdata);
			}
			{
				obj.group = Proto.proto_util.readInt(msdata);
			}
			{
				// Three consecutive readBool calls fill these flags. Their order must match the
				// stream exactly, because a swap goes unnoticed at read time and simply exchanges
				// the flag values.
				obj.need_synchronization = Proto.proto_util.readBool(msdata);
			}
			{
				obj.skill_limited = Proto.proto_util.readBool(msdata);
			}
			{
				obj.adapt = Proto.proto_util.readBool(msdata);
			}
			{
				obj.ai = Proto.proto_util.readString(msdata);
			}
			{
				obj.withhold_vigour = Proto.proto_util.readInt(msdata);
			}
			{
				obj.vigour = Proto.proto_util.readInt(msdata);
			}
			{
				obj.enter_count = Proto.proto_util.readInt(msdata);
			}
			{
				obj.open_condition = Proto.proto_util.readString(msdata);
			}
			{
				obj.duration = Proto.proto_util.readInt(msdata);
			}
			{
				obj.through_con = Proto.proto_util.readInt(msdata);
			}
			{
				obj.through_data = Proto.proto_util.readString(msdata);
			}
			{
				obj.through_desc = Proto.proto_util.readString(msdata);
			}
			{
				obj.evaluation = Proto.proto_util.readString(msdata);
			}
			{
				obj.enter_condition = Proto.proto_util.readString(msdata);
			}
			{
				obj.icon_id = Proto.proto_util.readInt(msdata);
			}
			{
				obj.scene_pos = Proto.proto_util.readString(msdata);
			}
			{
				obj.revive_type = Proto.proto_util.readUInt(msdata);
			}
			{
				obj.can_revive = Proto.proto_util.readInt(msdata);
			}
			{
				// This is the first list member of the record. It uses DataRead_Ex.readLoopUInt
				// instead of a proto_util scalar call, and the helper decides how many elements it
				// consumes.
				obj.revive_cost = DataRead_Ex.readLoopUInt(msdata);
			}
			{
				obj.revive = Proto.proto_util.readInt(msdata);
			}
			{
				obj.pet_revive = Proto.proto_util.readInt(msdata);
			}
			{
				obj.embrave = Proto.proto_util.readString(msdata);
			}
            {
                obj.trans_pos = Proto.proto_util.readString(msdata);
            }
            {
                obj.world_trans_pos = Proto.proto_util.readString(msdata);
            }
            {
                obj.monster_words = Proto.proto_util.readString(msdata);
            }
            {
                obj.with_trump = Proto.proto_util.readBool(msdata);
            }
            {
                obj.with_dancer = Proto.proto_util.readBool(msdata);
            }
            {
                obj.with_robot = Proto.proto_util.readBool(msdata);
            }
            {
                obj.add_hp = Proto.proto_util.readString(msdata);
            }
            {
                obj.can_ride = Proto.proto_util.readBool(msdata);
            }
            {
                obj.talk_button = Proto.proto_util.readBool(msdata);
            }
            {
                obj.transfer = DataRead_Ex.readLoopUInt(msdata);
            }
            {
                obj.money = DataRead_Ex.readLoopUInt(msdata);
            }
            {
                // power uses readLoopUInt2, a different loop reader from the readLoopUInt calls on
                // either side. The two are not interchangeable, and using the wrong one would
                // misplace the following memo string and everything after it.
                obj.power = DataRead_Ex.readLoopUInt2(msdata);
            }
            {
                obj.memo = Proto.proto_util.readString(msdata);
            }
            {
                obj.choice_pk = DataRead_Ex.readLoopUInt(msdata);
            }
            {
                obj.is_blood = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.is_full = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.is_display = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.min_map = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.map_scale = DataRead_Ex.readLoopUInt(msdata);
            }
            {
                obj.model_ratio = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.chapter_target = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.role = DataRead_Ex.readLoopUInt(msdata);
            }
            {
                // ps is read as an unsigned scalar like its neighbours; nothing here constrains
                // its value.
                obj.ps = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.hide_btn_close = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.is_hook = Proto.proto_util.readUInt(msdata);
            }
            {
                // main_icon is the last read, so after this the stream sits at the start of
                // whatever follows this record.
                obj.main_icon = Proto.proto_util.readUInt(msdata);
            }
        }
        /// <summary>
        /// Fills a six-member record. It reads level and gold_miner_cd as unsigned scalars and
        /// award with the readLoopUInt2 list reader, in that order. The call leaves the stream
        /// positioned just after value_levelup.
        /// </summary>
        public static void ReadSysMiningGold(SysMiningGold obj, MemoryStream msdata)
        {
            {
                obj.unikey = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.level = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.name = Proto.proto_util.readString(msdata);
            }
            {
                obj.gold_miner_cd = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.award = DataRead_Ex.readLoopUInt2(msdata);
            }
            {
                obj.value_levelup = Proto.proto_util.readUInt(msdata);
            }
        }
        /// <summary>
        /// Reads ten unsigned or string scalars and no lists, so every member consumes a fixed
        /// reader call. The award_drop_sum, award_drop_1, award_drop_2 and award_correct values are
        /// stored independently, and no sum or relation among them is checked here.
        /// </summary>
        public static void ReadSysMiningWar(SysMiningWar obj, MemoryStream msdata)
        {
            {
                obj.unikey = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.level = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.name = Proto.proto_util.readString(msdata);
            }
            {
                // time is read as a plain unsigned value; its unit is not interpreted by this
                // reader.
                obj.time = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.rob_able = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.value_levelup = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.award_drop_sum = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.award_drop_1 = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.award_drop_2 = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.award_correct = Proto.proto_util.readUInt(msdata);
            }
        }
        /// <summary>
        /// Reads only three members: the key, a string list, and an unsigned list. It is the sole
        /// place in this file that calls readLoopString2. character and num are filled by separate
        /// readers, so nothing here ties their element counts together.
        /// </summary>
        public static void ReadSysMiscClient(SysMiscClient obj, MemoryStream msdata)
        {
            {
                obj.unikey = Proto.proto_util.readUInt(msdata);
            }
            {
                // readLoopString2 is used only for this member in this file. Its element layout is
                // defined by DataRead_Ex.
                obj.character = DataRead_Ex.readLoopString2(msdata);
            }
            {
                obj.num = DataRead_Ex.readLoopUInt2(msdata);
            }
        }
        /// <summary>
        /// The smallest readers here consume exactly three unsigned scalars: unikey, id and trans,
        /// in that order.
        /// </summary>
        public static void ReadSysMoneyBar(SysMoneyBar obj, MemoryStream msdata)
        {
            {
                obj.unikey = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.id = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.trans = Proto.proto_util.readUInt(msdata);
            }
        }
        /// <summary>
        /// Reads award and cost1 with the same single-level list reader, with scalar cd and
        /// discount between and after them. discount is taken as stored, and no arithmetic is
        /// applied to it here.
        /// </summary>
        public static void ReadSysMoneyTree(SysMoneyTree obj, MemoryStream msdata)
        {
            {
                obj.unikey = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.id = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.award = DataRead_Ex.readLoopUInt(msdata);
            }
            {
                obj.cd = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.cost1 = DataRead_Ex.readLoopUInt(msdata);
            }
            {
                obj.discount = Proto.proto_util.readUInt(msdata);
            }
        }
        /// <summary>
        /// Reads eighteen signed integers in a fixed order with no list members. Paired bounds such
        /// as att_p_min and att_p_max are stored as two separate reads, and nothing here checks
        /// that the minimum does not exceed the maximum.
        /// </summary>
        public static void ReadSysMonsterAdaptRuleVo(SysMonsterAdaptRuleVo obj, MemoryStream msdata)
        {
            {
                obj.unikey = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.lvl = Proto.proto_util.readInt(msdata);
            }
            {
                obj.fight_capacity = Proto.proto_util.readInt(msdata);
            }
            {
                obj.hp = Proto.proto_util.readInt(msdata);
            }
            {
                obj.att_p_min = Proto.proto_util.readInt(msdata);
            }
            {
                obj.att_p_max = Proto.proto_util.readInt(msdata);
            }
            {
                obj.att_m_min = Proto.proto_util.readInt(msdata);
            }
            {
                obj.att_m_max = Proto.proto_util.readInt(msdata);
            }
            {
                obj.def_p = Proto.proto_util.readInt(msdata);
            }
            {
                obj.def_m = Proto.proto_util.readInt(msdata);
            }
            {
                obj.hurt_p = Proto.proto_util.readInt(msdata);
            }
            {
                obj.hurt_m = Proto.proto_util.readInt(msdata);
            }
            {
                obj.hurt_final = Proto.proto_util.readInt(msdata);
            }
            {
                // The three elemental defence values follow the hurt values directly, and a
                // reordered writer would silently swap them.
                obj.def_fire_wall = Proto.proto_util.readInt(msdata);
            }
            {
                obj.def_thunder = Proto.proto_util.readInt(msdata);
            }
            {
                obj.def_ice_frost = Proto.proto_util.readInt(msdata);
            }
            {
                obj.exp = Proto.proto_util.readInt(msdata);
            }
            {
                obj.gold = Proto.proto_util.readInt(msdata);
            }
        }
        /// <summary>
        /// Reads eight signed integers after the unsigned key. A negative move_speed_add or
        /// attack_speed_reduce is kept as read, and no sign is enforced.
        /// </summary>
        public static void ReadSysMonsterAiVo(SysMonsterAiVo obj, MemoryStream msdata)
        {
            {
                obj.unikey = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.id = Proto.proto_util.readInt(msdata);
            }
            {
                obj.walk_time = Proto.proto_util.readInt(msdata);
            }
            {
                obj.stand_time = Proto.proto_util.readInt(msdata);
            }
            {
                obj.attack_interval = Proto.proto_util.readInt(msdata);
            }
            {
                obj.fight_capacity_influence = Proto.proto_util.readInt(msdata);
            }
            {
                obj.move_speed_add = Proto.proto_util.readInt(msdata);
            }
            {
                obj.attack_speed_reduce = Proto.proto_util.readInt(msdata);
            }
        }
        /// <summary>
        /// Twelve members are read. The first ten are unsigned scalars, and the last two, approach
        /// and attribute, are both read with readLoopUInt2. Since both list reads are last, a
        /// change to either only affects members read after it, and there are none.
        /// </summary>
        public static void ReadSysMonsterBookBase(SysMonsterBookBase obj, MemoryStream msdata)
        {
            {
                obj.unikey = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.bookid = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.bookgrid = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.exp = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.type = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.card = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.card_zoom = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.model = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.model_zoom = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.quality = Proto.proto_util.readUInt(msdata);
            }
            {
                // approach and attribute share one reader back to back. The boundary between them
                // is decided entirely by how much the first call consumes.
                obj.approach = DataRead_Ex.readLoopUInt2(msdata);
            }
            {
                obj.attribute = DataRead_Ex.readLoopUInt2(msdata);
            }
        }
        /// <summary>
        /// Reads the key, three unsigned scalars and one attribute list with readLoopUInt2. The
        /// method shares its field order with the quality-res reader below, except that the
        /// quality-res reader has an extra icon string before the list.
        /// </summary>
        public static void ReadSysMonsterBookLevelres(SysMonsterBookLevelres obj, MemoryStream msdata)
        {
            {
                obj.unikey = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.type = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.level_res = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.effect = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.attribute = DataRead_Ex.readLoopUInt2(msdata);
            }
        }
        /// <summary>
        /// Reads the key, four unsigned scalars and a trailing attribute list. It uses the same
        /// list reader as the other monster-book tables, so list layouts stay consistent across
        /// these records.
        /// </summary>
        public static void ReadSysMonsterBookLevelUp(SysMonsterBookLevelUp obj, MemoryStream msdata)
        {
            {
                obj.unikey = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.bookgrid = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.level = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.star_limit = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.level_exp = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.attribute = DataRead_Ex.readLoopUInt2(msdata);
            }
        }
        /// <summary>
        /// The icon here is a string read between effect and attribute. Removing it would make the
        /// attribute reader start on string bytes.
        /// </summary>
        public static void ReadSysMonsterBookQualityres(SysMonsterBookQualityres obj, MemoryStream msdata)
        {
            {
                obj.unikey = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.type = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.quality_res = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.effect = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.icon = Proto.proto_util.readString(msdata);
            }
            {
                obj.attribute = DataRead_Ex.readLoopUInt2(msdata);
            }
        }
        /// <summary>
        /// Reads twelve unsigned scalars and no lists. Costs come as two goods/num pairs, read as
        /// goods1, num1, goods2, num2, and that interleaving must match the writer.
        /// </summary>
        public static void ReadSysMonsterBookStarUp(SysMonsterBookStarUp obj, MemoryStream msdata)
        {
            {
                obj.unikey = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.bookgrid = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.star = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.goods1 = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.num1 = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.goods2 = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.num2 = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.suc_write = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.suc_real = Proto.proto_util.readUInt(msdata);
            }
            {
                // fail_min and fail_max are two independent reads; nothing here ensures fail_min
                // is not greater than fail_max.
                obj.fail_min = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.fail_max = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.star_att = Proto.proto_util.readUInt(msdata);
            }
        }
        /// <summary>
        /// Mixes scalars with two single-level lists (show, refresh) and one readLoopUInt2 list
        /// (born). The name string sits between num and copy, so its length in the stream
        /// determines where copy begins.
        /// </summary>
        public static void ReadSysMonsterInvasion(SysMonsterInvasion obj, MemoryStream msdata)
        {
            {
                obj.unikey = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.map = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.model = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.print = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.radio = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.num = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.name = Proto.proto_util.readString(msdata);
            }
            {
                obj.copy = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.monster = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.show = DataRead_Ex.readLoopUInt(msdata);
            }
            {
                // born uses the two-level loop reader while show and refresh use readLoopUInt.
                // Each member keeps its own reader.
                obj.born = DataRead_Ex.readLoopUInt2(msdata);
            }
            {
                obj.power = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.refresh = DataRead_Ex.readLoopUInt(msdata);
            }
            {
                obj.time = Proto.proto_util.readUInt(msdata);
            }
        }
        /// <summary>
        /// Reads the key, id and map as unsigned values, then pos as a readLoopUInt list, and
        /// finally mon_lvl. The number of entries in pos is whatever the list reader consumes.
        /// </summary>
        public static void ReadSysMonsterPosVo(SysMonsterPosVo obj, MemoryStream msdata)
        {
            {
                obj.unikey = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.id = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.map = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.pos = DataRead_Ex.readLoopUInt(msdata);
            }
            {
                obj.mon_lvl = Proto.proto_util.readUInt(msdata);
            }
        }
        /// <summary>
        /// Reads roughly ninety members in one pass, the longest sequence of mixed widths in this
        /// file. It mixes readInt, readUInt, readBool, readUByte and readULong scalars with
        /// readLoopInt, readLoopInt2, readLoopUInt and readLoopUInt2 lists. Any change to one
        /// call's reader type or position corrupts every member read after it, with no error at
        /// read time.
        /// </summary>
        public static void ReadSysMonsterVo(SysMonsterVo obj, MemoryStream msdata)
        {
            {
                obj.unikey = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.id = Proto.proto_util.readInt(msdata);
            }
            {
                obj.res = Proto.proto_util.readInt(msdata);
            }
            {
                // model_url and special_type are the two members read with readUByte, so each
                // holds a single unsigned byte value.
                obj.model_url = Proto.proto_util.readUByte(msdata);
            }
            {
                obj.print = Proto.proto_util.readInt(msdata);
            }
            {
                obj.weapon = Proto.proto_util.readInt(msdata);
            }
            {
                obj.is_action_replace = Proto.proto_util.readInt(msdata);
            }
            {
                obj.icon = Proto.proto_util.readInt(msdata);
            }
            {
                obj.lvl = Proto.proto_util.readInt(msdata);
            }
            {
                obj.name = Proto.proto_util.readString(msdata);
            }
            {
                obj.desc = Proto.proto_util.readString(msdata);
            }
            {
                obj.element = Proto.proto_util.readInt(msdata);
            }
            {
                obj.quality = Proto.proto_util.readInt(msdata);
            }
            {
                obj.must_kill = Proto.proto_util.readBool(msdata);
            }
            {
                obj.type = Proto.proto_util.readInt(msdata);
            }
            {
                obj.special_type = Proto.proto_util.readUByte(msdata);
            }
            {
                obj.attack_long = Proto.proto_util.readBool(msdata);
            }
            {
                obj.damage_cal = Proto.proto_util.readInt(msdata);
            }
            {
                obj.camp = Proto.proto_util.readInt(msdata);
            }
            {
                obj.sex = Proto.proto_util.readInt(msdata);
            }
            {
                obj.ai_list = DataRead_Ex.readLoopUInt2(msdata);
            }
            {
                // hp is the only 64-bit member in this record, read with readULong, while the
                // attack and defence values around it stay 32-bit signed.
                obj.hp = Proto.proto_util.readULong(msdata);
            }
            {
                obj.att_p_min = Proto.proto_util.readInt(msdata);
            }
            {
                obj.att_p_max = Proto.proto_util.readInt(msdata);
            }
            {
                obj.att_m_min = Proto.proto_util.readInt(msdata);
            }
            {
                obj.att_m_max = Proto.proto_util.readInt(msdata);
            }
            {
                obj.def_p = Proto.proto_util.readInt(msdata);
            }
            {
                obj.def_m = Proto.proto_util.readInt(msdata);
            }
            {
                obj.def_re = Proto.proto_util.readInt(msdata);
            }
            {
                obj.hit = Proto.proto_util.readInt(msdata);
            }
            {
                obj.dodge = Proto.proto_util.readInt(msdata);
            }
            {
                obj.crit = Proto.proto_util.readInt(msdata);
            }
            {
                obj.flex = Proto.proto_util.readInt(msdata);
            }
            {
                obj.hurt_re_p = Proto.proto_util.readInt(msdata);
            }
            {
                obj.hurt_re_m = Proto.proto_util.readInt(msdata);
            }
            {
                obj.hurt_p = Proto.proto_util.readInt(msdata);
            }
            {
                obj.hurt_m = Proto.proto_util.readInt(msdata);
            }
            {
                obj.hurt_final = Proto.proto_util.readInt(msdata);
            }
            {
                obj.def_fire_wall = Proto.proto_util.readInt(msdata);
            }
            {
                obj.def_thunder = Proto.proto_util.readInt(msdata);
            }
            {
                obj.def_ice_frost = Proto.proto_util.readInt(msdata);
            }
            {
                obj.hurt_add_p = Proto.proto_util.readInt(msdata);
            }
            {
                obj.hurt_add_m = Proto.proto_util.readInt(msdata);
            }
            {
                obj.hurt_re_fire_wall = Proto.proto_util.readInt(msdata);
            }
            {
                obj.hurt_re_thunder = Proto.proto_util.readInt(msdata);
            }
            {
                obj.hurt_re_ice_frost = Proto.proto_util.readInt(msdata);
            }
            {
                obj.stiff_opp = Proto.proto_util.readInt(msdata);
            }
            {
                obj.stiff_time = Proto.proto_util.readInt(msdata);
            }
            {
                // speed is a signed list via readLoopInt, which differs from the unsigned list
                // readers used for most other tables.
                obj.speed = DataRead_Ex.readLoopInt(msdata);
            }
            {
                obj.angry_speed = Proto.proto_util.readInt(msdata);
            }
            {
                obj.angry_last = Proto.proto_util.readInt(msdata);
            }
            {
                obj.active = Proto.proto_util.readBool(msdata);
            }
            {
                obj.searchLength = Proto.proto_util.readInt(msdata);
            }
            {
                obj.searchStop = Proto.proto_util.readInt(msdata);
            }
            {
                obj.attackAccuracy = Proto.proto_util.readInt(msdata);
            }
            {
                obj.attackMovePro = Proto.proto_util.readInt(msdata);
            }
            {
                obj.cruise_range = Proto.proto_util.readInt(msdata);
            }
            {
                obj.sight_range = Proto.proto_util.readInt(msdata);
            }
            {
                obj.track_range = Proto.proto_util.readInt(msdata);
            }
            {
                obj.ai = Proto.proto_util.readInt(msdata);
            }
            {
                // skill_ids, drop and the goods strings are kept as raw text. Any splitting into
                // ids is left to callers.
                obj.skill_ids = Proto.proto_util.readString(msdata);
            }
            {
                obj.unconvent_skill = Proto.proto_util.readInt(msdata);
            }
            {
                obj.drop = Proto.proto_util.readString(msdata);
            }
            {
                obj.goods_normal = Proto.proto_util.readString(msdata);
            }
            {
                obj.goods_normal_unbind = Proto.proto_util.readString(msdata);
            }
            {
                obj.sound_dead = Proto.proto_util.readInt(msdata);
            }
            {
                obj.expire = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.born_effect = Proto.proto_util.readInt(msdata);
            }
            {
                obj.born_show = Proto.proto_util.readInt(msdata);
            }
            {
                obj.shake_screen = Proto.proto_util.readString(msdata);
            }
            {
                obj.born_type = Proto.proto_util.readInt(msdata);
            }
            {
                obj.death_type = Proto.proto_util.readInt(msdata);
            }
            {
                obj.born_show_time = Proto.proto_util.readInt(msdata);
            }
            {
                obj.hp_count = Proto.proto_util.readInt(msdata);
            }
            {
                obj.hurt_resist = Proto.proto_util.readInt(msdata);
            }
            {
                obj.idle_speak = Proto.proto_util.readString(msdata);
            }
            {
                obj.fight_speak = Proto.proto_util.readString(msdata);
            }
            {
                obj.death_speak = Proto.proto_util.readString(msdata);
            }
            {
                obj.hurt_down_resist = Proto.proto_util.readInt(msdata);
            }
            {
                obj.Floating_Resist = Proto.proto_util.readInt(msdata);
            }
            {
                obj.move_ratio = Proto.proto_util.readInt(msdata);
            }
            {
                obj.buff_resist = Proto.proto_util.readString(msdata);
            }
            {
                // shield_def uses readLoopInt2, the signed two-level list reader. The boolean
                // blood_effect read right after depends on it consuming exactly its own bytes.
                obj.shield_def = DataRead_Ex.readLoopInt2(msdata);
            }
            {
                obj.blood_effect = Proto.proto_util.readBool(msdata);
            }
            {
                obj.boom = Proto.proto_util.readString(msdata);
            }
            {
                obj.model_radio = Proto.proto_util.readInt(msdata);
            }
            {
                obj.towards = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.fixed_injury = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.recover_after_battle = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.max_damaged = Proto.proto_util.readUInt(msdata);
            }
            {
                // shader closes the record with an unsigned list, leaving the stream at the next
                // record's start.
                obj.shader = DataRead_Ex.readLoopUInt(msdata);
            }
        }
        /// <summary>
        /// Reads sixteen members in fixed order. destroy and attribute use readLoopUInt2, and speed
        /// uses readLoopUInt. The bone_path string is read between height and type, so its encoded
        /// length moves the start of the remaining members.
        /// </summary>
        public static void ReadSysMount(SysMount obj, MemoryStream msdata)
        {
            {
                obj.unikey = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.id = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.name = Proto.proto_util.readString(msdata);
            }
            {
                obj.qlty = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.icon = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.goods = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.destroy = DataRead_Ex.readLoopUInt2(msdata);
            }
            {
                obj.model = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.print = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.diff = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.size = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.height = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.bone_path = Proto.proto_util.readString(msdata);
            }
            {
                obj.type = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.speed = DataRead_Ex.readLoopUInt(msdata);
            }
            {
                obj.attribute = DataRead_Ex.readLoopUInt2(msdata);
            }
        }
        /// <summary>
        /// Reads alternating single-level and two-level lists: goods (readLoopUInt), target
        /// (readLoopUInt2), goods_special (readLoopUInt), then target_special (readLoopUInt2). The
        /// goods and target lists are separate reads, and no pairing between them is enforced here.
        /// </summary>
        public static void ReadSysMountEquipVo(SysMountEquipVo obj, MemoryStream msdata)
        {
            {
                obj.unikey = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.grade = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.pos = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.name = Proto.proto_util.readString(msdata);
            }
            {
                obj.icon = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.goods = DataRead_Ex.readLoopUInt(msdata);
            }
            {
                obj.target = DataRead_Ex.readLoopUInt2(msdata);
            }
            {
                obj.goods_special = DataRead_Ex.readLoopUInt(msdata);
            }
            {
                obj.target_special = DataRead_Ex.readLoopUInt2(msdata);
            }
        }
        /// <summary>
        /// level, mount and exp are read as signed here, unlike most unsigned level fields
        /// elsewhere in this file. goods and special_goods use the signed readLoopInt2, while
        /// attribute uses the unsigned readLoopUInt2.
        /// </summary>
        public static void ReadSysMountGrow(SysMountGrow obj, MemoryStream msdata)
        {
            {
                obj.unikey = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.level = Proto.proto_util.readInt(msdata);
            }
            {
                obj.name = Proto.proto_util.readString(msdata);
            }
            {
                obj.skill = DataRead_Ex.readLoopUInt(msdata);
            }
            {
                obj.goods = DataRead_Ex.readLoopInt2(msdata);
            }
            {
                obj.special_goods = DataRead_Ex.readLoopInt2(msdata);
            }
            {
                obj.mount = Proto.proto_util.readInt(msdata);
            }
            {
                obj.exp = Proto.proto_util.readInt(msdata);
            }
            {
                // aptitude_max is a signed single-level list; its length is decided by
                // readLoopInt.
                obj.aptitude_max = DataRead_Ex.readLoopInt(msdata);
            }
            {
                obj.attribute = DataRead_Ex.readLoopUInt2(msdata);
            }
        }
        /// <summary>
        /// Reads the key, an unsigned count and an attribute list. count is a stored value and does
        /// not limit how many list entries are read.
        /// </summary>
        public static void ReadSysMountSuitVo(SysMountSuitVo obj, MemoryStream msdata)
        {
            {
                obj.unikey = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.count = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.attribute = DataRead_Ex.readLoopUInt2(msdata);
            }
        }
        /// <summary>
        /// Reads prize as a two-level list, then title_id and angle as single-level lists, with
        /// unsigned scalars between them. resource_id is read last.
        /// </summary>
        public static void ReadSysMysteriousPlace(SysMysteriousPlace obj, MemoryStream msdata)
        {
            {
                obj.unikey = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.id = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.model = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.prize = DataRead_Ex.readLoopUInt2(msdata);
            }
            {
                obj.title_id = DataRead_Ex.readLoopUInt(msdata);
            }
            {
                obj.getnew = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.angle = DataRead_Ex.readLoopUInt(msdata);
            }
            {
                obj.resource_id = Proto.proto_util.readUInt(msdata);
            }
        }
        /// <summary>
        /// Reads twenty-three members mixing signed and unsigned ints, booleans, a byte, strings
        /// and two lists. npcId is signed while mapid is unsigned, so cross-checks against map
        /// records may need a cast. model_url again uses readUByte.
        /// </summary>
        public static void ReadSysNpcVo(SysNpcVo obj, MemoryStream msdata)
        {
            {
                obj.unikey = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.name = Proto.proto_util.readString(msdata);
            }
            {
                obj.npcId = Proto.proto_util.readInt(msdata);
            }
            {
                obj.mapid = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.halfImgAtlas = Proto.proto_util.readInt(msdata);
            }
            {
                obj.halfImgSprite = Proto.proto_util.readString(msdata);
            }
            {
                obj.model = Proto.proto_util.readInt(msdata);
            }
            {
                obj.print = Proto.proto_util.readInt(msdata);
            }
            {
                obj.is_job = Proto.proto_util.readBool(msdata);
            }
            {
                obj.model_url = Proto.proto_util.readUByte(msdata);
            }
            {
                // change is a signed list from readLoopInt; it sits between two scalars, so a
                // wrong reader here would misplace towards.
                obj.change = DataRead_Ex.readLoopInt(msdata);
            }
            {
                obj.towards = Proto.proto_util.readInt(msdata);
            }
            {
                obj.function_show = Proto.proto_util.readBool(msdata);
            }
            {
                obj.function = Proto.proto_util.readString(msdata);
            }
            {
                obj.enter_num = Proto.proto_util.readInt(msdata);
            }
            {
                obj.title = Proto.proto_util.readInt(msdata);
            }
			{
				obj.model_ratio = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.map_show = Proto.proto_util.readBool(msdata);
            }
            {
                obj.fixspeak = Proto.proto_util.readString(msdata);
            }
            {
                obj.function_name = Proto.proto_util.readString(msdata);
            }
            {
                obj.function_icon = Proto.proto_util.readString(msdata);
            }
            {
                obj.show_name = Proto.proto_util.readUInt(msdata);
            }
            {
                // npc_voice is the final member, read with readLoopUInt2.
                obj.npc_voice = DataRead_Ex.readLoopUInt2(msdata);
            }
        }
        /// <summary>
        /// Reads the key and lvl, then exp as a 64-bit unsigned value. Next comes prize via
        /// readLoopUInt3, the only call to that reader in this file, followed by map as a signed
        /// value and display as a two-level list.
        /// </summary>
        public static void ReadSysOffHookVo(SysOffHookVo obj, MemoryStream msdata)
        {
            {
                obj.unikey = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.lvl = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.exp = Proto.proto_util.readULong(msdata);
            }
            {
                // readLoopUInt3 appears only here in this file. Its nesting and element layout are
                // defined by DataRead_Ex.
                obj.prize = DataRead_Ex.readLoopUInt3(msdata);
            }
            {
                obj.map = Proto.proto_util.readInt(msdata);
            }
            {
                obj.display = DataRead_Ex.readLoopUInt2(msdata);
            }
        }
        /// <summary>
        /// Reads four signed scalars after the key, then goods with readLoopUInt2. qinmi is stored
        /// as a signed value without range checks.
        /// </summary>
        public static void ReadSysPartnerSkillVo(SysPartnerSkillVo obj, MemoryStream msdata)
        {
            {
                obj.unikey = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.id = Proto.proto_util.readInt(msdata);
            }
            {
                obj.type = Proto.proto_util.readInt(msdata);
            }
            {
                obj.skill = Proto.proto_util.readInt(msdata);
            }
            {
                obj.qinmi = Proto.proto_util.readInt(msdata);
            }
            {
                obj.goods = DataRead_Ex.readLoopUInt2(msdata);
            }
        }
        /// <summary>
        /// Reads nine members after the key, all signed ints apart from the name string. money,
        /// diamond and the bonus values are stored as read, and no currency conversion or bonus
        /// arithmetic happens here.
        /// </summary>
        public static void ReadSysPay(SysPay obj, MemoryStream msdata)
        {
            {
                obj.unikey = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.type = Proto.proto_util.readInt(msdata);
            }
            {
                obj.name = Proto.proto_util.readString(msdata);
            }
            {
                obj.money = Proto.proto_util.readInt(msdata);
            }
            {
                obj.diamond = Proto.proto_util.readInt(msdata);
            }
            {
                obj.icon = Proto.proto_util.readInt(msdata);
            }
            {
                obj.hot = Proto.proto_util.readInt(msdata);
            }
            {
                obj.doublebonus = Proto.proto_util.readInt(msdata);
            }
            {
                obj.bonus = Proto.proto_util.readInt(msdata);
            }
            {
                obj.pay_mode = Proto.proto_util.readInt(msdata);
            }
        }
        /// <summary>
        /// Reads the key, level and star_att as unsigned values, then an attribute list with
        /// readLoopUInt2.
        /// </summary>
        public static void ReadSysPetAtt(SysPetAtt obj, MemoryStream msdata)
        {
            {
                obj.unikey = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.level = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.star_att = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.attribute = DataRead_Ex.readLoopUInt2(msdata);
            }
        }
        /// <summary>
        /// Reads consume and skill as single-level unsigned lists and attribute as a two-level
        /// list. consume comes first, so it must be read in the same position the writer used.
        /// </summary>
        public static void ReadSysPetAwaken(SysPetAwaken obj, MemoryStream msdata)
        {
            {
                obj.unikey = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.id = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.level = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.consume = DataRead_Ex.readLoopUInt(msdata);
            }
            {
                obj.skill = DataRead_Ex.readLoopUInt(msdata);
            }
            {
                obj.attribute = DataRead_Ex.readLoopUInt2(msdata);
            }
        }
        /// <summary>
        /// Reads twenty-three members. fly, height, kind and recycle are signed, while the other
        /// scalars are unsigned. The star list is two-level. Both skill lists are single-level,
        /// with skill2 read before skill in the stream.
        /// </summary>
        public static void ReadSysPetBase(SysPetBase obj, MemoryStream msdata)
        {
            {
                obj.unikey = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.id = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.name = Proto.proto_util.readString(msdata);
            }
            {
                obj.fly = Proto.proto_util.readInt(msdata);
            }
            {
                obj.head_icon = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.model = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.print = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.model_radio = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.height = Proto.proto_util.readInt(msdata);
            }
            {
                obj.star = DataRead_Ex.readLoopUInt2(msdata);
            }
            {
                obj.star_max = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.awaken_max = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.lvl_max = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.kind = Proto.proto_util.readInt(msdata);
            }
            {
                obj.recycle = Proto.proto_util.readInt(msdata);
            }
            {
                obj.att_type = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.type = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.quality = Proto.proto_util.readUInt(msdata);
            }
            {
                // skill2 precedes skill in the data; swapping these two calls would exchange their
                // contents silently, since both use the same reader.
                obj.skill2 = DataRead_Ex.readLoopUInt(msdata);
            }
            {
                obj.skill = DataRead_Ex.readLoopUInt(msdata);
            }
            {
                obj.doc = Proto.proto_util.readString(msdata);
            }
            {
                obj.exchange = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.attribute = DataRead_Ex.readLoopUInt2(msdata);
            }
        }
        /// <summary>
        /// Reads the key, level, a 64-bit exp via readULong, and apt_limit. With only four members,
        /// it shares the wide experience type with the off-hook record.
        /// </summary>
        public static void ReadSysPetLevel(SysPetLevel obj, MemoryStream msdata)
        {
            {
                obj.unikey = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.level = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.exp = Proto.proto_util.readULong(msdata);
            }
            {
                obj.apt_limit = Proto.proto_util.readUInt(msdata);
            }
        }
        /// <summary>
        /// Reads five unsigned scalars, then an attribute list. gold and star are read in that
        /// order.
        /// </summary>
        public static void ReadSysPetLevelValue(SysPetLevelValue obj, MemoryStream msdata)
        {
            {
                obj.unikey = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.id = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.level = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.gold = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.star = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.attribute = DataRead_Ex.readLoopUInt2(msdata);
            }
        }
        /// <summary>
        /// Reads two strings, icon then name, after level. Here icon is text, unlike the numeric
        /// icon members in other records, so it needs readString.
        /// </summary>
        public static void ReadSysPetMagicSkill(SysPetMagicSkill obj, MemoryStream msdata)
        {
            {
                obj.unikey = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.level = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.icon = Proto.proto_util.readString(msdata);
            }
            {
                obj.name = Proto.proto_util.readString(msdata);
            }
            {
                obj.buff = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.item = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.exp = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.attribute = DataRead_Ex.readLoopUInt2(msdata);
            }
        }
        /// <summary>
        /// Reads the key and id, then apt_radio and vip_lock_cost as two-level lists with the
        /// cooldown scalars between them. It ends with pet_num, att and increase as unsigned
        /// values, leaving the stream after the last one.
        /// </summary>
        public static void ReadSysPetOther(SysPetOther obj, MemoryStream msdata)
        {
            {
                obj.unikey = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.id = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.apt_radio = DataRead_Ex.readLoopUInt2(msdata);
            }
            {
                obj.rebirth_cd = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.rename_cd = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.vip_lock_cost = DataRead_Ex.readLoopUInt2(msdata);
            }
            {
                obj.pet_num = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.att = Proto.proto_util.readUInt(msdata);
            }
            {
                obj.increase = Proto.proto_util.readUInt(msdata);
            }
        }
    }
}
