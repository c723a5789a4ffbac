/*
 * Shows one player's personal zone: profile fields, avatar, follow button, and tabs that switch
 * between moments, hot moments and a message board, each held by a separate singleton sub-view.
 * Callers open it through an OpenView overload that stores the role id first. After opening, it
 * asks CommunityControl for zone data, and CommunityMode answers through dataUpdatedWithParam,
 * where code 1 fills the whole page and other codes patch single fields. Whether the role is the
 * local player (MeVo) decides editing rights, and whether it shares the player's server decides
 * link and message-board access. Closing shuts every sub-view and clears CommunityMode data.
 */
using Com.Game.Module.Role;
using Com.Game.Module.Manager;
using System;
using System.Globalization;
using com.game.data;
using com.game.manager;
using com.game.module.main;
using com.game.module.test;
using com.game.Public.Message;
using com.game.utils;
using com.game.vo;
using Proto;
using UnityEngine;

namespace com.game.module.Community
{
    /// <summary>
    /// 空间
    /// </summary>
    class CommunityView : BaseView<CommunityView>
    {
        public override string url
        {
            get { return "UI/Community/CommunityView.assetbundle"; }
        }

        public override bool isDestroy { get { return true; } }

        public override int panelID { get { return 332; } }


        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        private UILabel labName;
        private UILabel labLvl;
        private UILabel labGuild;
        private UILabel labAge;
        private UILabel labSex;

        private UILabel labAddress;
        private UILabel labConstellation;
        private UILabel labLover;
        private UISprite spSex;
        private UILabel labDesc;
        private UIWidgetContainer wcDesc;

        private UIWidgetContainer addImage;

        private GameObject objDescTip;

        private Button btn_setting;

        private Button btn_follow;


        private UIToggle ckb_dongtai;
        private UIToggle ckb_redian;
        private UIToggle ckb_liuyan;

        private UILabel labTitle;
        /// <summary>
        /// Binds child widgets and gives each sub-view its child object before opening it. It reads
        /// roleId, so it depends on an OpenView overload having set the id before base.OpenView.
        /// </summary>
        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = delegate(GameObject o) { CloseView(); };

            ckb_dongtai = FindInChild<UIToggle>("left/ckb_dongtai");
            ckb_dongtai.onStateChange = OnDynamics;

            ckb_liuyan = FindInChild<UIToggle>("left/ckb_liuyan");
            ckb_liuyan.onStateChange = OnLiuYan;


            ckb_redian = FindInChild<UIToggle>("left/ckb_redian");
            ckb_redian.onStateChange = OnReDian;

            // The hot tab exists only in the player's own zone. OnDynamics checks this visibility
            // before it hides the shared moments view.
            ckb_redian.SetActive(roleId == MeVo.instance.Id);

            // Red-dot marker on the message tab, refreshed every frame in Update.
            hhhd_liuyan = NGUITools.FindChild(ckb_liuyan.gameObject, "hhhd");


            Singleton<CommunityDynamicsView>.Instance.gameObject = FindChild("dongtai");
            Singleton<CommunityDynamicsView>.Instance.OpenView();

            Singleton<CommunityLiuYanView>.Instance.gameObject = FindChild("liuyan");
            Singleton<CommunityLiuYanView>.Instance.OpenView();

            Singleton<CommunityTipsView>.Instance.gameObject = FindChild("tips");
            Singleton<CommunityTipsView>.Instance.OpenView();

            Singleton<CommunityReplyView>.Instance.gameObject = FindChild("reply");
            Singleton<CommunityReplyView>.Instance.OpenView();


            // Opened so it is set up, then hidden until the lover link is clicked.
            Singleton<CommunityInteractiveView>.Instance.gameObject = FindChild("interactive");
            Singleton<CommunityInteractiveView>.Instance.OpenView();
            Singleton<CommunityInteractiveView>.Instance.gameObject.SetActive(false);

