/*
 * Keeps a sorted list of limited-time activities that the player's level admits and that are in
 * state 1 or 2, and reports changes to listeners through DataUpdate codes. Init schedules Update
 * on a vp_Timer. Update and UpdateMsg_53_8 both run Check, which rebuilds and sorts the list and
 * tracks its first entry in lastKey. Clear cancels the timer and resets this state.
 */
using System;
using System.Collections.Generic;
using com.game.vo;
using com.game.module.test;
using com.game.module.Experience;
using com.game.module.SystemData;
using com.game.manager;
using com.game.data;
using XLua;

[Hotfix(HotfixFlag.Stateless)]
public class LimitActFastModel : BaseMode<LimitActFastModel>
{
	/// <summary>
	/// Key of the head activity last announced with Update_key; it is zeroed when the head is not
	/// in state 1, so the next head in state 1 is announced again, even with the same key.
	/// </summary>
	uint lastKey = 0;
	/// <summary>
	/// Codes passed to DataUpdate: UPDATE for list changes, Update_key for a newly open head
	/// activity, Update_click after SetClickedTrue.
	/// </summary>
	public const int UPDATE = 0xff;
	public const int Update_key = 0xaa;
	public const int Update_click = 0xbb;
	private List<SysCrontabActivity> openingActList = new List<SysCrontabActivity>();
	private int timerHandler;
	public bool clicked = false;
	public bool showTalk = false;

	public List<SysCrontabActivity> OpeningActList
	{
		get
		{
			return openingActList;
		}
	}

	public void SetClickedTrue()
	{
		clicked = true;
		showTalk = false;
		DataUpdate(Update_click);
	}

	public void Init()
	{
		// Handle kept so Clear can cancel the repeating Update callback.
		timerHandler = vp_Timer.In(1f, Update, int.MaxValue, 3f);
	}

	public override void Clear()
	{
		clicked = false;
		showTalk = false;
		vp_Timer.CancelById(timerHandler);
		timerHandler = 0;
		lastKey = 0;
		openingActList.Clear();
		base.Clear();
	}

	internal void UpdateMsg_53_8()
	{
		Check();
		// UPDATE is raised here even if Check already raised it.
		DataUpdate(UPDATE);
	}

	public void TriggerUpdate()
	{
		DataUpdate(UPDATE);
	}

	void Check()
	{
		if (!OpenLevelLimitManager.CheckOpenState(552))
		{
			return;
		}
		// Only a change in count raises UPDATE below, so a list of the same size with different
		// entries does not.
		int before = openingActList.Count;
		openingActList.Clear();
		List<SysCrontabActivity> list = Singleton<ExperienceMode>.Instance.GetActLimitList();
		if (list != null)
		{
			foreach (SysCrontabActivity item in list)
			{
				if (item.level <= MeVo.instance.Level)
				{
					int remanTime = (int)Singleton<ExperienceMode>.Instance.GetLimitActBeginTime(item.key) - ServerTime.Instance.Timestamp;
					int state = ExperienceMode.GetActivityState(item.key);
					if (state == 1 || state == 2)
					{
						openingActList.Add(item);
					}
				}
			}
		}
		if (openingActList.Count > 0)
		{
			openingActList.Sort(Sort);
		}
		if (before != openingActList.Count)
		{
			DataUpdate(UPDATE);
		}
        // A head in state 1 with a new key sets showTalk once. A head in another state resets the
        // flags and lastKey. An empty list resets the flags but keeps lastKey.
        if (openingActList.Count > 0)
        {
            if (ExperienceMode.GetActivityState(openingActList[0].key) == 1)
            {
                if (lastKey != openingActList[0].key)
                {
                    clicked = false;
                    showTalk = true;
                    lastKey = openingActList[0].key;
                    DataUpdate(Update_key);
                }
            }
            else
            {
                clicked = false;
                showTalk = false;
                lastKey = 0;
            }
        }
        else
        {
            clicked = false;
            showTalk = false;
        }
    }

	/// <summary>
	/// State-1 activities come first, with the latest begin time first; the rest follow with the
	/// earliest begin time first. For example, open entries beginning at 100 and 200 sort as 200,
	/// 100.
	/// </summary>
	int Sort(SysCrontabActivity x, SysCrontabActivity y)
	{
		bool openX = ExperienceMode.GetActivityState(x.key) == 1;
		bool openY = ExperienceMode.GetActivityState(y.key) == 1;
		uint beginX = Singleton<ExperienceMode>.Instance.GetLimitActBeginTime(x.key);
		uint beginY = Singleton<ExperienceMode>.Instance.GetLimitActBeginTime(y.key);
		if (openX)
		{
			if (openY)
			{
				return beginX > beginY ? -1 : beginX < beginY ? 1 : 0;
			}
			else
			{
				return -1;
			}
		}
		else
		{
			if (openY)
			{
				return 1;
			}
			else
			{
				return beginX < beginY ? -1 : beginX > beginY ? 1 : 0;
			}
		}
	}

	public bool Has()
	{
		return openingActList.Count > 0;
	}

	public SysCrontabActivity GetFrist()
	{
		return openingActList.Count > 0 ? openingActList[0] : null;
	}

	void Update()
	{
		Check();
	}
}
