/*
 * Downloads the update announcement text from the URL held by UpdateAnnounceMode, saves it there,
 * and then tries to show it. GetAnnounce starts this download as a coroutine. ShowAnnounce(true)
 * always opens the window, while the automatic call after a download opens it only when the mode
 * allows.
 */
using com.game.module.test;
using System.Collections;
using UnityEngine;

namespace Com.Game.Module.UpdateAnnounce
{
    public class UpdateAnnounceControl : BaseControl<UpdateAnnounceControl>
    {
        public void GetAnnounce()
        {
            CoroutineManager.StartCoroutine(RequestServerInfo(Singleton<UpdateAnnounceMode>.Instance.URL), true);
        }

        public void ShowAnnounce(bool bClick)
        {
            // A click forces the window open. The automatic call made after a download shows it
            // only when CanShowAnnounce is true.
            if(bClick || Singleton<UpdateAnnounceMode>.Instance.CanShowAnnounce)
            {
                Singleton<UpdateAnnounceView>.Instance.ShowWindow(Singleton<UpdateAnnounceMode>.Instance.Title,
                    Singleton<UpdateAnnounceMode>.Instance.Content);
            }
        }

        private IEnumerator RequestServerInfo(string url)
        {
            WWW request = new WWW(url);
            // Suspends the coroutine until the download has finished.
            yield return request;
            // When the request fails, nothing is saved or shown, and the request is not disposed
            // on that path.
            if(request.error == null)
            {
                string strContent = request.text;
                Singleton<UpdateAnnounceMode>.Instance.SaveAnnounce(strContent);
                request.Dispose();
                ShowAnnounce(false);
            }
        }
    }
}
