/*
 * Adds a type check to the inherited stage-entry equality for end-stage script entries.
 */
using UnityEngine;

namespace Com.Game.Module.Story
{
    public class ScriptEndStageEntry : ScriptBaseStageEntry
    {
        public override bool Equals(object other)
        {
            if (base.Equals(other))
            {
                ScriptEndStageEntry entry = other as ScriptEndStageEntry;
                // A base match against a different entry type still returns false here.
                if (entry != null)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
