using com.game.module.test;
using Com.Game.Module.Chat;
using UnityEngine;

namespace com.game.module.Community
{
	/// <summary>
	/// The menu shown on a player picked in the community view: visit their space or chat with
	/// them (chat only for a player of my server).
	/// </summary>
	class CommunityInteractiveView : BaseView<CommunityInteractiveView>
	{
		ulong roleId;
		ushort servId;
		UILabel labName;
		UILabel labContent;

		protected override void Init()
		{
			labName = FindInChild<UILabel>("name");
			labContent = FindInChild<UILabel>("content");
			FindInChild<Button>("btn_visit").onClick = OnVisit;
			FindInChild<Button>("btn_chat").onClick = OnChat;
			FindInChild<Button>("btn_close").onClick = delegate(GameObject o) { gameObject.SetActive(false); };
		}

		public void SetData(ulong roleId, string name, ushort servId, string content, uint lvl = 0, string customIcon = "", string guildName = "", byte job = 0)
		{
			this.roleId = roleId;
			this.servId = servId;
			labName.text = name;
			labContent.text = content;
		}

		void OnVisit(GameObject go)
		{
			gameObject.SetActive(false);
			Singleton<CommunityControl>.Instance.GetInfo(roleId);
		}

		void OnChat(GameObject go)
		{
			gameObject.SetActive(false);
			Singleton<ChatMode>.Instance.requestChatRoleInfo(roleId, (int)ChatMode.ChatRequestInfoType.OTHER_PERSON);
		}
	}
}
