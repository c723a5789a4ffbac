/*
 * An empty view class; any behavior comes from its generic BaseView base.
 */
using com.game.data;
using Com.Game.Module.Role;
using UnityEngine;

namespace Assets.Scripts.com.game.module.Alchemy
{
    class EquipmentUpAlert : global::com.game.module.test.BaseView<EquipmentUpAlert>
    {
    }
}
