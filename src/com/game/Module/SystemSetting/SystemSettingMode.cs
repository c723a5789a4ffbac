/*
 * Keeps the player's client-side system settings in one dictionary, AllSeting, and sends each
 * change to the game server. Most keys are SettingType values. Skill groups are stored in the same
 * dictionary under their skill_group ids. The settingBoolType entry packs many on/off flags, and
 * each flag is addressed by a SettingBoolType index through GetBoolValue and SetBoolValue.
 * OnSettingAll rebuilds the dictionary from parallel key and value lists, fills and sends any
 * defaults that are missing, then copies the values into properties, SoundMgr and listeners
 * through SetDefaultOnSystemSettingReply. SaveSystemSetting writes one key locally and sends it as
 * one 11_2 message; the volume, hide-player, voice and instance helpers build on the same store
 * and on SoundMgr.
 */
using System;
using System.Collections.Generic;
using System.IO;
using com.game;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.sound;
using com.game.vo;
using Proto;
using UnityEngine;


namespace Com.Game.Module.SystemSetting
{
    /// <summary>
    /// 系统设置数据
    /// </summary>
    public class SystemSettingMode : BaseMode<SystemSettingMode>
    {
        /// <summary>
        /// 勾选开关值
        /// </summary>
        public enum SettingBoolType
        {
            /// <summary>
            /// 场景音量
            /// </summary>
            hasSceneVolumn = 1,
            /// <summary>
            /// 特效
            /// </summary>
            hasEffectVolumn = 2,
            /// <summary>
            /// 自动分解白装
            /// </summary>
            autoDestroyWhitePercent = 3,
            /// <summary>
            /// 自动分解绿装
            /// </summary>
            autoDestroyGreenPercent = 4,
            /// <summary>
            /// 自动分解蓝装
            /// </summary>
            autoDestroyBluePercent = 5,
            /// <summary>
            /// 自动分解紫装
            /// </summary>
            autoDestroyPurplePercent = 6,
            /// <summary>
            /// 自动分解橙S
            /// </summary>
            autoDestroyOrangeSPercent = 7,
            /// <summary>
            /// 自动分解橙SS
            /// </summary>
            autoDestroyOrangeSSPercent = 8,
            /// <summary>
            /// 自动同意加入组队
            /// </summary>
            autoAccept = 9,
            /// <summary>
            /// 自动接受组队
            /// </summary>
            autoConfirm = 10,
            /// <summary>
            /// 拒绝发出组队邀请
            /// </summary>
            autoDecline = 11,
            /// <summary>
            /// 自动复活
            /// </summary>
            autoRevivePercent = 12,
            /// <summary>
            /// 角色特效
            /// </summary>
            screenPlayerEffect = 13,
            /// <summary>
            /// 宠物坐骑 0:正常 1:翅膀
            /// </summary>
            screenWing = 14,
            /// <summary>
            /// 称号
            /// </summary>
            screenTitle = 15,
            /// <summary>
            /// 屏显坐骑
            /// </summary>
            screenRide = 16,
            /// <summary>
            /// 屏显精灵
            /// </summary>
            screenPet = 17,
            /// <summary>
            /// 屏幕抖动
            /// </summary>
            criteShake = 18,
            /// <summary>
            /// 屏显怪物
            /// </summary>
            screenMonster = 19,
            /// <summary>
            /// 屏显时装
            /// </summary>
            screenDress = 20,
            /// <summary>
            /// 屏显场景效果
            /// </summary>
            screenSceneEffect = 21,
            /// <summary>
            /// 拾取白装
            /// </summary>
            sysAutoPickWhite = 22,
            /// <summary>
            /// 拾取蓝装
            /// </summary>
            sysAutoPickBlue = 23,
            /// <summary>
            /// 拾取金币
            /// </summary>
            sysAutoPickGold = 24,
            /// <summary>
            /// 拾取食物
            /// </summary>
            sysAutoPickEat = 25,
            /// <summary>
            /// 拾取图纸
            /// </summary>
            sysAutoBookPick = 26,
            /// <summary>
            /// 拾取其他物品
            /// </summary>
            sysAutoPickOther = 27,
            /// <summary>
            /// 自动购买生命药水
            /// </summary>
            autoBuyHP = 28,
            /// <summary>
            /// 自动购买蓝药
            /// </summary>
            autoBuyMP = 29,
            /// <summary>
            /// 自动使用ai
            /// </summary>
            autoAI = 30,
            /// <summary>
            /// 静音
            /// </summary>
            muteVolumn = 31
        }

        /// <summary>
        /// Keys of the single-value entries in AllSeting, and the keys sent by SaveSystemSetting;
        /// entry 5 holds the packed flags that SettingBoolType indexes.
        /// </summary>
        public enum SettingType
        {
            sectionGameQuality = 0, //画面品质
            maxPlayerNumInScene = 1, //场景内显示玩家数量的上限					
            sectionSceneVolumn = 2, //场景音量
            sectionEffectVolumn = 3, //特效音量
            autoDestroyGrade = 4, //自动分解物品系统_装备品质					
            settingBoolType = 5, //系統相關設置
            collectEquipColor = 6, //收集装备颜色
            collectEquipGrade = 7, //收集装备强化等级阶段
            autoCollectEquip = 8, //自动收集装备  1:自动  0:手动
        }
        /// <summary>
        /// Codes passed to DataUpdate so listeners can tell which setting changed; the UPDATE_*
        /// codes are raised by the matching setters and all together by
        /// SetDefaultOnSystemSettingReply.
        /// </summary>
        public const int ShowButtonUpdate = 1;                      //面板更新类型改变
        public const int UpdateHookReward = 10;
        public const int UpdateHookTime = 11;
        public const int UPDATE_SCREEN_TITLE = 20;                  //屏蔽称号
        public const int UPDATE_SCREEN_WING = 21;                   //屏蔽翅膀
        public const int UPDATE_SCREEN_MONSTER = 22;                //屏蔽怪物、NPC
        public const int UPDATE_SCREEN_PET = 23;                    //屏蔽精灵
        public const int UPDATE_SCREEN_SCENE_EFFECT = 24;           //屏蔽场景效果
        public const int UPDATE_SCREEN_MOUNT = 25;                  //屏蔽坐骑
        public const int UPDATE_SCREEN_FISHION = 26;                //屏蔽时装
        public const int UPDATE_EQUIPCOLLECTCOLOR = 27;             //收集装备颜色
        public const int UPDATE_EQUIPCOLLECTGRADE = 28;             //收集装备强化等级阶段
        public const int UPDATE_AUTOCOLLECTEQUIP = 29;              //自动收集装备

