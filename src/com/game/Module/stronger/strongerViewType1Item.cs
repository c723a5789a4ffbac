/*
 * Builds one row of the strengthen guide for an entry that has a target power. The constructor
 * finds the row's widgets under the given GameObject, stores the entry and fills the row at once.
 * Filling computes the player's current power for the entry's sub_type and shows it against
 * lvl_power as a number, a slider and a grade band read from the strongerView client; it also
 * gates the go button by open level. Several calculators share the AttrDic accumulator: each
 * clears it, sums attributes by type, then converts the sums to a fight point.
 */
using System;
using Assets.Scripts.com.game.module.Alchemy.Strengthen;
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.Pet;
using Com.Game.Module.Role;
using PCustomDataType;
using UnityEngine;
using com.game.consts;
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.Alchemy.Wing;
using Assets.Scripts.com.game.module.Blood;
using Assets.Scripts.com.game.module.RoleTitle;
using Assets.Scripts.com.game.module.Role.Goods;

namespace Com.Game.Module.stronger
{
    public class strongerViewType1Item
    {
        private UISprite Icon_Type1;
        private UILabel Name_Type1;
        private UILabel power_Type1;
        private UILabel powerDesc_Type1;
        private UILabel desc_Type1;
        private UILabel lvl_Type1;
        private UILabel lab_dengji;
        private UISprite dengji_Type1;
        private UISlider slider_Type1;
        private Button btn_go_Type1;

        /// <summary>
        /// Guide entry shown by this row; UpdateItem and OnClick read its icon, name, desc,
        /// lvl_power, link_id and sub_type.
        /// </summary>
        public SysStrenthenGuide CurVo;


        public strongerViewType1Item(GameObject go, SysStrenthenGuide vo)
        {
            Icon_Type1 = NGUITools.FindInChild<UISprite>(go, "Icon");
            Name_Type1 = NGUITools.FindInChild<UILabel>(go, "lab_name");
            power_Type1 = NGUITools.FindInChild<UILabel>(go, "lab_power");
            powerDesc_Type1 = NGUITools.FindInChild<UILabel>(go, "lab_power/desc");
            desc_Type1 = NGUITools.FindInChild<UILabel>(go, "lab_desc");
            lvl_Type1 = NGUITools.FindInChild<UILabel>(go, "lab_lvl");
            dengji_Type1 = NGUITools.FindInChild<UISprite>(go, "dengji");
            lab_dengji = NGUITools.FindInChild<UILabel>(go, "lab_dengji");
            slider_Type1 = NGUITools.FindInChild<UISlider>(go, "slider");
            btn_go_Type1 = NGUITools.FindInChild<Button>(go, "btn_go");
            // CurVo must be assigned before UpdateItem, which reads it throughout.
            CurVo = vo;
            UpdateItem();
        }

        private void UpdateItem()
        {
            // icon[0] picks the source: "1" uses an item icon and any other value uses a common
            // sprite; icon[1] is the sprite key either way.
            if (CurVo.icon[0] == "1")
            {
                Icon_Type1.SetItemIcon(CurVo.icon[1]);
            }
            else
            {
                Icon_Type1.SetCommon(CurVo.icon[1]);
            }
            Name_Type1.text = CurVo.name;
            uint power = GetPowerByType();
            power_Type1.text = power.ToString();
            // desc_Type1 shows the target lvl_power and power_Type1 shows the current value, so
            // the pair reads as current against target.
            desc_Type1.text = CurVo.lvl_power.ToString();
            btn_go_Type1.label.text = CurVo.link_tips;
            powerDesc_Type1.text = CurVo.desc + "：";

            // Only link type 2 has an open-level lookup, keyed by link_id[1]. Other link types use
            // 0, so the level text stays empty and the button stays visible at every player level.
            int openLevel = CurVo.link_id[0] == 2 ? OpenLevelLimitManager.GetOpenLevel((int)CurVo.link_id[1]) : 0;
            // When the player is below openLevel, the label shows the formatted unlock-level
            // message instead of being empty.
            lvl_Type1.text = openLevel <= MeVo.instance.Level ? string.Empty : string.Format("角色等级{0}开启", openLevel);

            // Progress toward the target as a percentage: power 3000 with lvl_power 6000 gives 50.
            // A zero lvl_power makes the float division give infinity, or NaN when power is also
            // zero, and neither falls inside any band.
            float curPercent = (power / (float)CurVo.lvl_power)*100;
            SysMiscClient miscclient = Singleton<strongerView>.Instance.Client;
            // Each character row is read as [lower, upper, sprite suffix, label text]. The first
            // row whose inclusive range contains curPercent wins, e.g. 50 matches a row bounded by
            // 40 and 60. If no row matches, the grade sprite and label keep what they showed
            // before. Bounds are parsed with int.Parse on every pass, so a non-numeric bound
            // throws.
            for (int i = 0; i < miscclient.character.Length; i++)
            {
                if (curPercent >= int.Parse(miscclient.character[i][0]) && curPercent <= int.Parse(miscclient.character[i][1]))
                {
                    dengji_Type1.spriteName = "degnji_" + miscclient.character[i][2];
                    lab_dengji.text = miscclient.character[i][3];
                    break;
                }
            }
            // The slider value is curPercent/100, so 50 percent becomes 0.5, and power above the
            // target yields a value over 1 here.
            slider_Type1.value = curPercent/100f;
            btn_go_Type1.SetActive(openLevel <= MeVo.instance.Level);
            // The handler is assigned rather than added, so it replaces any handler already on the
            // button.
            btn_go_Type1.onClick = this.OnClick;
        }

