/*
 * Shows the initial-charge reward panel. On open it fills six reward slots from the drop table of
 * the first SysInitialCharge row, asks the server for charge info through MallControl.Send29_76,
 * and loads a job-specific weapon model and effect under a bobbing root; on close it disposes of
 * them. Toggle changes are throttled by a one-second window, and a user choice marks the panel as
 * operated, which stops AutoCloseView from closing it. The model, the effect and the equipment
 * reward ids all depend on MeVo.instance.job, which the array indexing treats as 1 to 3.
 */
using System.Collections.Generic;
using UnityEngine;
using com.game.manager;
using com.game.data;
using com.game.consts;
using com.game.vo;
using com.game.module.test;
using com.game.Public.Message;
using com.u3d.bases.debug;
using Com.Game.Module.Waiting;

namespace com.game.module.Mall
{
    class InitalChargeView : BaseView<InitalChargeView>
    {
        private Button btn_get;
        private UILabel lab_txt1;
        private UILabel lab_txt2;
        private UISprite spr_title;
        private UISprite sprite;

        /// <summary>
        /// Becomes true only when a toggle is chosen after the first selection; while it is false,
        /// AutoCloseView closes the panel.
        /// </summary>
        private bool isOperation = false;
        private float time = 0f;

        GameObject root;

        private List<UIToggle> m_Togs = new List<UIToggle>();
        private List<ItemContainer> itemlist = new List<ItemContainer>();
        private UIToggle m_last = null;
        private bool IsInit = true;
        /// <summary>
        /// Starts at -10 so that the first toggle change always falls outside the one-second
        /// throttle window.
        /// </summary>
        private float m_changeTime = -10f;

        public override string url { get { return "UI/Mall/InitalChargeView.assetbundle"; } }
        public override bool IsHideMainView { get { return true; } }
        public override ViewLayer layerType { get { return ViewLayer.MiddleLayer; } }
        public override ShowTweenType isShowTween { get { return ShowTweenType.NORMAL; } }
        public override bool isDestroy { get { return true; } }
        public override int panelID { get { return 43; } }

        SysInitialCharge m_infoSys;

        protected override void Init()
        {
            // Loaded models and effects are parented to this root. Its TweenPosition ping-pongs
            // between 5 units up and zero over one second, giving a floating motion. The load
            // callbacks treat a null root as a sign that the view is already gone.
            root = new GameObject("root");
            UtilsHelper.AddChild(this.transform, root.transform);
            TweenPosition tween = root.AddComponent<TweenPosition>();
            tween.to = Vector3.zero;
            tween.from = Vector3.up * 5;
            tween.duration = 1;
            tween.style = UITweener.Style.PingPong;

            FindInChild<Button>("btn_close").onClick = delegate(GameObject target)
            {
                CloseView();
            };

            btn_get = FindInChild<Button>("body/btn_get");
            lab_txt1 = FindInChild<UILabel>("body/lab_txt1");
            lab_txt2 = FindInChild<UILabel>("body/lab_txt2");

            sprite = FindInChild<UISprite>("body/sprite");

            // Expects children body/item0 to body/item5. AddMissingComponent reuses an
            // ItemContainer if one is already present.
            for (int i = 0; i < 6; i++)
            {
                ItemContainer item = FindChild("body/item" + i).AddMissingComponent<ItemContainer>().initContainer();
                itemlist.Add(item);
            }

            // Rewards come from the drop entry named by the first goods id of the SysInitialCharge
            // row with id 1. Each drop_list row is read as [goods id, count], and the list may
            // hold at most six rows, one per slot.
            m_infoSys = BaseDataMgr.instance.GetDataById<SysInitialCharge>(1);
            SysDrop infoDrop = BaseDataMgr.instance.GetDataById<SysDrop>(m_infoSys.goods[0]);
            for (int i = 0; i < infoDrop.drop_list.Length; i++)
            {
                uint id = infoDrop.drop_list[i][0];
                // Equipment ids are shifted by job: job 2 adds 100000 and job 3 adds 200000, so
                // equip id X becomes X+200000 for a job-3 player. Other jobs and non-equipment
                // keep the id unchanged.
                if (GoodsConst.IsEquip(id))
                {
                    if (MeVo.instance.job == 2)
                    {
                        id = id + 100000;
                    }
                    else if (MeVo.instance.job == 3)
                    {
                        id = id + 200000;
                    }
                }
                itemlist[i].setGoods(id);
                itemlist[i].setItemCount(infoDrop.drop_list[i][1]);
                itemlist[i].updateGoodsSprite();
            }

            UpdateBtn();
        }

