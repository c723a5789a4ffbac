using com.game.module.test;
using UnityEngine;

namespace com.game.module.Community
{
	/// <summary>
	/// The guestbook panel inside the community view: leaving a message in the space shown (the
	/// space info's owner).
	/// Messages can be left only in a space of my server.
	/// </summary>
	class CommunityLiuYanView : BaseView<CommunityLiuYanView>
	{
		bool isMy;
		bool isMySev;
		UIInput input;
		UIScrollView scrollView;

		protected override void Init()
		{
			input = FindInChild<UIInput>("input");
			scrollView = FindInChild<UIScrollView>("ScrollView");
			FindInChild<Button>("btn_send").onClick = OnSend;
		}

		/// <summary>
		/// isMy: the space is mine; isMySev: the space is of my server (messages allowed).
		/// </summary>
		public void SetIsMy(bool isMy, bool isMySev)
		{
			this.isMy = isMy;
			this.isMySev = isMySev;
			input.gameObject.SetActive(isMySev);
		}

		/// <summary>
		/// Scrolls the message list back to its top.
		/// </summary>
		public void ResetGl()
		{
			scrollView.ResetPosition();
		}

		void OnSend(GameObject go)
		{
			string content = input.value.Trim();
			if (!isMySev || content == string.Empty)
			{
				return;
			}
			Singleton<CommunityControl>.Instance.AddZoneMessage(Singleton<CommunityMode>.Instance.Info.roleId, 0, content);
			input.value = string.Empty;
		}
	}
}