        public uint m_OnhookTime;                                               //系统挂机时间
        public RoleOffHookRewardMsg_3_57 m_OnhookReward;                        // 挂机奖励

        /// <summary>
        /// Plain in-memory flag, separate from sysAutoRevive, which lives in the packed flag entry
        /// that SaveSystemSetting sends.
        /// </summary>
        public bool AutoRevive { get; set; } //是否开启自动复活
        public const float Auto_REVIVE_TIME = 5;//时间设置 秒
        public const float Auto_REVIVE_MONEY = 50; //50比例设置
        private uint _gameQuality = 0;

        /// <summary>
        /// Private set: changed only by SetEquipCollectColor or by SetDefaultOnSystemSettingReply
        /// when the setting list is loaded.
        /// </summary>
        public uint CollectEquipColor { get; private set; }
        /// <summary>
        /// Saves to AllSeting and the server first, then updates the property, then raises the
        /// update, so listeners read the new value.
        /// </summary>
        public void SetEquipCollectColor(uint c)
        {
            SaveSystemSetting(SettingType.collectEquipColor, c);
            CollectEquipColor = c;
            DataUpdate(UPDATE_EQUIPCOLLECTCOLOR);
        }
        public uint CollectEquipGrade { get; private set; }
        /// <summary>
        /// Same order as SetEquipCollectColor: save, assign, then notify with
        /// UPDATE_EQUIPCOLLECTGRADE.
        /// </summary>
        public void SetEquipCollectGrade(uint g)
        {
            SaveSystemSetting(SettingType.collectEquipGrade, g);
            CollectEquipGrade = g;
            DataUpdate(UPDATE_EQUIPCOLLECTGRADE);
        }

        public bool AutoCollectEquip { get; private set; }
        public void SetAutoCollectEquip(bool state)
        {
            // Stored as 1 or 0; SetDefaultOnSystemSettingReply reads it back as true only when the
            // stored value is exactly 1.
            SaveSystemSetting(SettingType.autoCollectEquip, state ? 1 : (uint)0);
            AutoCollectEquip = state;
            DataUpdate(UPDATE_AUTOCOLLECTEQUIP);
        }



        /// <summary>
        /// Values for GameQuality; SetDefaultSysSettingOnBeforRoleEnterScene assigns 1, which
        /// equals GAME_QUALITY_GOOD.
        /// </summary>
        public static uint GAME_QUALITY_FILTER = 0;//过滤场景中的任何效果
        public static uint GAME_QUALITY_GOOD = 1; //新版：高品质
        public static uint GAME_QUALITY_BAD = 2;  //新版本：低品质
        /// <summary>
        /// Only holds the value; SaveSystemSettingToServer sends it under sectionGameQuality, and
        /// SetDefaultOnSystemSettingReply restores it from there.
        /// </summary>
        public uint GameQuality
        {
            get { return _gameQuality; }
            set
            {
                _gameQuality = value;
            }
        }

        /// <summary>
        /// In-memory copy of the maxPlayerNumInScene entry; both default paths set it to 50.
        /// </summary>
        public uint sysMaxPlayerNumInScene { get; set; } //最大显示的玩家数量（0为正常）

        /// <summary>
        /// Written out inline rather than through GetBoolValue and SetBoolValue. The setter does
        /// nothing until the settingBoolType entry exists. Both callers of SetDefaultBoolValue add
        /// that entry before this property is set.
        /// </summary>
        public bool sysAutoPickWhite
        {
            get
            {
                if (AllSeting.ContainsKey((uint)SettingType.settingBoolType))
                {
                    return UtilsHelper.IsBitOne(AllSeting[(uint)SettingType.settingBoolType], (int)SettingBoolType.sysAutoPickWhite);
                }
                return false;
            }
            set
            {
                if (AllSeting.ContainsKey((uint)SettingType.settingBoolType))
                {
                    AllSeting[(uint)SettingType.settingBoolType] = UtilsHelper.SetBit(AllSeting[(uint)SettingType.settingBoolType], (int)SettingBoolType.sysAutoPickWhite, value);
                }
            }
        }

        /// <summary>
        /// Each flag property maps one SettingBoolType index onto the packed entry. Setting a flag
        /// changes memory only; the server receives it when the whole entry is sent through
        /// SaveSystemSetting.
        /// </summary>
        public bool sysAutoPickBlue
        {
            get { return GetBoolValue((int)SettingBoolType.sysAutoPickBlue); }
            set
            {
                SetBoolValue((int)SettingBoolType.sysAutoPickBlue, value);
            }
        }

        public bool sysAutoPickGold
        {
            get { return GetBoolValue((int)SettingBoolType.sysAutoPickGold); }
            set
            {
                SetBoolValue((int)SettingBoolType.sysAutoPickGold, value);
            }
        }

