/*
 * Variant of EffectAction that reads the effect key, timing and offsets from named nodes instead
 * of a1 to a4, then runs exactly as the base effect does.
 */
using Assets.Scripts.com.game.utils;
using com.game.module.effect;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using com.u3d.bases.display.character;
using UnityEngine;

namespace Com.Game.Module.Story
{
    using com.game.module.test;
    using System;

    public class EffectOnAction : EffectAction
    {
        //targetId 攻击目标，NPC id，忽略
        private string targetId;//targetId
        private float offsetx;
        private float offsety;
        private float offsetz;
        public EffectOnAction()
        {
        }

        public override void ParseNode(XMLNode node)
        {
            // base.ParseNode is not called, so block stays false and the start point stays at the
            // origin.
            effectId = this.GetString(node.GetNode("key>0"));
            targetId = GetString(node.GetNode("targetId>0"));
            // time is divided by 30, so 60 becomes 2 seconds, which the base Run uses as the
            // removal delay.
            time = (Convert.ToSingle(GetString(node.GetNode("time>0"))) / 30.0f);
            delay = Convert.ToSingle(GetString(node.GetNode("delay>0")));
            offsetx = Convert.ToSingle(GetString(node.GetNode("offsetx>0")));
            offsety = Convert.ToSingle(GetString(node.GetNode("offsety>0")));
            offsetz = Convert.ToSingle(GetString(node.GetNode("offsetz>0")));
        }

        public override void Run()
        {
            base.Run();
        }
    }
}
