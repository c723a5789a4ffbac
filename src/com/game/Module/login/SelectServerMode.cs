using System.Collections.Generic;
using UnityEngine;
using com.game.module.test;

namespace com.game.module.login
{
    /// <summary>
    /// The server list (from ServerListInfo) and, per server, the account's role there (from
    /// SelectServerControl). Code 1 (LoginMode.UPDATE_SERVER): the list changed; code 3: the
    /// role list changed.
    /// </summary>
    public class SelectServerMode : BaseMode<SelectServerMode>
    {
        public const int UPDATE_LOGIN_SERVER = 3;

        /// <summary>
        /// Servers in one tab of an area.
        /// </summary>
        public const int TAB_SERVER_NUM = 50;

        /// <summary>
        /// The account's role on one server, as the roles url returns it.
        /// </summary>
        public class ServerRoleInfo
        {
            public int server_id;
            public string name;
            public int lvl;
            public string custom_icon;
            public int job;
            public int sex;
            public int turn_lvl;
        }

        public List<ServerInfo> serverList = new List<ServerInfo>();

        private Dictionary<int, ServerRoleInfo> roleInfos = new Dictionary<int, ServerRoleInfo>();

        /// <summary>
        /// The role list was fetched (it is not fetched again).
        /// </summary>
        public bool GetLoginServerInfo;

        public void SetServerList(List<ServerInfo> list)
        {
            serverList = list;
            DataUpdate(Singleton<LoginMode>.Instance.UPDATE_SERVER);
        }

        /// <summary>
        /// null (the request was refused) leaves no roles.
        /// </summary>
        public void SetLoginServers(List<ServerRoleInfo> list)
        {
            roleInfos.Clear();
            if (list != null)
            {
                foreach (ServerRoleInfo info in list)
                {
                    roleInfos[info.server_id] = info;
                }
            }
            GetLoginServerInfo = true;
            DoUpdateLoginServerList();
        }

        public void DoUpdateLoginServerList()
        {
            DataUpdate(UPDATE_LOGIN_SERVER);
        }

        public ServerInfo GetServerInfoByServerId(int id)
        {
            return serverList.Find(info => info.Id == id);
        }

        public ServerRoleInfo GetServerRoleInfo(int serverId)
        {
            ServerRoleInfo info;
            return roleInfos.TryGetValue(serverId, out info) ? info : null;
        }

        /// <summary>
        /// The first recommended server, else the first of the list; null for an empty list.
        /// </summary>
        public ServerInfo GetDefaultServer()
        {
            List<ServerInfo> list = GetRecommendServerList();
            if (list.Count > 0)
            {
                return list[0];
            }
            return serverList.Count > 0 ? serverList[0] : null;
        }

        /// <summary>
        /// The server last logged in to (saved by LoginView), if the list has it.
        /// </summary>
        public ServerInfo GetLastLoginServer()
        {
            int id;
            if (int.TryParse(PlayerPrefs.GetString("UserServer"), out id))
            {
                return GetServerInfoByServerId(id);
            }
            return null;
        }

        public List<ServerInfo> GetMyRoleServerList()
        {
            return serverList.FindAll(info => roleInfos.ContainsKey(info.Id));
        }

        public List<ServerInfo> GetRecommendServerList()
        {
            return serverList.FindAll(info => info.Recommend);
        }

        public List<ServerInfo> GetAreaServerList(int areaId)
        {
            return serverList.FindAll(info => info.Area == areaId);
        }

        /// <summary>
        /// Tab grpId of the area: its servers grpId * 50 to grpId * 50 + 49.
        /// </summary>
        public List<ServerInfo> GetAreaServerList(int areaId, int grpId)
        {
            List<ServerInfo> list = GetAreaServerList(areaId);
            int start = grpId * TAB_SERVER_NUM;
            if (start >= list.Count)
            {
                return new List<ServerInfo>();
            }
            return list.GetRange(start, Mathf.Min(TAB_SERVER_NUM, list.Count - start));
        }
    }
}
