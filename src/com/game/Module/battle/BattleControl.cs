/*
 * Declares the battle module's control singleton, whose only member is an empty constructor.
 */
using Proto;
using UnityEngine;
using com.game.vo;
using com.game.module.test;
using com.game.utils;
using com.game.Public.Message;

namespace com.game.module.battle
{
	public class BattleControl:BaseControl<BattleControl>
	{
		public BattleControl()
		{
		}
	}
}
