/*
 * Runs the system settings panel shown inside the tabbed window. Init finds the widgets and wires
 * each slider and toggle to write straight into the SystemSettingMode singleton.
 * HandleAfterOpenView copies the model back onto the widgets, and HandleBeforeCloseView commits
 * the player count through SystemSettingControl and sends changed push preferences. Sliders map
 * 0..1 to 0 to 50 players or 0 to 100 volume. Push preferences are a string of '0' and '1'
 * characters, one per "ckbN" toggle under the push object; they are exchanged over HTTP by device
 * id and cached in PlayerPrefs. A password dialog checks its inputs before calling
 * EngAndroidSDKManager.
 */
using System.Collections.Generic;
using com.game.Public.Confirm;
using Com.Game.Module.Waiting;
using com.game.consts;
using com.game.module.login;
using com.game.module.test;
using com.game.vo;
using com.u3d.bases.debug;
using Assets.Scripts.com.game.module.SystemSetting;
using com.game;
using com.game.start;
using LitJson;
using UnityEngine;

namespace Com.Game.Module.SystemSetting
{
    public class SystemSettingView : BaseView<SystemSettingView>
    {
        private UISlider sldMusic;
        private UISlider sldAudio;
        private UIToggle togMute;
        private UIToggle togMusic;
        private UIToggle togAudio;

        private UISlider sldPlayer;

        private UIToggle togChat;
        private UIToggle togVWorld;
        private UIToggle togVGuild;
        private UIToggle togVTeam;
        private UIToggle togVPrivate;
        private UIToggle togQuality0;
        private UIToggle togQuality1;
        private UIToggle togQuality2;

        private UIToggle togFriLimit;

        private UILabel playerNum;
        private UILabel labVersion;
        private Button btnChangeRole;
        private Button btnCDKey;

        private GameObject passwordObj;
        private UIInput inpOldPsw;
        private UIInput inpNewPsw;
        private UIInput inpNewPsw1;
        private Button btnConfirmChgPsw;
        /// <summary>
        /// Empty means not yet fetched in SetPushToggles. Otherwise character N-1 holds the on or
        /// off state of toggle ckbN, and the value is compared in CheckCommitPush to decide whether
        /// to post.
        /// </summary>
        private string pushSetting = string.Empty;

        private GameObject objSet;
        private GameObject objPush;
        /// <summary>
        /// Filled in Init from the push object's children, in child order. CheckCommitPush builds
        /// the posted string in this same order.
        /// </summary>
        private List<UIToggle> pushSets = new List<UIToggle>();
        private UISprite diban;

        public SystemSettingView()
        {
          
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return false;
            }
        }
		
