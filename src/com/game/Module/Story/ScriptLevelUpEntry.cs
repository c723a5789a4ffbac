/*
 * Level-up script entry whose equality needs both the base entry comparison and a matching type.
 */
using UnityEngine;

namespace Com.Game.Module.Story
{
    public class ScriptLevelUpEntry : ScriptBaseEntry
    {
        public override bool Equals(object other)
        {
            if (base.Equals(other))
            {
                ScriptLevelUpEntry entry = other as ScriptLevelUpEntry;
                // Any object that passes the base check but is not a level-up entry gives false.
                if (entry != null)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
