/*
 * Fills config table records from a binary stream, one reader per record type. Each reader copies
 * fields into obj in one fixed order. Single values go through proto_util, and looped fields go
 * through DataRead_Ex's readLoop methods. Every read consumes its field from msdata, so each
 * call's order and width must match the layout of the data. One wrong, missing or extra read
 * shifts every later field of the record. Every record starts with unikey, read as an unsigned
 * int.
 */
using System.IO;
using Proto;

namespace com.game.data
{
    public partial class SysDataRead
    {
        /// <summary>
        /// The looped fields are spread among the single ones. drop1 comes after value, drop2 after
        /// exgoodsnum1, and drop3 and drop4 after exgoodsnum2, with the four drop_show fields last.
        /// So this reader's calls can't be grouped by kind.
        /// </summary>
        public static void ReadSysSubjobGoods(SysSubjobGoods obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.id = proto_util.readUInt(msdata);
            obj.type = proto_util.readUInt(msdata);
            obj.subtype = proto_util.readUInt(msdata);
            // name is this record's only string, read between subtype and item_show.
            obj.name = proto_util.readString(msdata);
            obj.item_show = proto_util.readUInt(msdata);
            obj.sub_lvl = proto_util.readUInt(msdata);
            obj.time = proto_util.readUInt(msdata);
            obj.vp = proto_util.readUInt(msdata);
            obj.sub_exp = proto_util.readUInt(msdata);
            obj.value = proto_util.readUInt(msdata);
            obj.drop1 = DataRead_Ex.readLoopUInt(msdata);
            obj.goods1 = proto_util.readUInt(msdata);
            obj.goodsnum1 = proto_util.readUInt(msdata);
            obj.goods2 = proto_util.readUInt(msdata);
            obj.goodsnum2 = proto_util.readUInt(msdata);
            obj.goods3 = proto_util.readUInt(msdata);
            obj.goodsnum3 = proto_util.readUInt(msdata);
            obj.grade = proto_util.readUInt(msdata);
            obj.color = proto_util.readUInt(msdata);
            obj.exgoods1 = proto_util.readUInt(msdata);
            obj.exgoodsnum1 = proto_util.readUInt(msdata);
            obj.drop2 = DataRead_Ex.readLoopUInt(msdata);
            obj.exgoods2 = proto_util.readUInt(msdata);
            obj.exgoodsnum2 = proto_util.readUInt(msdata);
            obj.drop3 = DataRead_Ex.readLoopUInt(msdata);
            obj.drop4 = DataRead_Ex.readLoopUInt(msdata);
            obj.drop_show1 = DataRead_Ex.readLoopUInt(msdata);
            obj.drop_show2 = DataRead_Ex.readLoopUInt(msdata);
            obj.drop_show3 = DataRead_Ex.readLoopUInt(msdata);
            obj.drop_show4 = DataRead_Ex.readLoopUInt(msdata);
        }

        /// <summary>
        /// name is read with readLoopString, not readString, and item_show with readLoopUInt2. In
        /// ReadSysSubjobGoods, item_show is a single readUInt, so fields with the same name do not
        /// share a layout.
        /// </summary>
        public static void ReadSysSubjobLvl(SysSubjobLvl obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.lvl = proto_util.readUInt(msdata);
            obj.type = proto_util.readUInt(msdata);
            obj.name = DataRead_Ex.readLoopString(msdata);
            obj.icon = DataRead_Ex.readLoopUInt(msdata);
            obj.exp = proto_util.readUInt(msdata);
            obj.gold = proto_util.readUInt(msdata);
            obj.guild = proto_util.readUInt(msdata);
            obj.role_lvl = proto_util.readUInt(msdata);
            obj.value = proto_util.readUInt(msdata);
            obj.item_show = DataRead_Ex.readLoopUInt2(msdata);
        }

        /// <summary>
        /// value is read second here, ahead of type and vp. The order differs from
        /// ReadSysSubjobGoods, so a read sequence can't be copied from one reader to the other.
        /// </summary>
        public static void ReadSysSubjobRandom(SysSubjobRandom obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.value = proto_util.readUInt(msdata);
            obj.type = proto_util.readUInt(msdata);
            obj.vp = proto_util.readUInt(msdata);
        }

