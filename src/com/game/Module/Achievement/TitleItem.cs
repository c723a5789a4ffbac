/*
 * Drives one row of the title list. It caches its child objects on first use, shows or hides
 * itself based on the title data and ownership, and sends its title to AchievementTitleView's
 * detail panel when selected. For rank titles it lights an effect while the row sits near the
 * height of the container marker.
 */
using UnityEngine;
using com.game.data;
using com.game.module.fight;
using com.game.Public.Message;
using Com.Game;
using Com.Game.Module.Role;
using com.game.module.test;
using com.game;

namespace com.game.module.Achievement
{
	class TitleItem : MonoBehaviour
	{
		bool isInited;
		GameObject title;
		GameObject effect;
		UIToggle tog;
		SysTitleVo data;
		UISprite mask;
		UISprite bg;

		void Init()
		{
			isInited = true;
			title = gameObject.FindChild("title");
			effect = gameObject.FindChild("title/0/effect");
			mask = title.FindInChild<UISprite>("mask");
			bg = title.FindInChild<UISprite>("bg");
			tog = gameObject.FindInChild<UIToggle>(null);
			tog.startsActive = false;
			tog.onStateChange = OnStateChange;
		}

		void OnStateChange(bool state)
		{
			if (state && data != null)
			{
				Singleton<AchievementTitleView>.Instance.UpdateCurTitle(data);
			}
		}

		void FixedUpdate()
		{
			// Example: with the marker at Y 1.0, a row at 1.3 turns the effect on, and the effect
			// turns off once the row moves past 1.5 or below 0.5.
			if (data.res_type == (uint)AchievementTitleView .SubViewType .rank)
			{
				float curY = transform.position.y;
				float contPos = Singleton<AchievementTitleView>.Instance.containerPos.y;
				if (effect.activeSelf == false && curY < contPos + 0.5f && curY > contPos - 0.5f)
				{
					effect.SetActive(true);
				}
				else if (effect.activeSelf == true)
				{
					if (curY > contPos + 0.5f || curY < contPos - 0.5f)
					{
						effect.SetActive(false);
					}
				}
			}
		}

		/// <summary>
		/// Returns whether the row is visible; the view uses this on reset to select the first row
		/// that is shown.
		/// </summary>
		public bool UpdateData(SysTitleVo vo, bool filter = false, bool reset = true)
		{
			data = vo;
			if (isInited == false)
			{
				Init();
			}
			bool have = Singleton<RoleMode>.Instance.HaveTitle((uint)vo.id);
			// With the owned-only filter on, unowned titles are hidden and report false.
			if (filter == true && have == false)
			{
                gameObject.SetActive(false);
				return false;
			}

			// A zero scale hides the mask for owned titles, while unowned titles keep it at full
			// size.
			mask.transform.localScale = have ? Vector3.zero : Vector3.one;

			// Only a reset lets SetTitleTools redraw the title and decide visibility; otherwise
			// the row keeps its earlier look and active state.
			if (reset)
			{
				bool state = RoleMode.SetTitleTools(title, vo, bg);
				gameObject.SetActive(state);
			}
			return gameObject.activeSelf;
		}

		public void Select(bool selected)
		{
			tog.value = selected;
			if (data != null && selected == true)
			{
				Singleton<AchievementTitleView>.Instance.UpdateCurTitle(data);
			}
		}




	}
}
