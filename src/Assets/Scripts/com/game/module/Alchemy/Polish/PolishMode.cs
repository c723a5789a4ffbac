/*
 * Holds polish data for the views. UpdateInfo writes the server's new candidate attributes onto
 * the equipped item and raises UPDATE_INFO, and UpdateSave raises UPDATE_SAVE, both through
 * DataUpdate to listeners such as PolishView. The grade helpers map an equipment grade to the
 * matching config columns for attribute ranges and polish cost, and GetFight turns an attribute
 * list into a combat score.
 */
using System.Collections.Generic;
using Proto;
using PCustomDataType;
using com.game.module.test;
using com.game.manager;
using com.game.data;
using Com.Game.Module.Role;
using com.game.consts;
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.Role.Goods;

namespace Assets.Scripts.com.game.module.Alchemy.Polish
{
    public class PolishMode : BaseMode<PolishMode>
    {
        public const int UPDATE_INFO=1;
        public const int UPDATE_SAVE=2;

        public PolishMode()
        {
        }

        /// <summary>
        /// Each attribute adds score/100 times its value, summed as a float and truncated on
        /// return. For example, score 150 with value 40 adds 60. An empty list gives 0.
        /// </summary>
        public uint GetFight(List<PPolish> list)
        {
            float fight = 0;
            for (int i = 0; i < list.Count;i++ )
            {
                SysPolishTerm vo = BaseDataMgr.instance.GetDataById<SysPolishTerm>(list[i].attrId);
                fight += vo.score / 100f * list[i].attrVal;
            }
            return (uint)fight;
        }

        /// <summary>
        /// The message content is not read. Only UPDATE_SAVE is raised, and listeners refetch the
        /// item themselves.
        /// </summary>
        public void UpdateSave(SmeltPolishSaveMsg_14_12 msg)
        {
            DataUpdate(UPDATE_SAVE);
        }

        /// <summary>
        /// Finds the item by msg.id in the equip set list and replaces its first equip entry's
        /// polishingAttrs with the server's list before notifying. These are the candidate
        /// attributes the view shows beside the current ones.
        /// </summary>
        public void UpdateInfo(SmeltPolishMsg_14_11 msg)
        {
            PGoods pg = Singleton<RoleMode>.Instance.GetCurEquipSetList(2, false).Find(o => o.id == msg.id);
            pg.equip[0].polishingAttrs = msg.polishing;
            DataUpdate(UPDATE_INFO);
        }

        /// <summary>
        /// Grades 4 to 10 select value4 to value10, and any other grade falls back to value4. The
        /// view divides by element [1] of the returned array to fill its sliders.
        /// </summary>
        public uint[] GetAtteValue(SysPolishTerm sysPolish,int grade)
        {
            if (grade == 4)
            {
                return sysPolish.value4;
            }
            else if (grade == 5)
            {
                return sysPolish.value5;
            }
            else if (grade == 6)
            {
                return sysPolish.value6;
            }
            else if (grade == 7)
            {
                return sysPolish.value7;
            }
            else if (grade == 8)
            {
                return sysPolish.value8;
            }
            else if (grade == 9)
            {
                return sysPolish.value9;
            }
            else if (grade == 10)
            {
                return sysPolish.value10;
            }
            return sysPolish.value4;
        }

        /// <summary>
        /// key is the cost item id and val its count. Grades 4 to 9 map to goods1 to goods6. Every
        /// other grade, including 10 and anything below 4, uses goods7. For example, grade 6
        /// returns goods3 with goodsnum3.
        /// </summary>
        public PKeyValue GetGoodsIdByGrade(SysPolishPrice sysPolish,uint grade)
        {
            PKeyValue pk = new PKeyValue();
            if (grade == 4)
            {
                pk.key = sysPolish.goods1;
                pk.val = sysPolish.goodsnum1;
            }
            else if (grade == 5)
            {
                pk.key = sysPolish.goods2;
                pk.val = sysPolish.goodsnum2;
            }
            else if (grade == 6)
            {
                pk.key = sysPolish.goods3;
                pk.val = sysPolish.goodsnum3;
            }
            else if (grade == 7)
            {
                pk.key = sysPolish.goods4;
                pk.val = sysPolish.goodsnum4;
            }
            else if (grade == 8)
            {
                pk.key = sysPolish.goods5;
                pk.val = sysPolish.goodsnum5;
            }
            else if (grade == 9)
            {
                pk.key = sysPolish.goods6;
                pk.val = sysPolish.goodsnum6;
            }
            else
            {
                pk.key = sysPolish.goods7;
                pk.val = sysPolish.goodsnum7;
            }
            return pk;
        }
    }
}
