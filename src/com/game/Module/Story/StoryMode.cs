using System.Collections.Generic;
using com.game;
using com.game.module.test;
using com.u3d.bases.display.character;

namespace Com.Game.Module.Story
{
    /// <summary>
    /// 剧情数据. The actions of the running story by the ids the script gives them (a create
    /// step's id, a move step's id), the special roles a story plays with (the couple of a
    /// wedding), the monsters the story hides, and the story state other modules read.
    /// </summary>
    public class StoryMode : BaseMode<StoryMode>
    {
        /// <summary>
        /// Raised when the story must stop at once (the player leaves the dungeon or the map).
        /// </summary>
        public readonly int FORCE_STOP_STORY = 1;

        /// <summary>
        /// The player may move and fight while the story runs.
        /// </summary>
        public bool StoryCanOperate;

        /// <summary>
        /// A story script is being loaded.
        /// </summary>
        public bool IsLoadingStory;

        /// <summary>
        /// The first-entry introduction is showing.
        /// </summary>
        public bool IsShowingIntroduce;

        private Dictionary<string, CreateAction> createActions = new Dictionary<string, CreateAction>();
        private Dictionary<string, NormalMoveAction> moveActions = new Dictionary<string, NormalMoveAction>();
        private Dictionary<string, ulong> specialRoles = new Dictionary<string, ulong>();
        private Dictionary<uint, List<MonsterDisplay>> hideMonsters = new Dictionary<uint, List<MonsterDisplay>>();

        /// <summary>
        /// The text of a script value node such as a1&gt;0; null when the node is missing.
        /// </summary>
        public static string GetString(XMLNode node)
        {
            return node != null ? node.GetValue("_text") : null;
        }

        /// <summary>
        /// Builds the actions of every child element named name (its type attribute picks the
        /// action) and records the ones other steps refer to by id.
        /// </summary>
        public List<BaseAction> GetActionListByXmlNode(XMLNode node, string name)
        {
            List<BaseAction> list = new List<BaseAction>();
            XMLNodeList nodes = node.GetNodeList(name);
            if (nodes == null)
            {
                return list;
            }
            foreach (XMLNode child in nodes)
            {
                BaseAction action = StoryFactory.GetAction(child.GetValue("@type"));
                if (action == null)
                {
                    continue;
                }
                action.ParseNode(child);
                AddActionToGlobal(action);
                list.Add(action);
            }
            return list;
        }

        private void AddActionToGlobal(BaseAction action)
        {
            CreateAction create = action as CreateAction;
            if (create != null && create.CreateId != null && !createActions.ContainsKey(create.CreateId))
            {
                createActions.Add(create.CreateId, create);
            }
            NormalMoveAction move = action as NormalMoveAction;
            if (move != null && move.selfId != null)
            {
                moveActions[move.selfId] = move;
            }
        }

        public void ClearActionFromGlobal(BaseAction action)
        {
            CreateAction create = action as CreateAction;
            if (create != null && create.CreateId != null && createActions.ContainsKey(create.CreateId) && createActions[create.CreateId] == create)
            {
                createActions.Remove(create.CreateId);
            }
            NormalMoveAction move = action as NormalMoveAction;
            if (move != null && move.selfId != null && moveActions.ContainsKey(move.selfId) && moveActions[move.selfId] == move)
            {
                moveActions.Remove(move.selfId);
            }
        }

        public CreateAction GetCreateAction(string createId)
        {
            CreateAction action;
            return createId != null && createActions.TryGetValue(createId, out action) ? action : null;
        }

        public NormalMoveAction GetNormalMoveAction(string selfId)
        {
            NormalMoveAction action;
            return selfId != null && moveActions.TryGetValue(selfId, out action) ? action : null;
        }

        /// <summary>
        /// A role of the scene the story names by a letter (the wedding's "A" and "B").
        /// </summary>
        public void SetSpecialRole(string id, ulong roleId)
        {
            specialRoles[id] = roleId;
        }

        /// <summary>
        /// The role id set for id; 0 when none is.
        /// </summary>
        public ulong GetSpecialRole(string id)
        {
            ulong roleId;
            return id != null && specialRoles.TryGetValue(id, out roleId) ? roleId : 0;
        }

        /// <summary>
        /// Hides the monsters of monsterId now on the map and those added later, except the
        /// displays in excludeList.
        /// </summary>
        public void AddHideMonster(uint monsterId, List<MonsterDisplay> excludeList)
        {
            hideMonsters[monsterId] = excludeList;
            foreach (MonsterDisplay display in AppMap.Instance.monsterList)
            {
                if (display.MonsterVo.monsterId == monsterId && (excludeList == null || !excludeList.Contains(display)))
                {
                    display.SetVisible(false);
                }
            }
        }

        public bool IsStoryHideMonster(uint monsterId)
        {
            return hideMonsters.ContainsKey(monsterId);
        }

        /// <summary>
        /// Forgets the ended story's actions, roles and hidden monsters.
        /// </summary>
        public void ClearStory()
        {
            createActions.Clear();
            moveActions.Clear();
            specialRoles.Clear();
            hideMonsters.Clear();
            StoryCanOperate = false;
        }
    }
}
