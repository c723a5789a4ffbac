/*
 * Extends ActionDisplay with only an empty AddScript hook.
 */
namespace com.u3d.bases.display
{
    using com.u3d.bases.display.character;
    using UnityEngine;

    public class GuardDisplay : ActionDisplay
    {
        protected void AddScript(GameObject go)
        {
        }
    }
}
