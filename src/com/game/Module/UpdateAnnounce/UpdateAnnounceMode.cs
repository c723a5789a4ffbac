using LitJson;
using UnityEngine;
using com.game.module.test;

namespace Com.Game.Module.UpdateAnnounce
{
    /// <summary>
    /// The update notice shown at login, fetched from URL as JSON {"title": "...", "content":
    /// "..."}. A notice shows by itself once: until its content changes, only the login screen's
    /// notice button shows it again.
    /// </summary>
    public class UpdateAnnounceMode : BaseMode<UpdateAnnounceMode>
    {
        private const string SHOWN_KEY = "UpdateAnnounceShown";

        /// <summary>
        /// Set by the start from its settings; empty fetches nothing.
        /// </summary>
        public string URL = string.Empty;

        public string Title = string.Empty;
        public string Content = string.Empty;

        public bool CanShowAnnounce;

        public void SaveAnnounce(string text)
        {
            JsonData j = JsonMapper.ToObject(text);
            Title = j.ContainsKey("title") ? (string)j["title"] : string.Empty;
            Content = j.ContainsKey("content") ? (string)j["content"] : string.Empty;
            CanShowAnnounce = Content != string.Empty && PlayerPrefs.GetString(SHOWN_KEY) != Content;
            PlayerPrefs.SetString(SHOWN_KEY, Content);
            PlayerPrefs.Save();
        }
    }
}
