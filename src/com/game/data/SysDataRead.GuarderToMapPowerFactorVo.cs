/*
 * Fills game configuration record objects from a binary MemoryStream, with one static method per
 * record type that assigns the object's fields in a fixed sequence. Every method begins with a
 * readUInt into unikey and then reads the rest of its record. Single scalars and strings are read
 * through proto_util, and repeated fields through DataRead_Ex. The methods keep no state of their
 * own; the only thing carried from one call to the next is the stream position, which each read
 * moves forward, so a caller reading several records from one stream relies on each method
 * consuming exactly its own record. Objects are filled in place and nothing is returned, so obj
 * must already be an instance, otherwise the first assignment throws NullReferenceException.
 */
using System.IO;
using Proto;

namespace com.game.data
{
	public partial class SysDataRead
	{
		/// <summary>
		/// Reads five scalars, then three DataRead_Ex repeated fields, then a lone readUInt for
		/// item, then one more repeated field. Because item sits between size and attribute in the
		/// sequence, moving that line would make attribute start at the wrong place in the stream.
		/// </summary>
		public static void ReadSysGuarder(SysGuarder obj, MemoryStream msdata)
		{
			// unikey is the first read in every method here, so each record's layout opens with
			// this unsigned value before any type-specific field.
			obj.unikey = proto_util.readUInt(msdata);
			obj.id = proto_util.readUInt(msdata);
			obj.type = proto_util.readUInt(msdata);
			obj.name = proto_util.readString(msdata);
			obj.resource = proto_util.readUInt(msdata);
			// grow_attribute uses the 3 variant of the loop reader while attribute further down
			// uses the 2 variant; each field must use the variant that matches its layout, because
			// the loop reader determines how much of the stream that field takes.
			obj.grow_attribute = DataRead_Ex.readLoopUInt3(msdata);
			obj.skill = DataRead_Ex.readLoopUInt(msdata);
			obj.map_type = DataRead_Ex.readLoopUInt(msdata);
			obj.size = DataRead_Ex.readLoopUInt(msdata);
			obj.item = proto_util.readUInt(msdata);
			obj.attribute = DataRead_Ex.readLoopUInt2(msdata);
		}

		/// <summary>
		/// Four unsigned scalar reads and nothing else, with level and exp taken as unsigned
		/// values.
		/// </summary>
		public static void ReadSysGuarderExp(SysGuarderExp obj, MemoryStream msdata)
		{
			obj.unikey = proto_util.readUInt(msdata);
			obj.id = proto_util.readUInt(msdata);
			obj.level = proto_util.readUInt(msdata);
			obj.exp = proto_util.readUInt(msdata);
		}

		/// <summary>
		/// ID and lvl are read with readInt while their neighbours type, vip and day use readUInt;
		/// the signed or unsigned choice is fixed per field and must match the stream, since the
		/// other reader can yield a different value from the same data.
		/// </summary>
		public static void ReadSysGuideLimitVo(SysGuideLimitVo obj, MemoryStream msdata)
		{
			obj.unikey = proto_util.readUInt(msdata);
			obj.ID = proto_util.readInt(msdata);
			obj.type = proto_util.readUInt(msdata);
			obj.lvl = proto_util.readInt(msdata);
			obj.vip = proto_util.readUInt(msdata);
			obj.day = proto_util.readUInt(msdata);
			obj.taskid = proto_util.readUInt(msdata);
			obj.start_npc = proto_util.readUInt(msdata);
			// guide is the only repeated field in this record and uses the signed pair-style loop
			// reader, unlike the unsigned loops used by most other records in this class.
			obj.guide = DataRead_Ex.readLoopInt2(msdata);
			obj.name = proto_util.readString(msdata);
			obj.rules = proto_util.readString(msdata);
			obj.show_icon = proto_util.readString(msdata);
			obj.jump_id = proto_util.readUInt(msdata);
			// rules2 is read last, after jump_id, rather than next to rules; a new field has to be
			// added at the point where the stream actually holds it, or every later read shifts.
			obj.rules2 = proto_util.readString(msdata);
		}

		/// <summary>
		/// Three reads: the key, a signed guide_type and a string guide_to.
		/// </summary>
		public static void ReadSysGuideProduct(SysGuideProduct obj, MemoryStream msdata)
		{
			obj.unikey = proto_util.readUInt(msdata);
			obj.guide_type = proto_util.readInt(msdata);
			obj.guide_to = proto_util.readString(msdata);
		}

