/*
 * Fills configuration record objects from a binary MemoryStream, with one static reader per record
 * type in this part of the partial SysDataRead class. Each reader takes an already created object
 * and a stream. It sets the object's fields by calling proto_util scalar readers and DataRead_Ex
 * list readers in a fixed order. No reader keeps state of its own: the only shared state is the
 * stream's position, which each read call moves forward, so the call sequence in each method is
 * that record's byte layout. If a reader takes more or fewer values than were written, every later
 * field read from the same stream lands on the wrong data.
 */
using System.IO;
using Proto;

namespace com.game.data
{
    public partial class SysDataRead
    {

		/// <summary>
		/// Reads six unsigned scalars and then skill through the list reader, so skill is the last
		/// value consumed from this record.
		/// </summary>
		public static void ReadSysPetStar(SysPetStar obj, MemoryStream msdata)
		{
			// Every reader in this file reads unikey first; skipping or reordering this call would
			// move each later value into the field after it.
			obj.unikey = proto_util.readUInt(msdata);
			obj.id = proto_util.readUInt(msdata);
			obj.level = proto_util.readUInt(msdata);
			obj.consume = proto_util.readUInt(msdata);
			obj.coin = proto_util.readUInt(msdata);
			obj.star = proto_util.readUInt(msdata);
			obj.skill = DataRead_Ex.readLoopUInt(msdata);
		}

		/// <summary>
		/// pet_id is read unsigned, but star_lvl, recycle and progress use the signed reader; each
		/// call must match how that value was written, so changing readInt to readUInt may change
		/// how the stored value is read.
		/// </summary>
		public static void ReadSysPetStarCard(SysPetStarCard obj, MemoryStream msdata)
		{
			obj.unikey = proto_util.readUInt(msdata);
			obj.pet_id = proto_util.readUInt(msdata);
			obj.star_lvl = proto_util.readInt(msdata);
			obj.recycle = proto_util.readInt(msdata);
			obj.progress = proto_util.readInt(msdata);
		}

		public static void ReadSysPhoneAdaptor(SysPhoneAdaptor obj, MemoryStream msdata)
		{
			obj.unikey = proto_util.readUInt(msdata);
			obj.id = proto_util.readInt(msdata);
			// phone_mode is the only string in this record and sits between two signed ints, so
			// the reads after it depend on the string reader consuming exactly its own bytes.
			obj.phone_mode = proto_util.readString(msdata);
			obj.bord = proto_util.readInt(msdata);
			obj.skill = proto_util.readInt(msdata);
			obj.joystick = proto_util.readInt(msdata);
		}

		/// <summary>
		/// Seven goods and goodsnum pairs are read as item then count, in that order. For example,
		/// goods3 is the seventh value in the record: unikey, then pos, then two values for each of
		/// the two pairs before it.
		/// </summary>
		public static void ReadSysPolishPrice(SysPolishPrice obj, MemoryStream msdata)
		{
			obj.unikey = proto_util.readUInt(msdata);
			obj.pos = proto_util.readUInt(msdata);
			obj.goods1 = proto_util.readUInt(msdata);
			obj.goodsnum1 = proto_util.readUInt(msdata);
			obj.goods2 = proto_util.readUInt(msdata);
			obj.goodsnum2 = proto_util.readUInt(msdata);
			obj.goods3 = proto_util.readUInt(msdata);
			obj.goodsnum3 = proto_util.readUInt(msdata);
			obj.goods4 = proto_util.readUInt(msdata);
			obj.goodsnum4 = proto_util.readUInt(msdata);
			obj.goods5 = proto_util.readUInt(msdata);
			obj.goodsnum5 = proto_util.readUInt(msdata);
			obj.goods6 = proto_util.readUInt(msdata);
			obj.goodsnum6 = proto_util.readUInt(msdata);
			obj.goods7 = proto_util.readUInt(msdata);
			obj.goodsnum7 = proto_util.readUInt(msdata);
			// The exgoods pair comes after the seven numbered pairs and is read in the same
			// item-then-count order.
			obj.exgoods = proto_util.readUInt(msdata);
			obj.exgoodsnum = proto_util.readUInt(msdata);
		}