        public bool sysAutoPickEat
        {
            get { return GetBoolValue((int)SettingBoolType.sysAutoPickEat); }
            set
            {
                SetBoolValue((int)SettingBoolType.sysAutoPickEat, value);
            }
        }

        public bool sysAutoBookPick
        {
            get { return GetBoolValue((int)SettingBoolType.sysAutoBookPick); }
            set
            {
                SetBoolValue((int)SettingBoolType.sysAutoBookPick, value);
            }
        }

        public bool sysAutoPickOther
        {
            get { return GetBoolValue((int)SettingBoolType.sysAutoPickOther); }
            set
            {
                SetBoolValue((int)SettingBoolType.sysAutoPickOther, value);
            }
        }

        /// <summary>
        /// Returns true when the item's category toggle is on. If the item matched a category whose
        /// toggle is off, b becomes false, so the result is false even with sysAutoPickOther on. An
        /// item matching no category keeps b true and depends on sysAutoPickOther alone.
        /// </summary>
        public bool SysAutoPickCheck(uint id)
        {
            var b = true;
            if (GoodsConst.IsEquip(id))
            {
                var it = BaseDataMgr.instance.GetDataListByType<SysEquipVo>().Find((SysEquipVo g) => { return g.id == id; });
                // Equipment at or below GREEN uses the white flag and equipment at or above BLUE
                // uses the blue flag. Example: a blue item with sysAutoPickBlue off sets b false
                // and ends with false.
                if (GoodsConst.IsLTE(it.color, ItemColorType.GREEN))
                {
                    if (sysAutoPickWhite) return true;
                    b = false;
                }
                else if (GoodsConst.IsGTE(it.color, ItemColorType.BLUE))
                {
                    if (sysAutoPickBlue) return true;
                    b = false;
                }
            }
            else if (GoodsConst.IsBaseGoods(id))
            {
                var cs = BaseDataMgr.instance.GetDataListByType<SysItemVo>().Find(g => g.id == id);
                // These two ids return true before any toggle is read, so they are picked up even
                // with every pick flag off.
                if (id == 900003 || id == 900000) 
                {
                    return true;
                }
                // The book and drug checks are not exclusive: an item that fails the book check
                // still reaches the drug check, which can return true.
                if (cs.type == 22)
                {
                    if (sysAutoBookPick) return true;
                    b = false;
                }
                if (GoodsConst.IsDrug((uint)cs.id))
                {
                    if (sysAutoPickEat) return true;
                    b = false;
                }
            }
            else if (GoodsConst.IsYuLing(id))
            {
                var sys = BaseDataMgr.instance.GetDataById<SysEleSoul>(id);
                // Colors at or below GREEN and at or above BLUE both return true regardless of any
                // toggle; any other color falls through with b still true, leaving
                // sysAutoPickOther to decide.
                if (GoodsConst.IsLTE((int)sys.color, ItemColorType.GREEN))
                {
                    return true;
                }
                else if (GoodsConst.IsGTE((int)sys.color, ItemColorType.BLUE))
                {
                    return true;
                }
            }

            // Reached only when no category returned true: b is false if a matched category's
            // toggle was off, true if nothing matched.
            if (sysAutoPickOther) return b;
            return false;
        }
        
        /// <summary>
        /// In-memory copy of the autoDestroyGrade entry, loaded by SetDefaultOnSystemSettingReply
        /// and sent by SaveSystemSettingToServer.
        /// </summary>
        public uint sysAutoDestroyGrade { get; set; }

        public bool sysAutoDestroyWhite
        {
            get { return GetBoolValue((int)SettingBoolType.autoDestroyWhitePercent); }
            set
            {
                SetBoolValue((int)SettingBoolType.autoDestroyWhitePercent, value);
            }
        }

        public bool sysAutoDestroyGreen
        {
            get { return GetBoolValue((int)SettingBoolType.autoDestroyGreenPercent); }
            set
            {
                SetBoolValue((int)SettingBoolType.autoDestroyGreenPercent, value);
            }
        }

        public bool sysAutoDestroyBlue
        {
            get { return GetBoolValue((int)SettingBoolType.autoDestroyBluePercent); }
            set
            {
                SetBoolValue((int)SettingBoolType.autoDestroyBluePercent, value);
            }
        }

        public bool sysAutoDestroyPurple
        {
            get { return GetBoolValue((int)SettingBoolType.autoDestroyPurplePercent); }
            set
            {
                SetBoolValue((int)SettingBoolType.autoDestroyPurplePercent, value);
            }
        }

        public bool sysAutoDestroyOrangeS
        {
            get { return GetBoolValue((int)SettingBoolType.autoDestroyOrangeSPercent); }
            set
            {
                SetBoolValue((int)SettingBoolType.autoDestroyOrangeSPercent, value);
            }
        }

        public bool sysAutoDestroyOrangeSS
        {
            get { return GetBoolValue((int)SettingBoolType.autoDestroyOrangeSSPercent); }
            set
            {
                SetBoolValue((int)SettingBoolType.autoDestroyOrangeSSPercent, value);
            }
        }
        public bool sysAutoAccept
        {
            get { return GetBoolValue((int)SettingBoolType.autoAccept); }
            set
            {
                SetBoolValue((int)SettingBoolType.autoAccept, value);
            }
        }

        public bool sysAutoConfirm
        {
            get { return GetBoolValue((int)SettingBoolType.autoConfirm); }
            set
            {
                SetBoolValue((int)SettingBoolType.autoConfirm, value);
            }
        }

        public bool sysAutoDecline
        {
            get { return GetBoolValue((int)SettingBoolType.autoDecline); }
            set
            {
                SetBoolValue((int)SettingBoolType.autoDecline, value);
            }
        }

