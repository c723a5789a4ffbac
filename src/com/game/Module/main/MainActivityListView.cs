/*
 * Popup grid of function buttons cloned from the template "btn_qiandao". Init registers activity
 * entries, each a key with background and name sprite names, then initView takes the template as
 * the first button. openActivityView or openBenefitView opens the view and calls setItems with the
 * matching lists. setItems clones buttons until there are enough, lays them out three per row,
 * names each by its key and hides the rest. A click closes all views and opens the view that
 * matches the button's name.
 */
using Com.Game.Module.Activity;
using Com.Game.Module.Arena;
using com.game.module.LoginAward;
using com.game.module.Mail;
using Com.Game.Module.Role;
using com.game.module.test;
using com.game.vo;
using System.Collections.Generic;
using UnityEngine;

namespace com.game.module.main
{
	public class MainActivityListView : BaseView<MainActivityListView>
	{
		private GameObject btnObj;

		private List<Button> activityButtons;

		private List<string> activityFuncNames = new List<string>();

		private Dictionary<string, string> activityBgImages = new Dictionary<string, string>();

		private Dictionary<string, string> activityNameImages = new Dictionary<string, string>();

		private List<string> benefitFuncNames = new List<string>();

		private Dictionary<string, string> benefitBgImages = new Dictionary<string, string>();

		private Dictionary<string, string> benefitNameImages = new Dictionary<string, string>();

		public override ViewLayer layerType => ViewLayer.NoneLayer;

		/// <summary>
		/// Registration order is the display order in the grid.
		/// </summary>
		protected override void Init()
		{
			SetActivityImage("wxt", "icon_fyb", "wangxiantai");
			SetActivityImage("dzfc", "icon_dzfc", "douzhanfachang");
			SetActivityImage("dmdb", "icon_dzfc", "douzhanfachang");
			initView();
		}

		/// <summary>
		/// The key is appended to the list before the Dictionary.Add calls, so a repeated key
		/// throws after the list has already grown.
		/// </summary>
		private void SetActivityImage(string key, string bgImage, string nameImage)
		{
			activityFuncNames.Add(key);
			activityBgImages.Add(key, bgImage);
			activityNameImages.Add(key, nameImage);
		}

		private void SetBenefitImage(string key, string bgImage, string nameImage)
		{
			benefitFuncNames.Add(key);
			benefitBgImages.Add(key, bgImage);
			benefitNameImages.Add(key, nameImage);
		}

		private void initView()
		{
			activityButtons = new List<Button>();
			btnObj = FindChild("btn_qiandao");
			Button component = btnObj.GetComponent<Button>();
			activityButtons.Add(component);
			component.onClick = activityItemOnClick;
			FindInChild<UIWidgetContainer>("background").onClick += tipbgOnClick;
		}

		/// <summary>
		/// setItems renames each button to its key, so the switch dispatches on that key; a name
		/// with no case only closes views.
		/// </summary>
		private void activityItemOnClick(GameObject go)
		{
			// All views are closed first, then the target view is opened, and finally this popup
			// closes itself.
			ViewManager.CloseAllView();
			switch (go.name)
			{
			case "qd":
				if (OpenLevelLimitManager.CheckOpenState(16, false))
				{
					Singleton<LoginAwardView>.Instance.OpenView();
				}
				break;
			case "dljl":
				Singleton<ActivityView>.Instance.OpenView();
				break;
			case "youjian":
				Singleton<MailView>.Instance.OpenView();
				break;
			case "fyb":
				Singleton<ArenaView>.Instance.OpenArenaMainView();
				break;
			case "phb":
				break;
			}
			CloseView();
		}

		public void openBenefitView()
		{
			setItems(benefitFuncNames, benefitBgImages, benefitNameImages);
		}

		public void openActivityView()
		{
			setItems(activityFuncNames, activityBgImages, activityNameImages);
		}

		/// <summary>
		/// Buttons are only ever added, never destroyed: five keys with one existing button create
		/// four clones, and any surplus is hidden. The grid places index j at x = -90 + 80·(j % 3)
		/// and y = 88.5 − 100·(j / 3), so j = 4 lands at (-10, -11.5).
		/// </summary>
		private void setItems(List<string> FuncNames, Dictionary<string, string> bgImages, Dictionary<string, string> nameImages)
		{
			OpenView();
			int buttonCount = activityButtons.Count;
			int funcCount = FuncNames.Count;
			for (int i = 0; i < funcCount - buttonCount; i++)
			{
				GameObject gameObject = UnityEngine.Object.Instantiate(btnObj);
				gameObject.gameObject.name = btnObj.gameObject.name;
				gameObject.transform.parent = btnObj.transform.parent;
				gameObject.transform.localPosition = Vector3.zero;
				gameObject.transform.localRotation = Quaternion.identity;
				gameObject.transform.localScale = Vector3.one;
				NGUITools.SetLayer(gameObject, LayerMask.NameToLayer("NGUI"));
				Button component = gameObject.GetComponent<Button>();
				component.onClick = activityItemOnClick;
				activityButtons.Add(component);
			}
			for (int j = 0; j < activityButtons.Count; j++)
			{
				if (j < funcCount)
				{
					string text = FuncNames[j];
					activityButtons[j].SetActive(vis: true);
					activityButtons[j].gameObject.name = text;
					int col = j % 3;
					int row = j / 3;
					activityButtons[j].gameObject.transform.localPosition = new Vector3(-90f + col * 80, 88.5f - row * 100, 0f);
					// Sprite names are derived by appending "_2" and "_1" to the key's background
					// name.
					Singleton<MainView>.Instance.SetFuncIcon(activityButtons[j], bgImages[text] + "_2", bgImages[text] + "_1", nameImages[text]);
				}
				else
				{
					activityButtons[j].SetActive(vis: false);
				}
			}
		}

		private void tipbgOnClick(GameObject go)
		{
			CloseView();
		}

		/// <summary>
		/// Only active buttons can match, so hidden surplus buttons are skipped; returns null when
		/// none matches.
		/// </summary>
		public Button GetGuideButton(string name)
		{
			for (int i = 0; i < activityButtons.Count; i++)
			{
				if (activityButtons[i].name == name && activityButtons[i].gameObject.activeInHierarchy)
				{
					return activityButtons[i];
				}
			}
			return null;
		}
	}
}
