/*
 * Decides whether alchemy reminder markers should show, from the role's equipment slots, the
 * refine and enhance tables, and the player's level, bag items and currencies. ShowTips caches the
 * OR of the strengthen, refine, polish and forge checks and recomputes it only after
 * ChangeCheckState sets the stale flag. checkRefineQiPqoTips caches its own result in the same
 * way, controlled by NeedReCheckRefine. The per-slot checks look up the table row for the next
 * level (current level + 1) at the slot's position. They then compare that row's requirements with
 * the player's level and with bag counts or currencies.
 */
using com.game.manager;
using com.game.vo;
using Com.Game.Module.Role;
using com.game.data;
using com.game.module.test;
using com.game.Public.Message;

namespace Assets.Scripts.com.game.module.Alchemy
{
    class AlchemyMode : BaseMode<AlchemyMode>
    {
        public const int CheckHhhd = 1;
        private bool _showTips = false;

        public const int StrenGoodsCount_Tips = 50;

        /// <summary>
        /// Stale flag for the ShowTips cache; it starts true so the first read computes the value.
        /// </summary>
        public bool _needCheckAlchemyTips = true;

        public bool RefineShowTipOpened = true;

        public override bool ShowTips
        {
            get
            {
                if (_needCheckAlchemyTips)
                {
                    _needCheckAlchemyTips = false;
                    // The || stops at the first true result, so the later checks (including
                    // ForgeMode.ShowTips) are not evaluated then.
                    _showTips = CheckStrengthShowTip() || CheckRefineShowTip() || CheckPolishShowTip() || CheckForgeShowTip();
                }
                return _showTips;
            }
            set
            {
                // The setter forwards to the base property; the getter above returns only the
                // cached _showTips.
                base.ShowTips = value;
            }
        }

        /// <summary>
        /// Marks the cache stale; the next ShowTips read runs all four checks again.
        /// </summary>
        public void ChangeCheckState()
        {
            _needCheckAlchemyTips = true;
        }
        private bool isTipsShow(uint goodsid, int itemNum)
        {
            bool _isTipShow = false;
            switch (goodsid)
            {
                case 100001:
                    _isTipShow = itemNum > 20;
                    break;
                case 100002:
                    _isTipShow = itemNum > 5;
                    break;
                case 100003:
                    _isTipShow = itemNum > 5;
                    break;
            }
            return _isTipShow;
        }
        /// <summary>
        /// 检查是否满足部位升级条件
        /// </summary>
        /// <param name="parts"></param>
        /// <param name="equipPos"></param>
        /// <returns></returns>
        public bool GetPartsUpTipShow(PCustomDataType.PGoods parts, PCustomDataType.PEquipPos equipPos)
        {
            if (parts == null)
            {
                return false;
            }
            switch (Singleton<AlchemyView>.Instance.currentClickNavID)
            {
                case AlchemyView.NAVIGATION_TYPE.NAV_REFINE:
                    return CheckEquiptRefineShowTip(equipPos);
            }
            return false;
        }

        /// <summary>
        /// Starts false, so checkRefineQiPqoTips returns the cached false until a caller sets this
        /// to true.
        /// </summary>
        public bool NeedReCheckRefine { get; set; }
        private bool _isShowRefineQiPao;
        public bool checkRefineQiPqoTips()
        {
			// When CheckOpenState reports false for this id, the method returns false before the
			// cache or the flag is touched.
			if(!OpenLevelLimitManager.CheckOpenState(124,false))
				return false;
            if (NeedReCheckRefine)
            {
                _isShowRefineQiPao = false;
                // Stops at the first slot that qualifies; the flag is then cleared, so the result
                // is reused until NeedReCheckRefine is set again.
                foreach (PCustomDataType.PEquipPos equipPos in Singleton<RoleMode>.Instance.equipPos)
                {
                    if (CheckEquiptRefineShowQiPao(equipPos))
                    {
                        _isShowRefineQiPao = true;
                        break;
                    }
                }
                NeedReCheckRefine = false;
            }
            return _isShowRefineQiPao;
        }

        /// <summary>
        /// 是否显示升级部位精炼气泡
        /// </summary>
        /// <param name="equipPos"></param>
        /// <returns></returns>
        private bool CheckEquiptRefineShowQiPao(PCustomDataType.PEquipPos equipPos)
        {
            uint nextStar = (uint)(equipPos.refine + 1);

            return false;
        }