        /// <summary>
        /// The three goods and goodsnum pairs are read alternately, a goods id then its count. The
        /// looped attribute read always comes last.
        /// </summary>
        public static void ReadSysSuit(SysSuit obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.id = proto_util.readUInt(msdata);
            obj.grade = proto_util.readUInt(msdata);
            obj.pos = proto_util.readUInt(msdata);
            obj.suit = proto_util.readUInt(msdata);
            obj.name = proto_util.readString(msdata);
            obj.goods1 = proto_util.readUInt(msdata);
            obj.goodsnum1 = proto_util.readUInt(msdata);
            obj.goods2 = proto_util.readUInt(msdata);
            obj.goodsnum2 = proto_util.readUInt(msdata);
            obj.goods3 = proto_util.readUInt(msdata);
            obj.goodsnum3 = proto_util.readUInt(msdata);
            obj.attribute = DataRead_Ex.readLoopUInt2(msdata);
        }

        /// <summary>
        /// pos is a looped read here, but ReadSysSuit reads pos as a single unsigned int. name
        /// follows pos, and the looped attribute ends the record.
        /// </summary>
        public static void ReadSysSuitAttVo(SysSuitAttVo obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.id = proto_util.readUInt(msdata);
            obj.type = proto_util.readUInt(msdata);
            obj.suit = proto_util.readUInt(msdata);
            obj.grade = proto_util.readUInt(msdata);
            obj.num = proto_util.readUInt(msdata);
            obj.pos = DataRead_Ex.readLoopUInt(msdata);
            obj.name = proto_util.readString(msdata);
            obj.attribute = DataRead_Ex.readLoopUInt2(msdata);
        }

        /// <summary>
        /// The looped reward comes right after name. Six single unsigned ints follow, ending with
        /// guide_id.
        /// </summary>
        public static void ReadSysSweep(SysSweep obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.id = proto_util.readUInt(msdata);
            obj.name = proto_util.readString(msdata);
            obj.reward = DataRead_Ex.readLoopUInt2(msdata);
            obj.cost_diam_bind = proto_util.readUInt(msdata);
            obj.cost_diam_bind_multy = proto_util.readUInt(msdata);
            obj.lvl = proto_util.readUInt(msdata);
            obj.times = proto_util.readUInt(msdata);
            obj.type = proto_util.readUInt(msdata);
            obj.guide_id = proto_util.readUInt(msdata);
        }

        /// <summary>
        /// This reader makes 34 reads of mixed widths. Signed readInt covers taskId, type, subType,
        /// order, exp, gold, guild_con and is_visible, while unikey and dailyact_id use readUInt.
        /// level and req are read as strings, not numbers.
        /// </summary>
        public static void ReadSysTask(SysTask obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.taskId = proto_util.readInt(msdata);
            obj.name = proto_util.readString(msdata);
            obj.type = proto_util.readInt(msdata);
            obj.subType = proto_util.readInt(msdata);
            obj.order = proto_util.readInt(msdata);
            obj.level = proto_util.readString(msdata);
            obj.req = proto_util.readString(msdata);
            obj.ins_req = DataRead_Ex.readLoopUInt(msdata);
            obj.npcMid = proto_util.readString(msdata);
            obj.kill_monster = proto_util.readString(msdata);
            obj.item_reward = proto_util.readString(msdata);
            obj.exp = proto_util.readInt(msdata);
            obj.gold = proto_util.readInt(msdata);
            obj.guild_con = proto_util.readInt(msdata);
            obj.is_visible = proto_util.readInt(msdata);
            // auto_com is the only bool in this record, read between is_visible and change.
            obj.auto_com = proto_util.readBool(msdata);
            obj.change = proto_util.readString(msdata);
            obj.dailyact_id = proto_util.readUInt(msdata);
            // task_effect is the only readLoopUShort in this file.
            obj.task_effect = DataRead_Ex.readLoopUShort(msdata);
            // From here to the end of the record there are fifteen strings in a row, ending with
            // talk_com_3.
            obj.accept_text = proto_util.readString(msdata);
            obj.uncom_text = proto_util.readString(msdata);
            obj.com_text = proto_util.readString(msdata);
            obj.lvlup_text = proto_util.readString(msdata);
            obj.trace_accept = proto_util.readString(msdata);
            obj.trace_uncom = proto_util.readString(msdata);
            obj.trace_com = proto_util.readString(msdata);
            obj.talk_accept_1 = proto_util.readString(msdata);
            obj.talk_accept_2 = proto_util.readString(msdata);
            obj.talk_accept_3 = proto_util.readString(msdata);
            obj.talk_mid = proto_util.readString(msdata);
            obj.talk_com_1 = proto_util.readString(msdata);
            obj.talk_com_2 = proto_util.readString(msdata);
            obj.talk_com_3 = proto_util.readString(msdata);
        }

