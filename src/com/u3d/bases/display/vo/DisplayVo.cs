/*
 * Shared data for any displayed object: model, weapon, wing, mount and fashion asset paths, mount
 * speed, position and a lazily created damage cache. Setting MountId, WeaponId, fashionId or
 * WingId looks up the matching config row and rebuilds the related bundle paths. Type and job must
 * therefore be set before WeaponId or WingId. SoulVo narrows this to a monster soul whose model
 * comes from the blood-soul config.
 */
using System;
using System.Collections.Generic;
using com.game.data;
using com.game.module.test;
using com.game.module.fight.arpg;
using com.u3d.bases.display.character;
using com.game.consts;
using com.game.manager;
using com.game.vo;
using com.u3d.bases.consts;
using PCustomDataType;

namespace com.u3d.bases.display.vo
{
	public class DisplayVo
	{

        public uint Level;

		public List<PPath> path;
		public uint dropType; //掉落which
		public uint goodsId;//传送点要找东西

		public string Name;//名称

		public string ClothUrl;//模型路径

		public string ModelID;//模型ID	
		public string Mapping;
		public string weaponUrl { get; protected set; }//主角武器模型路径

		public string weaponEffectUrl { get; set; }//武器特效模型	

        public string wingModelUrl { get; private set; }//翅膀模型路径

        public string wingMapping { get; private set; }

		public string mountUrl { get; private set; }//坐骑路径

		public string mountMapping { get; private set; }//坐骑贴图

		public string mountBonePath { get; private set; }//绑点路径

		public string mountBonePath1 { get; private set; }//绑点路径

		/// <summary>
		/// Reads 0 whenever no mount is set, regardless of the stored speed.
		/// </summary>
		public float MountSpeed
		{
			get
			{
				if (_mountId <= 0)
				{
					return 0;
				}
				else
				{
					return _mountSpeed;
				}
			}
			set
			{
				_mountSpeed = value;
			}
		}
		public float BuffMoveSpeedEndTime { get; set; }

		public float BuffMoveSpeedRate { get; set; }

        public bool NeedActionReplace;

        public bool NpcUseRoleMode;

        public byte MountStar;
        public ushort Refine;

        public byte mountType { get; private set; }

        public uint mountEffect { get; private set; }

        private float _mountSpeed;

        public int Type;
        public virtual ulong Id { get; set; }
        /// <summary>
        /// Example: Type 3 and Id 42 give "3_42", so objects of different types that share an id
        /// stay distinct.
        /// </summary>
        public virtual string Key
        {
            get
            {
                return Type + "_" + Id;
            }
        }

        public BaseDisplay Owner { get; set; }
        private CacheDamageVo cacheDamageVo;
        /// <summary>
        /// Created on first read, so reading never returns null; assigning null just makes the next
        /// read create a fresh one.
        /// </summary>
        public CacheDamageVo CacheDamageVo
        {
            get
            {
                if (cacheDamageVo == null)
                {
                    cacheDamageVo = new CacheDamageVo();
                }
                return cacheDamageVo;
            }
            set
            {
                cacheDamageVo = value;
            }
        }

        public float X { get; set; }

        public float Y { get; set; }

		private uint _mountRatio;

		private uint _mountId;

		public uint MountId
		{
			get
			{
				return _mountId;
			}
			set
			{
				_mountId = value;
				// Id 0 resets speed, url, mapping and effect; mountType and the bone paths keep
				// their previous values.
				if (_mountId <= 0)
				{
					MountSpeed = 0;
					mountUrl = null;
					mountMapping = null;
					mountEffect = 0;
					return;
				}
				
				SysMount mountVo = BaseDataMgr.instance.GetDataById<SysMount>(_mountId);
				if (mountVo != null)
				{
					mountType = (byte)mountVo.type;
					mountBonePath = mountVo.bone_path;
					// Example: model 2001 gives Model/Monster/2001/Model/2001.assetbundle.
					mountUrl = string.Format("Model/Monster/{0}/Model/{1}.assetbundle", mountVo.model, mountVo.model);
					// Only the first entry of the speed array is used.
					MountSpeed = mountVo.speed[0];
					// A print value of 0 means no separate material bundle.
					if (mountVo.print != 0)
					{
						mountMapping = string.Format("Model/Monster/{0}/FBX/Materials/{1}.assetbundle", mountVo.model, mountVo.print);
					}else{
						mountMapping = null;
					}
				}
				else
				{
					// A missing config row resets the same fields as id 0.
					MountSpeed = 0;
					mountUrl = null;
					mountMapping = null;
					mountEffect = 0;
				}
				
			}
		}

		public uint MountRatio
		{
			get
			{
				return _mountRatio;
			}
			set
			{
				_mountRatio = value;
			}
		}

		protected uint _weaponId;

        public uint ChangeAttackRadio = 1;

        private bool _WeaponFlowVisible = true;
        /// <summary>
        /// UpdateWeaponFlow is invoked only when the value actually changes.
        /// </summary>
        public bool WeaponFlowVisible
        {
            get
            {
                return _WeaponFlowVisible;
            }
            set
            {
                if (value != _WeaponFlowVisible)
                {
                    _WeaponFlowVisible = value;
                    if (UpdateWeaponFlow != null)
                    {
                        UpdateWeaponFlow();
                    }
                }
            }
        }

        public System.Action UpdateWeaponFlow;

