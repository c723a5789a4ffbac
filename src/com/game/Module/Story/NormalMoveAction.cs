/*
 * Moves a story display along a path governed by gravity, friction, initial speed and time,
 * handing the work to GameUtils.MoveNormal along with this action. Speeds can be fixed in the
 * node, or derived from the end speed of another NormalMoveAction that StoryMode finds by id. That
 * other move's curVx and curVy are set only in its MoveEnd. MoveEnd stores the end speed and calls
 * Finish, which lets CanInterrupt release the story.
 */
using System;
using com.game.utils;
using Assets.Scripts.com.game.utils;
using Assets.Scripts.com.game.utils.Tile;
using com.u3d.bases.display;
using com.game.module.test;
using com.u3d.bases.display.character;
using com.game.vo;
using com.game.manager;
using com.game.data;
using com.net;

namespace Com.Game.Module.Story
{
    public class NormalMoveAction : BaseAction
    {
        private String createId;
        public String selfId;
        private float g;
        private float f;
        private float vx;
        private float vy;
        private float t;
        private String target;
        private String angle;
        private float addSpeed;
        private bool checkGround;
        public BaseDisplay display;
        /// <summary>
        /// The speed at the end of this move, set by MoveEnd and read by later moves that target
        /// this one.
        /// </summary>
        public float curVx;
        public float curVy;
        private float[] data;

        public NormalMoveAction()
        { }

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
            createId = GetString(node.GetNode("a1>0"));
            selfId = GetString(node.GetNode("a2>0"));
            g = Convert.ToSingle(GetString(node.GetNode("a5>0")));
            t = Convert.ToSingle(GetString(node.GetNode("a7>0")));
            f = Convert.ToSingle(GetString(node.GetNode("a6>0")));
            checkGround = Convert.ToBoolean(GetString(node.GetNode("a11>0")));
            // Speeds from the node are divided by 1000, so an a3 of 2500 gives vx 2.5; addSpeed
            // uses the same scale, while g, f and t are left unscaled.
            vx = Convert.ToSingle(GetString(node.GetNode("a3>0"))) / 1000.0f;
            vy = Convert.ToSingle(GetString(node.GetNode("a4>0"))) / 1000.0f;
            addSpeed = Convert.ToSingle(GetString(node.GetNode("a8>0"))) / 1000.0f;
            target = GetString(node.GetNode("a10>0")); 
            angle = GetString(node.GetNode("a9>0"));
            // Optional extra floats come from a comma-separated a12 and are passed to MoveNormal
            // as they are; without a12, data stays null.
            String dataString = GetString(node.GetNode("a12>0"));
            if (!String.IsNullOrEmpty(dataString))
            {
                String[] dataStrings = StringUtils.GetValueListFromString(dataString, ',');
                data = new float[dataStrings.Length];
                for (int i = 0; i < dataStrings.Length; i++)
                {
                    data[i] = float.Parse(dataStrings[i]);
                }
            }
        }

        NormalMoveAction GetTarget(String target)
        {
            return Singleton<StoryMode>.Instance.GetNormalMoveAction(target);
        }

        public override void Run()
        {
            this.display = GetDisplay(createId);
            if (display != null)
            {
                if (!String.IsNullOrEmpty(target))
                {
                    NormalMoveAction targetAction = GetTarget(target);
                    // len is the size of the target's end speed; for example, (3,4) gives 5.
                    float len = UnityEngine.Vector2.Distance(new UnityEngine.Vector2(targetAction.curVx, targetAction.curVy), UnityEngine.Vector2.zero);
                    // With no angle, each axis grows by addSpeed times the ratio of that axis to
                    // the other, keeping its sign. For (3,4) and an addSpeed of 1, vx becomes 3.75
                    // and vy about 5.33.
                    if (String.IsNullOrEmpty(angle))
                    {
                        float tmp = 0.0f;
                        // A zero vertical speed avoids dividing by zero and adds the whole
                        // addSpeed to vx.
                        if (targetAction.curVy != 0)
                        {
                            tmp = System.Math.Abs(targetAction.curVx / targetAction.curVy * addSpeed);
                            if (targetAction.curVx < 0) tmp = -tmp;
                            vx = targetAction.curVx + tmp;
                        }
                        else
                        {
                            vx = targetAction.curVx + addSpeed;
                        }

                        if (targetAction.curVx != 0)
                        {
                            tmp = System.Math.Abs(targetAction.curVy / targetAction.curVx * addSpeed);
                            if (targetAction.curVy < 0) tmp = -tmp;
                            vy = targetAction.curVy + tmp;
                        }
                        else
                        {
                            vy = targetAction.curVy + addSpeed;
                        }
                    }
                    else 
                    {
                        // With an angle in degrees, the target's speed plus addSpeed is aimed
                        // along that angle; for len 5 and 60 degrees, vx is 2.5 and vy is about
                        // 4.33.
                        len += addSpeed;
                        int angleVal = Convert.ToInt32(angle);
                        // Odd multiples of 90 set vx to exactly zero and multiples of 180 set vy
                        // to zero, instead of the tiny nonzero values Math.Cos and Math.Sin give
                        // at those angles.
                        if (angleVal % 180 != 0 && angleVal % 90 == 0)
                        {
                            vx = 0;
                        }
                        else
                        {
                            vx = (float)(len * System.Math.Cos(angleVal * System.Math.PI / 180));
                        }
                        if (angleVal % 180 == 0)
                        {
                            vy = 0;
                        }
                        else
                        {
                            vy = (float)(len * System.Math.Sin(angleVal * System.Math.PI / 180));
                        }
                    }
                }
                // Facing changes only when there is horizontal speed: positive vx gives code 2 and
                // negative vx gives code 4, while zero keeps the current facing.
                if (vx != 0)
                {
                    display.ChangeDirect(vx > 0f ? 2 : 4);
                }
                GameUtils.MoveNormal(g, f, vx, vy, t, display, this, checkGround, data);
            }
        }

        /// <summary>
        /// The end speed is stored before Finish, so curVx and curVy are already set when
        /// CanInterrupt turns true.
        /// </summary>
        public void MoveEnd(float curVx, float curVy)
        {
            this.curVx = curVx;
            this.curVy = curVy;
            Finish();
        }
    }
}
