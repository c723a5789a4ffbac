/*
 * Start-stage script entry whose equality needs both the base stage comparison and this type.
 */
using UnityEngine;

namespace Com.Game.Module.Story
{
    public class ScriptStartStageEntry : ScriptBaseStageEntry
    {
        public override bool Equals(object other)
        {
            if (base.Equals(other))
            {
                ScriptStartStageEntry entry = other as ScriptStartStageEntry;
                // A base match with another stage-entry type falls through to false.
                if (entry != null)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
