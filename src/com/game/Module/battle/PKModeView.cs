/*
 * Shows the player's current PK mode and a dropdown for switching among the modes the current map
 * allows. Init binds the label to toggle the dropdown and binds each grid child i to mode i+1;
 * choosing one sends it to RoleMode.SetPKMode and closes the dropdown. The label is refreshed on
 * opening and on RoleMode code 8888 or MapMode code 40000 updates, and the list is rebuilt each
 * time the dropdown opens.
 */
using UnityEngine;
using com.game.vo;
using com.u3d.bases.display.character;
using com.game.module.test;
using com.game.module.map;
using com.game;
using com.game.manager;
using Com.Game.Module.Role;

namespace com.game.module.battle
{
	public class PKModeView : BaseView<PKModeView>
	{
		UIWidgetContainer btnMode;
		GameObject tips;
		UILabel labMode;
		UISprite bgSprite;
		GameObject select;

		/// <summary>
		/// Indexed by fight mode minus one, so modes 1 to 6 map to these six entries in order.
		/// </summary>
		string[] pkModeNames = {	
			LanguageManager.GetWord("PKModeView_100"),//和平
			LanguageManager.GetWord("PKModeView_300"),//队伍
			LanguageManager.GetWord("PKModeView_200"),//家族
			LanguageManager.GetWord("PKModeView_400"),//自由
			LanguageManager.GetWord("PKModeView_500"),//屠魔
			"阵营",
		};

		UIWidgetContainer[] pkModesCont;

		UIGrid grid;
		UISprite bg;

		public PKModeView()
		{
		}

		public override ViewLayer layerType
		{
			get { return ViewLayer.NoneLayer; }
		}

		protected override void Init()
		{
			tips = FindChild("tips");
			this.tips.SetActive(false);

			btnMode = FindInChild<UIWidgetContainer>("lab_mode");
			btnMode.onClick = OnOpenMode;

			labMode = FindInChild<UILabel>("lab_mode");
			bgSprite = FindInChild<UISprite>("lab_mode/bg");

			select = FindChild("tips/select");

			grid = FindInChild<UIGrid>("tips/grid");

			bg = FindInChild<UISprite>("tips");

			FindInChild<UIWidgetContainer>("tips/close").onClick = OnCloseTips;

			pkModesCont = new UIWidgetContainer[grid.transform.childCount];
			for (int i = 0; i < pkModesCont.Length; i++)
			{
				pkModesCont[i] = grid.transform.GetChild(i).gameObject.GetComponent<UIWidgetContainer>();
				// Copied into a local on each pass so every click handler keeps its own mode
				// number.
				byte index = (byte)(i + 1);
				pkModesCont[i].onClick = (GameObject o) => { OnPkModeChage(index); };
			}
		}

		void OnCloseTips(GameObject go)
		{
			tips.SetActive(false);
		}

		void OnPkModeChage(byte index)
		{
			Singleton<RoleMode>.Instance.SetPKMode(index);
			//添加此方法是为了关闭下拉菜单
			tips.SetActive(false);
		}

		protected override void HandleAfterOpenView()
		{
			SetModeText();
		}

		void OnOpenMode(GameObject obj)
		{
			tips.SetActive(!tips.activeSelf);
			// The list is rebuilt only when the toggle has just opened the dropdown.
			if (tips.activeInHierarchy)
				SetSelectList();
		}

		void SetModeText()
		{
			// The label is hidden on maps whose choice_pk list is empty, but its text is still
			// set.
			NGUITools.SetActive(labMode, MapParser.Instance.MapVo.choice_pk.Length > 0);
			labMode.text = pkModeNames[(byte)MeVo.instance.FightMode - 1];
			// Mode 1 uses a black outline and sprite rw_zhuangtai, mode 2 a red outline and
			// rw_zhuangtai2, and every other mode black with rw_zhuangtai3.
			switch ((byte)MeVo.instance.FightMode)
			{
				case 1:
					labMode.effectColor = new Color(0, 0, 0);
					bgSprite.spriteName = "rw_zhuangtai";
					break;
				case 2:
					labMode.effectColor = new Color(1, 0, 0);
					bgSprite.spriteName = "rw_zhuangtai2";
					break;
				default:
					labMode.effectColor = new Color(0, 0, 0);
					bgSprite.spriteName = "rw_zhuangtai3";
					break;
			}
		}

		void SetSelectList()
		{
			foreach (UIWidgetContainer item in pkModesCont)
			{
				item.SetActive(false);
			}
			int count = 0;
			// choice_pk holds 1-based mode numbers; each shown entry adds one row to the
			// background height.
			foreach (uint item in MapParser.Instance.MapVo.choice_pk)
			{
				count++;
				pkModesCont[item - 1].SetActive(true);
			}

			// Example: two allowed modes with a 40-unit cell give a height of 96.
			bg.height = (int)(grid.cellHeight * count) + 16;
			grid.Reposition();
			// The marker is placed on the current mode's entry now and again after the grid
			// finishes repositioning.
			grid.onReposition = () =>
			{
				select.transform.position = pkModesCont[(byte)MeVo.instance.FightMode - 1].transform.position;
			};
			select.transform.position = pkModesCont[(byte)MeVo.instance.FightMode - 1].transform.position;
		}

		public override void RegisterUpdateHandler()
		{
			Singleton<RoleMode>.Instance.dataUpdated += DataUpdated;
			Singleton<MapMode>.Instance.dataUpdated += MapDataUpdated;
		}

		public override void CancelUpdateHandler()
		{
			Singleton<RoleMode>.Instance.dataUpdated -= DataUpdated;
			Singleton<MapMode>.Instance.dataUpdated -= MapDataUpdated;
		}

		private void MapDataUpdated(object sender, int code)
		{
			if (code == 40000)
			{
				SetModeText();
			}
		}

		private void DataUpdated(object sender, int code)
		{
			if (code == 8888)
			{
				SetModeText();
			}
		}
	}
}
