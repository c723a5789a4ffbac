/*
 * Declares ClosetStrenView as a SimpleView subclass that adds no members, so it behaves exactly as
 * SimpleView does.
 */
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.effect;
using com.game.module.test;
using com.game.Public.Message;
using com.game.vo;
using Com.Game.Module.Closet;
using Com.Game.Module.Role;
using UnityEngine;

namespace Com.Game.Module.Closet
{
	class ClosetStrenView : SimpleView
	{
		
	}
}