        public void OnToggleChange(bool b)
        {
            // Only the newly selected toggle is handled. The first selection after open only
            // clears IsInit, while later ones mark the panel as operated.
            if (b)
            {
                if (!IsInit) isOperation = true;
                IsInit = false;

                // A change within one second of m_changeTime re-selects the previous toggle and is
                // dropped. For example, with m_changeTime at 3.0, a change at 3.4 gives 0.4 < 1
                // and is reverted.
                if (Time.time - m_changeTime < 1f)
                {
                    if (m_last != null)
                        m_last.value = true;
                    return;
                }
                m_last = UIToggle.current;
                int id = int.Parse(UIToggle.current.name);

                UpdateInfo(1);
            }
        }

        /// <summary>
        /// Does nothing when id already equals m_CurID. Otherwise it records the id and stamps
        /// m_changeTime, which opens the one-second window checked by OnToggleChange.
        /// </summary>
        private void UpdateInfo(uint id)
        {
            if (m_CurID == id)
                return;

            m_changeTime = Time.time;
            m_CurID = id;
        }

        private void UpdateBtn()
        {
            // Returns at once until MallMode has received the initial-charge info.
            if (Singleton<MallMode>.Instance.m_InitalInfo == null) return;
        }

        private GameObject effect;
        uint m_mount1ID;
        uint m_mount2ID;
        uint m_scale1;
        uint m_scale2;
        uint[] m_angle1;
        uint[] m_angle2;
        uint m_CurID;

        /// <summary>
        /// Each of these arrays is indexed by job - 1 and gives a per-job model and effect asset
        /// name, position, rotation and scale. Each effect position is the matching model position
        /// offset by -50 on z.
        /// </summary>
        string[] modelId = new string[] { "80004", "800013", "81004" };
        string[] effectId = new string[] { "10469", "10470", "10471" };
        Vector3[] modePos = new Vector3[] { new Vector3(-130, 30, 0), new Vector3(-181, -95, 0), new Vector3(-220, -80, 0) };
        Vector3[] effectPos = new Vector3[] { new Vector3(-130, 30, -50), new Vector3(-181, -95, -50), new Vector3(-220, -80, -50) };
        Vector3[] rotation = new Vector3[] { new Vector3(0, 0, 50), new Vector3(0, 0, 300), new Vector3(0, 0, 230) };
        Vector3[] scale = new Vector3[] { Vector3.one * 200, Vector3.one * 200, Vector3.one * 270 };

        com.u3d.bases.display.BaseDisplay m_model;

        /// <summary>
        /// Releases the model display and destroys the effect, nulling both so that CreateModel
        /// loads fresh ones.
        /// </summary>
        private void DisposeModel()
        {
            if (m_model != null)
            {
                m_model.Dispose();
                m_model = null;
            }
            if (effect != null)
            {
                Destroy(effect);
                effect = null;
            }
        }