        public bool sysAutoRevive
        {
            get { return GetBoolValue((int)SettingBoolType.autoRevivePercent); }
            set
            {
                SetBoolValue((int)SettingBoolType.autoRevivePercent, value);
            }
        }

        public bool sysScreenPlayerEffect
        {
            get { return GetBoolValue((int)SettingBoolType.screenPlayerEffect); }
            set
            {
                SetBoolValue((int)SettingBoolType.screenPlayerEffect, value);
            }
        }

        /// <summary>
        /// Unlike sysScreenPlayerEffect, each screen toggle from here on raises its UPDATE_* code
        /// after the bit changes, so listeners see the new state.
        /// </summary>
        public bool sysScreenWing
        {
            get { return GetBoolValue((int)SettingBoolType.screenWing); }
            set
            {
                SetBoolValue((int)SettingBoolType.screenWing, value);
                DataUpdate(UPDATE_SCREEN_WING);
            }
        }

        public bool sysScreenTitle
        {
            get { return GetBoolValue((int)SettingBoolType.screenTitle); }
            set
            {
                SetBoolValue((int)SettingBoolType.screenTitle, value);
                DataUpdate(UPDATE_SCREEN_TITLE);
            }
        }

        public bool sysScreenRide
        {
            get { return GetBoolValue((int)SettingBoolType.screenRide); }
            set
            {
                SetBoolValue((int)SettingBoolType.screenRide, value);
                DataUpdate(UPDATE_SCREEN_MOUNT);
            }
        }

        public bool sysScreenPet
        {
            get { return GetBoolValue((int)SettingBoolType.screenPet); }
            set
            {
                SetBoolValue((int)SettingBoolType.screenPet, value);
                DataUpdate(UPDATE_SCREEN_PET);
            }
        }

        private bool _criteShake = true;

        /// <summary>
        /// Reads and writes the criteShake bit of the packed entry and raises no update.
        /// </summary>
        public bool CritShake
        {
            get { return GetBoolValue((int)SettingBoolType.criteShake); }
            set
            {
                SetBoolValue((int)SettingBoolType.criteShake, value);
            }
        }

        public bool sysScreenMonster
        {
            get { return GetBoolValue((int)SettingBoolType.screenMonster); }
            set
            {
                SetBoolValue((int)SettingBoolType.screenMonster, value);
                DataUpdate(UPDATE_SCREEN_MONSTER);
            }
        }

        public bool sysScreenDress
        {
            get { return GetBoolValue((int)SettingBoolType.screenDress); }
            set
            {
                SetBoolValue((int)SettingBoolType.screenDress, value);
                DataUpdate(UPDATE_SCREEN_FISHION);
            }
        }

        public bool sysScreenSceneEffect
        {
            get { return GetBoolValue((int)SettingBoolType.screenSceneEffect); }
            set
            {
                SetBoolValue((int)SettingBoolType.screenSceneEffect, value);
                DataUpdate(UPDATE_SCREEN_SCENE_EFFECT);
            }
        }
        
        /// <summary>
        /// Shared store: SettingType keys, skill_group keys from SetSkillSetting, and the packed
        /// flag entry. OnSettingAll clears and refills it.
        /// </summary>
        public Dictionary<uint, uint> AllSeting = new Dictionary<uint, uint>();

        /// <summary>
        /// False for an unknown skill or for position 10, and true for a normal attack. Otherwise
        /// the skill's group entry decides: a stored 1 is true, any other stored value is false,
        /// and a group with no entry counts as enabled.
        /// </summary>
        public bool GetSkillSettingById(uint id)
        {
            var vo = BaseDataMgr.instance.GetSysSkillBaseVo(id);
            if (vo == null) return false;
            if (vo.position == 10) return false; //模版技能不可以设置
            if (vo.is_normal_attack) return true;
            if (AllSeting != null && AllSeting.ContainsKey(vo.skill_group))
            {
                return AllSeting[vo.skill_group] == 1;
            }
            return true;
        }

        /// <summary>
        /// Changes memory only; SaveSkillSetting sends the values. Normal attacks are ignored,
        /// matching GetSkillSettingById, which always reports them as on.
        /// </summary>
        public void SetSkillSetting(uint id,bool state)
        {
            var vo = BaseDataMgr.instance.GetSysSkillBaseVo(id);
            if (vo == null) return;
            if (vo.is_normal_attack) return;
            if (AllSeting.ContainsKey(vo.skill_group))
            {
                AllSeting[vo.skill_group] = state ? 1 : (uint)0;
            }
            else
            {
                AllSeting.Add(vo.skill_group, state ? 1 : (uint)0);
            }
        }
        
        /// <summary>
        /// For each of the player's skills, sends the group's stored value, or 1 when none is
        /// stored. Because SaveSystemSetting also writes AllSeting, every group sent now has an
        /// explicit entry. Skills that share a group send the same key more than once.
        /// </summary>
        public void SaveSkillSetting()
        {
            var list = RoleSkillModel.Instance.MySkills;
            foreach (var id in list)
            {
                var vo = BaseDataMgr.instance.GetSysSkillBaseVo(id);
                if (vo == null) continue;
                if (vo.is_normal_attack) continue;
                if (AllSeting.ContainsKey(vo.skill_group))
                {
                    SaveSystemSetting(vo.skill_group, AllSeting[vo.skill_group]);
                }
                else
                {
                    SaveSystemSetting(vo.skill_group, 1);
                }
            }
        }

        private float _autoEatHpPer = 0;

        public float AutoEatHpPer
        {
            get { return _autoEatHpPer; }
            // Neither this setter nor the MP one clamps, so callers must keep the value within the
            // commented 0 to 1 range.
            set { _autoEatHpPer = value; } //0~1
        }

        private float _autoEatMpPer = 0;

