/*
 * Shows a three-step panel: first the vip section, then the diam section, then the challenge
 * section, each with buttons that close this panel and open another view. Init wires every button
 * once and builds the challenge item icon. The shared index counter decides what the closeview
 * button does, and HandleAfterOpenView resets it to 0 on every open.
 */
using UnityEngine;
using com.game.module.test;
using com.game.data;
using Com.Game.Module.Activity;
using Com.Game.Module.Arena;
using com.game.vo;
using com.game.module.NpcDialog;
using com.game.module;
using Com.Game.Module.Role;
using XLua;

	[Hotfix(HotfixFlag.Stateless)]
	public class NewServerView : BaseView<NewServerView>
	{
		/// <summary>
		/// One item id per job; job 1 picks the first entry, so MeVo.instance.job must be 1 to 3 to
		/// stay inside the array.
		/// </summary>
		uint[] id = new uint[] { 101109100, 101209100, 101309100 };
		/// <summary>
		/// Step counter for the closeview button: 0 while vip shows, 1 while diam shows, 2 while
		/// challenge shows.
		/// </summary>
		int index;
		GameObject go_diam;
		GameObject go_vip;
		GameObject go_challenge;
		GameObject go_icon;
		UITextureLoader lod_diam;
		UITextureLoader lod_chellenge;

		public override string url {
			get { return "UI/NewServer/NewServerView.assetbundle"; }
		}

		public override bool IsShowMoney {
			get { return false; }
		}

		public override ViewLayer layerType {
			get { return ViewLayer.TopUILabyer; }
		}

		public override bool IsHideMainView {
			get { return true; }
		}

		public override int panelID {
			get {
				return 566;
			}
		}

		public override bool isDestroy {
			get {
				return true;
			}
		}

		protected override void Init ()
		{
			 // diam and challenge start hidden, so only vip is visible at step 0.
			 go_diam = FindChild ("diam");
			go_diam.SetActive (false);
			 go_challenge = FindChild("challenge");
			go_challenge.SetActive(false);
			 go_vip = FindChild("vip");
			go_icon = FindChild ("challenge/icon");
			lod_diam = FindInChild<UITextureLoader> ("diam/diban");
			lod_chellenge = FindInChild<UITextureLoader> ("challenge/diban");
			ItemContainer go = NGUITools.AddMissingComponent<ItemContainer> (go_icon).initContainer ();
			go.setGoods (id [MeVo.instance.job - 1], 0, true);
			go.updateGoodsSprite ();
			FindInChild<Button> ("vip/btn_vip").onClick = o => {
				CloseView ();
				Singleton<ChapterView>.Instance.OpenView ();
			};
			FindInChild<Button> ("diam/btn_experience").onClick = o => { // 体验服
				CloseView ();
				Singleton<ExperienceView>.Instance.OpenView ();
			};
			FindInChild<Button> ("diam/btn_card").onClick = o => {		// 月卡
				CloseView ();
				Singleton<ActivityView>.Instance.OpenView(ActivityView.ActivityType.MonthlyCard);	
			};
			FindInChild<Button> ("challenge/btn_vip").onClick = o => {
				CloseView ();
				Singleton<ChallengeTheLordsView>.Instance.OpenView (ChallengeTheLordsView.SubType.PersonRank);
				
			};
			// Each press moves one step: at 0 it swaps vip for diam, at 1 it swaps diam for
			// challenge, and at 2 it closes the view instead of advancing.
			FindInChild<Button> ("closeview").onClick = o => {
				if (index == 2) {
					CloseView ();
					return;		
				}
				if (index == 0) {
					go_vip.SetActive(false);
					go_diam.SetActive(true);
				} else if (index == 1) {
					go_diam.SetActive(false);
					go_challenge.SetActive(true);
				}
				index++;
			};
			
		}

		protected override void HandleAfterOpenView ()
		{
			index = 0;
			// A very high depth draws this panel above other panels.
			gameObject.GetComponent<UIPanel>().depth = 1000000;
		}
	}
