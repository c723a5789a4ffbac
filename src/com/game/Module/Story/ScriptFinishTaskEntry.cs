/*
 * Adds a type check to the inherited task-entry equality for task-finishing script entries.
 */
using UnityEngine;

namespace Com.Game.Module.Story
{
    public class ScriptFinishTaskEntry : ScriptBaseTaskEntry
    {
        public override bool Equals(object other)
        {
            if (base.Equals(other))
            {
                ScriptFinishTaskEntry entry = other as ScriptFinishTaskEntry;
                // Other task-entry types that pass the base check still return false.
                if (entry != null)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
