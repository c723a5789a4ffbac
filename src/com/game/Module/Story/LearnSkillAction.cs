/*
 * Teaches the player a skill chosen by job and moves it into a skill slot, then holds the story
 * until the skill shows as learned. The skill id comes from a comma-separated list indexed by job.
 * Run repeats after three seconds for as long as the step is still waiting.
 */
using System;
using com.game;
using com.game.module.test;
using com.u3d.bases.display.character;
using com.game.vo;
using UnityEngine;
using System.Collections.Generic;

namespace Com.Game.Module.Story
{
    /// <summary>
    /// 学习技能
    /// </summary>
    public class LearnSkillAction : BaseAction
    {
        private UInt32 skillId;
        private byte pos;
        private float time;
        public LearnSkillAction() { }

        public override bool CanInterrupt
        {
            get
            {
                List<UInt32> list = AppMap.Instance.me.LearnedSkills;
                foreach (UInt32 log in list)
                {
                    // Learned ids of 100000 or more are divided by 10 before comparing, so 1234567
                    // becomes 123456; smaller ids are compared as they are.
                    UInt32 skillGroup = log < 100000 ? log : log / 10;
                    if (skillId == skillGroup)
                    {
                        return true;
                    }
                }
                // Reading this property after the deadline calls Run again, which learns the skill
                // again and moves the deadline three seconds ahead.
                if (Time.realtimeSinceStartup > time)
                {
                    Run();
                }
                return block;
            }
        }

        public override void ParseNode(XMLNode node)
        {
            base.ParseNode(node);
            pos = Convert.ToByte(GetString(node.GetNode("a2>0")));
            String[] skillGroup = GetString(node.GetNode("a1>0")).Split(',');
            // The player must exist at parse time, because the job is read here. Jobs count from
            // 1: job 2 with the list "11,22,33" picks 22, and a job of 0 or one beyond the list's
            // length uses the first entry.
            int job = AppMap.Instance.me.GetJob();

            if (skillGroup.Length >= job && job > 0)
            {
                skillId = uint.Parse(skillGroup[job-1]);
            }
            else
            {
                skillId = uint.Parse(skillGroup[0]);
            }
        }

        public override void Run()
        {
            Singleton<RoleSkillViewControl>.Instance.LearnSkill(skillId,0);
            // Slot 2 is passed directly to MoveSkillPos.
            Singleton<RoleSkillViewControl>.Instance.MoveSkillPos(skillId,2);
            time = Time.realtimeSinceStartup + 3; 
        }
    }
}
