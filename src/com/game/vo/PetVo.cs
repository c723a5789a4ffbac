using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.u3d.bases.display.character;
using PCustomDataType;

namespace com.game.vo
{
    /// <summary>
    /// 宠物数据: a pet (trump) of a player, with its server record, its config row and its master.
    /// </summary>
    public class PetVo : BaseRoleVo
    {
        /// <summary>
        /// Config id of the pet (SysPetBase.id).
        /// </summary>
        public uint PetId;

        /// <summary>
        /// The pet as the server sent it.
        /// </summary>
        public PPet pPet;

        /// <summary>
        /// Id of the player owning this pet.
        /// </summary>
        public ulong PlayerRoleId;

        public PlayerVo MasterVo;
        public RoleDisplay MasterDisplay;

        /// <summary>
        /// The skills the pet casts by itself; null until SetSkill.
        /// </summary>
        public List<uint> normalSkillList;

        public SysPetBase SysPet
        {
            get { return BaseDataMgr.instance.GetDataById<SysPetBase>(PetId); }
        }

        /// <summary>
        /// Takes the pet's skills from its config row.
        /// </summary>
        public void SetSkill()
        {
            normalSkillList = new List<uint>();
            SysPetBase sys = SysPet;
            if (sys != null && sys.skill != null)
            {
                normalSkillList.AddRange(sys.skill);
            }
        }
    }
}