        protected override void Init()
        {
            // The password dialog's close button only hides the dialog, leaving whatever was typed
            // in the inputs.
            FindInChild<Button> ( "password/bg/btn_close" ).onClick = delegate ( GameObject go )
            {
                passwordObj.SetActive ( false );
            };
            labVersion = FindInChild<UILabel>("window/txt_version");
            passwordObj = FindChild("password");
            passwordObj.SetActive(false);
            inpOldPsw = FindInChild<UIInput>("password/inp_oldpsw");
            inpNewPsw = FindInChild<UIInput>("password/inp_psw");
            inpNewPsw1 = FindInChild<UIInput>("password/inp_psw_confirm");
            togMute = FindInChild<UIToggle>("window/chkMute");
            togMusic = FindInChild<UIToggle>("window/chkMusic");
            sldPlayer = FindInChild<UISlider>("window/sldPlayer");
            sldMusic = FindInChild<UISlider>("window/sldMusic");
            sldAudio = FindInChild<UISlider>("window/sldAudio");
            
            // Player count rounds to the nearest whole value: a slider value of 0.5 gives 25 + 0.5
            // = 25.5, which casts to 25, and 0.53 gives 26.5 + 0.5 = 27. The label shows the same
            // rounded count.
            EventDelegate.Add(sldPlayer.onChange, ()=> 
            {
                Singleton<SystemSettingMode>.Instance.sysMaxPlayerNumInScene = (uint)(50 * sldPlayer.value + 0.5f);
                playerNum.text = string.Format("同屏显示人数:{0}", (uint)(50 * sldPlayer.value + 0.5f));
            });
            // Volumes use the same rounding over 0 to 100: 0.333 gives 33.3 + 0.5 = 33.8, which
            // casts to 33.
            EventDelegate.Add(sldMusic.onChange, ()=> 
            {
                Singleton<SystemSettingMode>.Instance.SceneVolumn = (uint)(100f * sldMusic.value + 0.5f);
            });
            EventDelegate.Add(sldAudio.onChange, ()=> 
            {
                Singleton<SystemSettingMode>.Instance.EffectVolumn = (uint)(100f * sldAudio.value + 0.5f);
            });
            
            togAudio = FindInChild<UIToggle>("window/chkAudio");
            playerNum = sldPlayer.FindInChild<UILabel>("label");
            togChat = FindInChild<UIToggle>("window/ckbOpenChat");
            togVWorld = FindInChild<UIToggle>("window/ckbWorldVoice");
            togVGuild = FindInChild<UIToggle>("window/ckbGuildVoice");
            togVTeam = FindInChild<UIToggle>("window/ckbTeamVoice");
            togVPrivate = FindInChild<UIToggle>("window/ckbPrivateVoice");
            togQuality0 = FindInChild<UIToggle>("window/ckbQuality_0");
            togQuality1 = FindInChild<UIToggle>("window/ckbQuality_1");
            togQuality2 = FindInChild<UIToggle>("window/ckbQuality_2");
            togFriLimit = FindInChild<UIToggle>("window/ckbFriLimit");

            btnConfirmChgPsw = FindInChild<Button>("password/btn_change");
            btnChangeRole = FindInChild<Button>("window/BtnChangeRole");

            btnChangeRole.onClick = ChangeRoleOnClick;
            btnConfirmChgPsw.onClick = ConfirmChgPswOnClick;

            diban = FindInChild<UISprite>("window/diban");
            togMute.onStateChange = MuteOnClick;
            // Music and effects each have two handlers: onChange sets the volume to 100 or 0, and
            // onStateChange sets the matching has-volume flag.
            togMusic.onChange.Add(new EventDelegate(MusicOnClick));
            togMusic.onStateChange = (bool o) => Singleton<SystemSettingMode>.Instance.sysHasSceneVolumn = o;

            
            togAudio.onChange.Add(new EventDelegate(AudioOnClick));
            togAudio.onStateChange =  (bool o) => Singleton<SystemSettingMode>.Instance.sysHasEffectVolumn = o;
            

            togChat.onChange.Add(new EventDelegate(OpenChatOnClick));
            togVWorld.onChange.Add(new EventDelegate(WorldVoiceOnClick));
            togVGuild.onChange.Add(new EventDelegate(GuildVoiceOnClick));
            togVTeam.onChange.Add(new EventDelegate(TeamVoiceOnClick));
            togVPrivate.onChange.Add(new EventDelegate(PrivateVoiceOnClick));
            // The initial quality toggle is set before any quality handler is added below, so this
            // first set doesn't write back to the model. GAME_QUALITY_FILTER maps to toggle 0,
            // GOOD to toggle 1, and any other value to toggle 2.
            if (Singleton<SystemSettingMode>.Instance.GameQuality == SystemSettingMode.GAME_QUALITY_FILTER)
            {
                togQuality0.value = true;
            }
            else if (Singleton<SystemSettingMode>.Instance.GameQuality == SystemSettingMode.GAME_QUALITY_GOOD)
            {
                togQuality1.value = true;
            }
            else
            {
                togQuality2.value = true;
            }
            // Each quality handler writes only when its own toggle turns on. A toggle turning off
            // writes nothing, so it can't overwrite the quality just chosen.
            togQuality0.onChange.Add(new EventDelegate(() => 
            {
                if (togQuality0.value)
                {
                    Singleton<SystemSettingMode>.Instance.GameQuality = SystemSettingMode.GAME_QUALITY_FILTER;
                }
            }));
            togQuality1.onChange.Add(new EventDelegate(() => 
            {
                if (togQuality1.value)
                {
                    Singleton<SystemSettingMode>.Instance.GameQuality = SystemSettingMode.GAME_QUALITY_GOOD;
                }
            }));
            togQuality2.onChange.Add(new EventDelegate(() => 
            {
                if (togQuality2.value)
                {
                    Singleton<SystemSettingMode>.Instance.GameQuality = SystemSettingMode.GAME_QUALITY_BAD;
                }
            }));


            InitLabel();
            btnChangeRole.SetActive(false);

            objSet = FindChild("window");
            objPush = FindChild("push");
            objPush.SetActive(false);
            pushSets = new List<UIToggle>();
            // Only children whose names contain "ckb" become push toggles. SetPushToggles later
            // parses the rest of each name as a 1-based index into pushSetting.
            for (int i = 0; i < objPush.transform.childCount; i++)
            {
                Transform child = objPush.transform.GetChild(i);
                if (child && child.gameObject.name.Contains("ckb"))
                {
                    pushSets.Add(child.gameObject.GetComponent<UIToggle>());
                }
            }
            // Clearing the cached preferences makes the next SetPushToggles fetch them again.
            pushSetting = string.Empty;
        }


