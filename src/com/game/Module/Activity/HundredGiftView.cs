/*
 * Drives a paid gift panel. Opening it requests the gift info from ActivityMode and attaches a UI
 * effect to the pay button. When update code 23 arrives, the panel fills its texts, six reward
 * slots and a preview model chosen by the player's job and the gift's modelType. The pay button
 * compares the player's diamond balance with the price and either confirms the purchase or offers
 * the mall's first-pay page. A countdown string arrives through UpdateTime and is cached until the
 * labels can show it, and closing destroys the effect and model this view created.
 */
using com.game.module.Mall;
using UnityEngine;
using PCustomDataType;
using com.game.Public.Confirm;
using Com.Game.Module.Tips;
using com.game.module.test;
using com.game.manager;
using com.game.utils;
using com.game.consts;
using com.game.vo;
using com.u3d.bases.display.character;


namespace Com.Game.Module.Activity
{
    public class HundredGiftView : BaseView<HundredGiftView>
    {
        private UILabel lab_left;
        private UILabel lab_right;
        private UILabel lab_down;
        private UILabel lab_time;
        private UILabel lab_name;
        private Button btn_get;
        private Button btn_close;
        private GameObject items;
        private SpinWithMouse spin;
        private GameObject modelParent;
        private GameObject bigEffect;

        /// <summary>
        /// Latest gift data from update code 23. GetOnClick and LoadModelCallBack read it, so they
        /// rely on that update having arrived.
        /// </summary>
        private PCustomDataType.PHundredGift pHundredGift;
        /// <summary>
        /// Formatted countdown kept from UpdateTime; the next data update copies it into lab_time.
        /// </summary>
        private string time;
        private GameObject model;
        /// <summary>
        /// Model id for the player's job, taken from pHundredGift.model at index job - 1.
        /// </summary>
        private uint modelId;
        private RoleDisplay roleModel;
        private string mappingUrl;
        
        public override string url
        {
            get { return "UI/Activity/HundredGiftView.assetbundle"; }
        }
        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override int panelID
        {
            get { return 311; }
        }

        protected override void Init()
        {
            lab_down = FindInChild<UILabel>("neikuang/down");
            lab_right = FindInChild<UILabel>("neikuang/right");
            lab_left = FindInChild<UILabel>("neikuang/left");
            lab_name = FindInChild<UILabel>("model/name");
            lab_time = FindInChild<UILabel>("time");
            btn_get = FindInChild<Button>("btn_pay");
            btn_get.onClick = GetOnClick;
            btn_close = FindInChild<Button>("btn_close");
            btn_close.onClick = (o) =>
            {
                CloseView();
            };
            spin = FindInChild<SpinWithMouse>("model/weapon/weaponbg");
            items = FindChild("items");
            modelParent = FindChild("model/weapon/background");
        }

        protected override void HandleAfterOpenView()
        {
            // Info is requested first; the panel content is filled only when ActivityMode answers
            // with code 23.
            ActivityMode.Instance.GetHundredInfo();
            // The effect loads asynchronously and is parented under the pay button with a fixed
            // offset and a flattened scale; HandleBeforeCloseView destroys it.
            AssetManager.Instance.LoadAsset<GameObject>(UrlUtils.GetUIEffectUrl("30053"),
                (o) =>
                {
                    bigEffect = Instantiate(o);
                    bigEffect.transform.parent = btn_get.transform;
                    bigEffect.transform.localPosition = new Vector3(-3.23f, 1.72f, 0);
                    bigEffect.transform.localScale = new Vector3(1.1f, 0.8f, 1);
                });
        }
        public override void RegisterUpdateHandler()
        {
            ActivityMode.Instance.dataUpdated += UpdateOnlineInfoHandler;
        }

        public override void CancelUpdateHandler()
        {
            ActivityMode.Instance.dataUpdated -= UpdateOnlineInfoHandler;
        }

        private void UpdateOnlineInfoHandler(object sender, int code)
        {
            // Ignores other codes, and also code 23 while hundredGift is still null.
            if (code == 23 && ActivityMode.Instance.hundredGift != null)
            {
                pHundredGift = ActivityMode.Instance.hundredGift;
                lab_down.text = pHundredGift.words3;
                lab_right.text = pHundredGift.words2;
                lab_left.text = pHundredGift.words1;
                // The name label shows words3, the same text as lab_down.
                lab_name.text = pHundredGift.words3;
                lab_time.text = time;
                modelId = pHundredGift.model[MeVo.instance.job - 1];
                // Six fixed slots, item1 to item6, so reward must hold at least six entries;
                // AddMissingComponent lets refreshes reuse each container.
                for (int i = 0; i < 6; i++)
                {
                    ItemContainer item = NGUITools.FindChild(items, "item" + (i + 1)).AddMissingComponent<ItemContainer>();
                    item.initContainer();
                    item.setGoods(pHundredGift.reward[i].id, 0, true);
                    item.setItemCount(pHundredGift.reward[i].count, true, false, false, 1);
                    item.updateGoodsSprite();
                }
                CreatModel();
            }
        }

