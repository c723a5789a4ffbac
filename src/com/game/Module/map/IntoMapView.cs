/*
 * Shows a three-second countdown before entering a map. OpenView(Action) stores the entry
 * callback. When the countdown runs out or OK is clicked, the view closes and then runs the
 * callback; the close button closes it without entering.
 */
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.net;
using UnityEngine;

namespace com.game.module.map
{
    class IntoMapView : BaseView<IntoMapView>
    {
        float time;
        System.Action intoMap;
        private UILabel labTime;

        public override string url
        {
            get
            {
                return "UI/Map/IntoMapView.assetbundle";
            }
        }
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        protected override void Init()
        {
            UIWidgetContainer button1 = this.FindInChild<Button>("anchor/btn_close");
            button1.onClick = (o) =>
            {
                CloseView();
            };

            UIWidgetContainer button2 = this.FindInChild<Button>("anchor/btn_ok");
            button2.onClick = (o) =>
            {
                IntoMap();
            };

            labTime = FindInChild<UILabel>("anchor/time");

        }
        protected override void HandleAfterOpenView()
        {
            // Deadline on scaled game time, three seconds after opening.
            time = Time.time + 3;
        }
        public override void Update()
        {
            float t = time - Time.time;
            // Shows the rounded-up seconds left: t = 2.3 shows 3 and t = 0.5 shows 1.
            labTime.text = ((int)(t + 1)).ToString();
            if (t <= 0)
            {
                IntoMap();
            }
        }
        public void OpenView(System.Action intoMap)
        {
            this.intoMap = intoMap;
            OpenView();
        }

        void IntoMap()
        {
            CloseView();
            if (intoMap != null)
            {
                intoMap();
            }
        }
    }
}
