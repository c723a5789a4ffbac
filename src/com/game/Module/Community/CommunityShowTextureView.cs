/*
 * Shows one picture full size on the top layer. OpenView(path) keeps the path, HandleAfterOpenView
 * loads it into the loader on the texture child, and a click on that texture closes the view.
 */
using com.game.module.test;
using UnityEngine;

namespace com.game.module.Community
{
	/// <summary>
	/// Shows a picture of a moment full size; a click closes it.
	/// </summary>
	class CommunityShowTextureView : BaseView<CommunityShowTextureView>
	{
		public override string url { get { return "UI/Community/CommunityShowTextureView.assetbundle"; } }
		public override ViewLayer layerType { get { return ViewLayer.TopLayer; } }

		string path;
		UITextureLoader loader;

		protected override void Init()
		{
			// AddMissingComponent adds the loader only if the child has none.
			loader = NGUITools.AddMissingComponent<UITextureLoader>(FindChild("texture"));
			FindInChild<UIWidgetContainer>("texture").onClick = OnClickClose;
		}

		public void OpenView(string path)
		{
			this.path = path;
			OpenView();
		}

		protected override void HandleAfterOpenView()
		{
			loader.Load(path);
		}
	}
}
