/*
 * Shows a twelve-key numeric pad as a top-layer view under a caller-given parent, and reports the
 * typed number through an OnKeyBoard callback after each key press. The public OpenView overload
 * stores the start value, parent, offset and callback and then opens the view. Init reads those
 * fields to place the pad and builds the keys. Each key's click handler uses the key's object name
 * to choose between appending a digit, clearing and confirming.
 */
using com.game.module.test;
using UnityEngine;

namespace Com.Game.Module.KeyBoard {
	public class KeyBoardView: BaseView<KeyBoardView> {
		private UIGrid grid;
		private GameObject itemMode;
		/// <summary>
		/// Digits typed since OpenView. The clamp in onClick keeps this at most "999", so int.Parse
		/// never sees more than four digits.
		/// </summary>
		private string numstr;
		private string originalNum;
		private GameObject parentMode;
		private Vector3 padPosition;
		private OnKeyBoard UpdateInfo;

		public override string url
		{
			get { return "UI/KeyBoard/KeyBoardView.assetbundle"; }
		}

		public override bool isDestroy
		{
			get { return true; }
		}

		public override ViewLayer layerType
		{
			get { return ViewLayer.TopLayer; }
		}

		protected override void Init() {
			gameObject.transform.SetParent(parentMode.transform);
			gameObject.transform.localPosition = padPosition;
			gameObject.transform.localScale = Vector3.one; 

			FindInChild<UIWidgetContainer>("mask").onClick = delegate { 
				CloseView();
			};
			grid = FindInChild<UIGrid>("items");
			itemMode = FindChild("items/1"); 
			InitInfo();
		}

		private void InitInfo() {
			for (var i = 1;i <= 12; i++) {
				var items = NGUITools.FindChild(grid.gameObject, i.ToString());
				if (items == null) {
					items = NGUITools.AddChild(grid.gameObject, itemMode);
					items.name =  i.ToString();
				}
				var num = NGUITools.FindInChild<UILabel>(items, "num");
				var btn = NGUITools.FindInChild<Button>(items, "bg");
				btn.onClick = onClick;
				if (i == 10) {
					num.text = "清除";
				} else if (i == 11) {
					num.text = "0";
				} else if (i == 12) {
					num.text = "确定";
				} else {
					num.text = i.ToString();
				}
				UpdateTransForm(items);
			}
		}

		/// <summary>
		/// Keys 1–9 form a 3×3 grid and keys 10–12 a fourth column, all scaled by 1.5. For example,
		/// key 5 lands at (90, -67.5) and key 12 at (270, -135).
		/// </summary>
		private void UpdateTransForm(GameObject go) {
			var index = int.Parse(go.name);
			Vector3 vec;
			if (index <= 3) {
				vec = (new Vector3((index - 1) * 60, 0, 0)) * 1.5f;
			} else if (index <= 6) {
				vec = (new Vector3((index - 4) * 60, -45, 0)) * 1.5f;
			} else if (index <= 9) {
				vec = (new Vector3((index - 7) * 60, -90, 0)) * 1.5f;
			} else {
				vec = (new Vector3(180, -45 * (index - 10), 0)) * 1.5f;
			}
			go.transform.localPosition = vec;
		}

		private void onClick(GameObject go) {
			// The button is the key's "bg" child, so the parent's name is the key number that
			// InitInfo set.
			var num = go.transform.parent.name;
			if (num == "10") {
				numstr = string.Empty;
				UpdateInfo(1 + "");
				return;
			}
			if (num == "11") {
				numstr += 0;
			} else if (num == "12") {
				CloseView();
			} else {
				numstr += num;
			}
			// Confirming with nothing typed restores the value passed to OpenView. Typing "999"
			// then "9" gives 9999, which is clamped back to 999.
			if (numstr == string.Empty) {
				numstr = originalNum;
			} else if (int.Parse(numstr) > 999) {
				numstr = 999 + "";
			}
			UpdateInfo(numstr);
		}

		/// <summary>
		/// Must run before the base OpenView, because Init reads parentMode and padPosition to place
		/// the pad.
		/// </summary>
		public void OpenView(string num, GameObject parent, Vector3 vec, OnKeyBoard callBack) {
			numstr = string.Empty;
			originalNum = num;
			parentMode = parent;
			padPosition = vec;
			UpdateInfo = callBack;
			OpenView();
		}
	}
}
