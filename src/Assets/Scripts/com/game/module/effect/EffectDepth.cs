/*
 * Keeps the renderers under this object drawn just above or below an NGUI widget by copying the
 * render queue of the widget's draw call, plus a step, onto each child material. AddLayer or
 * AddIntLayer set the target, step and layer. Update then applies any pending layer change and
 * calls AdjustRQ, which rewrites materials only when the queue differs from the last one applied.
 */
using UnityEngine;

 
namespace Assets.Scripts.com.game.module.effect
{
    public class EffectDepth : MonoBehaviour
    {
        private UIWidget target;
        /// <summary>
        /// Starts at 0, so the first AdjustRQ with a real queue always writes the materials.
        /// </summary>
        private int oldRQ;
        private int layer;
        private bool layerChanged;
        private int layerStep = 1;
        private bool ignoreChlidren;
 
        void Update()
        {
            if (layerChanged)
            {
                layerChanged = false;
                if (ignoreChlidren) gameObject.layer = layer; else NGUITools.SetLayer(gameObject, layer);
            }
            AdjustRQ();
        }
 
        public void AddLayer( UIWidget target, string layer = "NGUI", bool on = true, int add = 1, bool fouce = false, bool ignoreChlidren = false)
        {
            int intLayer = LayerMask.NameToLayer(layer);
            this.ignoreChlidren = ignoreChlidren;
            AddIntLayer(target, intLayer, on, add, fouce);
        }
 
        public void AddIntLayer(UIWidget target , int layer = 0, bool on = true, int add = 1, bool fouce = false)
        {
            if (this.target != target)
            {
                this.target = target;
            }
            // Example: add 2 with on false gives -2, so materials get the widget's queue minus 2
            // and draw behind it.
            layerStep = on ? add : -1 * add;
            // fouce re-flags the layer even when it is unchanged.
            if (this.layer != layer || fouce)
            {
                this.layer = layer;
                layerChanged = true;
            }
        }
 
        public void AdjustRQ()
        {
            try
            {
                int rq;
                if (target == null || target.drawCall == null)
                {
                    rq = 3000;
                }
                else
                {
                    rq = target.drawCall.renderQueue;
                }
                // A new layerStep alone is not applied until the queue value itself changes.
                if (rq == oldRQ)
                {
                    return;
                }
                Renderer[] rendererlist = transform.GetComponentsInChildren<Renderer>(true);
                if (rendererlist == null)
                {
                    return;
                }
                for (int j = 0; j < rendererlist.Length; j++)
                {
                    if (rendererlist[j].material != null)
                    {
                        rendererlist[j].material.renderQueue = rq + layerStep;
                    }
                }
                oldRQ = rq;
            }
            catch (System.Exception)
            {
                throw;
            }
        }
    }
}