		/// <summary>
		/// Reads three signed integers and three strings, and the signed and string reads alternate
		/// in a fixed order that must not be rearranged.
		/// </summary>
		public static void ReadSysGuideVo(SysGuideVo obj, MemoryStream msdata)
		{
			obj.unikey = proto_util.readUInt(msdata);
			obj.guideID = proto_util.readInt(msdata);
			obj.trigger_type = proto_util.readInt(msdata);
			obj.condition = proto_util.readString(msdata);
			obj.guide_type = proto_util.readInt(msdata);
			obj.guide_describe = proto_util.readString(msdata);
			obj.talk = proto_util.readString(msdata);
		}

		public static void ReadSysGuildActivityRewardVo(SysGuildActivityRewardVo obj, MemoryStream msdata)
		{
			obj.unikey = proto_util.readUInt(msdata);
			obj.id = proto_util.readInt(msdata);
			obj.goods = DataRead_Ex.readLoopUInt2(msdata);
		}

		/// <summary>
		/// award_condition and award_show are single unsigned values, while score, rotation,
		/// server_day and item are each read as repeated unsigned fields, so these two kinds of
		/// field are not interchangeable.
		/// </summary>
		public static void ReadSysGuildAuction(SysGuildAuction obj, MemoryStream msdata)
		{
			obj.unikey = proto_util.readUInt(msdata);
			obj.id = proto_util.readUInt(msdata);
			obj.type = proto_util.readUInt(msdata);
			obj.award_condition = proto_util.readUInt(msdata);
			obj.score = DataRead_Ex.readLoopUInt(msdata);
			obj.rotation = DataRead_Ex.readLoopUInt(msdata);
			obj.server_day = DataRead_Ex.readLoopUInt(msdata);
			obj.award_show = proto_util.readUInt(msdata);
			obj.item = DataRead_Ex.readLoopUInt(msdata);
		}

		/// <summary>
		/// Mixes signed and unsigned scalar reads field by field, with one string (describe)
		/// between discount and reward.
		/// </summary>
		public static void ReadSysGuildLevelVo(SysGuildLevelVo obj, MemoryStream msdata)
		{
			obj.unikey = proto_util.readUInt(msdata);
			obj.level = proto_util.readInt(msdata);
			obj.need_fund = proto_util.readInt(msdata);
			obj.need_gold = proto_util.readInt(msdata);
			// max_member is the only field in this record read with readUShort; if its reader did
			// not match the data, max_kinght and every field after it would be read from shifted
			// positions.
			obj.max_member = proto_util.readUShort(msdata);
			obj.max_kinght = proto_util.readInt(msdata);
			obj.consume_fund = proto_util.readUInt(msdata);
			obj.exp = proto_util.readInt(msdata);
			obj.discount = proto_util.readUInt(msdata);
			obj.describe = proto_util.readString(msdata);
			obj.reward = proto_util.readUInt(msdata);
			obj.time = proto_util.readUInt(msdata);
		}

		/// <summary>
		/// Signed id, number and activity are interleaved with three strings; the order name, icon,
		/// then activity, then desc must be kept.
		/// </summary>
		public static void ReadSysGuildListVo(SysGuildListVo obj, MemoryStream msdata)
		{
			obj.unikey = proto_util.readUInt(msdata);
			obj.id = proto_util.readInt(msdata);
			obj.number = proto_util.readInt(msdata);
			obj.name = proto_util.readString(msdata);
			obj.icon = proto_util.readString(msdata);
			obj.activity = proto_util.readInt(msdata);
			obj.desc = proto_util.readString(msdata);
		}

		/// <summary>
		/// After the key, four signed integers and no strings or repeated fields.
		/// </summary>
		public static void ReadSysGuildPosition(SysGuildPosition obj, MemoryStream msdata)
		{
			obj.unikey = proto_util.readUInt(msdata);
			obj.type = proto_util.readInt(msdata);
			obj.personal = proto_util.readInt(msdata);
			obj.family = proto_util.readInt(msdata);
			obj.reward = proto_util.readInt(msdata);
		}

		/// <summary>
		/// A flat record of five unsigned values with no strings or repeated fields.
		/// </summary>
		public static void ReadSysGuildRedPacketVo(SysGuildRedPacketVo obj, MemoryStream msdata)
		{
			obj.unikey = proto_util.readUInt(msdata);
			obj.id = proto_util.readUInt(msdata);
			obj.type = proto_util.readUInt(msdata);
			obj.recharge_limit = proto_util.readUInt(msdata);
			obj.red_limit = proto_util.readUInt(msdata);
		}

