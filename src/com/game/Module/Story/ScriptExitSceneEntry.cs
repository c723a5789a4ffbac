/*
 * Narrows the inherited scene-entry equality so only scene-exiting script entries can match.
 */
using UnityEngine;

namespace Com.Game.Module.Story
{
    public class ScriptExitSceneEntry : ScriptBaseSceneEntry
    {
        public override bool Equals(object other)
        {
            if (base.Equals(other))
            {
                ScriptExitSceneEntry entry = other as ScriptExitSceneEntry;
                // A base match with another scene-entry type fails here and falls through to
                // false.
                if (entry != null)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
