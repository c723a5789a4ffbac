/*
 * Holds the collect event codes and the client side of the collect request flow, relaying between
 * CollectView and the network. CollectIn makes sure CollectView is open, then raises an in event
 * that the view turns into a start request. CollectStart, CollectEnd and CollectQuit each write
 * and send one request, and CollectControl turns the replies back into events.
 */
using UnityEngine;
using com.game;
using com.game.data;
using com.game.module.test;
using com.net;
using com.game.cmd;
using com.game.vo;
using PCustomDataType;
using Proto;
using Com.Game;
using com.game.module.effect;
using Com.Game.Module.Closet;
using com.game.manager;
using Com.Game.Module.Waiting;
using com.u3d.bases.display.vo;

[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class CollectMode : BaseMode<CollectMode>
{
	public const byte EVENT_COLLECTSTART             = 38;
	public const byte EVENT_COLLECTSTOP             = 39;

	public const byte EVENT_COLLECTIN_TRAP            = 40;
	public const byte EVENT_COLLECTOUT            = 41;
	public const byte EVENT_COLLECTIN_MONSTER            = 42;
	public bool isCollect;
	public uint collectId;
	public bool collectClick = false;
	public CollectMode ()
	{
	}

	public bool IsCollecting()
	{
		// Reads the view's collectId, which the view clears on stop and timeout, rather than
		// collectId here, which holds the last requested target.
		return Singleton<CollectView>.Instance.collectId != 0;

	}
	
	public void CollectIn(DisplayVo vo, CollectType type)
	{
		switch(type)
		{
		case CollectType.Trap:
			OpenCollectView();
			Singleton<CollectMode>.Instance.DataUpdateWithParam(EVENT_COLLECTIN_TRAP, vo);
			break;
		case CollectType.Monster:
			OpenCollectView();
			Singleton<CollectMode>.Instance.DataUpdateWithParam(EVENT_COLLECTIN_MONSTER, vo);
			break;
		}
	}
	private void OpenCollectView(){
		if (!Singleton<CollectView>.Instance.IsOpened)
		{
			Singleton<CollectView>.Instance.CloseView();
			Singleton<CollectView>.Instance.OpenView();
		}
	}
	public void CollectOut(uint id)
	{
		Singleton<CollectMode>.Instance.DataUpdateWithParam(EVENT_COLLECTOUT, id);
	}
	public void CollectOut()
	{
        // A trap whose is_stop is 0 cannot be left this way: the out event is suppressed while
        // such a trap is the view's current target.
        if (Singleton<CollectView>.Instance.collectVo != null && Singleton<CollectView>.Instance.collectVo.SysTrapVo.is_stop == 0)
        {
            return;
        }
		Singleton<CollectMode>.Instance.DataUpdateWithParam(EVENT_COLLECTOUT, Singleton<CollectView>.Instance.collectId);
	}
	public void CollectStart(uint id,CollectType type)
	{
		System.IO.MemoryStream msb = Proto.Module_62.write_62_1((byte)type, id);
		// The requested id is stored before sending so the view can tell whether a later start
		// targets the same object.
		Singleton<CollectMode>.Instance.collectId = id;
		AppNet.gameNet.send(msb);
	}
	
	public void CollectEnd()
	{
		// The waiting view stays up until CollectControl's completion handler closes it.
		Singleton<WaitingView>.Instance.OpenView(true);
		System.IO.MemoryStream msb = Proto.Module_62.write_62_2();
		AppNet.gameNet.send(msb);
	}
	
	public void CollectQuit(){
		System.IO.MemoryStream msb = Proto.Module_62.write_62_3();
		AppNet.gameNet.send(msb);
	}

}
