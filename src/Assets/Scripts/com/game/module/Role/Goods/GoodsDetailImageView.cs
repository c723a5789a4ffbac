/*
 * Shows a preview of one item in a detail panel: its name, then either a title (text, sprite or
 * effect), a mount, a pet, or the player's own character wearing the item's wardrobe piece or
 * wing. Show picks the branch from the item's type and subtype, and the id held in the item's
 * other string drives each update method. The character model is created once and reused, and its
 * pieces live in fields that persist between Show calls, while mount and pet previews dispose it.
 * Mount and pet loads finish in LoadRoleCallBack, which moves them to the TopUI layer and ties
 * their effect depth to the background widget.
 */
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.Bag;
using Com.Game.Module.Closet;
using com.game.module.core;
using com.game.module.effect;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using com.u3d.bases.consts;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using Assets.Scripts.com.game.module.effect;
using System;
using UnityEngine;

namespace Assets.Scripts.com.game.module.Role.Goods
{
    public class GoodsDetailImageView : SimpleView
    {
        /// <summary>
        /// Wardrobe ids last applied to the character; they carry over between Show calls, so a new
        /// item adds its piece to those set before, and zero means no piece chosen.
        /// </summary>
        private uint curHair;
        private uint curFashion;
        private uint curWeapon;
        private uint curGlasses;
        private uint curMouth;
        private uint curWing;
        private UISprite bg;
        private UILabel lab_itemName;
        private UILabel lab_title;
        private UISprite titleIcon;
        private UISprite bubble;
        private GameObject title;
        private GameObject modParent;
        private SpinWithMouse spin;
        /// <summary>
        /// After any update at most one of role, RoleModel and PetModel is live, because
        /// UpdateModel, UpdateMount and UpdatePet each dispose the other two before building their
        /// own.
        /// </summary>
        private RoleDisplay role;
        private GameObject titleGo;
        private UnitDisplay RoleModel;
        private BaseDisplay PetModel;

        /// <summary>
        /// Looks up the child widgets by path; Show and the update methods use them without null
        /// checks.
        /// </summary>
        protected override void Init()
        {
            lab_itemName = FindInChild<UILabel>("itemName");
            lab_title = FindInChild<UILabel>("title/titlelab");
            titleIcon = FindInChild<UISprite>("title/titleIcon");
            title = FindChild("title");
            bubble = FindInChild<UISprite>("bubble");
            modParent = FindChild("model");
            spin = FindInChild<SpinWithMouse>("spin");
            bg = FindInChild<UISprite>("bg/Box");
        }

