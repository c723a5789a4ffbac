/*
 * Plays a story movie effect at the effect camera's position. The story may go on once EffectMgr
 * reports that effect stopped, or at once when block is set.
 */
using UnityEngine;
using com.game.module.effect;
using com.game.module.test;
using com.game.utils;
using Com.Game.Public.EffectCameraManage;


namespace Com.Game.Module.Story
{
    public class MovieAction : BaseAction
    {
        private string key;

        public MovieAction()
        {
        }

        public override bool CanInterrupt
        {
            get
            {
                // Completion is polled from EffectMgr by key rather than tracked with the finished
                // flag.
                return block || EffectMgr.Instance.IsStoryMovieEffectStopped(this.key);
            }
        }

        public override void ParseNode(XMLNode node)
        {
            base.ParseNode(node);
            this.key = this.GetString(node.GetNode("key>0"));
        }

        public override void Run()
        {
            Vector3 pos = Singleton<EffectCameraMgr>.Instance.CameraPosition;
            EffectMgr.Instance.CreateStoryMovieEffect(key, pos, null);                    
        }
    }
}
