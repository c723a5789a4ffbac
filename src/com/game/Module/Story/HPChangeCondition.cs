/*
 * Builds story conditions from XML and tests HP thresholds. ConditionFactory.GetCondition reads a
 * node's type, creates a SceneCondition or HPChangeCondition and parses it. HPChangeCondition
 * keeps a target kind, an optional id, a threshold and a comparator. IsMatch first filters an
 * incoming ScriptHpChangeEntry by kind and id. IsReachCondition then fetches the live HP of a
 * monster, the local role or a named player and compares it with the threshold.
 */
using System;
using com.game.vo;
using com.game.module.test;
using com.game.module.map;
using com.u3d.bases.display.character;
using com.game;



namespace Com.Game.Module.Story
{
    public class HPChangeCondition : BaseCondition
    {

        private String roleType;
        private String roleId;
        private ulong value;
        private String comparator;

        public HPChangeCondition()
            : base()
        {
        }

        protected override void Init()
        {
            type = HP_CHANGE;
        }

        public override void Parse(XMLNode node)
        {
            base.Parse(node);

            roleType = node.GetValue("@roleType");
            comparator = node.GetValue("@comparator");
            value = Convert.ToUInt64(node.GetValue("@value"));
            roleId = node.GetValue("@roleId"); // 脚本配置，配置则监听角色id
            // An empty id is folded to null so that it equals an entry whose Id is "-1" in
            // IsMatch, and so that IsReachCondition reads the local role's HP.
            if (String.IsNullOrEmpty(roleId))
            {
                roleId = null;
            }
        }

        public override bool IsMatch(ScriptBaseEntry entry)
        {
            if (entry is ScriptHpChangeEntry)
            {
                ScriptHpChangeEntry changeEntry = entry as ScriptHpChangeEntry;
                // Normalize the event: an empty RoleType counts as "role" and an Id of "-1" as no
                // id. Example: an event with RoleType "" and Id "-1" matches a condition with
                // roleType "role" and no roleId.
                String roleType = changeEntry.RoleType == String.Empty ? "role" : changeEntry.RoleType;
                String roleId = changeEntry.Id == "-1" ? null : changeEntry.Id;
                if (this.roleType == roleType && this.roleId == roleId)
                {
                    return IsReachCondition();
                }
                return false;
            }
            else
            {
                // Any other entry type skips the kind and id filter and only tests the current HP.
                return IsReachCondition();
            }
        }

        private bool IsReachCondition()
        {
            // Stays 0 when roleType is neither "monster" nor "role", so the comparison then runs
            // against 0.
            ulong curValue = 0;
            if (roleType == "monster")
            {
                // A monster is found by the config id parsed from roleId; if none is present, the
                // condition fails.
                MonsterVo monster = Singleton<MonsterMgr>.Instance.GetMonsterWithConfigId(Convert.ToUInt32(roleId));
                if (monster == null)
                {
                    return false;
                }
                else
                {
                    curValue = monster.CurHp;
                }
            }
            else if (roleType == "role")
            {
                if (String.IsNullOrEmpty(roleId))
                {
                    if (AppMap.Instance.me == null)
                    {
                        return false;
                    }
                    curValue = AppMap.Instance.me.CurHp;
                }
                else
                {
                    RoleDisplay player = AppMap.Instance.GetPlayer(roleId);
                    if (player == null)
                    {
                        return false;
                    }
                    else
                    {
                        curValue = player.CurHp;
                    }
                }
            }

            // Example: comparator "<" with value 500 and current HP 300 gives true; HP 500 gives
            // false, while "<=" would give true.
            if (">" == comparator)
            {
                return curValue > value;
            }
            else if ("<" == comparator)
            {
                return curValue < value;
            }
            else if (">=" == comparator)
            {
                return curValue >= value;
            }
            else if ("<=" == comparator)
            {
                return curValue <= value;
            }
            else if ("=" == comparator)
            {
                return curValue == value;
            }

            return false;
        }
    }


    public class ConditionFactory
    {

        /// <summary>
        /// Returns null for any type other than SCENE or HP_CHANGE; only a created condition is
        /// parsed.
        /// </summary>
        public static BaseCondition GetCondition(XMLNode node)
        {
            String type = node.GetValue("@type");
            BaseCondition condition = null;
            switch (type)
            {
                case BaseCondition.SCENE:
                    condition = new SceneCondition();
                    break;

                case BaseCondition.HP_CHANGE:
                    condition = new HPChangeCondition();
                    break;
            }

            if (condition != null)
            {
                condition.Parse(node);
            }

            return condition;
        }
    }
}
