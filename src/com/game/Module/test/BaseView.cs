using System;
using UnityEngine;
using com.game.manager;
using Com.Game.Module.Tips;

namespace com.game.module.test
{
    /// <summary>
    /// Base of every view. OpenView loads the prefab from url (asynchronously), places it under the
    /// node of layerType, runs Init once per created GameObject, then HandleAfterOpenView and
    /// RegisterUpdateHandler on every open. CloseView runs HandleBeforeCloseView and
    /// CancelUpdateHandler, then destroys the object when isDestroy is true and hides it otherwise.
    /// A NoneLayer view sits inside another view: its parent assigns gameObject, and it loads its
    /// own prefab (under the root) only when opened unhosted with a url of its own.
    /// </summary>
    public class BaseView<T> : Singleton<T>, IView where T : new()
    {
        private GameObject _gameObject;
        private bool _isOpened;
        private bool loadedBySelf;         //对象由本界面加载生成(关闭时才可销毁)
        private bool loading;
        private bool wantOpen;             //加载期间是否仍需打开
        private ShowTweenType _isShowTween = ShowTweenType.NONE;
        private bool _waiting = true;
        private Vector3 clickWorldPos;

        /// <summary>
        /// 弹出规则(tips界面使用)
        /// </summary>
        public PopupRule popupRule;

        /// <summary>
        /// 打开动画
        /// </summary>
        public TweenPlay showTween;

        /// <summary>
        /// Set by outside code; the view calls it once when its data has refreshed.
        /// </summary>
        public Action updateCallback;

        /// <summary>
        /// 关闭按钮
        /// </summary>
        public Button fdi;

        /// <summary>
        /// 控件已创建(Init已执行)
        /// </summary>
        public bool fdh;

        /// <summary>
        /// Init has run on the current gameObject (a new or destroyed object clears it).
        /// </summary>
        protected bool isInit;

        #region 配置(子类重写)

        /// <summary>
        /// 预设路径, e.g. "UI/Mount/MountView.assetbundle". Empty for views inside another view.
        /// </summary>
        public virtual string url
        {
            get { return null; }
        }

        public virtual ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        public virtual ViewType viewType
        {
            get { return ViewType.NormalView; }
        }

        /// <summary>
        /// 关闭时候是否销毁. true:销毁 false:隐藏
        /// </summary>
        public virtual bool isDestroy
        {
            get { return false; }
        }

        /// <summary>
        /// 功能id
        /// </summary>
        public virtual int panelID
        {
            get { return 0; }
        }

        /// <summary>
        /// True (the default): the view looks up its widgets (Init) on its first opening; a view
        /// that says false does so as soon as it is given its object (a part of another's prefab).
        /// </summary>
        public virtual bool IsLazyUI
        {
            get { return true; }
        }

        /// <summary>
        /// true: the money bar (MoneyView) opens with this view and closes with it.
        /// </summary>
        public virtual bool IsShowMoney
        {
            get { return false; }
        }

        /// <summary>
        /// 打开时隐藏主界面
        /// </summary>
        public virtual bool IsHideMainView
        {
            get { return false; }
        }

        /// <summary>
        /// 全屏界面(打开时隐藏主界面)
        /// </summary>
        public virtual bool IsFullUI
        {
            get { return false; }
        }

        /// <summary>
        /// true: ViewManager.CloseAllView closes this view; false: it stays open. A view whose object
        /// its parent assigned (a part of that view, like the main view's panels) closes with it.
        /// </summary>
        public virtual bool IsCloseCantrol
        {
            get { return loadedBySelf; }
        }

        /// <summary>
        /// 加载时是否显示等待
        /// </summary>
        public virtual bool waiting
        {
            get { return _waiting; }
            set { _waiting = value; }
        }

        /// <summary>
        /// true: the view places itself through SelfAdaptive after each open.
        /// </summary>
        public virtual bool IsAdaptive
        {
            get { return false; }
        }

        public virtual bool isFastestAssetBundleLoad
        {
            get { return false; }
        }

        public virtual Priority Priority
        {
            get { return Priority.UIObj; }
        }

        protected virtual bool FirstOpen
        {
            get { return true; }
        }

        public virtual ShowTweenType isShowTween
        {
            get { return _isShowTween; }
            set { _isShowTween = value; }
        }

        #endregion

        #region 状态

        /// <summary>
        /// The button the guide points at in this view, when the view sets one.
        /// </summary>
        public Button guideButton;