        public void UpdateTime(int time)
        {
            // The string is cached even while lab_time is not bound yet, so the next data update
            // can still show it.
            this.time = TimeUtil.GetTimeDdHhmmss2(time);
            if (lab_time != null)
            {
               
                lab_time.text = TimeUtil.GetTimeDdHhmmss2(time);
            }
        }

        private void GetOnClick(GameObject go)
        {
            // With enough diamonds, a confirm prompt showing words1 closes the panel and requests
            // the gift by id. Otherwise the prompt offers a recharge and opens MallMainView with
            // OpenType.FirstPay.
            if (MeVo.instance.diamond >= pHundredGift.price)
            {
                ConfirmMgr.Instance.ShowOkCancelAlert(string.Format("是否花费{0}贝利获取百倍返利奖品？",pHundredGift.words1), null, () =>
                {
                    CloseView();
                    ActivityMode.Instance.GetHundredGift(pHundredGift.id);
                });
            }
            else
            {
                ConfirmMgr.Instance.ShowOkCancelAlert("贝利不足，是否进行充值", null, () =>
                {
                    CloseView();
                    MallMainView.Instance.OpenView(MallMainView.OpenType.FirstPay);
                });
            }
        }


        private void CreatModel()
        {
            // Any earlier preview is destroyed first, so repeated updates keep a single model.
            if (model != null)
            {
                Destroy(model);
                model = null;
            }
            // Picks bundle paths from modelType and modelId. E.g. type 3 with modelId 2001 loads
            // Model/wing/2001/Model/2001.assetbundle with materials from
            // Model/wing/2001/FBX/Materials/200101.assetbundle. Types 1, 2 and 4 use the Monster
            // folder with a 00 suffix, and type 5 builds a role for the player's job. Type 8 loads
            // an effect bundle with no material, and any other type shows nothing.
            switch (pHundredGift.modelType)
            {
                case 1:
                case 2:
                case 4:
                    mappingUrl =
                        "Model/Monster/" +
                        modelId +
                        "/FBX/Materials/" + modelId + "00" + ".assetbundle";
                    BatchLoader.LoadUnit("Model/Monster/" +
                                         modelId +
                                         "/Model/" + modelId + ".assetbundle", mappingUrl,
                        LoadModelCallBack, Priority.UIObj);
                    break;
                case 3:
                    mappingUrl =
                        "Model/wing/" +
                        modelId +
                        "/FBX/Materials/" + modelId + "01" + ".assetbundle";
                    BatchLoader.LoadUnit("Model/wing/" + modelId +
                                         "/Model/" + modelId + ".assetbundle", mappingUrl,
                        LoadModelCallBack, Priority.UIObj);
                    break;
                case 5:
                    roleModel = new RoleDisplay();
                    roleModel.CreateRole(MeVo.instance.job, 0, 0, modelId, 0, 0, 0, (go) =>
                    {
                        // Adapts the role callback to the loader's signature, passing no texture.
                        LoadModelCallBack(go, null, false);
                    }, 1, false, false);
                    break;
                case 8:
                    BatchLoader.LoadUnit("Effect/UI/" + modelId + ".assetbundle", null, LoadModelCallBack, Priority.UIObj);
                    break;
                default:
                    break;
            }
        }

        private void LoadModelCallBack(GameObject go,Texture texture, bool repTexture)
        {
            // Shared finish for every model type: the model becomes the spin target under
            // modelParent, turned 180 degrees about Y, scaled by 160 and moved to the Mode layer.
            model = go;
            go.transform.parent = modelParent.transform;
            spin.target = model.transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localRotation = Quaternion.Euler(0, 180, 0);
            go.transform.localScale = new Vector3(160, 160, 160);
            NGUITools.SetLayer(go, LayerMask.NameToLayer("Mode"));
            if (go.GetComponent<BoxCollider>() != null)
            {
                go.GetComponent<BoxCollider>().enabled = false;
            }
            // For modelType 8, the collider returned by AddMissingComponent gets a size of 1.5 by
            // 1.5 with zero depth.
            if (pHundredGift.modelType == 8)
            {
                go.AddMissingComponent<BoxCollider>().size = new Vector3(1.5f, 1.5f, 0);
            }
        }

        protected override void HandleBeforeCloseView()
        {
            // Releases the pay-button effect and the current preview model created while the view
            // was open.
            Destroy(bigEffect);
            if (model != null)
            {
                Destroy(model);
                model = null;
            }
        }
    }
}