            labName = FindInChild<UILabel>("name/name");
            labLvl = FindInChild<UILabel>("lvl/lvl");
            labGuild = FindInChild<UILabel>("guild/guild");
            labConstellation = FindInChild<UILabel>("constellation/constellation");
            labLover = FindInChild<UILabel>("lover/lover");
            labLover.GetComponent<UIWidgetContainer>().onClick = delegate(GameObject o)
            {
                // Acts only for a lover on the player's own server, which is the same case that
                // gets the underlined link text.
                if (zoneInfoMsg.loveId > 0 && isMySev)
                {
                    Singleton<CommunityInteractiveView>.Instance.SetData(zoneInfoMsg.loveId,
                        zoneInfoMsg.name,
                        (ushort)zoneInfoMsg.servId, 
                        string.Empty, 0, string.Empty, string.Empty,0);

                    Singleton<CommunityInteractiveView>.Instance.gameObject.SetActive(true);
                }
            };
            labAge = FindInChild<UILabel>("age");

            labSex = FindInChild<UILabel>("sex/sex");
            spSex = FindInChild<UISprite>("sex/Sprite");

            labAddress = FindInChild<UILabel>("address/address");



            labDesc = FindInChild<UILabel>("desc/desc");
            wcDesc = FindInChild<UIWidgetContainer>("desc/desc");
            wcDesc.onClick = OnSetDesc;

            btn_setting = FindInChild<Button>("btn_setting");
            btn_setting.onClick = OnSetting;

            btn_follow = FindInChild<Button>("btn_follow");
            btn_follow.onClick = OnFollow;

            // The address and sex labels also lead to settings; OnSetting ignores clicks outside
            // the player's own zone.
            FindInChild<UIWidgetContainer>("address/address").onClick = OnSetting;
            FindInChild<UIWidgetContainer>("sex/sex").onClick = OnSetting;

            objDescTip = FindChild("desc/tip");

            labTitle = FindInChild<UILabel>("title");

            addImage = FindInChild<UIWidgetContainer>("addImage");
            addImage.onClick = OnAvatarOptionClick;

            //头像
            roleAvatarImg = NGUITools.AddMissingComponent<global::com.game.module.main.HeadSpriteIcon>(FindChild("head/RoleAvatarImg"));
            roleAvatarImg.gameObject.SetActive(false);

            // Placeholder stays visible until UpdateAvatar knows whether an icon exists.
            noneHead = FindChild("head/none");
            noneHead.SetActive(true);

            // bq is both the default emotion panel and the current one until OpenEmotions picks
            // another.
            defEmotionPkg = emotionPkgView = FindInChild<Transform>("bq").gameObject;
            emotionPkgView.SetActive(false);

           initEmotions(emotionPkgView);
        }

        private void OnFollow(GameObject go)
        {
            Singleton<CommunityControl>.Instance.SetFollow(roleId);
        }
        #region Emotion

        /// <summary>
        /// Latest zone info from code 1. It is null until the first reply, and UpdateAvatar and
        /// UpdateBtnFollow check for that.
        /// </summary>
        Proto.ZoneInfoMsg_76_1 zoneInfoMsg;
        /// <summary>
        /// True when the zone owner is on the local player's server. It gates the lover link and
        /// the message tab.
        /// </summary>
        bool isMySev;

       
        /// <summary>
        /// Input that emotions are appended to. OpenEmotions sets it, so an emotion click expects
        /// OpenEmotions to have run first.
        /// </summary>
        private UIInput msgInput;

        private GameObject emotionPkgView;

        /// <summary>
        /// Shows an emotion panel for the given input. A null package falls back to the default bq
        /// panel; any other panel is used as given. Only panels passed through initEmotions have
        /// clickable emotions.
        /// </summary>
        public void OpenEmotions(UIInput input, GameObject emotionPkg = null)
        {
            msgInput = input;

            

            if (emotionPkg == null)
            {
                emotionPkgView = defEmotionPkg;
            }
            else
            {
                emotionPkgView = emotionPkg;
            }
            emotionPkgView.SetActive(true);
        }

        private GameObject defEmotionPkg;

