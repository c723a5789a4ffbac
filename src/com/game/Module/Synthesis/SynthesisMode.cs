/*
 * Client-side rules and state for item and equipment synthesis. GetEquipNum groups qualifying bag
 * equipment by grade and slot, and CheckEquipTips compares those groups with worn equipment in
 * both equip sets to raise compose hints. The synthesis table is loaded lazily and filtered into
 * menu and submenu lists by type, subtype, level and job. A subtype-to-flag map tracks
 * equipment-combine nodes opened by a level-up until they are clicked, and successful compose
 * replies are stored and announced through DataUpdate.
 */
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.Manager;
using PCustomDataType;
using Com.Game.Module.Role;
using System.Linq;

namespace com.game.module.Synthesis
{
	/// <summary>
	/// One material group: grade and pos identify it, and num counts the matching bag items;
	/// GetEquipNum does not fill color.
	/// </summary>
	public class SynItem
	{
		public int grade;
		public int num;
		public int pos;
        public int color;
	}

    class SynthesisMode : BaseMode<SynthesisMode>
    {
		public const int UPDATE_SYNTHESISSUCCESFUL = 10;
        bool showTips;
        public bool showEquip1Tips;
        public bool showEquip2Tips;
        public bool NeedCheckTips = true;
        public bool NeedCheckEquipTipe = true;

        /// <summary>
        /// grade and color are the minimum grade and base colour for composing; the checks below
        /// also accept colours 7 and 8.
        /// </summary>
        public const int grade = 4;
        public const int color = 6;
        List<SysCombineVo> combineList;
        List<SysCombineTypeVo> combineTypeList;

        /// <summary>
        /// Maps each combine subtype to whether its level-opened highlight is still pending; see
        /// OnHeroLvChanged.
        /// </summary>
        Dictionary<int, bool> equipCombineHHHD_lvOpen = new Dictionary<int, bool>();
        public const int UPDATE_EQUIPCOMBINE_OPENBYLV = 255;
        public List<PPolish> polishList;

        public override bool ShowTips
        {
            get
            {
                if (NeedCheckTips)
                {
                }
                return showTips;
            }
        }

        public bool ShowEquipTips
        {
            get
            {
                // NeedCheckEquipTipe is never cleared in this class, so while it stays true every
                // read rescans the bag and the equipment.
                if (NeedCheckEquipTipe)
                {
                    CheckEquipTips();
                }
                return showEquip1Tips || showEquip2Tips;
            }
        }

        List<SysCombineVo> CombineList
        {
            get
            {
                if (combineList == null)
                {
                    combineList = BaseDataMgr.instance.GetDataListByType<SysCombineVo>();
                }
                return combineList;
            }
        }

        List<SysCombineTypeVo> CombineTypeList
        {
            get
            {
                if (combineTypeList == null)
                {
                    combineTypeList = BaseDataMgr.instance.GetDataListByType<SysCombineTypeVo>();
                }
                return combineTypeList;
            }
        }

        public bool CheckEquipTips()
        {
            // Both flags are reset first, so a hint disappears once the materials run out.
            showEquip1Tips = showEquip2Tips = false;
            NeedCheckTips = false;
            List<SynItem> synthesisEquipList = GetEquipNum();

            for (int i = 0; i < Singleton<RoleMode>.Instance.equipList.Count; i++)
            {
                SysEquipVo equipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(Singleton<RoleMode>.Instance.equipList[i].goodsId);
                if (!CheckEquipCanCompose(equipVo))
                    continue;

                SynItem synItem = synthesisEquipList.Find(o => o.grade == equipVo.grade && equipVo.pos == o.pos);
                // The required material count rises with the worn piece's colour: num must exceed
                // color - 6. Colour 6 therefore needs at least 1 match, colour 7 at least 2 and
                // colour 8 at least 3.
                if (synItem != null && synItem.num > equipVo.color - color)
                {
                    showEquip1Tips = true;
                }
            }

            // The second equipment set is only checked when RoleMode reports it open.
            if (Singleton<RoleMode>.Instance.Equip2OpenState(false))
            {
                for (int i = 0; i < Singleton<RoleMode>.Instance.equipList2.Count; i++)
                {
                    SysEquipVo equipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(Singleton<RoleMode>.Instance.equipList2[i].goodsId);
                    if (!CheckEquipCanCompose(equipVo))
                        continue;

                    SynItem synItem = synthesisEquipList.Find(o => o.grade == equipVo.grade && equipVo.pos == o.pos);
                    if (synItem != null && synItem.num > equipVo.color - color)
                    {
                        showEquip2Tips = true;
                    }
                }
            }

            // Returns showTips, not the equipment flags; those are read through ShowEquipTips or
            // the public fields.
            return showTips;
        }

        public int GetMaterial(SysEquipVo vo, List<SynItem> list)
        {
            if (list == null)
            {
                list = GetEquipNum();
            }
            // Counts matching groups, not items; with a list from GetEquipNum the result is 0 or
            // 1, because each grade and slot pair appears only once.
            List<SynItem> listTarget = list.FindAll(o => o.grade == vo.grade && vo.pos == o.pos);
            return listTarget.Count;
        }