        /// <summary>
        /// Link type 1 passes link_id[1] to the item guide view; any other link type passes it as a
        /// UI guide id.
        /// </summary>
        private void OnClick(GameObject go)
        {
            if (CurVo.link_id[0] == 1)//道具菜单 
            {
                Singleton<Assets.Scripts.com.game.module.Role.Goods.GoodsGuideToGetView>.Instance.OpenTheView(CurVo.link_id[1]);
            }
            else
            {
                UIGuideConst.openByUIGuideID2((int)CurVo.link_id[1]);
            }
        }

        /// <summary>
        /// Dispatches on sub_type to the matching calculator; values outside 1–12 match no case and
        /// give 0. Only sub_type 1 adds two sources: worn equipment and the equipment-star bonus.
        /// </summary>
        private uint GetPowerByType()
        {
            uint power = 0;
            switch (CurVo.sub_type)
            {
                case 1://装备
                    power = GetEquipPower() + GetstarEquipPower();
                    break;
                case 2://技能
                    power = GetSkillPower();
                    break;
                case 3://熔炼
                    power = GetStrengPower();
                    break;
                case 4://铸魂
                    power = GetZhuLingPower();
                    break;
                case 5://套装
                    power = GetSuitPower();
                    break;
                case 6://法宝
                    power = GetArtifactPower();
                    break;
                case 7://坐骑
                    power = GetMountPower();
                    break;
                case 8://翅膀
                    power = GetWingPower();
                    break;
                case 9://宠物
                    power = GetPetPower();
                    break;
                case 10://血脉
                    power = GetBloodPower();
                    break;
                case 11://头衔
                    power = GetTitlePower();
                    break;
                case 12:
                    power = GetMedicinePower();
                    break;
            }
            return power;
        }
        /// <summary>
        /// Shared per-attribute accumulator keyed by attribute type. Every calculator that uses it
        /// clears it first, so totals from an earlier calculator do not carry over.
        /// </summary>
        Dictionary<uint, uint> AttrDic = new Dictionary<uint, uint>();
        /// <summary>
        /// Adds val to the running total for type and creates the entry on first use: adding (3,
        /// 10) then (3, 5) leaves 15 under type 3.
        /// </summary>
        private void attrDicAddItem(uint type, uint val)
        {
            if (AttrDic.ContainsKey(type))
            {
                AttrDic[type] += val;
            }
            else
            {
                AttrDic.Add(type, val);
            }
        }
        /// <summary>
        /// Sums the fightPoint of the first equip record of each item in the two equipment lists
        /// fetched with arguments 2 and 24.
        /// </summary>
        private uint GetEquipPower()
        {
            uint power = 0;
            List<PGoods> arms = Singleton<RoleMode>.Instance.GetCurEquipSetList(2);
            for (int i = 0; i < arms.Count; i++)
            {
                power += arms[i].equip[0].fightPoint;
            }
            arms = Singleton<RoleMode>.Instance.GetCurEquipSetList(24);
            for (int i = 0; i < arms.Count; i++)
            {
                power += arms[i].equip[0].fightPoint;
            }
            return power;
        }