		/// <summary>
		/// Makes 25 reads in all: six leading values, seven lists, score and color, then ten pos
		/// scalars.
		/// </summary>
		public static void ReadSysPolishTerm(SysPolishTerm obj, MemoryStream msdata)
		{
			obj.unikey = proto_util.readUInt(msdata);
			obj.id = proto_util.readUInt(msdata);
			obj.attr = proto_util.readUInt(msdata);
			obj.name = proto_util.readString(msdata);
			obj.desc = proto_util.readString(msdata);
			obj.team = proto_util.readUInt(msdata);
			// The list fields start at value4, and no value1 to value3 are read here, so seven
			// lists follow team back to back.
			obj.value4 = DataRead_Ex.readLoopUInt(msdata);
			obj.value5 = DataRead_Ex.readLoopUInt(msdata);
			obj.value6 = DataRead_Ex.readLoopUInt(msdata);
			obj.value7 = DataRead_Ex.readLoopUInt(msdata);
			obj.value8 = DataRead_Ex.readLoopUInt(msdata);
			obj.value9 = DataRead_Ex.readLoopUInt(msdata);
			obj.value10 = DataRead_Ex.readLoopUInt(msdata);
			obj.score = proto_util.readUInt(msdata);
			obj.color = proto_util.readUInt(msdata);
			// pos1 to pos10 are ten separate unsigned scalars rather than one list, so their count
			// is fixed by this code and not by the data.
			obj.pos1 = proto_util.readUInt(msdata);
			obj.pos2 = proto_util.readUInt(msdata);
			obj.pos3 = proto_util.readUInt(msdata);
			obj.pos4 = proto_util.readUInt(msdata);
			obj.pos5 = proto_util.readUInt(msdata);
			obj.pos6 = proto_util.readUInt(msdata);
			obj.pos7 = proto_util.readUInt(msdata);
			obj.pos8 = proto_util.readUInt(msdata);
			obj.pos9 = proto_util.readUInt(msdata);
			obj.pos10 = proto_util.readUInt(msdata);
		}

		/// <summary>
		/// Reads only three values: unikey, an unsigned id and the ui string.
		/// </summary>
		public static void ReadSysPreLoadVo(SysPreLoadVo obj, MemoryStream msdata)
		{
			obj.unikey = proto_util.readUInt(msdata);
			obj.id = proto_util.readUInt(msdata);
			obj.ui = proto_util.readString(msdata);
		}

		/// <summary>
		/// money uses the signed reader, while diam and gold are both read as unsigned lists, in
		/// that order.
		/// </summary>
		public static void ReadSysPriceVo(SysPriceVo obj, MemoryStream msdata)
		{
			obj.unikey = proto_util.readUInt(msdata);
			obj.money = proto_util.readInt(msdata);
			obj.diam = DataRead_Ex.readLoopUInt(msdata);
			obj.gold = DataRead_Ex.readLoopUInt(msdata);
		}

		/// <summary>
		/// Reads id and drop right after unikey, with no text field in between.
		/// </summary>
		public static void ReadSysPubgGoalReward(SysPubgGoalReward obj, MemoryStream msdata)
		{
			obj.unikey = proto_util.readUInt(msdata);
			obj.id = proto_util.readUInt(msdata);
			obj.drop = proto_util.readUInt(msdata);
		}

		/// <summary>
		/// Unlike ReadSysPubgGoalReward, desc is read between id and drop, so the two reward
		/// layouts cannot share one reader even though their field names overlap.
		/// </summary>
		public static void ReadSysPubgRankReward(SysPubgRankReward obj, MemoryStream msdata)
		{
			obj.unikey = proto_util.readUInt(msdata);
			obj.id = proto_util.readUInt(msdata);
			obj.desc = proto_util.readString(msdata);
			obj.drop = proto_util.readUInt(msdata);
		}

		public static void ReadSysPubgSafeVo(SysPubgSafeVo obj, MemoryStream msdata)
		{
			obj.unikey = proto_util.readUInt(msdata);
			obj.id = proto_util.readUInt(msdata);
			obj.map = proto_util.readUInt(msdata);
			obj.time = proto_util.readUInt(msdata);
			// safe uses readLoopUInt2 and center uses readLoopUInt; the two adjacent lists go
			// through different readers, and swapping them would misread both.
			obj.safe = DataRead_Ex.readLoopUInt2(msdata);
			obj.center = DataRead_Ex.readLoopUInt(msdata);
		}

