/*
 * Monster role data made up of a lazily loaded static record, a hatred list ordered by threat,
 * shield values that notify a listener, and attribute scaling by adaptation rules. AddHatred keeps
 * the current target at the head of the list. The HP setter forwards real changes to the owning
 * MonsterDisplay.
 */
using System;
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using com.game.utils;
using com.game;
using com.game.public_enum;

namespace com.game.vo
{
	/// <summary>
	/// One threat entry: the attacker's display type, its vo id and the threat value it has built
	/// up.
	/// </summary>
	public class Hatred
	{
		public int type;

		public ulong id;

		public ulong value;
	}

	public class MonsterVo : BaseRoleVo
	{
		public MonsterVo()
		{
		}

		public void SetCallMonster(MonsterCallType type, uint bornSkill, uint bombSkill = 0u)
		{
			this.callType.type = type;
			this.callType.bornSkill = bornSkill;
			this.callType.bombSkill = bombSkill;
		}

		/// <summary>
		/// Requires a non-zero guild id that matches the other role's, on the same server.
		/// </summary>
		public bool isMyGuildMonster(BaseRoleVo vo)
		{
			return this.guildId > 0u && this.guildId == vo.guildId && this.servId == vo.servId;
		}

		/// <summary>
		/// Hatred applies only to boss-quality monsters on maps that are not synchronised.
		/// </summary>
		public bool isHaveHatred
		{
			get
			{
				return this.SysMonsterVO.quality == (int)EnumMonsterQuality.BOSS && !MapParser.Instance.NeedSyn;
			}
		}

		/// <summary>
		/// Keeps the low 32 bits of the id.
		/// </summary>
		public static uint long2int(ulong id)
		{
			return (uint)id;
		}

		public List<Hatred> HatredValues
		{
			get
			{
				return this._hatredValues;
			}
		}

		/// <summary>
		/// Pet attackers (type 402) are charged to their master. An entry already at the head gains
		/// nothing, and a new entry starts at Level × 500. An entry moves to the head when attNow
		/// is set or its value exceeds 1.2 × the head's, so against a head of 1000 it needs more
		/// than 1200. With an empty list, the new entry becomes the head.
		/// </summary>
		public void AddHatred(ActionDisplay attackDisplay, ulong value = 0, bool attNow = false)
		{
			if (attackDisplay != null && attackDisplay.Type == 402)
			{
				PetVo petVo = attackDisplay.GetVo() as PetVo;
				if (petVo != null)
				{
					attackDisplay = petVo.MasterDisplay;
				}
			}
			if (attackDisplay == null)
			{
				return;
			}
			Hatred hatred = null;
			foreach (Hatred hatred2 in this._hatredValues)
			{
				if (hatred2.type == attackDisplay.Type && hatred2.id == attackDisplay.GetVo().Id)
				{
					hatred = hatred2;
					break;
				}
			}
			if (hatred != null && hatred == this._hatredValues[0])
			{
				return;
			}
			if (hatred == null)
			{
				hatred = new Hatred();
				this._hatredValues.Add(hatred);
				hatred.type = attackDisplay.Type;
				hatred.id = attackDisplay.GetVo().Id;
				hatred.value = (uint)(base.Level * 500);
			}
			hatred.value += value;
			if (hatred != this._hatredValues[0])
			{
				if (attNow || hatred.value > this._hatredValues[0].value * 1.2)
				{
					this._hatredValues.Remove(hatred);
					this._hatredValues.Insert(0, hatred);
				}
			}
		}

		/// <summary>
		/// Both shield setters raise OnSheldDefChange with (current, max), and only when the value
		/// changes.
		/// </summary>
		public int CurSheldDef
		{
			get
			{
				return this._curSheldDef;
			}
			set
			{
				if (this._curSheldDef != value)
				{
					this._curSheldDef = value;
					if (this.OnSheldDefChange != null)
					{
						this.OnSheldDefChange(this._curSheldDef, this._maxShielDef);
					}
				}
			}
		}

		public int MaxShielDef
		{
			get
			{
				return this._maxShielDef;
			}
			set
			{
				if (this._maxShielDef != value)
				{
					this._maxShielDef = value;
					if (this.OnSheldDefChange != null)
					{
						this.OnSheldDefChange(this._curSheldDef, this._maxShielDef);
					}
				}
			}
		}

		public override ulong Hp
		{
			get
			{
				return base.Hp;
			}
			set
			{
				base.Hp = value;
			}
		}

