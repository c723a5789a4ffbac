/*
 * Keeps the furnace level and exp. While a smelt is flagged, it works out the exp gained by
 * comparing each info reply with the stored values before overwriting them. Both update methods
 * notify listeners through DataUpdate, each with its own code.
 */
using Proto;
using com.game.module.test;
using com.game.manager;
using com.game.data;
using com.game.Public.Message;

namespace Com.Game.Module.Skill
{
    public class SkillDestoryModel : BaseMode<SkillDestoryModel>
    {
        public ushort level = 0;
        public uint exp = 0;
        public uint AddExp = 0;
        public bool IsUpLvl = false;
        public bool IsFurnace = false;

        public readonly int UPDATE_INFO = 1;
        public readonly int UPDATE_FURNACE = 2;

        public SkillDestoryModel()
        {

        }

        public void UpdateInfo(FurnaceInfoMsg_164_1 info)
        {
            if (IsFurnace)
            {
                IsUpLvl = info.level > level;
                if (IsUpLvl)
                {
                    var total = 0;
                    for (uint i = level; i < info.level; i++)
                    {
                        total += BaseDataMgr.instance.GetDataById<SysFurnaceGrow>(i).exp;
                    }
                    // Adds the exp of each level passed, takes away the exp already held and adds
                    // the new exp. For example, going from level 2 with 30 exp to level 4 with 10
                    // exp, with grow exp 100 and 150, gives 250 - 30 + 10 = 230.
                    AddExp = (uint)(total - exp + info.exp);
                }
                else
                {
                    AddExp = info.exp - exp;
                }
            }
            exp = info.exp;
            level = info.level;
            DataUpdate(UPDATE_INFO);
        }

        public void UpdateFurnaceSucc()
        {
            if (IsUpLvl)
            {
                MessageManager.Show(string.Format("熔炼成功,获得{0}熔炼值，熔炉升级", AddExp), MessageManager.ShowType.NORMAL);
            }
            else
            {
                MessageManager.Show(string.Format("熔炼成功,获得{0}熔炼值", AddExp), MessageManager.ShowType.NORMAL);
            }
            // Clearing the flags stops later info replies from counting as smelt gain.
            AddExp = 0;
            IsUpLvl = false;
            IsFurnace = false;
            DataUpdate(UPDATE_FURNACE);
        }
    }
}
