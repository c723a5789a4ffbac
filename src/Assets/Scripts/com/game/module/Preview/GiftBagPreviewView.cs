/*
 * Shows a closable top-layer list of the goods a gift bag contains. OpenView(id) reads the bag's
 * item record, turns its show field into goods ids and stores them in list_IdAndCounts before the
 * base open. HandleAfterOpenView then lays those ids out in the grid. Rows reuse the prefab's
 * first child as a template and are kept across refreshes, with surplus rows hidden.
 */
using System.Collections.Generic;
using UnityEngine;
using com.game.data;
using com.game.module.test;
using com.game.manager;
using com.game.Public.Message;
using com.game.consts;
using com.game;
using com.game.vo;
using com.game.utils;

namespace Assets.Scripts.com.game.module.Preview
{
	public class GiftBagPreviewView : BaseView<GiftBagPreviewView> {

		public override string url {
			get {
				return "UI/Preview/GiftBagPreviewView.assetbundle";
			}
		}
		
		public override bool isDestroy {
			get {
				return true;
			}
		}
		
		public override ViewLayer layerType {
			get {
				return ViewLayer.TopLayer; 
			}
		}
		
		private UIGrid grid;

		private UIScrollView scrollView;

		private GameObject item;
		
		protected override void Init() {
			grid = FindInChild<UIGrid>("items");
			scrollView=FindInChild<UIScrollView>("items");
			item = FindChild("items/0");
			// The template's icon gets its ItemContainer here, so every clone made from it in
			// updateItems already carries one.
			item.FindChild("icon").AddMissingComponent<ItemContainer>().initContainer();

			FindInChild<Button>("btnClose").onClick = delegate(GameObject o) {
				CloseView();
			};
		}

		protected override void HandleAfterOpenView() {
			updateItems();
		}
		
		public void OpenView(uint id) {
			list_IdAndCounts=getGoodsAndEquipList(id);
			if (list_IdAndCounts == null) {
				return;
			}
			
			base.OpenView();
		}


		#region 更新物品
		//列表数据
		private List<uint> list_IdAndCounts = null;

		private void updateItems() {

			int count1 = list_IdAndCounts.Count;
			int count2 = grid.transform.childCount;
			// Loops over the larger of list size and existing row count. Example: 3 ids and 1 row
			// fills row "0", then clones rows "1" and "2"; 1 id and 3 rows fills "0" and hides "1"
			// and "2".
			int count = count1 > count2 ? count1 : count2;
			GameObject go = item;
			var parentGo=grid.gameObject;
			for(int i = 0; i < count; i ++) {
				if(i + 1 > count2){
					if(i != 0){
						go = NGUITools.AddChild(parentGo, item);
					}
					// Naming rows by index is what lets later refreshes find them with
					// FindChild(i.ToString()).
					go.name = i.ToString();
					setInfo(go, list_IdAndCounts[i]);
				}else if(i+1 > count1){
					parentGo.FindChild(i.ToString()).SetActive(false);
				}else{
					setInfo(parentGo.FindChild(i.ToString()),list_IdAndCounts[i]);
				}
			}
			// Runs after every row has changed, so the layout and scroll start reflect the new row
			// count.
			grid.Reposition();
			scrollView.ResetPosition();
		}

		/// <summary>
		/// 设置信息
		/// </summary>
		private void setInfo(GameObject go, uint goodsId) {
			go.SetActive(true);
			var ic=go.FindInChild<ItemContainer>("icon");
			ic.setGoods(goodsId);
			ic.setItemCount(1,true);
			ic.updateGoodsSprite();
			string goodsName;
			string color;
			GoodsConst.GetNameColor(goodsId,out goodsName,out color);
			go.FindInChild<UILabel>("name").text=ColorUtils.GetColorText(color,goodsName);
		}

		private List<uint> getGoodsAndEquipList(uint id){
			List<uint>all=new List<uint>();
			var sysItemVo=BaseDataMgr.instance.GetDataById<SysItemVo>(id);
			string showV=sysItemVo.show;

			int[] showId=null;
			if(sysItemVo.subtype==5){
				string []ss=StringUtils.GetValueListFromString2(showV);
				// Subtype 5 holds several id groups; with three or more groups the player's job
				// (1-based) picks one, otherwise the first group is used.
				showId=StringUtils.GetArrayStringToInt(ss[ss.Length >= 3 ? MeVo.instance.job - 1 : 0]); 
			}else{
				showId=StringUtils.GetArrayStringToInt(showV);
			}

			for (int i = 0; i < showId.Length; i++)
			{
				all.Add((uint)showId[i]);
			}
			
			return all;
		}
		
		private int CompareListSortFunc(uint left, uint right)
		{
			return 0;
		}
		#endregion
		
		public class GiftBagPreviewVo{
			public uint id;
			
			public uint count;
			
			public uint grade;
		}
	}
}
