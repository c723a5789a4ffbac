/*
 * Shows the welcome panel to a new player. It plays a greeting voice line and a highlight effect
 * on the start button, and closes on a click or after 10 seconds of real time. OpenView(Action)
 * stores a callback that runs on every close. The first close on this instance also schedules, 0.3
 * seconds later, a click on the main task in the task navigator.
 */
using com.game.module.Task;
using Assets.Scripts.com.game.module.Task;
using com.game.utils;
using UnityEngine;
using com.game.module.test;
using com.net;
using vp_timer = global::vp_Timer;
using System;
using com.game.sound;
using com.game.vo;
using com.net.debug;
using com.game.manager;
using com.game.module.effect;
namespace com.game.module.main
{
    class WelcomeView : BaseView<WelcomeView>
    {
        GameObject effectGo;
        Action callBack;
        public override string url
        {
            get { return "UI/Main/WelcomeView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get{ return ViewLayer.LowLayer; }
        }

        public override ViewType viewType
        {
            get { return ViewType.CityView; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override bool waiting
        {
            get   { return false; }            }

        public virtual bool IsCloseCantrol { get { return false; } }


        protected override void Init()
        {
            SoundMgr.Instance.PlaySpeechAudio("100001");
            // The mask and the go button share one handler, so clicking either logs newbie step
            // 10040 and closes the panel.
            UIWidgetContainer button1 =  this.FindInChild<UIWidgetContainer>("Panel/mask");

            button1.onClick = FindInChild<Button>("Panel/btn_go").onClick = delegate(GameObject e)
            {
                StatisLog.SendNewbieStep(10040);			//开始玩的面板
                CloseView();
            };
        }

        /// <summary>
        /// The callback is kept until a later call replaces it; a plain OpenView() reuses whatever
        /// was stored last.
        /// </summary>
        public void OpenView(Action CloseCallBack)
        {
            callBack = CloseCallBack;
            OpenView();
        }

        /// <summary>
        /// Per-instance guard so the delayed task-navigation step fires only on the first close.
        /// </summary>
        bool first = true;
        float closeTime;
        protected override void HandleAfterOpenView()
        {
            MeVo.instance.showWelcome = true;

            loadEffect(FindChild("Panel/btn_go"), "30075");

            // The auto-close deadline uses the real-time clock, so it is unaffected by time scale;
            // Update closes the view once the deadline passes.
            closeTime = Time.realtimeSinceStartup + 10.0f;
          
        }

        public override void Update()
        {
            if (Time.realtimeSinceStartup > closeTime)
            {
                CloseView();
            }
        }

        protected override void HandleBeforeCloseView()
        {
            if(first)
            {
                first = false;

                // The main-task click is deferred 0.3 s through vp_Timer rather than run during
                // the close.
                vp_timer.In(0.3f, () =>
                {
                    Singleton<TaskNavigator>.Instance.OnClickTask(TaskType.Main);
                });
            }

            if(callBack != null)
            {
                callBack();
            }
        }

        private void MyCloseView()
        {
            if (Singleton<WelcomeView>.Instance.IsOpened)
            {
                base.CloseView();
            }
        }
        /// <summary>
        /// Loads a UI effect asynchronously and attaches it to parent as a child named after
        /// effectId.
        /// </summary>
        void loadEffect(GameObject parent, string effectId)
        {
            string url = UrlUtils.GetUIEffectUrl(effectId);
            AssetManager.Instance.LoadAsset<GameObject>(url, (prefab) =>
            {
                // Skips attaching if the parent was destroyed while the asset loaded.
                if (parent == null)
                {
                    return;
                }

                if (prefab != null)
                {
                    // An earlier instance, found by its name, is destroyed first so only one copy
                    // sits on the button.
                    effectGo = NGUITools.FindChild(parent, effectId);
                    if (effectGo != null)
                    {
                        GameObject.Destroy(effectGo);
                        effectGo = null;
                    }

                    GameObject effect = GameObject.Instantiate(prefab);

                    CommonEffectControler.DoGameObject(effect, url);

                    // Parents on the NGUI layer get the effect on the Viewport layer; a parent on
                    // any other layer puts it on TopUI.
                    switch (LayerMask.LayerToName(parent.layer))
                    {
                        case "NGUI":
                            NGUITools.SetLayer(effect, LayerMask.NameToLayer("Viewport"));
                            break;
                        default:
                            NGUITools.SetLayer(effect, LayerMask.NameToLayer("TopUI"));
                            break;
                    }

                    // Configured while inactive and activated only once it is named, parented,
                    // placed and scaled.
                    effect.SetActive(false);
                    effect.name = effectId;
                    // Stretched 1.7 times along x and kept at 1 on y and z.
                    Vector3 pos = new Vector3(1.7f, 1.0f, 1.0f);
                    effect.transform.parent = parent.transform;
                    effect.transform.localPosition = Vector3.zero;
                    effect.transform.localScale = pos;
                    effect.transform.localEulerAngles = Vector3.zero;
                    effect.SetActive(true);
                }
            });
        }
    }
}
