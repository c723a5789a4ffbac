/*
 * Carries a full attribute snapshot of sixty-seven unsigned 32-bit stats, covering life and mana,
 * defenses, a long run of resistances, recovery, and rage and death rates, and serializes every
 * one with the same UInt helpers. read and write walk the fields in exactly the declared order.
 * The data has no tags or lengths, so a value's position is the only thing that tells which stat
 * it is. The static loops carry lists of snapshots behind a 16-bit count, and because each
 * snapshot is fixed-size, a list's length in bytes depends only on that count.
 */
namespace PCustomDataType
{
	using Proto;
	using System.Collections.Generic;
	using System.IO;

	[System.Serializable]
	public class POtherDefAttr : BaseProto
	{
		/// <summary>
		/// Declaration order matches read and write, so a new stat must be added at the same place
		/// in all three.
		/// </summary>
		public uint fightPoint;
		public uint hpFull;
		public uint mpFull;
		/// <summary>
		/// hp and mp follow their maximums hpFull and mpFull in the stream; nothing here checks
		/// that hp stays at or below hpFull.
		/// </summary>
		public uint hp;
		public uint mp;
		public uint attType;
		public uint defP;
		public uint defM;
		public uint dodge;
		public uint flex;
		public uint hurtReP;
		public uint hurtReM;
		public uint hurtRe;
		public uint speed;
		/// <summary>
		/// From here to defPoison runs a long block of def values, each a separate uint sent in
		/// declaration order.
		/// </summary>
		public uint defVertigo;
		public uint defSilence;
		public uint defCharm;
		public uint defFreeze;
		public uint defFireWall;
		public uint defThunder;
		public uint defIceFrost;
		public uint hurtReFireWall;
		public uint hurtReThunder;
		public uint hurtReIceFrost;
		/// <summary>
		/// defMin and defMax are two independent values; read and write impose no ordering between
		/// them.
		/// </summary>
		public uint defMin;
		public uint defMax;
		/// <summary>
		/// force, forceExempt and forceRestore travel as consecutive uints in that order.
		/// </summary>
		public uint force;
		public uint forceExempt;
		public uint forceRestore;
		public uint critUtter;
		public uint defSlow;
		public uint defWeak;
		public uint defArmorBreak;
		public uint defRestrain;
		public uint defBlind;
		public uint defChain;
		public uint defDistube;
		public uint defPierce;
		public uint defParalyze;
		public uint defSleep;
		public uint defImmobilize;
		public uint defDisarm;
		public uint defSuppress;
		public uint defCurse;
		public uint defNoHeal;
		public uint defWound;
		public uint defSpellBreak;
		public uint defSeal;
		public uint defCut;
		public uint defBurn;
		public uint defPoison;
		/// <summary>
		/// The recover, rage and death fields below are serialized exactly like the rest, with no
		/// scaling or conversion.
		/// </summary>
		public uint recoverHp;
		public uint recoverMp;
		public uint rageProbability;
		public uint rageResistance;
		public uint rageAhurt;
		public uint rageAhurtResistance;
		public uint deathProbability;
		public uint deathResistance;
		public uint deathAhurt;
		public uint deathAhurtResistance;
		/// <summary>
		/// The fields ending in Per are stored as raw uints, with no scaling in this class.
		/// </summary>
		public uint revengePer;
		public uint comboPer;
		public uint critHurtPer;
		public uint deathAhurtPer;
		public uint rageAhurtPer;
		public uint resistRate;
		
		public POtherDefAttr()
		{
		}
		
