/*
 * Shows the party activity's entry panel: a 3D preview of the player in job-specific fashion and
 * wings, the bag count of a required item, a start-time text, and a button that changes scene. On
 * open it fills the item count, sets the text and button from PartyMode, and rebuilds the role
 * preview. After that, only UPDATE_STATE events from PartyMode refresh the text and button.
 * RoleDisplay builds the preview, LoadRoleCallBack attaches it to the model container, and Clear
 * disposes it.
 */
using com.game.Public.Rules;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using com.game.module.map;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using com.u3d.bases.display.character;
using UnityEngine;

namespace com.game.module.Party
{
    class PartyView : BaseView<PartyView>
    {
        private RoleDisplay RoleModel;
        private SpinWithMouse modelSpin;
        private GameObject goModelContainer;

        /// <summary>
        /// Both arrays are indexed by job minus one, so MeVo.instance.job must be 1 to 3 for
        /// loadRoleMode.
        /// </summary>
        private uint[] fashionIds = new uint[]{1022,1023,1024};
        private uint[] WingIds = new uint[]{2004,2005,2006};
        private Button btn_go;
        private UILabel labstartTime;
        private UILabel labneed;
        private UISprite needSp;

        public override string url
        {
            get
            {
                return "UI/Party/PartyView.assetbundle";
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

        public override int panelID
        {
            get
            {
                // The same id is passed to RulesView, so the rule window shows this panel's rules.
                return 230;
            }
        }

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = (o) =>
            {
                CloseView();
            };


            FindInChild<Button>("rule").onClick = (o) =>
            {
                RulesView.instance.ShowWindow(panelID);
            };
            goModelContainer = FindChild("mode");
            modelSpin = FindInChild<SpinWithMouse>("roleBg");
            labstartTime = FindInChild<UILabel>("startTime");
            labneed = FindInChild<UILabel>("need");
            needSp = FindInChild<UISprite>("need/bg2");
            btn_go = FindInChild<Button>("btn_go");
            btn_go.onClick = OnGo;
        }

        protected override void HandleAfterOpenView()
        {
            needSp.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            needSp.spriteName = "300088";
            // Shows the bag count against a requirement of one, for example "2/1".
            labneed.text = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100121) + "/1";
            UpdateState();
            loadRoleMode();
        }
        private void loadRoleMode()
        {
            // The previous preview is disposed before a new one is built, so reopening does not
            // leave two models.
            if (RoleModel != null) RoleModel.Dispose();
            RoleModel = new RoleDisplay();
            uint fashionId = fashionIds[MeVo.instance.job - 1];
            uint wingId = WingIds[MeVo.instance.job - 1];
            // CreateRole reports completion through LoadRoleCallBack, which attaches and positions
            // the model.
            RoleModel.CreateRole(MeVo.instance.job, MeVo.instance.WeaponId, 0, fashionId, 0, wingId, 0, LoadRoleCallBack);
        }
        private void LoadRoleCallBack(GameObject go)
        {
            // If the view's GameObject has already been destroyed (isDestroy is true), the
            // callback does nothing.
            if (!gameObject) return;
            modelSpin.target = RoleModel.gameObject.transform;
            modelSpin.speed = 3;
            if (RoleModel != null && RoleModel.gameObject != null)
            {
                RoleModel.gameObject.transform.parent = goModelContainer.transform;
                NGUITools.SetActive(RoleModel.gameObject, true);
                RoleModel.gameObject.transform.localPosition = Vector3.zero;
                // The model is placed at the container origin, turned 180 degrees about the
                // vertical axis, and moved with its children onto the Mode layer.
                RoleModel.gameObject.transform.localRotation = Quaternion.AngleAxis(180.0f, Vector3.up);
                NGUITools.SetLayer(RoleModel.gameObject, LayerMask.NameToLayer("Mode"));
            }
        }

        public override void Clear()
        {
            base.Clear();
            if (RoleModel != null)
                RoleModel.Dispose();
        }

        private void UpdateState()
        {
            // The go button is enabled only while the activity has started. Round 0, round 15 and
            // all other rounds each select a different text, and only the last includes the round
            // number.
            if (Singleton<PartyMode>.Instance.IsStart)
            {
                btn_go.isEnabled = true;
                if (Singleton<PartyMode>.Instance.State.round == 0)
                {
                    labstartTime.text = string.Format(LanguageManager.GetWord("PartyView_100"));
                }
                else if (Singleton<PartyMode>.Instance.State.round == 15)
                {
                    labstartTime.text = LanguageManager.GetWord("PartyView_200");
                }
                else
                {
                    labstartTime.text = string.Format(LanguageManager.GetWord("PartyView_300"),
                        Singleton<PartyMode>.Instance.State.round);
                }
            }
            else
            {
                btn_go.isEnabled = false;
                labstartTime.text = LanguageManager.GetWord("PartyView_400");
            }
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<PartyMode>.Instance.dataUpdatedWithParam += dataUpdatedWithParam;
        }
        public override void CancelUpdateHandler()
        {
            Singleton<PartyMode>.Instance.dataUpdatedWithParam -= dataUpdatedWithParam;
        }

        private void dataUpdatedWithParam(object sender, int code, object param)
        {
            // Other event codes, such as fireworks or change-time updates, are ignored by this
            // panel.
            if (code == PartyMode.UPDATE_STATE)
            {
                UpdateState();
            }
        }

        private void OnGo(GameObject obj)
        {
            Singleton<MapMode>.Instance.changeScene(97103);
        }
    }
}
