/*
 * Edits the player's signature. OpenView(desc) keeps the current text, HandleAfterOpenView copies
 * it into the input once the view is open, and OnSave sends the trimmed input to
 * CommunityControl.SetNote and closes.
 */
using com.game.module.test;
using UnityEngine;

namespace com.game.module.Community
{
	/// <summary>
	/// Editing my signature.
	/// </summary>
	class CommunitySetDescView : BaseView<CommunitySetDescView>
	{
		public override string url { get { return "UI/Community/CommunitySetDescView.assetbundle"; } }
		public override ViewLayer layerType { get { return ViewLayer.HighLayer; } }

		string desc;
		UIInput input;

		protected override void Init()
		{
			input = FindInChild<UIInput>("input");
			FindInChild<Button>("btn_ok").onClick = OnSave;
			FindInChild<Button>("btn_close").onClick = OnClickClose;
		}

		public void OpenView(string desc)
		{
			this.desc = desc;
			OpenView();
		}

		protected override void HandleAfterOpenView()
		{
			input.value = desc;
		}

		void OnSave(GameObject go)
		{
			// Only leading and trailing spaces are cut, so an all-space entry is sent as an empty
			// note.
			Singleton<CommunityControl>.Instance.SetNote(input.value.Trim());
			CloseView();
		}
	}
}
