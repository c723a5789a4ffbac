/*
 * Shows a guarder character whose mirrored scale is applied one frame after its model loads.
 * LoadModelCallBack resets the root scale, lets the base load finish, then marks the display
 * loaded and parks the body far off. The next Update returns the body to the origin and calls
 * AdjustScale. AdjustScale does nothing before loading, so ChangeDirect before then only records
 * the direction. Quality handling depends on whether the guarder's master is the local player.
 */
namespace Assets.Scripts.com.u3d.bases.display.character
{
    using Assets.Scripts.com.game.manager;
    using Assets.Scripts.com.game.utils;
    using Assets.Scripts.com.game.vo;
    using global::com.game;
    using com.u3d.bases.display.character;
    using System;
    using UnityEngine;

    public class GuarderDisplay : SoulDisplay
    {
        private SkinnedMeshCombiner combiner;
        private bool isLoaded;
        private bool needUpdateScale;

        public GuarderDisplay()
        {
            base.dis = 1f;
        }

        public override void ChangeDirect(int direct)
        {
            if (this.direct != direct)
            {
                this.direct = direct;
                this.AdjustScale();
            }
        }

        protected override void LoadModelCallBack(GameObject go, Texture texture, string modUrl, string mappingUrl, bool repTexture)
        {
            if (!base.IsDetroyed)
            {
                // Neutral scale while the base callback runs; the real scale is set later by
                // AdjustScale.
                VectorUtils.SetScale(base.transform, (float) 1f, (float) 1f, (float) 1f);
            }
            base.LoadModelCallBack(go, texture, modUrl, mappingUrl, repTexture);
            if (this.body != null)
            {
                this.combiner = this.body.GetComponent<SkinnedMeshCombiner>();
                this.isLoaded = true;
                this.needUpdateScale = true;
                // Keeps the new body out of view until the next Update moves it back to the
                // origin.
                this.body.transform.localPosition = new Vector3(100000f, 0f, 0f);
                // The threshold on curQ is 9 for the player's own guarder and 2 otherwise; e.g.
                // curQ 5 leaves an own guarder alone but calls SetQuality with false for
                // another's.
                if (base.isSence && !(this.IsMyGuarder ? (((int) base.curQ) < 9) : (((int) base.curQ) < 2)))
                {
                    QualityMgr.SetQuality(this.body, false, 0);
                }
            }
        }

        public override void Update(float deltaTime)
        {
            base.Update(deltaTime);
            if (this.needUpdateScale)
            {
                this.needUpdateScale = false;
                this.body.transform.localPosition = Vector3.zero;
                this.AdjustScale();
            }
        }

        protected override void AdjustScale()
        {
            if (this.isLoaded)
            {
                // Only direct 4 keeps x positive; with ScaleN 1.5 it gives (1.5, 1.5, 1.5), any
                // other direction (-1.5, 1.5, 1.5), mirroring the model.
                VectorUtils.SetScale(base.transform, (this.direct == 4) ? this.ScaleN : -this.ScaleN, this.ScaleN, this.ScaleN);
            }
        }

        public override int Layer
        {
            get
            {
                if (((GuarderVo) this.vo).IsMeGuarder)
                {
                    return 2;
                }
                return base.Layer;
            }
        }

        public override void AddToUINode(Transform parent, Vector3 localPos, float scale = 200f, int angle = 0x7d, int layer = -1, SpinWithMouse spin = null, int XRotation = 0, int ZRotation = 0, UIWidget widdget = null)
        {
            base.AddToUINode(parent, localPos, scale, angle, layer, spin, XRotation, ZRotation, widdget);
        }

        private bool IsMyGuarder
        {
            get
            {
                return ((this.master != null) && (this.master == AppMap.Instance.me));
            }
        }

        public override float ScaleN
        {
            get
            {
                return base._scaleN;
            }
        }

        protected override void UpdateQuality()
        {
            bool quality;
            // Runs only when QualityMgr reports a change from curQ; storing Q afterwards makes it
            // run once per change.
            if (base.isSence && !QualityMgr.Equals(base.curQ))
            {
                if ((this.body != null) && base.IsChangeShowState((this.IsMyGuarder ? Quality.HIGH : Quality.LOW), out quality))
                {
                    QualityMgr.SetQuality(this.body, quality, 0);
                }
                base.curQ = QualityMgr.Q;
            }
        }
    }
}
