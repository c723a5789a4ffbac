/*
 * Hosts the achievement window. It binds the overview, title and history singletons to their child
 * objects, and a menu of toggles opens and closes the overview and title sub-views. Opening the
 * window forces the overview toggle on, and closing it closes both toggled sub-views. Update
 * refreshes the overview tip marker at most once per second.
 */
using UnityEngine;
using com.game.manager;
using com.game.utils;
using com.game.module.fight;
using com.game.Public.Message;
using Com.Game;
using Com.Game.Module.Role;
using com.game.module.test;
using com.game.data;
using com.game;
using com.game.module.effect;
using Com.Game.Module.Arena;

namespace com.game.module.Achievement
{
	public class AchievementView : BaseView<AchievementView>
	{
		public UIToggle tog_title;
		public UIToggle tog_view;

		public GameObject tips_view;
		public GameObject tips_title;

		/// <summary>
		/// Time.time after which Update next refreshes the tip marker.
		/// </summary>
		float nextTime;

		public override string url { get { return "UI/Achievement/AchievementView.assetbundle"; } }

		public override ShowTweenType isShowTween
		{
			get
			{
				return ShowTweenType.NORMAL;
			}
		}

		public override ViewLayer layerType
		{
			get
			{
				return ViewLayer.MiddleLayer;
			}
		}

		public override bool IsHideMainView
		{
			get { return true; }
		}

		public override int panelID
		{
			get { return 226; }
		}

		protected override void Init()
		{
			FindInChild<Button>("btn_close").onClick = o => { CloseView(); };
            AchievementOverview.Instance.gameObject = FindChild("overview");
			AchievementTitleView.Instance.gameObject = FindChild("title");
            AchievementHistoryView.Instance.gameObject = FindChild("history");
			tog_title = FindInChild<UIToggle>("menu/tog_title");
			tog_title.onStateChange = OnTitle;
			// Neither toggle starts on. HandleAfterOpenView switches the overview toggle on, and
			// OnOverview then opens that sub-view.
			tog_title.startsActive = false;

			tog_view = FindInChild<UIToggle>("menu/tog_view");
			tog_view.onStateChange = OnOverview;
			tog_view.startsActive = false;

			tips_view = FindChild("menu/tog_view/tips");
			tips_title = FindChild("menu/tog_title/tips");
			tips_title.SetActive(false);
		}

		public override void Update()
		{
			// Throttles the tip check: with nextTime 5.0, calls before 5.0 return, and the first
			// call at or after 5.0 moves the next check one second later.
			if (Time.time < nextTime)
			{
				return;
			}
			nextTime = Time.time + 1;
			
			tips_view.SetActive(AchievementMode.Instance.isViewTips);
		}

		void OnOverview(bool state)
		{
			if (state)
			{
				AchievementOverview.Instance.OpenView();
			}
			else
			{
				AchievementOverview.Instance.CloseView();
			}
		}

		void OnTitle(bool state)
		{
			if (state)
			{
				AchievementTitleView.Instance.OpenView();
			}
			else
			{
				AchievementTitleView.Instance.CloseView();
			}
		}

		protected override void HandleBeforeCloseView()
		{
			AchievementTitleView.Instance.CloseView();
			AchievementOverview.Instance.CloseView();
		}

		protected override void HandleAfterOpenView()
		{
			tog_view.ForceSetValueTrue();


		}

    }
}