        /// <summary>
        /// id and group are signed reads. mon, reward_show, first_reward and group_name are
        /// strings, and group_name is read last.
        /// </summary>
        public static void ReadSysTeamDungeonVo(SysTeamDungeonVo obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.id = proto_util.readInt(msdata);
            obj.mon = proto_util.readString(msdata);
            obj.reward_show = proto_util.readString(msdata);
            obj.first_reward = proto_util.readString(msdata);
            obj.group = proto_util.readInt(msdata);
            obj.group_name = proto_util.readString(msdata);
        }

        /// <summary>
        /// lvl is a looped read, while times and map are single unsigned ints. trans and describe
        /// are strings read between map and target_monster.
        /// </summary>
        public static void ReadSysTeamTask(SysTeamTask obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.id = proto_util.readUInt(msdata);
            obj.lvl = DataRead_Ex.readLoopUInt(msdata);
            obj.times = proto_util.readUInt(msdata);
            obj.map = proto_util.readUInt(msdata);
            obj.trans = proto_util.readString(msdata);
            obj.describe = proto_util.readString(msdata);
            obj.target_monster = proto_util.readUInt(msdata);
            obj.xm_num = proto_util.readUInt(msdata);
        }

        /// <summary>
        /// desc is a string read right after id. The three unsigned ints sort, turning and score
        /// close the record.
        /// </summary>
        public static void ReadSysTeilTreasure(SysTeilTreasure obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.id = proto_util.readUInt(msdata);
            obj.desc = proto_util.readString(msdata);
            obj.sort = proto_util.readUInt(msdata);
            obj.turning = proto_util.readUInt(msdata);
            obj.score = proto_util.readUInt(msdata);
        }

        /// <summary>
        /// icon is read with readLoopString, and icon_reward with readLoopUInt, after the single
        /// goods id.
        /// </summary>
        public static void ReadSysTeilTreasureReward(SysTeilTreasureReward obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.id = proto_util.readUInt(msdata);
            obj.goods = proto_util.readUInt(msdata);
            obj.icon = DataRead_Ex.readLoopString(msdata);
            obj.icon_reward = DataRead_Ex.readLoopUInt(msdata);
        }

        /// <summary>
        /// lvl is a signed readInt, and interval is read as a string, not a number, before content
        /// and tips.
        /// </summary>
        public static void ReadSysTipsVo(SysTipsVo obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.lvl = proto_util.readInt(msdata);
            obj.interval = proto_util.readString(msdata);
            obj.content = proto_util.readString(msdata);
            obj.tips = proto_util.readString(msdata);
        }

        /// <summary>
        /// res_type is read unsigned but res_id signed. color is a looped read, while border_color
        /// is a string. The record ends after 14 reads with desc.
        /// </summary>
        public static void ReadSysTitleVo(SysTitleVo obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.id = proto_util.readInt(msdata);
            obj.type = proto_util.readInt(msdata);
            obj.name = proto_util.readString(msdata);
            obj.intro = proto_util.readString(msdata);
            obj.res_type = proto_util.readUInt(msdata);
            obj.res_id = proto_util.readInt(msdata);
            obj.color = DataRead_Ex.readLoopUInt(msdata);
            obj.border_color = proto_util.readString(msdata);
            obj.attr = proto_util.readString(msdata);
            obj.capacity = proto_util.readInt(msdata);
            obj.condition = proto_util.readString(msdata);
            obj.last_time = proto_util.readInt(msdata);
            obj.desc = proto_util.readString(msdata);
        }

        /// <summary>
        /// Two bools are read, show after name and map_show at the end, with the unsigned effect
        /// between them.
        /// </summary>
        public static void ReadSysTransPosVo(SysTransPosVo obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.id = proto_util.readInt(msdata);
            obj.type = proto_util.readInt(msdata);
            obj.sub_type = proto_util.readInt(msdata);
            obj.level = proto_util.readInt(msdata);
            obj.name = proto_util.readString(msdata);
            obj.show = proto_util.readBool(msdata);
            obj.effect = proto_util.readUInt(msdata);
            obj.map_show = proto_util.readBool(msdata);
        }

        /// <summary>
        /// earning is read with readLoopULong2, the only 64-bit looped read in this file. time
        /// closes the record.
        /// </summary>
        public static void ReadSysTransPower(SysTransPower obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.id = proto_util.readUInt(msdata);
            obj.role_level = proto_util.readUInt(msdata);
            obj.num = proto_util.readUInt(msdata);
            obj.earning = DataRead_Ex.readLoopULong2(msdata);
            obj.time = proto_util.readUInt(msdata);
        }

