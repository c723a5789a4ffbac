/*
 * Deserializes one record of each of several configuration types from a MemoryStream into an
 * object the caller supplies, with one static method per type. Each method reads that type's
 * fields in a fixed sequence, using proto_util for single values and DataRead_Ex for looped
 * groups. Every read consumes bytes and moves the stream forward for the next one. The stream
 * position is the only state shared between reads, so the caller must place the stream at the
 * start of a record of the matching type, and the method leaves it just past that record.
 */
using Proto;
using System.IO;

namespace com.game.data
{
    public partial class SysDataRead
    {

        /// <summary>
        /// Fills obj from the stream by assigning one field per read, top to bottom, and returns
        /// nothing. The statement order is the wire order, so inserting, removing or reordering a
        /// line shifts every later field onto the wrong bytes. A null obj throws
        /// NullReferenceException at the first assignment.
        /// </summary>
        public static void ReadSysDailyActivityVo(SysDailyActivityVo obj, MemoryStream msdata)
        {
            // Every reader in this class begins with unikey read through readUInt, so a record of
            // any of these types starts with the same leading field.
            obj.unikey = proto_util.readUInt(msdata);
            obj.id = proto_util.readInt(msdata);
            obj.order = proto_util.readInt(msdata);
            obj.name = proto_util.readString(msdata);
            obj.type = proto_util.readInt(msdata);
            // The first looped field in this record sits between plain scalars.
            // DataRead_Ex.readLoopUInt consumes however many bytes its group takes, so the
            // position of times and of every later field depends on this read parsing the group
            // correctly.
            obj.tab = DataRead_Ex.readLoopUInt(msdata);
            obj.times = proto_util.readString(msdata);
            obj.limit = proto_util.readInt(msdata);
            obj.each = proto_util.readInt(msdata);
            obj.max = proto_util.readInt(msdata);
            obj.icon = proto_util.readString(msdata);
            // color is read with readUByte here, while other readers in this class read a field
            // named color with readUInt or readInt. The reader must match how this table wrote the
            // field, not how another table did.
            obj.color = proto_util.readUByte(msdata);
            obj.rewards = proto_util.readString(msdata);
            obj.rewards_bind = proto_util.readString(msdata);
            obj.info = proto_util.readString(msdata);
            obj.mode = proto_util.readString(msdata);
            obj.des = proto_util.readString(msdata);
            obj.ranks = proto_util.readUInt(msdata);
            obj.map = DataRead_Ex.readLoopUInt(msdata);
            obj.is_limit = proto_util.readUInt(msdata);
            // is_match and is_inter are read back to back with readBool, and level follows them
            // directly. Replacing either with another reader changes how many bytes are consumed
            // before level.
            obj.is_match = proto_util.readBool(msdata);
            obj.is_inter = proto_util.readBool(msdata);
            obj.level = proto_util.readUInt(msdata);
            // max_reward and jb are two separate looped groups in a row. Each group's read must
            // finish before the next one starts, so they cannot be merged or swapped without
            // changing the layout.
            obj.max_reward = DataRead_Ex.readLoopUInt(msdata);
            obj.jb = DataRead_Ex.readLoopUInt(msdata);
            obj.hd = proto_util.readUInt(msdata);
            obj.open_des = proto_util.readString(msdata);
            obj.show_task = proto_util.readUInt(msdata);
            obj.can_add = proto_util.readUInt(msdata);
            // find_id is the last field of the record. After this signed read the stream sits at
            // the start of whatever follows.
            obj.find_id = proto_util.readInt(msdata);
        }

        /// <summary>
        /// Reads a short record in which two fields, loop_type and type, use readUByte. The fields
        /// are interleaved with uint, string, bool and int reads, so the exact sequence below fixes
        /// the byte layout.
        /// </summary>
        public static void ReadSysDailyTaskVo(SysDailyTaskVo obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.name = proto_util.readString(msdata);
            obj.loop_type = proto_util.readUByte(msdata);
            obj.number = proto_util.readUInt(msdata);
            obj.desc = proto_util.readString(msdata);
            // finish is a readBool placed between desc and order. order and type are read only
            // after it.
            obj.finish = proto_util.readBool(msdata);
            obj.order = proto_util.readInt(msdata);
            obj.type = proto_util.readUByte(msdata);
        }