        /// <summary>
        /// Role-like types build the url from job, so job must be set before WeaponId. Other types
        /// use "Model/Weapon/{id}.assetbundle". A role-like vo that is not a PlayerVo has no sex and
        /// takes sex 1, so weapon 0 still finds its job's default weapon (row job * 10 + 1).
        /// </summary>
        public virtual uint WeaponId
		{
			get
			{
				return _weaponId;
			}
			
			set
			{
				_weaponId = value;
                // Role-like here means a PlayerVo, a ROLE, WARROLETYPE or NPC type, or a MonsterVo
                // flagged isRobot.
                if (this is PlayerVo || Type == ActionType.ROLE ||Type == ActionType.WARROLETYPE || Type == ActionType.NPC || (this is MonsterVo && (this as MonsterVo).isRobot))
				{
					PlayerVo playerVo = this as PlayerVo;
					weaponUrl = DisplayCreater.getWeaponUrl(_weaponId, job, playerVo != null ? playerVo.sex : (byte)1);
				}else{
					// Example: id 305 gives Model/Weapon/305.assetbundle.
					weaponUrl = "Model/Weapon/" + _weaponId + ".assetbundle";
				}
			}
		}

        private uint _fashionId;
        /// <summary>
        /// Always clears NeedActionReplace. An id of 0, or one with no wardrobe row, leaves
        /// ClothUrl and Mapping as they were.
        /// </summary>
        public uint fashionId
        {
            get
            {
                return _fashionId;
            }
            set
            {
                _fashionId = value;
                NeedActionReplace = false;
                if (value > 0)
                {
                    SysWardrobe wardrobe = BaseDataMgr.instance.GetDataById<SysWardrobe>(_fashionId);
                    if (wardrobe != null)
                    {
                        // Fashion bundles come from Model/Role, not the Model/Monster paths used
                        // for mounts and souls.
                        ClothUrl = "Model/Role/" + wardrobe.model + "/Model/" + wardrobe.model + ".assetbundle";
                        if (wardrobe.print != 0)
                        {
                            Mapping = "Model/Role/" + wardrobe.model + "/FBX/Materials/" + wardrobe.print + ".assetbundle";
                        }
                        else
                        {
                            Mapping = null;
                        }
                    }
                }
            }
        }

        private byte _fashionStar;

        public string FashionStrenEffectId { get; private set; }

        public string WeaponStrenEffectId { get; private set; }

        public byte FashionStar
        {
            get
            {
                return _fashionStar;
            }
            set
            {
            }
        }

        private byte _weaponStar;
        public byte WeaponStar
        {
            get
            {
                return _weaponStar;
            }
            set
            {
                _weaponStar = value;
            }
        }

        private byte _wingStar;
        public byte WingStar
        {
            get
            {
                return _wingStar;
            }
            set
            {
                _wingStar = value;
            }
        }
    
        private uint _wingId;
        public uint WingId
        {
            get
            {
                return _wingId;
            }
            set
            {
                _wingId = value;
                // Unlike WeaponId, robot monsters are not included here; types outside this check
                // keep their previous wing paths.
                if (this is PlayerVo || Type == ActionType.ROLE || Type == ActionType.WARROLETYPE || Type == ActionType.NPC)
                {
                    wingModelUrl = DisplayCreater.getWingModelUrl(_wingId);
                    wingMapping = DisplayCreater.getWingMappingUrl(_wingId);
                }
			}
        }
		
        /// <summary>
        /// Defaults to 1. WeaponId reads it, so set job first.
        /// </summary>
        public byte job = 1;

        public int ChangedTriggerType;
        public int ChangedTargetType;
        public uint ChangeId;   // 装备换装转换ID

        public uint OrgFashionId;           // 原始时装ID
        public uint OrgWeaponId;            // 原始武器ID
        public uint OrgWingId;              // 原始翅膀ID
        public uint OrgMountId;             // 原始坐骑ID
        public byte OrgMountGrade;          // 原始坐骑阶级
	}
}

namespace Assets.Scripts.com.u3d.bases.display.vo
{
    /// <summary>
    /// The constructor fixes Type to MONSTERSOUL, and SetSoulId fills the name and model from the
    /// blood-soul row.
    /// </summary>
    public class SoulVo : global::com.u3d.bases.display.vo.DisplayVo
    {
        public uint soulId
        { get; private set; }
        private SysBloodSoul _sysBloodSoul;

        /// <summary>
        /// Loaded on first read from soulId if SetSoulId has not already filled it.
        /// </summary>
        public SysBloodSoul SysBloodSoul
        {
            get
            {
                if (_sysBloodSoul == null)
                {
                    _sysBloodSoul = BaseDataMgr.instance.GetSysBloodSoul(soulId);
                }
                return _sysBloodSoul;
            }
        }
        
        
        public SoulVo()
        {
            this.Type = ActionType.MONSTERSOUL;
        }
        public virtual void SetSoulId(ulong id)
        {
			// The ulong is cast to uint, so only its low 32 bits are kept.
			this.soulId = (uint)id;
			
            _sysBloodSoul = BaseDataMgr.instance.GetSysBloodSoul(soulId);

			this.Name = _sysBloodSoul.name;
			this.ModelID = _sysBloodSoul.model.ToString();
			// Example: model 1201 gives Model/Monster/1201/Model/1201.assetbundle.
			this.ClothUrl = "Model/Monster/" + this.ModelID + "/Model/" + this.ModelID + ".assetbundle";
		}
    }
}
