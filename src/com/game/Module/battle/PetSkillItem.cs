/*
 * A pet skill button: each click calls OnClick with petID, which UpdateCD sets from the given pet
 * display's id. Init binds the button's click handler and looks up the cooldown shade, the
 * cooldown label and the icon.
 */
using System;
using UnityEngine;
using com.u3d.bases.display.character;
using com.game.module.test;

namespace com.game.module.battle
{
    public class PetSkillItem : SimpleView
    {
        /// <summary>
        /// 按钮
        /// </summary>
        public Button btn;

        /// <summary>
        /// 冷却
        /// </summary>
        GameObject _skillTrumpCd;

        /// <summary>
        /// 冷却倒计时
        /// </summary>
        UILabel _skillTrumpCdTimeLabel;

        /// <summary>
        /// 头像
        /// </summary>
        public UISprite _skillTrumpIcon;

        /// <summary>
        /// Assigned by the owner and invoked on every click with the petID current at that moment.
        /// </summary>
        public Action<uint> OnClick;
        /// <summary>
        /// 宠物ID
        /// </summary>
        public uint petID;

        protected override void Init()
        {
            btn = FindInChild<Button>();
            btn.NotNotifyClickStatic = true;
            btn.onClick = OnClickHandler;
            _skillTrumpCd = FindChild("CD/CD_shade");
            _skillTrumpCdTimeLabel = FindInChild<UILabel>("CD/txt");
            _skillTrumpIcon = FindInChild<UISprite>("icon");
        }

        void OnClickHandler(GameObject go)
        {
            OnClick(petID);
        }

        /// <summary>
        /// 更新CD
        /// </summary>
        public void UpdateCD(PetDisplay petDisplay)
        {
            petID = (uint)petDisplay.GetVo().Id;

            float cDTimePer = 0f;
        }

        /// <summary>
        /// 更新图标
        /// </summary>
        public void UpdateIcon(PetDisplay petDisplay, UIAtlas _skillAtlas)
        {
        }
    }
}
