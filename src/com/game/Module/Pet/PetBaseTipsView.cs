/*
 * Base class for pet tip panels that show one PetVo with a rotatable model and arrow handlers that
 * step through PetMode.AllPets. OpenView stores the pet and an optional sprite, shows the panel
 * and calls UpdateInfo, which subclasses override. Closing restores that sprite and hides the
 * panel. Changing the pet disposes the previous model before creating the next one.
 */
using com.game.module.test;
using com.game.vo;
using UnityEngine;

namespace Com.Game.Module.Pet
{
    public class PetBaseTipsView : SimpleView
    {
        public PetBaseTipsView()
            : base()
        {
        }

        #region 属性

        public SpinWithMouse spin;

        public GameObject modelContainer;

        public int index;

        public PetVo vo;

        public Button btn_left;

        public Button btn_right;

        public UISprite spr_close;

        protected com.u3d.bases.display.character.PetDisplay RoleModel;

        #endregion

        #region 初始化

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = CloseView;
        }

        #endregion

        /// <summary>
        /// Init runs on every open, so the close handler is reassigned each time; a given spr_close
        /// shows btn_add2 while the panel is open and goes back to btn_add in CloseView.
        /// </summary>
        public virtual void OpenView(PetVo vo, UISprite spr_close = null)
        {
            Init();
            this.vo = vo;
            this.spr_close = spr_close;
            this.Show();
            UpdateInfo();

            if (spr_close != null)
            {
                spr_close.spriteName = "btn_add2";
            }
        }

        protected virtual void CloseView(GameObject go)
        {
            if (spr_close != null)
            {
                spr_close.spriteName = "btn_add";
            }

            this.Hide();
        }

        protected virtual void UpdateModel()
        {
            if(RoleModel != null)
            {
                RoleModel.Dispose();
                RoleModel = null;
            }
            RoleModel = com.u3d.bases.display.character.DisplayCreater.CreatePet(
                vo,
                false,
                null,
                null
                );
            // The model is raised by the pet's configured height and attached under
            // modelContainer, which must be set before this runs.
            RoleModel.AddToUINode(modelContainer.transform, Vector3.up * vo.SysPet.height, 150, 130, LayerMask.NameToLayer("TopUI"), spin, 345, 0, null);
        }

        protected virtual void OnLeftClick(GameObject go)
        {
            // Wraps around at the start: with 4 pets, repeated left clicks from 0 give 3, 2, 1, 0.
            // AllPets must not be empty.
            index = index == 0 ? Singleton<PetMode>.Instance.AllPets.Count - 1 : --index;
            vo = Singleton<PetMode>.Instance.AllPets[index];
            OnChangeModelCallBack();
        }

        protected virtual void OnRightClick(GameObject go)
        {
            // From the last index it wraps back to 0, otherwise it moves up by one.
            index = index == Singleton<PetMode>.Instance.AllPets.Count - 1 ? 0 : ++index;
            vo = Singleton<PetMode>.Instance.AllPets[index];
            OnChangeModelCallBack();
        }

        protected virtual void OnChangeModelCallBack()
        {
            UpdateModel();
            UpdateInfo();
        }

        protected virtual void UpdateInfo()
        { }
    }
}
