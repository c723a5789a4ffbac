/*
 * Registers with StoryMode that monsters of one id should be hidden, optionally sparing monsters
 * spawned by listed create actions. The exclude ids come from a comma-separated a2 string and are
 * turned into monster displays only when the step runs.
 */
using System;
using System.Collections.Generic;
using com.u3d.bases.display.character;
using com.game.module.test;

namespace Com.Game.Module.Story
{
    public class HideMonsterAction : BaseAction
    {
        private UInt32 monsterId;
        private String[] exclude;
        public HideMonsterAction() { }

        public override void ParseNode(XMLNode node)
        {
            monsterId = Convert.ToUInt32(GetString(node.GetNode("a1>0")));
            String excludeStr = GetString(node.GetNode("a2>0"));
            // An empty or missing a2 leaves exclude null, so Run passes a null list instead of an
            // empty one.
            if (!String.IsNullOrEmpty(excludeStr))
            {
                exclude = excludeStr.Split(',');
            }
        }

        public override void Run()
        {
            List<MonsterDisplay> excludeList = null;
            if (exclude != null)
            {
                excludeList = new List<MonsterDisplay>();

                foreach (String cId in exclude)
                {
                    // Ids with no create action, or whose display is not a MonsterDisplay, are
                    // skipped without error.
                    CreateAction action = Singleton<StoryMode>.Instance.GetCreateAction(cId);
                    if (action != null)
                    {
                        MonsterDisplay monster = action.display as MonsterDisplay;
                        if (monster != null)
                        {
                            excludeList.Add(monster);
                        }
                    }
                }
            }
            Singleton<StoryMode>.Instance.AddHideMonster(monsterId, excludeList);
        }

    }
}
