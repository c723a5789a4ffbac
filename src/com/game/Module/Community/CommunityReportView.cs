/*
 * Reports a community moment. OpenView(moment) keeps the moment and opens the dialog, and Init
 * binds the four reason toggles and the two buttons. OnReport sends the moment id, the chosen
 * reason and the typed text through CommunityControl.ReportMoments, then closes.
 */
using com.game.module.test;
using PCustomDataType;
using UnityEngine;

namespace com.game.module.Community
{
	/// <summary>
	/// Reporting a moment: a reason (the toggle picked, 1 to 4) and a description.
	/// </summary>
	class CommunityReportView : BaseView<CommunityReportView>
	{
		public override string url { get { return "UI/Community/CommunityReportView.assetbundle"; } }
		public override ViewLayer layerType { get { return ViewLayer.HighLayer; } }

		const int REASON_COUNT = 4;

		PZoneMoment zoneMoment;
		UIToggle[] togReason = new UIToggle[REASON_COUNT];
		UIInput input;

		protected override void Init()
		{
			for (int i = 0; i < REASON_COUNT; i++)
			{
				togReason[i] = FindInChild<UIToggle>("reason/" + (i + 1));
			}
			input = FindInChild<UIInput>("input");
			FindInChild<Button>("btn_ok").onClick = OnReport;
			FindInChild<Button>("btn_close").onClick = OnClickClose;
		}

		public void OpenView(PZoneMoment moment)
		{
			zoneMoment = moment;
			OpenView();
		}

		void OnReport(GameObject go)
		{
			// Later toggles overwrite earlier ones, so with toggles 2 and 4 both on the reason is
			// 4. With none on it stays 0, nothing is sent and the dialog stays open.
			byte reason = 0;
			for (int i = 0; i < REASON_COUNT; i++)
			{
				if (togReason[i].value)
				{
					reason = (byte)(i + 1);
				}
			}
			if (reason == 0)
			{
				return;
			}
			Singleton<CommunityControl>.Instance.ReportMoments(zoneMoment.id, reason, input.value);
			CloseView();
		}
	}
}