		/// <summary>
		/// Reads name and desc strings, then three unsigned scalars in the order reward, offer,
		/// assist_reward.
		/// </summary>
		public static void ReadSysPubgTitleVo(SysPubgTitleVo obj, MemoryStream msdata)
		{
			obj.unikey = proto_util.readUInt(msdata);
			obj.id = proto_util.readUInt(msdata);
			obj.name = proto_util.readString(msdata);
			obj.desc = proto_util.readString(msdata);
			obj.reward = proto_util.readUInt(msdata);
			obj.offer = proto_util.readUInt(msdata);
			obj.assist_reward = proto_util.readUInt(msdata);
		}

		public static void ReadSysPubgVo(SysPubgVo obj, MemoryStream msdata)
		{
			obj.unikey = proto_util.readUInt(msdata);
			obj.war = proto_util.readUInt(msdata);
			obj.map = proto_util.readUInt(msdata);
			// start_time and end_time are both lists, and the single prepare scalar is read only
			// after both of them.
			obj.start_time = DataRead_Ex.readLoopUInt(msdata);
			obj.end_time = DataRead_Ex.readLoopUInt(msdata);
			obj.prepare = proto_util.readUInt(msdata);
		}

		public static void ReadSysQuizReward(SysQuizReward obj, MemoryStream msdata)
		{
			obj.unikey = proto_util.readUInt(msdata);
			obj.id = proto_util.readUInt(msdata);
			// right is read with readLoopUInt2 and is the only value after id.
			obj.right = DataRead_Ex.readLoopUInt2(msdata);
		}

		/// <summary>
		/// Reads a signed id, the question string, four answer strings in order answer_1 to
		/// answer_4, and then the signed bingo value.
		/// </summary>
		public static void ReadSysQuizVo(SysQuizVo obj, MemoryStream msdata)
		{
			obj.unikey = proto_util.readUInt(msdata);
			obj.id = proto_util.readInt(msdata);
			obj.question = proto_util.readString(msdata);
			obj.answer_1 = proto_util.readString(msdata);
			obj.answer_2 = proto_util.readString(msdata);
			obj.answer_3 = proto_util.readString(msdata);
			obj.answer_4 = proto_util.readString(msdata);
			obj.bingo = proto_util.readInt(msdata);
		}

		public static void ReadSysReadyLoadVo(SysReadyLoadVo obj, MemoryStream msdata)
		{
			obj.unikey = proto_util.readUInt(msdata);
			obj.id = proto_util.readInt(msdata);
			// maintype and subtype are signed ints, while their matching mainid and subid are
			// strings read after both of them.
			obj.maintype = proto_util.readInt(msdata);
			obj.subtype = proto_util.readInt(msdata);
			obj.mainid = proto_util.readString(msdata);
			obj.subid = proto_util.readString(msdata);
			obj.priority = proto_util.readInt(msdata);
			obj.job = proto_util.readInt(msdata);
		}

		/// <summary>
		/// diam is a list read between the condition scalar and the closing desc string.
		/// </summary>
		public static void ReadSysRedPacket(SysRedPacket obj, MemoryStream msdata)
		{
			obj.unikey = proto_util.readUInt(msdata);
			obj.id = proto_util.readUInt(msdata);
			obj.type = proto_util.readUInt(msdata);
			obj.condition = proto_util.readUInt(msdata);
			obj.diam = DataRead_Ex.readLoopUInt(msdata);
			obj.desc = proto_util.readString(msdata);
		}

		/// <summary>
		/// star is read signed and before pos, which differs from ReadSysPolishPrice, where pos
		/// follows unikey directly.
		/// </summary>
		public static void ReadSysRefine(SysRefine obj, MemoryStream msdata)
		{
			obj.unikey = proto_util.readUInt(msdata);
			obj.star = proto_util.readInt(msdata);
			obj.pos = proto_util.readUInt(msdata);
			// Only two goods and goodsnum pairs are read here, each as item then count, before lvl
			// and the attribute list.
			obj.goods1 = proto_util.readUInt(msdata);
			obj.goodsnum1 = proto_util.readUInt(msdata);
			obj.goods2 = proto_util.readUInt(msdata);
			obj.goodsnum2 = proto_util.readUInt(msdata);
			obj.lvl = proto_util.readUInt(msdata);
			obj.attribute = DataRead_Ex.readLoopUInt2(msdata);
		}