        /// <summary>
        /// Reads a record whose last three fields are consecutive looped uint groups. Nothing
        /// follows show_reward_must, so the stream ends right after the third group.
        /// </summary>
        public static void ReadSysDemonTower(SysDemonTower obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.group = proto_util.readUInt(msdata);
            obj.floor = proto_util.readUInt(msdata);
            obj.group_name = proto_util.readString(msdata);
            obj.floor_name = proto_util.readString(msdata);
            // power and map are signed reads here, while map is read with readUInt in
            // SysDungeonMaterial and SysDungeonTeam. Each method follows its own table's encoding.
            obj.power = proto_util.readInt(msdata);
            obj.map = proto_util.readInt(msdata);
            // The three show_reward groups are read in a fixed order (regular, first, must).
            // Reordering the assignments would place one group's data in another field.
            obj.show_reward = DataRead_Ex.readLoopUInt(msdata);
            obj.show_reward_first = DataRead_Ex.readLoopUInt(msdata);
            obj.show_reward_must = DataRead_Ex.readLoopUInt(msdata);
        }

        /// <summary>
        /// Reads a short record whose only looped field, show, comes last.
        /// </summary>
        public static void ReadSysDigger(SysDigger obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.type = proto_util.readUInt(msdata);
            obj.lvl = proto_util.readUInt(msdata);
            obj.show = DataRead_Ex.readLoopUInt(msdata);
        }

        /// <summary>
        /// Reads a record with a signed ID and a bool, then drop_list through readLoopUInt2, not
        /// readLoopUInt. The two loop readers are different calls, and using the wrong one would
        /// misread the rest of the stream.
        /// </summary>
        public static void ReadSysDrop(SysDrop obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.ID = proto_util.readInt(msdata);
            obj.MatchDrop = proto_util.readBool(msdata);
            obj.drop_list = DataRead_Ex.readLoopUInt2(msdata);
        }

        /// <summary>
        /// Reads a record in which a looped group, num, sits before the string name. name is read
        /// only after the group has been fully consumed.
        /// </summary>
        public static void ReadSysDungeonEnventVo(SysDungeonEnventVo obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.key = proto_util.readUInt(msdata);
            obj.type = proto_util.readUInt(msdata);
            obj.num = DataRead_Ex.readLoopUInt(msdata);
            obj.name = proto_util.readString(msdata);
        }

        /// <summary>
        /// Reads a record whose fields are all scalar. show_reward is a single readUInt here, not a
        /// looped group as in SysDemonTower.
        /// </summary>
        public static void ReadSysDungeonMaterial(SysDungeonMaterial obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.map = proto_util.readUInt(msdata);
            obj.type = proto_util.readUInt(msdata);
            obj.lvl = proto_util.readUInt(msdata);
            obj.power = proto_util.readInt(msdata);
            obj.show_reward = proto_util.readUInt(msdata);
        }

        /// <summary>
        /// Reads map_id as a signed int, then list as one string. Whatever structure the list has
        /// is not parsed in this method.
        /// </summary>
        public static void ReadSysDungeonMon(SysDungeonMon obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.map_id = proto_util.readInt(msdata);
            obj.list = proto_util.readString(msdata);
        }

        /// <summary>
        /// Reads a reward record of signed scalars, three consecutive readLoopUInt3 groups, then
        /// three trailing strings. The three goods_reward groups use the same reader and are
        /// assigned strictly in order 1, 2, 3.
        /// </summary>
        public static void ReadSysDungeonRewardVo(SysDungeonRewardVo obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.map_id = proto_util.readInt(msdata);
            obj.role_exp = proto_util.readInt(msdata);
            obj.trump_exp = proto_util.readInt(msdata);
            obj.gold_reward = proto_util.readInt(msdata);
            obj.first_goods = proto_util.readString(msdata);
            // first_soul and is_draw are read with readInt, so they come back as signed values
            // even though first_goods just before them is a string.
            obj.first_soul = proto_util.readInt(msdata);
            obj.is_draw = proto_util.readInt(msdata);
            // readLoopUInt3 is a different call from readLoopUInt and readLoopUInt2. These three
            // fields must keep this reader for the strings after them to line up.
            obj.goods_reward1 = DataRead_Ex.readLoopUInt3(msdata);
            obj.goods_reward2 = DataRead_Ex.readLoopUInt3(msdata);
            obj.goods_reward3 = DataRead_Ex.readLoopUInt3(msdata);
            // show, mon_info and ext_goods are read as plain strings after the looped groups and
            // end the record.
            obj.show = proto_util.readString(msdata);
            obj.mon_info = proto_util.readString(msdata);
            obj.ext_goods = proto_util.readString(msdata);
        }

