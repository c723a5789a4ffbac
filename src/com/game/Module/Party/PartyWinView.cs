/*
 * Shows a result panel whose 3D model is built from appearance items sent by the server, and
 * closes itself five seconds after opening. OpenView copies the wing, fashion, mount and pet ids
 * out of the key-value list, records whether the result is best, and then opens the view.
 * HandleAfterOpenView starts the close timer, builds the model and picks the description text. A
 * non-zero pet id shows a pet model in place of the player. Otherwise the player's job model is
 * built with the fashion and wings, and a mount id hides the body and turns the model to 270
 * degrees.
 */
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.Public.Rules;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using UnityEngine;

namespace com.game.module.Party
{
    class PartyWinView : BaseView<PartyWinView>
    {
        private RoleDisplay RoleModel;
        private SpinWithMouse modelSpin;
        private GameObject goModelContainer;

        private UILabel desc;

        /// <summary>
        /// Appearance ids filled by OpenView, where 0 means none. The fields are never reset, so a
        /// key missing from a later list keeps its earlier value.
        /// </summary>
        private uint fashionId;
        private uint wingId;
        private uint mountId;
        private uint petId;

        /// <summary>
        /// realtimeSinceStartup value after which Update closes the view.
        /// </summary>
        private float closeTime;

        private bool isBest;

        public override string url
        {
            get
            {
                return "UI/Party/PartyWinView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }
        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = (o) =>
            {
                CloseView();
            };
            goModelContainer = FindChild("mode");
            modelSpin = FindInChild<SpinWithMouse>("roleBg");
            desc = FindInChild<UILabel>("desc");
        }

        protected override void HandleAfterOpenView()
        {
            // Five seconds from opening on the real-time clock, so Time.timeScale does not stretch
            // or shrink the delay.
            closeTime = Time.realtimeSinceStartup + 5;
            loadRoleMode();
            if (isBest)
            {
                desc.text = LanguageManager.GetWord("PartyWinView_100");
            }
            else
            {
                desc.text = LanguageManager.GetWord("PartyWinView_200");
            }
        }

        private void loadRoleMode()
        {
            if (RoleModel != null) RoleModel.Dispose();
            RoleModel = new RoleDisplay();

            // The pet takes priority: with petId set, the model is built from a PlayerVo for the
            // pet, and fashion and wings are not applied.
            if (petId > 0)
            {
                PlayerVo vo = new PlayerVo();
                DisplayCreater.SetPetChangeVo(vo, petId);
                RoleModel.SetVo(vo);
            }
            else
            {
                // Weapon id 0 is passed, and LoadRoleCallBack also hides the weapon.
                RoleModel.CreateRole(MeVo.instance.job, 0, 0, fashionId, 0, wingId, 0, LoadRoleCallBack);
                if (mountId > 0)
                {
                    SysMount mountData = BaseDataMgr.instance.GetDataById<SysMount>(mountId);
                }
            }
        }

        private void ChangeBodyCallback(BaseDisplay player)
        {
            LoadRoleCallBack(null);
        }

        private void LoadRoleCallBack(GameObject go)
        {
            // If the view's GameObject has already been destroyed, the callback does nothing.
            if (!gameObject) return;
            modelSpin.target = RoleModel.gameObject.transform;
            modelSpin.speed = 3;
            if (RoleModel != null && RoleModel.gameObject != null)
            {
                RoleModel.gameObject.transform.parent = goModelContainer.transform;
                NGUITools.SetActive(RoleModel.gameObject, true);
                RoleModel.gameObject.transform.localPosition = Vector3.zero;
                RoleModel.gameObject.transform.localRotation = Quaternion.AngleAxis(180.0f, Vector3.up);
                NGUITools.SetLayer(RoleModel.gameObject, LayerMask.NameToLayer("Mode"));
                // Beyond the placement shared with PartyView, the weapon is hidden, Idel is
                // called, and the body's BoxCollider is disabled when one is present.
                RoleModel.ShowHideWeapon(false);
                if (RoleModel.body)
                {
                    RoleModel.Idel();
                    var boxCollider = RoleModel.body.GetComponent<BoxCollider>();
                    if (boxCollider)
                    {
                        boxCollider.enabled = false;
                    }
                    // The body stays visible only when no mount id was sent.
                    RoleModel.body.SetActive(mountId == 0);
                }

                if (mountId > 0)
                {
                    // With a mount, the 180-degree turn set above is replaced by 270 degrees.
                    RoleModel.gameObject.transform.localRotation = Quaternion.AngleAxis(270.0f, Vector3.up);
                }
                if (petId > 0)
                {
                    SysPetBase petData = BaseDataMgr.instance.GetDataById<SysPetBase>(petId);
                }
            }
        }

        public override void Clear()
        {
            base.Clear();
            if (RoleModel != null)
                RoleModel.Dispose();
        }

        public override void Update()
        {
            // Checked every frame; the view closes on the first frame after closeTime.
            if (Time.realtimeSinceStartup > closeTime)
            {
                CloseView();
            }
        }

        public void OpenView(List<PCustomDataType.PKeyValue> list, bool isBest)
        {
            this.isBest = isBest;
            // Keys 1 to 4 set wing, fashion, mount and pet; other keys are ignored, and a repeated
            // key keeps its last value.
            foreach (var item in list)
            {
                switch (item.key)
                {
                    case 1: //翅膀
                        wingId = item.val;
                        break;
                    case 2: //时装
                        fashionId = item.val;
                        break;
                    case 3: //坐骑
                        mountId = item.val;
                        break;
                    case 4: //宠物
                        petId = item.val;
                        break;
                }
            }
            // The ids and isBest are assigned before the base OpenView runs, so the open handlers
            // read the new values.
            base.OpenView();
        }
    }
}
