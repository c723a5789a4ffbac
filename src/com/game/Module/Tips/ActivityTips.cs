/*
 * Shows a detail popup for one activity: name, time, level requirement, rule text and reward
 * icons. Callers fill the m_ fields through one of the openViewByVO overloads, which then opens
 * the view. HandleAfterOpenView reads those fields and looks up the level and rules row by
 * m_taskID. ShowAward then lays out the rewards in a grid whose children are reused.
 */
using com.game.data;
using com.game.manager;
using com.game.module.Experience;
using com.game.module.test;
using com.game.module.Tips;
using com.game.utils;
using com.game.vo;
using System;
using UnityEngine;
using PCustomDataType;

namespace com.game.module.Tips
{
    public class ActivityTips : BaseView<ActivityTips>
    {
        private UILabel lab_name;
        private UILabel lab_time;
        private UILabel lab_level;
        private UILabel lab_Desc;
        private ItemAsynCreater itemList;
        private UIScrollView sv_;
        private UIGrid grid_;
        private GameObject temp_item;
        private int num = 0;

        public override bool IsLazyUI
        {
            get { return true; }
        }
		private string m_name;
		private string m_iconID;
		private int m_taskID;
		private int m_each;
		private string m_info;
		private string m_rewards;
		private string m_rewardsBind;
		private int m_limit;

		/// <summary>
		/// Clicking the mask closes the popup; temp_item is the template ShowAward clones when the
		/// grid runs short of children.
		/// </summary>
		protected override void Init()
		{
		    FindInChild<UIWidgetContainer>("mask").onClick = delegate
		    {
		        CloseView();
		    };

		    temp_item = FindChild("temp_item");
		    sv_ = FindInChild<UIScrollView>("reward/sv_");
		    grid_ = FindInChild<UIGrid>("reward/sv_/grid_");
			itemList = FindChild("reward/sv_/grid_").AddComponent<ItemAsynCreater>();
			itemList.itemTemplete = FindChild("reward/sv_/grid_/item");

            lab_name = FindInChild<UILabel>("title");
            lab_time = FindInChild<UILabel>("lab_time");
            lab_level = FindInChild<UILabel>("lab_level");
		    lab_Desc = FindInChild<UILabel>("desc/sv_/lab_desc");
		}

		protected override void HandleAfterOpenView()
		{
		    num = 0;

            lab_name.text = m_name;
		    // An m_info of "0" shows one fixed literal time text; any other value is appended
		    // after the localized time caption.
		    if (m_info.Equals("0"))
		    {
		        lab_time.text = "[bea98e]活动时间：[40ed66]全天";
		    }
		    else
		    {
		        lab_time.text = "[bea98e]" + LanguageManager.GetWord("ActivityTipsView_200") + "[40ed66]" + m_info;
		    }

            SysGuideLimitVo vo = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>((uint)m_taskID);

            // A level of 0 shows one fixed literal text; any other level is formatted into a
            // second literal caption.
            lab_level.text = vo.lvl == 0 ? "[bea98e]参与条件：[40ed66]无" : string.Format("[bea98e]等级：[40ed66]{0}级以上", vo.lvl);

		    // num is reset to 0 on each open and takes the completed count only when
		    // ExperienceMode has an entry for the task.
		    if (Singleton<ExperienceMode>.Instance.Infos.ContainsKey((uint) m_taskID))
		    {
                PLiveness liveness = Singleton<ExperienceMode>.Instance.Infos[(uint)m_taskID];
                num = liveness.count;
            }

		    lab_Desc.text = "[bea98e]" + vo.rules;

            int[] baseRewards = StringUtils.GetStringToInt(m_rewards);
		    ShowAward(baseRewards);
		}

        /// <summary>
        /// Reuses grid children by position, showing each one, and clones temp_item only when the
        /// list outgrows them. Each child gets an ItemContainer for its item id at 0.9 scale.
        /// Leftover children are hidden from the end: with 5 children and 3 ids, children 4 and
        /// then 3 are hidden. A null list hides every child.
        /// </summary>
        private void ShowAward(int[] list)
        {
            ExtendUtils._Reset_(sv_, Vector3.zero);

            int p = 0;
            if (list != null)
            {
                foreach (int itemId in list)
                {
                    Transform content;
                    if (p < grid_.transform.childCount)
                    {
                        content = grid_.transform.GetChild(p);
                        ExtendUtils.SetActive_EX(content.gameObject, true);
                    }
                    else
                    {
                        GameObject obj = GameObject.Instantiate(temp_item);
                        content = obj.transform;
                        UtilsHelper.AddChild(grid_.transform, content, true);
                    }
                    p++;
                    ItemContainer ic = NGUITools.AddMissingComponent<ItemContainer>(content.gameObject);
                    ic.initContainer();
                    ic.setGoods((uint)itemId, 0, true);
                    ic.updateGoodsSprite();
                    ic.transform.localScale = Vector3.one * 0.9f;
                }
            }
            int count = grid_.transform.childCount;
            while (p < count)
            {
                ExtendUtils.SetActive_EX(grid_.transform.GetChild(count -= 1).gameObject, false);
            }
            grid_.Reposition();
        }

        /// <summary>
        /// Copies the daily activity's fields. When ExperienceMode holds an entry under vo.unikey
        /// with a positive totalTimes, that value overrides the table limit. OpenView runs last,
        /// after every field is set.
        /// </summary>
        public void openViewByVO(SysDailyActivityVo vo, float clickX = 0, float clickY = 0)
        {
            m_name = vo.name;
            m_iconID = vo.icon;
            m_taskID = vo.id;
            m_each = vo.each;
            m_rewards = vo.rewards;
            m_rewardsBind = vo.rewards_bind;
            m_limit = vo.limit;
            if (Singleton<ExperienceMode>.Instance.Infos.ContainsKey(vo.unikey))
            {
                PLiveness pLiveness = Singleton<ExperienceMode>.Instance.Infos[vo.unikey];
                if (pLiveness.totalTimes > 0)
                {
                    m_limit = pLiveness.totalTimes;
                }
            }
            m_info = vo.info;
            OpenView();
        }

        /// <summary>
        /// Timed activities have no per-entry value or limit, so both are set to 0, and their
        /// instruction text fills m_info.
        /// </summary>
        public void openViewByVO(SysCrontabActivity vo, float clickX = 0, float clickY = 0)
        {
            m_name = vo.name;
            m_iconID = vo.icon;
            m_taskID = (int)vo.id;
            m_each = 0;
            m_rewards = vo.rewards;
            m_limit = 0;
            m_info = vo.instruction;
            OpenView();
        }
    }
}
