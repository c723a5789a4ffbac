/*
 * Declares an empty view class on the shared BaseView base, marked for stateless XLua hotfixing.
 */
using com;
using com.game.data;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.utils;
using Com.Game.Module.Role;
using com.game.vo;
using UnityEngine;

[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class PetRefineView : BaseView<PetRefineView>
{
}
