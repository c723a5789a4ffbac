/*
 * Shows a movable on-screen joystick. Init finds the "range" touch area and the joystick button,
 * saves the joystick parent's resting local position, and sends the range area's press and drag to
 * the NGUIJoystick. Pressing inside the range moves the joystick to the touch point and highlights
 * it. Releasing returns it to the saved position. The parameterless OpenView override is empty, so
 * callers open the view through the overload that takes a parent and a position;
 * HandleAfterOpenView applies both once the base open has run.
 */
using System.Security.Cryptography;
using com.game.manager;
using com.game.module.effect;
using com.game.utils;
using UnityEngine;

using com.game.vo;
using com.game.consts;
using com.game;
using com.game.Public.Message;
using com.game.module.core;
using com.game.module.map;
using com.game.module.test;
using com.game.module.fight;
using com.game.data;
using Assets.Scripts.com.game.consts;


namespace Assets.Scripts.com.game.module.Joystick
{
    class JoystickView : BaseView<JoystickView>
    {
        public override string url
        {
            get { return @"UI/Joystick/Joystick.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        public override bool waiting
        {
            get { return false; }
        }

        private Button btnRange;
        private NGUIJoystick joystick;
        private Button btnJoystick; 
        private Vector3 lastPos;
        private Transform tfParent; 
        
        protected override void Init()
        { 
            btnRange = FindInChild<Button>("range");
            joystick = FindChild("joystick/button").AddMissingComponent<NGUIJoystick>();
            btnJoystick = FindInChild<Button>("joystick/button");
            tfParent = joystick.transform.parent;
            // The resting position is saved only once, here, and is where the joystick returns on
            // every release.
            lastPos = tfParent.localPosition;

            // Only the range area receives input; the joystick itself gets its press and drag
            // through these handlers, not from its own touches.
            btnRange.onPress = new UIWidgetContainer.BoolDelegate(onRangeClick);
            btnRange.onDrag = new UIWidgetContainer.VectorDelegate(onRangeDrag);
        }

        public override void Update()
        {
            if (AppMap.Instance.me == null)
                return;
            Vector2 pos = joystick.position;
        }

        public void SetRangeActive(bool value)
        {
            btnRange.SetActive(value);
        }

        private void onRangeClick(GameObject obj, bool state)
        {
            if (state && UICamera.currentTouch != null)
            {
                // The touch arrives in screen pixels. It is sent through the UI camera into world
                // space and then into this view's local space, so it can be used as the joystick
                // parent's localPosition.
                var mousePoint = new Vector3(UICamera.currentTouch.pos.x, UICamera.currentTouch.pos.y, 0);
                mousePoint = Singleton<MapControl>.Instance.MyCamera.UiCamera.ScreenToWorldPoint(mousePoint);
                mousePoint = gameObject.transform.InverseTransformPoint(mousePoint);
                tfParent.localPosition = mousePoint;

                // The joystick is moved first and pressed second, so the press starts from the
                // touch point.
                joystick.OnPress(true);
                btnJoystick.SetHighLightState(true);
            }
            else
            {
                // This runs on release, and also on a press when there is no current touch, so the
                // joystick always ends back at lastPos.
                joystick.OnPress(false);
                tfParent.localPosition = lastPos;
                btnJoystick.SetHighLightState(false);
            }
        }

        private void onRangeDrag(GameObject obj, Vector2 distance)
        {
            joystick.OnDrag(distance);
        }

        public override void OpenView()
        { 
        }

        /// <summary>
        /// The parent and position are stored in fields before base.OpenView runs, because
        /// HandleAfterOpenView reads them after the view is opened.
        /// </summary>
        public void OpenView(Transform parent, Vector3 pos)
        {
            this.parent = parent;
            this.pos = pos;

            base.OpenView();
        }

        Transform parent;
        Vector3 pos;
        protected override void HandleAfterOpenView()
        {
            // The view is reparented first and then positioned, so pos is read as a local position
            // under the new parent.
            gameObject.transform.parent = parent;
            gameObject.transform.localPosition = pos;
        }

    }
}
