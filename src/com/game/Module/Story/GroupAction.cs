/*
 * Runs a list of child story actions together as one step; StoryMode parses the list from the
 * node's action children. Run, Update and AfterPlayed pass through to every child that is still
 * active. The group counts as done only when each child has become interruptible. Children are
 * retired as they finish, and Clear clears both the active and the retired ones.
 */
using System.Collections.Generic;
using com.game.module.test;
using com.game.vo;
using UnityEngine;

namespace Com.Game.Module.Story
{
    /// <summary>
    /// 对动作组进行操作
    /// </summary>
    public class GroupAction : BaseAction
    {
        protected List<BaseAction> actionList = new List<BaseAction>();
        protected List<BaseAction> delList = new List<BaseAction>();

        public GroupAction() { }

        /// <summary>
        /// Reading this property has side effects: each interruptible child gets AfterPlayed and
        /// moves from actionList to delList. Walking the list backwards keeps the indices valid
        /// while items are removed.
        /// </summary>
        public override bool CanInterrupt
        {
            get
            {
                BaseAction action;
                for (int i = actionList.Count - 1; i >= 0; i--)
                {
                    action = actionList[i];
                    if (action.CanInterrupt)
                    {
                        action.AfterPlayed();
                        actionList.Remove(action);
                        delList.Add(action);
                    }
                }
                // An empty group counts as interruptible at once.
                return actionList.Count == 0;
            }
        }

        public override void ParseNode(XMLNode node)
        {
            actionList = Singleton<StoryMode>.Instance.GetActionListByXmlNode(node, "action");
        }

        public override void Run()
        {
            for (int i = 0, len = actionList.Count; i < len; i++)
            {
                actionList[i].Run();
            }
        }

        public override void Clear()
        {
            for (int i = 0, len = actionList.Count; i < len; i++)
            {
                actionList[i].Clear();
            }
            // Retired children are kept in delList, so Clear still reaches them after CanInterrupt
            // has taken them out of actionList.
            actionList.Clear();
            for (int i = 0, len = delList.Count; i < len; i++)
            {
                delList[i].Clear();
            }
            delList.Clear();
        }

        public override void Update()
        {
            for (int i = 0, len = actionList.Count; i < len; i++)
            {
                actionList[i].Update();
            }
        }

        /// <summary>
        /// Only children still in actionList get AfterPlayed here; retired ones already received it
        /// when CanInterrupt removed them.
        /// </summary>
        public override void AfterPlayed()
        {
            for (int i = 0, len = actionList.Count; i < len; i++)
            {
                actionList[i].AfterPlayed();
            }
        }
    }
}
