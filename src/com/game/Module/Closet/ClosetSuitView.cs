/*
 * Declares ClosetSuitView as a BaseView parameterised on itself that adds no members; everything
 * it does is inherited.
 */
using com.game.module.map;
using com.game.module.test;
using com.game.utils;
using com.u3d.bases.display.character;
using UnityEngine;
using com.game.module.effect;
using com.game.consts;
using Com.Game.Module.Closet;
using com.game.vo;

namespace Com.Game.Module.Closet
{
	class ClosetSuitView : BaseView<ClosetSuitView>
	{

	}
}
