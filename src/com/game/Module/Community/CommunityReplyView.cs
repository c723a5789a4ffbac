using com.game.module.test;
using PCustomDataType;
using UnityEngine;

namespace com.game.module.Community
{
	/// <summary>
	/// The reply panel inside the community view: comments on one moment, or replies to a comment
	/// picked by its link. Sending goes to the server; BackToDynamics returns to the view it was
	/// opened from.
	/// </summary>
	class CommunityReplyView : BaseView<CommunityReplyView>
	{
		PZoneMoment zoneMoment;
		IView backView;
		UIInput input;
		UILabel labTitle;
		/// <summary>
		/// The comment being answered, 0 when the reply is a comment on the moment itself.
		/// </summary>
		uint replyCommentId;

		protected override void Init()
		{
			input = FindInChild<UIInput>("input");
			labTitle = FindInChild<UILabel>("title");
			FindInChild<Button>("btn_send").onClick = OnSend;
			FindInChild<Button>("btn_back").onClick = delegate(GameObject o) { BackToDynamics(); };
		}

		/// <summary>
		/// Shows the panel for a moment; back is the view to show again afterwards.
		/// </summary>
		public void SetPZoneMoment(PZoneMoment moment, IView back)
		{
			zoneMoment = moment;
			backView = back;
			replyCommentId = 0;
			OpenView();
			gameObject.SetActive(true);
			labTitle.text = moment.name;
			input.value = string.Empty;
		}

		/// <summary>
		/// A click on a comment link "commentId#name": the next send answers that comment.
		/// </summary>
		public void SetReply(string url)
		{
			if (string.IsNullOrEmpty(url))
			{
				return;
			}
			string[] parts = url.Split('#');
			uint id;
			if (uint.TryParse(parts[0], out id))
			{
				replyCommentId = id;
				labTitle.text = parts.Length > 1 ? parts[1] : string.Empty;
			}
		}

		void OnSend(GameObject go)
		{
			string content = input.value.Trim();
			if (zoneMoment == null || content == string.Empty)
			{
				return;
			}
			if (replyCommentId != 0)
			{
				Singleton<CommunityControl>.Instance.RepZoneRepComment(replyCommentId, content);
			}
			else
			{
				Singleton<CommunityControl>.Instance.RepZoneComment(zoneMoment.id, content);
			}
			input.value = string.Empty;
		}

		/// <summary>
		/// Hides the panel and shows the view it was opened from.
		/// </summary>
		public void BackToDynamics()
		{
			if (gameObject != null)
			{
				gameObject.SetActive(false);
			}
			if (backView is CommunityDynamicsView)
			{
				((CommunityDynamicsView)backView).gameObject.SetActive(true);
			}
			else if (backView is CommunityTipsView)
			{
				((CommunityTipsView)backView).gameObject.SetActive(true);
			}
		}
	}
}
