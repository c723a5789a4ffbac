using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;
using com.game.module.test;
using com.game.module.rolecreate;
using com.game.Public.Message;
using com.game.vo;
using com.net.interfaces;
using Com.Game.Module.SystemSetting;
using Com.Game.Module.Waiting;
using PCustomDataType;
using Proto;

namespace com.game.module.login
{
    /// <summary>
    /// The game-protocol login (module 1): once LoginView's connection is linked it sends the
    /// account login, then passes the role list to the role screen; role creation, choice and
    /// deletion go from there. Also the plain HTTP requests of the login screens.
    /// </summary>
    public class LoginControl : BaseControl<LoginControl>
    {
        /// <summary>
        /// Seconds between heartbeats once a role is in the world.
        /// </summary>
        private const float HEART_BEAT_TIME = 10f;

        private float lastHeartSendTime;
        private float lastDelayTime;
        private bool heartBeating;

        protected override void NetListener()
        {
            AppNet.main.addCMD(256u, Fun_1_0);
            AppNet.main.addCMD(257u, Fun_1_1);
            AppNet.main.addCMD(258u, Fun_1_2);
            AppNet.main.addCMD(259u, Fun_1_3);
            AppNet.main.addCMD(260u, Fun_1_4);
            AppNet.main.netStatusChanged += OnNetStatusChanged;
            AppNet.main.returnToServer += ChangeToFirstScene;
        }

        /// <summary>
        /// A new link always starts with the account login, for the account and server that
        /// LoginView stored in LoginMode before connecting.
        /// </summary>
        private void OnNetStatusChanged(string status)
        {
            Debug.Log("net: " + status);
            if (status == "linked")
            {
                RequestLogin();
            }
            else if (status == "linkFail")
            {
                heartBeating = false;
                Singleton<WaitingView>.Instance.CloseView();
            }
        }

        public void RequestLogin()
        {
            LoginMode mode = Singleton<LoginMode>.Instance;
            // The test-mode key belongs to the account it was typed for.
            bool withKey = mode.authType != 0 && mode.authName == mode.userName;
            AppNet.gameNet.send(Module_1.write_1_1(mode.userName, (uint)mode.serverId, withKey ? mode.authType : (byte)0, withKey ? mode.authKey : string.Empty));
        }

        private void Fun_1_1(INetData data)
        {
            LoginLoginMsg_1_1 msg = new LoginLoginMsg_1_1();
            msg.read(data.GetMemoryStream());
            // A refused login shows the server's reason and ends the link; the login view stays.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                AppNet.gameNet.close();
                return;
            }
            LoginMode mode = Singleton<LoginMode>.Instance;
            mode.LoginInfos = msg.list.ToArray();
            mode.selectIndex = 0;
            mode.serverOpenedDay = msg.serverOpenedDay;
            mode.PaymentOpened = msg.paymentOpened;
            MeVo.instance.accountName = mode.userName;
            MeVo.instance.serverId = (ulong)mode.serverId;
            // The role's server, as others' spaces and guilds name theirs (servId).
            MeVo.instance.servId = (uint)mode.serverId;
            Debug.Log("logged in: " + mode.userName + ", " + mode.LoginInfos.Length + " roles");
            // No role: the role screen opens in create mode; otherwise in select mode.
            Singleton<RoleCreateView>.Instance.OpenView(mode.LoginInfos.Length > 0);
            mode.DataUpdate(LoginMode.UPDATE_ROLE_LIST);
        }

        /// <summary>
        /// A new role goes at the end of the list and enters the world at once; a refused name
        /// shows the server's reason and the role screen stays.
        /// </summary>
        private void Fun_1_2(INetData data)
        {
            LoginCreateRoleMsg_1_2 msg = new LoginCreateRoleMsg_1_2();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0 || msg.list.Count == 0)
            {
                Singleton<WaitingView>.Instance.CloseView();
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            LoginMode mode = Singleton<LoginMode>.Instance;
            List<PLoginInfo> roles = new List<PLoginInfo>(mode.LoginInfos);
            roles.Add(msg.list[0]);
            mode.LoginInfos = roles.ToArray();
            mode.selectIndex = roles.Count - 1;
            Debug.Log("role created: " + msg.list[0].name);
            ChooseRoleLogin(mode.selectIndex);
        }

        public void ChooseRoleLogin(int index)
        {
            LoginMode mode = Singleton<LoginMode>.Instance;
            if (index < 0 || index >= mode.LoginInfos.Length)
            {
                Singleton<WaitingView>.Instance.CloseView();
                return;
            }
            mode.selectIndex = index;
            AppNet.gameNet.send(Module_1.write_1_3(mode.LoginInfos[index].id));
        }