        /// <summary>
        /// Set by a guided view: false while the guided action is pending, true once it has really
        /// been done (the guide may then move on).
        /// </summary>
        public bool IsGuideClose;

        public GameObject gameObject
        {
            get { return _gameObject; }
            set
            {
                if (value != _gameObject)
                {
                    isInit = false;
                    showTween = null;
                }
                _gameObject = value;
                loadedBySelf = false;
                if (!IsLazyUI && value != null)
                {
                    InitPart();
                }
            }
        }

        /// <summary>
        /// Looks up the view's widgets once (Init), before its first opening or, for a view that
        /// is not lazy, as it is given its object.
        /// </summary>
        private void InitPart()
        {
            if (!isInit)
            {
                isInit = true;
                Init();
                fdh = true;
                AfterInit();
                DisposeLangText();
            }
        }

        protected bool isInited
        {
            get { return isInit; }
        }

        public Transform transform
        {
            get { return _gameObject != null ? _gameObject.transform : null; }
        }

        public bool IsOpened
        {
            get { return _isOpened; }
        }

        #endregion

        #region 打开/关闭

        public virtual void OpenView(object param)
        {
            OpenView();
        }

        /// <summary>
        /// Opening an open view runs HandleAfterOpenView again, so fields set before the call are
        /// shown. While the prefab loads, a CloseView cancels the open.
        /// </summary>
        public virtual void OpenView()
        {
            if (!CheckOpen())
            {
                return;
            }
            wantOpen = true;
            if (_gameObject == null)
            {
                if (loading || string.IsNullOrEmpty(url))
                {
                    return;
                }
                loading = true;
                AssetManager.Instance.LoadAsset<GameObject>(url, LoadViewCallBack, null, true, true, Priority);
                return;
            }
            DoOpen();
        }

        private void LoadViewCallBack(GameObject prefab)
        {
            loading = false;
            if (!wantOpen || prefab == null)
            {
                return;
            }
            if (_gameObject == null)
            {
                GameObject parent = ViewManager.GetLayer(layerType);
                GameObject go = UnityEngine.Object.Instantiate(prefab);
                go.name = prefab.name;
                go.transform.SetParent(parent.transform, false);
                _gameObject = go;
                loadedBySelf = true;
                showTween = null;
                isInit = false;
            }
            DoOpen();
        }

        private void DoOpen()
        {
            wantOpen = false;
            bool wasOpened = _isOpened;
            // Shown before the first Init, so a view that hides itself there until its data
            // arrives stays hidden.
            _gameObject.SetActive(true);
            InitPart();
            _isOpened = true;
            if (!wasOpened)
            {
                ViewManager.OnViewOpened(this);
            }
            HandleAfterOpenView();
            if (IsAdaptive)
            {
                SelfAdaptive();
            }
            if (!wasOpened)
            {
                if (IsShowMoney)
                {
                    Singleton<com.game.module.main.MoneyView>.Instance.OpenView(_gameObject);
                }
                RegisterUpdateHandler();
                AddOpenTween();
                if (showTween != null && isShowTween != ShowTweenType.NONE)
                {
                    EventDelegate.Add(showTween.onFinished, OpenTweenFinished, true);
                    showTween.PlayForward();
                }
                else
                {
                    OpenTweenFinished();
                }
            }
        }

        protected virtual bool CheckOpen()
        {
            return true;
        }

        /// <summary>
        /// Also works on an object a parent assigned and never opened: it is hidden.
        /// </summary>
        public virtual void CloseView()
        {
            wantOpen = false;
            if (_isOpened)
            {
                HandleBeforeCloseView();
                CancelUpdateHandler();
                if (IsShowMoney)
                {
                    Singleton<com.game.module.main.MoneyView>.Instance.CloseView();
                }
                _isOpened = false;
                ViewManager.OnViewClosed(this);
            }
            if (_gameObject == null)
            {
                return;
            }
            if (isDestroy && loadedBySelf)
            {
                DestroyGameObject();
            }
            else
            {
                _gameObject.SetActive(false);
            }
        }

        public void OnClickClose(GameObject go)
        {
            CloseView();
        }

        /// <summary>
        /// Closes the view and destroys its GameObject; the next OpenView loads it again.
        /// </summary>
        public virtual void Destroy()
        {
            if (_isOpened)
            {
                CloseView();
            }
            if (_gameObject != null)
            {
                DestroyGameObject();
            }
        }