        public float AutoEatMpPer
        {
            get { return _autoEatMpPer; }
            set { _autoEatMpPer = value; } //0~1
        }

        public const uint Auto_BUY_NUMBER = 100;

        public bool AutoBuyHp
        {
            get { return GetBoolValue((int)SettingBoolType.autoBuyHP); }
            set
            {
                SetBoolValue((int)SettingBoolType.autoBuyHP, value);
            }
        }

        public bool AutoBuyMp
        {
            get { return GetBoolValue((int)SettingBoolType.autoBuyMP); }
            set
            {
                SetBoolValue((int)SettingBoolType.autoBuyMP, value);
            }
        }

        private bool _hidePlayer = false;

        /// <summary>
        /// Every assignment calls AppMap at once, even when the value does not change;
        /// HidePlayerInMap reads the same field but adds map rules.
        /// </summary>
        public bool HidePlayer
        {
            get { return _hidePlayer; }
            set
            {
                _hidePlayer = value;
                if (value)
                {
                    AppMap.Instance.HideOtherPlayer();
                }
                else
                {
                    AppMap.Instance.ShowOtherPlayer(true);
                }
            }
        }

        /// <summary>
        /// 需要在地图特殊处理是否屏蔽玩家
        /// </summary>
        public bool HidePlayerInMap
        {
            get
            {
                // In these map kinds other players count as shown whatever HidePlayer holds. The
                // HidePlayer setter itself does not check the map kind.
                if (MapParser.Instance.IsPVPMap ||
                    MapParser.Instance.isBraveDuel ||
                    MapParser.Instance.IsGuildPreBattleMap ||
                    MapParser.Instance.IsCrystal ||
                    MapParser.Instance.IsMarryMap || 
                    MapParser.Instance.IsPartyMap)
                {
                    return false;
                }
                return _hidePlayer;
            }
        }
        
        public bool sysAutomaticallyAI
        {
            get { return GetBoolValue((int)SettingBoolType.autoAI); }
            set
            {
                SetBoolValue((int)SettingBoolType.autoAI, value);
            }
        }
        
        /// <summary>
        /// volumn caches the scene volume percent while CloseSceneVolumn is in effect.
        /// isClosedSceneVolumn routes SceneVolumn reads and writes to that cache instead of
        /// SoundMgr.
        /// </summary>
        private uint volumn;
        public bool isClosedSceneVolumn;
        
        /// <summary>
        /// The getter reads SoundMgr, not the stored bit. The setter updates both but sends
        /// nothing; SaveMute does the sending.
        /// </summary>
        public bool Mute
        {
            get { return SoundMgr.Instance.Mute; }
            set
            {
                SoundMgr.Instance.Mute = value;
                SetBoolValue((int)SettingBoolType.muteVolumn, value);
            }
        }

        /// <summary>
        /// Acts only once the packed entry exists and leaves SoundMgr.Mute unchanged. It sends the
        /// whole entry, so any other unsent flag changes go to the server with it.
        /// </summary>
        public void SaveMute(bool state)
        {
            if (AllSeting.ContainsKey((uint)SettingType.settingBoolType))
            {
                SetBoolValue((int)SettingBoolType.muteVolumn, state);
                SaveSystemSetting(SettingType.settingBoolType, AllSeting[(uint)SettingType.settingBoolType]);
            }
        }

        public bool sysHasSceneVolumn
        {
            get { return GetBoolValue((int) SettingBoolType.hasSceneVolumn); }
            set
            {
                SetBoolValue((int) SettingBoolType.hasSceneVolumn, value);
            }
        }

        /// <summary>
        /// Percent form of the SoundMgr fraction. Example: a fraction of 0.5 reads as 50, and
        /// writing 70 stores 0.7. While the volume is closed, reads and writes use the cache, so
        /// SoundMgr stays at 0.
        /// </summary>
        public uint SceneVolumn
        {
            get
            {
                if (isClosedSceneVolumn)
                {
                    return volumn;
                }
                return (uint) (SoundMgr.Instance.SceneVolumn * 100);
            }
            set
            {
                if (isClosedSceneVolumn)
                {
                    volumn = value;
                }
                else
                {
                    SoundMgr.Instance.SceneVolumn = value / 100f;
                }
            }
        }

        /// <summary>
        /// SceneVolumn must be read before the flag is set, or it would return the stale cache. A
        /// second call reads the cache itself, so the saved level survives repeated closes.
        /// </summary>
        public void CloseSceneVolumn()
        {
            volumn = SceneVolumn;
            isClosedSceneVolumn = true;
            SoundMgr.Instance.SceneVolumn = 0;
        }

        public void OpenSceneVolumn()
        {
            // The flag is cleared before the assignment so the SceneVolumn setter writes to
            // SoundMgr rather than the cache; for example, closing at 50 and then opening restores
            // 0.5.
            if (isClosedSceneVolumn)
            {
                isClosedSceneVolumn = false;
                SceneVolumn = volumn;
            }
        }

        public bool sysHasEffectVolumn
        {
            get { return GetBoolValue((int) SettingBoolType.hasEffectVolumn); }
            set
            {
                SetBoolValue((int) SettingBoolType.hasEffectVolumn, value);
            }
        }

        public uint EffectVolumn
        {
            // Same percent-to-fraction conversion as SceneVolumn but with no closed state: 70
            // becomes 0.7.
            get { return (uint) (SoundMgr.Instance.EffectVolumn * 100); }
            set
            {
                SoundMgr.Instance.EffectVolumn = value / 100f;
            }
        }

        /// <summary>
        /// The four voice flags live only in memory; IsAutoVoice pairs them with chat type codes.
        /// </summary>
        public bool WorldVoice { get; set; }

        public bool GuildVoice { get; set; }