		/// <summary>
		/// Apart from unikey and id, every field here is an unsigned list: five read back to back.
		/// </summary>
		public static void ReadSysRingVo(SysRingVo obj, MemoryStream msdata)
		{
			obj.unikey = proto_util.readUInt(msdata);
			obj.id = proto_util.readUInt(msdata);
			obj.base_attr = DataRead_Ex.readLoopUInt(msdata);
			obj.base_grow = DataRead_Ex.readLoopUInt(msdata);
			obj.special_attr = DataRead_Ex.readLoopUInt(msdata);
			obj.special_grow = DataRead_Ex.readLoopUInt(msdata);
			obj.cost = DataRead_Ex.readLoopUInt(msdata);
		}

		/// <summary>
		/// goods is a list read in the middle of the record, so speed_down, speed_up, post and
		/// times are only read correctly if that list reader stops at the list's end.
		/// </summary>
		public static void ReadSysRobberTreasure(SysRobberTreasure obj, MemoryStream msdata)
		{
			obj.unikey = proto_util.readUInt(msdata);
			obj.id = proto_util.readUInt(msdata);
			obj.level_down = proto_util.readUInt(msdata);
			obj.level_up = proto_util.readUInt(msdata);
			obj.type = proto_util.readUInt(msdata);
			obj.weight = proto_util.readUInt(msdata);
			obj.goods = DataRead_Ex.readLoopUInt(msdata);
			obj.speed_down = proto_util.readUInt(msdata);
			obj.speed_up = proto_util.readUInt(msdata);
			obj.post = proto_util.readUInt(msdata);
			obj.times = proto_util.readUInt(msdata);
		}

		/// <summary>
		/// Mixes signed and unsigned scalars, strings and three closing lists; angle is the only
		/// unsigned scalar after unikey.
		/// </summary>
		public static void ReadSysRoleBaseInfoVo(SysRoleBaseInfoVo obj, MemoryStream msdata)
		{
			obj.unikey = proto_util.readUInt(msdata);
			obj.JobId = proto_util.readInt(msdata);
			obj.Name = proto_util.readString(msdata);
			obj.desc1 = proto_util.readString(msdata);
			obj.desc2 = proto_util.readString(msdata);
			obj.Model = proto_util.readString(msdata);
			obj.print = proto_util.readInt(msdata);
			obj.angle = proto_util.readUInt(msdata);
			// SkillList is read as a single string, not through a list reader, so it keeps
			// whatever text form was stored.
			obj.SkillList = proto_util.readString(msdata);
			obj.weapon = proto_util.readInt(msdata);
			obj.head = proto_util.readInt(msdata);
			// Hairstyle, Haircolor and Face are three unsigned lists that close the record.
			obj.Hairstyle = DataRead_Ex.readLoopUInt(msdata);
			obj.Haircolor = DataRead_Ex.readLoopUInt(msdata);
			obj.Face = DataRead_Ex.readLoopUInt(msdata);
		}

		public static void ReadSysRoleGrowUp(SysRoleGrowUp obj, MemoryStream msdata)
		{
			obj.unikey = proto_util.readUInt(msdata);
			obj.level = proto_util.readUInt(msdata);
			// exp_level goes through readULong; besides it, only eff in ReadSysSodom and
			// vs_special in ReadSysSkillBaseVo use the 64-bit reader in this file.
			obj.exp_level = proto_util.readULong(msdata);
		}

		/// <summary>
		/// id, type and beizhu are signed; title, format and link are three strings read in a row;
		/// pos is the closing list.
		/// </summary>
		public static void ReadSysRumor(SysRumor obj, MemoryStream msdata)
		{
			obj.unikey = proto_util.readUInt(msdata);
			obj.id = proto_util.readInt(msdata);
			obj.type = proto_util.readInt(msdata);
			obj.title = proto_util.readString(msdata);
			obj.format = proto_util.readString(msdata);
			obj.link = proto_util.readString(msdata);
			obj.beizhu = proto_util.readInt(msdata);
			obj.pos = DataRead_Ex.readLoopUInt(msdata);
		}

		public static void ReadSysSevenDayRewardVo(SysSevenDayRewardVo obj, MemoryStream msdata)
		{
			obj.unikey = proto_util.readUInt(msdata);
			obj.type = proto_util.readUInt(msdata);
			obj.icon = proto_util.readUInt(msdata);
			// reward is read with readLoopUInt3, a different list reader from the readLoopUInt2
			// used for reward in ReadSysSevenDayVo.
			obj.reward = DataRead_Ex.readLoopUInt3(msdata);
		}

