/*
 * Builds the king-war scene panel: three throne slots with their holders' character models, an
 * appoint or worship button depending on whether the local player is king, a reward list, and a
 * friend picker for appointing a princess. Init wires the buttons and caches the SysKing rows.
 * Show and the KingWarMode dataUpdated event (added in OnRegiest, removed in OnRemove) drive
 * refreshes through UpdateInfo and its helpers. KingItemModeInfo owns one slot's title, name label
 * and 3D model. hideAwardItem sits on each reward row and toggles that row's reward grid as it
 * scrolls, using the OnDrag flag this panel sets.
 */
using System.Collections.Generic;
using Com.Game.Module.Friend;
using Com.Game.Module.Manager;
using com.game.module.test;
using com.game.data;
using com.game.manager;
using com.game.Public.Confirm;
using com.game.vo;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using UnityEngine;
using MessageManager = com.game.Public.Message.MessageManager;

namespace Com.Game.Module.KingWar {
	// 场景ＵＩ
	public class KingInfoSimpleView : SimpleView {
		/// <summary>
		/// Throne slots keyed 1–3. The keys match both the child object names and the val of the
		/// first other entry in each PRoleSurfaceInfo.
		/// </summary>
		public Dictionary<int, KingItemModeInfo> dicKingItemMode = new Dictionary<int, KingItemModeInfo>();
		private Button btn_appoint;
		private Button btn_worship;
		private Button btn_reward;

		private UILabel cost;
		private UISprite costType;
		private UILabel sentiment;

		private GameObject worshipHHHd;

		private GameObject FriendView;
		private UIScrollView friend_scrollView;
		private UIGrid friend_grid;
		private GameObject friend_ItemMode;
		/// <summary>
		/// Each flag is set once its list has been built. Later opens reuse the existing rows and
		/// do not rebuild them.
		/// </summary>
		private bool inItFriendView;
		private bool inItAwardView;

		private GameObject AwardView;
		private UIScrollView scrollView;
		/// <summary>
		/// True while the reward list is being dragged and false once the drag finishes. Each
		/// hideAwardItem reads it through KingWarView to decide whether to recheck visibility.
		/// </summary>
		public bool OnDrag;
		private UIGrid grid;
		private GameObject ItemMode;
		private GameObject worshipCost;
		private List<SysKing> voList;

		protected override void Init() {
			for (var i = 0; i < 3; i++) {
				var item = FindChild((i + 1) + "");
				var King = new KingItemModeInfo();
				King.InitInfo(item, i + 1, null);
				dicKingItemMode.Add(i + 1, King);
			}
			voList = BaseDataMgr.instance.GetDataListByType<SysKing>();
			// Orders the reward rows so that the highest id comes first.
			voList.Sort((o1, o2) => {
				return (int) (o2.id - o1.id);
			});

			AwardView = FindChild("AwardView");
			FindInChild<Button>("AwardView/mask").onClick = o => {
				AwardView.SetActive(false);
			};
			scrollView = FindInChild<UIScrollView>("AwardView/scrollView");
			scrollView.onDragProcess = pos=> {
				if (!OnDrag) {
					OnDrag = true;
				}
			};
			scrollView.onDragFinished = () => {
				if (OnDrag) {
					OnDrag = false;
				}
			};
			grid = FindInChild<UIGrid>("AwardView/scrollView/grid");
			ItemMode = FindChild("AwardView/scrollView/grid/0");

			FriendView = FindChild("friendView");
			FindInChild<UIWidgetContainer>("friendView/mask").onClick = o => {
				FriendView.SetActive(false);
			};
			friend_scrollView = FindInChild<UIScrollView>("friendView/ScrolView");
			friend_grid = FindInChild<UIGrid>("friendView/ScrolView/grid");
			friend_ItemMode = FindChild("friendView/ScrolView/grid/0");

			worshipHHHd = FindChild("btn_worship/hhhd");

			sentiment = FindInChild<UILabel>("sentiment");
			worshipCost = FindChild("worshipCost");
			cost = FindInChild<UILabel>("worshipCost/cost");
			costType = FindInChild<UISprite>("worshipCost/costType");
			btn_appoint = FindInChild<Button>("btn_appoint");
			btn_worship = FindInChild<Button>("btn_worship");
			btn_reward = FindInChild<Button>("btn_reward");

			btn_appoint.onClick = o => {
				// If a princess is already appointed, the button dismisses her after confirmation
				// (Send_155_2 with 1). Otherwise it opens the friend picker.
				if (KingWarMode.Instance.PrincessId != 0) {
					ConfirmMgr.Instance.ShowCommonAlert("每周国王任期内只可任免一位公主，是否罢免当前公主 ", "OK_CANCEL", delegate {
						KingWarControl.Instance.Send_155_2(KingWarMode.Instance.PrincessId, 1);
					});
				} else {
					FriendView.SetActive(true);
					UpdateFriendView();
				}
			};
			btn_worship.onClick = o => {
				if (KingWarMode.Instance.RoleSurfaceInfoList.Count > 0) {
					KingWarControl.Instance.Send_155_3();
				} else {
					MessageManager.Show("不能进行膜拜");
				}
			};
			btn_reward.onClick = o => {
				AwardView.SetActive(true);
				UpdateAwardView();
			};
		}