		/// <summary>
		/// Six unsigned reads; reward, num_reward, reward_1 and reward_2 are separate scalars, not
		/// one repeated field.
		/// </summary>
		public static void ReadSysGuildRobberVo(SysGuildRobberVo obj, MemoryStream msdata)
		{
			obj.unikey = proto_util.readUInt(msdata);
			obj.id = proto_util.readUInt(msdata);
			obj.reward = proto_util.readUInt(msdata);
			obj.num_reward = proto_util.readUInt(msdata);
			obj.reward_1 = proto_util.readUInt(msdata);
			obj.reward_2 = proto_util.readUInt(msdata);
		}

		/// <summary>
		/// Mixes byte-sized reads (type, authority, cost_type, target, tag, color) with readUInt,
		/// readString and four DataRead_Ex loops, so this record has the most varied reader widths
		/// in the class.
		/// </summary>
		public static void ReadSysGuildShopVo(SysGuildShopVo obj, MemoryStream msdata)
		{
			obj.unikey = proto_util.readUInt(msdata);
			obj.id = proto_util.readUInt(msdata);
			obj.name = proto_util.readString(msdata);
			obj.desc = proto_util.readString(msdata);
			obj.type = proto_util.readUByte(msdata);
			obj.authority = proto_util.readUByte(msdata);
			obj.cost_type = proto_util.readUByte(msdata);
			obj.cost = proto_util.readUInt(msdata);
			obj.target = proto_util.readUByte(msdata);
			// limit is the only field in this class read with the byte loop reader; it sits
			// between the byte target and the UInt3 reward loop.
			obj.limit = DataRead_Ex.readLoopByte(msdata);
			obj.reward = DataRead_Ex.readLoopUInt3(msdata);
			obj.red_packet = DataRead_Ex.readLoopUInt2(msdata);
			obj.buff = DataRead_Ex.readLoopUInt2(msdata);
			obj.tag = proto_util.readUByte(msdata);
			obj.icon = proto_util.readUInt(msdata);
			obj.color = proto_util.readUByte(msdata);
		}

		/// <summary>
		/// drop here is a repeated unsigned field, whereas the two records that follow store drop
		/// as a single unsigned value.
		/// </summary>
		public static void ReadSysGuildwarPointReward(SysGuildwarPointReward obj, MemoryStream msdata)
		{
			obj.unikey = proto_util.readUInt(msdata);
			obj.id = proto_util.readUInt(msdata);
			obj.drop = DataRead_Ex.readLoopUInt(msdata);
		}

		/// <summary>
		/// Keyed by turn and rank rather than id, with one unsigned drop value.
		/// </summary>
		public static void ReadSysGuildwarReward(SysGuildwarReward obj, MemoryStream msdata)
		{
			obj.unikey = proto_util.readUInt(msdata);
			obj.turn = proto_util.readUInt(msdata);
			obj.rank = proto_util.readUInt(msdata);
			obj.drop = proto_util.readUInt(msdata);
		}

		public static void ReadSysGuildwarRewardPerson(SysGuildwarRewardPerson obj, MemoryStream msdata)
		{
			obj.unikey = proto_util.readUInt(msdata);
			obj.id = proto_util.readUInt(msdata);
			obj.drop = proto_util.readUInt(msdata);
		}

		/// <summary>
		/// need is read as a repeated field between the scalar type and the string desc; spec and
		/// order close the record as signed values.
		/// </summary>
		public static void ReadSysHeadVo(SysHeadVo obj, MemoryStream msdata)
		{
			obj.unikey = proto_util.readUInt(msdata);
			obj.id = proto_util.readUInt(msdata);
			obj.print = proto_util.readUInt(msdata);
			obj.type = proto_util.readUInt(msdata);
			obj.need = DataRead_Ex.readLoopUInt(msdata);
			obj.desc = proto_util.readString(msdata);
			obj.spec = proto_util.readInt(msdata);
			obj.order = proto_util.readInt(msdata);
		}

