/*
 * Generic view driven by Lua scripts. Its URL, layer, type and other settings come from Lua, and
 * each lifecycle override calls the base behavior and then forwards to Lua by view name. A static
 * map keeps one instance per view name. OpenByLua creates and registers an instance the first time
 * a name opens and reuses it after that; CloseByLua closes the instance and drops it from the map.
 */
using System.Collections.Generic;
using com.game.module.test;
using Assets.Scripts.com.game.module.Hotfix;

namespace com.game.module.test
{
    public class BaseLuaView : BaseView<BaseLuaView>
    {
        private string _url;
        private ViewLayer _layerType = ViewLayer.NoneLayer;
        private ViewType _viewType;
        private bool _isDestroy;
        private bool _isShowMoney;
        private int _panelID;
        private string viewName;
        /// <summary>
        /// One live instance per view name; an entry exists from its first OpenByLua until
        /// CloseByLua.
        /// </summary>
        private static Dictionary<string, BaseLuaView> views = new Dictionary<string, BaseLuaView>();



        public BaseLuaView()
        {
        }

        /// <summary>
        /// Integer arguments are cast directly to the ViewLayer, ViewType and ShowTweenType enums,
        /// so Lua must pass their numeric values.
        /// </summary>
        public void SetVariables(string viewName, string url, int layerType, int viewType, bool isDestroy, bool isShowMoney, int panelId, int showTweenType)
        {
            this.viewName = viewName;
            _url = url;
            _layerType = (ViewLayer)layerType;
            _viewType = (ViewType)viewType;
            _isDestroy = isDestroy;
            _isShowMoney = isShowMoney;
            _panelID = panelId;
            isShowTween = (ShowTweenType)showTweenType;
        }

        public override string url
        {
            get { return _url; }
        }

        public override ViewLayer layerType
        {
            get { return _layerType; }
        }

        public override ViewType viewType
        {
            get { return _viewType; }
        }

        public override bool isDestroy
        {
            get { return _isDestroy; }
        }

        public override bool IsShowMoney
        {
            get { return _isShowMoney; }
        }

        public override int panelID
        {
            get { return _panelID; }
        }

        protected override void Init()
        {
            MyXLua.BaseLuaViewInit(viewName, gameObject);
        }

        /// <summary>
        /// Names never opened, or already closed through CloseByLua, report false.
        /// </summary>
        public static bool CheckIsOpened(string viewName)
        {
            if (views.ContainsKey(viewName))
            {
                BaseLuaView view = views[viewName];
                return view.IsOpened;
            }
            return false;
        }

        public static void OpenByLua(string viewName)
        {
            BaseLuaView view = null;
            string url;
            int layerType;
            int viewType;
            bool isDestroy;
            bool isShowMoney;
            int panelId;
            int showTweenType;
            // Settings are read from Lua on every call but applied only when a new instance is
            // created, so a reused instance keeps the values it was built with.
            MyXLua.BaseLuaViewGetVariables(viewName, out url, out layerType, out viewType, out isDestroy, out isShowMoney, out panelId, out showTweenType);
            if (views.ContainsKey(viewName))
            {
                view = views[viewName];
            }
            else
            {
                view = new BaseLuaView();
                view.SetVariables(viewName, url, layerType, viewType, isDestroy, isShowMoney, panelId, showTweenType);

                views.Add(viewName, view);
            }
            view.OpenView();
        }

        public static void CloseByLua(string viewName)
        {
            if (views.ContainsKey(viewName))
            {
                BaseLuaView view = views[viewName];
                view.CloseView();
                // Removing the entry means the next OpenByLua builds a fresh instance with freshly
                // read settings.
                views.Remove(viewName);
            }
        }

        /// <summary>
        /// This override and the ones below run the base step first and then the matching Lua
        /// handler, so Lua always acts after the base.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            MyXLua.BaseLuaViewHandleAfterOpenView(viewName);
        }

        protected override void HandleBeforeCloseView()
        {
            base.HandleBeforeCloseView();
            MyXLua.BaseLuaViewHandleBeforeCloseView(viewName);
        }

        public override void RegisterUpdateHandler()
        {
            base.RegisterUpdateHandler();
            MyXLua.BaseLuaViewRegisterUpdateHandler(viewName);
        }

        public override void CancelUpdateHandler()
        {
            base.CancelUpdateHandler();
            MyXLua.BaseLuaViewCancelUpdateHandler(viewName);
        }

        public override void Destroy()
        {
            base.Destroy();
            MyXLua.BaseLuaViewDestroy(viewName);
        }
    }
}