        /// <summary>
        /// Reads an all-scalar record where power is the only signed read. The uint, string and int
        /// reads alternate in the exact order written.
        /// </summary>
        public static void ReadSysDungeonTeam(SysDungeonTeam obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.map = proto_util.readUInt(msdata);
            obj.lvl = proto_util.readUInt(msdata);
            obj.diff = proto_util.readUInt(msdata);
            obj.name = proto_util.readString(msdata);
            obj.power = proto_util.readInt(msdata);
            obj.texture = proto_util.readString(msdata);
            // show_reward is a single uint here, as in SysDungeonMaterial, so this table's reward
            // field takes one readUInt.
            obj.show_reward = proto_util.readUInt(msdata);
            obj.desc = proto_util.readString(msdata);
        }

        /// <summary>
        /// Reads three signed ints (id, type, parentId), then five strings in sequence, and ends
        /// with an unsigned lvl.
        /// </summary>
        public static void ReadSysDungeonTreeVo(SysDungeonTreeVo obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.id = proto_util.readInt(msdata);
            obj.type = proto_util.readInt(msdata);
            obj.parentId = proto_util.readInt(msdata);
            obj.list = proto_util.readString(msdata);
            obj.name = proto_util.readString(msdata);
            obj.icon = proto_util.readString(msdata);
            obj.anim = proto_util.readString(msdata);
            obj.remark = proto_util.readString(msdata);
            // allstars is read as a single string, like list and remark, with no looped reader
            // involved.
            obj.allstars = proto_util.readString(msdata);
            obj.lvl = proto_util.readUInt(msdata);
        }

        /// <summary>
        /// Reads eight unsigned scalars around a string name, then ends with attribute read through
        /// readLoopUInt2.
        /// </summary>
        public static void ReadSysEleSoul(SysEleSoul obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.id = proto_util.readUInt(msdata);
            obj.name = proto_util.readString(msdata);
            // icon here is a readUInt, unlike the string icon in SysDailyActivityVo. The same
            // field name does not imply the same reader across tables.
            obj.icon = proto_util.readUInt(msdata);
            obj.type = proto_util.readUInt(msdata);
            obj.pos = proto_util.readUInt(msdata);
            obj.level = proto_util.readUInt(msdata);
            obj.grade = proto_util.readUInt(msdata);
            obj.color = proto_util.readUInt(msdata);
            obj.destroy = proto_util.readUInt(msdata);
            // In this class, a field named attribute is read through readLoopUInt2 in every method
            // that has one, and here it is the final read of the record.
            obj.attribute = DataRead_Ex.readLoopUInt2(msdata);
        }

        /// <summary>
        /// Reads a record with one looped uint group, soul, in the middle, followed by two strings
        /// and a trailing uint effect.
        /// </summary>
        public static void ReadSysEleSoulBall(SysEleSoulBall obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.type = proto_util.readUInt(msdata);
            obj.level = proto_util.readUInt(msdata);
            obj.soul = DataRead_Ex.readLoopUInt(msdata);
            obj.name = proto_util.readString(msdata);
            obj.icon = proto_util.readString(msdata);
            obj.effect = proto_util.readUInt(msdata);
        }

        /// <summary>
        /// Reads level and consume as scalars, then the attribute group, which ends the record.
        /// </summary>
        public static void ReadSysEleSoulLevel(SysEleSoulLevel obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.level = proto_util.readUInt(msdata);
            obj.consume = proto_util.readUInt(msdata);
            obj.attribute = DataRead_Ex.readLoopUInt2(msdata);
        }

        /// <summary>
        /// Reads star as signed and the rest as unsigned, then the attribute group last.
        /// goods1/goodsnum1 and goods2/goodsnum2 are paired reads and must stay in this order.
        /// </summary>
        public static void ReadSysEnhance(SysEnhance obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.star = proto_util.readInt(msdata);
            obj.pos = proto_util.readUInt(msdata);
            obj.chance = proto_util.readUInt(msdata);
            obj.pro_exp = proto_util.readUInt(msdata);
            obj.pro_full = proto_util.readUInt(msdata);
            obj.goods1 = proto_util.readUInt(msdata);
            obj.goodsnum1 = proto_util.readUInt(msdata);
            obj.goods2 = proto_util.readUInt(msdata);
            obj.goodsnum2 = proto_util.readUInt(msdata);
            obj.lvl = proto_util.readUInt(msdata);
            obj.attribute = DataRead_Ex.readLoopUInt2(msdata);
        }

