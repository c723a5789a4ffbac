/*
 * Lists the red packets the player has sent to the guild on the left, page by page, and on the
 * right the members who opened a chosen packet. Opening the view hides both lists and requests
 * page 1. GuildRedPacketMode replies through dataUpdatedWithParam, and UpdateInfoWithHandle routes
 * send pages to UpdateRedPacketMySendList and receiver lists to UpdateRedPacketLuckList. Rows are
 * found again by name and reused, and clearing only deactivates them. Clicking a row requests its
 * receivers and slides the right panel in with the two tweens. The right close button plays them
 * back.
 */
using System.Collections.Generic;
using UnityEngine;
using com.game.module.test;
using Proto;
using PCustomDataType;
using com.game.utils;

namespace Com.Game.Module.Guild
{
	public class GuildRedPacketMySendView : BaseView<GuildRedPacketMySendView>
	{		
		TweenPosition twR;
		TweenPosition twL;

		GameObject m_leftObj;
		GameObject m_rightObj;
		UIGrid m_leftGrid;
		UIGrid m_rightGrid;

		GameObject m_MyRPGridItem;
		GameObject m_rightGridItem;
		UIWidgetContainer m_MyRPGridMore;
		UIWidgetContainer m_rightGridMore;

		UILabel lab_money;
		UILabel lab_getvalue;

		/// <summary>
		/// The last page received and the total page count, both taken from the reply. With page 2
		/// of 3, "more" requests page 3. At page 3 of 3 it does nothing.
		/// </summary>
		public byte m_CurPage;
		public byte m_PageSize;
		/// <summary>
		/// A running row index for the receiver list. It is reset only by ClearRedPacketLuckList,
		/// so later replies append after earlier rows.
		/// </summary>
		int i_LuckListCount;



		public override ViewLayer layerType
		{
			get
			{
				return ViewLayer.MiddleLayer;
			}
		}

		public override bool isDestroy
		{
			get
			{
				return false;
			}
		}

		protected override void Init()
		{
			FindInChild<Button>("left/btn_close").onClick = (o) => { CloseView(); };

			m_leftObj = FindChild("left");
			twL = FindInChild<TweenPosition>("left");
			m_leftGrid = FindInChild<UIGrid>("left/content/grid");
			m_MyRPGridItem = FindChild("left/content/grid/item");
			m_MyRPGridMore = FindInChild<UIWidgetContainer>("left/content/grid/z");
			m_MyRPGridMore.onClick  = (o) => {
				if(m_CurPage < m_PageSize)
				{
					Singleton<GuildRedPacketMode>.Instance.SendRedPacketMySendInfo(GuildRedPacketMode.RedPacketChannel.GUILD, (byte)(m_CurPage+1));
				}
			};

			m_MyRPGridItem.SetActive(false);

			m_rightObj = FindChild("right");
			m_rightObj.SetActive(false);
			twR = FindInChild<TweenPosition>("right");
			NGUITools.FindInChild<Button>(m_rightObj, "btn_close").onClick = (o) => {
				twL.PlayReverse();
				twR.Begin();
				m_rightObj.SetActive(false);
			};

			m_rightGrid = FindInChild<UIGrid>("right/content/grid");
			m_rightGridItem = FindChild("right/content/grid/item");
			m_rightGridMore = FindInChild<UIWidgetContainer>("right/content/grid/z");

			lab_money = FindInChild<UILabel>("right/lab_money");
			lab_getvalue = FindInChild<UILabel>("right/lab_getvalue");

		}

		protected override void HandleAfterOpenView()
		{
			// The view is not destroyed on close, so the left panel is moved back to the origin
			// and the right panel is hidden on every open.
			m_leftObj.transform.localPosition = new UnityEngine.Vector3(0,0,0);
			m_rightObj.SetActive(false);
			ClearRedPacketList();
			Singleton<GuildRedPacketMode>.Instance.SendRedPacketMySendInfo(GuildRedPacketMode.RedPacketChannel.GUILD, 1);
		}

		public override void RegisterUpdateHandler()
		{
			Singleton<GuildRedPacketMode>.Instance.dataUpdated += UpdateInfoHandle;
			Singleton<GuildRedPacketMode>.Instance.dataUpdatedWithParam += UpdateInfoWithHandle;
		}

		public override void CancelUpdateHandler()
		{
			Singleton<GuildRedPacketMode>.Instance.dataUpdated -= UpdateInfoHandle;
			Singleton<GuildRedPacketMode>.Instance.dataUpdatedWithParam -= UpdateInfoWithHandle;
		}

		private void UpdateInfoWithHandle(object sender, int type, object param)
		{
			if(GuildRedPacketMode.UPDATE_GUILD_RED_PACKET_MYSEND_INFO == type)
			{
				PayRedPacketSendInfoMsg_113_7 msg = param as PayRedPacketSendInfoMsg_113_7;
				// Only replies with channel 1 are drawn. Replies for other channels are ignored.
				if(msg.channel == 1)
				{
					m_PageSize = msg.totalPage;
					m_CurPage = msg.page;
					UpdateRedPacketMySendList(msg.list);
				}
			}
			else if(GuildRedPacketMode.UPDATE_GUILD_RED_PACKET_LUCK_LIST == type)
			{
				PayRedPacketShowRoleLuckMsg_113_6 msg = param as PayRedPacketShowRoleLuckMsg_113_6;
				UpdateRedPacketLuckList(msg);
			}
		}