		/// <summary>
		/// id and type are signed while act_id right after them is unsigned; num1, time, num2 and
		/// act_icon are all signed.
		/// </summary>
		public static void ReadSysHelper(SysHelper obj, MemoryStream msdata)
		{
			obj.unikey = proto_util.readUInt(msdata);
			obj.id = proto_util.readInt(msdata);
			obj.type = proto_util.readInt(msdata);
			obj.act_id = proto_util.readUInt(msdata);
			obj.name = proto_util.readString(msdata);
			obj.desc = proto_util.readString(msdata);
			obj.num1 = proto_util.readInt(msdata);
			obj.time = proto_util.readInt(msdata);
			obj.num2 = proto_util.readInt(msdata);
			obj.act_icon = proto_util.readInt(msdata);
		}

		/// <summary>
		/// Six scalar fields are followed by a long run of repeated fields interrupted by the
		/// scalars title1, model1_type and model_height1, so the positions of those scalars inside
		/// the run matter.
		/// </summary>
		public static void ReadSysInitialCharge(SysInitialCharge obj, MemoryStream msdata)
		{
			obj.unikey = proto_util.readUInt(msdata);
			obj.id = proto_util.readInt(msdata);
			obj.type = proto_util.readInt(msdata);
			obj.day = proto_util.readInt(msdata);
			obj.title = proto_util.readInt(msdata);
			obj.goods = DataRead_Ex.readLoopUInt(msdata);
			obj.title1 = proto_util.readInt(msdata);
			obj.model1_type = proto_util.readInt(msdata);
			obj.model1_id = DataRead_Ex.readLoopUInt2(msdata);
			obj.model1_ratio = DataRead_Ex.readLoopUInt(msdata);
			obj.show_angle1 = DataRead_Ex.readLoopUInt(msdata);
			// mode_offset is read with the signed readLoopInt2, unlike the unsigned loops around
			// it, so offsets in this field can be negative.
			obj.mode_offset = DataRead_Ex.readLoopInt2(msdata);
			obj.model_height1 = proto_util.readUInt(msdata);
			obj.show_icon = DataRead_Ex.readLoopString(msdata);
		}

		/// <summary>
		/// att, att_sum and relationship are read as strings, with the signed intimate value
		/// between att_sum and relationship.
		/// </summary>
		public static void ReadSysIntimateTargetVo(SysIntimateTargetVo obj, MemoryStream msdata)
		{
			obj.unikey = proto_util.readUInt(msdata);
			obj.id = proto_util.readInt(msdata);
			obj.att = proto_util.readString(msdata);
			obj.att_sum = proto_util.readString(msdata);
			obj.intimate = proto_util.readInt(msdata);
			obj.relationship = proto_util.readString(msdata);
		}

		/// <summary>
		/// reward is a pair-style repeated field and condition a plain repeated field; they are
		/// read in that order before the closing desc string.
		/// </summary>
		public static void ReadSysInviteCodeReward(SysInviteCodeReward obj, MemoryStream msdata)
		{
			obj.unikey = proto_util.readUInt(msdata);
			obj.id = proto_util.readUInt(msdata);
			obj.type = proto_util.readUInt(msdata);
			obj.reward = DataRead_Ex.readLoopUInt2(msdata);
			obj.condition = DataRead_Ex.readLoopUInt(msdata);
			obj.desc = proto_util.readString(msdata);
		}

		/// <summary>
		/// show uses the 3 variant of the loop reader after the tips string.
		/// </summary>
		public static void ReadSysItemTips(SysItemTips obj, MemoryStream msdata)
		{
			obj.unikey = proto_util.readUInt(msdata);
			obj.id = proto_util.readUInt(msdata);
			obj.tips = proto_util.readString(msdata);
			obj.show = DataRead_Ex.readLoopUInt3(msdata);
		}