        private void InitLabel()
        {
            togMusic.FindInChild<UILabel>("label").text = LanguageManager.GetWord("SystemSettingView.Music");
            togAudio.FindInChild<UILabel>("label").text = LanguageManager.GetWord("SystemSettingView.Audio");

        }


        protected override void HandleAfterOpenView()
        {
            // The model is asked for data with argument 1 each time the panel opens.
            Singleton<SystemSettingMode>.Instance.RequestMy_instance(1);
            ShowText();

            // This is the inverse of the slider mapping, clamped so stored counts of 50 or more
            // fill the slider: 50 gives 50 / 50 = 1, and larger counts are clamped to 1.
            sldPlayer.value = Mathf.Min(1, Singleton<SystemSettingMode>.Instance.sysMaxPlayerNumInScene / 50f);

            // Volumes are clamped the same way: 100 gives 100 / 100 = 1, and larger values are
            // clamped to 1.
            sldMusic.value = Mathf.Min(1, Singleton<SystemSettingMode>.Instance.SceneVolumn / 100f);

            sldAudio.value = Mathf.Min(1, Singleton<SystemSettingMode>.Instance.EffectVolumn / 100f);

            // Setting togAudio and togMusic below can fire their onChange handlers, which force
            // the volume to 100 or 0. The stored volumes are saved first and restored afterward.
            // For example, SceneVolumn 40 with music enabled would become 100 and is put back to
            // 40.
            var savedSceneVolumn = Singleton<SystemSettingMode>.Instance.SceneVolumn;
            var savedEffectVolumn = Singleton<SystemSettingMode>.Instance.EffectVolumn;
            togAudio.value = Singleton<SystemSettingMode>.Instance.sysHasEffectVolumn;
            togMusic.value = Singleton<SystemSettingMode>.Instance.sysHasSceneVolumn;
            Singleton<SystemSettingMode>.Instance.SceneVolumn = savedSceneVolumn;
            Singleton<SystemSettingMode>.Instance.EffectVolumn = savedEffectVolumn;
            togMute.value = Singleton<SystemSettingMode>.Instance.Mute;

            // 各个功能
            togChat.value = !Singleton<SystemSettingMode>.Instance.HideMainViewChat;

            togVWorld.value = Singleton<SystemSettingMode>.Instance.WorldVoice;
            togVGuild.value = Singleton<SystemSettingMode>.Instance.GuildVoice;
            togVTeam.value = Singleton<SystemSettingMode>.Instance.TeamVoice;
            togVPrivate.value = Singleton<SystemSettingMode>.Instance.PrivateVoice;

            // This is the same mapping as in Init. The handlers are attached by now, so the toggle
            // that turns on writes back the quality it was read from.
            if (Singleton<SystemSettingMode>.Instance.GameQuality == SystemSettingMode.GAME_QUALITY_FILTER)
            {
                togQuality0.value = true;
            }
            else if (Singleton<SystemSettingMode>.Instance.GameQuality == SystemSettingMode.GAME_QUALITY_GOOD)
            {
                togQuality1.value = true;
            }
            else
            {
                togQuality2.value = true;
            }




        }

