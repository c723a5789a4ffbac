using System.Collections.Generic;
using Assets.Scripts.com.u3d.bases.display.controler;
using Com.Game.Module.Pet;
using com.game.module.test;
using com.game.vo;

namespace com.u3d.bases.display.character
{
    /// <summary>
    /// The role's pets and the fight requests passed to its RoleControlerMgr.
    /// </summary>
    public partial class RoleDisplay
    {
        /// <summary>
        /// The pets shown with this role.
        /// </summary>
        public List<PetDisplay> PetList = new List<PetDisplay>();

        /// <summary>
        /// The pet a story scene shows beside the role, or null.
        /// </summary>
        public PetDisplay StroyPetDisplay;

        /// <summary>
        /// The first pet shown with the role, or null.
        /// </summary>
        public PetDisplay petDisplay
        {
            get { return PetList.Count > 0 ? PetList[0] : null; }
        }

        public PetDisplay GetPetDisplay(uint id)
        {
            return PetList.Find(p => p.GetVo() != null && p.GetVo().Id == id);
        }

        /// <summary>
        /// Builds the role's map pets again from the pet formation: the old pet displays go, one
        /// display is made for each pet in the formation, and the role's data lists them.
        /// </summary>
        public void ResetPet()
        {
            foreach (PetDisplay old in PetList)
            {
                old.Dispose();
            }
            PetList.Clear();
            List<PetVo> pets = new List<PetVo>();
            foreach (PetVo pet in Singleton<PetMode>.Instance.EmbattlePets)
            {
                if (pet == null) continue;
                pet.MasterVo = PlayerVo;
                pet.MasterDisplay = this;
                PetList.Add(DisplayCreater.CreatePet(pet));
                pets.Add(pet);
            }
            if (PlayerVo != null)
            {
                PlayerVo.SoloMapPetList.Clear();
                PlayerVo.SoloMapPetList.AddRange(pets);
            }
        }

        /// <summary>
        /// Brings the pet back on the map: its display comes back to life, or is made when the
        /// role shows none for it.
        /// </summary>
        public void RevivePet(PetVo petVo)
        {
            PetDisplay display = GetPetDisplay((uint)petVo.Id);
            if (display != null)
            {
                display.Relive();
                return;
            }
            petVo.MasterVo = PlayerVo;
            petVo.MasterDisplay = this;
            PetList.Add(DisplayCreater.CreatePet(petVo));
        }

        /// <summary>
        /// Finds the fight title (medal) sprite on the name plate, making the plate first.
        /// </summary>
        public void InitFightTitle()
        {
            InitGoName();
            if (GoFightTitle == null && GoName != null)
            {
                GoFightTitle = NGUITools.FindInChild<UISprite>(GoName, "fightTitle");
            }
        }

        public void AddCommonAttack()
        {
            RoleControlerMgr mgr = Mgr<RoleControlerMgr>();
            if (mgr != null) mgr.AddCommonAttack();
        }

        public bool TryCommonAttack(ActionDisplay enemy)
        {
            RoleControlerMgr mgr = Mgr<RoleControlerMgr>();
            return mgr != null && mgr.TryCommonAttack(enemy);
        }

        public int TryToUseSkill(ActionDisplay enemy)
        {
            RoleControlerMgr mgr = Mgr<RoleControlerMgr>();
            return mgr != null ? mgr.TryToUseSkill(enemy) : 0;
        }

        public bool HasChooseSkill()
        {
            RoleControlerMgr mgr = Mgr<RoleControlerMgr>();
            return mgr != null && mgr.HasChooseSkill();
        }

        public virtual void SetHalfAi(bool value)
        {
            RoleControlerMgr mgr = Mgr<RoleControlerMgr>();
            if (mgr != null) mgr.SetHalfAi(value);
        }

        public void InitPassiveSkill()
        {
            RoleControlerMgr mgr = Mgr<RoleControlerMgr>();
            if (mgr != null) mgr.InitPassiveSkillControler();
        }

        /// <summary>
        /// Starts catching blood from mon.
        /// </summary>
        public void CatchBlood(MonsterDisplay mon)
        {
            RoleControlerMgr mgr = Mgr<RoleControlerMgr>();
            if (mgr == null) return;
            isReadyCatchBlood = false;
            IsCatchingBlood = true;
            mgr.CatchBlood(mon);
        }
    }
}