		/// <summary>
		/// The longest record here, 47 reads straight through with no branching; one misplaced or
		/// wrongly typed read would corrupt every field after it in this record and the start of
		/// whatever is read next from the stream.
		/// </summary>
		public static void ReadSysItemVo(SysItemVo obj, MemoryStream msdata)
		{
			obj.unikey = proto_util.readUInt(msdata);
			obj.id = proto_util.readInt(msdata);
			obj.name = proto_util.readString(msdata);
			obj.desc = proto_util.readString(msdata);
			obj.icon = proto_util.readInt(msdata);
			obj.big_icon = proto_util.readString(msdata);
			obj.right_icon = proto_util.readString(msdata);
			obj.down_icon = proto_util.readInt(msdata);
			obj.use_tips = proto_util.readString(msdata);
			obj.source = proto_util.readString(msdata);
			obj.type = proto_util.readInt(msdata);
			obj.subtype = proto_util.readInt(msdata);
			obj.color = proto_util.readInt(msdata);
			obj.lvl = proto_util.readInt(msdata);
			obj.vip = proto_util.readInt(msdata);
			obj.need_goods = proto_util.readString(msdata);
			// can_use is the first of several readBool flags spread through the record (can_sell,
			// sell_prompt, can_drop, destruct_prompt, can_market, mind_use, filter), each at a
			// fixed point in the sequence.
			obj.can_use = proto_util.readBool(msdata);
			obj.direction = proto_util.readInt(msdata);
			obj.type_tips = proto_util.readString(msdata);
			obj.job = proto_util.readInt(msdata);
			obj.max_stack = proto_util.readInt(msdata);
			obj.price = proto_util.readInt(msdata);
			obj.can_sell = proto_util.readBool(msdata);
			obj.sell_prompt = proto_util.readBool(msdata);
			obj.can_drop = proto_util.readBool(msdata);
			obj.destruct_prompt = proto_util.readBool(msdata);
			obj.time_type = proto_util.readInt(msdata);
			obj.time = proto_util.readInt(msdata);
			obj.value = proto_util.readString(msdata);
			obj.attr = proto_util.readString(msdata);
			obj.goods_price = proto_util.readInt(msdata);
			obj.cost = proto_util.readInt(msdata);
			obj.display = proto_util.readString(msdata);
			obj.formula = proto_util.readString(msdata);
			obj.other = proto_util.readString(msdata);
			obj.show = proto_util.readString(msdata);
			// min_price, can_warehouse and warehouse_point are read unsigned, whereas feed_exp
			// immediately after them is signed.
			obj.min_price = proto_util.readUInt(msdata);
			obj.can_warehouse = proto_util.readUInt(msdata);
			obj.warehouse_point = proto_util.readUInt(msdata);
			obj.feed_exp = proto_util.readInt(msdata);
			obj.can_market = proto_util.readBool(msdata);
			// auction_type is the only repeated field in this record and the only call to
			// DataRead_Ex in this method.
			obj.auction_type = DataRead_Ex.readLoopInt(msdata);
			obj.max_use = proto_util.readUInt(msdata);
			obj.mind_use = proto_util.readBool(msdata);
			obj.filter = proto_util.readBool(msdata);
			obj.show_num = proto_util.readUInt(msdata);
			obj.frame_eff = proto_util.readString(msdata);
		}

		/// <summary>
		/// Six unsigned scalars and two strings come first; everything after name is a repeated
		/// field, read through UInt, String and UInt2 loop variants in a fixed order.
		/// </summary>
		public static void ReadSysJob(SysJob obj, MemoryStream msdata)
		{
			obj.unikey = proto_util.readUInt(msdata);
			obj.job = proto_util.readUInt(msdata);
			obj.lvl = proto_util.readUInt(msdata);
			obj.role_lvl = proto_util.readUInt(msdata);
			obj.blood = proto_util.readUInt(msdata);
			obj.task_id = proto_util.readUInt(msdata);
			obj.anniu_desc = proto_util.readString(msdata);
			obj.name = proto_util.readString(msdata);
			obj.model = DataRead_Ex.readLoopUInt(msdata);
			obj.head = DataRead_Ex.readLoopUInt(msdata);
			obj.Hairstyle = DataRead_Ex.readLoopUInt(msdata);
			obj.Haircolor = DataRead_Ex.readLoopUInt(msdata);
			obj.Face = DataRead_Ex.readLoopUInt(msdata);
			obj.weapon = DataRead_Ex.readLoopUInt(msdata);
			// string1 and string2 are repeated string fields, not single strings, and are read
			// back to back before task.
			obj.string1 = DataRead_Ex.readLoopString(msdata);
			obj.string2 = DataRead_Ex.readLoopString(msdata);
			obj.task = DataRead_Ex.readLoopUInt2(msdata);
			obj.skill_show = DataRead_Ex.readLoopUInt(msdata);
			obj.movie = DataRead_Ex.readLoopUInt(msdata);
			obj.icon = DataRead_Ex.readLoopString(msdata);
			obj.desc = DataRead_Ex.readLoopString(msdata);
			obj.attribute = DataRead_Ex.readLoopUInt2(msdata);
		}

		/// <summary>
		/// Has no id field; after unikey only the signed ratio is read.
		/// </summary>
		public static void ReadSysJobDamageRatioVo(SysJobDamageRatioVo obj, MemoryStream msdata)
		{
			obj.unikey = proto_util.readUInt(msdata);
			obj.ratio = proto_util.readInt(msdata);
		}

