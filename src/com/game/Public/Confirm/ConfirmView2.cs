/*
 * Extends ConfirmView with a "don't show again" checkbox and its own prefab, which is loaded once
 * and kept in a static field shared by all instances. If the box is ticked when OK is clicked, the
 * view's cmd joins a static list. After that, OpenView for that cmd runs the OK callback at once
 * without showing the dialog.
 */
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.module;
using UnityEngine;

namespace com.game.Public.Confirm
{
	public class ConfirmView2 : ConfirmView
	{
		public static List<string> NotTipsList = new List<string>();
		
		/// <summary>
		/// Every UpdateInfo resets the checkbox to this value.
		/// </summary>
		public static bool defultCkbValue = false;
		
		protected static GameObject viewPrefab2;

		protected static string url2
		{
			get { return "UI/Confirm/ConfirmView2.assetbundle"; }
		}

		private UIToggle checkBox;

		private UILabel notTips;

		protected override void Init()
		{
			checkBox = NGUITools.FindInChild<UIToggle>(gameObject, "tanchuang1/notTips/ckb_danxuan_gou");
			notTips = NGUITools.FindInChild<UILabel>(gameObject, "tanchuang1/notTips/label");

			base.Init();
		}
		
		protected override void UpdateInfo()
		{
			base.UpdateInfo();

			notTips.text = LanguageManager.GetWord("ConfirmView2_100");

			checkBox.value = defultCkbValue;
		
			base.UpdateInfo();
		}

		protected override void OkOnClick(GameObject go)
		{
			if (checkBox.value) 
			{ 
				NotTipsList.Add(this.cmd);
			}

			base.OkOnClick(go);
		}

		protected override void OpenView()
		{
			if(NotTipsList.IndexOf(this.cmd) != -1)
			{
				if(okClickedCallback != null)
				{
					okClickedCallback();
				}
				return;
			}

			base.OpenView();
		}

		protected override void LoadViewCallBack(GameObject prefab)
		{
			// Only the first load stores the prefab and builds the view; SetToLayerTopUI runs on
			// every callback.
			if (null == viewPrefab2)
			{
				viewPrefab2 = prefab;
				CreateView();
			}
			
			SetToLayerTopUI();
		}
		
		protected override void CreateView()
		{
			gameObject = NGUITools.AddChild(ViewTree.go, viewPrefab2);
			gameObject.SetActive(true);
			Init();
			UpdateInfo();
			AdjustButtons();
		}

		protected override void LoadView()
		{
			// Later opens reuse the cached prefab without loading it again.
			if (null == viewPrefab2)
			{
				AssetManager.Instance.LoadAsset<GameObject>(url2, LoadViewCallBack, null, true, true, Priority.fastUI);
			}
			else
			{
				CreateView();
			}
		}

		public override void CloseView()
		{
			base.CloseView();
		}
	}
}
