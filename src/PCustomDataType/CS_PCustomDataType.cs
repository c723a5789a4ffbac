/*
 * Defines three records that move through a MemoryStream by way of the proto_util helpers: a large
 * block of combat attributes, a battle-info wrapper around a POtherDefAttr, and a ranking entry.
 * Each type's read and write handle the same fields in the same fixed order, and that shared order
 * is what lets a value written by one side be read back by the other. The static readLoop and
 * writeLoop methods carry a list as a short count followed by that many records. DeepCopy reuses
 * this path by writing into a fresh stream, rewinding it and reading into a new instance, while
 * ShallowCopy only clones fields.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
    /// <summary>
    /// Holds one character's attribute values as flat public fields. Almost every field is a uint;
    /// only hpCur, hpFull and fightPoint are ulong and attType is a byte. Because every field is a
    /// value type, a member-wise clone already gives a fully independent copy.
    /// </summary>
    [Serializable]
    public class PBaseAttr
    {
        /// <summary>
        /// hpCur and hpFull are 64-bit and go through readULong and writeULong, while the mp pair
        /// and nearly all other values use the 32-bit calls. Changing a field's type here means
        /// changing the matching read and write call too.
        /// </summary>
        public ulong hpCur;
        public ulong hpFull;
        public uint mpCur;
        public uint mpFull;
        /// <summary>
        /// The only single-byte field, read with readUByte and written with writeUByte. Widening it
        /// would shift every later field on the wire unless both sides change together.
        /// </summary>
        public byte attType;
        public uint attPMin;
        public uint attPMax;
        public uint attMMin;
        public uint attMMax;
        public uint luck;
        public uint defP;
        public uint defM;
        public uint defRe;
        public uint hit;
        public uint dodge;
        public uint crit;
        public uint flex;
        public uint hurtReP;
        public uint hurtReM;
        public uint hurtRe;
        public uint hurtP;
        public uint hurtM;
        public uint hurt;
        public uint hurtFinal;
        public uint speed;
        public uint attSpeed;
        public uint ratioFireWall;
        public uint ratioThunder;
        public uint ratioIceFrost;
        public uint hurtFireWall;
        public uint hurtThunder;
        public uint hurtIceFrost;
        public uint skill1CdRe;
        public uint skill2CdRe;
        public uint skill3CdRe;
        public uint skill4CdRe;
        public uint defIgnore;
        public uint mpRecover;
        public uint mpBurn;
        public uint revenge;
        public uint combo;
        public uint skillHurtRate;
        public uint critHurt;
        public uint defVertigo;
        public uint defFireWall;
        public uint defThunder;
        public uint defIceFrost;
        public uint hurtAddP;
        public uint hurtAddM;
        public uint vertigo;
        public uint silence;
        public uint defSilence;
        public uint charm;
        public uint defCharm;
        public uint freeze;
        public uint defFreeze;
        public uint hurtReFireWall;
        public uint hurtReThunder;
        public uint hurtReIceFrost;
        public uint slow;
        public uint weak;
        public uint armorBreak;
        public uint restrain;
        public uint blind;
        public uint chain;
        public uint distube;
        public uint pierce;
        public uint paralyze;
        public uint sleep;
        public uint immobilize;
        public uint disarm;
        public uint suppress;
        public uint curse;
        public uint noHeal;
        public uint wound;
        public uint spellBreak;
        public uint seal;
        public uint cut;
        public uint burn;
        public uint poison;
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
        public uint defMin;
        public uint defMax;
        public uint forceCur;
        public uint force;
        public uint forceExempt;
        public uint forceRestore;
        public uint critUtter;
        public uint bossHit;
        public uint suckBlood;
        public uint reflect;
        public uint medicinesAdd;
        public uint jobSkill1Add;
        public uint jobSkill2Add;
        public uint jobSkill3Add;
        public uint jobSkill4Add;
        public uint attMaxPro;
        public uint ahurt;
        public uint hurtReduce;
        public uint job1AhurtReduce;
        public uint job2AhurtReduce;
        public uint job3AhurtReduce;
        public uint job1Ahurt;
        public uint job2Ahurt;
        public uint job3Ahurt;
        public uint recover;
        public uint basaker;
        public uint shield;
        public uint chargeShiv;
        public uint hpPer;
        public uint attMinPer;
        public uint attMaxPer;
        public uint defMinPer;
        public uint defMaxPer;
        public uint mpPer;
        public uint suckBloodPer;
        public uint recoverHp;
        public uint recoverMp;
        public uint pvpAhurt;
        public uint suckMp;
        public uint chargeSoft;
        public uint easilyHurt;
        public uint ahurtG;
        public uint rhurtG;
        public uint rhurt;
        public uint bossAhurtReduce;
        public uint eliteAhurtReduce;
        public uint monAhurtReduce;
        public uint pvpAhurtReduce;
        public uint pveAhurtReduce;
        public uint bossAhurt;
        public uint eliteAhurt;
        public uint monAhurt;
        public uint pveAhurt;
        public uint rageProbability;
        public uint rageResistance;
        public uint rageAhurt;
        public uint rageAhurtResistance;
        public uint deathProbability;
        public uint deathResistance;
        public uint deathAhurt;
        public uint deathAhurtResistance;
        public uint revengePer;
        public uint comboPer;
        public uint critHurtPer;
        public uint deathAhurtPer;
        public uint rageAhurtPer;
        public uint resistRate;
        /// <summary>
        /// The last field in both read and write, and 64-bit like the hp pair.
        /// </summary>
        public ulong fightPoint;

        /// <summary>
        /// Fills every field from the stream's current position, one typed read per field, in
        /// exactly the order write emits them. Read order decides which value lands in which field,
        /// so reordering one call silently moves values into the wrong fields rather than raising
        /// an error.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            // When proto_util.IsChecksumValid rejects the stream, read returns before any field
            // assignment. The object then keeps whatever values it already had, such as zeros for
            // a new instance, and the caller gets no signal that nothing was read.
            if (!proto_util.IsChecksumValid(msdata))
            {
                return;
            }
            // The ulong reads come first and advance the stream further than the uint reads that
            // follow. Each call continues where the previous one stopped, so the sequence below is
            // the record layout itself.
            hpCur = proto_util.readULong(msdata);
            hpFull = proto_util.readULong(msdata);
            mpCur = proto_util.readUInt(msdata);
            mpFull = proto_util.readUInt(msdata);
            // Read as a single unsigned byte between mpFull and attPMin, matching writeUByte in
            // write.
            attType = proto_util.readUByte(msdata);
            attPMin = proto_util.readUInt(msdata);
            attPMax = proto_util.readUInt(msdata);
            attMMin = proto_util.readUInt(msdata);
            attMMax = proto_util.readUInt(msdata);
            luck = proto_util.readUInt(msdata);
            defP = proto_util.readUInt(msdata);
            defM = proto_util.readUInt(msdata);
            defRe = proto_util.readUInt(msdata);
            hit = proto_util.readUInt(msdata);
            dodge = proto_util.readUInt(msdata);
            crit = proto_util.readUInt(msdata);
            flex = proto_util.readUInt(msdata);
            hurtReP = proto_util.readUInt(msdata);
            hurtReM = proto_util.readUInt(msdata);
            hurtRe = proto_util.readUInt(msdata);
            hurtP = proto_util.readUInt(msdata);
            hurtM = proto_util.readUInt(msdata);
            hurt = proto_util.readUInt(msdata);
            hurtFinal = proto_util.readUInt(msdata);
            speed = proto_util.readUInt(msdata);
            attSpeed = proto_util.readUInt(msdata);
            ratioFireWall = proto_util.readUInt(msdata);
            ratioThunder = proto_util.readUInt(msdata);
            ratioIceFrost = proto_util.readUInt(msdata);
            hurtFireWall = proto_util.readUInt(msdata);
            hurtThunder = proto_util.readUInt(msdata);
            hurtIceFrost = proto_util.readUInt(msdata);
            skill1CdRe = proto_util.readUInt(msdata);
            skill2CdRe = proto_util.readUInt(msdata);
            skill3CdRe = proto_util.readUInt(msdata);
            skill4CdRe = proto_util.readUInt(msdata);
            defIgnore = proto_util.readUInt(msdata);
            mpRecover = proto_util.readUInt(msdata);
            mpBurn = proto_util.readUInt(msdata);
            revenge = proto_util.readUInt(msdata);
            combo = proto_util.readUInt(msdata);
            skillHurtRate = proto_util.readUInt(msdata);
            critHurt = proto_util.readUInt(msdata);
            defVertigo = proto_util.readUInt(msdata);
            defFireWall = proto_util.readUInt(msdata);
            defThunder = proto_util.readUInt(msdata);
            defIceFrost = proto_util.readUInt(msdata);
            hurtAddP = proto_util.readUInt(msdata);
            hurtAddM = proto_util.readUInt(msdata);
            vertigo = proto_util.readUInt(msdata);
            silence = proto_util.readUInt(msdata);
            defSilence = proto_util.readUInt(msdata);
            charm = proto_util.readUInt(msdata);
            defCharm = proto_util.readUInt(msdata);
            freeze = proto_util.readUInt(msdata);
            defFreeze = proto_util.readUInt(msdata);
            hurtReFireWall = proto_util.readUInt(msdata);
            hurtReThunder = proto_util.readUInt(msdata);
            hurtReIceFrost = proto_util.readUInt(msdata);
            slow = proto_util.readUInt(msdata);
            weak = proto_util.readUInt(msdata);
            armorBreak = proto_util.readUInt(msdata);
            restrain = proto_util.readUInt(msdata);
            blind = proto_util.readUInt(msdata);
            chain = proto_util.readUInt(msdata);
            distube = proto_util.readUInt(msdata);
            pierce = proto_util.readUInt(msdata);
            paralyze = proto_util.readUInt(msdata);
            sleep = proto_util.readUInt(msdata);
            immobilize = proto_util.readUInt(msdata);
            disarm = proto_util.readUInt(msdata);
            suppress = proto_util.readUInt(msdata);
            curse = proto_util.readUInt(msdata);
            noHeal = proto_util.readUInt(msdata);
            wound = proto_util.readUInt(msdata);
            spellBreak = proto_util.readUInt(msdata);
            seal = proto_util.readUInt(msdata);
            cut = proto_util.readUInt(msdata);
            burn = proto_util.readUInt(msdata);
            poison = proto_util.readUInt(msdata);
            defSlow = proto_util.readUInt(msdata);
            defWeak = proto_util.readUInt(msdata);
            defArmorBreak = proto_util.readUInt(msdata);
            defRestrain = proto_util.readUInt(msdata);
            defBlind = proto_util.readUInt(msdata);
            defChain = proto_util.readUInt(msdata);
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
            defMin = proto_util.readUInt(msdata);
            defMax = proto_util.readUInt(msdata);
            forceCur = proto_util.readUInt(msdata);
            force = proto_util.readUInt(msdata);
            forceExempt = proto_util.readUInt(msdata);
            forceRestore = proto_util.readUInt(msdata);
            critUtter = proto_util.readUInt(msdata);
            bossHit = proto_util.readUInt(msdata);
            suckBlood = proto_util.readUInt(msdata);
            reflect = proto_util.readUInt(msdata);
            medicinesAdd = proto_util.readUInt(msdata);
            jobSkill1Add = proto_util.readUInt(msdata);
            jobSkill2Add = proto_util.readUInt(msdata);
            jobSkill3Add = proto_util.readUInt(msdata);
            jobSkill4Add = proto_util.readUInt(msdata);
            attMaxPro = proto_util.readUInt(msdata);
            ahurt = proto_util.readUInt(msdata);
            hurtReduce = proto_util.readUInt(msdata);
            job1AhurtReduce = proto_util.readUInt(msdata);
            job2AhurtReduce = proto_util.readUInt(msdata);
            job3AhurtReduce = proto_util.readUInt(msdata);
            job1Ahurt = proto_util.readUInt(msdata);
            job2Ahurt = proto_util.readUInt(msdata);
            job3Ahurt = proto_util.readUInt(msdata);
            recover = proto_util.readUInt(msdata);
            basaker = proto_util.readUInt(msdata);
            shield = proto_util.readUInt(msdata);
            chargeShiv = proto_util.readUInt(msdata);
            hpPer = proto_util.readUInt(msdata);
            attMinPer = proto_util.readUInt(msdata);
            attMaxPer = proto_util.readUInt(msdata);
            defMinPer = proto_util.readUInt(msdata);
            defMaxPer = proto_util.readUInt(msdata);
            mpPer = proto_util.readUInt(msdata);
            suckBloodPer = proto_util.readUInt(msdata);
            recoverHp = proto_util.readUInt(msdata);
            recoverMp = proto_util.readUInt(msdata);
            pvpAhurt = proto_util.readUInt(msdata);
            suckMp = proto_util.readUInt(msdata);
            chargeSoft = proto_util.readUInt(msdata);
            easilyHurt = proto_util.readUInt(msdata);
            ahurtG = proto_util.readUInt(msdata);
            rhurtG = proto_util.readUInt(msdata);

            // rhurt sits between rhurtG and bossAhurtReduce, the same place write gives it. Moving
            // it in only one of the two methods would misalign every later field.
            rhurt = proto_util.readUInt(msdata);


            bossAhurtReduce = proto_util.readUInt(msdata);
            eliteAhurtReduce = proto_util.readUInt(msdata);
            monAhurtReduce = proto_util.readUInt(msdata);
            pvpAhurtReduce = proto_util.readUInt(msdata);
            pveAhurtReduce = proto_util.readUInt(msdata);
            bossAhurt = proto_util.readUInt(msdata);
            eliteAhurt = proto_util.readUInt(msdata);
            monAhurt = proto_util.readUInt(msdata);
            pveAhurt = proto_util.readUInt(msdata);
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
            resistRate = proto_util.readUInt(msdata);
            // The final read is the 64-bit fightPoint. After it, the stream position sits right
            // after this record, which is what readLoop relies on when it reads the next record.
            fightPoint = proto_util.readULong(msdata);
        }

        /// <summary>
        /// Appends every field at the stream's current position in the same order and with the same
        /// widths read uses. Unlike read, it performs no checksum step of its own. It writes ulong,
        /// then uint, then the single byte for attType, then uint fields, and ends with a ulong.
        /// </summary>
        public void write(MemoryStream msdata)
        {
            // The first write must match the first read, hpCur as a ulong. Adding a field means
            // adding it at the same place here and in read.
            proto_util.writeULong(msdata, hpCur);
            proto_util.writeULong(msdata, hpFull);
            proto_util.writeUInt(msdata, mpCur);
            proto_util.writeUInt(msdata, mpFull);
            proto_util.writeUByte(msdata, attType);
            proto_util.writeUInt(msdata, attPMin);
            proto_util.writeUInt(msdata, attPMax);
            proto_util.writeUInt(msdata, attMMin);
            proto_util.writeUInt(msdata, attMMax);
            proto_util.writeUInt(msdata, luck);
            proto_util.writeUInt(msdata, defP);
            proto_util.writeUInt(msdata, defM);
            proto_util.writeUInt(msdata, defRe);
            proto_util.writeUInt(msdata, hit);
            proto_util.writeUInt(msdata, dodge);
            proto_util.writeUInt(msdata, crit);
            proto_util.writeUInt(msdata, flex);
            proto_util.writeUInt(msdata, hurtReP);
            proto_util.writeUInt(msdata, hurtReM);
            proto_util.writeUInt(msdata, hurtRe);
            proto_util.writeUInt(msdata, hurtP);
            proto_util.writeUInt(msdata, hurtM);
            proto_util.writeUInt(msdata, hurt);
            proto_util.writeUInt(msdata, hurtFinal);
            proto_util.writeUInt(msdata, speed);
            proto_util.writeUInt(msdata, attSpeed);
            proto_util.writeUInt(msdata, ratioFireWall);
            proto_util.writeUInt(msdata, ratioThunder);
            proto_util.writeUInt(msdata, ratioIceFrost);
            proto_util.writeUInt(msdata, hurtFireWall);
            proto_util.writeUInt(msdata, hurtThunder);
            proto_util.writeUInt(msdata, hurtIceFrost);
            proto_util.writeUInt(msdata, skill1CdRe);
            proto_util.writeUInt(msdata, skill2CdRe);
            proto_util.writeUInt(msdata, skill3CdRe);
            proto_util.writeUInt(msdata, skill4CdRe);
            proto_util.writeUInt(msdata, defIgnore);
            proto_util.writeUInt(msdata, mpRecover);
            proto_util.writeUInt(msdata, mpBurn);
            proto_util.writeUInt(msdata, revenge);
            proto_util.writeUInt(msdata, combo);
            proto_util.writeUInt(msdata, skillHurtRate);
            proto_util.writeUInt(msdata, critHurt);
            proto_util.writeUInt(msdata, defVertigo);
            proto_util.writeUInt(msdata, defFireWall);
            proto_util.writeUInt(msdata, defThunder);
            proto_util.writeUInt(msdata, defIceFrost);
            proto_util.writeUInt(msdata, hurtAddP);
            proto_util.writeUInt(msdata, hurtAddM);
            proto_util.writeUInt(msdata, vertigo);
            proto_util.writeUInt(msdata, silence);
            proto_util.writeUInt(msdata, defSilence);
            proto_util.writeUInt(msdata, charm);
            proto_util.writeUInt(msdata, defCharm);
            proto_util.writeUInt(msdata, freeze);
            proto_util.writeUInt(msdata, defFreeze);
            proto_util.writeUInt(msdata, hurtReFireWall);
            proto_util.writeUInt(msdata, hurtReThunder);
            proto_util.writeUInt(msdata, hurtReIceFrost);
            proto_util.writeUInt(msdata, slow);
            proto_util.writeUInt(msdata, weak);
            proto_util.writeUInt(msdata, armorBreak);
            proto_util.writeUInt(msdata, restrain);
            proto_util.writeUInt(msdata, blind);
            proto_util.writeUInt(msdata, chain);
            proto_util.writeUInt(msdata, distube);
            proto_util.writeUInt(msdata, pierce);
            proto_util.writeUInt(msdata, paralyze);
            proto_util.writeUInt(msdata, sleep);
            proto_util.writeUInt(msdata, immobilize);
            proto_util.writeUInt(msdata, disarm);
            proto_util.writeUInt(msdata, suppress);
            proto_util.writeUInt(msdata, curse);
            proto_util.writeUInt(msdata, noHeal);
            proto_util.writeUInt(msdata, wound);
            proto_util.writeUInt(msdata, spellBreak);
            proto_util.writeUInt(msdata, seal);
            proto_util.writeUInt(msdata, cut);
            proto_util.writeUInt(msdata, burn);
            proto_util.writeUInt(msdata, poison);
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
            proto_util.writeUInt(msdata, defMin);
            proto_util.writeUInt(msdata, defMax);
            proto_util.writeUInt(msdata, forceCur);
            proto_util.writeUInt(msdata, force);
            proto_util.writeUInt(msdata, forceExempt);
            proto_util.writeUInt(msdata, forceRestore);
            proto_util.writeUInt(msdata, critUtter);
            proto_util.writeUInt(msdata, bossHit);
            proto_util.writeUInt(msdata, suckBlood);
            proto_util.writeUInt(msdata, reflect);
            proto_util.writeUInt(msdata, medicinesAdd);
            proto_util.writeUInt(msdata, jobSkill1Add);
            proto_util.writeUInt(msdata, jobSkill2Add);
            proto_util.writeUInt(msdata, jobSkill3Add);
            proto_util.writeUInt(msdata, jobSkill4Add);
            proto_util.writeUInt(msdata, attMaxPro);
            proto_util.writeUInt(msdata, ahurt);
            proto_util.writeUInt(msdata, hurtReduce);
            proto_util.writeUInt(msdata, job1AhurtReduce);
            proto_util.writeUInt(msdata, job2AhurtReduce);
            proto_util.writeUInt(msdata, job3AhurtReduce);
            proto_util.writeUInt(msdata, job1Ahurt);
            proto_util.writeUInt(msdata, job2Ahurt);
            proto_util.writeUInt(msdata, job3Ahurt);
            proto_util.writeUInt(msdata, recover);
            proto_util.writeUInt(msdata, basaker);
            proto_util.writeUInt(msdata, shield);
            proto_util.writeUInt(msdata, chargeShiv);
            proto_util.writeUInt(msdata, hpPer);
            proto_util.writeUInt(msdata, attMinPer);
            proto_util.writeUInt(msdata, attMaxPer);
            proto_util.writeUInt(msdata, defMinPer);
            proto_util.writeUInt(msdata, defMaxPer);
            proto_util.writeUInt(msdata, mpPer);
            proto_util.writeUInt(msdata, suckBloodPer);
            proto_util.writeUInt(msdata, recoverHp);
            proto_util.writeUInt(msdata, recoverMp);
            proto_util.writeUInt(msdata, pvpAhurt);
            proto_util.writeUInt(msdata, suckMp);
            proto_util.writeUInt(msdata, chargeSoft);
            proto_util.writeUInt(msdata, easilyHurt);
            proto_util.writeUInt(msdata, ahurtG);
            proto_util.writeUInt(msdata, rhurtG);

            proto_util.writeUInt(msdata, rhurt);


            proto_util.writeUInt(msdata, bossAhurtReduce);
            proto_util.writeUInt(msdata, eliteAhurtReduce);
            proto_util.writeUInt(msdata, monAhurtReduce);
            proto_util.writeUInt(msdata, pvpAhurtReduce);
            proto_util.writeUInt(msdata, pveAhurtReduce);
            proto_util.writeUInt(msdata, bossAhurt);
            proto_util.writeUInt(msdata, eliteAhurt);
            proto_util.writeUInt(msdata, monAhurt);
            proto_util.writeUInt(msdata, pveAhurt);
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
            proto_util.writeUInt(msdata, resistRate);
            // Ends the record with fightPoint, mirroring the last read.
            proto_util.writeULong(msdata, fightPoint);
        }

        /// <summary>
        /// Reads a short element count, then that many PBaseAttr records one after another,
        /// appending each to p. Existing entries in p are kept, and p must already be a list. A
        /// count of zero or a negative count adds nothing. For example, a count of 2 runs read
        /// twice, and the second record starts where the first ended.
        /// </summary>
        public static void readLoop(MemoryStream msdata, List<PBaseAttr> p)
        {			
			// The count is read as a short and widened to int. This must match the writeShort in
			// writeLoop, or every record after it is misread.
			int max = proto_util.readShort(msdata);
			for (int i = 0; i < max; i++)
			{
				PBaseAttr temp = new PBaseAttr ();
				temp.read (msdata);
				// A fresh instance per element, so entries never share state. An element whose
				// checksum check fails is still added, with default values.
				p.Add (temp);
			}
		}
		/// <summary>
		/// Writes the list as a short count followed by each element's fields in list order, the
		/// exact framing readLoop expects.
		/// </summary>
		public static void writeLoop(MemoryStream msdata, List<PBaseAttr> p)
		{
			// Count is cast to short, so the list length has to fit in a short for readLoop to see
			// the same number. With 3 items the prefix is 3 and three records follow.
			proto_util.writeShort (msdata, (short)p.Count);
			foreach (PBaseAttr i in p) 
			{
				i.write (msdata);
			}
		}
        /// <summary>
        /// MemberwiseClone copies every field. Since this class has only numeric fields, the clone
        /// shares nothing with the source.
        /// </summary>
        public PBaseAttr ShallowCopy()
        {
            return (PBaseAttr)this.MemberwiseClone();
        }
        //深拷贝
        public PBaseAttr DeepCopy()
        {
            //序列化和反序列化实现深拷贝
            MemoryStream ms = new MemoryStream();
            // Serializes this object into a new, empty stream so the copy is built by the same
            // read path used for network data.
            this.write(ms);
            // Rewinds to the start. Without this, read would begin at the end of what was just
            // written and find nothing to read.
            ms.Position = 0;
            PBaseAttr dest = new PBaseAttr();
            // dest gets its values only through read, so it goes through the same checksum gate.
            // If that check rejects the freshly written bytes, dest keeps its default values.
            dest.read(ms);
            return dest;
        }
    }

	/// <summary>
	/// Wraps a single POtherDefAttr and forwards read and write to it, so its wire form is exactly
	/// that type's wire form with nothing added.
	/// </summary>
	[Serializable]
	public class PBattleInfo : BaseProto
	{
		/// <summary>
		/// Created in the constructor, so read and write always have a target. Replacing it with
		/// null would make both throw.
		/// </summary>
		public POtherDefAttr attr;
        public PBattleInfo()
        {
            // Built eagerly because read fills attr in place instead of creating it. A PBattleInfo
            // made by readLoop or DeepCopy therefore needs this constructor to have run.
            attr = new POtherDefAttr();
        }
		/// <summary>
		/// All bytes this record consumes come from attr.read. No count, tag or checksum is handled
		/// at this level.
		/// </summary>
		public void read(MemoryStream msdata)
		{
			attr.read (msdata);
		}
		/// <summary>
		/// Delegates to attr, so the byte layout is whatever POtherDefAttr.write produces.
		/// </summary>
		public void write(MemoryStream msdata)
		{
			attr.write (msdata);
		}
		/// <summary>
		/// Same framing as PBaseAttr.readLoop: a short count, then that many records appended to p.
		/// A non-positive count reads no records.
		/// </summary>
		public static void readLoop(MemoryStream msdata, List<PBattleInfo> p)
		{			
			int max = proto_util.readShort(msdata);
			for (int i = 0; i < max; i++)
			{
				PBattleInfo temp = new PBattleInfo ();
				temp.read (msdata);
				p.Add (temp);
			}
		}
		/// <summary>
		/// The count is cast to short and must fit for the reader to see the same number. Elements
		/// are written in list order.
		/// </summary>
		public static void writeLoop(MemoryStream msdata, List<PBattleInfo> p)
		{
			proto_util.writeShort (msdata, (short)p.Count);
			foreach (PBattleInfo i in p) 
			{
				i.write (msdata);
			}
		}
        /// <summary>
        /// MemberwiseClone copies the attr reference, not the object it points to. The clone and
        /// the source then share one POtherDefAttr, and a change through either shows in both. Use
        /// DeepCopy for an independent attr.
        /// </summary>
        public PBattleInfo ShallowCopy()
        {
            return (PBattleInfo)this.MemberwiseClone();
        }
        //深拷贝
        public PBattleInfo DeepCopy()
        {
            //序列化和反序列化实现深拷贝
            MemoryStream ms = new MemoryStream();
            // Serializes attr into a new stream. The rewind and read that follow rebuild it into a
            // separate POtherDefAttr owned by dest.
            this.write(ms);
            ms.Position = 0;
            PBattleInfo dest = new PBattleInfo();
            dest.read(ms);
            return dest;
        }
	}
	
    /// <summary>
    /// One entry of a ranking list: position, player id, name, job and an instance value, plus a
    /// variable-length list of extra uint values. The wire layout is a uint, a ulong, a string, a
    /// byte, a uint and then the uint list.
    /// </summary>
    [Serializable]
    public class PBattleRank
    {
        public uint rank;      //排名
        public ulong id;       //玩家ID
        public string name;    //玩家名字
        public byte job;		//职业
        public uint instance;	//副本地址

        /// <summary>
        /// Holds any number of additional uint values. It goes through proto_util.readLoopUInt and
        /// writeLoopUInt, so it is carried on the wire as a list.
        /// </summary>
        public List<uint> extra;      //额外数值字段

        /// <summary>
        /// Gives name an empty string and extra an empty list, so a new or just-read instance never
        /// holds null there. readLoopUInt also needs an existing list to fill.
        /// </summary>
        public PBattleRank()
        {
            name = string.Empty;
            extra = new List<uint>();
        }
        /// <summary>
        /// Reads fields in the same order write emits them. The string and the trailing list have
        /// variable length, so the record size depends on the data, and any misordering corrupts
        /// everything after it.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            rank = proto_util.readUInt(msdata);
            id = proto_util.readULong(msdata);
            // The name is read with readString, whose length handling lives in proto_util. The job
            // byte after it is read from wherever that call leaves the stream.
            name = proto_util.readString(msdata);
            job = proto_util.readUByte(msdata);
            instance = proto_util.readUInt(msdata);
            // extra is filled in place through the list made in the constructor, not replaced by a
            // new one.
            proto_util.readLoopUInt(msdata, extra);
        }
        /// <summary>
        /// Writes the six fields in read's order. The list comes last, so a reader can stop after
        /// it and find the next record directly behind it.
        /// </summary>
        public void write(MemoryStream msdata)
        {
            proto_util.writeUInt(msdata, rank);
            proto_util.writeULong(msdata, id);
            proto_util.writeString(msdata, name);
            proto_util.writeUByte(msdata, job);
            proto_util.writeUInt(msdata, instance);
            proto_util.writeLoopUInt(msdata, extra);
        }
        /// <summary>
        /// Reads a short count and then that many ranking entries, appending each fresh instance to
        /// p. Existing entries in p are kept.
        /// </summary>
        public static void readLoop(MemoryStream msdata, List<PBattleRank> p)
        {
            int max = proto_util.readShort(msdata);
            for (int i = 0; i < max; i++)
            {
                PBattleRank temp = new PBattleRank();
                temp.read(msdata);
                p.Add(temp);
            }
        }
        /// <summary>
        /// Count goes out as a short, followed by each entry in list order. The list length has to
        /// fit in a short for readLoop to see the same count.
        /// </summary>
        public static void writeLoop(MemoryStream msdata, List<PBattleRank> p)
        {
            proto_util.writeShort(msdata, (short)p.Count);
            foreach (PBattleRank i in p)
            {
                i.write(msdata);
            }
        }
        /// <summary>
        /// The clone shares the extra list with the source, so adding to one clone's extra changes
        /// the other's. The name reference is shared too, but strings cannot be changed in place.
        /// </summary>
        public PBattleRank ShallowCopy()
        {
            return (PBattleRank)this.MemberwiseClone();
        }
        //深拷贝
        public PBattleRank DeepCopy()
        {
            //序列化和反序列化实现深拷贝
            MemoryStream ms = new MemoryStream();
            // Writing then rereading gives dest its own extra list and name, unlike ShallowCopy.
            // The rewind to position 0 below is what lets dest.read see the bytes just written.
            this.write(ms);
            ms.Position = 0;
            PBattleRank dest = new PBattleRank();
            dest.read(ms);
            return dest;
        }
    }

}
