/*
 * Waits a set number of seconds of scene time as a story step.
 */
using System;
using com.game.module.test;
using com.game.vo;
using UnityEngine;

namespace Com.Game.Module.Story
{
    /// <summary>
    /// 等待指定时间
    /// </summary>
    public class SleepAction : BaseAction
    {
        private float value;
        private float createTime;

        public SleepAction() { }

        public override bool CanInterrupt
        {
            get
            {
                // Time is measured with Time.time from the moment Run is called, so time scaling
                // and pausing affect it; a value of 0 lets the story move on at once.
                return block || Time.time - createTime >= value;
            }
        }

        public override void ParseNode(XMLNode node)
        {
            base.ParseNode(node);
            value = Convert.ToSingle(GetString(node.GetNode("a1>0")));
        }

        public override void Run()
        {
            createTime = Time.time;
        }
    }
}