		/// <summary>
		/// mon_id is a repeated unsigned field, followed by a single goods_name string.
		/// </summary>
		public static void ReadSysKillerCollectionVo(SysKillerCollectionVo obj, MemoryStream msdata)
		{
			obj.unikey = proto_util.readUInt(msdata);
			obj.id = proto_util.readUInt(msdata);
			obj.mon_id = DataRead_Ex.readLoopUInt(msdata);
			obj.goods_name = proto_util.readString(msdata);
		}

		/// <summary>
		/// task, task_reward and worship_reward are repeated fields, while challenge_reward,
		/// final_reward and title are single unsigned values between and after them.
		/// </summary>
		public static void ReadSysKing(SysKing obj, MemoryStream msdata)
		{
			obj.unikey = proto_util.readUInt(msdata);
			obj.id = proto_util.readUInt(msdata);
			obj.name = proto_util.readString(msdata);
			obj.icon = proto_util.readString(msdata);
			obj.task = DataRead_Ex.readLoopUInt(msdata);
			obj.task_reward = DataRead_Ex.readLoopUInt(msdata);
			obj.challenge_reward = proto_util.readUInt(msdata);
			obj.final_reward = proto_util.readUInt(msdata);
			obj.worship_reward = DataRead_Ex.readLoopUInt(msdata);
			obj.title = proto_util.readUInt(msdata);
		}

		/// <summary>
		/// condition is a repeated unsigned field at the end of the record.
		/// </summary>
		public static void ReadSysKingTask(SysKingTask obj, MemoryStream msdata)
		{
			obj.unikey = proto_util.readUInt(msdata);
			obj.id = proto_util.readUInt(msdata);
			obj.desc = proto_util.readString(msdata);
			obj.type = proto_util.readUInt(msdata);
			obj.condition = DataRead_Ex.readLoopUInt(msdata);
		}

		/// <summary>
		/// type and rank are signed, condition is a repeated field, and the rest alternates
		/// unsigned values and strings up to ranking_list.
		/// </summary>
		public static void ReadSysListActivityVo(SysListActivityVo obj, MemoryStream msdata)
		{
			obj.unikey = proto_util.readUInt(msdata);
			obj.type = proto_util.readInt(msdata);
			obj.rank = proto_util.readInt(msdata);
			obj.condition = DataRead_Ex.readLoopUInt(msdata);
			obj.name = proto_util.readString(msdata);
			obj.reward = proto_util.readUInt(msdata);
			obj.desc = proto_util.readString(msdata);
			obj.guide = proto_util.readUInt(msdata);
			obj.tab = proto_util.readString(msdata);
			obj.day = proto_util.readUInt(msdata);
			obj.ranking_list = proto_util.readUInt(msdata);
		}

		/// <summary>
		/// No id field; two unsigned icon values, one string and a pair-style repeated reward.
		/// </summary>
		public static void ReadSysLivenessVo(SysLivenessVo obj, MemoryStream msdata)
		{
			obj.unikey = proto_util.readUInt(msdata);
			obj.icon = proto_util.readUInt(msdata);
			obj.icon1 = proto_util.readUInt(msdata);
			obj.back = proto_util.readString(msdata);
			obj.reward = DataRead_Ex.readLoopUInt2(msdata);
		}

		/// <summary>
		/// model is a repeated field while model_type after it is a single unsigned value.
		/// </summary>
		public static void ReadSysLoginGiftVo(SysLoginGiftVo obj, MemoryStream msdata)
		{
			obj.unikey = proto_util.readUInt(msdata);
			obj.id = proto_util.readUInt(msdata);
			obj.reward = DataRead_Ex.readLoopUInt2(msdata);
			obj.model = DataRead_Ex.readLoopUInt(msdata);
			obj.model_type = proto_util.readUInt(msdata);
		}

		/// <summary>
		/// Every field after unikey is signed, including the two repeated fields goods and add.
		/// </summary>
		public static void ReadSysLoveBelief(SysLoveBelief obj, MemoryStream msdata)
		{
			obj.unikey = proto_util.readUInt(msdata);
			obj.lvl = proto_util.readInt(msdata);
			obj.goods = DataRead_Ex.readLoopInt(msdata);
			obj.believe = proto_util.readInt(msdata);
			obj.add = DataRead_Ex.readLoopInt2(msdata);
		}