        /// <summary>
        /// Wires a panel. The mask hides the panel passed here, because the parameter shadows the
        /// field. Each child of bq_packge becomes an emotion sprite from ChatAtlas, fitted into a
        /// 36-unit square, made clickable, and registered by name in ChatMode.emoDic.
        /// </summary>
        public void initEmotions(GameObject emotionPkgView)
        {
            NGUITools.FindInChild<UIWidgetContainer>(emotionPkgView, "mask").onClick = delegate(GameObject go) 
            {
                emotionPkgView.SetActive(false);
            };

            Transform trsp = NGUITools.FindInChild<Transform>(emotionPkgView, "bq_packge");

            foreach (Transform tr in trsp)
            {
                UISprite emoSprite = tr.GetComponent<UISprite>();
                emoSprite.atlas = Singleton<AtlasManager>.Instance.GetAtlas("ChatAtlas");
                ResetSpriteSize(emoSprite, 36);

                tr.GetComponent<Button>().onClick = EmotionOnClick;
                Singleton<Com.Game.Module.Chat.ChatMode>.Instance.emoDic[tr.name] = true;
            }
        }

        /// <summary>
        /// Hides the panel and appends '/' plus the clicked child's name. A characterLimit of 0
        /// means no limit. Otherwise the text is added only if it fits whole. For example, with
        /// limit 50 and current length 47, a 2-character name adds 3 characters, giving 50, and is
        /// accepted; at length 48 it is refused rather than cut.
        /// </summary>
        private void EmotionOnClick(GameObject go)
        {
            emotionPkgView.SetActive(false);
            string value = "/" + go.name;
            if (msgInput.characterLimit == 0 || (msgInput.value + value).Length <= msgInput.characterLimit)
            {
                msgInput.value += value;
            }
        }

        /// <summary>
        /// Locks the aspect ratio at 1 and sets one side to size, so the other side follows and the
        /// sprite ends as a size-by-size square. Wider sprites are driven from height; taller or
        /// square ones from width. A sprite missing from the atlas is left untouched.
        /// </summary>
        protected void ResetSpriteSize(UISprite sprite, int size)
        {
            UISpriteData data = sprite.atlas.GetSprite(sprite.spriteName);

            if (data != null)
            {
                if (data.width > data.height)
                {//长大于
                    sprite.aspectRatio = 1;
                    sprite.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnHeight;
                    sprite.height = size;
                }
                else
                {//长小于
                    sprite.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnWidth;
                    sprite.aspectRatio = 1;
                    sprite.width = size;
                }
            }
        }

        #endregion

        #region 头像
        private HeadSpriteIcon roleAvatarImg;
        private GameObject noneHead;
        public override void Update()
        {
            // Runs every frame, copying CommunityMode.IsShowZoneMessageTip onto the message tab's
            // red dot; OnLiuYan clears that flag.
            hhhd_liuyan.SetActive(Singleton<CommunityMode>.Instance.IsShowZoneMessageTip);
        }
        /// <summary>
        /// Chooses between the placeholder and the icon. For the local player, the server icon is
        /// replaced by MeVo.custom_icon, and a server value of "1" first sets MeVo.isShowSq. While
        /// that flag is set and the head icon has not passed, the icon is shown with "1" and both
        /// extra flags, as UpdateSqIcon does. In every other case the icon shows only for a
        /// non-empty customIcon.
        /// </summary>
        private void UpdateAvatar()
        {
            if (zoneInfoMsg == null)
            {
                return;
            }

            if (zoneInfoMsg.roleId == MeVo.instance.Id)
            {
                if (zoneInfoMsg.customIcon == "1")
                {
                    MeVo.instance.isShowSq = true;
                }
                zoneInfoMsg.customIcon = MeVo.instance.custom_icon;
            }
            bool isIco = !string.IsNullOrEmpty(zoneInfoMsg.customIcon);
            if (zoneInfoMsg.roleId == MeVo.instance.Id && !MeVo.instance.MyHeadIconPass && MeVo.instance.isShowSq)
            {
                noneHead.SetActive(false);
                roleAvatarImg.gameObject.SetActive(true);
                roleAvatarImg.SetInfo(roleId, zoneInfoMsg.job, 0, "1", true, true);
            }
            else
            {
                noneHead.SetActive(!isIco);
                roleAvatarImg.gameObject.SetActive(isIco);
                if (isIco)
                {
                    roleAvatarImg.SetInfo(roleId, zoneInfoMsg.job, 0, zoneInfoMsg.customIcon);
                }
            }
        }

        private void OnSetDesc(GameObject go)
        {
            Singleton<CommunitySetDescView>.Instance.OpenView(labDesc.text);
        }

        private void OnSetting(GameObject go)
        {
            // Settings are open only in the player's own zone.
            if (roleId != MeVo.instance.Id)
            {
                return;
            }

            Singleton<CommunitySettingView>.Instance.OpenView();
        }
        #endregion