        public bool TeamVoice { get; set; }

        public bool PrivateVoice { get; set; }

        public bool IsAutoVoice(byte chatType)
        {
            // Only chat types 1, 3, 4 and 7 are mapped, and each is true only when its flag is on;
            // every other code returns false.
            if (chatType == 1 && WorldVoice)
            {
                return true;
            }
            if (chatType == 3 && GuildVoice)
            {
                return true;
            }
            if (chatType == 4 && TeamVoice)
            {
                return true;
            }
            if (chatType == 7 && PrivateVoice)
            {
                return true;
            }
            return false;
        }

        private bool _showButton = true;

        public bool ShowButton
        {
            get { return _showButton; }
            // Raises ShowButtonUpdate on every assignment, changed or not.
            set
            {
                _showButton = value;
                DataUpdate(ShowButtonUpdate);
            }
        }

        private bool _hideMainViewChat = true;

        public bool HideMainViewChat
        {
            get { return _hideMainViewChat; }
            set
            {
                _hideMainViewChat = value;
            }
        }

        public uint My_instance { get; set; }
        private List<uint> _MyMap_instance;

        /// <summary>
        /// The getter sorts the stored list in place on every read, so callers always see ascending
        /// order and the stored list itself is reordered.
        /// </summary>
        public List<uint> MyMap_instance
        {
            get
            {
                _MyMap_instance.Sort();
                return _MyMap_instance;
            }

            set
            {
                _MyMap_instance = value;
            }
        }

        /// <summary>
        /// Returns the one-based position of myInstance in the sorted list, or 1 when it is absent.
        /// Example: in [3,7,9], 7 gives 2 and 5 gives 1, the same as the first entry.
        /// </summary>
        public int getListNum(uint myInstance)
        {
            var listNum = 1;
            for (int i = 0; i < MyMap_instance.Count; i++)
            {
                if (MyMap_instance[i] == myInstance)
                {
                    listNum = i + 1;
                    break;
                }
            }
            return listNum;
        }

        // The type RequestMy_instance sends when the caller gives none.
        public const uint MY_INSTANCE_TYPE_1 = 1;
        /// <summary>
        /// Set by RequestMy_instance and overwritten by each call; the 4_32 message itself is built
        /// without it.
        /// </summary>
        public uint m_type = 0;

        //查询自身信息
        public void RequestMy_instance(uint type=1)
        {
            this.m_type = type;
            MemoryStream stream = Module_4.write_4_32();
            AppNet.gameNet.send(stream);
        }

        //查询自身信息
        public void RequestMyMap_instance(uint instance)
        {
            // Sends the player's current map id from MeVo with the requested instance.
            MemoryStream stream = Module_4.write_4_33(MeVo.instance.mapId,instance);
            AppNet.gameNet.send(stream);
        }

