/*
 * Lets the player forward a community moment with an optional message. OpenView records the
 * moment's id and picks what to quote, then opens the view. If the moment already quotes another,
 * that quoted one is used; otherwise a new info object gets the moment's own fields.
 * HandleAfterOpenView fills the quote widget from that info. Send passes the id and typed text to
 * CommunityControl.Forward and closes.
 */
using com.game.data;
using com.game.module.test;
using UnityEngine;

namespace com.game.module.Community
{
	class CommunityForwardView : BaseView<CommunityForwardView>
	{
		public override string url { get { return "UI/Community/CommunityForwardView.assetbundle"; } }
		public override bool isDestroy { get { return true; } }
		public override ViewLayer layerType { get { return ViewLayer.MiddleLayer; } }



		QuoteItem quoteItem;
		PCustomDataType.PZoneMomentForwardInfo openInfo;
		uint forwardId;
		UIInput input;
		GameObject emotionPkgView;
		float curHeight;
		
		protected override void Init()
		{
			FindInChild<Button>("btn_cancel").onClick = (GameObject o) => { CloseView(); };
			FindInChild<Button>("btn_send").onClick = OnSend;

			quoteItem = new QuoteItem(FindChild("quote"));
			input = FindInChild<UIInput>("desc");
			emotionPkgView = FindInChild<Transform>("bq").gameObject;
			emotionPkgView.SetActive(false);
			// The emoji panel is set up and opened by CommunityView, with typed emoji going into
			// this view's input field.
			Singleton<CommunityView>.Instance.initEmotions(emotionPkgView);
			FindInChild<Button>("btn_biaoqing").onClick = (GameObject o) => { Singleton<CommunityView>.Instance.OpenEmotions(input, emotionPkgView); };
		}

		protected override void HandleAfterOpenView()
		{
			// QuoteItem.SetData adds its height to curHeight through the ref parameter.
			quoteItem.SetData(openInfo, ref curHeight);
			// Hides the picture row after SetData has filled it, so only the quoted text and
			// author show in this dialog.
			quoteItem.objItem.SetActive(false);
		}

		private void OnSend(GameObject go)
		{
			// forwardId always holds the tapped moment's id, set in OpenView.
			Singleton<CommunityControl>.Instance.Forward(forwardId, input.value);
			CloseView();
		}

		public void OpenView(PCustomDataType.PZoneMoment zone)
		{
			forwardId = zone.id;
			if (zone.forwardMoment.Count > 0)
			{
				openInfo = zone.forwardMoment[0];
                // openInfo is the same object as zone.forwardMoment[0], so it is not changed here.
			}
			else
			{
				// Only author, text, time and id fields are copied, so the quote shows the moment
				// itself as its own original.
				openInfo = new PCustomDataType.PZoneMomentForwardInfo();
				openInfo.birthday = zone.birthday;
				openInfo.content = zone.content;
				openInfo.customIcon = zone.customIcon;
				openInfo.id = zone.id;
				openInfo.job = zone.job;
				openInfo.name = zone.name;
				openInfo.roleId = zone.roleId;
				openInfo.servId = zone.servId;
				openInfo.sex = zone.sex;
				openInfo.time = zone.time;
			}
			
			// openInfo is set before this call because HandleAfterOpenView fills the quote from
			// it.
			OpenView();
		}
	}
}