        private void DestroyGameObject()
        {
            UnityEngine.Object.Destroy(_gameObject);
            _gameObject = null;
            showTween = null;
            isInit = false;
            loadedBySelf = false;
            fdh = false;
        }

        /// <summary>
        /// Closing on reconnect runs the normal close path.
        /// </summary>
        public virtual void OnReConnect()
        {
            if (_isOpened)
            {
                CloseView();
            }
        }

        #endregion

        #region 生命周期(子类重写)

        /// <summary>
        /// 首次打开时初始化控件(每个生成的对象执行一次)
        /// </summary>
        protected virtual void Init()
        {

        }

        protected virtual void AfterInit()
        {

        }

        /// <summary>
        /// 处理多语言
        /// </summary>
        protected virtual void DisposeLangText()
        {

        }

        /// <summary>
        /// 在该界面OPEN之后调用
        /// </summary>
        protected virtual void HandleAfterOpenView()
        {

        }

        /// <summary>
        /// 在该界面CLOSE之前调用
        /// </summary>
        protected virtual void HandleBeforeCloseView()
        {

        }

        /// <summary>
        /// 注册数据更新(打开时), 与CancelUpdateHandler成对
        /// </summary>
        public virtual void RegisterUpdateHandler()
        {

        }

        /// <summary>
        /// 取消数据更新(关闭时)
        /// </summary>
        public virtual void CancelUpdateHandler()
        {

        }

        /// <summary>
        /// Ticked every frame while the view is open.
        /// </summary>
        public virtual void Update()
        {

        }

        public virtual void DataUpdated(object sender, int code)
        {

        }

        /// <summary>
        /// Makes showTween from isShowTween, once per object: ALPHA fades in, SCALE and NORMAL
        /// grow to full size.
        /// </summary>
        protected virtual void AddOpenTween()
        {
            if (isShowTween == ShowTweenType.NONE || showTween != null)
            {
                return;
            }
            if (isShowTween == ShowTweenType.ALPHA)
            {
                TweenAlpha alpha = NGUITools.AddMissingComponent<TweenAlpha>(_gameObject);
                alpha.from = 0f;
                alpha.to = 1f;
                alpha.duration = 0.3f;
            }
            else
            {
                TweenScale scale = NGUITools.AddMissingComponent<TweenScale>(_gameObject);
                scale.from = Vector3.one * (isShowTween == ShowTweenType.SCALE ? 0.5f : 0.9f);
                scale.to = Vector3.one;
                scale.duration = 0.2f;
            }
            showTween = NGUITools.AddMissingComponent<TweenPlay>(_gameObject);
        }

        protected virtual void OpenTweenFinished()
        {

        }

        public virtual void SelfAdaptive()
        {

        }

        /// <summary>
        /// The size used as the popup's width and height.
        /// </summary>
        public virtual float GetPanelWidth()
        {
            return 0f;
        }

        public virtual float GetPanelHeight()
        {
            return 0f;
        }

        /// <summary>
        /// Shows or hides a fold-out menu container and flips isOpen.
        /// </summary>
        public virtual void FunctionMenuSwitch(GameObject container, ref bool isOpen, Button btnLeft)
        {
            isOpen = !isOpen;
            if (container != null)
            {
                container.SetActive(isOpen);
            }
        }

        #endregion

        #region 查找

        /// <summary>
        /// path is relative to the view root ('/'-separated); with no path, the root's own component.
        /// </summary>
        public T1 FindInChild<T1>(string path = null) where T1 : Component
        {
            if (_gameObject == null)
            {
                return null;
            }
            if (string.IsNullOrEmpty(path))
            {
                return _gameObject.GetComponent<T1>();
            }
            Transform child = _gameObject.transform.Find(path);
            return child != null ? child.GetComponent<T1>() : null;
        }

        public GameObject FindChild(string path)
        {
            if (_gameObject == null)
            {
                return null;
            }
            Transform child = _gameObject.transform.Find(path);
            return child != null ? child.gameObject : null;
        }

        /// <summary>
        /// The click position a tip opens beside.
        /// </summary>
        public void SetClickWorldPos(float x, float y)
        {
            clickWorldPos = new Vector3(x, y, 0f);
        }

        #endregion

        public static void Destroy(UnityEngine.Object obj)
        {
            UnityEngine.Object.Destroy(obj);
        }

        public static T1 Instantiate<T1>(T1 original) where T1 : UnityEngine.Object
        {
            return UnityEngine.Object.Instantiate(original);
        }
    }
}
