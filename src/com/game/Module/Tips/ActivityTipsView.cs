/*
 * Shows a compact activity card: name, time, level, per-time reward, remaining attempts,
 * description, icon and a reward grid. Its join button opens the activity, and its info button
 * opens ActivityTips for full details. Each openViewByVO overload stores either a daily or a timed
 * activity and sets OpenType to 0 or 1, and that type decides which record the info button
 * forwards. HandleAfterOpenView turns the stored fields into label text, and ShowAward fills the
 * four-column reward grid from reused children.
 */
using com.game.data;
using com.game.manager;
using com.game.module.Experience;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using System;
using UnityEngine;
using PCustomDataType;

namespace com.game.module.Tips
{
    public class ActivityTipsView : BaseView<ActivityTipsView>
    {
        private UISprite background;
        private UILabel lab_name;
        private UILabel lab_time;
        private UILabel lab_level;
        private UILabel lab_times;
        private UILabel lab_activeReward;
        private UILabel lab_Desc;
        private ItemAsynCreater itemList;
        private UISprite icon;
        private Button btn_join;
        private Button btn_info;
        private UIScrollView sv_;
        private UIGrid grid_;
        private GameObject temp_item;
        private int num = 0;
        public override bool IsLazyUI
        {
            get { return true; }
        }
        private byte OpenType = 0;
        private SysDailyActivityVo CurDailyActivityVo;
        private string m_name;
		private string m_desc;
		private string m_iconID;
		private int m_taskID;
		private int m_each;
		private string m_info;
		private string m_rewards;
		private string m_rewardsBind;
        private int m_limit;
        private SysCrontabActivity CurCrontabActivityVo;

		/// <summary>
		/// The join button passes m_taskID to ExperienceMode.OpenExperieItem and then closes this
		/// card.
		/// </summary>
		protected override void Init()
		{
		    temp_item = FindChild("temp_item");
		    sv_ = FindInChild<UIScrollView>("lab/sv_");
		    grid_ = FindInChild<UIGrid>("lab/sv_/grid_");
		    grid_.maxPerLine = 4;
            lab_name = FindInChild<UILabel>("lab_name");
            lab_time = FindInChild<UILabel>("lab_time");
            lab_level = FindInChild<UILabel>("lab_level");
            lab_activeReward = FindInChild<UILabel>("lab_activeReward");
		    lab_Desc = FindInChild<UILabel>("lab_Desc");
		    lab_times = FindInChild<UILabel>("lab_times");
			icon = FindInChild<UISprite>("icon");
		    itemList = FindChild("lab/sv_/grid_").AddComponent<ItemAsynCreater>();
            itemList.itemTemplete = FindChild("lab/sv_/grid_/item");
			btn_join = FindInChild<Button>("join");
			btn_join.onClick = delegate(GameObject o)
			{
				Singleton<ExperienceMode>.Instance.OpenExperieItem(m_taskID);
				CloseView();
			};
			btn_info = FindInChild<Button>("info");
			btn_info.onClick = delegate(GameObject o)
			{
				
                // OpenType 0 forwards the stored daily record and any other value the timed
                // record, so the matching overload must have run first.
                if (OpenType == 0)
                {
                    Singleton<ActivityTips>.Instance.openViewByVO(this.CurDailyActivityVo, 0, 0);
                }
                else
                {
                    Singleton<ActivityTips>.Instance.openViewByVO(this.CurCrontabActivityVo, 0, 0);
                }
			};
		}

		protected override void HandleAfterOpenView()
		{
		    num = 0;

            lab_name.text = m_name;
		    if (m_info.Equals("0"))
		    {
		        lab_time.text = "[925d3c]" + LanguageManager.GetWord("ActivityTipsView_100");
		    }
		    else
		    {
		        lab_time.text = "[925d3c]" + LanguageManager.GetWord("ActivityTipsView_200") + "[402d27]" + m_info;
		    }

            SysGuideLimitVo vo = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>((uint)m_taskID);

            lab_level.text = vo.lvl == 0 ? LanguageManager.GetWord("ActivityTipsView_500") : string.Format(LanguageManager.GetWord("ActivityTipsView_300"), vo.lvl);
            // An m_each of 0 shows a localized placeholder; any other value shows the number
            // followed by a literal suffix.
            lab_activeReward.text = "[925d3c]" + LanguageManager.GetWord("ActivityTipsView_400") + "[402d27]" + (m_each == 0 ? LanguageManager.GetWord("ActivityTipsView_600") : m_each.ToString() + "/次");

		    // Remaining attempts are the limit minus the count ExperienceMode holds for m_taskID,
		    // floored at 0. For example, limit 5 with count 2 shows 3/5, and count 7 shows 0/5.
		    // With no entry num stays 0, and a limit of 0 shows the placeholder instead of a
		    // fraction.
		    if (Singleton<ExperienceMode>.Instance.Infos.ContainsKey((uint) m_taskID))
		    {
                PLiveness liveness = Singleton<ExperienceMode>.Instance.Infos[(uint)m_taskID];
		        num = m_limit - liveness.count;
		    }
		    if (num < 0)
		    {
		        num = 0;
		    }
            lab_times.text = "[925d3c]" + LanguageManager.GetWord("ActivityTipsView_700") + "[402d27]" + (m_limit == 0 ? LanguageManager.GetWord("ActivityTipsView_600") : num + "/" + m_limit);
            lab_Desc.text = "[925d3c]活动说明:[402d27]"+m_desc;

			icon.SetCommon(m_iconID);

		    int[] baseRewards = StringUtils.GetStringToInt(m_rewards);
		    ShowAward(baseRewards);
		}

        /// <summary>
        /// Uses the same reuse scheme as ActivityTips. Children are reused by index, temp_item is
        /// cloned only past the existing count, and surplus children are hidden from the last one
        /// back before the grid is repositioned.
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
                    ic.transform.localScale = Vector3.one*0.9f;
                }
            }
            int count = grid_.transform.childCount;
            while (p < count)
            {
                ExtendUtils.SetActive_EX(grid_.transform.GetChild(count -= 1).gameObject, false);
            }
            grid_.Reposition();
        }
#region hideThis
        /// <summary>
        /// Keeps the daily record for the info button and sets OpenType to 0. The limit is replaced
        /// by ExperienceMode's totalTimes for vo.unikey when that is positive, so remaining
        /// attempts are computed against that total.
        /// </summary>
        public void openViewByVO(SysDailyActivityVo vo, float clickX = 0, float clickY = 0)
        {
            this.OpenType = 0;
            this.CurDailyActivityVo = vo;

            m_name = vo.name;
		    m_desc = vo.des;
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
        /// Timed activities have no per-time value or limit, so both are 0 and those labels show
        /// the placeholder. OpenType 1 sends the info button to the timed overload.
        /// </summary>
        public void openViewByVO(SysCrontabActivity vo, float clickX = 0, float clickY = 0)
        {
            
            this.OpenType = 1;
            this.CurCrontabActivityVo = vo;
            
            m_name = vo.name;
            m_desc = vo.des;
            m_iconID = vo.icon;
            m_taskID = (int)vo.id;
            m_each = 0;
            m_rewards = vo.rewards;
            m_limit = 0;
            m_info = vo.instruction;
            OpenView();
        }
#endregion
    }
}