		public override void Show() {
			UpdateInfo(KingWarMode.Instance.MeIsKing);
			base.Show();
		}

		/// <summary>
		/// state is MeIsKing. The king sees the appoint button and popularity; everyone else sees
		/// the worship button and its cost.
		/// </summary>
		private void UpdateInfo(bool state) {
			btn_appoint.SetActive(state);
			btn_worship.SetActive(!state);
			worshipCost.SetActive(!state);
			NGUITools.SetActive(sentiment, state);
			if (!state) {
				SysKing vo;
				// The cost comes from the SysKing row that matches the player's nobility. Nobility
				// 0 uses row 1, and a row with an empty worship_reward falls back to row 7.
				// worship_reward holds an item id at index 0 and a count at index 1.
				if (MeVo.instance.nobility == 0) {
					vo = BaseDataMgr.instance.GetDataById<SysKing>(1);
				} else {
					vo = BaseDataMgr.instance.GetDataById<SysKing>(MeVo.instance.nobility);
					if (vo.worship_reward.Length <= 0) {
						vo = BaseDataMgr.instance.GetDataById<SysKing>(7);
					}
				}
				var itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(vo.worship_reward[0]);
				costType.SetItemIcon(itemVo.icon);
				cost.text = vo.worship_reward[1].ToString();
				UpdateBtnWorship();
			} else {
				sentiment.text = "人气：" + KingWarMode.Instance.popularity;
				UpdateBtnAppoint();
			}
			UpdateItemModeInfo();
		}

		private void UpdateItemModeInfo() {
			foreach (var item in dicKingItemMode) {
				// A slot with no matching holder gets null, which UpdateRoleMode shows as the
				// empty placeholder.
				var info =
					KingWarMode.Instance.RoleSurfaceInfoList.Find(
						o => { return o.other[0].val == item.Key; });
				item.Value.UpdateRoleMode(info);
			}
		}

		private void UpdateAwardView() {
			if(!inItAwardView) {
				// Rows are named by their index and reused when present, so a row is only added
				// from the template when it is missing.
				for (var i = 0; i < voList.Count; i++) {
					var vo = voList[i];
					var items = NGUITools.FindChild(grid.gameObject, i.ToString());
					if (items == null) {
						items = NGUITools.AddChild(grid.gameObject, ItemMode);
						items.name = i.ToString();
					}
					var item = NGUITools.FindChild(items, "item");
					if (vo.worship_reward.Length <= 0) {
						item.SetActive(false);
					} else {
						item.SetActive(true);
						var itemContainer = NGUITools.AddMissingComponent<ItemContainer>(item).initContainer();
						itemContainer.setGoods(vo.worship_reward[0]);
						itemContainer.setItemCount(vo.worship_reward[1]);
						itemContainer.updateGoodsSprite();
					}
					var awardInfo = BaseDataMgr.instance.GetDropVo(vo.final_reward);
					var rewards = awardInfo.drop_list;
					var grids = NGUITools.FindInChild<UIGrid>(items, "scrollView/grid");
					// The hider is given this row's reward grid so it can hide the grid when the
					// row scrolls out of the visible band.
					var awardHider = NGUITools.AddMissingComponent<hideAwardItem>(items);
					awardHider.go = grids.gameObject;
					var list = VoUtils.GetGameObjList(grids, rewards.Length);
					for (var j = 0; j < list.Count; j++) {
						var rewardContainer = NGUITools.AddMissingComponent<ItemContainer>(list[j]).initContainer();
						rewardContainer.SetItem(rewards[j][0], rewards[j][1], true);
					}
					NGUITools.FindInChild<UILabel>(items, "lab").text = vo.name;
				}
				inItAwardView = true;
				grid.Reposition();
			}
		}

