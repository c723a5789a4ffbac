/*
 * Handles the mount module's network traffic. NetListener binds each server command id to a
 * Fun_68_x handler, and each requestN serializes its arguments through Module_68 and sends them on
 * AppNet.gameNet. Handlers read the reply into its message type. Where a code is checked, a
 * nonzero code shows an error and stops; otherwise the message goes to the matching MountMode
 * update, which raises the events that views such as MountApperanceView listen to. The 68-1 and
 * 68-2 replies also close the waiting view, and 68-9 sets the player's visible mount directly.
 */
using com.game.consts;
using com.game.data;
using com.game.module.test;
using com.game.module.effect;
using com.game.vo;
using Proto;
using System.IO;
using UnityEngine;
using com.game.utils;
using com.game;
using com.game.Public.Message;
using com.net;
using com.net.interfaces;
using Com.Game.Module.Waiting;
using Assets.Scripts.com.game.consts;

/// <summary>
///  这是坐骑模块中的通信控制
///  
/// </summary>
[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class MountControl : BaseControl<MountControl>
{
    protected override void NetListener()
    {
        // Each command id is bound to the handler named for the same protocol; a reply with no
        // binding here is never read.
        AppNet.main.addCMD(17409u, Fun_68_1);
        AppNet.main.addCMD(17410u, Fun_68_2);
        AppNet.main.addCMD(17411u, Fun_68_3);
        AppNet.main.addCMD(17412u, Fun_68_4);
        AppNet.main.addCMD(17413u, Fun_68_5);
        AppNet.main.addCMD(17414u, Fun_68_6);
        AppNet.main.addCMD(17417u, Fun_68_9);
        AppNet.main.addCMD(17418u, Fun_68_10);
        AppNet.main.addCMD(17419u, Fun_68_11);
    }

    /*
     * 68-1    幻化信息
     * <<
     * >>   
    byte      code
    Mount info       Mount_info
     */


    public void request1()
    {
        MemoryStream stream = Module_68.write_68_1();
        AppNet.gameNet.send(stream);
    }

    private void Fun_68_1(INetData data)
    {
        // Closes the waiting view before parsing; this reply has no code check and the full info
        // goes to MountMode.
        Singleton<WaitingView>.Instance.CloseView();
        MountInfoMsg_68_1 msg = new MountInfoMsg_68_1();
        msg.read(data.GetMemoryStream());
        Singleton<MountMode>.Instance.UpdateMountinfoMsg(msg);
    }

    /*
     *  68-2	 幻化-进阶
     * <<
     * Int32       forageId    幻化id
      Byte        oneKey       是否一键幻化      1:是  0:否
     * >>  
    Byte      code 
    Byte       isDouble   是否双倍  1是0否
     */

    public void request2(uint forageId, byte oneKey)//一键幻化
    {
        MemoryStream stream = Module_68.write_68_2(forageId, oneKey);
        AppNet.gameNet.send(stream);
    }

    private void Fun_68_2(INetData data)
    {
        // The waiting view closes before the code check, so it also closes on failure.
        Singleton<WaitingView>.Instance.CloseView();
        MountAdvanceMsg_68_2 msg = new MountAdvanceMsg_68_2();
        msg.read(data.GetMemoryStream());
        // A nonzero code shows the error and skips both the effect and the MountMode update.
        if (msg.code != 0)
        {
            ErrorCodeManager.ShowError(msg.code);
            return;
        }
        // On a double result, UI effect "30003" plays on the TopUI layer at z 60, set in the
        // callback once the effect object exists.
        if (msg.isDouble == 1)
        {
            EffectMgr.Instance.CreateUIEffect(UrlUtils.GetUIEffectUrl("30003"), Vector3.zero, null, true, delegate(GameObject obj)
            {
                obj.transform.localPosition = new Vector3(0, 0, 60);
                NGUITools.SetLayer(obj, LayerMask.NameToLayer("TopUI"));
            }, false, true, false, Priority.UIObj);
        }
        Singleton<MountMode>.Instance.UpdateJinjieMsg(msg);
    }

    /*
     * 68-3	    幻化-资质提升
     * <<
     * >>
     * 
    byte code 
    Mount info     Mount_info 
 */
    public void request3()
    {
        MemoryStream stream = Module_68.write_68_3();
        AppNet.gameNet.send(stream);
    }
    private void Fun_68_3(INetData data)
    {
        MountTalentUpMsg_68_3 msg = new MountTalentUpMsg_68_3();
        msg.read(data.GetMemoryStream());
        // No code check here; MountMode gets the message whatever its code.
        Singleton<MountMode>.Instance.UpdateZiZhiMsg(msg);
        
    }

    /*
     * 68-4	 幻化-骑术
     * <<
     * >>
     * byte  code
     * mount grow list    Mount_grow  [] 幻化列表
 * 
     */

    public void request4()
    {
        MemoryStream stream = Module_68.write_68_4();
        AppNet.gameNet.send(stream);
    }
    private void Fun_68_4(INetData data)
    {
        MountGrowUpMsg_68_4 msg = new MountGrowUpMsg_68_4();
        msg.read(data.GetMemoryStream());
        // Like 68-3, this reply goes straight to MountMode without a code check.
        Singleton<MountMode>.Instance.UpdateGrowUpMsg(msg);
    }

    /*
     * 68-5    幻化-使用
     * <<
     * Int32   mountId  幻化id
     * >>
     * Int32     inUse  幻化id（正在使用的）
     * Byte      code
     */
    public void request5(uint mountId)
    {
        MemoryStream stream = Module_68.write_68_5(mountId);
        AppNet.gameNet.send(stream);
    }
    private void Fun_68_5(INetData data)
    {
        MountInUseMsg_68_5 msg = new MountInUseMsg_68_5();
        msg.read(data.GetMemoryStream());
        // Only a zero code reaches UpdateInUse.
        if (msg.code != 0)
        {
            ErrorCodeManager.ShowError(msg.code);
            return;
        }
        Singleton<MountMode>.Instance.UpdateInUse(msg);
    }

    /*
     * 68-6  幻化-突破
     * <<
     * >>
     * 成功 返回 最新的幻化信息 68-1
     */
    public void request6()
    {
        MemoryStream stream = Module_68.write_68_6();
        AppNet.gameNet.send(stream);
    }

    private void Fun_68_6(INetData data)
    {
        MountBreakThroughMsg_68_6 msg = new MountBreakThroughMsg_68_6();
        msg.read(data.GetMemoryStream());
        // Only a zero code reaches UpdateTuPo.
        if (msg.code != 0)
        {
            ErrorCodeManager.ShowError(msg.code);
            return;
        }
        
        Singleton<MountMode>.Instance.UpdateTuPo(msg);
    }

    /**
	 * 68-9 骑乘与下坐骑
	 * <<
	 * opt          byte         1骑乘 0取消骑乘
       >>协议返回
       code            byte           
	 */
    public void request9(byte opt)
    {
        MemoryStream stream = Module_68.write_68_9(opt);
        AppNet.gameNet.send(stream);
    }
    private void Fun_68_9(INetData data)
    {
        MountRideMsg_68_9 mar = new MountRideMsg_68_9();
        mar.read(data.GetMemoryStream());
        // On failure the mount is hidden, so the player shows no mount after a failed request.
        if (mar.code != 0)
        {
            ErrorCodeManager.ShowError(mar.code);
            AppMap.Instance.me.IsShowMount = false;
            return;
        }
        // On success opt 1 shows the mount and any other value hides it; UpdateImage then redraws
        // the rider.
        AppMap.Instance.me.IsShowMount = mar.opt == 1 ? true : false;
        Singleton<MountMode>.Instance.UpdateImage();
    }
    /**
	 * 68-10 穿装备
	 * <<
	 * mountId         int        坐骑id  
      equipId         int        装备id 
       >>协议返回
       code            byte           
	 */
    public void request10(uint mountId,uint id)
    {
        MemoryStream stream = Module_68.write_68_10(mountId, id);
        AppNet.gameNet.send(stream);
    }
    private void Fun_68_10(INetData data)
    {
        MountPutonEquipMsg_68_10 mountoneMsg = new MountPutonEquipMsg_68_10();
        mountoneMsg.read(data.GetMemoryStream());
        if (mountoneMsg.code != 0)
        {
            // Code 5133 shows the localized "MountControl_100" text; every other nonzero code uses
            // the shared error display.
            if (mountoneMsg.code == 5133)
            {
                MessageManager.Show(LanguageManager.GetWord("MountControl_100"),MessageManager.ShowType.NORMAL);
            }
            else
            {
                ErrorCodeManager.ShowError(mountoneMsg.code);
            }
            return;
        }
        // Put-on and take-off both end with the same MountMode equipment refresh.
        Singleton<MountMode>.Instance.UpdataMountEquip2();
    }
    /**
	 * 68-11 脱装备
	 * <<
	 * mountId         int        坐骑id  
     * equipId         int        装备id
       >>协议返回
       code            byte           
	 */
    public void request11(uint mountId, uint id)
    {
        MemoryStream stream = Module_68.write_68_11(mountId, id);
        AppNet.gameNet.send(stream);
    }
    private void Fun_68_11(INetData data)
    {
        MountPutoffEquipMsg_68_11 mountdownMsg = new MountPutoffEquipMsg_68_11();
        mountdownMsg.read(data.GetMemoryStream());
        // Nonzero codes use the shared error display and skip the refresh.
        if (mountdownMsg.code != 0)
        {
            ErrorCodeManager.ShowError(mountdownMsg.code);
            return;
        }
        Singleton<MountMode>.Instance.UpdataMountEquip2();
    }
}
