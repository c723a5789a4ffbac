/*
 * One entry of the left ranking list. It caches its child widgets once, shows a lock, an
 * in-progress marker and a name from its CompeteRankVo, and keeps a red dot in sync from
 * ActivityMode. Turning its toggle on either reports the day a locked ranking opens or hands the
 * entry to CompeteActivityView.OnSelectItem.
 */
using Assets.Scripts.com.game.module.Activity;
using com.game.module.test;
using UnityEngine;
using com.game.manager;
using System;
using com.game.data;
using com.game.Public.Message;

namespace Com.Game.Module.Activity
{
    public class LeftItem : MonoBehaviour
    {
        public CompeteRankVo vo;
        private UIToggle tog;
        private UILabel label1;
        private UILabel label2;
        private bool isInited;
        private GameObject hd;
        private UISprite bg;
        private GameObject suo;
        private GameObject doing;

        /// <summary>
        /// Runs once, called from UpdateData. It hooks the toggle callback and hides the red dot
        /// until FixedUpdate sets it.
        /// </summary>
        public void Init()
        {
            if (!isInited)
            {
                isInited = true;

                tog = gameObject.GetComponent<UIToggle>();
                tog.onStateChange = OnSelectItem;

                label1 = NGUITools.FindInChild<UILabel>(this.gameObject, "hightlight/name");
                label2 = NGUITools.FindInChild<UILabel>(this.gameObject, "background/name");
                hd = gameObject.FindChild("hhhd");
                suo = gameObject.FindChild("suo");
                hd.SetActive_EX(false);
                bg = gameObject.FindInChild<UISprite>("background");
                doing = gameObject.FindChild("doing");
            }
        }

        private void FixedUpdate()
        {
            // Polls on each physics step, so vo must be set by UpdateData before this runs.
            hd.SetActive_EX(Singleton<ActivityMode>.Instance.CheckRankHHHDByType(vo.rankType));
        }

        public void Select()
        {
            tog.value = true;
        }

        private void OnSelectItem(Boolean state)
        {
            if (state)
            {
                // A locked entry (state 0) is not shown on the right; the view's last selected
                // toggle is switched back on so the selection returns there.
                if (vo.info.state == 0)
                {
                    // The message uses the day of the first config row whose tab equals the
                    // entry's name.
                    SysListActivityVo sys = BaseDataMgr.instance.GetDataListByType<SysListActivityVo>().Find(o => o.tab == vo.name);
                    MessageManager.Show(string.Format("该排行榜开服第{0}天开启", sys.day), MessageManager.ShowType.NORMAL);
                    Singleton<CompeteActivityView>.Instance.curTog.value = true;
                }
                else
                {
                    //发消息更新右侧，显示数据
                    Singleton<CompeteActivityView>.Instance.OnSelectItem(vo, tog);
                }
            }
        }

        public void UpdateData(CompeteRankVo vo)
        {
            this.vo = vo;

            Init();

            bool locked = vo.info.state == 0;
            bool selected = vo.info.state == 1;

            suo.SetActive(locked);
            doing.SetActive(selected);

            // A locked entry that is not the next to open shows a placeholder instead of its name.
            // The highlight and background labels always get the same text.
            if (locked && !vo.isNext)
            {
                label2.text = label1.text = "? ? 榜";
            }
            else
            {
                label2.text = label1.text = vo.name;
            }
        }
    }
}