		private void UpdateFriendView() {
			if (!inItFriendView) {
				// FindAll copies the friend list, so removing the current queen leaves
				// FriendMode's own list unchanged.
				var voList = FriendMode.Instance.friendsList.FindAll(o => true);
				var vo = voList.Find(o => {
					return o.roleId == KingWarMode.Instance.QueenId;
				});
				if (vo != null) {
					voList.Remove(vo);
				}
				for (var i = 0; i < voList.Count; i++) {
					var friendVo = voList[i];
					var items = NGUITools.FindChild(friend_grid.gameObject, i.ToString());
					if (items == null) {
						items = NGUITools.AddChild(friend_grid.gameObject, friend_ItemMode);
						items.name = i.ToString();
					}
					items.SetActive(true);
					NGUITools.FindInChild<UILabel>(items, "Label").text = friendVo.name;
					// friendVo is declared inside the loop, so each row's handler appoints its own
					// friend.
					items.GetComponent<Button>().onClick = o => {
						ConfirmMgr.Instance.ShowCommonAlert(string.Format("是否任免{0}为公主 ", friendVo.name), "OK_CANCEL", delegate {
							KingWarControl.Instance.Send_155_2(friendVo.roleId, 0);
							FriendView.SetActive(false);
						});
					};
				}
				// Rows left over beyond the friend count are hidden, not destroyed.
				for (var i = voList.Count; i < friend_grid.gameObject.transform.childCount; i++) {
					var items = NGUITools.FindChild(friend_grid.gameObject, i.ToString());
					if (items != null) {
						items.SetActive(false);
					}
				}
				friend_grid.Reposition();
				inItFriendView = true;
			}

		}

		private void UpdateBtnWorship() {
			// While holders exist, isWorship 1 disables the button with the done label and
			// isWorship 0 enables it.
			if (KingWarMode.Instance.RoleSurfaceInfoList.Count > 0 && KingWarMode.Instance.isWorship == 1) {
				btn_worship.isEnabled = false;
				btn_worship.label.text = "已膜拜";
			} else if (KingWarMode.Instance.RoleSurfaceInfoList.Count > 0 && KingWarMode.Instance.isWorship == 0) {
				btn_worship.isEnabled = true;
				btn_worship.label.text = "膜拜";
			} else if (KingWarMode.Instance.RoleSurfaceInfoList.Count < 0) {
				btn_worship.isEnabled = false;
				btn_worship.label.text = "膜拜";
			}
			worshipHHHd.SetActive(KingWarMode.Instance.KingWorshipTips);
		}

		private void UpdateBtnAppoint() {
			if (KingWarMode.Instance.PrincessId != 0) {
				btn_appoint.label.text = "罢免";
			} else {
				btn_appoint.label.text = "任免";
			}
		}

		protected override void OnRegiest() {
			base.OnRegiest();
			KingWarMode.Instance.dataUpdated += DataUpdate;
		}

		protected override void OnRemove() {
			base.OnRemove();
			KingWarMode.Instance.dataUpdated -= DataUpdate;
		}

		/// <summary>
		/// Only events from KingWarMode are handled. Code 3 refreshes the worship button, code 2
		/// the slot models and appoint label, and code 1 the whole panel for the current king
		/// status.
		/// </summary>
		private void DataUpdate(object send, int code) {
			if (send == KingWarMode.Instance) {
				if (code == 3) {
					UpdateBtnWorship();
				} else if (code == 2) {
					UpdateItemModeInfo();
					UpdateBtnAppoint();
				} else if (code == 1) {
					UpdateInfo(KingWarMode.Instance.MeIsKing);
				}
			}
		}
	}

