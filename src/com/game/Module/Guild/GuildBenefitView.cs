/*
 * Declares an empty view; all behaviour comes from BaseView<GuildBenefitView>.
 */
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using PCustomDataType;
using Proto;
using UnityEngine;

namespace Com.Game.Module.Guild
{
    public class GuildBenefitView : BaseView<GuildBenefitView>
    {
    }
}
