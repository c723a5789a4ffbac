/*
 * Spawns a story scene effect at a parsed point and, when time is positive, removes it after that
 * many seconds. The action counts as finished once EffectMgr reports the effect created, so
 * CanInterrupt waits for creation, not for removal.
 */
using UnityEngine;
using com.game;
using com.game.module.effect;
using com.game.module.test;
using Assets.Scripts.com.game.utils;
using com.game.module.map;
using com.game.utils;
using com.game.vo;

namespace Com.Game.Module.Story
{
    public class EffectAction : BaseAction
    {
        protected string effectId;
        protected float startX;
        protected float startY;
        protected float startZ;
        protected float time;
        protected float targetX;
        protected float targetY;
        protected float targetZ;
        protected float delay;
        private byte layer;

        public EffectAction()
        {
        }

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
            effectId = GetString(node.GetNode("a1>0"));
            // The a2 point is scaled by 0.2 like other story coordinates; z stays 0 in Run.
            GameUtils.ParsePoint(out startX, out startY, GetString(node.GetNode("a2>0")));
            startX *= 0.2f;
            startY *= 0.2f;
            this.time = System.Convert.ToSingle(GetString(node.GetNode("a3>0")));
            // Convert.ToByte throws on a4 values outside 0 to 255.
            layer = System.Convert.ToByte(GetString(node.GetNode("a4>0")));
        }

        public override void Run()
        {
            Vector3 position = Vector3.zero;
            position.x = startX;
            position.y = startY;
            EffectMgr.Instance.CreateStorySceneEffect(effectId, position, null, CreatedCallback);
            // A time of zero or less leaves the effect in place.
            if (time > 0)
            {
                vp_Timer.In(time, Remove, 1);
            }
        }

        private void CreatedCallback(GameObject effectObj)
        {
            finished = true;
            // Moves the effect 3 units against the main camera's forward vector, that is toward
            // the camera.
            effectObj.transform.position = effectObj.transform.position - MyCamera.MainCameraForward * 3;
        }

        protected void Remove()
        {
            // Removal goes by the URL built from effectId, not by the created object.
            EffectMgr.Instance.RemoveEffect(UrlUtils.GetStorySceneEffectUrl(effectId), true);
        }
    }
}
