using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using com.game.module.test;

namespace com.game.module.login
{
    /// <summary>
    /// Fetches the server list over HTTP for the login screen (on its GameObject) and hands it to
    /// SelectServerMode. The urls come from the start's settings; with none, no list is fetched
    /// and the login screen keeps the server saved last time. The reply is JSON:
    /// {"regCodeUrl": "...", "areas": [{"id": 1, "tabs": ["1-50"]}],
    ///  "servers": [{"id": 1, "showId": 1, "name": "...", "ip": "...", "port": 7001, "state": 1,
    ///               "stateDesc": "", "openTime": "", "area": 1, "recommend": true, "isNew": false}]}
    /// </summary>
    public class ServerListInfo : MonoBehaviour
    {
        public static string ServerListUrl = string.Empty;

        /// <summary>
        /// The list of test mode; the normal list when empty.
        /// </summary>
        public static string TestServerListUrl = string.Empty;

        /// <summary>
        /// Test mode: closed servers can be entered and the test list is used.
        /// </summary>
        public static bool IsTest;

        /// <summary>
        /// Where players get an activation code, from the list.
        /// </summary>
        public static string regCodeUrl = string.Empty;

        private static List<int> areaIds = new List<int>();
        private static Dictionary<int, List<string>> areaTabs = new Dictionary<int, List<string>>();

        private bool loading;

        /// <summary>
        /// Fetches the list when it is empty, or always when refresh is set.
        /// </summary>
        public void GetServerInfo(bool refresh)
        {
            if (loading || (!refresh && Singleton<SelectServerMode>.Instance.serverList.Count > 0))
            {
                return;
            }
            string url = IsTest && TestServerListUrl != string.Empty ? TestServerListUrl : ServerListUrl;
            if (url == string.Empty)
            {
                return;
            }
            loading = true;
            StartCoroutine(LoginControl.RequestCommonAuth(url, OnServerList));
        }

        /// <summary>
        /// The states come with the list, so the list is fetched again.
        /// </summary>
        public void GetServerStateInfo()
        {
            GetServerInfo(true);
        }

        private void OnServerList(string result)
        {
            loading = false;
            if (result == string.Empty)
            {
                return;
            }
            JsonData j = JsonMapper.ToObject(result);
            regCodeUrl = Text(j, "regCodeUrl");
            areaIds.Clear();
            areaTabs.Clear();
            if (j.ContainsKey("areas"))
            {
                foreach (JsonData area in j["areas"])
                {
                    int id = (int)area["id"];
                    List<string> tabs = new List<string>();
                    foreach (JsonData tab in area["tabs"])
                    {
                        tabs.Add((string)tab);
                    }
                    areaIds.Add(id);
                    areaTabs[id] = tabs;
                }
            }
            List<ServerInfo> list = new List<ServerInfo>();
            foreach (JsonData s in j["servers"])
            {
                ServerInfo info = new ServerInfo();
                info.Id = (int)s["id"];
                info.ShowId = s.ContainsKey("showId") ? (int)s["showId"] : info.Id;
                info.Name = Text(s, "name");
                info.IP = Text(s, "ip");
                info.Port = (int)s["port"];
                info.State = s.ContainsKey("state") ? (int)s["state"] : ServerInfo.SERVER_STATE_NORMAL;
                info.StateDesc = Text(s, "stateDesc");
                info.OpenTime = Text(s, "openTime");
                info.Area = s.ContainsKey("area") ? (int)s["area"] : 0;
                info.Recommend = s.ContainsKey("recommend") && (bool)s["recommend"];
                info.IsNew = s.ContainsKey("isNew") && (bool)s["isNew"];
                list.Add(info);
            }
            Singleton<SelectServerMode>.Instance.SetServerList(list);
        }

        private static string Text(JsonData j, string key)
        {
            return j.ContainsKey(key) && j[key] != null ? (string)j[key] : string.Empty;
        }

        public static List<int> GetAreaList()
        {
            return areaIds;
        }

        /// <summary>
        /// How many tabs the area has names for.
        /// </summary>
        public static int MaxNumInArea(int areaId)
        {
            List<string> tabs;
            return areaTabs.TryGetValue(areaId, out tabs) ? tabs.Count : 0;
        }

        public static string GetTabName(int areaId, int index)
        {
            List<string> tabs;
            return areaTabs.TryGetValue(areaId, out tabs) && index < tabs.Count ? tabs[index] : string.Empty;
        }
    }
}
