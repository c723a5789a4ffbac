/*
 * Runs the four-card draw screen. On open it sets a 30-second countdown, shows all cards face
 * down, flips them to reveal the goods sorted by id, then turns them back and shuffles:
 * SetAllBack, SetAllFront, SetBackAgain, Shuffle1 and Shuffle2 chain through vp_Timer delays, and
 * ClearAllEvent cancels the pending steps. After the shuffle each card click sends a draw request
 * for its slot, and the mode's update code 2 records the result in getPos and redraws the cards,
 * revealing the new one and pricing the rest.
 */
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.SystemData;
using com.game.module.test;
using Proto;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.game.module.cardReward
{
	public class CardRewardView : BaseView<CardRewardView>
	{
		private UILabel lab_time;

		private uint overTime;

		private Button btn_over;

		/// <summary>
		/// True from SetAllBack until SetBackAgain starts; only in that window does a mask click
		/// skip the preview.
		/// </summary>
		private bool canShuffle;

		private uint time;

		private List<PCustomDataType.PGoodsSimple> goodsList = new List<PCustomDataType.PGoodsSimple>();

		private List<GameObject> cards = new List<GameObject>();

		/// <summary>
		/// Maps a drawn 1-based slot to the server's times value, which UpdateCards uses as a
		/// 1-based index into goodsList.
		/// </summary>
		private Dictionary<int, int> getPos = new Dictionary<int, int>();

		/// <summary>
		/// Local positions of the four cards captured in Init, used to send them back to their
		/// slots after the shuffle gathers them at the origin.
		/// </summary>
		private List<Vector3> m_originPos = new List<Vector3>();

		public override string url
		{
			get
			{
				return "UI/CardReward/CardRewardView.assetbundle";
			}
		}

		public override ViewLayer layerType
		{
			get
			{
				return ViewLayer.TopUILabyer;
			}
		}

		public override bool isDestroy
		{
			get
			{
				return true;
			}
		}

		protected override void Init()
		{
			m_originPos.Clear();
			cards.Clear();
			btn_over = FindInChild<Button>("btn_over");
			btn_over.onClick = delegate
			{
				Singleton<CardRewardControl>.Instance.Request147_3(Singleton<CardRewardMode>.Instance.goodsId);
			};
			btn_over.SetActive(false);
			FindInChild<UIWidgetContainer>("mask").onClick = delegate
			{
				if (canShuffle)
				{
					ClearAllEvent();
					SetBackAgain();
				}
			};
			// Cards are the children named 0 to 3 under cards, so cards[i] and m_originPos[i]
			// refer to the same slot i, which is slot i + 1 on the server.
			for (int i = 0; i < 4; i++)
			{
				GameObject gameObject = FindChild("cards/" + i);
				m_originPos.Add(gameObject.transform.localPosition);
				NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(gameObject, "front/item")).initContainer();
				cards.Add(gameObject);
			}
			lab_time = FindInChild<UILabel>("time/time");
		}

		private void ClearAllEvent()
		{
			vp_Timer.CancelAll("SetBackAgain");
			vp_Timer.CancelAll("Shuffle1");
			vp_Timer.CancelAll("Shuffle2");
			vp_Timer.CancelAll("SetAllFront");
		}

		protected override void HandleAfterOpenView()
		{
			overTime = (uint)(ServerTime.Instance.Timestamp + 30);
			// goodsList is taken from the mode only when this view's list is empty; later rounds
			// replace it through update code 1.
			if (goodsList.Count == 0)
			{
				goodsList = Singleton<CardRewardMode>.Instance.goodsList;
			}
			SetAllBack();
		}

		/// <summary>
		/// Resets the round so a reopened view starts with no drawn cards, a hidden finish button
		/// and no pending animation steps.
		/// </summary>
		protected override void HandleBeforeCloseView()
		{
			Singleton<CardRewardMode>.Instance.goodsId = 0;
			overTime = 0;
			getPos.Clear();
			btn_over.SetActive(false);
			ClearAllEvent();
		}

		private void UpdateCards()
		{
			for (int i = 0; i < 4; i++)
			{
				if (getPos.ContainsKey(i + 1))
				{
					if (i + 1 == Singleton<CardRewardMode>.Instance.curGet.pos)
					{
						int pos = i;
						// The newly drawn card is filled with its goods while the back still
						// shows, then scaled up, turned edge-on at 0.15s, switched to its front at
						// 0.22s and turned back, and returned to normal size at 0.48s.
						SetFront(cards[pos], goodsList[getPos[pos + 1] - 1], false);
						TweenScale.Begin(cards[i], 0.1f, new Vector3(1.2f, 1.2f, 1.2f));
						vp_Timer.In(0.15f, delegate
						{
							TweenRotation.Begin(cards[pos], 0.05f, Quaternion.Euler(new Vector3(0f, 90f, 0f)));
						});
						vp_Timer.In(0.22f, delegate
						{
							SetFrontShow(cards[pos]);
							TweenRotation.Begin(cards[pos], 0.25f, Quaternion.Euler(new Vector3(0f, 0f, 0f)));
						});
						vp_Timer.In(0.48f, delegate
						{
							TweenScale.Begin(cards[pos], 0.065f, new Vector3(1f, 1f, 1f));
						});
					}
					else
					{
						SetFront(cards[i], goodsList[getPos[i + 1] - 1]);
					}
				}
				else
				{
					SysPriceVo dataById = BaseDataMgr.instance.GetDataById<SysPriceVo>(4919);
					// Undrawn cards show the next draw's price: diam is indexed by how many cards
					// are drawn, so after one draw every remaining card shows diam[1], and a price
					// of 0 shows as free.
					SetBack(cards[i], (int)dataById.diam[getPos.Count]);
				}
			}
		}

		private void SetAllFront()
		{
			if (goodsList.Count != 0 && cards.Count != 0)
			{
				List<PCustomDataType.PGoodsSimple> list = VoUtils.CloneList(goodsList);
				// Subtracting the uint ids and casting gives the sign of the order, for example
				// ids 5 and 7 give -2, so the preview shows goods in ascending id.
				list.Sort((PCustomDataType.PGoodsSimple a, PCustomDataType.PGoodsSimple b) => (int)(a.id - b.id));
				for (int i = 0; i < 4; i++)
				{
					int pos = i;
					TweenRotation.Begin(cards[i], 0.1f, Quaternion.Euler(new Vector3(0f, 90f, 0f)));
					vp_Timer.In(0.1f, delegate
					{
						SetFront(cards[pos], list[pos]);
						TweenRotation.Begin(cards[pos], 0.1f, Quaternion.Euler(new Vector3(0f, 0f, 0f)));
					});
				}
				// The preview stays up for one second before the cards turn back.
				vp_Timer.In(1f, SetBackAgain);
			}
		}

		private void SetBackAgain()
		{
			canShuffle = false;
			for (int i = 0; i < 4; i++)
			{
				int pos = i;
				TweenRotation.Begin(cards[pos], 0.1f, Quaternion.Euler(new Vector3(0f, 90f, 0f)));
				vp_Timer.In(0.1f, delegate
				{
					SetBack(cards[pos], 0);
					TweenRotation.Begin(cards[pos], 0.1f, Quaternion.Euler(new Vector3(0f, 0f, 0f)));
				});
			}
			// Waits for both 0.1s flip halves before gathering the cards; Shuffle1 moves them to
			// the centre over 0.5s and Shuffle2 starts 0.49s later.
			vp_Timer.In(0.35f, Shuffle1);
		}

		private void Shuffle1()
		{
			for (int i = 0; i < cards.Count; i++)
			{
				TweenPosition.Begin(cards[i], 0.5f, Vector3.zero);
			}
			vp_Timer.In(0.49f, Shuffle2);
		}

		private void Shuffle2()
		{
			for (int i = 0; i < cards.Count; i++)
			{
				int pos = i;
				TweenPosition.Begin(cards[pos], 0.25f, m_originPos[pos]);
				NGUITools.FindInChild<UIWidgetContainer>(cards[pos], "back/bg").onClick = delegate
				{
					// The handler removes itself first, so a card sends one draw request per
					// shuffle even if clicked again before the reply.
					NGUITools.FindInChild<UIWidgetContainer>(cards[pos], "back/bg").onClick=null;
					Singleton<CardRewardControl>.Instance.Request147_2(Singleton<CardRewardMode>.Instance.goodsId, (byte)(pos + 1));
				};
			}
		}

		private void SetAllBack()
		{
			canShuffle = true;
			ClearAllEvent();
			for (int i = 0; i < 4; i++)
			{
				int index = i;
				SetBack(cards[index]);
			}
			vp_Timer.In(0.8f, SetAllFront);
		}

		private void SetFront(GameObject go, PCustomDataType.PGoodsSimple goods, bool isChange = true)
		{
			if (isChange)
			{
				NGUITools.FindChild(go, "front").SetActive(true);
				NGUITools.FindChild(go, "back").SetActive(false);
			}
			SysItemVo dataById = BaseDataMgr.instance.GetDataById<SysItemVo>(goods.id);
			UILabel uILabel = NGUITools.FindInChild<UILabel>(go, "front/name");
			uILabel.color=GoodsConst.GetColor(dataById.color);
			uILabel.text=dataById.name;
			ItemContainer itemContainer = NGUITools.FindChild(go, "front/item").GetComponent<ItemContainer>().initContainer();
			itemContainer.setGoods(goods.id);
			itemContainer.setItemCount(goods.count);
			itemContainer.SetBind(goods.bind);
			itemContainer.updateGoodsSprite();
		}

		private void SetFrontShow(GameObject go)
		{
			NGUITools.FindChild(go, "front").SetActive(true);
			NGUITools.FindChild(go, "back").SetActive(false);
		}

		private void SetBack(GameObject go, int price = 0)
		{
			NGUITools.FindChild(go, "front").SetActive(false);
			NGUITools.FindChild(go, "back").SetActive(true);
			if (price == 0)
			{
				NGUITools.FindInChild<UILabel>(go, "back/price").text=("免费");
				NGUITools.FindChild(go, "back/icon").SetActive(false);
			}
			else
			{
				NGUITools.FindChild(go, "back/icon").SetActive(true);
				NGUITools.FindInChild<UILabel>(go, "back/price").text = price.ToString();
			}
			byte.Parse(go.name);
		}

		public override void CancelUpdateHandler()
		{
			Singleton<CardRewardMode>.Instance.dataUpdated -= UpdateHandle;
		}

		public override void RegisterUpdateHandler()
		{
			Singleton<CardRewardMode>.Instance.dataUpdated += UpdateHandle;
		}

		private void UpdateHandle(object sender, int code)
		{
			switch (code)
			{
			case 1:
				goodsList = Singleton<CardRewardMode>.Instance.goodsList;
				SetAllBack();
				break;
			case 2:
				if (getPos.ContainsKey(Singleton<CardRewardMode>.Instance.curGet.pos))
				{
					getPos[Singleton<CardRewardMode>.Instance.curGet.pos] = (int)Singleton<CardRewardMode>.Instance.curGet.times;
				}
				else
				{
					getPos.Add(Singleton<CardRewardMode>.Instance.curGet.pos, (int)Singleton<CardRewardMode>.Instance.curGet.times);
				}
				UpdateCards();
				btn_over.SetActive(true);
				break;
			}
		}

		/// <summary>
		/// Shows the seconds left until overTime while it is set; for example, opened at timestamp
		/// 1000, the label reads 18 at 1012.
		/// </summary>
		public override void Update()
		{
			if (Time.time - time >= 1f && overTime > 0)
			{
				lab_time.text=(overTime - ServerTime.Instance.Timestamp).ToString();
			}
		}
	}
}