        public bool CheckEquipCanCompose(SysEquipVo vo)
        {
            // Composable targets are grade 4 or higher, colour 6, 7 or 8, and MeVo.instance.job.
            if (vo.grade >= grade && (vo.color == color || vo.color == 7 || vo.color == 8) && vo.job == MeVo.instance.job)
            {
                return true;
            }
            return false;
        }

		//能否作为材料
		public bool CheckEquipCanBeMaterial(SysEquipVo vo)
		{
			// Materials use the same rule but exclude colour 8.
			if (vo.grade >= grade && (vo.color == color || vo.color == 7) && vo.job == MeVo.instance.job)
			{
				return true;
			}
			return false;
		}

        public List<SynItem> GetEquipNum()
        {
            // Each qualifying bag item increments the group for its grade and slot or starts a new
            // group at 1; for example, two grade-5 slot-3 items and one grade-4 slot-3 item give
            // groups of 2 and 1.
            List<PGoods> list = Singleton<GoodsMode>.Instance.GetEquipListInBag(true);
            List<SynItem> resultList = new List<SynItem>();
            for (int i = 0; i < list.Count; i++)
            {
                SysEquipVo equipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(list[i].goodsId);
				if (!CheckEquipCanBeMaterial(equipVo))
                    continue;

                SynItem result = resultList.Find(o => o.grade == equipVo.grade && o.pos == equipVo.pos && equipVo.job == MeVo.instance.job);

                if (result == null)
                {
                    SynItem item = new SynItem();
                    item.grade = equipVo.grade;
                    item.pos = equipVo.pos;
                    item.num = 1;
                    resultList.Add(item);
                }
                else
                {
                    result.num++;
                }
            }
            return resultList;
        }

        public List<SysCombineVo> GetMenuList(int type)
        {
            List<SysCombineVo> combineList = new List<SysCombineVo>();
            List<uint> tmpTypeList = new List<uint>();
            foreach (SysCombineVo vo in CombineList)
            {
                // Keeps only the first entry per subtype among the entries of this type with
                // lvl_limit at or below MeVo.instance.Level, so entries with subtypes 1, 1, 2
                // yield two menu items.
                if (vo.type == type && vo.lvl_limit <= MeVo.instance.Level && !tmpTypeList.Contains(vo.subtype))
                {
                    combineList.Add(vo);
                    tmpTypeList.Add(vo.subtype);
                }
            }
            return combineList;
        }
        public List<SysCombineVo> GetSubMenuList(int type, int subType)
        {
            // Type 2 ignores job; other types take the job 0 entries plus those matching
            // MeVo.instance.job.
            List<SysCombineVo> tmp = CombineList.FindAll(o => o.type == type && o.subtype == subType && (type == 2 || o.job == 0 || o.job == MeVo.instance.job));
            if (tmp == null)
            {
                return new List<SysCombineVo>();
            }
            return tmp;
        }

        public override void Clear()
        {
            base.Clear();
            // The level-open map is emptied after base.Clear, so highlights do not survive a
            // clear.
            equipCombineHHHD_lvOpen.Clear();
        }

        //得到等级开启的装备合成节点
        public bool GetEquipCombineHHHDByLvOpen(int subType)
        {
            // Unknown subtypes count as not open.
            return equipCombineHHHD_lvOpen.ContainsKey(subType) ? equipCombineHHHD_lvOpen[subType] : false;
        }

        public void SetEquipCombineItemClick(int subType)
        {
            if (equipCombineHHHD_lvOpen.ContainsKey(subType))
            {
                // A click stores false instead of removing the key, so a later level-up cannot
                // reopen that subtype's highlight.
                equipCombineHHHD_lvOpen[subType] = false;
            }
            else
            {
                equipCombineHHHD_lvOpen.Add(subType, false);
            }
        }

        public void OnHeroLvChanged(int oldLv, int newLv)
        {
            // Only type 2 entries with lvl_limit in (oldLv, newLv] are added; going from 29 to 31,
            // for example, picks limits 30 and 31. Keys already present keep their value.
            var list = CombineList.FindAll(x => x.type == 2 && x.lvl_limit > oldLv && x.lvl_limit <= newLv);
            if (list != null)
            {
                foreach (var i in list)
                {
                    if (!equipCombineHHHD_lvOpen.ContainsKey((int)i.subtype))
                    {
                        equipCombineHHHD_lvOpen.Add((int)i.subtype, true);
                    }
                }
            }
            // Raised even when no subtype was added.
            this.DataUpdate(UPDATE_EQUIPCOMBINE_OPENBYLV);
        }

		public void OnSynthesisSuccessful(List<PPolish> polishList)
		{
			// Listeners read this stored list after UPDATE_SYNTHESISSUCCESFUL is raised.
			this.polishList = polishList;
			this.DataUpdate (UPDATE_SYNTHESISSUCCESFUL);
		}
    }
}