		public static void ReadSysSevenDayVo(SysSevenDayVo obj, MemoryStream msdata)
		{
			obj.unikey = proto_util.readUInt(msdata);
			obj.id = proto_util.readUInt(msdata);
			obj.name = proto_util.readString(msdata);
			obj.type = proto_util.readUInt(msdata);
			obj.subtype = proto_util.readUInt(msdata);
			obj.level = proto_util.readUInt(msdata);
			obj.tran = proto_util.readUInt(msdata);
			obj.condition = proto_util.readUInt(msdata);
			// reward is a readLoopUInt2 list, and the dec string after it is the last value read.
			obj.reward = DataRead_Ex.readLoopUInt2(msdata);
			obj.dec = proto_util.readString(msdata);
		}

		public static void ReadSysSignReward(SysSignReward obj, MemoryStream msdata)
		{
			obj.unikey = proto_util.readUInt(msdata);
			obj.day = proto_util.readUInt(msdata);
			// reward uses readLoopUInt2 and icon uses readLoopUInt, in that order.
			obj.reward = DataRead_Ex.readLoopUInt2(msdata);
			obj.icon = DataRead_Ex.readLoopUInt(msdata);
		}

		public static void ReadSysSignVo(SysSignVo obj, MemoryStream msdata)
		{
			obj.unikey = proto_util.readUInt(msdata);
			obj.day = proto_util.readInt(msdata);
			obj.time = proto_util.readInt(msdata);
			obj.vip = proto_util.readInt(msdata);
			// goods is read as one string here, unlike the reward list in ReadSysSignReward.
			obj.goods = proto_util.readString(msdata);
		}

		/// <summary>
		/// Makes 34 reads that mix bools, signed and unsigned scalars, strings and four kinds of
		/// list reader.
		/// </summary>
		public static void ReadSysSkillActionVo(SysSkillActionVo obj, MemoryStream msdata)
		{
			obj.unikey = proto_util.readUInt(msdata);
			obj.id = proto_util.readInt(msdata);
			// penetrate and immune_control are bools read directly after id and before name.
			obj.penetrate = proto_util.readBool(msdata);
			obj.immune_control = proto_util.readBool(msdata);
			obj.name = proto_util.readString(msdata);
			obj.action_id = proto_util.readInt(msdata);
			// movement goes through the signed list reader and use_eff through the unsigned one;
			// each must keep its own reader.
			obj.movement = DataRead_Ex.readLoopInt(msdata);
			obj.use_eff = DataRead_Ex.readLoopUInt(msdata);
			obj.use_eff_can_switch = proto_util.readBool(msdata);
			obj.use_eff_need_follow = proto_util.readBool(msdata);
			obj.environ_eff = proto_util.readInt(msdata);
			obj.warn_eff = DataRead_Ex.readLoopInt(msdata);
			// process_eff and call_monster both use readLoopInt2, the signed counterpart of
			// readLoopUInt2.
			obj.process_eff = DataRead_Ex.readLoopInt2(msdata);
			obj.call_monster = DataRead_Ex.readLoopInt2(msdata);
			obj.tar_eff = DataRead_Ex.readLoopUInt(msdata);
			obj.buff_eff = proto_util.readInt(msdata);
			obj.bullet_x = proto_util.readInt(msdata);
			obj.bullet_y = proto_util.readInt(msdata);
			obj.impact_style = proto_util.readInt(msdata);
			obj.is_att = proto_util.readBool(msdata);
			// shake is read as a string here, while ReadSysSkillBaseVo reads its shake as an
			// unsigned scalar; the two records have separate layouts.
			obj.shake = proto_util.readString(msdata);
			obj.bullet_speed = proto_util.readInt(msdata);
			obj.IsBullet = proto_util.readBool(msdata);
			obj.BulletType = proto_util.readInt(msdata);
			obj.check_delay = proto_util.readInt(msdata);
			obj.check_time = proto_util.readInt(msdata);
			obj.CheckInterval = proto_util.readInt(msdata);
			obj.bullet_centre = proto_util.readInt(msdata);
			obj.BulletWidth = proto_util.readInt(msdata);
			obj.BulletHeight = proto_util.readInt(msdata);
			obj.bullet_last = proto_util.readInt(msdata);
			obj.BulletTravelDistance = proto_util.readInt(msdata);
			// DamageOffset is an unsigned list and SpecialData a signed list, and they are the
			// last two reads.
			obj.DamageOffset = DataRead_Ex.readLoopUInt(msdata);
			obj.SpecialData = DataRead_Ex.readLoopInt(msdata);
		}

