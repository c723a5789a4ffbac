using com.game.module.test;
using com.game.vo;
using System.Collections.Generic;
using UnityEngine;

namespace Com.Game.Module.Pet
{
    /// <summary>
    /// Property tab of the pet panel (child "advanced"). PetView assigns its object and opens or
    /// closes it as the tab changes; PetCombineView reopens it when the combine panel closes.
    /// It shows the pet picked in its list (the first pet on opening): name, level, fight point
    /// and whether it fights. Its buttons open PetView's level-up dialog (21_3), send the pet to
    /// fight or rest it (21_13), open the rename dialog (21_11) and open the star-up panel
    /// (PetCombineView) in its place.
    /// </summary>
    public class PetAdvanceView : BaseView<PetAdvanceView>
    {
        private UILabel lab_name;
        private UILabel lab_level;
        private UILabel lab_fight;
        private UIGrid gri_pet;
        private Button btn_fight;
        private PetVo curVo;

        protected override void Init()
        {
            lab_name = FindInChild<UILabel>("name");
            lab_level = FindInChild<UILabel>("level");
            lab_fight = FindInChild<UILabel>("fight");
            gri_pet = FindInChild<UIGrid>("petList/scrollview/grid");
            btn_fight = FindInChild<Button>("btn_fight");
            // fightState 1 is fighting: the button rests such a pet (state 0) and sends any other.
            btn_fight.onClick = o => Singleton<PetControl>.Instance.requset13(curVo.Id, (byte)(curVo.pPet.fightState == 1 ? 0 : 1));
            FindInChild<Button>("btn_upLevel").onClick = o => Singleton<PetView>.Instance.petUpLevelView.OpenView(curVo);
            FindInChild<Button>("btn_rename").onClick = o => Singleton<PetView>.Instance.petChangeNameView.OpenView(curVo);
            FindInChild<Button>("btn_upStar").onClick = o =>
            {
                gameObject.SetActive(false);
                Singleton<PetCombineView>.Instance.OpenTheView(curVo);
            };
        }

        protected override void HandleAfterOpenView()
        {
            PickPet();
            UpdateList();
            UpdateInfo();
        }

        /// <summary>
        /// A new pet list (21_1) holds new PetVo objects: the pet shown is found again by its id,
        /// or the first pet is shown.
        /// </summary>
        private void PickPet()
        {
            List<PetVo> pets = Singleton<PetMode>.Instance.AllPets;
            ulong id = curVo == null ? 0 : curVo.Id;
            curVo = pets.Find(p => p.Id == id) ?? (pets.Count > 0 ? pets[0] : null);
        }

        public override void Clear()
        {
            curVo = null;
        }

        private void UpdateList()
        {
            List<PetVo> pets = Singleton<PetMode>.Instance.AllPets;
            List<GameObject> rows = gri_pet.GetGameObjList(pets.Count);
            for (int i = 0; i < rows.Count; i++)
            {
                PetVo vo = pets[i];
                rows[i].FindInChild<UILabel>("name").text = vo.pPet.name;
                rows[i].FindInChild<UISprite>("icon").SetItemIcon(vo.SysPet.head_icon);
                rows[i].FindInChild<Button>().onClick = o =>
                {
                    curVo = vo;
                    UpdateInfo();
                };
            }
            gri_pet.Reposition();
        }

        private void UpdateInfo()
        {
            if (curVo == null)
            {
                return;
            }
            lab_name.text = curVo.pPet.name;
            lab_level.text = "Lv. " + curVo.pPet.level;
            lab_fight.text = curVo.pPet.fightPoint.ToString();
            btn_fight.label.text = curVo.pPet.fightState == 1 ? "休息" : "出战";
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<PetMode>.Instance.dataUpdated += UpdateData;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<PetMode>.Instance.dataUpdated -= UpdateData;
        }

        private void UpdateData(object sender, int code)
        {
            if (code == PetMode.UPDATE_INFO)
            {
                PickPet();
            }
            if (code == PetMode.UPDATE_INFO || code == PetMode.UPDATE_RENAME)
            {
                UpdateList();
            }
            if (code == PetMode.UPDATE_INFO || code == PetMode.UPDATE_UPLEVEL || code == PetMode.UPDATE_GOTO_FIGHT || code == PetMode.UPDATE_RENAME)
            {
                UpdateInfo();
            }
        }
    }
}
