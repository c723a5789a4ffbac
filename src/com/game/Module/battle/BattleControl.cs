using com.game.module.manor;
using Proto;
using Google.ProtocolBuffers;
using UnityEngine;
using com.solsavan.http;
using com.game.vo;
using com.game.module.fight.vo;
using com.game.module.test;
using com.game.utils;
using OneSDK;
using com.game.Public.Message;

namespace com.game.module.battle
{
	/// <summary>
	/// Has no members of its own; all it offers comes from BaseControl&lt;BattleControl&gt;.
	/// </summary>
	public class BattleControl:BaseControl<BattleControl>
	{
		public BattleControl()
		{
		}
	}
}