		/// <summary>
		/// Reads sixty-seven values back to back; a sender with one field more or fewer would leave
		/// every stat after the difference shifted.
		/// </summary>
		public void read( MemoryStream msdata )
		{
			// fightPoint opens each snapshot, so decoding starts at the stream's current position
			// with no header of its own.
			fightPoint = proto_util.readUInt(msdata);
			hpFull = proto_util.readUInt(msdata);
			mpFull = proto_util.readUInt(msdata);
			hp = proto_util.readUInt(msdata);
			mp = proto_util.readUInt(msdata);
			attType = proto_util.readUInt(msdata);
			defP = proto_util.readUInt(msdata);
			defM = proto_util.readUInt(msdata);
			dodge = proto_util.readUInt(msdata);
			flex = proto_util.readUInt(msdata);
			hurtReP = proto_util.readUInt(msdata);
			hurtReM = proto_util.readUInt(msdata);
			hurtRe = proto_util.readUInt(msdata);
			speed = proto_util.readUInt(msdata);
			// The def block starts here in read, in the same order as the declarations above.
			defVertigo = proto_util.readUInt(msdata);
			defSilence = proto_util.readUInt(msdata);
			defCharm = proto_util.readUInt(msdata);
			defFreeze = proto_util.readUInt(msdata);
			defFireWall = proto_util.readUInt(msdata);
			defThunder = proto_util.readUInt(msdata);
			defIceFrost = proto_util.readUInt(msdata);
			hurtReFireWall = proto_util.readUInt(msdata);
			hurtReThunder = proto_util.readUInt(msdata);
			hurtReIceFrost = proto_util.readUInt(msdata);
			defMin = proto_util.readUInt(msdata);
			defMax = proto_util.readUInt(msdata);
			force = proto_util.readUInt(msdata);
			forceExempt = proto_util.readUInt(msdata);
			forceRestore = proto_util.readUInt(msdata);
			critUtter = proto_util.readUInt(msdata);
			defSlow = proto_util.readUInt(msdata);
			defWeak = proto_util.readUInt(msdata);
			defArmorBreak = proto_util.readUInt(msdata);
			defRestrain = proto_util.readUInt(msdata);
			defBlind = proto_util.readUInt(msdata);
			defChain = proto_util.readUInt(msdata);
			// Only position identifies a value, so this line must stay between defChain and
			// defPierce to match write.
			defDistube = proto_util.readUInt(msdata);
			defPierce = proto_util.readUInt(msdata);
			defParalyze = proto_util.readUInt(msdata);
			defSleep = proto_util.readUInt(msdata);
			defImmobilize = proto_util.readUInt(msdata);
			defDisarm = proto_util.readUInt(msdata);
			defSuppress = proto_util.readUInt(msdata);
			defCurse = proto_util.readUInt(msdata);
			defNoHeal = proto_util.readUInt(msdata);
			defWound = proto_util.readUInt(msdata);
			defSpellBreak = proto_util.readUInt(msdata);
			defSeal = proto_util.readUInt(msdata);
			defCut = proto_util.readUInt(msdata);
			defBurn = proto_util.readUInt(msdata);
			defPoison = proto_util.readUInt(msdata);
			// recoverHp and recoverMp follow defPoison directly, with no separator between groups.
			recoverHp = proto_util.readUInt(msdata);
			recoverMp = proto_util.readUInt(msdata);
			rageProbability = proto_util.readUInt(msdata);
			rageResistance = proto_util.readUInt(msdata);
			rageAhurt = proto_util.readUInt(msdata);
			rageAhurtResistance = proto_util.readUInt(msdata);
			deathProbability = proto_util.readUInt(msdata);
			deathResistance = proto_util.readUInt(msdata);
			deathAhurt = proto_util.readUInt(msdata);
			deathAhurtResistance = proto_util.readUInt(msdata);
			revengePer = proto_util.readUInt(msdata);
			comboPer = proto_util.readUInt(msdata);
			critHurtPer = proto_util.readUInt(msdata);
			deathAhurtPer = proto_util.readUInt(msdata);
			rageAhurtPer = proto_util.readUInt(msdata);
			// resistRate is last; after it the stream sits at the next snapshot or at whatever
			// follows the list.
			resistRate = proto_util.readUInt(msdata);
		}
		