        /// <summary>
        /// Requests moments info and this role's zone info; the zone reply comes back as code 1. A
        /// pending moment id is requested once, then reset to 0 so a later open doesn't repeat it.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            Singleton<CommunityControl>.Instance.GetZoneMomentsInfo();

            Singleton<CommunityControl>.Instance.GetInfo(roleId);

            if (initOpenMomentId > 0)
            {
                Singleton<CommunityControl>.Instance.GetZoneMomentsDetail(initOpenMomentId);
                initOpenMomentId = 0;
            }
        }

        /// <summary>
        /// Each handler added here is removed in CancelUpdateHandler. The two lists must stay
        /// paired so a closed view gets no callbacks.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<CommunityMode>.Instance.dataUpdated += IconDataUpdate;
            Singleton<CommunityMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
            Singleton<RoleMode>.Instance.dataUpdatedWithParam += RoleModeDataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<CommunityMode>.Instance.dataUpdated -= IconDataUpdate;
            Singleton<CommunityMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
            Singleton<RoleMode>.Instance.dataUpdatedWithParam -= RoleModeDataUpdatedWithParam;
        }

        /// <summary>
        /// Re-runs avatar selection after an avatar upload.
        /// </summary>
        private void RoleModeDataUpdatedWithParam(object sender, int code, object param)
        {
            if (code == Singleton<RoleMode>.Instance.Update_AVATAR_UPLOAD)
            {
                UpdateAvatar();
            }
        }

        /// <summary>
        /// Reacts only to CommunityMode's own events. Code 14 shows the icon as UpdateSqIcon does,
        /// and code 15 restores the placeholder; both act only in the player's own zone.
        /// </summary>
        private void IconDataUpdate(object sender, int code)
        {
            if (sender == Singleton<CommunityMode>.Instance)
            {
                if (code == 14)
                {
                    UpdateSqIcon();
                }
                else if (code == 15)
                {
                    UpdateNone();
                }
            }
        }

        private GameObject hhhd_liuyan;

        private void UpdateNone()
        {
            if (zoneInfoMsg.roleId == MeVo.instance.Id)
            {
                noneHead.SetActive(true);
                roleAvatarImg.gameObject.SetActive(false);
                roleAvatarImg.SetInfo(roleId, zoneInfoMsg.job, 0, zoneInfoMsg.customIcon);
            }
        }

        private void UpdateSqIcon()
        {
            if (zoneInfoMsg.roleId == MeVo.instance.Id)
            {
                noneHead.SetActive(false);
                roleAvatarImg.gameObject.SetActive(true);
                roleAvatarImg.SetInfo(roleId, zoneInfoMsg.job, 0, "1", true, true);
            }
        }

        /// <summary>
        /// The param type depends on code. Code 1 carries ZoneInfoMsg_76_1 and rebuilds the page.
        /// Code 12 refreshes the follow label. Code 8 carries a note string, 2 a sex byte, 3 a
        /// birthday uint and 4 a packed city uint.
        /// </summary>
        private void DataUpdatedWithParam(object sender, int code, object param)
        {
            if (code == 1)
            {
                zoneInfoMsg = (ZoneInfoMsg_76_1)param;
                isMySev = zoneInfoMsg.servId == MeVo.instance.servId;


                // initOpenLiuyan is used up on the first zone reply. The tab switch goes through
                // vp_Timer with zero delay rather than being set inline. It is skipped for another
                // server, where the tab is hidden just below.
                if (initOpenLiuyan)
                {
                    initOpenLiuyan = false;
                    if (isMySev)
                    {
                        vp_Timer.In(0, delegate()
                        {
                            ckb_liuyan.value = true;
                        });
                    }

                }

                ckb_liuyan.SetActive(isMySev);

                labName.text = zoneInfoMsg.name;
                labGuild.text = zoneInfoMsg.guildName;
                labLvl.text = zoneInfoMsg.lvl.ToString();

                SetBirthday(labAge, zoneInfoMsg.birthday);
                SetSex(zoneInfoMsg.sex);
                SetCity(zoneInfoMsg.city);
                SetNote(zoneInfoMsg.note);

                // A birthday of 0 leaves the constellation label as it was.
                if (zoneInfoMsg.birthday > 0)
                {
                    labConstellation.text = GetAtomFromBirthday(TimeUtil.GetTime(zoneInfoMsg.birthday));
                }




                // The text is underlined only when the lover link is clickable, that is, on the
                // same server. A missing lover shows a localized word instead.
                if (zoneInfoMsg.loveId > 0 && isMySev)
                {
                    labLover.text = "[u]" + zoneInfoMsg.loveName + "[-]";
                }
                else if (zoneInfoMsg.loveId > 0)
                {
                    labLover.text = zoneInfoMsg.loveName;
                }
                else
                {
                    labLover.text = LanguageManager.GetWord("CommunityView_1500");
                }




                // Own zone: editing controls are shown and follow is hidden, and moments are paged
                // with 1 instead of roleId.
                if (roleId == MeVo.instance.Id)
                {
                    labTitle.text = LanguageManager.GetWord("CommunityView_100");

                    btn_setting.SetActive(true);
                    btn_follow.SetActive(false);

                    addImage.SetActive(true);

                    Singleton<CommunityDynamicsView>.Instance.SetIsMy(true);

                    Singleton<CommunityLiuYanView>.Instance.SetIsMy(true, isMySev);

                    Singleton<CommunityMode>.Instance.GetNextZoneMomentsPage(1);

                    

                   
                }
                else
                {
                    // Another role's zone: follow is shown and editing is hidden. The
                    // description's click container is destroyed so OnSetDesc can't fire.
                    labTitle.text = zoneInfoMsg.name + LanguageManager.GetWord("CommunityView_200");

                    btn_setting.SetActive(false);
                    btn_follow.SetActive(true);
                    objDescTip.SetActive(false);

                    addImage.SetActive(false);

                    UnityEngine.Object.Destroy(wcDesc);

                    Singleton<CommunityDynamicsView>.Instance.SetIsMy(false);
                    Singleton<CommunityLiuYanView>.Instance.SetIsMy(false, isMySev);

                    Singleton<CommunityMode>.Instance.GetNextZoneMomentsPage(roleId);

                    UpdateBtnFollow();
                }

                // Runs after the own/other branch and relies on zoneInfoMsg being set above.
                UpdateAvatar();

                GetNextMessagePage();
            }
            else if (code == 12)
            {
                UpdateBtnFollow();
            }
            else if (code == 8)
            {
                string note = (string)param;
                SetNote(note);
            }
            else if (code == 2)
            {
                byte sex = (byte)param;
                SetSex(sex);
            }
            else if (code == 3)
            {
                uint birthday = (uint)param;
                SetBirthday(labAge, birthday);
                if (birthday > 0)
                {
                    labConstellation.text = GetAtomFromBirthday(TimeUtil.GetTime(birthday));
                }
            }
            else if (code == 4)
            {
                uint city = (uint)param;
                SetCity(city);
            }
        }

        private void UpdateBtnFollow()
        {
            if (zoneInfoMsg == null)
            {
                return;
            }

            // isFollow of 1 shows the unfollow text; any other value shows the follow text.
            btn_follow.label.text =   zoneInfoMsg.isFollow == 1 ? "取消关注" : "关注";
        }

        public void GetNextMessagePage()
        {
            Singleton<CommunityMode>.Instance.GetNextMessagePage(roleId);
        }

        private void SetNote(string note)
        {
            labDesc.text = note;
            // The prompt is shown only while the note is null or empty.
            objDescTip.SetActive(string.IsNullOrEmpty(note));
        }

        /// <summary>
        /// city packs two table ids as high*10000 + low. For example, 120034 looks up 12 and 34 and
        /// shows their names joined by '-'. A part equal to 0, or an id missing from SysCityVo, is
        /// skipped, and a city of 0 clears the label.
        /// </summary>
        private void SetCity(uint city)
        {
            if (city == 0)
            {//没设置
                labAddress.text = null;
                return;
            }

            uint id;

            id = city / 10000;
            if (id > 0)
            {
                SysCityVo sm = BaseDataMgr.instance.GetDataById<SysCityVo>(id);
                if (sm != null)
                {
                    labAddress.text = sm.name;
                }
            }

            id = city % 10000;
            if (id > 0)
            {
                SysCityVo sm = BaseDataMgr.instance.GetDataById<SysCityVo>(id);
                if (sm != null)
                {
                    if (!string.IsNullOrEmpty(labAddress.text))
                    {
                        labAddress.text += "-";
                    }
                    labAddress.text += sm.name;
                }
            }
        }


        /// <summary>
        /// 生日
        /// </summary>
        public static void SetBirthday(UILabel labAge, uint birthday)
        {
            // Static so TipsItem can reuse it; the age is measured against the local clock.
            labAge.text = CalculateAgeCorrect(TimeUtil.GetTime(birthday), System.DateTime.Now).ToString(); ;
        }


        private void SetSex(byte sex)
        {
            // Sex 1 picks the male sprite; any other value picks the female one.
            spSex.spriteName = sex == 1 ? "image_male_1" : "image_female_1";
        }

        /// <summary>
        /// C#根据出生年月日计算年龄
        /// </summary>
        /// <param name="birthDate">出生日期</param>
        /// <param name="now">当前时间</param>
        /// <returns>年龄</returns>
        private static int CalculateAgeCorrect(System.DateTime birthDate, System.DateTime now)
        {
            // Takes the year difference, minus one if this year's birthday hasn't come yet. For
            // example, birth month 5 day 10 against now month 5 day 9 gives one less. A birth date
            // after now is clamped to 0.
            int age = now.Year - birthDate.Year;
            if (now.Month < birthDate.Month || (now.Month == birthDate.Month && now.Day < birthDate.Day))
            {
                age--;
            }
            if (age < 0)
            {
                age = 0;
            }
            return age;
        }

        /// <summary>
        /// C#根据出生年月日计算属于哪个星座
        /// </summary>
        /// <param name="dtBirthDay">出生日期</param>
        public string GetAtomFromBirthday(System.DateTime dtBirthDay)
        {
            //格式化日期只取月份和号数，转化日期的值，但不能超过12位数
            float fBirthD = Convert.ToSingle(dtBirthDay.ToString("M.dd"), CultureInfo.InvariantCulture);
            //12个星座的分隔日期
            float[] arrConstellationEnd = { 1.20f, 2.2f, 3.21f, 4.21f, 5.21f, 6.22f, 7.23f, 8.23f, 9.23f, 10.23f, 11.21f, 12.22f, 13.2f };

            //12个星座的名字
            string[] arrConstellationName ={LanguageManager.GetWord("CommunityView_300"), LanguageManager.GetWord("CommunityView_400"), LanguageManager.GetWord("CommunityView_500"),
                                                            LanguageManager.GetWord("CommunityView_600"), LanguageManager.GetWord("CommunityView_700"), LanguageManager.GetWord("CommunityView_800"),
                                                            LanguageManager.GetWord("CommunityView_900"), LanguageManager.GetWord("CommunityView_1000"), LanguageManager.GetWord("CommunityView_1100"),
                                                            LanguageManager.GetWord("CommunityView_1200"), LanguageManager.GetWord("CommunityView_1300"), LanguageManager.GetWord("CommunityView_1400")};

            string star = string.Empty;
            // Entry i covers end[i] up to, but not including, end[i+1], and the 13.2 sentinel
            // closes the last range. fBirthD is month.day: the 5th of month 3 reads "3.05" = 3.05,
            // which fails at i=0 and matches at i=1 (2.2 ≤ 3.05 < 3.21). star is set before each
            // test, so a date before 1.20 matches nothing and ends with the last name, the same
            // result as the 22nd of month 12 onward.
            for (int i = 0; i < arrConstellationEnd.Length - 1; i++)
            {
                star = arrConstellationName[i];
                if (arrConstellationEnd[i] <= fBirthD && arrConstellationEnd[i + 1] > fBirthD)
                {
                    break;
                }
            }
            return star;
        }

        //留言========
        private void OnLiuYan(bool state)
        {
            // Selecting the message tab clears the unread flag and hides the tips and reply panels
            // before resetting the board.
            if (state)
            {
                Singleton<CommunityMode>.Instance.IsShowZoneMessageTip = false;
                Singleton<CommunityLiuYanView>.Instance.gameObject.SetActive(true);

                Singleton<CommunityTipsView>.Instance.gameObject.SetActive(false);
                Singleton<CommunityReplyView>.Instance.gameObject.SetActive(false);

                Singleton<CommunityLiuYanView>.Instance.ResetGl();
            }
            else
            {
                Singleton<CommunityLiuYanView>.Instance.gameObject.SetActive(false);
            }
        }
        /// <summary>
        /// Hot and default moments share CommunityDynamicsView. Deselecting hot hides that view
        /// only if the default tab isn't holding it.
        /// </summary>
        private void OnReDian(bool state)
        {
            if (state)
            {
                Singleton<CommunityDynamicsView>.Instance.gameObject.SetActive(true);

                Singleton<CommunityTipsView>.Instance.gameObject.SetActive(false);
                Singleton<CommunityReplyView>.Instance.gameObject.SetActive(false);

                Singleton<CommunityDynamicsView>.Instance.SetHot();
            }
            else if (!ckb_dongtai.value)
            {
                Singleton<CommunityDynamicsView>.Instance.gameObject.SetActive(false);
            }
        }
        /// <summary>
        /// Mirror of OnReDian. The hot toggle counts only while visible, since it is hidden outside
        /// the player's own zone.
        /// </summary>
        private void OnDynamics(bool state)
        {
            if (state)
            {
                Singleton<CommunityDynamicsView>.Instance.gameObject.SetActive(true);

                Singleton<CommunityTipsView>.Instance.gameObject.SetActive(false);
                Singleton<CommunityReplyView>.Instance.gameObject.SetActive(false);

                Singleton<CommunityDynamicsView>.Instance.SetDef();
            }
            else if (!(ckb_redian.gameObject.activeInHierarchy && ckb_redian.value))
            {
                Singleton<CommunityDynamicsView>.Instance.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Closes every sub-view opened in Init, then runs the base close, and only after that
        /// clears CommunityMode data.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            //留言====
            Singleton<CommunityDynamicsView>.Instance.CloseView();
            Singleton<CommunityLiuYanView>.Instance.CloseView();
            Singleton<CommunityTipsView>.Instance.CloseView();
            Singleton<CommunityReplyView>.Instance.CloseView();

            Singleton<CommunityInteractiveView>.Instance.CloseView();

            base.HandleBeforeCloseView();

            Singleton<CommunityMode>.Instance.ClearData();
        }


        /// <summary>
        /// Closing an open instance first means reopening for a new role runs the full open path
        /// with the new id.
        /// </summary>
        public void OpenView(ulong roleId, bool initOpenLiuyan = false)
        {
            if (IsOpened)
            {
                CloseView();
            }

            _OpenView(roleId, initOpenLiuyan);
        }

        private void _OpenView(ulong roleId, bool initOpenLiuyan = false)
        {
            // Must be set before base.OpenView, because Init, HandleAfterOpenView and the code 1
            // handler read these fields.
            this.roleId = roleId;
            this.initOpenLiuyan = initOpenLiuyan;
            base.OpenView();
        }

        private ulong roleId;
        private bool initOpenLiuyan;
        private uint initOpenMomentId;

        public void OpenView(ulong roleId, uint initOpenMomentId)
        {
            if (IsOpened)
            {
                CloseView();
            }

            // Leaves initOpenLiuyan unchanged.
            this.roleId = roleId;
            this.initOpenMomentId = initOpenMomentId;
            base.OpenView();
        }
        #region  -------------------------添加头像--------------------------------

        /// <summary>
        /// 添加头像按钮点击侦听
        /// </summary>
        private void OnAvatarOptionClick(GameObject obj)
        {
            // Level 40 or VIP 2 unlocks avatar selection; the refusal message is formatted with
            // those two numbers.
            if (MeVo.instance.Level >= 40 || MeVo.instance.vip >= 2)
            {
                Singleton<global::com.game.module.takePhoto.AvatarSelectView>.Instance.OpenView();
            }
            else
            {
                MessageManager.Show(string.Format(LanguageManager.GetWord("PersonalZoneView_1000"), 2, 40), MessageManager.ShowType.NORMAL);
            }
        }

        #endregion


        /// <summary>
        /// 此接口供引导使用
        /// </summary>
        public void OnDongTai()
        {
            // The toggle is null before Init, so this call does nothing until the view has been
            // set up.
            if (ckb_dongtai)
            {
                ckb_dongtai.value = true;
            }
        }
    }
}