        /// <summary>
        /// Every branch reads vo.other through uint.Parse or as a nested array, so a non-numeric
        /// value throws FormatException after the name label is already set.
        /// </summary>
        public void Show(SysItemVo vo)
        {
            base.Show();
            lab_itemName.text = vo.name;
            // Titles use the title node and everything else uses the model node; the same test
            // below sends titles to UpdateTitle.
            bool isTitle = vo.type == (byte)eGoodsType.ItemType && vo.subtype == (byte)eGoodsSubType.TitleItemType;
            title.SetActive(isTitle);
            modParent.SetActive(!isTitle);

            // The bubble sprite is cleared on every Show, so it appears only when a bubble
            // wardrobe item sets it below.
            bubble.spriteName = string.Empty;

            if(vo.type == (byte)eGoodsType.ItemType && vo.subtype == (byte)eGoodsSubType.TitleItemType)
            {
                UpdateTitle(uint.Parse(vo.other));
            }
            else if (vo.type == 9 && vo.subtype == 2)//mount
            {
                UpdateMount(uint.Parse(vo.other));
            }
            else if (vo.type == 5 && vo.subtype == 1)
            {
                UpdatePet(uint.Parse(vo.other));
            }

            else
            {
                if (vo.type == 52 && vo.subtype == 1)
                {
                    // other is a wardrobe id, and the wardrobe entry's type decides which piece
                    // field changes; types not listed leave every field as it was but still
                    // refresh the model.
                    SysWardrobe sysw = BaseDataMgr.instance.GetDataById<SysWardrobe>(uint.Parse(vo.other));
                    switch (sysw.type)
                    {
                        case WARDROBE_TYPE.FASHION:
                            curFashion = sysw.id;
                            break;
                        case WARDROBE_TYPE.WEAPON:
                            curWeapon = sysw.id;
                            break;
                        case WARDROBE_TYPE.GLASSES:
                            curGlasses = sysw.id;
                            break;
                        case WARDROBE_TYPE.COSMETICS:
                            curMouth = sysw.id;
                            break;
                        case WARDROBE_TYPE.BUBBLE:
                            // A bubble is shown only as the bubble sprite; returning skips
                            // UpdateModel, so the character keeps its current pieces.
                            bubble.SetCommon(sysw.id.ToString());
                            return;
                    }
                }
                else if (vo.type == 20 && vo.subtype == 3)//wing
                {
                    curWing = uint.Parse(vo.other);
                }
                else if (vo.type == 1 && vo.subtype == 3)
                {
                    // other holds one entry per job and sex pair, two per job. Example: job 2, sex
                    // 1 gives i = (2-1)*2 + 1-1 = 2, and arr[2][0][0] is the id of the item whose
                    // wardrobe piece is shown.
                    int[][][] arr = vo.other.GetArrayStringToInt3();
                    int i = (MeVo.instance.job - 1) * 2 + MeVo.instance.sex - 1;
                    SysItemVo  newvo = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)arr[i][0][0]);
                    // The chosen item is resolved to a wardrobe entry the same way as the direct
                    // wardrobe branch above.
                    SysWardrobe sysw = BaseDataMgr.instance.GetDataById<SysWardrobe>(uint.Parse(newvo.other));
                    switch (sysw.type)
                    {
                        case WARDROBE_TYPE.FASHION:
                            curFashion = sysw.id;
                            break;
                        case WARDROBE_TYPE.WEAPON:
                            curWeapon = sysw.id;
                            break;
                        case WARDROBE_TYPE.GLASSES:
                            curGlasses = sysw.id;
                            break;
                        case WARDROBE_TYPE.COSMETICS:
                            curMouth = sysw.id;
                            break;
                        case WARDROBE_TYPE.BUBBLE:
                            bubble.SetCommon(sysw.id.ToString());
                            return;
                    }
                }
                // All stored pieces are passed, not just the new one, so a model rebuilt after a
                // mount or pet preview gets every earlier choice back.
                UpdateModel(curHair, curFashion, curWeapon, curGlasses, curMouth, curWing);
            }
        }

        /// <summary>
        /// Clears the character model, if one exists, before the base view clears itself.
        /// </summary>
        public override void Clear()
        {
            if (role != null)
                role.Clear();
            base.Clear();
        }

        private void UpdateModel(uint hairId, uint fashionId, uint weaponId, uint glasses, uint mouth, uint wing)
        {
            // curHair is never assigned in this class, so this fallback to the closet default
            // supplies the hair.
            if (hairId == 0)
                hairId = Singleton<ClosetMode>.Instance.GetDefaultHairId();
            // A mount or pet shown before is disposed, so only the character sits under the model
            // node.
            if (RoleModel != null)
            {
                RoleModel.Dispose();
                RoleModel = null;
            }
            if (PetModel != null)
            {
                PetModel.Dispose();
                PetModel = null;
            }
            // The character model is built once and reused until Clear or a mount or pet preview.
            // Later calls only swap pieces on it.
            if (role == null)
            {
                role = DisplayCreater.CloneMe(modParent.transform, Vector3.zero, spin,
                                    200, 125,
                                    LayerMask.NameToLayer("TopUI"), 345, widget: bg);
                role.PlayShowAnimation();
            }
            // A zero id leaves that piece as it already is on the model, so pieces from earlier
            // calls stay visible.
            if (weaponId != 0)
            {
                role.ChangeWeapon(weaponId);
            }

            if (fashionId != 0)
            {
                role.ChangeBody(null, fashionId);
            }

            if (glasses != 0)
            {
                role.ChangeGlasses(glasses);
            }

            if (mouth != 0)
            {
                role.ChangeFacepiece(mouth);
            }

            if (wing != 0)
            {
                role.ChangeWing(wing);
            }
        }

        private void UpdateTitle(uint TitleId)
        {
            // For an unknown id titleVo is null; the earlier animation is still removed, but the
            // label and icon keep their last contents.
            SysTitleVo titleVo = BaseDataMgr.instance.GetDataById<SysTitleVo>(TitleId);
            // An earlier title's animation is removed, so it neither stays for this title nor
            // covers a text or image title.
            if (titleGo != null)
            {
                UnityEngine.Object.Destroy(titleGo);
                titleGo = null;
            }
            if (titleVo != null)
            {
                //1:文字
                //2:图片
                //3:动画
                if (titleVo.res_type == 1)
                {
                    lab_title.text = titleVo.name;
                    titleIcon.spriteName = string.Empty;
                }
                else if (titleVo.res_type == 2)//image
                {
                    lab_title.text = string.Empty;
                    titleIcon.SetTitleIcon(titleVo.res_id);
                    titleIcon.MakePixelPerfect();
                    titleIcon.depth = 50;
                }
                else if (titleVo.res_type == 3)//animation
                {
                    lab_title.text = string.Empty;
                    titleIcon.spriteName = string.Empty;
                    // Any earlier animation was removed above, so the effect is requested. The
                    // object arrives later through the callback.
                    if (titleGo == null)
                        EffectMgr.Instance.CreateUIEffect(titleVo.res_id.ToString(), Vector3.zero, null, true, (obj) =>
                        {
                            // The effect can arrive after the panel was hidden; in that case the
                            // object is destroyed instead of being attached to the title node.
                            if (this.IsVisible)
                            {
                                obj.name = "effect";
                                titleGo = obj;
                                titleGo.transform.parent = title.transform;
                                titleGo.transform.localPosition = Vector3.zero;
                                titleGo.transform.localScale = Vector3.one;
                                // Same EffectDepth registration of bg on the TopUI layer that
                                // LoadRoleCallBack gives mounts and pets.
                                EffectDepth layers = NGUITools.AddMissingComponent<EffectDepth>(titleGo);
                                layers.AddLayer(bg, "TopUI");
                            }
                            else
                                UnityEngine.Object.Destroy(obj);
                        }
                        , false, false, false, Priority.UIObj);
                }
            }
        }

        private void UpdateMount(uint mountId)
        {
            // The previous mount, pet or character is disposed before a new mount is built, so
            // only the mount sits under the model node.
            if (RoleModel != null)
            {
                RoleModel.Dispose();
                RoleModel = null;
            }
            if (PetModel != null)
            {
                PetModel.Dispose();
                PetModel = null;
            }
            if (role != null)
            {
                role.Dispose();
                role = null;
            }
            // The mount gets LoadRoleCallBack as its load callback and is added under the model
            // node right away.
            RoleModel = DisplayCreater.CreatMount(mountId, LoadRoleCallBack);
            RoleModel.AddToUINode(modParent.transform, Vector3.zero, 150, 130, -1, spin, 345);
        }

        private void UpdatePet(uint petId)
        {
            // The previous pet, mount or character is disposed, so only the pet sits under the
            // model node.
            if (PetModel != null)
            {
                PetModel.Dispose();
                PetModel = null;
            }
            if (RoleModel != null)
            {
                RoleModel.Dispose();
                RoleModel = null;
            }
            if (role != null)
            {
                role.Dispose();
                role = null;
            }
            // Only PetId is filled in; the PetVo serves just to pick the pet model.
            PetVo petVo = new PetVo();
            petVo.PetId = petId;
            PetModel = DisplayCreater.CreatePet(petVo, false, null, LoadRoleCallBack);
            PetModel.AddToUINode(modParent.transform, Vector3.zero, 150, 130, -1, spin, 345);
            // The layer is set here at once, and again on the display passed to LoadRoleCallBack.
            NGUITools.SetLayer(PetModel.gameObject, LayerMask.NameToLayer("TopUI"));
        }


        /// <summary>
        /// Load callback for mounts and pets: puts the whole model on the TopUI layer and adds, or
        /// reuses, an EffectDepth on its body, registering bg with the TopUI layer.
        /// </summary>
        private void LoadRoleCallBack(BaseDisplay modelDisplay)
        {
            NGUITools.SetLayer(modelDisplay.gameObject, LayerMask.NameToLayer("TopUI"));
            EffectDepth layers = NGUITools.AddMissingComponent<EffectDepth>(modelDisplay.body);
            layers.AddLayer(bg, "TopUI");
        }
    }
}
