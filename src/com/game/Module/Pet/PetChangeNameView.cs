/*
 * Popup for renaming a pet. OpenView stores the PetVo, shows the panel and clears the input. The
 * change button rejects an empty name with a message; otherwise it sends the rename request with
 * the pet's id and the typed name, then hides the panel.
 */
using com.game.module.test;
using com.game.vo;
using UnityEngine;

namespace Com.Game.Module.Pet
{
    public class PetChangeNameView : SimpleView
    {
        UILabel lab_name;
        UILabel lab_num;
        UIInput ipt_name;
        GameObject itemGo;
        PetVo vo;
        public PetChangeNameView()
            : base()
        {
        }
        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = delegate (GameObject o)
            {
                this.Hide();
            };
            FindInChild<Button>("btn_change").onClick = delegate (GameObject o)
            {
                if(ipt_name.value == string.Empty)
                {
                    com.game.Public.Message.MessageManager.Show("不能为空");
                    return;
                }
                Singleton<PetControl>.Instance.requset11(vo.pPet.id, ipt_name.value);
                this.Hide();
            };
            lab_name = FindInChild<UILabel>("item/name");
            lab_num = FindInChild<UILabel>("item/num");
            ipt_name = FindInChild<UIInput>("input");
            itemGo = FindChild("item");

        }

        public void OpenView(PetVo vo)
        {
            this.vo = vo;
            this.Show();
            UpdateInfo();
        }

        /// <summary>
        /// The input is cleared on every open, so a name typed earlier does not carry over to the
        /// next pet.
        /// </summary>
        private void UpdateInfo()
        {
            ipt_name.value = string.Empty;
        }

    }
}
