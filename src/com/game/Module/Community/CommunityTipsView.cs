using System.Text;
using com.game.module.test;
using PCustomDataType;

namespace com.game.module.Community
{
	/// <summary>
	/// The panel inside the community view listing the moments that got new replies.
	/// </summary>
	class CommunityTipsView : BaseView<CommunityTipsView>
	{
		UILabel labTips;

		protected override void Init()
		{
			labTips = FindInChild<UILabel>("tips");
		}

		/// <summary>
		/// Shows the reply tips CommunityMode holds, one moment a line.
		/// </summary>
		public void UpdateTips()
		{
			if (!isInited)
			{
				OpenView();
			}
			StringBuilder sb = new StringBuilder();
			foreach (PZoneMoment moment in Singleton<CommunityMode>.Instance.zoneMomentCommentTips)
			{
				if (sb.Length > 0)
				{
					sb.Append('\n');
				}
				sb.Append(moment.name).Append(": ").Append(moment.content);
			}
			labTips.text = sb.ToString();
		}
	}
}
