/*
 * Posts recorded sound bytes to a URL with WWW and shows the upload progress on a slider. OpenView
 * stores the URL, data and callback before base.OpenView, because HandleAfterOpenView resets the
 * slider and the attempt count and then starts the upload coroutine that uses them. Update copies
 * the request's upload progress to the slider each frame.
 */
using UnityEngine;
using System.Collections;
using com.game.module.test;

namespace Com.Game.Module.Chat
{
    [XLua.Hotfix(XLua.HotfixFlag.Stateless)]
    class SoundUploadProgressView : BaseView<SoundUploadProgressView>
    {
        private UISlider slider;
        public override string url
        {
            get { return "UI/Chat/SoundUploadProgressView.assetbundle"; }
        }
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopUILabyer;
            }
        }

        protected override void Init()
        {
            slider = FindInChild<UISlider>("slider");
        }
        protected override void HandleAfterOpenView()
        {
            slider.value = 0;
            sendCount = 0;
            CoroutineManager.StartCoroutine(IEnumeratorPostSound(), true);
        }

        private WWW request;
        private string wwwurl;
        private byte[] data;
        private byte sendCount = 0;

        /// <summary>
        /// Tries at most three times and stops at the first attempt without an error. After three
        /// failures, the last failed request is still passed to the callback with its error set.
        /// </summary>
        private IEnumerator IEnumeratorPostSound()
        {
            do
            {
                request = new WWW(wwwurl, data);
                yield return request;
                sendCount++;
            } while (sendCount < 3 && !string.IsNullOrEmpty(request.error));

            if (IsOpened)
            {
                CloseView();
            }

            if (callBack != null)
            {
                callBack(request);
            }
        }

        public override void Update()
        {
            if (request != null)
            {
                slider.value = request.uploadProgress;
            }
        }

        public delegate void SendOk(WWW request);
        SendOk callBack;
        public void OpenView(string url, byte[] data, SendOk callBack)
        {
            this.wwwurl = url;
            this.data = data;
            this.callBack = callBack;
            base.OpenView();
        }
    }
}