        /// <summary>
        /// Reads lvl, grade and name as scalars, then the attribute group.
        /// </summary>
        public static void ReadSysEnhanceSuit(SysEnhanceSuit obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.lvl = proto_util.readUInt(msdata);
            obj.grade = proto_util.readUInt(msdata);
            obj.name = proto_util.readString(msdata);
            obj.attribute = DataRead_Ex.readLoopUInt2(msdata);
        }

        /// <summary>
        /// The shortest record here: unikey followed by two signed ints.
        /// </summary>
        public static void ReadSysEquipOpenTwo(SysEquipOpenTwo obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.id = proto_util.readInt(msdata);
            obj.lvl = proto_util.readInt(msdata);
        }

        /// <summary>
        /// Reads three unsigned scalars, then one readLoopUInt group and two readLoopUInt2 groups.
        /// select_attr is read before attribute, and swapping them would put each group in the
        /// other's field.
        /// </summary>
        public static void ReadSysEquipStarVo(SysEquipStarVo obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.id = proto_util.readUInt(msdata);
            obj.star = proto_util.readUInt(msdata);
            obj.select = proto_util.readUInt(msdata);
            obj.icon = DataRead_Ex.readLoopUInt(msdata);
            obj.select_attr = DataRead_Ex.readLoopUInt2(msdata);
            obj.attribute = DataRead_Ex.readLoopUInt2(msdata);
        }

        /// <summary>
        /// Reads the longest record in this class. It mixes signed and unsigned scalars, strings,
        /// and looped readers for int, uint, uint2 and string groups, and the exact sequence is the
        /// layout. Most scalars here use readInt. combine, can_warehouse and warehouse_point use
        /// readUInt.
        /// </summary>
        public static void ReadSysEquipVo(SysEquipVo obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.id = proto_util.readInt(msdata);
            obj.name = proto_util.readString(msdata);
            obj.icon = proto_util.readInt(msdata);
            obj.down_icon = proto_util.readInt(msdata);
            obj.type = proto_util.readInt(msdata);
            obj.pos = proto_util.readInt(msdata);
            obj.max_stack = proto_util.readInt(msdata);
            obj.job = proto_util.readInt(msdata);
            obj.lvl = proto_util.readInt(msdata);
            obj.sex = proto_util.readInt(msdata);
            // gem_type uses readLoopInt, the signed counterpart of readLoopUInt. It is one of two
            // signed looped groups in this record, together with auction_type.
            obj.gem_type = DataRead_Ex.readLoopInt(msdata);
            obj.grade = proto_util.readInt(msdata);
            obj.color = proto_util.readInt(msdata);
            obj.frame_eff = proto_util.readString(msdata);
            obj.star = DataRead_Ex.readLoopUInt(msdata);
            obj.equip_skill = proto_util.readInt(msdata);
            obj.ex_att = DataRead_Ex.readLoopUInt(msdata);
            obj.ex_att_2 = DataRead_Ex.readLoopUInt(msdata);
            // special1, special2 and special3 are three consecutive readLoopUInt2 groups assigned
            // in numeric order.
            obj.special1 = DataRead_Ex.readLoopUInt2(msdata);
            obj.special2 = DataRead_Ex.readLoopUInt2(msdata);
            obj.special3 = DataRead_Ex.readLoopUInt2(msdata);
            // name1 is a looped group of strings read through readLoopString, not a single
            // readString like name.
            obj.name1 = DataRead_Ex.readLoopString(msdata);
            obj.durability = proto_util.readInt(msdata);
            obj.resource_id = proto_util.readInt(msdata);
            obj.print = proto_util.readInt(msdata);
            obj.skin_effect = proto_util.readString(msdata);
            obj.suit_id = proto_util.readInt(msdata);
            obj.display = proto_util.readString(msdata);
            obj.destroy = proto_util.readInt(msdata);
            obj.auction_type = DataRead_Ex.readLoopInt(msdata);
            obj.combine = proto_util.readUInt(msdata);
            obj.desc = proto_util.readString(msdata);
            obj.can_warehouse = proto_util.readUInt(msdata);
            obj.warehouse_point = proto_util.readUInt(msdata);
            // attribute is the final read of the record, consistent with the other readers that
            // end with this group.
            obj.attribute = DataRead_Ex.readLoopUInt2(msdata);
        }