		/// <summary>
		/// Mirrors read line for line; reordering here without the same change in read swaps stats
		/// silently.
		/// </summary>
		public void write( MemoryStream msdata )
		{
			proto_util.writeUInt(msdata, fightPoint);
			proto_util.writeUInt(msdata, hpFull);
			proto_util.writeUInt(msdata, mpFull);
			proto_util.writeUInt(msdata, hp);
			proto_util.writeUInt(msdata, mp);
			proto_util.writeUInt(msdata, attType);
			proto_util.writeUInt(msdata, defP);
			proto_util.writeUInt(msdata, defM);
			proto_util.writeUInt(msdata, dodge);
			proto_util.writeUInt(msdata, flex);
			proto_util.writeUInt(msdata, hurtReP);
			proto_util.writeUInt(msdata, hurtReM);
			proto_util.writeUInt(msdata, hurtRe);
			proto_util.writeUInt(msdata, speed);
			proto_util.writeUInt(msdata, defVertigo);
			proto_util.writeUInt(msdata, defSilence);
			proto_util.writeUInt(msdata, defCharm);
			proto_util.writeUInt(msdata, defFreeze);
			proto_util.writeUInt(msdata, defFireWall);
			proto_util.writeUInt(msdata, defThunder);
			proto_util.writeUInt(msdata, defIceFrost);
			proto_util.writeUInt(msdata, hurtReFireWall);
			proto_util.writeUInt(msdata, hurtReThunder);
			proto_util.writeUInt(msdata, hurtReIceFrost);
			proto_util.writeUInt(msdata, defMin);
			proto_util.writeUInt(msdata, defMax);
			proto_util.writeUInt(msdata, force);
			proto_util.writeUInt(msdata, forceExempt);
			proto_util.writeUInt(msdata, forceRestore);
			proto_util.writeUInt(msdata, critUtter);
			proto_util.writeUInt(msdata, defSlow);
			proto_util.writeUInt(msdata, defWeak);
			proto_util.writeUInt(msdata, defArmorBreak);
			proto_util.writeUInt(msdata, defRestrain);
			proto_util.writeUInt(msdata, defBlind);
			proto_util.writeUInt(msdata, defChain);
			proto_util.writeUInt(msdata, defDistube);
			proto_util.writeUInt(msdata, defPierce);
			proto_util.writeUInt(msdata, defParalyze);
			proto_util.writeUInt(msdata, defSleep);
			proto_util.writeUInt(msdata, defImmobilize);
			proto_util.writeUInt(msdata, defDisarm);
			proto_util.writeUInt(msdata, defSuppress);
			proto_util.writeUInt(msdata, defCurse);
			proto_util.writeUInt(msdata, defNoHeal);
			proto_util.writeUInt(msdata, defWound);
			proto_util.writeUInt(msdata, defSpellBreak);
			proto_util.writeUInt(msdata, defSeal);
			proto_util.writeUInt(msdata, defCut);
			proto_util.writeUInt(msdata, defBurn);
			proto_util.writeUInt(msdata, defPoison);
			proto_util.writeUInt(msdata, recoverHp);
			proto_util.writeUInt(msdata, recoverMp);
			proto_util.writeUInt(msdata, rageProbability);
			proto_util.writeUInt(msdata, rageResistance);
			proto_util.writeUInt(msdata, rageAhurt);
			proto_util.writeUInt(msdata, rageAhurtResistance);
			proto_util.writeUInt(msdata, deathProbability);
			proto_util.writeUInt(msdata, deathResistance);
			proto_util.writeUInt(msdata, deathAhurt);
			proto_util.writeUInt(msdata, deathAhurtResistance);
			proto_util.writeUInt(msdata, revengePer);
			proto_util.writeUInt(msdata, comboPer);
			proto_util.writeUInt(msdata, critHurtPer);
			proto_util.writeUInt(msdata, deathAhurtPer);
			proto_util.writeUInt(msdata, rageAhurtPer);
			// Writing resistRate completes the fixed-size block that read expects.
			proto_util.writeUInt(msdata, resistRate);
		}
		
		/// <summary>
		/// Builds a fresh POtherDefAttr per element, so snapshots never share state; p keeps any
		/// entries it already had.
		/// </summary>
		public static void readLoop( MemoryStream msdata, List<POtherDefAttr> p )
		{
			short s = proto_util.readShort(msdata);
			for (int n = 0; n < s; n++)
			{
				POtherDefAttr _v = new POtherDefAttr();
				_v.read(msdata);
				p.Add(_v);
			}
		}
		
		/// <summary>
		/// The count precedes the snapshots, and a null element in p would throw when its write is
		/// called.
		/// </summary>
		public static void writeLoop( MemoryStream msdata, List<POtherDefAttr> p )
		{
			proto_util.writeShort(msdata, (short)p.Count);
			foreach (POtherDefAttr _v in p)
			{
				_v.write(msdata);
			}
		}
	}
}
