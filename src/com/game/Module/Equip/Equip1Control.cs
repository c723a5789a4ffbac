/*
 * Sends equipment requests and handles their replies: destroying bag equipment, appraisal, putting
 * on, taking off, and a recycle query. Each request method writes a message and sends it on
 * AppNet.gameNet. The handler registered for it in NetListener parses the reply, shows an error on
 * a nonzero code and updates Equip1Mode or a view. AutoEquipDestory and EquipDestory form an
 * automatic path that picks destroyable bag equipment and sends it through EquipDestroy. The
 * isAutoEquipDestory and isNormal flags tell Fun_14_5 what kind of destroy sent the request, and
 * it clears both after each reply.
 */
using System.IO;
using UnityEngine;
using com.net;
using com.net.interfaces;
using com.game.module.test;
using com.game;
using com.game.data;
using Proto;
using com.game.Public.Message;
using com.game.manager;
using PCustomDataType;
using System.Collections.Generic;
using Com.Game.Module.CommonNewItemsAlert;
using com.net.debug;
using Com.Game.Module.Role;
using com.game.module.battle;
using Com.Game.Module.SystemSetting;

namespace Com.Game.Module.Equip
{
	

	public class Equip1Control : BaseControl<Equip1Control>
	{
        /// <summary>
        /// Deadline for the debounced auto destroy; float.MaxValue makes pending timer checks skip.
        /// </summary>
        private float f_AutoEquipDestoryTime;
        private bool isAutoEquipDestory = false;
        private bool isNormal = false;
        public Equip1Control()
        {    }
		
        protected override void NetListener()
        {
			AppNet.main.addCMD(3589, Fun_14_5);
            AppNet.main.addCMD(3604, Fun_14_20);
            AppNet.main.addCMD(3643, Fun_14_59);
            AppNet.main.addCMD(1286, Fun_5_6);
            AppNet.main.addCMD(1287, Fun_5_7);
			
        }

        /// <summary>
        /// 自动打造装备
        /// </summary>
        public void AutoEquipDestory()
        {
            // Auto destroy needs the half-auto battle system, the auto-collect setting, and
            // GoodsMode.IsLE20PosInBag to be true.
            if (!Singleton<BattleMode>.Instance.IsHalfAutoSystem||
                !Singleton<SystemSettingMode>.Instance.AutoCollectEquip || 
                !Singleton<GoodsMode>.Instance.IsLE20PosInBag())
                return;

            // Each call moves the deadline to now + 1 s and checks it 2 s later, so only a timer
            // that fires after the latest deadline acts. Calls at 10 and 10.5 give deadline 11.5:
            // the timer at 12 destroys, and the one at 12.5 sees MaxValue and skips.
            f_AutoEquipDestoryTime = Time.time + 1.0f;
            vp_Timer.In(2.0f, delegate()
            {
                if (Time.time > f_AutoEquipDestoryTime)
                {
                    EquipDestory();
                    // Parking the deadline at MaxValue keeps other pending timers idle until the
                    // next call resets it.
                    f_AutoEquipDestoryTime = float.MaxValue;
                }
            });
        }
        public void EquipDestory()
        {
            List<PGoods> pgoodList = Singleton<GoodsMode>.Instance.GetEquipListInBag(false);
            List<PGoods> list = new List<PGoods>();
            // An equipment item qualifies when its destroy value is positive, its color is at most
            // the configured collect color, and its type is neither 7 nor 8.
            for (int i = pgoodList.Count - 1; i >= 0; i--)
            {
                SysEquipVo vo = BaseDataMgr.instance.GetDataById<SysEquipVo>(pgoodList[i].goodsId);
                if (vo.destroy > 0 && vo.color <= Singleton<SystemSettingMode>.Instance.CollectEquipColor &&
                    vo.type != 7 && vo.type != 8
                    ) // 基础打造列表存在可打造装备
                {
                    list.Add(pgoodList[i]);
                }
                
            }
            List<PKeyValue> lisrTemp = new List<PKeyValue>();
            foreach (PGoods item in list)
            {
                // Each selected item is sent with its whole count under its bag id.
                lisrTemp.Add(new PKeyValue() { key = item.id, val = item.count });
            }
            // Nothing is sent when no item qualifies, so the auto flag is raised only for a real
            // request.
            if(lisrTemp.Count > 0)
            {
                isAutoEquipDestory = true;
                EquipDestroy(lisrTemp);
            }
        }

        public void EquipDestroy(List<PKeyValue> list,bool _isNormal = false)
        {
            // Stored for Fun_14_5, which reads it when the reply arrives and then resets it.
            isNormal = _isNormal;
			MemoryStream stream = Module_14.write_14_5(list);
        	AppNet.gameNet.send( stream ); 
        }