		/// <summary>
		/// Two signed values, lvl and lvl_add, after the key.
		/// </summary>
		public static void ReadSysLoveBeliefLvl(SysLoveBeliefLvl obj, MemoryStream msdata)
		{
			obj.unikey = proto_util.readUInt(msdata);
			obj.lvl = proto_util.readInt(msdata);
			obj.lvl_add = proto_util.readInt(msdata);
		}

		/// <summary>
		/// diam is the only repeated field and comes before the closing single goods value.
		/// </summary>
		public static void ReadSysLoveBoxVo(SysLoveBoxVo obj, MemoryStream msdata)
		{
			obj.unikey = proto_util.readUInt(msdata);
			obj.id = proto_util.readUInt(msdata);
			obj.condition = proto_util.readUInt(msdata);
			obj.time = proto_util.readUInt(msdata);
			obj.diam = DataRead_Ex.readLoopUInt(msdata);
			obj.goods = proto_util.readUInt(msdata);
		}

		/// <summary>
		/// Four signed values, then a name string and an unsigned icon.
		/// </summary>
		public static void ReadSysLoveChoic(SysLoveChoic obj, MemoryStream msdata)
		{
			obj.unikey = proto_util.readUInt(msdata);
			obj.id = proto_util.readInt(msdata);
			obj.monetype = proto_util.readInt(msdata);
			obj.diam = proto_util.readInt(msdata);
			obj.reward = proto_util.readInt(msdata);
			obj.name = proto_util.readString(msdata);
			obj.icon = proto_util.readUInt(msdata);
		}

		/// <summary>
		/// rank is read through readUByte, the single narrow field before the pair-style reward
		/// loop.
		/// </summary>
		public static void ReadSysLoveFightRankVo(SysLoveFightRankVo obj, MemoryStream msdata)
		{
			obj.unikey = proto_util.readUInt(msdata);
			obj.rank = proto_util.readUByte(msdata);
			obj.reward = DataRead_Ex.readLoopUInt2(msdata);
		}

		/// <summary>
		/// id is read with readUByte here, unlike the 4-byte reads used for id in most other
		/// records in this class.
		/// </summary>
		public static void ReadSysLoveFightRewardVo(SysLoveFightRewardVo obj, MemoryStream msdata)
		{
			obj.unikey = proto_util.readUInt(msdata);
			obj.id = proto_util.readUByte(msdata);
			obj.point = proto_util.readUInt(msdata);
			obj.reward = DataRead_Ex.readLoopUInt2(msdata);
		}

		/// <summary>
		/// Flat record of four unsigned values.
		/// </summary>
		public static void ReadSysLoveFightVo(SysLoveFightVo obj, MemoryStream msdata)
		{
			obj.unikey = proto_util.readUInt(msdata);
			obj.level = proto_util.readUInt(msdata);
			obj.monster = proto_util.readUInt(msdata);
			obj.point = proto_util.readUInt(msdata);
		}

		public static void ReadSysLoveFirstVo(SysLoveFirstVo obj, MemoryStream msdata)
		{
			obj.unikey = proto_util.readUInt(msdata);
			obj.id = proto_util.readUInt(msdata);
			obj.desc = proto_util.readString(msdata);
		}

		/// <summary>
		/// type is a byte-sized read placed between the desc string and the reward loop, so it must
		/// stay a byte read.
		/// </summary>
		public static void ReadSysLoveRewardVo(SysLoveRewardVo obj, MemoryStream msdata)
		{
			obj.unikey = proto_util.readUInt(msdata);
			obj.id = proto_util.readUInt(msdata);
			obj.desc = proto_util.readString(msdata);
			obj.type = proto_util.readUByte(msdata);
			obj.reward = DataRead_Ex.readLoopUInt2(msdata);
			obj.intimate = proto_util.readUInt(msdata);
		}

		/// <summary>
		/// skill, goods and attribute are repeated fields; name, icon, exp and effect are single
		/// values between them.
		/// </summary>
		public static void ReadSysLoveRingVo(SysLoveRingVo obj, MemoryStream msdata)
		{
			obj.unikey = proto_util.readUInt(msdata);
			obj.lvl = proto_util.readUInt(msdata);
			obj.name = proto_util.readString(msdata);
			obj.icon = proto_util.readUInt(msdata);
			obj.skill = DataRead_Ex.readLoopUInt(msdata);
			obj.goods = DataRead_Ex.readLoopUInt2(msdata);
			obj.exp = proto_util.readUInt(msdata);
			obj.effect = proto_util.readUInt(msdata);
			obj.attribute = DataRead_Ex.readLoopUInt2(msdata);
		}

