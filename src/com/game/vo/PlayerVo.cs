using System;
using System.Collections.Generic;
using System.Reflection;
using com.game.data;
using com.game.manager;
using com.u3d.bases.display.character;

namespace com.game.vo
{
    /// <summary>
    /// 玩家数据: a role that is a player (the local one is MeVo), with its look, guild, title,
    /// marriage and fight-mode data.
    /// </summary>
    public class PlayerVo : BaseRoleVo
    {
        /// <summary>
        /// DataUpdate code raised by UpdateTitleInfo so the role's head display redraws its title.
        /// </summary>
        public static readonly int DATA_TITLE_UPDATE = 20;

        public byte sex;
        public byte vip;
        /// <summary>
        /// 转职等级 (0 before the first job change)
        /// </summary>
        public byte _changJobLevel;
        public string custom_icon;
        public ulong serverId;

        public string guildName;
        public byte guildPosition;

        public byte fightCamp;
        public FightMode FightMode = FightMode.PVE;

        /// <summary>
        /// Title ids this player wears.
        /// </summary>
        public List<uint> titleList = new List<uint>();
        /// <summary>
        /// Fight-point title: tens are the title type, units its level (23 is type 2, level 3).
        /// </summary>
        public uint fightTitle;
        public uint AchieveLvl;
        public byte stageLevel;
        public uint medalID;

        public uint HeadId;
        public uint HairId;
        public uint HatId;
        public uint GlassesId;
        public uint FacepieceId;

        public LoveState loveState;
        public ulong loveId;
        public string loveName;

        /// <summary>
        /// A robot player made by the client (PVP robots); MasterId is the role it plays for.
        /// </summary>
        public bool isMachine;
        public ulong MasterId;
        /// <summary>
        /// Called with the display once a robot player has been created.
        /// </summary>
        public Action<RoleDisplay> CreateCallBack;

        public GuardVo guardVO;

        /// <summary>
        /// The weapon shown is the fishing rod.
        /// </summary>
        public bool IsFishingRod;

        /// <summary>
        /// For a follower display: the id of the player it follows.
        /// </summary>
        public ulong followMasterId;

        /// <summary>
        /// The deed sprite (契约精灵) shown with the player (0 for none).
        /// </summary>
        public uint deed;

        /// <summary>
        /// The blood soul worn (0 for none).
        /// </summary>
        public uint soulId;

        /// <summary>
        /// The pets fighting with this player on the current map.
        /// </summary>
        public List<PetVo> SoloMapPetList = new List<PetVo>();

        /// <summary>
        /// The pets shown with this player on the map.
        /// </summary>
        public List<PetVo> PetList = new List<PetVo>();

        public PlayerVo()
        {
        }

        /// <summary>
        /// A player built from its surface info (name, job and look), as a winner's model is shown.
        /// </summary>
        public PlayerVo(PCustomDataType.PRoleSurfaceInfo info)
        {
            Id = info.id;
            Name = info.name;
            job = info.job;
            sex = info.sex;
            _changJobLevel = info.turnLvl;
            fashionId = info.fashion;
            HeadId = info.head;
            HairId = info.hair;
            HatId = info.hat;
            GlassesId = info.glasses;
            WingId = info.wing;
            WeaponId = info.weapon;
        }

        /// <summary>
        /// A player looked at by another: its id and its attributes with their look.
        /// </summary>
        public PlayerVo(PCustomDataType.PRoleAttr attr)
        {
            Id = attr.id;
            setAttrByPOtherDefAttr(attr.attr);
        }

        public ulong fightPoint
        {
            get { return FightPoint; }
            set { FightPoint = value; }
        }

        /// <summary>
        /// The role config row of this job and sex; its key is job * 10 + sex.
        /// </summary>
        public SysRoleBaseInfoVo SysRoleBaseInfo
        {
            get { return BaseDataMgr.instance.GetSysRoleBaseInfo((uint)(job * 10 + sex)); }
        }

        /// <summary>
        /// Tells the role's displays that the title (titleList, fightTitle or AchieveLvl) changed.
        /// </summary>
        public void UpdateTitleInfo()
        {
            DataUpdate(DATA_TITLE_UPDATE);
        }

        /// <summary>
        /// A copy of this player as a plain PlayerVo (every field, lists shared). With clearOldFash
        /// the original look kept while changed into another shape is dropped.
        /// </summary>
        public PlayerVo Clone(bool clearOldFash = true)
        {
            PlayerVo vo = new PlayerVo();
            for (Type t = typeof(PlayerVo); t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly) continue;
                    f.SetValue(vo, f.GetValue(this));
                }
            }
            vo.DataUpdatedHandler = null;
            vo.Owner = null;
            if (clearOldFash)
            {
                vo.OrgFashionId = 0;
                vo.OrgWeaponId = 0;
                vo.OrgWingId = 0;
                vo.OrgMountId = 0;
                vo.OrgMountGrade = 0;
            }
            return vo;
        }

        /// <summary>
        /// True when other shows the same look (fashion, weapon, wing and face parts).
        /// </summary>
        public bool SkinEquals(PlayerVo other)
        {
            if (other == null) return false;
            return fashionId == other.fashionId && WeaponId == other.WeaponId && WingId == other.WingId
                && HeadId == other.HeadId && HairId == other.HairId && HatId == other.HatId
                && GlassesId == other.GlassesId && FacepieceId == other.FacepieceId;
        }
    }

    /// <summary>
    /// PK mode; the byte values are the ones a map's choice_pk lists.
    /// </summary>
    public enum FightMode : byte
    {
        None = 0,
        PVE = 1,
        PVP = 2,
        DarkBoss = 3,
    }

    /// <summary>
    /// Marriage state as the server sends it (a byte).
    /// </summary>
    public enum LoveState : byte
    {
        Single = 0,
        Love = 1,
        Marry = 2,
    }
}