        /// <summary>
        /// Reads a signed id and its desc string after unikey.
        /// </summary>
        public static void ReadSysErrorCodeVo(SysErrorCodeVo obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.id = proto_util.readInt(msdata);
            obj.desc = proto_util.readString(msdata);
        }

        /// <summary>
        /// Reads type, a name string and an unsigned icon.
        /// </summary>
        public static void ReadSysExchangeCrystalTypeVo(SysExchangeCrystalTypeVo obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.type = proto_util.readUInt(msdata);
            obj.name = proto_util.readString(msdata);
            obj.icon = proto_util.readUInt(msdata);
        }

        /// <summary>
        /// Reads four unsigned scalars and a name, then three looped uint groups (formula, target,
        /// limit), then a final lvl_limit.
        /// </summary>
        public static void ReadSysExchangeCrystalVo(SysExchangeCrystalVo obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.id = proto_util.readUInt(msdata);
            obj.type = proto_util.readUInt(msdata);
            obj.job = proto_util.readUInt(msdata);
            obj.part = proto_util.readUInt(msdata);
            obj.name = proto_util.readString(msdata);
            obj.formula = DataRead_Ex.readLoopUInt(msdata);
            obj.target = DataRead_Ex.readLoopUInt(msdata);
            obj.limit = DataRead_Ex.readLoopUInt(msdata);
            obj.lvl_limit = proto_util.readUInt(msdata);
        }

        /// <summary>
        /// Reads a record mixing uint groups with scalars and a string floor, and ends with reward
        /// read through readLoopULong. That group's reader differs from the uint loops before it.
        /// </summary>
        public static void ReadSysExpDungeonVo(SysExpDungeonVo obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.id = proto_util.readUInt(msdata);
            obj.prize = DataRead_Ex.readLoopUInt(msdata);
            obj.item = proto_util.readUInt(msdata);
            obj.num = proto_util.readUInt(msdata);
            obj.level = DataRead_Ex.readLoopUInt(msdata);
            obj.floor = proto_util.readString(msdata);
            obj.reward = DataRead_Ex.readLoopULong(msdata);
        }

        /// <summary>
        /// Reads lvl as uint, then three consecutive readULong values. These are the record's only
        /// single wide scalars.
        /// </summary>
        public static void ReadSysExpExtra(SysExpExtra obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.lvl = proto_util.readUInt(msdata);
            obj.task_exp = proto_util.readULong(msdata);
            obj.task_guild = proto_util.readULong(msdata);
            obj.campfire = proto_util.readULong(msdata);
        }

        /// <summary>
        /// Reads a boss record of scalars and a name string, then alternates looped groups:
        /// award_show (uint), speed (uint2), inspire_cost (uint), a scalar inspire_effect, and
        /// inspire_award (uint2).
        /// </summary>
        public static void ReadSysFamilyBoss(SysFamilyBoss obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.id = proto_util.readUInt(msdata);
            obj.monster_name = proto_util.readString(msdata);
            obj.monster_scale1 = proto_util.readUInt(msdata);
            obj.monster_scale2 = proto_util.readUInt(msdata);
            // start_hour, start_min and last_time are three separate readUInt calls kept in this
            // order.
            obj.start_hour = proto_util.readUInt(msdata);
            obj.start_min = proto_util.readUInt(msdata);
            obj.last_time = proto_util.readUInt(msdata);
            obj.award_show = DataRead_Ex.readLoopUInt(msdata);
            obj.speed = DataRead_Ex.readLoopUInt2(msdata);
            obj.inspire_cost = DataRead_Ex.readLoopUInt(msdata);
            obj.inspire_effect = proto_util.readUInt(msdata);
            obj.inspire_award = DataRead_Ex.readLoopUInt2(msdata);
        }

        /// <summary>
        /// Reads two looped uint groups, rank and sever_optime, each followed by a single uint, so
        /// the record ends on award_dropid.
        /// </summary>
        public static void ReadSysFamilyBossAward(SysFamilyBossAward obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.id = proto_util.readUInt(msdata);
            obj.type = proto_util.readUInt(msdata);
            obj.rank = DataRead_Ex.readLoopUInt(msdata);
            obj.award_limit = proto_util.readUInt(msdata);
            obj.sever_optime = DataRead_Ex.readLoopUInt(msdata);
            obj.award_dropid = proto_util.readUInt(msdata);
        }

