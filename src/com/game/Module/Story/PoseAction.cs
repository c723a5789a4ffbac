/*
 * Plays a named pose action, either on a scene trap chosen by its resource id or, for any other
 * resource type, through SpellAction's actor lookup.
 */
using System;
using com.game;
using com.game.module.test;
using com.game.vo;
using UnityEngine;
using com.game.data;
using com.game.manager;
using com.u3d.bases.display.character;

namespace Com.Game.Module.Story
{
    public class PoseAction : SpellAction
    {
        //特殊角色的资源类型为trap时，直接执行action
        private string resType;

        //资源Id
        private int resId;

        public PoseAction() { }

        public override void ParseNode(XMLNode node)
        {
            base.ParseNode(node);
            resType = GetString(node.GetNode("a3>0"));
            resId = Convert.ToInt32(GetString(node.GetNode("a4>0")));
        }

        public override void Run()
        {
            if(resType == "trap"){
                // Only the first trap whose system id equals resId plays the action and starts the
                // finish timing; if no trap matches, this branch does not finish the step.
                foreach(TrapDisplay trap in AppMap.Instance.trapList)
                {
                    if(trap.TrapVo.SysTrapVo.id == resId)
                    {
                        trap.PlayActionNoCheck(action);
                        if (delay > 0)
                        {
                            // Finishes after delay seconds, or at once when delay is not positive,
                            // in the same way SpellAction does.
                            vp_Timer.In(delay, Finish, 1, 0);
                        }
                        else
                        {
                            Finish();
                        }
                        break;
                    }
                }
            }
            else{
                base.Run();
            }
        }
    }
}
