/*
 * Moves a dropped item along an arc from a start point to a target and blocks pickup while it
 * flies. DropStartFly records the start and offset, sets cannotPick and starts the DropFlying
 * coroutine. That coroutine hides the foot shadow, steps the item each frame and ends once it
 * falls below its start height. It then clears cannotPick, shows the shadow again and, for levels
 * 4 to 6, attaches a looping effect.
 */
namespace com.u3d.bases.display.character
{
    using com.game;
    using com.game.module.effect;
    using com.game.module.test;
    using com.game.vo;
    using System;
    using System.Collections;
    using UnityEngine;

    public class DropDisplay : ActionDisplay
    {
        private Vector3 targetPos;
        private Vector3 startPos;
        public Vector3 from;
        public Vector3 to;
        private float _currentTime;
        private Vector3 _distance;
        public bool cannotPick;
        public bool cannotAutoPick;
        private Quaternion _startAngle;
        private float _flyTime = 1f;
        private float _totalAngle = 180f;
        private float _startYSpeed = 11f;
        private EffectControler _dropThingEffect;

        protected void AddScript(GameObject go)
        {
        }

        public void DropStartFly(Vector3 fromPos, Vector3 toPos)
        {
            this.targetPos = toPos;
            this.startPos = fromPos;
            this._distance = toPos - fromPos;
            this.cannotPick = true;
            base.gameObject.transform.position = fromPos;
            this._currentTime = 0f;
            CoroutineManager.StartCoroutine(this.DropFlying(), true);
        }

        public void AddEffect()
        {
            string str = string.Empty;
            if (this.vo.Level == 4)
            {
                str = "10009";
            }
            else if (this.vo.Level == 5)
            {
                str = "10010";
            }
            else if (this.vo.Level == 6)
            {
                str = "10011";
            }
            // Other levels get no effect.
            if (str != string.Empty)
            {
                EffectMgr.Instance.CreateMainEffect(str, base.gameObject.transform.position, true, null, true, 0f, 0f, delegate (GameObject go) {
                    if (go)
                    {
                        // If the drop has been destroyed by the time the callback runs, the effect
                        // is destroyed instead of attached.
                        if (this.IsDetroyed)
                        {
                            UnityEngine.Object.Destroy(go);
                        }
                        else
                        {
                            EffectControler component = go.GetComponent<EffectControler>();
                            go.transform.parent = base.gameObject.transform;
                            go.transform.localPosition = new Vector3(0f, 0.2f, 0f);
                            component.SetLoop(true);
                        }
                    }
                }, false, true, global::Priority.sceneEff);
            }
        }

        private IEnumerator DropFlying()
        {
            this.SetFootShowdowVisible(false);
            float tempTime = Time.time;
            // Clearing cannotPick from outside also stops the flight.
            while (this.cannotPick)
            {
                if (base.gameObject == null)
                {
                    break;
                }
                this._currentTime = Time.time - tempTime;
                // The item starts at startPos.y, so this fires only after it has risen and come
                // back down.
                if (base.gameObject.transform.position.y < this.startPos.y)
                {
                    this.cannotPick = false;
                    break;
                }
                // Horizontal position is linear in time and reaches toPos at t = _flyTime; y is
                // replaced by the current height below.
                Vector3 pos = this.startPos + (this._distance * this._currentTime) / this._flyTime;
                pos.y = base.gameObject.transform.position.y;
                // Vertical speed falls linearly from 11 to -11 over one second, so the item peaks
                // about 2.75 units up at t = 0.5 and lands near t = 1.
                pos.y += (this._startYSpeed - (((this._startYSpeed * this._currentTime) / this._flyTime) * 2f)) * Time.deltaTime;
                if (pos.y < this.startPos.y)
                {
                    // Pinning just below start height makes the check above end the loop on the
                    // next frame.
                    pos.y = this.startPos.y - 0.01f;
                }
                base.gameObject.transform.position = pos;
                yield return 0;
            }
            if (base.gameObject != null)
            {
                this.SetFootShowdowVisible(true);
                this.AddEffect();
            }
        }

        protected override void AddFootShadow()
        {
            // Skill drops get no foot shadow.
            if (((DropVo) this.vo).dropItemType != DropItemType.Skill)
            {
                base.AddFootShadow();
            }
        }

        public override int Layer
        {
            get
            {
                return 4;
            }
        }

        protected override void UpdateAlpha()
        {
        }
    }
}