		/// <summary>
		/// reward is signed, and goods_reward uses the signed pair loop while add_reward uses the
		/// unsigned one.
		/// </summary>
		public static void ReadSysLoveTaskVo(SysLoveTaskVo obj, MemoryStream msdata)
		{
			obj.unikey = proto_util.readUInt(msdata);
			obj.id = proto_util.readUInt(msdata);
			obj.type = proto_util.readUInt(msdata);
			obj.parameter = proto_util.readUInt(msdata);
			obj.reward = proto_util.readInt(msdata);
			obj.goods_reward = DataRead_Ex.readLoopInt2(msdata);
			obj.desc = proto_util.readString(msdata);
			obj.add_reward = DataRead_Ex.readLoopUInt2(msdata);
		}

		/// <summary>
		/// hot and goods are repeated fields in the middle of an otherwise unsigned scalar record.
		/// </summary>
		public static void ReadSysLoveWedding(SysLoveWedding obj, MemoryStream msdata)
		{
			obj.unikey = proto_util.readUInt(msdata);
			obj.id = proto_util.readUInt(msdata);
			obj.num = proto_util.readUInt(msdata);
			obj.hot = DataRead_Ex.readLoopUInt(msdata);
			obj.goods = DataRead_Ex.readLoopUInt2(msdata);
			obj.type = proto_util.readUInt(msdata);
			obj.speed_down = proto_util.readUInt(msdata);
			obj.speed_up = proto_util.readUInt(msdata);
			obj.times = proto_util.readUInt(msdata);
			obj.can_num = proto_util.readUInt(msdata);
		}

		/// <summary>
		/// The answers are read as two unsigned-then-string pairs, answer_a with answer_1 and
		/// answer_b with answer_2, so the interleaving is part of the layout.
		/// </summary>
		public static void ReadSysLoveWishingQuestionVo(SysLoveWishingQuestionVo obj, MemoryStream msdata)
		{
			obj.unikey = proto_util.readUInt(msdata);
			obj.id = proto_util.readUInt(msdata);
			obj.question = proto_util.readString(msdata);
			obj.answer_a = proto_util.readUInt(msdata);
			obj.answer_1 = proto_util.readString(msdata);
			obj.answer_b = proto_util.readUInt(msdata);
			obj.answer_2 = proto_util.readString(msdata);
		}

		/// <summary>
		/// Three unsigned scalars followed by a pair-style attribute loop.
		/// </summary>
		public static void ReadSysLoveWishingTreeVo(SysLoveWishingTreeVo obj, MemoryStream msdata)
		{
			obj.unikey = proto_util.readUInt(msdata);
			obj.lvl = proto_util.readUInt(msdata);
			obj.exp = proto_util.readUInt(msdata);
			obj.reward = proto_util.readUInt(msdata);
			obj.attribute = DataRead_Ex.readLoopUInt2(msdata);
		}

		/// <summary>
		/// Flat record of six unsigned values.
		/// </summary>
		public static void ReadSysLoveWishingVo(SysLoveWishingVo obj, MemoryStream msdata)
		{
			obj.unikey = proto_util.readUInt(msdata);
			obj.id = proto_util.readUInt(msdata);
			obj.reward = proto_util.readUInt(msdata);
			obj.num = proto_util.readUInt(msdata);
			obj.type = proto_util.readUInt(msdata);
			obj.cost = proto_util.readUInt(msdata);
		}

		/// <summary>
		/// After id, only a pair-style attribute loop.
		/// </summary>
		public static void ReadSysMagicMedicine(SysMagicMedicine obj, MemoryStream msdata)
		{
			obj.unikey = proto_util.readUInt(msdata);
			obj.id = proto_util.readUInt(msdata);
			obj.attribute = DataRead_Ex.readLoopUInt2(msdata);
		}

		/// <summary>
		/// Has no id field; power_percentage and factor are both signed reads after the key, and
		/// this is the last record reader in the class.
		/// </summary>
		public static void ReadSysMapPowerFactorVo(SysMapPowerFactorVo obj, MemoryStream msdata)
		{
			obj.unikey = proto_util.readUInt(msdata);
			obj.power_percentage = proto_util.readInt(msdata);
			obj.factor = proto_util.readInt(msdata);
		}

	}
}
