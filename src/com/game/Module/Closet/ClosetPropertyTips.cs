/*
 * Declares ClosetPropertyTips as a BaseView parameterised on itself that adds no members; all of
 * its behaviour comes from BaseView.
 */
using com.game.consts;
using com.game.data;
using com.game.Public;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.manager;
using com.game.module.test;
using com.game.module.SystemData;
using com.game.sound;
using com.game.utils;
using com.game.vo;
using PCustomDataType;
using UnityEngine;

namespace Com.Game.Module.Closet
{
	class ClosetPropertyTips : BaseView<ClosetPropertyTips>
	{

	}
}
