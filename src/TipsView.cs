/*
 * Declares TipsView as a Singleton subclass with no members, marked with the xLua Hotfix attribute
 * in stateless mode.
 */
using com.game;
using com.game.manager;
using com.game.module.effect;
using PCustomDataType;
using com.game.module.test;

using com.game.utils;

using com.game.data;
using com.game.module;

using com.game.consts;
using UnityEngine;
using Com.Game.Module.Tips;

[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class TipsView : Singleton<TipsView>
{
}