	/// <summary>
	/// One throne slot. It caches its child widgets and title, and swaps the character model
	/// whenever UpdateRoleMode receives new holder data.
	/// </summary>
	public class KingItemModeInfo {
		public GameObject go;
		public int pos;
		private SysTitleVo Vo;
		public GameObject Mode;
		public GameObject None;
		public UILabel Name;
		private RoleDisplay roleDisplay;

		public void InitInfo(GameObject g, int p, PCustomDataType.PRoleSurfaceInfo data) {
			go = g;
			pos = p;
			// Title ids are 30064 plus the slot number, so slots 1–3 read SysTitleVo 30065–30067.
			Vo = BaseDataMgr.instance.GetDataById<SysTitleVo>((uint) (30064 + pos));
			var title = NGUITools.FindInChild<UISprite>(go, "title");
			title.atlas = Singleton<AtlasManager>.Instance.GetAtlas("TitleIcon");
			title.spriteName = Vo.res_id + "";
			title.transform.localPosition = new Vector3(0, 230, 0);
			Mode = NGUITools.FindChild(go, "model");
			None = NGUITools.FindChild(go, "none");
			Name = NGUITools.FindInChild<UILabel>(go, "name");
			UpdateRoleMode(data);
		}

		public void UpdateRoleMode(PCustomDataType.PRoleSurfaceInfo data) {
			if (data != null) {
				// The previous display is disposed before a new one is created, so a slot does not
				// stack models across updates.
				if (roleDisplay != null) {
					roleDisplay.Dispose();
				} var vo = new PlayerVo();
				vo.job = data.job;
				vo.sex = data.sex;
				vo.fashionId = data.fashion;
				vo.HeadId = data.head;
				vo.HairId = data.hair;
				vo.HatId = data.hat;
				vo.GlassesId = data.glasses;
				vo.WingId = data.wing;
				vo.WeaponId = data.weapon;
				vo.HairId = data.hair;
				vo.HatId = data.hat;
				vo.GlassesId = data.glasses;
				roleDisplay = DisplayCreater.CreatePlayer(vo, false, LoadModeCallBack);
				Name.text = data.name;
			}
			// null data hides the model and name and shows the "none" object.
			None.SetActive(data == null);
			Mode.SetActive(data != null);
			NGUITools.SetActive(Name, data != null);
		}
		
		private void LoadModeCallBack(BaseDisplay player) {
			// Runs once the model has loaded. It places the model under the slot's model node at
			// scale 130, turned 180 degrees about y, on the "Mode" layer, then plays action 134
			// through vp_Timer with zero delay.
			player.gameObject.transform.SetParent(Mode.transform);
			player.transform.localScale = Vector3.one * 130;
			player.transform.localRotation = Quaternion.Euler(new Vector3(0, 180, 0));
			player.transform.localPosition = Vector3.zero;
			NGUITools.SetLayer(player.gameObject, LayerMask.NameToLayer("Mode"));
			vp_Timer.In(0, () => { ((ActionDisplay) player).PlayAction(ActionMgr.GetAction(134), true, true, true); });
		}
	}

	public class hideAwardItem : MonoBehaviour {
		private float upDateTime;
		private Camera gameCamera;
		private bool visible;
		public GameObject go;
		private bool Init;

		/// <summary>
		/// Rechecks only on the first frame or while the list is being dragged. The grid is shown
		/// while its viewport y lies strictly between 0.1 and 0.7 and hidden otherwise. SetActive
		/// is only called when that state changes, except on the first pass, which always applies
		/// it.
		/// </summary>
		void LateUpdate() {
			if (Singleton<KingWarView>.Instance.kinginfo.OnDrag || !Init) {
				upDateTime = Time.realtimeSinceStartup;
				if (gameCamera == null) {
					// The camera is found from the grid's layer once and then cached. If no camera
					// is found, the check is skipped.
					gameCamera = NGUITools.FindCameraForLayer(go.layer);
				}
				if (gameCamera == null) {
					return;
				}
				var pos = gameCamera.WorldToViewportPoint(go.transform.position);
				if (pos.y > 0.1f && pos.y < 0.7f) {
					if (!visible || !Init) {
						visible = true;
						go.SetActive(true);
						Init = true;
					}
				}
				else{
					if (visible || !Init) {
						visible = false;
						go.SetActive(false);
						Init = true;
					}
				}
			}
		}

	}
}