		private void UpdateInfoHandle(object sender, int type)
		{

		}


		private void UpdateRedPacketMySendList(System.Collections.Generic.List<PSendPayRedPacket> list)
		{
			// A total of zero pages leaves the list hidden, and the "more" button keeps its
			// previous state.
			if(m_PageSize == 0) return;

			m_MyRPGridMore.SetActive(m_CurPage < m_PageSize);
			for(int i=0; i<list.Count; i++)
			{
				// Rows are named from the page and index, two digits each: page 2, index 5 gives
				// "0205". Rows from different pages do not clash, and a reopen reuses rows with
				// the same names.
				string name = string.Format("{0:D2}{1:D2}", m_CurPage, i);
				GameObject itemObj = NGUITools.FindChild(m_leftGrid.gameObject, name);
				if(itemObj == null)
				{
					itemObj = NGUITools.AddChild(m_leftGrid.gameObject, m_MyRPGridItem);
				}

				itemObj.name = name;
				itemObj.SetActive(true);

				NGUITools.FindInChild<UILabel>(itemObj, "lab_title").text = string.Format(LanguageManager.GetWord("GuildRedPacketMySendView_100"), TimeUtil.GetTimemmddHhmm2(list[i].time));
				NGUITools.FindInChild<UILabel>(itemObj, "lab_txt").text = string.Format(LanguageManager.GetWord("GuildRedPacketMySendView_200"), list[i].recvNum, list[i].packetNum);
				NGUITools.FindInChild<UILabel>(itemObj, "lab_RedValue/lab_RedValue").text = list[i].money.ToString();

				// These values are copied into locals so that each row's click handler keeps its
				// own packet id and money.
				uint redPackID = list[i].packetId;
				uint money = list[i].money;

				UIWidgetContainer container = NGUITools.FindInChild<UIWidgetContainer>(itemObj, null);
				container.onClick = (o) => { 
					
					lab_money.text = string.Format(LanguageManager.GetWord("GuildRedPacketMySendView_300"), money);

					// Hides the previous receiver rows and resets the counter before requesting
					// the first page for this packet.
					ClearRedPacketLuckList();
					Singleton<GuildRedPacketMode>.Instance.SendRedPacketLuckList(redPackID, 1);

					// The panel slides in only when it is hidden. Clicking another row while it is
					// open just refreshes the contents.
					if(!m_rightObj.active)
					{
						m_rightObj.SetActive(true);
						twL.PlayForward();
						twR.Begin();
					}

				};
			}

			m_leftGrid.Reposition();
		}



		private void UpdateRedPacketLuckList(PayRedPacketShowRoleLuckMsg_113_6 msg)
		{
			lab_getvalue.text = string.Format(LanguageManager.GetWord("GuildRedPacketMySendView_400"), msg.recvNum, msg.totalNum);

			for(int i=0; i<msg.list.Count; i++)
			{
				// Rows are named by the running count. A first reply with 3 entries fills "0", "1"
				// and "2", and the next reply starts at "3".
				GameObject itemObj = NGUITools.FindChild(m_rightGrid.gameObject, i_LuckListCount.ToString());
				if(itemObj == null)
				{
					itemObj = NGUITools.AddChild(m_rightGrid.gameObject, m_rightGridItem);
					itemObj.name = i_LuckListCount.ToString();
				}
				
				itemObj.SetActive(true);
				
				NGUITools.FindInChild<UILabel>(itemObj, "lab_title").text = string.Format("{0}\n{1}", msg.list[i].name, TimeUtil.GetTimemmddHhmm2(msg.list[i].time));
				NGUITools.FindInChild<UILabel>(itemObj, "lab_RedValue").text = msg.list[i].diam.ToString();
				// The lab_txt marker is shown only on the row whose roleId equals bestId.
				NGUITools.FindChild(itemObj, "lab_txt").SetActive(msg.bestId == msg.list[i].roleId);

				i_LuckListCount++;
			}
		
			m_rightGrid.Reposition();
		}



		/// <summary>
		/// /清除领取红包列表
		/// </summary>
		private void ClearRedPacketLuckList()
		{
			// Resetting the counter makes the next reply name rows from "0" again, so the hidden
			// rows are reused.
			i_LuckListCount = 0;
			for(int i=0; i<m_rightGrid.transform.childCount; i++)
			{
				m_rightGrid.transform.GetChild(i).gameObject.SetActive(false);
			}
		}

		/// <summary>
		/// 清除发送红包列表
		/// </summary>
		private void ClearRedPacketList()
		{
			for(int i=0; i<m_leftGrid.transform.childCount; i++)
			{
				m_leftGrid.transform.GetChild(i).gameObject.SetActive(false);
			}
		}


	} 
}
