using com.game.module.test;
using UnityEngine;

namespace com.game.module.Community
{
	/// <summary>
	/// My space settings: sex (1 man, 2 woman), city and birthday (numbers as the server keeps
	/// them).
	/// </summary>
	class CommunitySettingView : BaseView<CommunitySettingView>
	{
		public override string url { get { return "UI/Community/CommunitySettingView.assetbundle"; } }
		public override ViewLayer layerType { get { return ViewLayer.HighLayer; } }

		UIToggle togMan;
		UIInput inpCity;
		UIInput inpBirthday;

		protected override void Init()
		{
			togMan = FindInChild<UIToggle>("sex/man");
			inpCity = FindInChild<UIInput>("city");
			inpBirthday = FindInChild<UIInput>("birthday");
			FindInChild<Button>("btn_ok").onClick = OnSave;
			FindInChild<Button>("btn_close").onClick = OnClickClose;
		}

		/// <summary>
		/// Sends the sex, and the city and birthday when they are numbers.
		/// </summary>
		void OnSave(GameObject go)
		{
			Singleton<CommunityControl>.Instance.SetSex((byte)(togMan.value ? 1 : 2));
			uint city;
			if (uint.TryParse(inpCity.value, out city))
			{
				Singleton<CommunityControl>.Instance.SetCity(city);
			}
			uint birthday;
			if (uint.TryParse(inpBirthday.value, out birthday))
			{
				Singleton<CommunityControl>.Instance.Setbirthday(birthday);
			}
			CloseView();
		}
	}
}
