/*
 * Extends RoleDisplay with two map roles and a position value for a paired display; CreateMarry
 * only records these three values, and Dispose defers to the base class.
 */
namespace Com.Game.Module.Role
{
    using com.game.data;
    using com.game.manager;
    using com.game.module.test;
    using com.net.interfaces;
    using com.u3d.bases.controller;
    using com.u3d.bases.display;
    using com.u3d.bases.display.character;
    using com.u3d.bases.loader.resloader;
    using Proto;
    using UnityEngine;

    public class MarryDisplay : RoleDisplay
    {
        public const uint MARRY_MOUNT_ID = 20008;
        private RoleDisplay m_RoleDisplayB;
        public PCustomDataType.PMapRole m_RoleA;
        public PCustomDataType.PMapRole m_RoleB;
        /// <summary>
        /// Stays 1 until CreateMarry overwrites it.
        /// </summary>
        public uint m_pos = 1;
        public Transform M_TransformB;

        protected void AddScript(GameObject go)
        {
        }

        /// <summary>
        /// Overwrites the stored pair and position on each call; no model is created or loaded
        /// here.
        /// </summary>
        public void CreateMarry(PCustomDataType.PMapRole RoleA, PCustomDataType.PMapRole RoleB, uint pos, ModelControl loadInitCallBack)
        {
            this.m_RoleA = RoleA;
            this.m_RoleB = RoleB;
            this.m_pos = pos;
        }

        public override void Dispose()
        {
            base.Dispose();
        }

        public void LoadModelCallBack(BaseDisplay temp)
        {
        }
    }
}