        protected override void HandleBeforeCloseView()
        {
            // This truncates instead of rounding: 0.53 × 50 = 26.5 becomes 26 here, while the
            // slider handler stored 27.
            Singleton<SystemSettingControl>.Instance.SetMaxPlayerNum((uint)(sldPlayer.value * 50f));
            Singleton<FenXianView>.Instance.CloseView();

            // This runs after the player count is committed and FenXianView is closed. It returns
            // without posting in debug builds or while the push section is inactive.
            CheckCommitPush();
        }

        private void ChangeRoleOnClick(GameObject go)
        {
        }

        private void ConfirmChgPswOnClick(GameObject go)
        {
            // The checks run in order, and the first failure shows its tip and stops: old password
            // empty, then either new field empty, then the two new values different.
            if (string.IsNullOrEmpty(inpOldPsw.value))
            {
                EngAndroidSDKManager.GetInstance().ShowTip("old password is empty");
                return;
            }
            if (string.IsNullOrEmpty(inpNewPsw.value) || string.IsNullOrEmpty(inpNewPsw1.value))
            {
                EngAndroidSDKManager.GetInstance().ShowTip("new password is empty");
                return;
            }
            if (inpNewPsw.value != inpNewPsw1.value)
            {
                EngAndroidSDKManager.GetInstance().ShowTip("two new password is not same");
                return;
            }

            EngAndroidSDKManager.GetInstance().CallChgPswApi(inpOldPsw.value, inpNewPsw.value);
        }

        private void CDKeyOnClick(GameObject go)
        {
            Singleton<com.game.module.LoginAward.CdKeyView>.Instance.OpenView();
        }

        private void MuteOnClick(bool state)
        {
            Singleton<SystemSettingMode>.Instance.Mute = state;
        }

        /// <summary>
        /// Turning music on sets the volume to full, not to the last slider value.
        /// HandleAfterOpenView restores the stored value around its own toggle sets.
        /// </summary>
        private void MusicOnClick()
        {
            if (togMusic.value)
            {
                Singleton<SystemSettingMode>.Instance.SceneVolumn = 100;
            }
            else
            {
                Singleton<SystemSettingMode>.Instance.SceneVolumn = 0;
            }
        }

        private void WorldVoiceOnClick()
        {
            Singleton<SystemSettingMode>.Instance.WorldVoice = togVWorld.value;
        }

        private void GuildVoiceOnClick()
        {
            Singleton<SystemSettingMode>.Instance.GuildVoice = togVGuild.value;
        }

        private void TeamVoiceOnClick()
        {
            Singleton<SystemSettingMode>.Instance.TeamVoice = togVTeam.value;
        }

        private void PrivateVoiceOnClick()
        {
            Singleton<SystemSettingMode>.Instance.PrivateVoice = togVPrivate.value;
        }

        private void AudioOnClick()
        {
            if (togAudio.value)
            {
                Singleton<SystemSettingMode>.Instance.EffectVolumn = 100;
            }
            else
            {
                Singleton<SystemSettingMode>.Instance.EffectVolumn = 0;
            }
        }

        /// <summary>
        /// Inverted for the same reason as in HandleAfterOpenView: the toggle means "show chat"
        /// while the model stores "hide".
        /// </summary>
        private void OpenChatOnClick()
        {
            Singleton<SystemSettingMode>.Instance.HideMainViewChat = !togChat.value;
        }



