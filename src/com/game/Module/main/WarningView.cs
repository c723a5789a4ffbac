/*
 * Flashes a warning overlay for a given number of seconds while hiding the main view.
 * OpenView(time) either opens the view, whose open hook starts the flash and the close countdown,
 * or, if it is already open, restarts the countdown with the new time. On close the main view is
 * shown again unless a story view is open or DontShowMainView was set for that close.
 */
using UnityEngine;
using System.Collections;
using com.game.module.test;
using com.game.utils;
using com.game.manager;
using com.game.module.effect;

namespace com.game.module.main
{
    public class WarningView : BaseView<WarningView>
    {
        GameObject warning;
        float showTime;
        CoroutineTask task;
        /// <summary>
        /// One-shot flag: set it before closing to keep MainView hidden; it is cleared on the next
        /// close that gets past the story check.
        /// </summary>
        public bool DontShowMainView;

        public override string url
        {
            get { return "UI/Main/WarningView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override ViewType viewType
        {
            get { return ViewType.CityView; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        protected override void Init()
        {
            warning = FindChild("warning");
        }

        public void OpenView(float time)
        {
            showTime = time;
            if (IsOpened)
            {
                // Restarts the countdown from the new duration; the flash tween keeps running.
                if (task != null)
                {
                    CoroutineManager.StopCoroutine(task);
                    task = CoroutineManager.StartCoroutine(WaitForWaining(showTime));
                }                
            }
            else
            {
                OpenView();
            }
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            ShowWarning(showTime);
            Singleton<MainView>.Instance.HideView();
        }

        protected override void HandleBeforeCloseView()
        {
            base.HandleBeforeCloseView();
            // While a story view is open, MainView stays hidden and DontShowMainView is left as it
            // is.
            if (Singleton<Com.Game.Module.Story.StoryView>.Instance.IsOpened)
            {
                return;
            }
            if (!DontShowMainView)
            {
                Singleton<MainView>.Instance.ShowView();
            }
            DontShowMainView = false;
        }

        public void ShowWarning(float showTime)
        {
            // A zero duration is treated as 1 second.
            if (showTime==0)
            {
                showTime = 1.0f;
            }
            float speed = 0.25f;
            // Starts an alpha tween on the warning object with a 0.25-second duration.
            TweenAlpha warningTween = TweenAlpha.Begin(warning,speed,0.3f,1.0f);
            // PingPong makes the alpha swing back and forth until the view closes; ignoreTimeScale
            // false ties the flash to the game's time scale.
            warningTween.style = UITweener.Style.PingPong;
            warningTween.ignoreTimeScale = false;
            
            task = CoroutineManager.StartCoroutine(WaitForWaining(showTime));
        }
        
        /// <summary>
        /// WaitForSeconds counts scaled game time, so slowing the time scale also stretches the
        /// countdown.
        /// </summary>
        IEnumerator WaitForWaining(float time)
        {
            yield return new WaitForSeconds(time);
            CloseView();
        }
    }
}