        /// <summary>
        /// 检查是否显示精炼提醒
        /// </summary>
        public bool CheckRefineShowTip(bool skip = false)
        {
			// Gives false while CheckOpenState reports false for this id; otherwise the result is
			// true if any slot passes CheckEquiptRefineShowTip.
			if(!OpenLevelLimitManager.CheckOpenState(408,false))
				return false;

            bool _needShow = false;
            foreach (PCustomDataType.PEquipPos equipPos in Singleton<RoleMode>.Instance.equipPos)
            {
                if (CheckEquiptRefineShowTip(equipPos))
                {
                    _needShow = true;
                    break;
                }
            }
            return _needShow;
        }

        /// <summary>
        /// 检查是否显示强化提醒
        /// </summary>
        public bool CheckStrengthShowTip(bool skip = false)
        {
			// Same pattern as the refine check, using CheckEquiptStengethenShowTip on each slot.
			if(!OpenLevelLimitManager.CheckOpenState(2,false))
				return false;

            bool _needShow = false;
            foreach (PCustomDataType.PEquipPos equipPos in Singleton<RoleMode>.Instance.equipPos)
            {
                if (CheckEquiptStengethenShowTip(equipPos))
                {
                    _needShow = true;
                    break;
                }
            }
            return _needShow;
        }

        public bool CheckForgeShowTip(bool skip = false)
        {
            return Singleton<ForgeMode>.Instance.ShowTips;
        }

        public bool CheckPolishShowTip(bool skip = false)
        {
            return false;
        }

        public bool CheckEquiptRefineShowTip(PCustomDataType.PEquipPos equipPos)
        {
            // Only slots whose pos appears in the list returned by GetCurEquipSetList(2) can
            // qualify.
            if (Singleton<RoleMode>.Instance.GetCurEquipSetList(2).Find(g => g.pos == equipPos.pos) == null)
            {
                return false;
            }
            // Looks up the row for the next refine level at this position. A missing row, for
            // example past the last level in the table, gives false.
            SysRefine vo = BaseDataMgr.instance.GetDataById<SysRefine>((uint)(equipPos.refine + 1), equipPos.pos);
            if (vo == null)
            {
                return false;
            }
            if (vo.lvl > MeVo.instance.Level)
            {
                return false;
            }
            // Both costs must be covered: goodsnum1 from magicCrystal and goodsnum2 from gold.
            if (vo.goodsnum1 <= MeVo.instance.magicCrystal && vo.goodsnum2 <= MeVo.instance.gold)
            {
                return true;
            }
            return false;
        }

        public bool CheckEquiptStengethenShowTip(PCustomDataType.PEquipPos equipPos)
        {
            // Row for the next enhance level (star = stren + 1) at the same position.
            SysEnhance vo = BaseDataMgr.instance.GetDataListByType<SysEnhance>().Find(g => g.star == equipPos.stren + 1 && g.pos == equipPos.pos);
            if (vo == null)
            {
                return false;
            }
            // At each nonzero multiple of 10, the next step also requires stren / 10 to be no more
            // than allLvl / 100. For example, at stren 20 the value 2 is compared with allLvl 100
            // → 1, which blocks, or allLvl 200 → 2, which passes.
            if (equipPos.stren % 10 == 0 && equipPos.stren > 0 && (equipPos.stren / 10) > Singleton<RoleMode>.Instance.allLvl / 100)
            {
                return false;
            }
            // Requires the player's level and the bag counts of both required goods (looked up
            // with -1) to meet the row.
            if (MeVo.instance.Level >= (vo != null ? vo.lvl : 0) &&
                vo.goodsnum1 <= Singleton<GoodsMode>.Instance.getGoodsCountInBag(vo.goods1, -1) &&
                vo.goodsnum2 <= Singleton<GoodsMode>.Instance.getGoodsCountInBag(vo.goods2, -1)
                )
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Applies the same row lookup and multiple-of-10 rule as CheckEquiptStengethenShowTip, but
        /// checks only the player's level and not the materials.
        /// </summary>
        public bool CheckEquiptStengethen(PCustomDataType.PEquipPos equipPos)
        {
            SysEnhance vo = BaseDataMgr.instance.GetDataListByType<SysEnhance>().Find(g => g.star == equipPos.stren + 1 && g.pos == equipPos.pos);
            if (vo == null)
            {
                return false;
            }
            if (equipPos.stren % 10 == 0 && equipPos.stren > 0 && (equipPos.stren / 10) > Singleton<RoleMode>.Instance.allLvl / 100)
            {
                return false;
            }
            if (MeVo.instance.Level >= vo.lvl)
            {
                return true;
            }
            return false;
        }
        public bool CheckEquipPolishShowTip(PCustomDataType.PGoods item)
        {
            return false;
        }

    }
}
