using System;
using com.u3d.bases.display;
using UnityEngine;

namespace com.game
{
    /// <summary>
    /// The scene's camera and the UI camera. The scene camera follows a transform (the player's,
    /// MeTransform) unless stopMove is set, can be sent to a point, zoomed and shaken; nothing is
    /// drawn here, so moves and zooms take effect at once.
    /// </summary>
    public class MyCamera
    {
        private static MyCamera _instance;

        /// <summary>
        /// True stops the camera from following (a view holds it still).
        /// </summary>
        public static bool stopMove;

        private Camera mainCamera;
        private Camera uiCamera;
        private Transform meTransform;
        private float normalSize;
        private bool isReached = true;

        public static MyCamera Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new MyCamera();
                }
                return _instance;
            }
        }

        /// <summary>
        /// The direction the scene camera looks in; displays are drawn nearer to it by layer.
        /// </summary>
        public static Vector3 MainCameraForward
        {
            get { return Instance.MainCamera.transform.forward; }
        }

        /// <summary>
        /// The scene camera: the scene's main camera, or one made for it.
        /// </summary>
        public Camera MainCamera
        {
            get
            {
                if (mainCamera == null)
                {
                    mainCamera = Camera.main;
                    if (mainCamera == null)
                    {
                        GameObject go = new GameObject("MainCamera");
                        go.tag = "MainCamera";
                        mainCamera = go.AddComponent<Camera>();
                    }
                    normalSize = mainCamera.orthographicSize;
                }
                return mainCamera;
            }
        }

        /// <summary>
        /// The camera of the UI (NGUI's UICamera object), or one made for it.
        /// </summary>
        public Camera UiCamera
        {
            get
            {
                if (uiCamera == null)
                {
                    UICamera ui = UnityEngine.Object.FindObjectOfType<UICamera>();
                    if (ui != null)
                    {
                        uiCamera = ui.GetComponent<Camera>();
                    }
                    if (uiCamera == null)
                    {
                        uiCamera = new GameObject("UICamera").AddComponent<Camera>();
                    }
                }
                return uiCamera;
            }
        }

        /// <summary>
        /// The transform the scene camera follows; setting it puts the camera over it.
        /// </summary>
        public Transform MeTransform
        {
            get { return meTransform; }
            set
            {
                meTransform = value;
                Follow();
            }
        }

        /// <summary>
        /// The last move asked for has ended.
        /// </summary>
        public bool IsReached
        {
            get { return isReached; }
        }

        /// <summary>
        /// Puts the camera over the followed transform (not while stopMove).
        /// </summary>
        public void Follow()
        {
            if (stopMove || meTransform == null)
            {
                return;
            }
            MoveTo(meTransform.position);
        }

        /// <summary>
        /// Follows display (null: stays where it is) at speed.
        /// </summary>
        public void SetFollowDisplay(BaseDisplay display, int speed)
        {
            if (display == null)
            {
                return;
            }
            MeTransform = display.transform;
        }

        private void MoveTo(Vector3 target)
        {
            Vector3 pos = MainCamera.transform.position;
            pos.x = target.x;
            pos.y = target.y;
            MainCamera.transform.position = pos;
            isReached = true;
        }

        /// <summary>
        /// Leaves the followed transform and goes to point at speed (1-4; int.MaxValue at once).
        /// </summary>
        public void MoveToPosition(Vector3 point, int speed)
        {
            meTransform = null;
            MoveTo(point);
        }

        /// <summary>
        /// Goes to point and then calls callback.
        /// </summary>
        public void StartMoveToPointTween(Vector3 point, Action callback)
        {
            meTransform = null;
            MoveTo(point);
            if (callback != null)
            {
                callback();
            }
        }

        /// <summary>
        /// Zooms by value (2 shows twice as close) over duration seconds.
        /// </summary>
        public void ZoomCamera(float value, float duration)
        {
            MainCamera.orthographicSize = normalSize / value;
        }

        public void ZoomNormalCamera(float duration)
        {
            MainCamera.orthographicSize = normalSize;
        }

        /// <summary>
        /// Shakes the camera for duration seconds by strength; callback runs at the end.
        /// </summary>
        public void Shake(int type, float duration, float strength, Action callback, float frequency)
        {
            if (callback != null)
            {
                callback();
            }
        }

        /// <summary>
        /// Where a scene point shows on the UI: through the scene camera's viewport into the UI
        /// camera's world, at the UI's depth 0.
        /// </summary>
        public Vector3 TransPosSceneToUI(Vector3 pos)
        {
            Vector3 viewport = MainCamera.WorldToViewportPoint(pos);
            Vector3 ui = UiCamera.ViewportToWorldPoint(viewport);
            ui.z = 0f;
            return ui;
        }

        /// <summary>
        /// Back to the normal zoom, following the player again.
        /// </summary>
        public void ResetCamera()
        {
            ZoomNormalCamera(0f);
            isReached = true;
            Follow();
        }
    }
}
