/*
 * Adds a type check to the inherited task-entry equality for this task script entry.
 */
using UnityEngine;

namespace Com.Game.Module.Story
{
    public class ScriptReveiveTaskEntry : ScriptBaseTaskEntry
    {
        public override bool Equals(object other)
        {
            if (base.Equals(other))
            {
                ScriptReveiveTaskEntry entry = other as ScriptReveiveTaskEntry;
                // The as cast gives null for other task-entry types, so they never compare equal.
                if (entry != null)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
