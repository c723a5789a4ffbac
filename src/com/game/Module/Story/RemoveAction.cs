/*
 * Removes a display spawned by a create action, either at once or after a delay, and also removes
 * that create action from StoryMode's global lookup.
 */
using System;
using com.game.module.test;
using com.u3d.bases.display.character;

namespace Com.Game.Module.Story
{
    /// <summary>
    /// 移除
    /// </summary>
    public class RemoveAction : BaseAction
    {
        private String createId;
        private float delayRemove;//延时移除
        public RemoveAction() { }

        public override void ParseNode(XMLNode node)
        {
            createId = GetString(node.GetNode("a1>0"));
            delayRemove = Convert.ToSingle(GetString(node.GetNode("a2>0")));
        }

        public override void Run()
        {
            CreateAction action = Singleton<StoryMode>.Instance.GetCreateAction(createId);
            if (action != null)
            {
                // The create action is looked up when Run executes, but it is removed only when
                // the timer fires; a delay of 0 or less removes it at once.
                if (delayRemove > 0)
                {
                    vp_Timer.In(delayRemove, delegate()
                    {
                        DoRemove(action);
                    });
                }
                else
                {
                    DoRemove(action);
                }
            }
        }

        private void DoRemove(CreateAction action)
        {
            action.Remove();
            // Both the immediate and the delayed path use this same order: first the display is
            // removed, then the global entry.
            Singleton<StoryMode>.Instance.ClearActionFromGlobal(action);
        }

    }
}
