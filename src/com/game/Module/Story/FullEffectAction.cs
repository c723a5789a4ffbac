/*
 * Reads an effect id and a duration from the action's xml node, then Run creates the UI effect
 * and, for a positive duration, schedules its removal through vp_Timer. The story may go on once
 * the effect has been created (CreatedCallback sets finished) or whenever block is set, so the
 * removal can come after later actions have started.
 */
using UnityEngine;
using com.game.module.effect;
using com.game.utils;

namespace Com.Game.Module.Story
{
    /// <summary>
    /// Plays a full-screen (UI) effect a1 at the screen centre and removes it after a2 seconds;
    /// a2 of 0 or less keeps it.
    /// </summary>
    public class FullEffectAction : BaseAction
    {
        private string effectId;
        private float time;

        public FullEffectAction()
        {
        }

        public override bool CanInterrupt
        {
            get
            {
                return finished || block;
            }
        }

        public override void ParseNode(XMLNode node)
        {
            base.ParseNode(node);
            effectId = GetString(node.GetNode("a1>0"));
            time = System.Convert.ToSingle(GetString(node.GetNode("a2>0")));
        }

        public override void Run()
        {
            EffectMgr.Instance.CreateUIEffect(effectId, Vector3.zero, null, true, CreatedCallback);
            if (time > 0)
            {
                vp_Timer.In(time, Remove, 1);
            }
        }

        private void CreatedCallback(GameObject effectObj)
        {
            // The action counts as done as soon as the effect exists, not when it is removed.
            finished = true;
        }

        private void Remove()
        {
            EffectMgr.Instance.RemoveEffect(UrlUtils.GetUIEffectUrl(effectId), true);
        }
    }
}