		/// <summary>
		/// The longest reader in the file, with 83 reads; a single misplaced call here shifts every
		/// field after it.
		/// </summary>
		public static void ReadSysSkillBaseVo(SysSkillBaseVo obj, MemoryStream msdata)
		{
			obj.unikey = proto_util.readUInt(msdata);
			obj.id = proto_util.readInt(msdata);
			obj.name = proto_util.readString(msdata);
			obj.desc1 = proto_util.readString(msdata);
			obj.desc = proto_util.readString(msdata);
			obj.icon = proto_util.readInt(msdata);
			obj.position = proto_util.readInt(msdata);
			obj.skill_group = proto_util.readUInt(msdata);
			obj.score = proto_util.readUInt(msdata);
			obj.book = proto_util.readUInt(msdata);
			obj.change_towards = proto_util.readInt(msdata);
			obj.can_follow = proto_util.readBool(msdata);
			obj.can_move = proto_util.readBool(msdata);
			obj.continue_use_times = proto_util.readUInt(msdata);
			obj.color = proto_util.readInt(msdata);
			obj.lvl = proto_util.readInt(msdata);
			// consume is read with readLoopUInt2 between two signed scalars, lvl and job.
			obj.consume = DataRead_Ex.readLoopUInt2(msdata);
			obj.job = proto_util.readInt(msdata);
			obj.active = proto_util.readBool(msdata);
			obj.pre = proto_util.readInt(msdata);
			obj.next = proto_util.readInt(msdata);
			obj.evolve = proto_util.readInt(msdata);
			obj.evo_relation = proto_util.readString(msdata);
			obj.skill_lvl = proto_util.readInt(msdata);
			obj.type = proto_util.readInt(msdata);
			obj.subtype = proto_util.readInt(msdata);
			obj.skillpro = proto_util.readUInt(msdata);
			obj.is_show = proto_util.readUInt(msdata);
			obj.transfer = proto_util.readUInt(msdata);
			// special_data is the only field in this file read with readLoopUShort.
			obj.special_data = DataRead_Ex.readLoopUShort(msdata);
			obj.damage_times = proto_util.readInt(msdata);
			obj.target_type = proto_util.readInt(msdata);
			obj.harm_ratio = proto_util.readInt(msdata);
			obj.target_dir = proto_util.readInt(msdata);
			obj.cover_width = proto_util.readInt(msdata);
			obj.cover_height = proto_util.readInt(msdata);
			obj.Floating_Value = proto_util.readInt(msdata);
			obj.Floating_Time = proto_util.readInt(msdata);
			obj.stiff_pro = proto_util.readInt(msdata);
			obj.destroy_shield = proto_util.readInt(msdata);
			obj.back_dis = proto_util.readInt(msdata);
			obj.mon_spacing = proto_util.readInt(msdata);
			obj.target_num = proto_util.readInt(msdata);
			obj.need_type = proto_util.readInt(msdata);
			obj.need_value = proto_util.readInt(msdata);
			obj.att_type = proto_util.readInt(msdata);
			obj.key = proto_util.readInt(msdata);
			obj.value = DataRead_Ex.readLoopUInt2(msdata);
			obj.star = proto_util.readUInt(msdata);
			// vs_special uses the 64-bit unsigned reader, between the star scalar and the signed
			// data_per.
			obj.vs_special = proto_util.readULong(msdata);
			obj.data_per = proto_util.readInt(msdata);
			obj.blood_per = proto_util.readInt(msdata);
			obj.data_fixed = proto_util.readInt(msdata);
			obj.extra_fight_point = proto_util.readUInt(msdata);
			// cd_public_team is read unsigned, while cd_public and cd that follow it are signed.
			obj.cd_public_team = proto_util.readUInt(msdata);
			obj.cd_public = proto_util.readInt(msdata);
			obj.cd = proto_util.readInt(msdata);
			obj.need_slow_speed = proto_util.readBool(msdata);
			obj.warn_time = proto_util.readInt(msdata);
			obj.can_break = proto_util.readBool(msdata);
			obj.warn_prolong_time = proto_util.readInt(msdata);
			// warn_eff is a single signed scalar here, whereas ReadSysSkillActionVo reads its
			// warn_eff as a signed list.
			obj.warn_eff = proto_util.readInt(msdata);
			obj.release_delay = proto_util.readInt(msdata);
			obj.spcID = proto_util.readInt(msdata);
			obj.spcArg = DataRead_Ex.readLoopInt(msdata);
			obj.buff_condition = proto_util.readInt(msdata);
			obj.buff_target = proto_util.readInt(msdata);
			obj.spc_condition = proto_util.readUInt(msdata);
			// buff_id goes through readLoopInt2 and sound_id through readLoopUInt2, then sound_hit
			// through readLoopUInt; these three list readers come one after another.
			obj.buff_id = DataRead_Ex.readLoopInt2(msdata);
			obj.sound_id = DataRead_Ex.readLoopUInt2(msdata);
			obj.sound_hit = DataRead_Ex.readLoopUInt(msdata);
			obj.hit_type = proto_util.readInt(msdata);
			// shake is an unsigned scalar in this record.
			obj.shake = proto_util.readUInt(msdata);
			obj.need_keep = proto_util.readBool(msdata);
			obj.scale = proto_util.readInt(msdata);
			obj.shield_ratio = proto_util.readInt(msdata);
			obj.is_normal_attack = proto_util.readBool(msdata);
			// goods_need, moveSkillParam and callMonster are signed lists, while the closing other
			// and other2 are unsigned lists.
			obj.goods_need = DataRead_Ex.readLoopInt(msdata);
			obj.moveSkillType = proto_util.readInt(msdata);
			obj.moveSkillParam = DataRead_Ex.readLoopInt(msdata);
			obj.callMonster = DataRead_Ex.readLoopInt(msdata);
			obj.other = DataRead_Ex.readLoopUInt(msdata);
			obj.other2 = DataRead_Ex.readLoopUInt(msdata);
		}