        public void GetAllSystemSetting()
        {
            // Asks the server for every stored setting with an 11_1 message; OnSettingAll is the
            // method that takes key and value lists.
            var stream = Module_11.write_11_1();
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// Sets six pick flags and both volume flags. The other bits keep their earlier values,
        /// which is 0 in both callers because they have just added the entry as 0.
        /// </summary>
        private void SetDefaultBoolValue()
        {
            sysAutoPickBlue = true;
            sysAutoPickWhite = true;
            sysAutoPickEat = true;
            sysAutoPickGold = true;
            sysAutoPickOther = true;
            sysAutoBookPick = true;
            sysHasSceneVolumn = true;
            sysHasEffectVolumn = true;
        }

        /// <summary>
        /// Goes through the SceneVolumn setter, so while the scene volume is closed the 50 lands in
        /// the cache rather than in SoundMgr.
        /// </summary>
        private void SetDefaultVolumn()
        {
            SceneVolumn = 50;
            EffectVolumn = 70;
        }
        
        /// <summary>
        /// list1 holds keys and list2 holds values at the same index, so list2 needs at least
        /// list1.Count items. A duplicate key keeps its last value. Clearing first drops any entry,
        /// including skill groups, that the lists do not repeat.
        /// </summary>
        public void OnSettingAll(List<uint> list1, List<uint> list2)
        {
            AllSeting.Clear();
            for (int i = 0; i < list1.Count; i++)
            {
                AllSeting[list1[i]] = list2[i];
            }

            // With no packed flag entry, default flags, volumes and a player cap of 50 are created
            // and each is sent. The volume values sent are read back through the SceneVolumn and
            // EffectVolumn getters.
            if (!AllSeting.ContainsKey((uint)SettingType.settingBoolType))
            {
                AllSeting.Add((uint)SettingType.settingBoolType, 0);
                SetDefaultBoolValue();
                SaveSystemSetting(SettingType.settingBoolType, AllSeting[(uint)SettingType.settingBoolType]);
                SetDefaultVolumn();
                // SaveSystemSetting also writes the key, so the 0 placed here is replaced at once.
                if (!AllSeting.ContainsKey((uint)SettingType.sectionEffectVolumn))
                {
                    AllSeting.Add((uint)SettingType.sectionEffectVolumn, 0);
                }
                SaveSystemSetting(SettingType.sectionEffectVolumn, EffectVolumn);
                if (!AllSeting.ContainsKey((uint)SettingType.sectionSceneVolumn))
                {
                    AllSeting.Add((uint)SettingType.sectionSceneVolumn, 0);
                }
                SaveSystemSetting(SettingType.sectionSceneVolumn, SceneVolumn);
                sysMaxPlayerNumInScene = 50;
                if (!AllSeting.ContainsKey((uint)SettingType.maxPlayerNumInScene))
                {
                    AllSeting.Add((uint)SettingType.maxPlayerNumInScene, 0);
                }
                SaveSystemSetting(SettingType.maxPlayerNumInScene, sysMaxPlayerNumInScene);
            }

            // Checked outside the flag branch, so a stored set that has flags but lacks these keys
            // still gets color 4, grade 0 and auto collect 1, each sent to the server.
            if (!AllSeting.ContainsKey((uint)SettingType.collectEquipColor))
            {
                AllSeting.Add((uint)SettingType.collectEquipColor, 4);
                SaveSystemSetting(SettingType.collectEquipColor, 4);
            }
            if (!AllSeting.ContainsKey((uint)SettingType.collectEquipGrade))
            {
                AllSeting.Add((uint)SettingType.collectEquipGrade, 0);
                SaveSystemSetting(SettingType.collectEquipGrade, 0);
            }
            if (!AllSeting.ContainsKey((uint)SettingType.autoCollectEquip))
            {
                AllSeting.Add((uint)SettingType.autoCollectEquip, 1);
                SaveSystemSetting(SettingType.autoCollectEquip, 1);
            }

            SetDefaultOnSystemSettingReply();
        }

        /// <summary>
        /// False when the packed entry is missing; otherwise UtilsHelper.IsBitOne tests the given
        /// SettingBoolType index.
        /// </summary>
        private bool GetBoolValue(int index)
        {
            uint result = 0;
            if (AllSeting.TryGetValue((uint) SettingType.settingBoolType, out result))
            {
                return UtilsHelper.IsBitOne(result, index);
            }
            return false;
        }


        /// <summary>
        /// Creates the packed entry as 0 when missing, so a set is never dropped. It changes memory
        /// only and sends nothing.
        /// </summary>
        private void SetBoolValue(int index, bool value)
        {
            uint result = 0;
            if (!AllSeting.TryGetValue((uint) SettingType.settingBoolType, out result))
            {
                AllSeting.Add((uint)SettingType.settingBoolType, 0);
            }
            AllSeting[(uint) SettingType.settingBoolType] =
                UtilsHelper.SetBit(AllSeting[(uint) SettingType.settingBoolType], index, value);
        }

        /// 保存系统设置
        public void SaveSystemSetting(SettingType type, uint value)
        {
            SaveSystemSetting((uint) type, value);
        }

        /// <summary>
        /// Adds or overwrites the local value, then sends one 11_2 message per call; callers that
        /// loop send one message per key.
        /// </summary>
        public void SaveSystemSetting(uint key, uint value)
        {
            AllSeting[key] = value;
            var stream = Module_11.write_11_2(key, value);
            AppNet.gameNet.send(stream);
        }

        public uint GetSystemSetting(SettingType key)
        {
            return GetSystemSetting((uint) key);
        }

        /// <summary>
        /// A missing key returns 0, the same as a stored 0. Example: with no sectionGameQuality
        /// entry, SetDefaultOnSystemSettingReply sets GameQuality to 0, which is
        /// GAME_QUALITY_FILTER.
        /// </summary>
        public uint GetSystemSetting(uint key)
        {
            if (AllSeting.ContainsKey(key))
            {
                return AllSeting[key];
            }
            return 0;
        }

        /// <summary>
        /// Local defaults only; nothing is sent. When the flag entry is missing, the volume and
        /// player-cap keys are added as 0. The 50, 70 and 50 defaults live only in SoundMgr and
        /// sysMaxPlayerNumInScene.
        /// </summary>
        public void SetDefaultSysSettingOnBeforRoleEnterScene()
        {
            GameQuality = 1;
            if (!AllSeting.ContainsKey((uint)SettingType.settingBoolType))
            {
                AllSeting.Add((uint)SettingType.settingBoolType, 0);
                SetDefaultBoolValue();
                SetDefaultVolumn();
                if (!AllSeting.ContainsKey((uint)SettingType.sectionEffectVolumn))
                {
                    AllSeting.Add((uint)SettingType.sectionEffectVolumn, 0);
                }
                if (!AllSeting.ContainsKey((uint)SettingType.sectionSceneVolumn))
                {
                    AllSeting.Add((uint)SettingType.sectionSceneVolumn, 0);
                }
                sysMaxPlayerNumInScene = 50;
                if (!AllSeting.ContainsKey((uint)SettingType.maxPlayerNumInScene))
                {
                    AllSeting.Add((uint)SettingType.maxPlayerNumInScene, 0);
                }
                if (!AllSeting.ContainsKey((uint)SettingType.collectEquipColor))
                {
                    AllSeting.Add((uint)SettingType.collectEquipColor, 4);
                }
                if (!AllSeting.ContainsKey((uint)SettingType.collectEquipGrade))
                {
                    AllSeting.Add((uint)SettingType.collectEquipGrade, 0);
                }
                if (!AllSeting.ContainsKey((uint)SettingType.autoCollectEquip))
                {
                    AllSeting.Add((uint)SettingType.autoCollectEquip, 1);
                }
            }

            // Runs whether or not flags exist, overriding stored volumes and the player cap until
            // SetDefaultOnSystemSettingReply copies the dictionary values back.
            SetDefaultVolumn();
            sysMaxPlayerNumInScene = 50;
        }

        private void SetDefaultOnSystemSettingReply()
        {
            // Copies each dictionary value into its property, with missing keys read as 0.
            // Example: no sectionSceneVolumn entry gives SceneVolumn 0, and SoundMgr's fraction
            // becomes 0.
            GameQuality = GetSystemSetting(SettingType.sectionGameQuality);

            sysMaxPlayerNumInScene = GetSystemSetting(SettingType.maxPlayerNumInScene);
            SceneVolumn = GetSystemSetting(SettingType.sectionSceneVolumn);
            EffectVolumn = GetSystemSetting(SettingType.sectionEffectVolumn);
            sysAutoDestroyGrade = GetSystemSetting(SettingType.autoDestroyGrade);
            if (AllSeting.ContainsKey((uint)SettingType.settingBoolType))
            {
                // Mute is applied to SoundMgr only when the packed entry exists; otherwise
                // SoundMgr keeps its current mute state.
                SoundMgr.Instance.Mute = UtilsHelper.IsBitOne(AllSeting[(uint)SettingType.settingBoolType], (int)SettingBoolType.muteVolumn);
            }

            CollectEquipColor = GetSystemSetting(SettingType.collectEquipColor);
            CollectEquipGrade = GetSystemSetting(SettingType.collectEquipGrade);
            AutoCollectEquip = GetSystemSetting(SettingType.autoCollectEquip) == 1 ? true : false;
            // These updates are raised on every load even when nothing changed, so listeners
            // re-read all screen and collection settings; ShowButtonUpdate is not raised here.
            DataUpdate(UPDATE_AUTOCOLLECTEQUIP);
            DataUpdate(UPDATE_SCREEN_TITLE);
            DataUpdate(UPDATE_SCREEN_WING);
            DataUpdate(UPDATE_SCREEN_MONSTER);
            DataUpdate(UPDATE_SCREEN_PET);
            DataUpdate(UPDATE_SCREEN_SCENE_EFFECT);
            DataUpdate(UPDATE_SCREEN_MOUNT);
            DataUpdate(UPDATE_SCREEN_FISHION);
            DataUpdate(UPDATE_EQUIPCOLLECTCOLOR);
            DataUpdate(UPDATE_EQUIPCOLLECTGRADE);
        }

        public void SaveSystemSettingToServer()
        {
            // Sends six values as six messages. The flags go as their stored value, or 0 if
            // missing, which SaveSystemSetting then stores. Skill groups go last through
            // SaveSkillSetting.
            SaveSystemSetting(SettingType.sectionGameQuality, GameQuality);
            SaveSystemSetting(SettingType.maxPlayerNumInScene, sysMaxPlayerNumInScene);
            SaveSystemSetting(SettingType.sectionSceneVolumn, SceneVolumn);
            SaveSystemSetting(SettingType.sectionEffectVolumn, EffectVolumn);
            SaveSystemSetting(SettingType.autoDestroyGrade, sysAutoDestroyGrade);
            SaveSystemSetting(SettingType.settingBoolType, GetSystemSetting(SettingType.settingBoolType));
            SaveSkillSetting();
        }

        private uint SaveBoolValueOfAllBoolSetting()
        {
            // Concatenates 21 digits with the first flag as the most significant. Example: only
            // sysHasSceneVolumn on gives 1 followed by 20 zeros, which is 1048576; only
            // sysScreenSceneEffect on gives 1.
            string binary = string.Empty
                + (sysHasSceneVolumn ? 1 : 0)
                + (sysHasEffectVolumn ? 1 : 0)
                + (sysAutoDestroyWhite ? 1 : 0)
                + (sysAutoDestroyGreen ? 1 : 0)
                + (sysAutoDestroyBlue ? 1 : 0)
                + (sysAutoDestroyPurple ? 1 : 0)
                + (sysAutoDestroyOrangeS ? 1 : 0)
                + (sysAutoDestroyOrangeSS ? 1 : 0)
                + (sysAutoAccept ? 1 : 0)
                + (sysAutoConfirm ? 1 : 0)
                + (sysAutoDecline ? 1 : 0)
                + (sysAutoRevive ? 1 : 0)
                + (sysScreenPlayerEffect ? 1 : 0)
                + (sysScreenWing ? 1 : 0)
                + (sysScreenTitle ? 1 : 0)
                + (sysScreenRide ? 1 : 0)
                + (sysScreenPet ? 1 : 0)
                + (CritShake ? 1 : 0)
                + (sysScreenMonster ? 1 : 0)
                + (sysScreenDress ? 1 : 0)
                + (sysScreenSceneEffect ? 1 : 0);
            return Convert.ToUInt32(binary, 2);
        }

        private void GetBoolValueOfAllBoolSetting(uint code)
        {
            // The binary text has no leading zeros. The array length comes from
            // UPDATE_SCREEN_TITLE, whose value is 20 and matches the 19 to 0 loop range.
            char[] arr = Convert.ToString(code, 2).ToCharArray();
            bool[] values = new bool[UPDATE_SCREEN_TITLE];
            for (int i = 19; i >= 0; i--)
            {
                // Right-aligns the digits into the 20 slots. Example: code 5 gives "101", so
                // values[17] and values[19] are true, and values[18] and everything below 17 are
                // false.
                if (i > 19 - arr.Length)
                    values[i] = arr[i - UPDATE_SCREEN_TITLE + arr.Length] == '1';
                else
                    values[i] = false;
            }

            // Each assignment goes through the property setters, so the screen toggles also raise
            // their DataUpdate codes.
            sysHasSceneVolumn = values[0];
            sysHasEffectVolumn = values[1];
            sysAutoDestroyWhite = values[2];
            sysAutoDestroyGreen = values[3];
            sysAutoDestroyBlue = values[4];
            sysAutoDestroyPurple = values[5];
            sysAutoDestroyOrangeS = values[6];
            sysAutoDestroyOrangeSS = values[7];
            sysAutoAccept = values[8];
            sysAutoConfirm = values[9];
            sysAutoDecline = values[10];
            sysAutoRevive = values[11];
            sysScreenPlayerEffect = values[11];
            sysScreenWing = values[12];
            sysScreenTitle = values[13];
            sysScreenRide = values[14];
            sysScreenPet = values[15];
            CritShake = values[16];
            sysScreenMonster = values[17];
            sysScreenDress = values[18];
            sysScreenSceneEffect = values[19];
        }
    }
}
