/*
 * Keeps the flags that the guide system shares between its views and script steps: whether a guide
 * is shown, whether a button step is running, which guide id is current, and a short window after
 * main-screen icons are pointed at. Setting CurGuideId also recomputes whether the main view
 * accepts input. Setting IsShowGuide raises ShowGuideStatuUpdate through DataUpdate.
 */
using com.game.data;
using com.game.module.map;
using com.game.module.main;
using com.game.module.test;
using com.game.sound;
using com.game.vo;


using UnityEngine;
using Com.Game.Module.Waiting;
using Com.Game.Module.Role;
using Com.Game.Module.Story;

namespace com.game.module.Guide
{
    public class GuideModel : BaseMode<GuideModel>
    {
        private bool _isInGuideMainIcon;

        /// <summary>
        /// 是否指向了主界面按钮
        /// </summary>
        public bool IsInGuideMainIcon
        {
            get { return _isInGuideMainIcon; }
            // Every assignment turns the flag on, whatever value is given, and restarts a
            // one-second timer that turns it off. Repeated sets therefore keep it true until one
            // second after the last set.
            set
            {
                _isInGuideMainIcon = true;
                if (timerId != 0)
                {
                    vp_Timer.CancelById(timerId);
                }
                timerId = vp_Timer.In(1f, delegate
                {
                    _isInGuideMainIcon = false;
                    timerId = 0;
                });
            }
        }

        public bool IsFirstGuideMap(uint mapId)
        {
            // Only map 20011 counts, and only while the player's level is 3 or lower.
            return mapId == 20011 && MeVo.instance.Level <= 3;
        }

        public const int ShowGuideStatuUpdate = 1;

        bool _isShowGuide = false;
        public bool _bGuideShowing = false;

        public bool IsGuideShowing
        {
            get
            {
                return _bGuideShowing;
            }
            set
            {
                _bGuideShowing = value;
            }
        }

        /// <summary>
        /// 当前正在进行指引逻辑引导
        /// </summary>
        public bool FlyingGuideButton = false;

        /// <summary>
        /// 正在执行指引脚本中的点击功能节点
        /// </summary>
        public bool IsInButtonGuide = false;

        int timerId = 0;

        /// <summary>
        /// 强制指引中商城装备ID
        /// </summary>
        public uint RealWeaponId;

        /// <summary>
        /// 强制指引者商城时装 ID
        /// </summary>
        public uint RealFashionId;

        /// <summary>
        /// 强制指引中商城翅膀ID
        /// </summary>
        public uint RealWingId;

        public const int GUIDE_AHEAD_JUMP1 = 100001;
        public const int GUIDE_AHEAD_JUMP2 = 100002;

        public const int GUIDE_CLIMB = 100101;

        public const int GUIDE_MOVE = 100201;

        public const int GUIDE_ATTACK = 100301;

        private int _curGuideId;

        public int CurGuideId
        {
            get { return _curGuideId; }

            set
            {
                // The id is stored first so IsSpecialGuide sees the new value. The main view
                // accepts input outside a story, or when the story allows operation, or during
                // either jump guide.
                _curGuideId = value;
                Singleton<MainView>.Instance.CanOperate = (!MapMode.InStory || Singleton<StoryMode>.Instance.StoryCanOperate || IsSpecialGuide);
            }
        }

        public bool IsSpecialGuide
        {
            get
            {
                return CurGuideId == GUIDE_AHEAD_JUMP1 || CurGuideId == GUIDE_AHEAD_JUMP2;
            }
        }

        public bool IsShowGuide
        {
            get { return _isShowGuide; }
            set
            {
                // Listeners are notified on every assignment, even when the value does not change.
                _isShowGuide = value;
                DataUpdate(ShowGuideStatuUpdate);
            }
        }

        public void SetObjectActive(bool value)
        {
            foreach (var item in AppMap.Instance.playerList)
            {
            }
        }
    }
}