		public static void ReadSysSkillTrans(SysSkillTrans obj, MemoryStream msdata)
		{
			obj.unikey = proto_util.readUInt(msdata);
			// Reads five unsigned scalars after unikey: type, times, money, consume and limit.
			obj.type = proto_util.readUInt(msdata);
			obj.times = proto_util.readUInt(msdata);
			obj.money = proto_util.readUInt(msdata);
			obj.consume = proto_util.readUInt(msdata);
			obj.limit = proto_util.readUInt(msdata);
		}

		public static void ReadSysSkillTransExp(SysSkillTransExp obj, MemoryStream msdata)
		{
			obj.unikey = proto_util.readUInt(msdata);
			// Reads level, trans and consume, all unsigned.
			obj.level = proto_util.readUInt(msdata);
			obj.trans = proto_util.readUInt(msdata);
			obj.consume = proto_util.readUInt(msdata);
		}

		public static void ReadSysSodom(SysSodom obj, MemoryStream msdata)
		{
			obj.unikey = proto_util.readUInt(msdata);
			// id and monster_group are signed; the rest, apart from the name string and the 64-bit
			// eff, are unsigned.
			obj.id = proto_util.readInt(msdata);
			obj.monster_group = proto_util.readInt(msdata);
			obj.monster_name = proto_util.readString(msdata);
			obj.map_pic_id = proto_util.readUInt(msdata);
			obj.monster = proto_util.readUInt(msdata);
			obj.defend = proto_util.readUInt(msdata);
			// eff is read with readULong between defend and map_id, so map_id depends on that
			// 64-bit read consuming its full width.
			obj.eff = proto_util.readULong(msdata);
			obj.map_id = proto_util.readUInt(msdata);
		}

		public static void ReadSysSpecialGift(SysSpecialGift obj, MemoryStream msdata)
		{
			obj.unikey = proto_util.readUInt(msdata);
			obj.id = proto_util.readInt(msdata);
			obj.lvl = proto_util.readInt(msdata);
			// award is read with readLoopUInt2, and the content string follows as the last value.
			obj.award = DataRead_Ex.readLoopUInt2(msdata);
			obj.content = proto_util.readString(msdata);
		}

		public static void ReadSysSpecialTaskVo(SysSpecialTaskVo obj, MemoryStream msdata)
		{
			obj.unikey = proto_util.readUInt(msdata);
			// Has no id field: the text string comes straight after unikey, followed by name.
			obj.text = proto_util.readString(msdata);
			obj.name = proto_util.readString(msdata);
			obj.icon = proto_util.readUInt(msdata);
			obj.action = proto_util.readString(msdata);
			obj.effect = proto_util.readUInt(msdata);
			// target is read with readLoopUInt2 as the closing value.
			obj.target = DataRead_Ex.readLoopUInt2(msdata);
		}