        /// <summary>
        /// Walks the first 15 equip-star rows to find the highest row reached. A row passes when
        /// cur is at least its id, the total of all equipment stars is at least its star, and the
        /// gap check between its id and cur holds. The first failing row selects the row before it,
        /// so total stays null when row 0 fails. Row 14 passing sets total to row 14. The list must
        /// hold at least 15 rows, or indexing throws.
        /// </summary>
        private uint GetstarEquipPower()
        {
            uint power = 0;
            uint cur = Singleton<EquipStarMode>.Instance.GetStar;
            int totalAllEquip = Singleton<EquipStarMode>.Instance.GetAllEquipStar();
            SysEquipStarVo total = null;
            bool flag = true;
            List<SysEquipStarVo> sysList = BaseDataMgr.instance.GetDataListByType<SysEquipStarVo>();
            for (int i = 0; i < 15; i++)
            {
                SysEquipStarVo info = sysList[i];
                bool b = cur >= info.id;
                bool c = totalAllEquip >= info.star && (int)(info.id - cur) < 2;
                if (b == false || c == false)
                {
                    if (flag == true)
                    {
                        flag = false;
                        if (i != 0)
                        {
                            total = sysList[i - 1];
                        }
                    }
                }
                if (i == 14 && b == true && c == true)
                {
                    total = sysList[14];
                }
            }
            // Merges the attributes of every row with id up to total.id by key. For example, rows
            // giving key 1 the values 10, 20 and 30 produce one entry of 60. The merged list is
            // then converted to a fight point; with total null, power stays 0.
            List<PKeyValue> list = new List<PKeyValue>();
            if (total != null)
            {
                for (int i = 0; i < sysList.Count; i++)
                {
                    if (sysList[i].id <= total.id)
                    {
                        for (int j = 0; j < sysList[i].attribute.Length; j++)
                        {
                            PKeyValue kv = list.Find((PKeyValue o) => { return o.key == sysList[i].attribute[j][0]; });
                            if (kv != null)
                            {
                                kv.val += sysList[i].attribute[j][1];
                            }
                            else
                            {
                                kv = new PKeyValue() { key = sysList[i].attribute[j][0], val = sysList[i].attribute[j][1] };
                                list.Add(kv);
                            }
                        }
                    }
                }
                power = PlayerConst.GetFightPointByKeyValue(list);
            }

            return power;
        }
        /// <summary>
        /// Adds the extra_fight_point of the skill config row looked up for each id in MySkills.
        /// </summary>
        private uint GetSkillPower()
        {
            uint power = 0;
            List<uint> ids = Singleton<RoleSkillModel>.Instance.MySkills;
            for (int i = 0; i < ids.Count; i++)
            {
                SysSkillBaseVo skillBaseVo = BaseDataMgr.instance.GetDataById<SysSkillBaseVo>(ids[i]);
                power += skillBaseVo.extra_fight_point;
            }
            return power;
        }
        private uint GetStrengPower() {
            uint power = Singleton<StrengthenMode>.Instance.GetZhanLi();
            return power;
        }
        /// <summary>
        /// For each equipment position, finds the refine row whose pos matches and whose star
        /// equals the position's refine value; positions with no matching row add nothing. Matched
        /// attributes are summed by type in AttrDic and converted to a fight point at the end.
        /// </summary>
        private uint GetZhuLingPower()
        {
            uint power = 0;
            AttrDic.Clear();
            List<PEquipPos> equipPos = Singleton<RoleMode>.Instance.equipPos;
            for (int i = 0; i < equipPos.Count; i++)
            {
                SysRefine sysRefine = BaseDataMgr.instance.GetDataListByType<SysRefine>().Find((SysRefine _) => { return _.pos == equipPos[i].pos && _.star == equipPos[i].refine; });
                if (sysRefine != null)
                {
                    List<PKeyValue> spe = PlayerConst.GetPKeyValueBySysVo(sysRefine.attribute);
                    for (int j = 0; j < spe.Count; j++)
                    {
                        attrDicAddItem(spe[j].key, spe[j].val);
                    }
                }
            }
            power = GoodsConst.CalcFightPoint(VoUtils.RevertFormatAttr(AttrDic), true);
            return power;
        }
        /// <summary>
        /// Collects the distinct suit ids from the suit table, then sums ForgeMode.GetFight once
        /// per id: rows with suits 5, 5 and 7 give GetFight(5) + GetFight(7).
        /// </summary>
        private uint GetSuitPower()
        {
            uint power = 0;
            List<uint> blogid = new List<uint>();
            List<SysSuit> suitlist = BaseDataMgr.instance.GetDataListByType<SysSuit>();
            foreach (SysSuit item in suitlist)
            {
                if (!blogid.Contains(item.suit))
                {
                    blogid.Add(item.suit);
                }
            }
            foreach (uint item in blogid)
            {
                power+=Singleton<ForgeMode>.Instance.GetFight(item);
            }
            return power;
        }
        /// <summary>
        /// Sums the attributes of blood talents that are unlocked and have a nonzero val, fetching
        /// each talent's config by its key and val.
        /// </summary>
        private uint GetArtifactPower()
        {
            uint power = 0;
            AttrDic.Clear();
            List<PKvt> posseseedTalentList = Singleton<BloodMode>.Instance.posseseedTalentList;
            foreach (PKvt item in posseseedTalentList)
            {
                if (Singleton<BloodMode>.Instance.IsUnlockTalent(item.key)&&item.val!=0)
                {
                    var vo = BaseDataMgr.instance.GetBloodTalent((int)item.key, (int)item.val);
                    uint[][] attri = vo.attribute;
                    for (int i = 0; i < attri.Length; i++)
                    {
                        attrDicAddItem(attri[i][0], attri[i][1]);
                    }
                }
 
            }
            power = GoodsConst.CalcFightPoint(VoUtils.RevertFormatAttr(AttrDic), true);
            return power;
        }
        private uint GetMountPower()
        {
            uint power = Singleton<MountMode>.Instance.GetZhanli();
            return power;
        }
        private uint GetWingPower()
        {
            uint power = Singleton<WingMode>.Instance.GetZhanli();
            return power;
        }
        /// <summary>
        /// Adds the fightPoint of every non-null pet in the embattled list; null slots are skipped.
        /// </summary>
        private uint GetPetPower()
        {
            uint power = 0;
            uint fight = 0;
            AttrDic.Clear();
            List<PetVo> AllPets = Singleton<PetMode>.Instance.EmbattlePets;
            for (int i = 0; i < AllPets.Count; i++)
            {
                if (AllPets[i] == null)
                    continue;
                power += AllPets[i].pPet.fightPoint;
            }
            return power + fight;
        }
        private uint GetBloodPower()
        {
            uint power = 0;
            power= Singleton<BloodMode>.Instance.GetAllEquipScore();
            return power;
        }
        /// <summary>
        /// Picks the title row whose level and grade equal the current order and rank; with no
        /// match, AttrDic stays empty when it is converted.
        /// </summary>
        private uint GetTitlePower()
        {
            uint power = 0;
            AttrDic.Clear();
            SysFightPointTitleVo sysTitle = Singleton<RoleTitleMode>.Instance.TitleList.Find((SysFightPointTitleVo o) => { return o.level == Singleton<RoleTitleMode>.Instance.currentOrder && o.grade == Singleton<RoleTitleMode>.Instance.currentRank; });
            if (sysTitle != null) {
                Dictionary<uint, uint> dic = new Dictionary<uint, uint>();
                for (int i = 0; i < sysTitle.attribute.Length; i++)
                {
                    attrDicAddItem(sysTitle.attribute[i][0], sysTitle.attribute[i][1]);
                }            
            }            
            power = GoodsConst.CalcFightPoint(VoUtils.RevertFormatAttr(AttrDic), true);
            return power;
        }
        /// <summary>
        /// Each medicine attribute value is multiplied by the val stored in MedicineList under that
        /// medicine's id, or by 0 if absent. An attribute [2, 50] with val 3 adds 150 to type 2.
        /// </summary>
        private uint GetMedicinePower()
        {
            uint power = 0;
            AttrDic.Clear();
            List<SysMagicMedicine> medicineVo = BaseDataMgr.instance.GetDataListByType<SysMagicMedicine>();
            for (int i = 0; i < medicineVo.Count; i++) {
                Dictionary<uint, uint> dic = new Dictionary<uint, uint>();
                for (int j = 0; j < medicineVo[i].attribute.Length; j++)
                {
                    PKeyValue kv = Singleton<RoleTitleMode>.Instance.MedicineList.Find((PKeyValue o) => { return o.key == medicineVo[i].id; });
                    uint level = kv!=null?kv.val:0;                    
                    attrDicAddItem(medicineVo[i].attribute[j][0], medicineVo[i].attribute[j][1] * level);
                }
            }
            power = GoodsConst.CalcFightPoint(VoUtils.RevertFormatAttr(AttrDic), true);
            return power;
        }
    }
}