        /// <summary>
        /// Requests only whichever of the model or effect is missing. Loading is asynchronous, so
        /// each callback checks root and destroys the loaded object instead of parenting it if the
        /// view was destroyed in the meantime.
        /// </summary>
        private void CreateModel()
        {
            if (m_model == null)
            {
                // For example, job 1 selects modelId[0], giving Model/Weapon/80004.assetbundle.
                string path = string.Format("Model/Weapon/{0}.assetbundle", modelId[MeVo.instance.job - 1]);
                BatchLoader.LoadUnit(path, null, delegate(GameObject obj, Texture texture, bool repTexture)
                {
                    if (obj != null)
                    {
                        if (root == null)
                        {
                            Destroy(obj);
                            return;
                        }
                        obj.name = "model";
                        SetMode(obj);

                        obj.transform.localScale = scale[MeVo.instance.job - 1];
                        obj.transform.localPosition = modePos[MeVo.instance.job - 1];
                    }
                }, Priority.UIObj);
            }

            if (effect == null)
            {
                string effectPath = string.Format("Effect/UI/{0}.assetbundle", effectId[MeVo.instance.job - 1]);
                BatchLoader.LoadUnit(effectPath, null, delegate(GameObject obj, Texture texture, bool repTexture)
                {
                    if (obj != null)
                    {
                        if (root == null)
                        {
                            Destroy(obj);
                            return;
                        }
                        obj.name = "effect";
                        SetMode(obj);

                        obj.transform.localScale = Vector3.one;
                        obj.transform.localPosition = effectPos[MeVo.instance.job - 1];
                    }
                }, Priority.UIObj);
            }

        }

        /// <summary>
        /// Puts the object on the Mode layer, parents it under root and applies the job's rotation.
        /// The caller sets position and scale afterwards.
        /// </summary>
        private void SetMode(GameObject obj)
        {
            NGUITools.SetLayer(obj, LayerMask.NameToLayer("Mode"));
            obj.transform.parent = root.transform;
            obj.transform.localRotation = Quaternion.Euler(rotation[MeVo.instance.job - 1]);
        }




        /// <summary>
        /// Disables the body's BoxCollider and hides every direct child of the body except the one
        /// named Bip001.
        /// </summary>
        private void HideRoleCloth(com.u3d.bases.display.character.RoleDisplay RoleModel)
        {
            RoleModel.body.GetComponent<BoxCollider>().enabled = false;
            for (int i = 0; i < RoleModel.body.transform.childCount; i++)
            {
                Transform t = RoleModel.body.transform.GetChild(i);
                if (t.gameObject.name == "Bip001")
                {
                    t.gameObject.SetActive(true);
                }
                else
                {
                    t.gameObject.SetActive(false);
                }
            }
        }
        /// <summary>
        /// Skipped when the display or its GameObject is null. Otherwise it parents the display
        /// under modelContainer, activates it, raises it to height hight, scales it uniformly and
        /// applies the three Euler angles from angle[0..2].
        /// </summary>
        private void SetModel(com.u3d.bases.display.BaseDisplay RoleModel, GameObject modelContainer, uint scale, uint[] angle, uint hight)
        {
            if (RoleModel != null && RoleModel.gameObject != null)
            {
                RoleModel.gameObject.transform.parent = modelContainer.transform;
                NGUITools.SetActive(RoleModel.gameObject, true);
                RoleModel.gameObject.transform.localPosition = new Vector3(0, hight, 0);
                RoleModel.gameObject.transform.localScale = new Vector3(scale, scale, scale);
                RoleModel.gameObject.transform.localRotation = Quaternion.Euler(angle[0], angle[1], angle[2]);
            }
        }

        /// <summary>
        /// Each open requests fresh initial-charge data and resets IsInit, so the next toggle
        /// selection counts as the initial one; it then starts the model and effect loads.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            Singleton<MallControl>.Instance.Send29_76();

            IsInit = true;

            CreateModel();
        }


        protected override void HandleBeforeCloseView()
        {
            // Undoes CreateModel so that loaded objects do not outlive the panel.
            DisposeModel();
        }

        /// <summary>
        /// 根据状态自动关闭界面
        /// </summary>
        public void AutoCloseView()
        {
            // isOperation is not reset by HandleAfterOpenView, so once a user choice has set it,
            // this call no longer closes the view.
            if (!isOperation)
            {
                CloseView();
            }
        }
    }
}
