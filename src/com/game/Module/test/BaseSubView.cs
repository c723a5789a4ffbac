/*
 * Singleton wrapper that shows or hides a sub-panel GameObject through Open. Assigning Go
 * deactivates the object, and the first show runs init once. Every show then runs handleAfterShow,
 * and every hide runs handleBeforeHide before deactivating the object.
 */
using UnityEngine;
using com.game.module.test;

namespace com.game.module.test
{
    public class BaseSubView<T> : Singleton<T> where T : new()
    {
        UnityEngine.GameObject go;
        private bool isInited = false;

        public GameObject Go
        {
            get
            {
                return go;
            }
            set
            {
                go = value;
                if (go != null)
                {
                    go.SetActive(false);
                }
            }
        }

        /// <summary>
        /// 首次打开SubView。
        /// 所有页面元素的初始化放在Init里。
        /// 可在子类重写。
        /// </summary>
        protected virtual void init()
        {

        }

        private void show()
        {
            Go.SetActive(true);

            // isInited is not reset when Go is replaced, so init runs once per instance even if a
            // new object is assigned.
            if (!isInited)
            {
                init();
                isInited = true;
            }

            handleAfterShow();
        }

        public void Open(bool isOpen = true)
        {
            // Open does nothing while Go is null and acts only when the active state actually
            // changes, so repeated Open(true) calls do not rerun the show hooks.
            if (Go == null)
            {
                return;
            }
            if (isOpen)
            {
                if (!Go.activeSelf)
                {
                    show();
                }
            }
            else if (Go.activeSelf)
            {
                hide();
            }
        }

        /// <summary>
        /// 打开（与init、handleBeforeHide类似）
        /// </summary>
        protected virtual void handleAfterShow()
        {

        }

        private void hide()
        {
            handleBeforeHide();
            Go.SetActive(false);
        }

        /// <summary>
        /// 关闭之前
        /// </summary>
        protected virtual void handleBeforeHide()
        {

        }
    }
}