		public override ulong CurHp
		{
			get
			{
				return base.CurHp;
			}
			// Equal values are ignored, so OnHpChange fires only on a real change. Owner is cast
			// to MonsterDisplay.
			set
			{
				if (value != this.CurHp)
				{
					base.CurHp = value;
					if (this.Owner != null)
					{
						(this.Owner as MonsterDisplay).OnHpChange();
					}
				}
			}
		}

		public SysMonsterVo SysMonsterVO
		{
			get
			{
				// Loads the record once. Story and protect-task NPCs use one fixed shared record
				// and others use monsterId; buff_resist is then parsed from the record's string.
				if (this._monsterVo == null)
				{
					if (this.isStoryNpc || this.isProtectTaskNpc)
					{
						this._monsterVo = BaseDataMgr.instance.getSysMonsterVo(900000u);
						this.isStoryNpc = false;
					}
					else
					{
						this._monsterVo = BaseDataMgr.instance.getSysMonsterVo(this.monsterId);
					}
					if (this._monsterVo != null)
					{
						this.buff_resist = StringUtils.GetStringToInt(this._monsterVo.buff_resist);
					}
				}
				return this._monsterVo;
			}
		}

		public static readonly int MONSTER_DATA_HP_UPDATE = 1;

		public string miner = string.Empty;

		public int minerLvl = 1;

		private SysMonsterVo _monsterVo;

		private MonsterParamStruct _paramStruct;

		public uint monsterId;

		public int[] buff_resist;

		public bool isStoryNpc;

		public bool isProtectTaskNpc;

		public bool isFadeEffect;

		public MonsterVo.SheldDefChange OnSheldDefChange;

		public bool SheldLock;

		private int _curSheldDef;

		private int _maxShielDef;

		public bool NoAi;

		public string target;

		public CallMonster callType;

		private List<Hatred> _hatredValues = new List<Hatred>();

		public PCustomDataType.PRobot robot;

		public bool isRobot;

		private float _curHpUpdateTime;

		private bool _curHpUpdateTimer;

		public delegate void SheldDefChange(int curShelDef, int MaxShelDef);

		/// <summary>
		/// Icon and lvl read the cached record directly, so SysMonsterVO must have loaded it first.
		/// </summary>
		public int Icon
		{
			get
			{
				return this._monsterVo.icon;
			}
			set
			{
				this._monsterVo.icon = value;
			}
		}

		public int lvl
		{
			get
			{
				return this._monsterVo.lvl;
			}
			set
			{
				this._monsterVo.lvl = value;
			}
		}

		public override int Level
		{
			get
			{
				return base.Level;
			}
			set
			{
				base.Level = value;
			}
		}

		/// <summary>
		/// Each attribute is scaled by its rule value over 10000 and truncated. AttPMin 200 with a
		/// rule value of 12500 becomes 250; 10000 leaves it unchanged.
		/// </summary>
		public void setAttrByMonsterAdapt(SysMonsterAdaptRuleVo adapt)
		{
			float num = 10000f;
			this.AttPMin = (uint)((long)(ulong)this.AttPMin * adapt.att_p_min / num);
			this.AttPMax = (uint)((long)(ulong)this.AttPMax * adapt.att_p_max / num);
			this.AttMMin = (uint)((long)(ulong)this.AttMMin * adapt.att_m_min / num);
			this.AttMMax = (uint)((long)(ulong)this.AttMMax * adapt.att_m_max / num);
			this.DefP = (uint)((long)(ulong)this.DefP * adapt.def_p / num);
			this.DefM = (uint)((long)(ulong)this.DefM * adapt.def_m / num);
			this.HurtP = (uint)((long)(ulong)this.HurtP * adapt.hurt_p / num);
			this.HurtM = (uint)((long)(ulong)this.HurtM * adapt.hurt_m / num);
			this.HurtFinal = (uint)((long)(ulong)this.HurtFinal * adapt.hurt_final / num);
			this.DefFireWall = (uint)((long)(ulong)this.DefFireWall * adapt.def_fire_wall / num);
			this.DefThunder = (uint)((long)(ulong)this.DefThunder * adapt.def_thunder / num);
			this.DefIceFrost = (uint)((long)(ulong)this.DefIceFrost * adapt.def_ice_frost / num);
		}

		/// <summary>
		/// Values are ratios over 10000, and each passes val - 10000 to AddAttrById: 11000 adds
		/// 1000, and 10000 adds 0.
		/// </summary>
		public void SetAdaptRatioList(List<PCustomDataType.PKeyValue> ratioList)
		{
			foreach (PCustomDataType.PKeyValue pkeyValue in ratioList)
			{
				base.AddAttrById((int)pkeyValue.key, (int)pkeyValue.val - 10000, 0);
			}
		}
	}
}
