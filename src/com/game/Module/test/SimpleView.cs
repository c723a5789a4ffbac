using UnityEngine;

namespace com.game.module.test
{
    /// <summary>
    /// A panel built on an object that already exists inside another view. buildView attaches it
    /// and runs Init once an object; Show activates the object and subscribes (OnRegiest), Hide
    /// unsubscribes (OnRemove) and deactivates it. Instances are made with new and kept by their
    /// parent.
    /// </summary>
    public class SimpleView
    {
        /// <summary>
        /// 界面根节点
        /// </summary>
        public GameObject view;

        /// <summary>
        /// buildView has run: the widgets exist.
        /// </summary>
        public bool isBuild;

        /// <summary>
        /// Shown or hidden once: taken into use. Until then a panel that fills its rows once
        /// (ActivityRewardView) uses it as its own flag.
        /// </summary>
        public bool isInit;

        private bool initDone;

        private bool registered;

        public virtual ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        public virtual bool IsLazyUI
        {
            get { return false; }
        }

        public bool IsVisible
        {
            get { return view != null && view.activeInHierarchy; }
        }

        public void buildView(GameObject go)
        {
            // Built again on another object (its parent view's object was made anew), the panel
            // finds its widgets there again.
            if (go != view)
            {
                initDone = false;
            }
            view = go;
            isBuild = true;
            if (!initDone)
            {
                Init();
                initDone = true;
            }
        }

        public virtual void Show()
        {
            if (view == null)
            {
                return;
            }
            view.SetActive(true);
            isInit = true;
            if (!registered)
            {
                registered = true;
                OnRegiest();
            }
        }

        public virtual void Hide()
        {
            isInit = true;
            if (registered)
            {
                registered = false;
                OnRemove();
            }
            if (view != null)
            {
                view.SetActive(false);
            }
        }

        /// <summary>
        /// 初始化控件(buildView时执行一次)
        /// </summary>
        protected virtual void Init()
        {

        }

        /// <summary>
        /// 注册数据监听(Show时)
        /// </summary>
        protected virtual void OnRegiest()
        {

        }

        /// <summary>
        /// 移除数据监听(Hide时)
        /// </summary>
        protected virtual void OnRemove()
        {

        }

        public virtual void Clear()
        {

        }

        public T FindInChild<T>(string path = null) where T : Component
        {
            if (view == null)
            {
                return null;
            }
            if (string.IsNullOrEmpty(path))
            {
                return view.GetComponent<T>();
            }
            Transform child = view.transform.Find(path);
            return child != null ? child.GetComponent<T>() : null;
        }

        public GameObject FindChild(string path)
        {
            if (view == null)
            {
                return null;
            }
            Transform child = view.transform.Find(path);
            return child != null ? child.gameObject : null;
        }
    }
}
