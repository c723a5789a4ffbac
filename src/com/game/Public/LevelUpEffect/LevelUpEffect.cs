/*
 * Shows a level-up banner on the top UI layer. After opening, it writes the player's level into a
 * label, plays a sound and loads a UI effect placed at the "effect" child. A timer closes the view
 * 2 seconds after opening. 1.5 s after the effect loads, an alpha tween and two position tweens
 * play the fade and slide-out. Before the view closes, it resets the panel alpha, the child
 * positions and the tween components, so the next opening starts from the initial layout.
 */
using com.game.module.effect;
using com.game.module.test;
using com.game.sound;
using com.game.vo;
using UnityEngine;

namespace com.game.Public.LevelUpEffect
{
    public class LevelUpEffect : BaseView<LevelUpEffect>
    {
        public override bool IsCloseCantrol
        {
            get { return false; }
        }

        public override string url
        {
            get { return ConfigMgr.UIAssestsPath + "LevelUp/LevelUp.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopUILabyer; }
        }

        private TweenPosition left;
        private TweenPosition right;
        private TweenAlpha alpha;
        private UILabel level;

        private GameObject go;

		protected override void Init()
		{
		    level = this.FindInChild<UILabel>("left/level_2");
            go = FindChild("effect");

            left = this.FindInChild<TweenPosition>("left");
		    right = this.FindInChild<TweenPosition>("right");
		    // The alpha tween sits on the root object, while the slide tweens are on the left and
		    // right children.
		    this.alpha = this.gameObject.GetComponent<TweenAlpha>();
		}

        public override void OpenView()
        {
            base.OpenView();
        }

        protected override void HandleBeforeCloseView()
        {
            base.HandleBeforeCloseView();
	        // This undoes what the tweens changed: the panel goes back to full opacity, both
	        // children return to the origin, and the tweens are disabled so they don't keep
	        // running while hidden.
	        gameObject.GetComponent<UIPanel>().alpha = 1;
	        left.transform.localPosition = Vector3.zero;
	        right.transform.localPosition = Vector3.zero;
	        alpha.enabled = false;
	        right.enabled = false;
	        left.enabled = false;

        }

        protected override void HandleAfterOpenView()
		{
		    // Closing is timed from opening, not from the effect load, so a slow load shortens how
		    // long the effect stays on screen.
		    vp_Timer.In(2f, CloseView);
		    level.text = MeVo.instance.Level.ToString() + "级";
            SoundMgr.Instance.PlayUIAudio("3028");
            EffectMgr.Instance.CreateUIEffect("40804", Vector3.zero, null, true, (obj) =>
		    {
		        EffectControler controler = obj.GetComponent<EffectControler>();
		        if (controler != null)
		        {
		            // The controller is cleared before the object is activated and placed.
		            controler.Clear(true);
		        }
		        obj.SetActive(true);
		        obj.transform.position = go.transform.position;
                obj.transform.GetChild(0).transform.localScale = Vector3.one;
                MeshRenderer[] meshes = obj.transform.GetComponentsInChildren<MeshRenderer>();
                for (int i = 0; i < meshes.Length; i++)
                {
                    for (int j = 0; j < meshes[i].materials.Length; j++)
                    {
                        // 5000 is the top of Unity's render queue range, so these meshes draw
                        // after any material with a lower queue. Reading materials gives this
                        // renderer its own copies, so shared materials stay unchanged.
                        meshes[i].materials[j].renderQueue = 5000;
                    }
                }

                // Fade and slide-out start 1.5 s after the effect loads, before the 2 s close when it
                // loads within 0.5 s; a later one finds the view closed and reset, and is skipped.
                vp_Timer.In(1.5f, () =>
                {
                    if (!this.IsOpened)
                    {
                        return;
                    }
                    this.alpha.Begin();
                    this.right.Begin();
                    this.left.Begin();
                });
			    // Puts the effect and all of its children on the TopUI layer, so a camera that
			    // renders that layer shows them.
			    NGUITools.SetLayer(obj, LayerMask.NameToLayer("TopUI"));
		    });	    
        }

    }
}