        /// <summary>
        /// This reader makes 21 reads. recycle and show_name are bools between print and
        /// model_radio. After the bools, every field is unsigned except the strings text and
        /// action.
        /// </summary>
        public static void ReadSysTrapVo(SysTrapVo obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.id = proto_util.readInt(msdata);
            obj.name = proto_util.readString(msdata);
            obj.type = proto_util.readInt(msdata);
            obj.subType = proto_util.readInt(msdata);
            obj.delay = proto_util.readInt(msdata);
            obj.interval = proto_util.readInt(msdata);
            obj.range = proto_util.readInt(msdata);
            obj.data = proto_util.readString(msdata);
            obj.res = proto_util.readInt(msdata);
            obj.print = proto_util.readUInt(msdata);
            obj.recycle = proto_util.readBool(msdata);
            obj.show_name = proto_util.readBool(msdata);
            obj.model_radio = proto_util.readUInt(msdata);
            obj.collect_time = proto_util.readUInt(msdata);
            obj.text = proto_util.readString(msdata);
            obj.angle = proto_util.readUInt(msdata);
            obj.action = proto_util.readString(msdata);
            obj.path = proto_util.readUInt(msdata);
            obj.active = proto_util.readUInt(msdata);
            obj.is_stop = proto_util.readUInt(msdata);
        }

        /// <summary>
        /// type and subtype are read with readUByte, a narrower read than the type fields of the
        /// other readers.
        /// </summary>
        public static void ReadSysTreasurePreview(SysTreasurePreview obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.id = proto_util.readUInt(msdata);
            obj.type = proto_util.readUByte(msdata);
            obj.subtype = proto_util.readUByte(msdata);
        }

        /// <summary>
        /// name and name_to are strings read between guide_type and guide_to. The rest are unsigned
        /// ints.
        /// </summary>
        public static void ReadSysUpgrade(SysUpgrade obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.id = proto_util.readUInt(msdata);
            obj.guide_type = proto_util.readUInt(msdata);
            obj.name = proto_util.readString(msdata);
            obj.name_to = proto_util.readString(msdata);
            obj.guide_to = proto_util.readUInt(msdata);
            obj.level = proto_util.readUInt(msdata);
            obj.time = proto_util.readUInt(msdata);
            obj.role_level = proto_util.readUInt(msdata);
            obj.task_type = proto_util.readUInt(msdata);
        }

        /// <summary>
        /// type and vip are signed reads, and value is read as a string.
        /// </summary>
        public static void ReadSysVipDroitVo(SysVipDroitVo obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.type = proto_util.readInt(msdata);
            obj.vip = proto_util.readInt(msdata);
            obj.value = proto_util.readString(msdata);
        }

        /// <summary>
        /// show_angle is a signed looped read, unlike reward and model, which are unsigned loops.
        /// model_height is a signed readInt while model_size is unsigned.
        /// </summary>
        public static void ReadSysVipGiftVo(SysVipGiftVo obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.level = proto_util.readUInt(msdata);
            obj.reward = DataRead_Ex.readLoopUInt(msdata);
            obj.model = DataRead_Ex.readLoopUInt(msdata);
            obj.model_type = proto_util.readUInt(msdata);
            obj.show_angle = DataRead_Ex.readLoopInt(msdata);
            obj.model_size = proto_util.readUInt(msdata);
            obj.model_height = proto_util.readInt(msdata);
        }

        /// <summary>
        /// Here reward is a string, while ReadSysVipGiftVo reads a field with the same name as
        /// looped unsigned ints.
        /// </summary>
        public static void ReadSysVipInfoVo(SysVipInfoVo obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.id = proto_util.readInt(msdata);
            obj.vip = proto_util.readInt(msdata);
            obj.describe = proto_util.readString(msdata);
            obj.exp = proto_util.readInt(msdata);
            obj.reward = proto_util.readString(msdata);
            obj.diam_bonus = proto_util.readInt(msdata);
        }

        /// <summary>
        /// After sixteen single fields, with name as the only string, the looped other and then
        /// attribute end the record.
        /// </summary>
        public static void ReadSysWardrobe(SysWardrobe obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.id = proto_util.readUInt(msdata);
            obj.name = proto_util.readString(msdata);
            obj.icon = proto_util.readUInt(msdata);
            obj.model = proto_util.readUInt(msdata);
            obj.print = proto_util.readUInt(msdata);
            obj.head_model = proto_util.readUInt(msdata);
            obj.head_print = proto_util.readUInt(msdata);
            obj.hair = proto_util.readUInt(msdata);
            obj.hair_print = proto_util.readUInt(msdata);
            obj.quality = proto_util.readUInt(msdata);
            obj.role = proto_util.readUInt(msdata);
            obj.sex = proto_util.readUInt(msdata);
            obj.type = proto_util.readUInt(msdata);
            obj.goods = proto_util.readUInt(msdata);
            obj.show = proto_util.readUInt(msdata);
            obj.other = DataRead_Ex.readLoopUInt(msdata);
            obj.attribute = DataRead_Ex.readLoopUInt2(msdata);
        }