        /// <summary>
        /// Reads two unsigned scalars, then name and desc strings.
        /// </summary>
        public static void ReadSysFestival(SysFestival obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.guide_id = proto_util.readUInt(msdata);
            obj.type = proto_util.readUInt(msdata);
            obj.name = proto_util.readString(msdata);
            obj.desc = proto_util.readString(msdata);
        }

        /// <summary>
        /// Reads id and fight_point as unsigned values.
        /// </summary>
        public static void ReadSysFightPoint(SysFightPoint obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.id = proto_util.readUInt(msdata);
            obj.fight_point = proto_util.readUInt(msdata);
        }

        /// <summary>
        /// Reads a long run of scalars (score is the only signed one), then medicine and attribute
        /// through readLoopUInt2. The goods and reward fields come in id/count pairs read in
        /// numeric order.
        /// </summary>
        public static void ReadSysFightPointTitleVo(SysFightPointTitleVo obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.level = proto_util.readUInt(msdata);
            obj.grade = proto_util.readUInt(msdata);
            obj.score = proto_util.readInt(msdata);
            obj.name_level = proto_util.readString(msdata);
            obj.name_grade = proto_util.readString(msdata);
            obj.title = proto_util.readUInt(msdata);
            obj.floor = proto_util.readUInt(msdata);
            obj.goods1 = proto_util.readUInt(msdata);
            obj.goodsnum1 = proto_util.readUInt(msdata);
            obj.goods2 = proto_util.readUInt(msdata);
            obj.goodsnum2 = proto_util.readUInt(msdata);
            obj.reward1 = proto_util.readUInt(msdata);
            obj.rewardnum1 = proto_util.readUInt(msdata);
            obj.reward2 = proto_util.readUInt(msdata);
            obj.rewardnum2 = proto_util.readUInt(msdata);
            obj.medicine = DataRead_Ex.readLoopUInt2(msdata);
            obj.attribute = DataRead_Ex.readLoopUInt2(msdata);
        }

        /// <summary>
        /// Reads rank and rank_award as signed ints.
        /// </summary>
        public static void ReadSysFightReward(SysFightReward obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.rank = proto_util.readInt(msdata);
            obj.rank_award = proto_util.readInt(msdata);
        }

        /// <summary>
        /// Reads reward through readLoopUInt2 between the name and cost_diam_bind strings.
        /// cost_diam_bind is a string, while cost_diam right after it is a uint.
        /// </summary>
        public static void ReadSysFindBackVo(SysFindBackVo obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.id = proto_util.readUInt(msdata);
            obj.name = proto_util.readString(msdata);
            obj.reward = DataRead_Ex.readLoopUInt2(msdata);
            obj.cost_diam_bind = proto_util.readString(msdata);
            obj.cost_diam = proto_util.readUInt(msdata);
            obj.lvl = proto_util.readUInt(msdata);
            obj.times = proto_util.readUInt(msdata);
        }

        /// <summary>
        /// Reads team and far as unsigned values, then a looped drop group that ends the record.
        /// </summary>
        public static void ReadSysFishDrag(SysFishDrag obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.team = proto_util.readUInt(msdata);
            obj.far = proto_util.readUInt(msdata);
            obj.drop = DataRead_Ex.readLoopUInt(msdata);
        }

        /// <summary>
        /// Reads four consecutive unsigned scalars after unikey, with no strings or groups.
        /// </summary>
        public static void ReadSysFishRod(SysFishRod obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.trap = proto_util.readUInt(msdata);
            obj.angle = proto_util.readUInt(msdata);
            obj.team = proto_util.readUInt(msdata);
            obj.sub_lvl = proto_util.readUInt(msdata);
        }

        /// <summary>
        /// Reads three unsigned values, then receive as the only signed one.
        /// </summary>
        public static void ReadSysFlower(SysFlower obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.flower_id = proto_util.readUInt(msdata);
            obj.cost = proto_util.readUInt(msdata);
            obj.give = proto_util.readUInt(msdata);
            obj.receive = proto_util.readInt(msdata);
        }

        /// <summary>
        /// Reads a signed id, two strings, att and att_sum, then a signed charm.
        /// </summary>
        public static void ReadSysFlowerTargetVo(SysFlowerTargetVo obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.id = proto_util.readInt(msdata);
            obj.att = proto_util.readString(msdata);
            obj.att_sum = proto_util.readString(msdata);
            obj.charm = proto_util.readInt(msdata);
        }