        private void Fun_14_5( INetData data )
        {
			SmeltDestroyMsg_14_5 msg = new SmeltDestroyMsg_14_5();
        	msg.read(data.GetMemoryStream());
        	if (msg.code == 0)
        	{
                // Auto destroys skip all UI and refresh work on success.
                if (!isAutoEquipDestory)
                {
                    // A pending callback from EquipDestroyView takes precedence: it is invoked
                    // once, cleared and the view is closed. Otherwise the mode refreshes.
                    if (Singleton<EquipDestroyView>.Instance.updateCallback != null)
                    {
                        Singleton<EquipDestroyView>.Instance.updateCallback();
                        Singleton<EquipDestroyView>.Instance.updateCallback = null;
                        Singleton<EquipDestroyView>.Instance.CloseView();
                    }
                    else
                    {
                        Singleton<Equip1Mode>.Instance.UpdateEquipDestroy();
                        // The new-items popup shows only for destroys not flagged normal.
                        if (!isNormal)
                        {
                            Singleton<CommonNewItemsAlertView>.Instance.addPGoodsList(msg.goods);
                            Singleton<CommonNewItemsAlertView>.Instance.addComplete();
                        }
                    }
                }
                // This statistics step is sent on every successful reply, automatic or not.
                StatisLog.SendNewbieStep(10410);
                
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
            // Both flags reset after every reply, including errors, so the next request starts
            // clean.
            isAutoEquipDestory = false;
            isNormal = false;
        }


        public void requestSmeltAppraise(uint id , byte repos )
        {
            MemoryStream stream = Module_14.write_14_20(repos , id);
            AppNet.gameNet.send(stream);
        }

        void Fun_14_20(INetData data)
        {
            SmeltAppraiseMsg_14_20 msg = new SmeltAppraiseMsg_14_20();
            msg.read(data.GetMemoryStream());

            if (msg.code == 0)
            {
                Singleton<Equip1Mode>.Instance.UpdateEquipSmeltAppraise();
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }


        public void requestTakeOnEquip(PGoods goods , byte repos , byte set = 1 , bool showLog = false)
        {
            if (goods == null)
            {
                return;
            }

            // Returns silently for null goods or goods GoodsMode no longer holds.
            if (Singleton<GoodsMode>.Instance.GetPGoodsById(goods.id) == null)
            {
                return;
            }
            // When RoleMode.curSet is 24, the slot for the item's pos must be open. The error and
            // early return happen only when showLog is true; with showLog false the request is
            // still sent.
            if (Singleton<RoleMode>.Instance.curSet == 24)
            {
                int pos = VoUtils.GetEquiptVo(goods).pos;
                if (!Singleton<RoleMode>.Instance.IsEquip2PosOpened(pos) && showLog)
                {
                    MessageManager.ShowError(string.Format("{0}级才可装备", Singleton<RoleMode>.Instance.Equip2PosOpenLv(pos)));
                    return;
                }
            }
    		MemoryStream stream = Module_5.write_5_6(goods.id , repos , set);
    		AppNet.gameNet.send( stream ); 
        }
		private void Fun_5_6( INetData data)
		{
			GoodsPutonMsg_5_6 msg = new GoodsPutonMsg_5_6();
			msg.read ( data.GetMemoryStream() );
			// UpdateEquipSucc runs after both an error and a success.
			if(msg.code != 0)
			{
                ErrorCodeManager.ShowError(msg.code);
			}
			Singleton<Equip1Mode>.Instance.UpdateEquipSucc();
		}

        public void requestTakeOffEquip(uint id , byte set)
        {
            MemoryStream stream = Module_5.write_5_7(id, set);
            AppNet.gameNet.send(stream);
        }

        private void Fun_5_7(INetData data)
        {
            GoodsTakeoffMsg_5_7 msg = new GoodsTakeoffMsg_5_7();
            msg.read(data.GetMemoryStream());
            // Take-off refreshes the mode only after an error; a success just shows a message.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                Singleton<Equip1Mode>.Instance.UpdateEquipSucc();
            }
            else
            {
                MessageManager.Show(LanguageManager.GetWord("ClosetControl_100"), MessageManager.ShowType.NORMAL);
            }

        }
        public void Request_14_59()
        {
            MemoryStream stream = Module_14.write_14_59();
            AppNet.gameNet.send(stream);
        }

        private void Fun_14_59(INetData receiveData)
        {
             SmeltEquipRcyleMsg_14_59 msg = new SmeltEquipRcyleMsg_14_59();
             msg.read(receiveData.GetMemoryStream());
             // The reply's value goes to the mode without a code check.
             Singleton<Equip1Mode>.Instance.UpdateMsg_14_59(msg.val);
        }
	}
}
