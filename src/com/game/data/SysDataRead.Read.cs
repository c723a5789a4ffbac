//************************************************************************
// 文件名:    SysDataRead.cs
// 描述:    	客户端配置数据加载类，该文件为生成工具生成，请勿修改
// 创建时间:	2013-1-30  22:36
//************************************************************************

using System.Collections.Generic;

using Proto;

namespace com.game.data
{
    //sys_achievement_title.xml	成就称谓表
    //sys_achievement_type.xml	成就类型表
    //sys_achievement.xml	成就主表
    //sys_activity.xml	ucd活动表
    //sys_adventure.xml	冒险表
    //sys_arena.xml	天境竞技
    //sys_arena_rank.xml	PK排名奖励配置表
    //sys_attr_price.xml	术符洗练价格
    //sys_auction.xml	拍卖
    //sys_auto_eject_ui.xml	自动弹出UI配置
    //sys_babel_tower.xml	封魔塔
    //sys_babel_tower_reward.xml	封魔塔通关奖励
    //sys_bingo_vo.xml	宾果卡配置
    //sys_blood.xml	血脉
    //sys_blood_activate.xml	血脉激活
    //sys_blood_enhance.xml	血脉强化
    //sys_blood_equip_combine.xml	血脉符文合成
    //sys_blood_equip_echange.xml	血脉符文兑换
    //sys_blood_evolve.xml	血脉进阶
    //sys_blood_soul.xml	血脉聚魂
    //sys_blood_talent.xml	血脉天赋
    //sys_blood_talent_skill.xml	血脉天赋技能
    //sys_blood_trans.xml	血脉transition
    //sys_boss_fight.xml	BOSS乱斗评分
    //sys_boss_manual.xml	BOSS乱斗BOSS卡牌id
    //sys_boss_manual_suit.xml	BOSS乱斗套装加成
    //sys_buff_attr_vo.xml	buff属性解释配置
    //sys_buff_vo.xml	buff解析
    //sys_campfire.xml	篝火表
    //sys_card_reward.xml	卡牌奖励
    //sys_carnival.xml	嘉年华排行榜奖励
    //sys_carnival_reward.xml	嘉年华排行奖励排名配置
    //sys_challenge_lord_auction_vo.xml	玩家竞拍
    //sys_challenge_lord_reward_fight_vo.xml	玩家拿到的竞拍奖励表
    //sys_challenge_lord_reward_guild_vo.xml	公会拿到的竞拍奖励表
    //sys_challenge_lord_vo.xml	怪物攻城
    //sys_chapter_target_vo.xml	通关目标表
    //sys_chapter_vo.xml	地图基础信息
    //sys_city_vo.xml	城镇表
    //sys_combine_type_vo.xml	背包飘字表
    //sys_combine_vo.xml	合成表
    //sys_copy_notice.xml	副本规则
    //sys_crontab_activity.xml	定时活动表
    //sys_daily_activity_vo.xml	定时活动
    //sys_daily_task_vo.xml	每日任务对应所需活跃度和对应宝箱
    //sys_demon_tower.xml	日常副本>>除魔塔
    //sys_digger.xml	挖宝表
    //sys_drop.xml	掉落表
    //sys_dungeon_envent_vo.xml	副本事件表
    //sys_dungeon_material.xml	副本开启条件
    //sys_dungeon_mon.xml	副本怪物刷新表
    //sys_dungeon_reward_vo.xml	副本评分奖励
    //sys_dungeon_team.xml	副本组队
    //sys_dungeon_tree_vo.xml	副本下一场景指引
    //sys_elesoul.xml	元素聚魂表
    //sys_elesoul_ball.xml	元素聚魂球
    //sys_elesoul_level.xml	元素聚魂行级
    //sys_enhance.xml	强化表
    //sys_enhance_suit.xml	强化表——主要用于处理4件套效果
    //sys_equip_open_two.xml	气血/物防/法防位置开启
    //sys_equip_star_vo.xml	装备星阶强化
    //sys_equip_vo.xml	装备表
    //sys_error_code_vo.xml	后台错误码对应不同语言配置
    //sys_exchange_crystal_type_vo.xml	结晶兑换字段
    //sys_exchange_crystal_vo.xml	结晶兑换表
    //sys_exp_dungeon_vo.xml	经验副本表
    //sys_exp_extra.xml	经验额外加成
    //sys_family_boss.xml	家族boss
    //sys_family_boss_award.xml	家族boss派发奖励表
    //sys_festival.xml	节日表
    //sys_fight_point.xml	评分分类表
    //sys_fight_point_title_vo.xml	评分称号表
    //sys_fight_reward.xml	评分等级对应称号
    //sys_find_back_vo.xml	找回 型配置
    //sys_fish_drag.xml	钓鱼拖动条对应的奖励表
    //sys_fish_rod.xml	钓鱼鱼竿表
    //sys_flower.xml	鲜花表
    //sys_flower_target_vo.xml	鲜花返利表
    //sys_function_open.xml	功能开关
    //sys_function_trailer_vo.xml	功能预览表
    //sys_furnace_grow.xml	天界熔炉锻造成长表
    //sys_furnace_item.xml	天界熔炉物品养成表
    //sys_gift_blackmarket.xml	黑市礼包
    //sys_gift_consume.xml	累计消费礼包
    //sys_gift_dungeon.xml	副本礼包
    //sys_gift_liveness.xml	累计活跃礼包
    //sys_gift_passport.xml	通行证礼包
    //sys_gift_passport_level.xml	通行证等级条件表
    //sys_gift_passport_other.xml	海外版通行证任务表
    //sys_gift_taierxianli.xml	贴儿限礼奖励
    //sys_gift_time.xml	限时礼包
    //sys_gift_vo.xml	礼包表
    //sys_guarder.xml	神兽守卫表
    //sys_guarder_exp.xml	神兽守护经验表
    //sys_guide_limit_vo.xml	练功指引对应关卡条件表
    //sys_guide_product.xml	练功指引产出排序表
    //sys_guide_vo.xml	练功指引表
    //sys_guild_activity_reward_vo.xml	公会宴会贡献奖励
    //sys_guild_auction.xml	公会拍卖玩法
    //sys_guild_level_vo.xml	公会等级配置表
    //sys_guild_list_vo.xml	公会表分页配置
    //sys_guild_position.xml	公会职位权限设置表
    //sys_guild_red_packet_vo.xml	违禁词库
    //sys_guild_robber_vo.xml	军团夺宝
    //sys_guild_shop_vo.xml	公会商店表
    //sys_guildwar_point_reward.xml	积分奖励表
    //sys_guildwar_reward.xml	公会战胜利奖励表
    //sys_guildwar_reward_person.xml	个人胜利奖励表
    //sys_head_vo.xml	头像表
    //sys_helper.xml	小助手
    //sys_initial_charge.xml	首充礼包
    //sys_intimate_target_vo.xml	亲密度
    //sys_invite_code_reward.xml	邀请码
    //sys_item_tips.xml	物品来源描述
    //sys_item_vo.xml	物品表
    //sys_job.xml	职业表
    //sys_job_damage_ratio_vo.xml	职业伤害比列
    //sys_killer_collection_vo.xml	弑神者项圈测试表
    //sys_king.xml	王座
    //sys_king_task.xml	王座任务
    //sys_list_activity_vo.xml	活动列表
    //sys_liveness_vo.xml	日常活跃度表
    //sys_login_gift_vo.xml	七天登录
    //sys_love_belief.xml	誓言墙数据
    //sys_love_belief_lvl.xml	誓言墙等级数据
    //sys_love_box_vo.xml	情缘宝箱
    //sys_love_choic.xml	情缘抉择
    //sys_love_fight_rank_vo.xml	情缘大乱斗排名奖励
    //sys_love_fight_reward_vo.xml	缘大乱斗奖励领取条件
    //sys_love_fight_vo.xml	情缘大乱斗
    //sys_love_first_vo.xml	缘分日宴活动
    //sys_love_reward_vo.xml	匹配成功奖励
    //sys_love_ring_vo.xml	情缘礼戒
    //sys_love_task_vo.xml	情缘任务
    //sys_love_wedding.xml	情缘宴会表
    //sys_love_wishing_question_vo.xml	情缘许愿题库
    //sys_love_wishing_tree_vo.xml	情缘许愿树活动奖励
    //sys_love_wishing_vo.xml	情缘许愿树
    //sys_magic_medicine.xml	神药表
    //sys_map_power_factor_vo.xml	
    //sys_map_vo.xml	地图基础表
    //sys_mining_gold.xml	挖矿规则表
    //sys_mining_war.xml	挖矿战规则表
    //sys_misc_client.xml	客戶端常數表
    //sys_money_bar.xml	进度条表
    //sys_money_tree_vo.xml	摇钱树表
    //sys_monster_adapt_rule_vo.xml	怪物适应规则
    //sys_monster_ai_vo.xml	怪物AI配置
    //sys_monster_book_base.xml	怪物图鉴基础表
    //sys_monster_book_levelres.xml	怪物图鉴等级分类资源表
    //sys_monster_book_level_up.xml	怪物图鉴巅峰突破表
    //sys_monster_book_qualityres.xml	怪物图鉴品质分类资源表
    //sys_monster_book_star_up.xml	怪物图鉴升阶表
    //sys_monster_invasion.xml	
    //sys_monster_pos_vo.xml	怪物定位配置
    //sys_monster_vo.xml	怪物表
    //sys_mount.xml	坐骑表
    //sys_mount_equip_vo.xml	坐骑装备基础表
    //sys_mount_grow.xml	坐骑成长表
    //sys_mount_suit_vo.xml	坐骑进阶套装基础表
    //sys_mysterious_place.xml	神秘之地
    //sys_npc_vo.xml	NPC配置表
    //sys_off_hook_vo.xml	挂机时间
    //sys_partner_skill_vo.xml	伙伴技能表
    //sys_pay.xml	充值配置
    //sys_pet_att.xml	宠物成长资质技能表
    //sys_pet_awaken.xml	宠物成长资质技能
    //sys_pet_base.xml	宠物基础表，判断宠物品质
    //sys_pet_level.xml	
    //sys_pet_levelvalue.xml	宠物等级表
    //sys_pet_magicskill_vo.xml	
    //sys_pet_other.xml	宠物其它表
    //sys_pet_star.xml	宠物星级表
    //sys_pet_starcard.xml	
    //sys_phone_adaptor.xml	机型适配
    //sys_polish_price.xml	术符价格表
    //sys_polish_term.xml	术符词条表
    //sys_pre_load_vo.xml	预加载资源表
    //sys_price_vo.xml	价格表
    //sys_pubg_goal_reward.xml	吃鸡玩法个人成就奖励表
    //sys_pubg_rank_reward.xml	吃鸡玩法排名奖励
    //sys_pubg_safe_vo.xml	吃鸡玩法安全区
    //sys_pubg_title_vo.xml	吃鸡玩法称号表
    //sys_pubg_vo.xml	吃鸡玩法
    //sys_quiz_reward.xml	答题排行奖励
    //sys_quiz_vo.xml	答题
    //sys_ready_load_vo.xml	预加载资源表
    //sys_red_packet.xml	红包表
    //sys_refine.xml	炼化配置
    //sys_ring_vo.xml	情缘对戒
    //sys_robber_treasure.xml	军团夺宝表
    //sys_role_base_info_vo.xml	天生属性表
    //sys_role_grow_up.xml	角色成长
    //sys_rumor.xml	散播爱的谣言播报
    //sys_seven_day_reward_vo.xml	七天登录额外奖励
    //sys_seven_day_vo.xml	七天目标任务
    //sys_sign_reward.xml	签到补签奖励表
    //sys_sign_vo.xml	签到奖励
    //sys_skill_action_vo.xml	技能动作基础表
    //sys_skill_base_vo.xml	技能基础表
    //sys_skill_trans.xml	技能转换
    //sys_skill_trans_exp.xml	技能转换经验表
    //sys_sodom.xml	罪恶之城
    //sys_special_gift.xml	专属礼包
    //sys_special_task_vo.xml	特殊任务表
    //sys_star_craft_goal_reward.xml	星际争霸个人成就奖励表
    //sys_star_craft_rank_reward.xml	星际争霸排名奖励
    //sys_star_craft_title_vo.xml	星际争霸称号表
    //sys_stores_vo.xml	商店表
    //sys_strenthen_guide.xml	引导强化
    //sys_subcontract_vo.xml	分包结晶表
    //sys_subjob_goods.xml	副职技能研究可合成物品表
    //sys_subjob_lvl.xml	副职等级
    //sys_subjob_random.xml	副职技能研究
    //sys_suit.xml	套装表
    //sys_suit_att_vo.xml	技能词汇表
    //sys_sweep.xml	扫荡表
    //sys_task.xml	任务表
    //sys_team_dungeon_vo.xml	组队副本配置
    //sys_team_task.xml	团队任务
    //sys_teil_treasure.xml	引魂归墟抽奖描述
    //sys_teil_treasure_reward.xml	引魂归墟
    //sys_tips_vo.xml	tips表现配置
    //sys_title_vo.xml	称号表
    //sys_trans_pos_vo.xml	跳转坐标配置
    //sys_trans_power.xml	战力转换表
    //sys_trap_vo.xml	陷阱机关配置表
    //sys_treasure_preview.xml	宝图预览表
    //sys_upgrade.xml	跨版本升级表表
    //sys_vip_droit_vo.xml	VIP特权配置
    //sys_vip_gift_vo.xml	vip礼包购买配置
    //sys_vip_info_vo.xml	vip信息配置
    //sys_wardrobe.xml	衣柜表
    //sys_week_activity_vo.xml	周末活动
    //sys_week_happy.xml	金秋QQ彩蛋
    //sys_wildboss_ai_vo.xml	野外BOSSAI配置
    //sys_wing_equip_vo.xml	羽翼装备基础表
    //sys_wing_grow_vo.xml	羽翼成长
    //sys_wing_suit_vo.xml	羽翼套装基础表
    //sys_wing_vo.xml	羽翼_翅膀表
    public partial class SysDataRead
    {
        /// <summary>
        /// Parses the packed configuration blob into one map per table, collected under the table
        /// name stored in the blob. The layout is purely positional: exactly 241 tables follow one
        /// another in the order below, and each is a name string, a ushort record count, then that
        /// many records. The record type for each table comes from its position in this method,
        /// never from the name it reads. The blob must therefore list its tables in this same
        /// order, with the record layouts these readers expect. After the first mismatch, every
        /// later table is misread. Records are stored as object, so callers must cast each one to
        /// the type its table was parsed as. Nothing here catches exceptions, so any failure leaves
        /// the caller with no dictionary at all.
        /// </summary>
        public static Dictionary<string, Dictionary<uint, object>> Read(byte[] data)
        {
            // Copy the input into a growable MemoryStream so that every proto_util read below
            // shares one stream. Its Position carries over from one read to the next, so each
            // table begins exactly where the previous one stopped. A null data argument fails here
            // at data.Length, before anything is parsed.
            System.IO.MemoryStream stream = new System.IO.MemoryStream();
            stream.Write(data, 0, data.Length);
            // Write leaves Position at data.Length, one past the last byte. Resetting it to 0 is
            // required. Without the reset, the first readString would start at the end of the
            // stream with nothing left to read.
            stream.Position = 0;

            // The outer map is keyed by the name string read from the blob for each table, and its
            // value is that table's record map. Dictionary.Add throws ArgumentException on a
            // repeated key, so two tables in one blob must never carry the same name.
            Dictionary<string, Dictionary<uint, object>> ret = new Dictionary<string, Dictionary<uint, object>>();
            
            // These three locals are reused by every table block below, and each block overwrites
            // all three. Reassigning currMap loses nothing, because every earlier map is already
            // stored in ret and stays reachable there.
            string fileName = null;
            Dictionary<uint, object> currMap = null;
            ushort count = 0;
            
            // Table 1 of 241 starts at byte offset 0. Every block does the same four steps in this
            // order: read the name, create and register an empty map, read the ushort record
            // count, then read that many records.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            // The map is registered in ret before any record is read. The records are then added
            // through currMap, which refers to the same map object that ret holds, so they appear
            // in ret as they are added.
            ret.Add(fileName, currMap);
            // The count is a ushort, so one table holds at most 65535 records. A count of 0 skips
            // the loop and leaves an empty map in ret. The next table's name is then read straight
            // after this count.
            count = proto_util.readUShort(stream);
            // Worked example: a count of 3 runs the body for i = 0, 1 and 2 and reads three
            // records back to back. The int counter cannot overflow, because it stops at 65535 at
            // most.
            for (int i = 0; i < count; i++)
            {
                // A new instance is created on every iteration, so each map entry is its own
                // object. If one instance were reused, every key in this table would point at the
                // same, last-read record.
                SysAchievementTitleVo obj = new SysAchievementTitleVo();
                // ReadSysAchievementTitleVo must consume exactly one record's bytes. Reading one
                // byte too many or too few shifts the start of every later record and every later
                // table in the blob.
                ReadSysAchievementTitleVo(obj, stream);
                // The key is whatever unikey holds after the reader returns. Keys need to be
                // unique only within this table. Two records with the same unikey make Add throw
                // ArgumentException, which ends the whole parse.
                currMap.Add(obj.unikey, obj);
            }

            // Table 2, SysAchievementTypeVo, begins exactly where the last SysAchievementTitleVo
            // record ended. There is no length prefix that would let the parse skip ahead to it.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysAchievementTypeVo obj = new SysAchievementTypeVo();
                ReadSysAchievementTypeVo(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 3, SysAchievementVo. Its map is separate from those of tables 1 and 2, so the
            // same unikey may appear in all three without a clash.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysAchievementVo obj = new SysAchievementVo();
                ReadSysAchievementVo(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 4, SysActivity. A lookup in ret needs the name string the blob stores for this
            // table, because the type name is never used as a key.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysActivity obj = new SysActivity();
                ReadSysActivity(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 5, SysAdventure. Even with no records, the blob must still carry this name and
            // a zero count, or table 6 would be read from the wrong bytes.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysAdventure obj = new SysAdventure();
                ReadSysAdventure(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 6, SysArena. Its count is read into the shared count variable, replacing table
            // 5's value before this loop uses it.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysArena obj = new SysArena();
                ReadSysArena(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 7, SysArenaRank, has its own map, so a unikey that also occurs in table 6
            // names a different record here.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysArenaRank obj = new SysArenaRank();
                ReadSysArenaRank(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 8, SysAttrPrice. If the count reads 2 but the blob holds only one record, the
            // second ReadSysAttrPrice call reads table 9's name bytes as record fields.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysAttrPrice obj = new SysAttrPrice();
                ReadSysAttrPrice(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 9, SysAuctionVo. Two records that share a unikey cannot both load, because the
            // second Add throws and ends the whole parse.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysAuctionVo obj = new SysAuctionVo();
                ReadSysAuctionVo(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 10, SysAutoEjectUi, is the last table before the two SysBabelTower tables at
            // positions 11 and 12.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysAutoEjectUi obj = new SysAutoEjectUi();
                ReadSysAutoEjectUi(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 11, SysBabelTower. It and table 12 get separate maps in ret, each stored under
            // the name the blob gives it.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysBabelTower obj = new SysBabelTower();
                ReadSysBabelTower(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 12, SysBabelTowerReward. Its entries are stored as object and come back out of
            // ret only as object.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysBabelTowerReward obj = new SysBabelTowerReward();
                ReadSysBabelTowerReward(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 13, SysBingoVo, is read just before the run of ten blood tables at positions
            // 14 to 23.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysBingoVo obj = new SysBingoVo();
                ReadSysBingoVo(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 14, SysBlood, is the first of the ten consecutive blood tables. A record-size
            // mismatch here misaligns all nine that follow it.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysBlood obj = new SysBlood();
                ReadSysBlood(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 15, SysBloodActivate. If its count is 0, an empty map is stored and table 16's
            // name is read right after the count.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysBloodActivate obj = new SysBloodActivate();
                ReadSysBloodActivate(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 16, SysBloodEnhance. A count of 1 reads a single record, and that record's
            // unikey becomes the only key in this map.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysBloodEnhance obj = new SysBloodEnhance();
                ReadSysBloodEnhance(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 17, SysBloodEquipCombine. ReadSysBloodEquipCombine starts at the byte right
            // after table 16's last record.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysBloodEquipCombine obj = new SysBloodEquipCombine();
                ReadSysBloodEquipCombine(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 18, SysBloodEquipEchange. Code that reads entries from this map must cast them
            // to exactly this type.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysBloodEquipEchange obj = new SysBloodEquipEchange();
                ReadSysBloodEquipEchange(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 19, SysBloodEvolve, is the sixth table in the blood run. Its map holds only
            // its own records.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysBloodEvolve obj = new SysBloodEvolve();
                ReadSysBloodEvolve(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 20, SysBloodSoul. Overwriting fileName here is harmless, because table 19 is
            // already stored in ret under its own name.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysBloodSoul obj = new SysBloodSoul();
                ReadSysBloodSoul(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 21, SysBloodTalent, is followed directly in the blob by table 22,
            // SysBloodTalentSkill. Each of the two gets its own map.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysBloodTalent obj = new SysBloodTalent();
                ReadSysBloodTalent(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 22, SysBloodTalentSkill. Each iteration builds a new object, so no two entries
            // in this table share an instance.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysBloodTalentSkill obj = new SysBloodTalentSkill();
                ReadSysBloodTalentSkill(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 23, SysBloodTrans, is the last of the ten blood tables. Table 24's name must
            // start right after its final record.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysBloodTrans obj = new SysBloodTrans();
                ReadSysBloodTrans(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 24, SysBossFight, is the first of three boss tables at positions 24 to 26.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysBossFight obj = new SysBossFight();
                ReadSysBossFight(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 25, SysBossManual. A repeated unikey within this table throws
            // ArgumentException from currMap.Add, and the caller then gets none of the 24 tables
            // already read.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysBossManual obj = new SysBossManual();
                ReadSysBossManual(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 26, SysBossManualSuit, closes the boss group. Its map is registered before its
            // count is read.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysBossManualSuit obj = new SysBossManualSuit();
                ReadSysBossManualSuit(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 27, SysBuffAttrVo, comes before table 28, SysBuffVo. The two use different
            // readers, and their records are not interchangeable.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysBuffAttrVo obj = new SysBuffAttrVo();
                ReadSysBuffAttrVo(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 28, SysBuffVo. Its ushort count limits it to 65535 records.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysBuffVo obj = new SysBuffVo();
                ReadSysBuffVo(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 29, SysCampfire. Reading stops at the count, so any extra SysCampfire records
            // in the blob would be taken as table 30's name.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysCampfire obj = new SysCampfire();
                ReadSysCampfire(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 30, SysCardReward. The reader receives only the fresh object and the shared
            // stream, and it fills the object in place.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysCardReward obj = new SysCardReward();
                ReadSysCardReward(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 31, SysCarnival, is followed by its reward table at position 32.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysCarnival obj = new SysCarnival();
                ReadSysCarnival(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 32, SysCarnivalReward, is keyed in its own map, apart from table 31.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysCarnivalReward obj = new SysCarnivalReward();
                ReadSysCarnivalReward(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 33, SysChallengeLordAuctionVo, is the first of four ChallengeLord tables at
            // positions 33 to 36.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysChallengeLordAuctionVo obj = new SysChallengeLordAuctionVo();
                ReadSysChallengeLordAuctionVo(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 34, SysChallengeLordRewardFightVo. The name string read here, not this type,
            // becomes the table's key in ret.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysChallengeLordRewardFightVo obj = new SysChallengeLordRewardFightVo();
                ReadSysChallengeLordRewardFightVo(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 35, SysChallengeLordRewardGuildVo, sits between the fight reward table and the
            // SysChallengeLordVo table.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysChallengeLordRewardGuildVo obj = new SysChallengeLordRewardGuildVo();
                ReadSysChallengeLordRewardGuildVo(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 36, SysChallengeLordVo, comes after its three related tables in the blob, not
            // before them.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysChallengeLordVo obj = new SysChallengeLordVo();
                ReadSysChallengeLordVo(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 37, SysChapterTargetVo, is read ahead of table 38, SysChapterVo.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysChapterTargetVo obj = new SysChapterTargetVo();
                ReadSysChapterTargetVo(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 38, SysChapterVo. With a count of 0, the loop is skipped and table 39's name
            // follows directly.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysChapterVo obj = new SysChapterVo();
                ReadSysChapterVo(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 39, SysCityVo. Its records can be found later only through the map stored
            // under this table's blob name.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysCityVo obj = new SysCityVo();
                ReadSysCityVo(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 40, SysCombineTypeVo, is read before table 41, SysCombineVo.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysCombineTypeVo obj = new SysCombineTypeVo();
                ReadSysCombineTypeVo(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 41, SysCombineVo. Its unikeys must be distinct within this table only.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysCombineVo obj = new SysCombineVo();
                ReadSysCombineVo(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 42, SysCopyNotice. ReadSysCopyNotice must stop exactly at each record's end,
            // so that table 43 begins at the right byte.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysCopyNotice obj = new SysCopyNotice();
                ReadSysCopyNotice(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 43, SysCrontabActivity. Like every table it gets a fresh map, so table 42's
            // records never mix into it.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysCrontabActivity obj = new SysCrontabActivity();
                ReadSysCrontabActivity(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 44, SysDailyActivityVo. This is a separate table from
            // SysDailyActivityDungeonVo, which is read last of all at position 241.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysDailyActivityVo obj = new SysDailyActivityVo();
                ReadSysDailyActivityVo(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 45, SysDailyTaskVo. If the blob gave this table the same name as an earlier
            // one, ret.Add would throw ArgumentException here.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysDailyTaskVo obj = new SysDailyTaskVo();
                ReadSysDailyTaskVo(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 46, SysDemonTower. Its record count is read only after its map is already
            // registered in ret.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysDemonTower obj = new SysDemonTower();
                ReadSysDemonTower(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 47, SysDigger. Its records start right after its two-part header, the name
            // string and the ushort count.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysDigger obj = new SysDigger();
                ReadSysDigger(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 48, SysDrop. A count of 5 reads five SysDrop records in a row, and they need
            // five distinct unikey values.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysDrop obj = new SysDrop();
                ReadSysDrop(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 49, SysDungeonEnventVo, is the first of six dungeon tables at positions 49 to
            // 54.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysDungeonEnventVo obj = new SysDungeonEnventVo();
                ReadSysDungeonEnventVo(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 50, SysDungeonMaterial, starts straight after the last SysDungeonEnventVo
            // record.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysDungeonMaterial obj = new SysDungeonMaterial();
                ReadSysDungeonMaterial(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 51, SysDungeonMon. Its unikeys need to be unique only here, not across the
            // other dungeon tables.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysDungeonMon obj = new SysDungeonMon();
                ReadSysDungeonMon(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 52, SysDungeonRewardVo. Entries must be cast back to this type, and casting
            // one to another dungeon type throws InvalidCastException.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysDungeonRewardVo obj = new SysDungeonRewardVo();
                ReadSysDungeonRewardVo(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 53, SysDungeonTeam. Its map replaces table 52's in currMap, while table 52's
            // map stays in ret.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysDungeonTeam obj = new SysDungeonTeam();
                ReadSysDungeonTeam(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 54, SysDungeonTreeVo, is the last of the dungeon group.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysDungeonTreeVo obj = new SysDungeonTreeVo();
                ReadSysDungeonTreeVo(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 55, SysEleSoul, is the first of three EleSoul tables at positions 55 to 57.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysEleSoul obj = new SysEleSoul();
                ReadSysEleSoul(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 56, SysEleSoulBall. A zero count still registers an empty map under its name.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysEleSoulBall obj = new SysEleSoulBall();
                ReadSysEleSoulBall(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 57, SysEleSoulLevel, ends the EleSoul run. Table 58's name must follow its
            // final record.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysEleSoulLevel obj = new SysEleSoulLevel();
                ReadSysEleSoulLevel(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 58, SysEnhance, is followed by table 59, SysEnhanceSuit.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysEnhance obj = new SysEnhance();
                ReadSysEnhance(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 59, SysEnhanceSuit. Its unikeys may repeat values used in table 58 without
            // conflict.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysEnhanceSuit obj = new SysEnhanceSuit();
                ReadSysEnhanceSuit(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 60, SysEquipOpenTwo, is the first of three equipment tables at positions 60 to
            // 62.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysEquipOpenTwo obj = new SysEquipOpenTwo();
                ReadSysEquipOpenTwo(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 61, SysEquipStarVo. Its entries are stored as object, so a caller must cast
            // them to this type.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysEquipStarVo obj = new SysEquipStarVo();
                ReadSysEquipStarVo(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 62, SysEquipVo. At most 65535 records fit in it, because the count is a
            // ushort.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysEquipVo obj = new SysEquipVo();
                ReadSysEquipVo(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 63, SysErrorCodeVo. Each record is added under its own unikey, and a repeat
            // throws ArgumentException.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysErrorCodeVo obj = new SysErrorCodeVo();
                ReadSysErrorCodeVo(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 64, SysExchangeCrystalTypeVo, is read just before table 65,
            // SysExchangeCrystalVo.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysExchangeCrystalTypeVo obj = new SysExchangeCrystalTypeVo();
                ReadSysExchangeCrystalTypeVo(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 65, SysExchangeCrystalVo. Its map is separate from table 64's, so equal
            // unikeys in the two tables do not collide.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysExchangeCrystalVo obj = new SysExchangeCrystalVo();
                ReadSysExchangeCrystalVo(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 66, SysExpDungeonVo. If its count overstates the records present, the surplus
            // reads consume table 67's header.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysExpDungeonVo obj = new SysExpDungeonVo();
                ReadSysExpDungeonVo(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 67, SysExpExtra. It is parsed only after table 66 has loaded without an
            // exception.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysExpExtra obj = new SysExpExtra();
                ReadSysExpExtra(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 68, SysFamilyBoss, is followed by its award table at position 69.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysFamilyBoss obj = new SysFamilyBoss();
                ReadSysFamilyBoss(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 69, SysFamilyBossAward. It is keyed apart from table 68 and read by its own
            // reader.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysFamilyBossAward obj = new SysFamilyBossAward();
                ReadSysFamilyBossAward(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 70, SysFestival. An empty table still occupies a name and a zero count in the
            // blob.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysFestival obj = new SysFestival();
                ReadSysFestival(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 71, SysFightPoint, is the first of three fight tables at positions 71 to 73.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysFightPoint obj = new SysFightPoint();
                ReadSysFightPoint(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 72, SysFightPointTitleVo. Each loop pass creates one object and adds it under
            // its unikey.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysFightPointTitleVo obj = new SysFightPointTitleVo();
                ReadSysFightPointTitleVo(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 73, SysFightReward, closes the fight group.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysFightReward obj = new SysFightReward();
                ReadSysFightReward(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 74, SysFindBackVo. A count of 2 reads two records, and the second must carry a
            // different unikey from the first.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysFindBackVo obj = new SysFindBackVo();
                ReadSysFindBackVo(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 75, SysFishDrag, is followed by table 76, SysFishRod.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysFishDrag obj = new SysFishDrag();
                ReadSysFishDrag(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 76, SysFishRod. Its map becomes currMap and replaces table 75's, which stays
            // in ret.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysFishRod obj = new SysFishRod();
                ReadSysFishRod(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 77, SysFlower, is followed by table 78, SysFlowerTargetVo.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysFlower obj = new SysFlower();
                ReadSysFlower(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 78, SysFlowerTargetVo. Its records are reached only through the name this
            // table carries in the blob.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysFlowerTargetVo obj = new SysFlowerTargetVo();
                ReadSysFlowerTargetVo(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 79, SysFunctionOpen. ReadSysFunctionOpen must consume exactly one record per
            // call for table 80 to line up.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysFunctionOpen obj = new SysFunctionOpen();
                ReadSysFunctionOpen(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 80, SysFunctionTrailerVo. Its count is read into the shared ushort, replacing
            // table 79's count.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysFunctionTrailerVo obj = new SysFunctionTrailerVo();
                ReadSysFunctionTrailerVo(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 81, SysFurnaceGrow, is followed by table 82, SysFurnaceItem.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysFurnaceGrow obj = new SysFurnaceGrow();
                ReadSysFurnaceGrow(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 82, SysFurnaceItem. Its unikeys are independent of table 81's.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysFurnaceItem obj = new SysFurnaceItem();
                ReadSysFurnaceItem(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 83, SysGiftBlackmarket, is the first of ten gift tables at positions 83 to 92.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysGiftBlackmarket obj = new SysGiftBlackmarket();
                ReadSysGiftBlackmarket(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 84, SysGiftConsume. A misread here would shift all eight gift tables that
            // follow.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysGiftConsume obj = new SysGiftConsume();
                ReadSysGiftConsume(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 85, SysGiftDungeon. Its map is registered in ret before its first record is
            // read.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysGiftDungeon obj = new SysGiftDungeon();
                ReadSysGiftDungeon(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 86, SysGiftLiveness. A count of 0 leaves its map empty and moves straight to
            // table 87.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysGiftLiveness obj = new SysGiftLiveness();
                ReadSysGiftLiveness(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 87, SysGiftPassport, is the first of three passport tables at positions 87 to
            // 89.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysGiftPassport obj = new SysGiftPassport();
                ReadSysGiftPassport(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 88, SysGiftPassportLevel. Its map is kept separate from table 87's, so equal
            // unikeys do not collide.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysGiftPassportLevel obj = new SysGiftPassportLevel();
                ReadSysGiftPassportLevel(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 89, SysGiftPassportOther, ends the passport group.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysGiftPassportOther obj = new SysGiftPassportOther();
                ReadSysGiftPassportOther(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 90, SysGiftTaierxianli. Its entries must be cast to SysGiftTaierxianli when
            // read back from ret.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysGiftTaierxianli obj = new SysGiftTaierxianli();
                ReadSysGiftTaierxianli(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 91, SysGiftTime. It is the second to last gift table, before SysGiftVo.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysGiftTime obj = new SysGiftTime();
                ReadSysGiftTime(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 92, SysGiftVo, closes the ten gift tables. Table 93's name must follow its
            // last record.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysGiftVo obj = new SysGiftVo();
                ReadSysGiftVo(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 93, SysGuarder, is followed by its exp table at position 94.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysGuarder obj = new SysGuarder();
                ReadSysGuarder(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 94, SysGuarderExp. Each record gets a fresh object before it is read.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysGuarderExp obj = new SysGuarderExp();
                ReadSysGuarderExp(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 95, SysGuideLimitVo, is the first of three guide tables at positions 95 to 97.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysGuideLimitVo obj = new SysGuideLimitVo();
                ReadSysGuideLimitVo(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 96, SysGuideProduct. Its records are keyed by unikey within this table alone.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysGuideProduct obj = new SysGuideProduct();
                ReadSysGuideProduct(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 97, SysGuideVo. It comes after its two related guide tables in the blob.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysGuideVo obj = new SysGuideVo();
                ReadSysGuideVo(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 98, SysGuildActivityRewardVo, is the first of eleven guild tables at positions
            // 98 to 108.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysGuildActivityRewardVo obj = new SysGuildActivityRewardVo();
                ReadSysGuildActivityRewardVo(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 99, SysGuildAuction. Two of its records with one unikey stop the whole parse
            // at the second Add.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysGuildAuction obj = new SysGuildAuction();
                ReadSysGuildAuction(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 100, SysGuildLevelVo. By this point 99 maps are already stored in ret.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysGuildLevelVo obj = new SysGuildLevelVo();
                ReadSysGuildLevelVo(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 101, SysGuildListVo. Its name string, read here, becomes its key in ret.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysGuildListVo obj = new SysGuildListVo();
                ReadSysGuildListVo(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 102, SysGuildPosition. Its map replaces table 101's in currMap, and table
            // 101's stays in ret.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysGuildPosition obj = new SysGuildPosition();
                ReadSysGuildPosition(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 103, SysGuildRedPacketVo. Its entries are cast back to SysGuildRedPacketVo by
            // whoever reads this map.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysGuildRedPacketVo obj = new SysGuildRedPacketVo();
                ReadSysGuildRedPacketVo(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 104, SysGuildRobberVo. Its records begin right after its ushort count.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysGuildRobberVo obj = new SysGuildRobberVo();
                ReadSysGuildRobberVo(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 105, SysGuildShopVo. The ushort count caps it at 65535 records.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysGuildShopVo obj = new SysGuildShopVo();
                ReadSysGuildShopVo(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 106, SysGuildwarPointReward, is the first of three guildwar tables at
            // positions 106 to 108.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysGuildwarPointReward obj = new SysGuildwarPointReward();
                ReadSysGuildwarPointReward(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 107, SysGuildwarReward. Its unikeys may equal those of table 106, because the
            // maps are separate.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysGuildwarReward obj = new SysGuildwarReward();
                ReadSysGuildwarReward(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 108, SysGuildwarRewardPerson, ends both the guildwar and the guild groups.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysGuildwarRewardPerson obj = new SysGuildwarRewardPerson();
                ReadSysGuildwarRewardPerson(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 109, SysHeadVo. A zero count still stores an empty map under its name.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysHeadVo obj = new SysHeadVo();
                ReadSysHeadVo(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 110, SysHelper. ReadSysHelper must leave the stream at the next record's first
            // byte.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysHelper obj = new SysHelper();
                ReadSysHelper(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 111, SysInitialCharge. Its records are stored as object under their unikey.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysInitialCharge obj = new SysInitialCharge();
                ReadSysInitialCharge(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 112, SysIntimateTargetVo. It is parsed only if every earlier table loaded
            // without an exception.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysIntimateTargetVo obj = new SysIntimateTargetVo();
                ReadSysIntimateTargetVo(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 113, SysInviteCodeReward. A count of 4 makes four ReadSysInviteCodeReward
            // calls in sequence.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysInviteCodeReward obj = new SysInviteCodeReward();
                ReadSysInviteCodeReward(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 114, SysItemTips, is read before table 115, SysItemVo. The two are separate
            // maps.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysItemTips obj = new SysItemTips();
                ReadSysItemTips(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 115, SysItemVo. Its records must be cast to SysItemVo when retrieved from ret.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysItemVo obj = new SysItemVo();
                ReadSysItemVo(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 116, SysJob, is followed by table 117, SysJobDamageRatioVo.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysJob obj = new SysJob();
                ReadSysJob(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 117, SysJobDamageRatioVo. Its keys do not have to avoid table 116's keys.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysJobDamageRatioVo obj = new SysJobDamageRatioVo();
                ReadSysJobDamageRatioVo(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 118, SysKillerCollectionVo. Its map is added to ret under the blob's name for
            // it.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysKillerCollectionVo obj = new SysKillerCollectionVo();
                ReadSysKillerCollectionVo(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 119, SysKing, is followed by table 120, SysKingTask.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysKing obj = new SysKing();
                ReadSysKing(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 120, SysKingTask. Each iteration allocates its own SysKingTask before reading
            // it.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysKingTask obj = new SysKingTask();
                ReadSysKingTask(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 121, SysListActivityVo. If the name read here matches an earlier table's name,
            // ret.Add throws.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysListActivityVo obj = new SysListActivityVo();
                ReadSysListActivityVo(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 122, SysLivenessVo. Its count is read after the map is in place.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysLivenessVo obj = new SysLivenessVo();
                ReadSysLivenessVo(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 123, SysLoginGiftVo, is the last table before the fifteen love tables at
            // positions 124 to 138.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysLoginGiftVo obj = new SysLoginGiftVo();
                ReadSysLoginGiftVo(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 124, SysLoveBelief, opens the love group. A mismatch here misaligns the
            // remaining fourteen love tables.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysLoveBelief obj = new SysLoveBelief();
                ReadSysLoveBelief(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 125, SysLoveBeliefLvl, is keyed apart from table 124.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysLoveBeliefLvl obj = new SysLoveBeliefLvl();
                ReadSysLoveBeliefLvl(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 126, SysLoveBoxVo. An empty table here still needs its name and a zero count
            // in the blob.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysLoveBoxVo obj = new SysLoveBoxVo();
                ReadSysLoveBoxVo(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 127, SysLoveChoic. Its entries must be cast to SysLoveChoic when read from
            // ret.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysLoveChoic obj = new SysLoveChoic();
                ReadSysLoveChoic(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 128, SysLoveFightRankVo, is the first of three love fight tables at positions
            // 128 to 130.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysLoveFightRankVo obj = new SysLoveFightRankVo();
                ReadSysLoveFightRankVo(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 129, SysLoveFightRewardVo. Its unikeys need to be unique only within this
            // table.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysLoveFightRewardVo obj = new SysLoveFightRewardVo();
                ReadSysLoveFightRewardVo(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 130, SysLoveFightVo, comes after its rank and reward tables.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysLoveFightVo obj = new SysLoveFightVo();
                ReadSysLoveFightVo(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 131, SysLoveFirstVo. Each record is read from the position where the previous
            // one ended.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysLoveFirstVo obj = new SysLoveFirstVo();
                ReadSysLoveFirstVo(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 132, SysLoveRewardVo. A duplicate unikey within it throws ArgumentException
            // and ends Read.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysLoveRewardVo obj = new SysLoveRewardVo();
                ReadSysLoveRewardVo(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 133, SysLoveRingVo. Its map replaces table 132's as currMap.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysLoveRingVo obj = new SysLoveRingVo();
                ReadSysLoveRingVo(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 134, SysLoveTaskVo. A count of 0 skips straight to table 135's name.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysLoveTaskVo obj = new SysLoveTaskVo();
                ReadSysLoveTaskVo(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 135, SysLoveWedding. Its records are reached through the name string read
            // here.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysLoveWedding obj = new SysLoveWedding();
                ReadSysLoveWedding(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 136, SysLoveWishingQuestionVo, is the first of three wishing tables at
            // positions 136 to 138.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysLoveWishingQuestionVo obj = new SysLoveWishingQuestionVo();
                ReadSysLoveWishingQuestionVo(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 137, SysLoveWishingTreeVo. Its map is separate from the other two wishing
            // tables.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysLoveWishingTreeVo obj = new SysLoveWishingTreeVo();
                ReadSysLoveWishingTreeVo(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 138, SysLoveWishingVo, closes the love group.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysLoveWishingVo obj = new SysLoveWishingVo();
                ReadSysLoveWishingVo(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 139, SysMagicMedicine. Its ushort count limits it to 65535 records.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysMagicMedicine obj = new SysMagicMedicine();
                ReadSysMagicMedicine(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 140, SysMapPowerFactorVo, is read before table 141, SysMapVo.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysMapPowerFactorVo obj = new SysMapPowerFactorVo();
                ReadSysMapPowerFactorVo(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 141, SysMapVo. Its keys may repeat values from table 140 without conflict.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysMapVo obj = new SysMapVo();
                ReadSysMapVo(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 142, SysMiningGold, is followed by table 143, SysMiningWar.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysMiningGold obj = new SysMiningGold();
                ReadSysMiningGold(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 143, SysMiningWar. Each of its records is a fresh instance.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysMiningWar obj = new SysMiningWar();
                ReadSysMiningWar(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 144, SysMiscClient. Its records are stored as object and must be cast back to
            // SysMiscClient.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysMiscClient obj = new SysMiscClient();
                ReadSysMiscClient(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 145, SysMoneyBar. ReadSysMoneyBar must consume exactly one record per call.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysMoneyBar obj = new SysMoneyBar();
                ReadSysMoneyBar(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 146, SysMoneyTree. It is registered in ret before its count is read.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysMoneyTree obj = new SysMoneyTree();
                ReadSysMoneyTree(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 147, SysMonsterAdaptRuleVo, is the first of ten monster tables at positions
            // 147 to 156.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysMonsterAdaptRuleVo obj = new SysMonsterAdaptRuleVo();
                ReadSysMonsterAdaptRuleVo(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 148, SysMonsterAiVo. A misread here shifts the eight monster tables that
            // follow.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysMonsterAiVo obj = new SysMonsterAiVo();
                ReadSysMonsterAiVo(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 149, SysMonsterBookBase, is the first of five book tables at positions 149 to
            // 153.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysMonsterBookBase obj = new SysMonsterBookBase();
                ReadSysMonsterBookBase(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 150, SysMonsterBookLevelres. Its unikeys are independent of table 149's.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysMonsterBookLevelres obj = new SysMonsterBookLevelres();
                ReadSysMonsterBookLevelres(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 151, SysMonsterBookLevelUp. It is read after table 150,
            // SysMonsterBookLevelres, in exactly this order.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysMonsterBookLevelUp obj = new SysMonsterBookLevelUp();
                ReadSysMonsterBookLevelUp(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 152, SysMonsterBookQualityres. A count of 0 leaves an empty map and moves on.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysMonsterBookQualityres obj = new SysMonsterBookQualityres();
                ReadSysMonsterBookQualityres(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 153, SysMonsterBookStarUp, closes the book tables.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysMonsterBookStarUp obj = new SysMonsterBookStarUp();
                ReadSysMonsterBookStarUp(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 154, SysMonsterInvasion. Its name string becomes its key in ret.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysMonsterInvasion obj = new SysMonsterInvasion();
                ReadSysMonsterInvasion(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 155, SysMonsterPosVo. It is keyed apart from table 156, SysMonsterVo.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysMonsterPosVo obj = new SysMonsterPosVo();
                ReadSysMonsterPosVo(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 156, SysMonsterVo, is the last monster table. Its records must be cast to
            // SysMonsterVo.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysMonsterVo obj = new SysMonsterVo();
                ReadSysMonsterVo(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 157, SysMount, is the first of four mount tables at positions 157 to 160.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysMount obj = new SysMount();
                ReadSysMount(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 158, SysMountEquipVo. Each iteration builds a new SysMountEquipVo.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysMountEquipVo obj = new SysMountEquipVo();
                ReadSysMountEquipVo(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 159, SysMountGrow. Two of its records with the same unikey abort the parse.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysMountGrow obj = new SysMountGrow();
                ReadSysMountGrow(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 160, SysMountSuitVo, ends the mount group.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysMountSuitVo obj = new SysMountSuitVo();
                ReadSysMountSuitVo(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 161, SysMysteriousPlace. Its records start right after its count.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysMysteriousPlace obj = new SysMysteriousPlace();
                ReadSysMysteriousPlace(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 162, SysNpcVo. Its map becomes currMap, and table 161's stays in ret.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysNpcVo obj = new SysNpcVo();
                ReadSysNpcVo(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 163, SysOffHookVo. An empty table still writes a name and a zero count.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysOffHookVo obj = new SysOffHookVo();
                ReadSysOffHookVo(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 164, SysPartnerSkillVo. It is read only after table 163 has parsed.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysPartnerSkillVo obj = new SysPartnerSkillVo();
                ReadSysPartnerSkillVo(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 165, SysPay. Its entries are stored as object under their unikey.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysPay obj = new SysPay();
                ReadSysPay(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 166, SysPetAtt, is the first of nine pet tables at positions 166 to 174.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysPetAtt obj = new SysPetAtt();
                ReadSysPetAtt(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 167, SysPetAwaken. Its keys may repeat those of table 166 without conflict.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysPetAwaken obj = new SysPetAwaken();
                ReadSysPetAwaken(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 168, SysPetBase. A misread here shifts the six pet tables after it.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysPetBase obj = new SysPetBase();
                ReadSysPetBase(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 169, SysPetLevel, is read before table 170, SysPetLevelValue.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysPetLevel obj = new SysPetLevel();
                ReadSysPetLevel(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 170, SysPetLevelValue. It is a different table from table 169, with its own
            // reader and map.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysPetLevelValue obj = new SysPetLevelValue();
                ReadSysPetLevelValue(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 171, SysPetMagicSkill. A count of 2 reads two records, which need distinct
            // unikeys.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysPetMagicSkill obj = new SysPetMagicSkill();
                ReadSysPetMagicSkill(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 172, SysPetOther. Its map is registered in ret before any record is read.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysPetOther obj = new SysPetOther();
                ReadSysPetOther(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 173, SysPetStar, is followed by table 174, SysPetStarCard.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysPetStar obj = new SysPetStar();
                ReadSysPetStar(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 174, SysPetStarCard, closes the pet group.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysPetStarCard obj = new SysPetStarCard();
                ReadSysPetStarCard(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 175, SysPhoneAdaptor. Its records must be cast to SysPhoneAdaptor when taken
            // from ret.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysPhoneAdaptor obj = new SysPhoneAdaptor();
                ReadSysPhoneAdaptor(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 176, SysPolishPrice, is followed by table 177, SysPolishTerm.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysPolishPrice obj = new SysPolishPrice();
                ReadSysPolishPrice(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 177, SysPolishTerm. It is keyed separately from table 176.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysPolishTerm obj = new SysPolishTerm();
                ReadSysPolishTerm(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 178, SysPreLoadVo. Its count is read into the shared variable after the map is
            // in place.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysPreLoadVo obj = new SysPreLoadVo();
                ReadSysPreLoadVo(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 179, SysPriceVo. ReadSysPriceVo must stop exactly at each record's end.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysPriceVo obj = new SysPriceVo();
                ReadSysPriceVo(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 180, SysPubgGoalReward, is the first of five Pubg tables at positions 180 to
            // 184.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysPubgGoalReward obj = new SysPubgGoalReward();
                ReadSysPubgGoalReward(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 181, SysPubgRankReward. Its unikeys need to be unique only within this table.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysPubgRankReward obj = new SysPubgRankReward();
                ReadSysPubgRankReward(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 182, SysPubgSafeVo. A count of 0 is allowed and leaves an empty map.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysPubgSafeVo obj = new SysPubgSafeVo();
                ReadSysPubgSafeVo(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 183, SysPubgTitleVo. Its entries are reached through its blob name in ret.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysPubgTitleVo obj = new SysPubgTitleVo();
                ReadSysPubgTitleVo(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 184, SysPubgVo, comes last in the Pubg group, after its four related tables.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysPubgVo obj = new SysPubgVo();
                ReadSysPubgVo(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 185, SysQuizReward, is followed by table 186, SysQuizVo.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysQuizReward obj = new SysQuizReward();
                ReadSysQuizReward(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 186, SysQuizVo. It has its own map, separate from table 185's.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysQuizVo obj = new SysQuizVo();
                ReadSysQuizVo(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 187, SysReadyLoadVo. It is a separate table from table 178, SysPreLoadVo, with
            // its own reader and map.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysReadyLoadVo obj = new SysReadyLoadVo();
                ReadSysReadyLoadVo(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 188, SysRedPacket. It is distinct from table 103, SysGuildRedPacketVo, and
            // uses a different reader.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysRedPacket obj = new SysRedPacket();
                ReadSysRedPacket(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 189, SysRefine. Each loop pass allocates one SysRefine and adds it under its
            // unikey.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysRefine obj = new SysRefine();
                ReadSysRefine(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 190, SysRingVo. It is distinct from table 133, SysLoveRingVo.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysRingVo obj = new SysRingVo();
                ReadSysRingVo(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 191, SysRobberTreasure. Its name string becomes its key in ret.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysRobberTreasure obj = new SysRobberTreasure();
                ReadSysRobberTreasure(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 192, SysRoleBaseInfoVo, is followed by table 193, SysRoleGrowUp.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysRoleBaseInfoVo obj = new SysRoleBaseInfoVo();
                ReadSysRoleBaseInfoVo(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 193, SysRoleGrowUp. Its keys are independent of table 192's.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysRoleGrowUp obj = new SysRoleGrowUp();
                ReadSysRoleGrowUp(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 194, SysRumor. A repeated unikey within it throws and discards every table
            // read so far.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysRumor obj = new SysRumor();
                ReadSysRumor(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 195, SysSevenDayRewardVo, is followed by table 196, SysSevenDayVo.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysSevenDayRewardVo obj = new SysSevenDayRewardVo();
                ReadSysSevenDayRewardVo(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 196, SysSevenDayVo. Its map replaces table 195's as currMap.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysSevenDayVo obj = new SysSevenDayVo();
                ReadSysSevenDayVo(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 197, SysSignReward, is followed by table 198, SysSignVo.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysSignReward obj = new SysSignReward();
                ReadSysSignReward(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 198, SysSignVo. A count of 0 moves straight to table 199.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysSignVo obj = new SysSignVo();
                ReadSysSignVo(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 199, SysSkillActionVo, is the first of four skill tables at positions 199 to
            // 202.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysSkillActionVo obj = new SysSkillActionVo();
                ReadSysSkillActionVo(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 200, SysSkillBaseVo. By now 199 maps are already in ret.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysSkillBaseVo obj = new SysSkillBaseVo();
                ReadSysSkillBaseVo(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 201, SysSkillTrans, is followed by its exp table at position 202.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysSkillTrans obj = new SysSkillTrans();
                ReadSysSkillTrans(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 202, SysSkillTransExp, ends the skill group.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysSkillTransExp obj = new SysSkillTransExp();
                ReadSysSkillTransExp(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 203, SysSodom. Its records are stored as object and must be cast to SysSodom.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysSodom obj = new SysSodom();
                ReadSysSodom(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 204, SysSpecialGift. It is separate from the ten gift tables at positions 83
            // to 92.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysSpecialGift obj = new SysSpecialGift();
                ReadSysSpecialGift(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 205, SysSpecialTaskVo. ReadSysSpecialTaskVo must consume exactly one record
            // per call.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysSpecialTaskVo obj = new SysSpecialTaskVo();
                ReadSysSpecialTaskVo(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 206, SysStarCraftGoalReward, is the first of three StarCraft tables at
            // positions 206 to 208.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysStarCraftGoalReward obj = new SysStarCraftGoalReward();
                ReadSysStarCraftGoalReward(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 207, SysStarCraftRankReward. Its unikeys are independent of table 206's.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysStarCraftRankReward obj = new SysStarCraftRankReward();
                ReadSysStarCraftRankReward(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 208, SysStarCraftTitleVo, closes the StarCraft group.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysStarCraftTitleVo obj = new SysStarCraftTitleVo();
                ReadSysStarCraftTitleVo(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 209, SysStoresVo. Its ushort count caps it at 65535 records.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysStoresVo obj = new SysStoresVo();
                ReadSysStoresVo(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 210, SysStrenthenGuide. Its map is registered before its count is read.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysStrenthenGuide obj = new SysStrenthenGuide();
                ReadSysStrenthenGuide(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 211, SysSubcontractVo. Its records follow its two-part header directly.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysSubcontractVo obj = new SysSubcontractVo();
                ReadSysSubcontractVo(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 212, SysSubjobGoods, is the first of three subjob tables at positions 212 to
            // 214.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysSubjobGoods obj = new SysSubjobGoods();
                ReadSysSubjobGoods(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 213, SysSubjobLvl. It is keyed apart from the other two subjob tables.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysSubjobLvl obj = new SysSubjobLvl();
                ReadSysSubjobLvl(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 214, SysSubjobRandom, ends the subjob group.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysSubjobRandom obj = new SysSubjobRandom();
                ReadSysSubjobRandom(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 215, SysSuit, is read before table 216, SysSuitAttVo. The two are separate
            // maps.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysSuit obj = new SysSuit();
                ReadSysSuit(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 216, SysSuitAttVo. Its records must be cast to SysSuitAttVo.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysSuitAttVo obj = new SysSuitAttVo();
                ReadSysSuitAttVo(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 217, SysSweep. A count of 3 means three reads and three distinct unikeys.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysSweep obj = new SysSweep();
                ReadSysSweep(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 218, SysTask. It is separate from table 220, SysTeamTask, and table 205,
            // SysSpecialTaskVo.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysTask obj = new SysTask();
                ReadSysTask(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 219, SysTeamDungeonVo. It is distinct from the six dungeon tables at positions
            // 49 to 54.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysTeamDungeonVo obj = new SysTeamDungeonVo();
                ReadSysTeamDungeonVo(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 220, SysTeamTask. Its map replaces table 219's as currMap.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysTeamTask obj = new SysTeamTask();
                ReadSysTeamTask(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 221, SysTeilTreasure, is followed by its reward table at position 222.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysTeilTreasure obj = new SysTeilTreasure();
                ReadSysTeilTreasure(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 222, SysTeilTreasureReward. Its keys do not need to avoid those of table 221.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysTeilTreasureReward obj = new SysTeilTreasureReward();
                ReadSysTeilTreasureReward(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 223, SysTipsVo. A zero count still stores an empty map.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysTipsVo obj = new SysTipsVo();
                ReadSysTipsVo(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 224, SysTitleVo. Its name string, not the type, keys it in ret.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysTitleVo obj = new SysTitleVo();
                ReadSysTitleVo(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 225, SysTransPosVo, is followed by table 226, SysTransPower.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysTransPosVo obj = new SysTransPosVo();
                ReadSysTransPosVo(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 226, SysTransPower. Each iteration allocates a fresh SysTransPower.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysTransPower obj = new SysTransPower();
                ReadSysTransPower(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 227, SysTrapVo. A duplicate unikey here throws ArgumentException from Add.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysTrapVo obj = new SysTrapVo();
                ReadSysTrapVo(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 228, SysTreasurePreview. Its records begin right after its count.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysTreasurePreview obj = new SysTreasurePreview();
                ReadSysTreasurePreview(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 229, SysUpgrade. ReadSysUpgrade must stop at each record's end so that table
            // 230 lines up.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysUpgrade obj = new SysUpgrade();
                ReadSysUpgrade(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 230, SysVipDroitVo, is the first of three VIP tables at positions 230 to 232.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysVipDroitVo obj = new SysVipDroitVo();
                ReadSysVipDroitVo(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 231, SysVipGiftVo. Its unikeys are independent of the other VIP tables.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysVipGiftVo obj = new SysVipGiftVo();
                ReadSysVipGiftVo(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 232, SysVipInfoVo, closes the VIP group.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysVipInfoVo obj = new SysVipInfoVo();
                ReadSysVipInfoVo(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 233, SysWardrobe. Its entries must be cast to SysWardrobe.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysWardrobe obj = new SysWardrobe();
                ReadSysWardrobe(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 234, SysWeekActivityVo, is followed by table 235, SysWeekHappy.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysWeekActivityVo obj = new SysWeekActivityVo();
                ReadSysWeekActivityVo(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 235, SysWeekHappy. Its map replaces table 234's as currMap.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysWeekHappy obj = new SysWeekHappy();
                ReadSysWeekHappy(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 236, SysWildbossAiVo. It is separate from table 148, SysMonsterAiVo.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysWildbossAiVo obj = new SysWildbossAiVo();
                ReadSysWildbossAiVo(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 237, SysWingEquipVo, is the first of four wing tables at positions 237 to 240.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysWingEquipVo obj = new SysWingEquipVo();
                ReadSysWingEquipVo(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 238, SysWingGrowVo. Its keys may repeat those of table 237.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysWingGrowVo obj = new SysWingGrowVo();
                ReadSysWingGrowVo(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 239, SysWingSuitVo. A count of 0 leaves an empty map and moves to table 240.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysWingSuitVo obj = new SysWingSuitVo();
                ReadSysWingSuitVo(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // Table 240, SysWingVo, ends the wing group. Table 241's name must follow its last
            // record.
            fileName = proto_util.readString(stream);
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysWingVo obj = new SysWingVo();
                ReadSysWingVo(obj, stream);
                currMap.Add(obj.unikey, obj);
            }

            // The daily exp/gold dungeons' table (their maps and levels by difficulty), read after
            // the 240 above.
            fileName = proto_util.readString(stream);
            // Table 241 gets its own fresh map like every other table. Its records are
            // SysDailyActivityDungeonVo, a different type from the SysDailyActivityVo table at
            // position 44.
            currMap = new Dictionary<uint, object>();
            ret.Add(fileName, currMap);
            // This is the last ushort count in the blob. After this table's records, nothing more
            // is read from the stream.
            count = proto_util.readUShort(stream);
            for (int i = 0; i < count; i++)
            {
                SysDailyActivityDungeonVo obj = new SysDailyActivityDungeonVo();
                ReadSysDailyActivityDungeonVo(obj, stream);
                // A unikey repeated within this final table still throws here and discards all 240
                // tables already parsed.
                currMap.Add(obj.unikey, obj);
            }

            // Reached only when all 241 tables have parsed without an exception. Nothing checks
            // that the stream is at its end, so any bytes after the last table are ignored.
            return ret;
        }

    }
}