        /// <summary>
        /// Reads an id, three strings, then the tips_item uint group that closes the record.
        /// </summary>
        public static void ReadSysFunctionOpen(SysFunctionOpen obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.id = proto_util.readInt(msdata);
            obj.function_name = proto_util.readString(msdata);
            obj.desc = proto_util.readString(msdata);
            obj.tips_desc = proto_util.readString(msdata);
            obj.tips_item = DataRead_Ex.readLoopUInt(msdata);
        }

        /// <summary>
        /// Reads a display-oriented record that mixes scalar types and four different looped
        /// readers. show_type uses readUByte, model_ratio uses readLoopUInt, show_angle uses
        /// readLoopInt2 and model_height uses readLoopInt. SysGiftVo reads show_angle and
        /// model_ratio with other readers.
        /// </summary>
        public static void ReadSysFunctionTrailerVo(SysFunctionTrailerVo obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.id = proto_util.readUInt(msdata);
            obj.type = proto_util.readUInt(msdata);
            obj.lvl = proto_util.readInt(msdata);
            obj.condition = proto_util.readUInt(msdata);
            obj.reward = DataRead_Ex.readLoopUInt(msdata);
            obj.title = proto_util.readString(msdata);
            obj.explain = proto_util.readString(msdata);
            obj.show_id = proto_util.readString(msdata);
            obj.show_type = proto_util.readUByte(msdata);
            obj.model_ratio = DataRead_Ex.readLoopUInt(msdata);
            obj.show_angle = DataRead_Ex.readLoopInt2(msdata);
            obj.tips_id = proto_util.readString(msdata);
            obj.model_height = DataRead_Ex.readLoopInt(msdata);
            obj.icon = proto_util.readString(msdata);
            obj.path = proto_util.readString(msdata);
            obj.guide = proto_util.readInt(msdata);
        }

        /// <summary>
        /// Reads signed level and exp, then the attribute group.
        /// </summary>
        public static void ReadSysFurnaceGrow(SysFurnaceGrow obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.level = proto_util.readInt(msdata);
            obj.exp = proto_util.readInt(msdata);
            obj.attribute = DataRead_Ex.readLoopUInt2(msdata);
        }

        /// <summary>
        /// Reads three signed ints, then a looped uint group, skill_other2.
        /// </summary>
        public static void ReadSysFurnaceItem(SysFurnaceItem obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.item_id = proto_util.readInt(msdata);
            obj.furnace_num = proto_util.readInt(msdata);
            obj.job = proto_util.readInt(msdata);
            obj.skill_other2 = DataRead_Ex.readLoopUInt(msdata);
        }

        /// <summary>
        /// Reads a looped goods group, then signed onetime and num, then four unsigned values.
        /// </summary>
        public static void ReadSysGiftBlackmarket(SysGiftBlackmarket obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.key = proto_util.readUInt(msdata);
            obj.goods = DataRead_Ex.readLoopUInt(msdata);
            obj.onetime = proto_util.readInt(msdata);
            obj.num = proto_util.readInt(msdata);
            obj.is_show = proto_util.readUInt(msdata);
            obj.refresh_time = proto_util.readUInt(msdata);
            obj.refresh_cost = proto_util.readUInt(msdata);
            obj.tag = proto_util.readUInt(msdata);
        }

        /// <summary>
        /// Reads two scalars, then price and price_show as two consecutive uint groups in that
        /// order.
        /// </summary>
        public static void ReadSysGiftConsume(SysGiftConsume obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.key = proto_util.readUInt(msdata);
            obj.drop_show = proto_util.readUInt(msdata);
            obj.price = DataRead_Ex.readLoopUInt(msdata);
            obj.price_show = DataRead_Ex.readLoopUInt(msdata);
        }

        /// <summary>
        /// Reads hurt_reward as a uint group, then two unsigned scalars.
        /// </summary>
        public static void ReadSysGiftDungeon(SysGiftDungeon obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.key = proto_util.readUInt(msdata);
            obj.hurt_reward = DataRead_Ex.readLoopUInt(msdata);
            obj.junp_map = proto_util.readUInt(msdata);
            obj.can_join = proto_util.readUInt(msdata);
        }