		public static void ReadSysStarCraftGoalReward(SysStarCraftGoalReward obj, MemoryStream msdata)
		{
			obj.unikey = proto_util.readUInt(msdata);
			obj.id = proto_util.readUInt(msdata);
			obj.drop = proto_util.readUInt(msdata);
			// Reads the same first three values as ReadSysPubgGoalReward and adds a title string
			// at the end.
			obj.title = proto_util.readString(msdata);
		}

		/// <summary>
		/// Reads the same fields in the same order as ReadSysPubgRankReward: id, desc, then drop.
		/// </summary>
		public static void ReadSysStarCraftRankReward(SysStarCraftRankReward obj, MemoryStream msdata)
		{
			obj.unikey = proto_util.readUInt(msdata);
			obj.id = proto_util.readUInt(msdata);
			obj.desc = proto_util.readString(msdata);
			obj.drop = proto_util.readUInt(msdata);
		}

		public static void ReadSysStarCraftTitleVo(SysStarCraftTitleVo obj, MemoryStream msdata)
		{
			obj.unikey = proto_util.readUInt(msdata);
			obj.id = proto_util.readUInt(msdata);
			obj.name = proto_util.readString(msdata);
			// Stops after desc, unlike ReadSysPubgTitleVo, which reads three more unsigned scalars
			// after the same four values.
			obj.desc = proto_util.readString(msdata);
		}

		public static void ReadSysStoresVo(SysStoresVo obj, MemoryStream msdata)
		{
			obj.unikey = proto_util.readUInt(msdata);
			obj.type = proto_util.readInt(msdata);
			obj.lvl = proto_util.readInt(msdata);
			// cell_number is read as a signed int, but it does not control how many cells follow.
			obj.cell_number = proto_util.readInt(msdata);
			obj.talk = proto_util.readString(msdata);
			// All twelve cell lists are read through readLoopUInt3 whatever cell_number holds, so
			// the stored layout always has twelve cell slots.
			obj.cell_1 = DataRead_Ex.readLoopUInt3(msdata);
			obj.cell_2 = DataRead_Ex.readLoopUInt3(msdata);
			obj.cell_3 = DataRead_Ex.readLoopUInt3(msdata);
			obj.cell_4 = DataRead_Ex.readLoopUInt3(msdata);
			obj.cell_5 = DataRead_Ex.readLoopUInt3(msdata);
			obj.cell_6 = DataRead_Ex.readLoopUInt3(msdata);
			obj.cell_7 = DataRead_Ex.readLoopUInt3(msdata);
			obj.cell_8 = DataRead_Ex.readLoopUInt3(msdata);
			obj.cell_9 = DataRead_Ex.readLoopUInt3(msdata);
			obj.cell_10 = DataRead_Ex.readLoopUInt3(msdata);
			obj.cell_11 = DataRead_Ex.readLoopUInt3(msdata);
			obj.cell_12 = DataRead_Ex.readLoopUInt3(msdata);
		}

		public static void ReadSysStrenthenGuide(SysStrenthenGuide obj, MemoryStream msdata)
		{
			obj.unikey = proto_util.readUInt(msdata);
			obj.id = proto_util.readUInt(msdata);
			obj.name = proto_util.readString(msdata);
			// icon is read with readLoopString, the only list of strings in this file.
			obj.icon = DataRead_Ex.readLoopString(msdata);
			obj.type = proto_util.readUInt(msdata);
			obj.sub_type = proto_util.readUInt(msdata);
			obj.desc = proto_util.readString(msdata);
			// lvl_section and link_id are unsigned lists, separated by the lvl_power scalar and
			// the link_tips string.
			obj.lvl_section = DataRead_Ex.readLoopUInt(msdata);
			obj.lvl_power = proto_util.readUInt(msdata);
			obj.link_tips = proto_util.readString(msdata);
			obj.link_id = DataRead_Ex.readLoopUInt(msdata);
			obj.show_type = proto_util.readUInt(msdata);
		}

		public static void ReadSysSubcontractVo(SysSubcontractVo obj, MemoryStream msdata)
		{
			obj.unikey = proto_util.readUInt(msdata);
			obj.id = proto_util.readUInt(msdata);
			// url and re_url are two strings read back to back, followed by three unsigned
			// scalars: priority, is_tan and no_down.
			obj.url = proto_util.readString(msdata);
			obj.re_url = proto_util.readString(msdata);
			obj.priority = proto_util.readUInt(msdata);
			obj.is_tan = proto_util.readUInt(msdata);
			obj.no_down = proto_util.readUInt(msdata);
		}
    }
}