        /// <summary>
        /// The chosen role is in the world: MeVo takes its id, name, job, sex and level, the function
        /// recommendations note what is open at login, the settings take their defaults until the
        /// saved ones come (11_1), the role screen closes and the heartbeat starts. The world itself (role data, map) arrives in the frames the server
        /// sends after this one.
        /// </summary>
        private void Fun_1_3(INetData data)
        {
            LoginSelectRoleMsg_1_3 msg = new LoginSelectRoleMsg_1_3();
            msg.read(data.GetMemoryStream());
            Singleton<WaitingView>.Instance.CloseView();
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            LoginMode mode = Singleton<LoginMode>.Instance;
            mode.roleCreateTime = msg.createTime;
            mode.LogInNum = msg.loginNum;
            foreach (PLoginInfo info in mode.LoginInfos)
            {
                if (info.id == msg.roleId)
                {
                    MeVo.instance.Id = info.id;
                    MeVo.instance.Name = info.name;
                    MeVo.instance.job = info.job;
                    MeVo.instance.sex = info.sex;
                    MeVo.instance.Level = info.level;
                    MeVo.instance.WingId = info.wing;
                }
            }
            Debug.Log("role chosen: " + MeVo.instance.Name + " (" + msg.roleId + ")");
            Singleton<FuncRecommendModel>.Instance.OnHeroLoginSucc();
            Singleton<SystemSettingMode>.Instance.SetDefaultSysSettingOnBeforRoleEnterScene();
            Singleton<RoleCreateView>.Instance.OnlyCloseView();
            mode.DataUpdate(LoginMode.UPDATE_ENTER_WORLD);
            if (!heartBeating)
            {
                heartBeating = true;
                CoroutineManager.StartCoroutine(HeartBeat(), true);
            }
        }

        /// <summary>
        /// id is the role's id as the role display holds it (role ids fit 32 bits).
        /// </summary>
        public void RequestDelRole(ulong id)
        {
            AppNet.gameNet.send(Module_1.write_1_4((uint)id));
        }

        private void Fun_1_4(INetData data)
        {
            LoginDelRoleMsg_1_4 msg = new LoginDelRoleMsg_1_4();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            LoginMode mode = Singleton<LoginMode>.Instance;
            List<PLoginInfo> roles = new List<PLoginInfo>(mode.LoginInfos);
            roles.RemoveAll(info => info.id == msg.roleId);
            mode.LoginInfos = roles.ToArray();
            mode.selectIndex = 0;
            mode.DataUpdate(LoginMode.UPDATE_ROLE_LIST);
        }

        /// <summary>
        /// Back from the role screens to the login screen of the first scene (the link is closed
        /// by whoever leaves).
        /// </summary>
        public void ChangeToFirstScene()
        {
            heartBeating = false;
            if (!Singleton<LoginView>.Instance.IsOpened)
            {
                Singleton<LoginView>.Instance.OpenView();
            }
        }

        private IEnumerator HeartBeat()
        {
            while (heartBeating && AppNet.main.connected)
            {
                lastHeartSendTime = Time.realtimeSinceStartup;
                AppNet.gameNet.send(Module_1.write_1_0());
                yield return new WaitForSeconds(HEART_BEAT_TIME);
            }
            heartBeating = false;
        }

        private void Fun_1_0(INetData data)
        {
            lastDelayTime = Time.realtimeSinceStartup - lastHeartSendTime;
        }

        /// <summary>
        /// Seconds between the last heartbeat and its answer.
        /// </summary>
        public float getLastDelayTime()
        {
            return lastDelayTime;
        }

        /// <summary>
        /// GETs url and calls callback with the reply text, or with an empty string when the
        /// request failed.
        /// </summary>
        public static IEnumerator RequestCommonAuth(string url, Action<string> callback)
        {
            WWW request = new WWW(url);
            yield return request;
            string result = request.error == null ? request.text : string.Empty;
            if (request.error != null)
            {
                Debug.Log("http " + url + ": " + request.error);
            }
            request.Dispose();
            callback(result);
        }

        /// <summary>
        /// POSTs keys[i]=values[i] as a form to url and calls callback with the reply text, or
        /// with an empty string when the request failed or took longer than timeout seconds.
        /// </summary>
        public static IEnumerator HttpRequestPost(string url, List<string> keys, List<string> values, Action<string> callback, int timeout)
        {
            StringBuilder form = new StringBuilder();
            for (int i = 0; i < keys.Count; i++)
            {
                if (i > 0)
                {
                    form.Append('&');
                }
                form.Append(WWW.EscapeURL(keys[i])).Append('=').Append(WWW.EscapeURL(values[i]));
            }
            WWW request = new WWW(url, Encoding.UTF8.GetBytes(form.ToString()));
            float end = Time.realtimeSinceStartup + timeout;
            while (!request.isDone && Time.realtimeSinceStartup < end)
            {
                yield return null;
            }
            callback(request.isDone && request.error == null ? request.text : string.Empty);
        }
    }
}