        /// <summary>
        /// Reads three unsigned scalars after unikey: key, day and drop.
        /// </summary>
        public static void ReadSysGiftLiveness(SysGiftLiveness obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.key = proto_util.readUInt(msdata);
            obj.day = proto_util.readUInt(msdata);
            obj.drop = proto_util.readUInt(msdata);
        }

        /// <summary>
        /// Reads interleaved scalars and uint groups. start_time, end_time, condition and goods are
        /// looped, each separated by scalar reads that must stay in place.
        /// </summary>
        public static void ReadSysGiftPassport(SysGiftPassport obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.key = proto_util.readUInt(msdata);
            obj.id = proto_util.readUInt(msdata);
            obj.desc = proto_util.readString(msdata);
            obj.week = proto_util.readUInt(msdata);
            obj.type = proto_util.readUInt(msdata);
            obj.start_time = DataRead_Ex.readLoopUInt(msdata);
            obj.end_time = DataRead_Ex.readLoopUInt(msdata);
            obj.sort = proto_util.readUInt(msdata);
            obj.condition = DataRead_Ex.readLoopUInt(msdata);
            obj.progress = proto_util.readUInt(msdata);
            obj.goods = DataRead_Ex.readLoopUInt(msdata);
            obj.stars = proto_util.readUInt(msdata);
            obj.turning = proto_util.readUInt(msdata);
        }

        /// <summary>
        /// Reads level and exp, then common and special through readLoopUInt2, and ends with a
        /// single uint show.
        /// </summary>
        public static void ReadSysGiftPassportLevel(SysGiftPassportLevel obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.level = proto_util.readUInt(msdata);
            obj.exp = proto_util.readUInt(msdata);
            obj.common = DataRead_Ex.readLoopUInt2(msdata);
            obj.special = DataRead_Ex.readLoopUInt2(msdata);
            obj.show = proto_util.readUInt(msdata);
        }

        /// <summary>
        /// Reads id, then exp as a readLoopUInt2 group, then update.
        /// </summary>
        public static void ReadSysGiftPassportOther(SysGiftPassportOther obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.id = proto_util.readUInt(msdata);
            obj.exp = DataRead_Ex.readLoopUInt2(msdata);
            obj.update = proto_util.readUInt(msdata);
        }

        /// <summary>
        /// Reads six unsigned scalars in sequence after unikey, with no strings or groups.
        /// </summary>
        public static void ReadSysGiftTaierxianli(SysGiftTaierxianli obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.key = proto_util.readUInt(msdata);
            obj.goods = proto_util.readUInt(msdata);
            obj.num = proto_util.readUInt(msdata);
            obj.price_type = proto_util.readUInt(msdata);
            obj.price = proto_util.readUInt(msdata);
            obj.next = proto_util.readUInt(msdata);
        }

        /// <summary>
        /// Reads four unsigned scalars after unikey: key, time, task_id and reward_show.
        /// </summary>
        public static void ReadSysGiftTime(SysGiftTime obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.key = proto_util.readUInt(msdata);
            obj.time = proto_util.readUInt(msdata);
            obj.task_id = proto_util.readUInt(msdata);
            obj.reward_show = proto_util.readUInt(msdata);
        }

        /// <summary>
        /// Reads goods through readLoopUInt3 and words through readLoopString2, the only use of
        /// that reader in this class. show_icon uses readLoopString, model_ratio is a single uint
        /// and show_angle a uint group. show_ads is the last read.
        /// </summary>
        public static void ReadSysGiftVo(SysGiftVo obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.id = proto_util.readInt(msdata);
            obj.type = proto_util.readInt(msdata);
            obj.goods = DataRead_Ex.readLoopUInt3(msdata);
            obj.mode_type = proto_util.readUInt(msdata);
            obj.model = DataRead_Ex.readLoopUInt(msdata);
            obj.show_icon = DataRead_Ex.readLoopString(msdata);
            obj.words = DataRead_Ex.readLoopString2(msdata);
            obj.model_ratio = proto_util.readUInt(msdata);
            obj.show_angle = DataRead_Ex.readLoopUInt(msdata);
            obj.model_hight = proto_util.readInt(msdata);
            obj.words_outside = proto_util.readString(msdata);
            obj.power_num = proto_util.readUInt(msdata);
            obj.price = proto_util.readUInt(msdata);
            obj.frequency = proto_util.readUInt(msdata);
            obj.show_price = proto_util.readUInt(msdata);
            obj.show_ads = proto_util.readString(msdata);
        }

    }
}
