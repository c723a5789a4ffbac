using System.Collections.Generic;
using UnityEngine;
using com.game.module;

namespace com.game.module.test
{
    /// <summary>
    /// Keeps the open views and the layer nodes they open under (one child of ViewTree.go per
    /// ViewLayer). A full-screen view (IsHideMainView or IsFullUI) hides the main view, i.e. the
    /// views open in LowLayer, until the last full-screen view closes. Open views are ticked every
    /// frame by a behaviour on the UI root.
    /// </summary>
    public class ViewManager
    {
        /// <summary>
        /// Every open view, in opening order.
        /// </summary>
        public static List<IView> openViewList = new List<IView>();

        /// <summary>
        /// Full-screen views hidden by HidePrevFullUI, shown again by ShowPrevFullUI.
        /// </summary>
        private static List<IView> hiddenFullUIList = new List<IView>();

        private static List<IView> updateList = new List<IView>();

        /// <summary>
        /// Whether a view that CloseAllView controls (IsCloseCantrol) is open.
        /// </summary>
        public static bool hasOpen
        {
            get
            {
                foreach (IView view in openViewList)
                {
                    if (view.IsCloseCantrol)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// The node views of this layer open under; NoneLayer views found on a loaded prefab go to
        /// the root itself.
        /// </summary>
        public static GameObject GetLayer(ViewLayer layer)
        {
            GameObject root = ViewTree.go;
            if (layer == ViewLayer.NoneLayer)
            {
                return root;
            }
            Transform node = root.transform.Find(layer.ToString());
            return node.gameObject;
        }

        public static void OnViewOpened(IView view)
        {
            if (!openViewList.Contains(view))
            {
                openViewList.Add(view);
            }
            if (IsFullScreen(view) || (view.layerType == ViewLayer.LowLayer && HasFullScreenOpen()))
            {
                SetMainViewVisible(false);
            }
        }

        public static void OnViewClosed(IView view)
        {
            openViewList.Remove(view);
            hiddenFullUIList.Remove(view);
            if (IsFullScreen(view) && !HasFullScreenOpen())
            {
                SetMainViewVisible(true);
            }
        }

        /// <summary>
        /// Takes a view out of ViewManager's bookkeeping, e.g. when it is reparented into another
        /// view: CloseAllView no longer closes it and it does not count as open.
        /// </summary>
        public static void UnRegister(IView view)
        {
            openViewList.Remove(view);
            hiddenFullUIList.Remove(view);
        }

        /// <summary>
        /// Closes every open view that IsCloseCantrol allows, e.g. before a scene change.
        /// </summary>
        public static void CloseAllView()
        {
            CloseAllView(true, null);
        }

        public static void CloseAllView(bool closeAll)
        {
            CloseAllView(closeAll, null);
        }

        /// <summary>
        /// closeAll false keeps the views of the top layers (tips, guide, notices) open. The views
        /// in exceptList stay open.
        /// </summary>
        public static void CloseAllView(bool closeAll, List<IView> exceptList)
        {
            List<IView> views = new List<IView>(openViewList);
            for (int i = views.Count - 1; i >= 0; i--)
            {
                IView view = views[i];
                if (!view.IsCloseCantrol)
                {
                    continue;
                }
                if (exceptList != null && exceptList.Contains(view))
                {
                    continue;
                }
                if (!closeAll && view.layerType >= ViewLayer.TopLayer)
                {
                    continue;
                }
                view.CloseView();
            }
            hiddenFullUIList.Clear();
        }

        /// <summary>
        /// Hides the open full-screen views, e.g. while a story or a new function is shown.
        /// </summary>
        public static void HidePrevFullUI()
        {
            HidePrevFullUI(null, false);
        }

        /// <summary>
        /// Hides every open full-screen view except exceptView; hideMain also hides the main view.
        /// </summary>
        public static void HidePrevFullUI(IView exceptView, bool hideMain)
        {
            foreach (IView view in openViewList)
            {
                if (view == exceptView || !IsFullScreen(view) || hiddenFullUIList.Contains(view))
                {
                    continue;
                }
                GameObject go = view.gameObject;
                if (go != null)
                {
                    go.SetActive(false);
                    hiddenFullUIList.Add(view);
                }
            }
            if (hideMain)
            {
                SetMainViewVisible(false);
            }
        }

        /// <summary>
        /// Shows again what HidePrevFullUI hid.
        /// </summary>
        public static void ShowPrevFullUI()
        {
            foreach (IView view in hiddenFullUIList)
            {
                GameObject go = view.gameObject;
                if (go != null && view.IsOpened)
                {
                    go.SetActive(true);
                }
            }
            hiddenFullUIList.Clear();
            if (!HasFullScreenOpen())
            {
                SetMainViewVisible(true);
            }
        }

        /// <summary>
        /// Drops views that closed themselves without going through CloseView (their object was
        /// destroyed), so hasOpen is current right away.
        /// </summary>
        public static void CheckOpenStateTaskImmediately()
        {
            for (int i = openViewList.Count - 1; i >= 0; i--)
            {
                IView view = openViewList[i];
                GameObject go = view.gameObject;
                if (!view.IsOpened || go == null)
                {
                    openViewList.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Turns the scene camera on or off (off while the login view covers the screen).
        /// </summary>
        public static void EnableMainCamera(bool enable)
        {
            Camera camera = Camera.main;
            if (camera != null)
            {
                camera.enabled = enable;
            }
        }

        /// <summary>
        /// Puts the open views' objects back in opening order, the last opened in front.
        /// </summary>
        public static void resetAllDepth()
        {
            foreach (IView view in openViewList)
            {
                GameObject go = view.gameObject;
                if (go != null)
                {
                    go.transform.SetAsLastSibling();
                }
            }
        }

        /// <summary>
        /// Called every frame by the behaviour on the UI root: runs Update on each open view.
        /// </summary>
        internal static void UpdateViews()
        {
            updateList.Clear();
            updateList.AddRange(openViewList);
            foreach (IView view in updateList)
            {
                if (view.IsOpened)
                {
                    view.Update();
                }
            }
        }

        private static bool IsFullScreen(IView view)
        {
            return view.IsHideMainView || view.IsFullUI;
        }

        private static bool HasFullScreenOpen()
        {
            foreach (IView view in openViewList)
            {
                if (IsFullScreen(view))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The main view is what is open in LowLayer (MainView and its companions).
        /// </summary>
        private static void SetMainViewVisible(bool visible)
        {
            foreach (IView view in openViewList)
            {
                if (view.layerType != ViewLayer.LowLayer)
                {
                    continue;
                }
                GameObject go = view.gameObject;
                if (go != null)
                {
                    go.SetActive(visible);
                }
            }
        }
    }
}
