/*
 * Starts monster spawning in the current dungeon copy as a story step, and never makes the story
 * sequence wait for it.
 */
using System;
using com.game.module.test;
using com.u3d.bases.display.character;
using Com.Game.Module.Copy;

namespace Com.Game.Module.Story
{
    /// <summary>
    /// 副本当前波怪物已清除，触发独立出生点出怪，非自动战斗可叠加，自动战斗需第一个Action中调用
    /// </summary>
    public class BornMonsterAction : BaseAction
    {
        private Boolean MonsterCreated = true;

        public BornMonsterAction() { }

        public override bool CanInterrupt
        {
            get
            {
                // MonsterCreated starts true and nothing in this class changes it, so this
                // property returns true whatever block holds.
                return block || MonsterCreated;
            }
        }

        public override void ParseNode(XMLNode node)
        {
            base.ParseNode(node);
        }

        public override void Run()
        { 
          Singleton<CopyMode>.Instance.StartCopyMonsterBorn();
        }

        /// <summary>
        /// Update is left empty, so after Run this step does no work each frame.
        /// </summary>
        public override void Update()
        { }
    }
}
