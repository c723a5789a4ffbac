/*
 * Declares AddFriendView as a SimpleView subclass with an empty body, so its behaviour comes
 * entirely from SimpleView.
 */
using com.game.manager;
using com.game.vo;
using com.net;
using Com.Game.Module.Arena;
using com.game.utils;
using UnityEngine;
using Com.Game.Module.Role;
using com.game.data;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.module.test;

namespace Assets.Scripts.com.game.module.Friend
{
    public class AddFriendView : SimpleView
    {
    }
}