        /// <summary>
        /// After id come seven strings, read from monday to sunday in weekday order.
        /// </summary>
        public static void ReadSysWeekActivityVo(SysWeekActivityVo obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.id = proto_util.readUInt(msdata);
            obj.monday = proto_util.readString(msdata);
            obj.tuesday = proto_util.readString(msdata);
            obj.wednesday = proto_util.readString(msdata);
            obj.thursday = proto_util.readString(msdata);
            obj.friday = proto_util.readString(msdata);
            obj.saturday = proto_util.readString(msdata);
            obj.sunday = proto_util.readString(msdata);
        }

        /// <summary>
        /// id and drop_num are signed reads, and award_id is unsigned.
        /// </summary>
        public static void ReadSysWeekHappy(SysWeekHappy obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.id = proto_util.readInt(msdata);
            obj.desc_name = proto_util.readString(msdata);
            obj.desc = proto_util.readString(msdata);
            obj.drop_num = proto_util.readInt(msdata);
            obj.award_id = proto_util.readUInt(msdata);
        }

        /// <summary>
        /// dungeon and robot_pet are looped reads, with the single unsigned robot read between
        /// them.
        /// </summary>
        public static void ReadSysWildbossAiVo(SysWildbossAiVo obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.dungeon = DataRead_Ex.readLoopUInt(msdata);
            obj.robot = proto_util.readUInt(msdata);
            obj.robot_pet = DataRead_Ex.readLoopUInt(msdata);
        }

        /// <summary>
        /// After icon come four looped reads that alternate readLoopUInt and readLoopUInt2: goods,
        /// target, goods_special, target_special.
        /// </summary>
        public static void ReadSysWingEquipVo(SysWingEquipVo obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.grade = proto_util.readUInt(msdata);
            obj.pos = proto_util.readUInt(msdata);
            obj.name = proto_util.readString(msdata);
            obj.icon = proto_util.readUInt(msdata);
            obj.goods = DataRead_Ex.readLoopUInt(msdata);
            obj.target = DataRead_Ex.readLoopUInt2(msdata);
            obj.goods_special = DataRead_Ex.readLoopUInt(msdata);
            obj.target_special = DataRead_Ex.readLoopUInt2(msdata);
        }

        /// <summary>
        /// level, star and wing are signed single reads. goods, exp and aptitude_max are signed
        /// looped reads, and the unsigned looped attribute comes last.
        /// </summary>
        public static void ReadSysWingGrowVo(SysWingGrowVo obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.level = proto_util.readInt(msdata);
            obj.star = proto_util.readInt(msdata);
            obj.name = proto_util.readString(msdata);
            obj.goods = DataRead_Ex.readLoopInt(msdata);
            obj.wing = proto_util.readInt(msdata);
            obj.exp = DataRead_Ex.readLoopInt(msdata);
            obj.aptitude_max = DataRead_Ex.readLoopInt(msdata);
            obj.attribute = DataRead_Ex.readLoopUInt2(msdata);
        }

        /// <summary>
        /// Three unsigned ints come first, then the looped attribute.
        /// </summary>
        public static void ReadSysWingSuitVo(SysWingSuitVo obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.level = proto_util.readUInt(msdata);
            obj.count = proto_util.readUInt(msdata);
            obj.attribute = DataRead_Ex.readLoopUInt2(msdata);
        }

        /// <summary>
        /// goods is a looped read between icon and model. attribute ends the record with
        /// readLoopUInt2.
        /// </summary>
        public static void ReadSysWingVo(SysWingVo obj, MemoryStream msdata)
        {
            obj.unikey = proto_util.readUInt(msdata);
            obj.id = proto_util.readUInt(msdata);
            obj.level = proto_util.readUInt(msdata);
            obj.name = proto_util.readString(msdata);
            obj.qlty = proto_util.readUInt(msdata);
            obj.icon = proto_util.readUInt(msdata);
            obj.goods = DataRead_Ex.readLoopUInt(msdata);
            obj.model = proto_util.readUInt(msdata);
            obj.print = proto_util.readUInt(msdata);
            obj.attribute = DataRead_Ex.readLoopUInt2(msdata);
        }
    }
}
