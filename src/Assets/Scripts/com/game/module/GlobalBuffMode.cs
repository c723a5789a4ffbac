/*
 * Sums the percentage bonuses that the player's active buffs give to gem strengthening, equipment
 * refining and mount evolving, and formats such a bonus for display. Each query walks the buff
 * list in MeVo.instance and looks up each buff's config row by id and level through BaseDataMgr.
 * It then adds the value rows of the matching config type. A row whose second column is 0 adds its
 * third column divided by 100 as a flat amount. Any other flag adds that fraction, in
 * ten-thousandths, of the caller's base rate.
 */
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using Com.Game.Module.Buff;
using com.u3d.bases.debug;
using PCustomDataType;
namespace Assets.Scripts.com.game.module
{
    /// <summary>
    /// BUFF管理器
    /// </summary>
    public class GlobalBuffMode : BaseMode<GlobalBuffMode>
    {
        /// <summary>
        /// Data-update code that GlobalBuffView raises on this mode after the buff list or world
        /// level changes, so listeners can recompute the bonuses below.
        /// </summary>
        public const int UPDATE_BUFF=1000;
        
        /// <summary>
        /// 获得所有宝石强化攻击的提升比例
        /// </summary>
        /// <returns></returns>
        public float GetStrengthenRateAdd(float srcRate)
        {
            // Sums every value row of every type-11 buff and returns 0 when there is no such buff
            // or the buff list is empty.
            float RateAdd = 0;

            for (int i = 0; i < MeVo.instance.BufferCount; i++)
            {
                var buff = MeVo.instance.GetBuff(i);
                var buffVo = BaseDataMgr.instance.GetSysBuffVo(buff.id, buff.pBuff.lvl);
                for (int j = 0; j < buffVo.valueArray.Length; j++)
                {
                    // The type test sits inside the row loop, so a buff of another type adds
                    // nothing, however many rows it has.
                    if (buffVo.type == 11)
                    {
                        // Flat mode: an amount of 500 adds 5.
                        if (buffVo.valueArray[j][1] == 0)
                        {
                            RateAdd += buffVo.valueArray[j][2] / 100f;
                        }
                        else
                        {
                            // Proportional mode: with srcRate 20 and an amount of 500, this adds
                            // 20 * 0.05 = 1.
                            RateAdd += srcRate * (buffVo.valueArray[j][2] / 10000f);
                        }
                    }
                }
            }

            return RateAdd;
        }

        /// <summary>
        /// 判断是否有宝石强化BUFF的存在
        /// </summary>
        /// <returns></returns>
        public bool HavStrengStoneBuff()
        {
            // Stops at the first active buff whose config type is 14. An empty buff list yields
            // false.
            for (int i = 0; i < MeVo.instance.BufferCount; i++)
            {
                var buff = MeVo.instance.GetBuff(i);
                var buffVo = BaseDataMgr.instance.GetSysBuffVo(buff.id, buff.pBuff.lvl);
                if (buffVo.type == 14)
                {
                    return true;
                }
            }
            return false;

        }


        /// <summary>
        /// 计算装备精炼加成比例
        /// </summary>
        /// <returns></returns>
        public float GetRefineRateAdd(PEquipPos equiptPos, float srcRate)
        {
            float RateAdd = 0;
            for (int i = 0; i < MeVo.instance.BufferCount; i++)
            {
                var buff = MeVo.instance.GetBuff(i);
                var buffVo = BaseDataMgr.instance.GetSysBuffVo(buff.id, buff.pBuff.lvl);

                for (int j = 0; j < buffVo.valueArray.Length; j++)
                {
                    // The first column is an upper bound. A row applies only while the equipment's
                    // refine value is at or below it, so refine 5 matches a row holding 10 but not
                    // one holding 4. Several matching rows add up.
                    if (buffVo.type == 12 && equiptPos.refine <= buffVo.valueArray[j][0])
                    {
                        if (buffVo.valueArray[j][1] == 0)
                        {
                            RateAdd += buffVo.valueArray[j][2] / 100f;
                        }
                        else
                        {
                            RateAdd += srcRate * (buffVo.valueArray[j][2] / 10000f);
                        }
                    }
                }
            }


            return RateAdd;
        }
        /// <summary>
        /// 坐骑是升级加成比例
        /// </summary>
        /// <param name="star"></param>
        /// <returns></returns>
        public float GetMountEvolveRateAdd(int star, float srcRate)
        {
            float RateAdd = 0;
            for (int i = 0; i < MeVo.instance.BufferCount; i++)
            {
                var buff = MeVo.instance.GetBuff(i);
                var buffVo = BaseDataMgr.instance.GetSysBuffVo(buff.id, buff.pBuff.lvl);
                for (int j = 0; j < buffVo.valueArray.Length; j++)
                {
                    // Same rule as the refine bonus, with the star count compared against the
                    // row's first column, for type-13 buffs only.
                    if (buffVo.type == 13 && star <= buffVo.valueArray[j][0])
                    {
                        if (buffVo.valueArray[j][1] == 0)
                        {
                            RateAdd += buffVo.valueArray[j][2] / 100f;
                        }
                        else
                        {
                            RateAdd += srcRate * (buffVo.valueArray[j][2] / 10000f);
                        }
                    }
                }
            }
            return RateAdd;
        }

        public string ToAddString(float val)
        {
            // Zero and negative values give an empty string. A value of 2.5 becomes a green "
            // +2.5%".
            if (val > 0)
            {
                return ColorUtils.GetColorText("[00cc2d]", " +" + val + "%");
            }
            return string.Empty;
        }
    }
}
