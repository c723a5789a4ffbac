using com.game.manager;
using com.game.vo;
using com.net;
using Com.Game.Module.Arena;
using com.game.utils;
using Com.Game.Protocol;
using UnityEngine;
using com.game.module.core;
using Com.Game.Module.Role;
using com.game.data;
using com.game.Public.Confirm;
using Com.Game.Module.Line;
using com.game.Public.Message;
using com.game.module.Contact;
using com.game.module.test;
using Assets.Scripts.Common.Component;

namespace Assets.Scripts.com.game.module.Friend
{
    /// <summary>
    /// An empty subclass; all behaviour comes from SimpleView.
    /// </summary>
    public class AddFriendView : SimpleView
    {
    }
}
