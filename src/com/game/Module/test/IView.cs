using UnityEngine;

namespace com.game.module.test
{
    /// <summary>
    /// What code outside a view (and ViewManager) may do with any view: every BaseView implements
    /// it.
    /// </summary>
    public interface IView
    {
        bool IsOpened { get; }

        ViewLayer layerType { get; }

        GameObject gameObject { get; }

        bool IsCloseCantrol { get; }

        bool IsHideMainView { get; }

        bool IsFullUI { get; }

        void OpenView();

        void OpenView(object param);

        void CloseView();

        void Destroy();

        void Update();
    }
}
