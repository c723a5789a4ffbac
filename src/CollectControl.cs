/*
 * Handles the three server replies of the collect exchange and turns them into CollectMode events
 * and messages for the player. NetListener binds each command number to its handler. Each handler
 * decodes its message from the packet stream, then raises EVENT_COLLECTSTART or EVENT_COLLECTSTOP
 * on CollectMode; CollectView listens for these to show or hide the progress bar. The completion
 * handler also closes the waiting view that CollectMode.CollectEnd opened. It then reports the
 * gathered goods in one of three ways, depending on where the player is.
 */
using UnityEngine;
using com.game.module.test;
using com.net;
using com.net.interfaces;
using com.game.Public.Message;
using com.game;
using com.game.manager;
using Com.Game.Module.Role;
using com.game.Public.UICommon;
using PCustomDataType;
using Proto;
using Module_62 = Proto.Module_62;
using com.game.data;
using com.game.vo;
using Com.Game.Module.CommonNewItemsAlert;
using com.game.module.SurviveDungeon;
using com.game.utils;
using com.game.consts;
using com.net.debug;
using com.game.module.map;
using com.game.cmd;
using Com.Game.Module.Waiting;
using com.u3d.bases.display.character;
using com.u3d.bases.debug;

[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class CollectControl : BaseControl<CollectControl>
{


	#region implemented abstract members of BaseControl

	protected override void NetListener ()
	{
		AppNet.main.addCMD(15873u, Fun_62_1);
		AppNet.main.addCMD(15874u, Fun_62_2);
		AppNet.main.addCMD(15875u, Fun_62_3);
	}

	//62_1采集开始
	void Fun_62_1 (INetData data)
	{
		CollectStartMsg_62_1 message = new CollectStartMsg_62_1();
		message.read(data.GetMemoryStream());
		// The click flag is cleared on every start reply, whether it succeeded or failed.
		Singleton<CollectMode>.Instance.collectClick = false;
		if (message.code != 0)
		{
			// On failure the stop event resets CollectView's collectId and hides the bar before
			// the error is shown.
			Singleton<CollectMode>.Instance.DataUpdateWithParam(CollectMode.EVENT_COLLECTSTOP, message.id);
			ErrorCodeManager.ShowError(message.code);
			if(message.code == 19)
			{
				//没体力
				Singleton<GetVigorView>.Instance.OpenView();
			}
			// Marks isCollect after a rejected start; CollectView.CollectStart resets it to false
			// only when a different target is started.
			Singleton<CollectMode>.Instance.isCollect = true;
		}
		else
		{
			Singleton<CollectMode>.Instance.DataUpdateWithParam(CollectMode.EVENT_COLLECTSTART, message.id);

		}
	}

	//62_2采集完成
	void Fun_62_2 (INetData data)
	{
		Singleton<WaitingView>.Instance.CloseView();
		
		CollectEndMsg_62_2 message = new CollectEndMsg_62_2();
		message.read(data.GetMemoryStream());
		
		// Stop is raised before the result is checked, so the bar is hidden and collectId reset
		// whether the server reports success or an error.
		Singleton<CollectMode>.Instance.DataUpdateWithParam(CollectMode.EVENT_COLLECTSTOP, message.id);
		
		if (message.code != 0)
		{
			ErrorCodeManager.ShowError(message.code);
		}
		else
		{
			// With no goods, trap types 11 and 13 end the handler early, 11 with its own notice
			// and 13 silently. Otherwise the first that applies is shown: the trap's own text,
			// then the monster notice, then the general notice.
			if(message.goods.Count == 0)
			{
				SysTrapVo sysTrapVo = BaseDataMgr.instance.GetDataById<SysTrapVo>(message.elemId);
                if(message.type == (byte)CollectType.Trap)
				{
					if(sysTrapVo!=null && sysTrapVo.type == 11)
					{
						MessageManager.Show(LanguageManager.GetWord("CollectControl_300"),MessageManager.ShowType.NORMAL);
						return;
					}
					else if(sysTrapVo!=null && sysTrapVo.type == 13)
					{
						return;
					}
				}

				if(sysTrapVo!=null && !string.IsNullOrEmpty(sysTrapVo.text))
				{
					MessageManager.Show(sysTrapVo.text + LanguageManager.GetWord("CollectControl_400"),MessageManager.ShowType.NORMAL);
				}
				else if(message.type == (byte)CollectType.Monster){
					MessageManager.Show(LanguageManager.GetWord("CollectControl_500"),MessageManager.ShowType.NORMAL);
				}else{
					MessageManager.Show(LanguageManager.GetWord("CollectControl_100"),MessageManager.ShowType.NORMAL);
				}

			}
			else
			{
				if (Singleton<SurviveDungeonMode>.Instance.IsInDungeon())
				{
					string tipMessage = LanguageManager.GetWord("CollectControl_600"); //采集到
					// Builds one line from all items, with a separator after every item but the
					// last; two items give the prefix, name×count, a comma, then name×count.
					for (int i = 0; i < message.goods.Count; i++)
					{
						string name, color;
						GoodsConst.GetNameColor(message.goods[i].id, out name, out color);
						uint count = message.goods[i].count;
                        if(message.goods[i].id == 900000)
                        {//经验
                            // The count shown is the value returned by GetWorldExpAdd, not the raw
                            // server count.
                            count = Singleton<RoleMode>.Instance.GetWorldExpAdd(count);
                        }
						tipMessage += ColorUtils.GetColorText(color, name + "×" + count);
						tipMessage += i == message.goods.Count - 1 ? string.Empty : "，";
					}
					MessageManager.Show(tipMessage, MessageManager.ShowType.NORMAL);
				}else{
					if(MapParser.Instance.isDragonBall){
						// Each item is queued on GetItemView before a single OpenView call; the
						// count is narrowed to ushort for PGoods.
						for (int i = 0; i < message.goods.Count; i++)
						{
							PGoods pg = new PGoods();
							pg.goodsId = message.goods[i].id;
							pg.count = (ushort)message.goods[i].count;
							pg.bind = message.goods[i].bind;
							Singleton<GetItemView>.Instance.SetPGoods(pg);
						}
						
						Singleton<GetItemView>.Instance.OpenView();
					}else{
						for (int i = 0; i < message.goods.Count; i++)
						{
							Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(message.goods[i].id, message.goods[i].count,
							                                             message.goods[i].bind);
						}
						// addComplete is called once, after all items are added.
						Singleton<CommonNewItemsAlertView>.Instance.addComplete(false);
					}
				}
				// Sent only on a successful completion that yielded goods.
				StatisLog.SendNewbieStep(10310);
			}
		}
	}
	//62_3采集退出
	void Fun_62_3 (INetData data)
	{
		CollectQuitMsg_62_3 message = new CollectQuitMsg_62_3();
		message.read(data.GetMemoryStream());

		// The quit reply passes 0 as the id; CollectView's stop handler clears its state whatever
		// id it receives.
		Singleton<CollectMode>.Instance.DataUpdateWithParam(CollectMode.EVENT_COLLECTSTOP, 0u);
	}

	#endregion

	
}