        private void ShowText()
        {
            // The version label is a localized prefix followed by the client's local version
            // string.
            labVersion.text = LanguageManager.GetWord("SystemSettingView_100") + AppStart.clientUpdate.localVersionStr;
        }



        public   void UpdateMyInstance()
        {
            uint am = Singleton<SystemSettingMode>.Instance.My_instance;
            int num = Singleton<SystemSettingMode>.Instance.getListNum(am);

        }

        /// <summary>
        /// This works in two passes. With nothing cached, it shows the waiting view, posts the
        /// device id to GET_PUSH_SETTING_URL and returns; the callback fills pushSetting and calls
        /// this method again. On that second pass the toggles are applied from the string.
        /// </summary>
        void SetPushToggles()
        {
            if (pushSetting == string.Empty)
            {
                Singleton<WaitingView>.Instance.OpenView();
                List<string> keys = new List<string>();
                List<string> values = new List<string>();
                keys.Add("imei");
                values.Add(GetPushDeviceId());
                CoroutineManager.StartCoroutine(LoginControl.HttpRequestPost(
                    GameConst.GET_PUSH_SETTING_URL, keys, values,
                    delegate(string result)
                    {
                        Singleton<WaitingView>.Instance.CloseView();
                        JsonData data = JsonMapper.ToObject(result);
                        // The fallback is the last locally committed string, or "11111111" (all
                        // on) if none. It is kept unless the response is a JSON object with code
                        // 1, in which case msg replaces it.
                        pushSetting = PlayerPrefs.GetString("LastPushSetting", "11111111");
                        if (data.IsObject)
                        {
                            int code = (int)data["code"];
                            if (code == 1)
                            {
                                pushSetting = data["msg"].ToString();
                            }
                        }
                        SetPushToggles();
                    }
                    , 20));
                return;
            }
            for (int i = 0; i < pushSets.Count; i++)
            {
                UIToggle push = pushSets[i];
                // Name "ckb3" gives index 3, so the toggle reads character 2. With "10110111",
                // ckb2 reads '0' and turns off. A string shorter than the index leaves the toggle
                // off; for example, ckb9 against that 8-character string.
                int index = int.Parse(push.gameObject.name.Replace("ckb", string.Empty));
                push.value = pushSetting.Length >= index && pushSetting[index - 1] == '1';
            }
        }

        /// <summary>
        /// The string is built in child order while SetPushToggles reads by name. The two agree
        /// only when the children are ordered ckb1, ckb2, and so on.
        /// </summary>
        void CheckCommitPush()
        {
            if (GetPushDeviceId() == string.Empty || !objPush.activeSelf)
            {
                return;
            }
            string set = string.Empty;
            for (int i = 0; i < pushSets.Count; i++)
            {
                UIToggle push = pushSets[i];
                set += push.value ? "1" : "0";
            }
            // A post is sent only when the string changed. PlayerPrefs and pushSetting are updated
            // before the request, and the response is ignored, so a failed post isn't retried.
            if (set != pushSetting)
            {
                Debug.LogWarning("CheckCommitPush:" + pushSetting + "," + set);
                List<string> keys = new List<string>();
                List<string> values = new List<string>();
                keys.Add("setting");
                values.Add(set.ToString());
                keys.Add("imei");
                values.Add(GetPushDeviceId());
                keys.Add("channel");
                values.Add(com.game.Main.MySDKManager.SDKType.ToString());
                PlayerPrefs.SetString("LastPushSetting", set);
                pushSetting = set;
                CoroutineManager.StartCoroutine(LoginControl.HttpRequestPost(
                    GameConst.SET_PUSH_SETTING_URL, keys, values,
                    delegate(string result) { }
                    , 20));
             
            }
        }

        string GetPushDeviceId()
        {
            // Debug builds report an empty id, which makes CheckCommitPush return without posting.
            return AppStart.IsDebug() ? string.Empty : SystemInfo.deviceUniqueIdentifier;
        }
    }
}
