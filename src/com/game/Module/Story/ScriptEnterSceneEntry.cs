/*
 * Narrows the inherited scene-entry equality so only scene-entering script entries can match.
 */
using UnityEngine;

namespace Com.Game.Module.Story
{
    public class ScriptEnterSceneEntry : ScriptBaseSceneEntry
    {
        public override bool Equals(object other)
        {
            if (base.Equals(other))
            {
                ScriptEnterSceneEntry entry = other as ScriptEnterSceneEntry;
                // The as cast gives null for other scene-entry types, so the result is false.
                if (entry != null)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
