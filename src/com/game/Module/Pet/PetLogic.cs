/*
 * Static helpers that build PetVo objects from PPet and PMapPet records, rank and sort pets by
 * formation slot and fight point, and map aptitude types, quality numbers and tips types to
 * display text or sprite names. Several helpers read PetMode.EmbattlePets at call time, so their
 * results follow changes to that list. SysPetOther row 1 is loaded on first use and kept in a
 * static field.
 */
using com.game.data;
using com.game.manager;
using com.game.Public.Confirm;
using com.game.vo;
using com.game.module.test;
using com.net.interfaces;
using com.game.consts;
using System;
using System.Collections.Generic;
using com.u3d.bases.display.character;
using com.u3d.bases.display.controler;
using com.u3d.bases.display.vo;
using PCustomDataType;
using UnityEngine;
using com.u3d.bases.display;
using com.game.start;
using Com.Game.Module.Role;
using Assets.Scripts.com.game.consts;
using com.game.utils;
using com.game.sound;
using com.game.module.core;
using com.game.module.login;

namespace Com.Game.Module.Pet
{
    public class PetLogic
    {
        /// <summary>
        /// Walks backwards so RemoveAt does not shift entries still to be visited; entries whose
        /// CheckInvalid returns false are removed, and a null list is left alone.
        /// </summary>
        public static void RemoveInvalidPet(List<PetDisplay> list)
        {
            if (list == null)
                return;
            for (int i = list.Count - 1; i >= 0; i--)
            {
                var d = list[i];
                if (!d.CheckInvalid())
                {
                    list.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Builds a PetVo owned by the current player. Hp is the fight attribute with key 1 when
        /// any fight attributes exist, otherwise pPet.hp, while CurHp is always pPet.hp; Name is
        /// set only when a SysPet row exists for petId.
        /// </summary>
        public static PetVo CreatePetVo(PPet pPet)
        {
            PetVo vo = new PetVo();
            vo.PlayerRoleId = MeVo.instance.Id;
            vo.Id = pPet.petId;
            vo.pPet = pPet;
            if(pPet.fightAttr.Count != 0)
            {
                vo.Hp = pPet.fightAttr.Find(o => o.key == 1).val;
            }
            else
            {
                vo.Hp = pPet.hp;
            }
            
            vo.CurHp = pPet.hp;

            var mpVo = BaseDataMgr.instance.GetSysPet(pPet.petId);
            if (mpVo != null)
            {
                vo.Name = mpVo.name;
            }
            return vo;
        }

        /// <summary>
        /// Wraps a bare pet config id in a new PPet, so the result has that Id, no fight
        /// attributes, and Hp and CurHp from that PPet's hp field.
        /// </summary>
        public static PetVo CreatePetVo(uint trumpId)
        {
            return CreatePetVo(new PPet() { petId=trumpId });
        }

        /// <summary>
        /// Copies a PMapPet into a fresh PPet and PetVo, optionally linked to a master PlayerVo.
        /// Skills carry only their keys; Hp is hpFull, and hp is written to both pPet.hp and CurHp.
        /// </summary>
        public static PetVo CreatePetVo(PMapPet pet, PlayerVo master = null)
        {
            PetVo vo = new PetVo();
            PPet pPet = new PPet();
            pPet.id = pet.id;
            pPet.petId = pet.petId;
            pPet.fightAttr = pet.attr;
            pPet.level = pet.level;
            pPet.awakeLevel = pet.awakeLevel;
            pPet.star = pet.star;
            for (int i = 0; i < pet.skills.Count; i++)
            {
                PKvt skill = new PKvt();
                skill.key = pet.skills[i];
                pPet.skills.Add(skill);
            }
            pPet.name = pet.name;
            vo.Id = pet.id;
            vo.PetId = pet.petId;
            vo.MasterVo = master;

            vo.pPet = pPet;
            vo.Hp = pet.hpFull;
            vo.CurHp = pPet.hp = pet.hp;

            // Each attribute is written under its own key as a PropertyConst, except key 32, which
            // is written to att_p_min and att_p_max instead, and key 34, which is also copied to
            // def_max.
            for (int i = 0; i < pet.attr.Count; i++)
            {
                if (pet.attr[i].key == 32)
                {
                    vo.SetAttrById(PropertyConst.att_p_min, pet.attr[i].val);
                    vo.SetAttrById(PropertyConst.att_p_max, pet.attr[i].val);
                }
                else
                {
                    if (pet.attr[i].key == 34)
                    {
                        vo.SetAttrById(PropertyConst.def_max, pet.attr[i].val);
                    }
                    vo.SetAttrById((PropertyConst)pet.attr[i].key, pet.attr[i].val);
                }
            }
            return vo;
        }

        public static List<PKeyValue> GetAttr(PetVo vo)
        {
            var list = new List<PKeyValue>();

            return list;

        }

        public static ulong GetFight(PetVo vo)
        {
            return 0;
        }

        static SysPetOther otherVo;

        /// <summary>
        /// Lazy cache: the first read loads config row 1 and later reads reuse it; while the lookup
        /// gives null it is repeated on each read.
        /// </summary>
        public static SysPetOther OtherVo
        {
            get
            {
                if (otherVo == null)
                {
                    otherVo = BaseDataMgr.instance.GetDataById<SysPetOther>(1);
                }
                return otherVo;
            }
        }

        /// <summary>
        /// Multiplies val by a per-unit figure parsed from the value field of one of three fixed
        /// item rows chosen by key 1, 2 or 3; for example key 2, val 5 and a parsed figure of 20
        /// give 100. Any other key, or a parsed figure of 0, logs an error and returns 0.
        /// </summary>
        public static uint GetTrainAttrByType(PKeyValue pk)
        {
            uint id=0;
            switch (pk.key)
            {
                case 1:
                    id = uint.Parse( BaseDataMgr.instance.GetDataById<SysItemVo>(160003).value);
                    break;
                case 2:
                    id = uint.Parse(BaseDataMgr.instance.GetDataById<SysItemVo>(160001).value);
                    break;
                case 3:
                    id = uint.Parse(BaseDataMgr.instance.GetDataById<SysItemVo>(160002).value);
                    break;
            }
            if (id == 0)
            {
                Debug.LogError("不存在的资质丹");
                return 0;
            }
            return pk.val * id;
        }

        /// <summary>
        /// Returns 2 when the pet holds the first formation slot, 1 for any later slot, and 0 when
        /// it is absent or the formation is empty; null slots are skipped.
        /// </summary>
        public static int GetEmbattlePos(ulong petId)
        {
            if (Singleton<PetMode>.Instance.EmbattlePets.Count == 0)
                return 0;

            for (int i = 0; i < Singleton<PetMode>.Instance.EmbattlePets.Count; i++)
            {
                if (Singleton<PetMode>.Instance.EmbattlePets[i] == null)
                    continue;
                if (Singleton<PetMode>.Instance.EmbattlePets[i].Id == petId)
                {
                    return i == 0?2:1;
                }
            }
            return 0;
        }

        /// <summary>
        /// With type 0 the label ends in a full-width colon for placing before a value; any other
        /// type gives the bare word, and an unknown aptitude gives an empty string.
        /// </summary>
        public static string GetAttrName(petApt atp, int type = 0)
        {
            switch (atp)
            {
                case petApt.hp:
                    return type == 0?"生命：":"生命";
                case petApt.att:
                    return type == 0 ? "攻击：" : "攻击";
                case petApt.def:
                    return type == 0 ? "防御：" : "防御";
            }
            return string.Empty;
        }

        public static string GetAptitudeName(petApt atp)
        {
            switch (atp)
            {
                case petApt.hp:
                    return "生命资质：";
                case petApt.att:
                    return "攻击资质：";
                case petApt.def:
                    return "防御资质：";
            }
            return string.Empty;
        }

        /// <summary>
        /// Names returned by GetTipsType, which indexes them from 1.
        /// </summary>
        static string[] type = new string[] {
            "lab_baofa",
            "lab_chixu",
            "lab_roudun",
            "lab_kongzhi",
        };

        /// <summary>
        /// Packs a rank: fightPoint times 10000 plus the config id divided by 100, plus 1000000000
        /// for the first formation slot or 10000000 for any other slot. Example: fightPoint 3,
        /// config id 10100, second slot gives 30000 + 101 + 10000000 = 10030101.
        /// </summary>
        static int GetNum(PetVo vo)
        {
            int num = 0;
            if (vo.pPet != null)
            {
                num = (int)vo.pPet.fightPoint * 10000 + (int)(vo.SysPet.id / 100);
            }
            if (Singleton<PetMode>.Instance.EmbattlePets.Count > 0)
            {
                if (Singleton<PetMode>.Instance.EmbattlePets[0] != null&&Singleton<PetMode>.Instance.EmbattlePets[0].Id == vo.Id)
                {
                    return num + 1000000000;
                }
                else if (Singleton<PetMode>.Instance.EmbattlePets.Find(o => o != null && o.Id == vo.Id) != null)
                {
                    return num + 10000000;
                }
            }
            return num;
        }

        /// <summary>
        /// Comparison for sorting: a pet without pPet goes last, the pet in formation slot 0 goes
        /// first, other formation pets come before the rest, then higher fightPoint first, then
        /// higher config id first. Example: two pets outside the formation with fightPoint 500 and
        /// 800 return 1 for (500, 800), so the 800 pet sorts ahead.
        /// </summary>
        public static int SortPetList(PetVo vo1, PetVo vo2)
        {
            if (vo1 == vo2)
                return 0;
            if (vo1.pPet == null)
            {
                return 1;
            }
            if (vo2.pPet == null)
            {
                return -1;
            }
            if (Singleton<PetMode>.Instance.EmbattlePets.Count > 0)
            {
                if (Singleton<PetMode>.Instance.EmbattlePets[0] != null && Singleton<PetMode>.Instance.EmbattlePets[0].Id == vo1.Id)
                {
                    return -1;
                }
                else if (Singleton<PetMode>.Instance.EmbattlePets[0] != null && Singleton<PetMode>.Instance.EmbattlePets[0].Id == vo2.Id)
                {
                    return 1;
                }
                var pve1 = Singleton<PetMode>.Instance.EmbattlePets.Find(o => o != null && o.Id == vo1.Id);
                var pve2 = Singleton<PetMode>.Instance.EmbattlePets.Find(o => o != null && o.Id == vo2.Id);
                if (pve1 != null && pve2 == null)
                    return -1;
                else if (pve2 != null && pve1 == null)
                    return 1;
            }

            // Only the sign of each difference is returned, so results are always -1, 0 or 1.
            int num = (int)vo2.pPet.fightPoint - (int)vo1.pPet.fightPoint;
            if (num != 0)
                return num > 0 ? 1 : -1;
            num = (int)(vo2.SysPet.id - vo1.SysPet.id);
            return num == 0 ? 0 : (num > 0 ? 1 : -1);
        }

        /// <summary>
        /// Expects a quality type from 1 to 4 and returns its sprite name and label; type 1 gives
        /// pinzhi_b and the first label.
        /// </summary>
        public static string[] GetColorAndType(uint type)
        {
            string[] c = new string[2];
            string[] spr = new string[] { "pinzhi_b", "pinzhi_p", "pinzhi_o", "pinzhi_r" };
            c[0] = spr[type - 1];
            string[] label = new string[] { "普通", "变异", "灵宠", "神宠" };
            c[1] = label[type - 1];
            return c;
        }

        /// <summary>
        /// t is 1-based: 1 gives lab_baofa and 4 gives lab_kongzhi.
        /// </summary>
        public static string GetTipsType(int t)
        {
            return type[t-1];
        }

        /// <summary>
        /// Copies the display fields, master links and the owner's current x and y position from
        /// src to tar; src.Owner must be set.
        /// </summary>
        public static void CopyCreatePropPet(PetVo src, PetVo tar)
        {
            tar.Type = src.Type;
            tar.ModelID = src.ModelID;
            tar.ClothUrl = src.ClothUrl;
            tar.job = src.job;
            tar.X = src.Owner.Position.x;
            tar.Y = src.Owner.Position.y;
            tar.MasterDisplay = src.MasterDisplay;
            tar.MasterVo = src.MasterVo;
        }

        //初始化伙伴属性
        public static void InitPetAttr(PetVo vo)
        {
            // AttType.phy is set before the fight attributes are copied into the PetVo by their
            // keys.
            vo.AttType = Assets.Scripts.com.game.consts.AttType.phy;
            for (int i = 0; i < vo.pPet.fightAttr.Count; i++)
            {
                vo.SetAttrById((int)vo.pPet.fightAttr[i].key, vo.pPet.fightAttr[i].val);
            }
        }
    }
}
