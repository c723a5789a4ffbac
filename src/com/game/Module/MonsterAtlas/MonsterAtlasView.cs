/*
 * Main atlas window on the middle layer. Init builds the tips, remove and suit popups under their
 * child nodes and hides them. Opening loads all SysBossManual rows, creates one toggle per type
 * (100, 200 and so on), shows power and essence, sets each toggle's hint marker and loads an
 * effect behind the power label. Selecting a type rebuilds the grid of MonsterAtlasItem entries
 * for that type, each matched to the player's PHandbook. MonsterAtlasMode updates push changed or
 * newly activated handbooks into existing items by id. Closing clears the popups and destroys the
 * effect.
 */
using System.Collections.Generic;
using Assets.Scripts.com.game.module.effect;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using PCustomDataType;
using UnityEngine;

namespace Com.Game.Module.MonsterAtlas
{
    public class MonsterAtlasView : BaseView<MonsterAtlasView>
    {
        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override ShowTweenType isShowTween
        {
            get { return ShowTweenType.NORMAL; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override string url
        {
            get { return "UI/MonsterAtlas/MonsterAtlasView.assetbundle"; }
        }

        public override bool IsShowMoney
        {
            get { return true; }
        }

        public override bool IsHideMainView
        {
            get { return true; }
        }

        protected override void Init()
        {
            this.FindInChild<Button>("btn_close").onClick = (GameObject o) => { CloseView(); };

            power = this.FindInChild<UILabel>("Info/power");
            item = this.FindInChild<UILabel>("Info/item");
            btn_remove = this.FindInChild<Button>("Info/btn_remove");
            btn_remove.onClick = (GameObject o) =>
            {
                // The effect particles are hidden while a popup covers them. The suit popup's mask
                // shows them again on close.
                HideOrShowEffect(false);
                _MonsterAtlasRemoveSimpleView.Show();
            };
            btn_suit = this.FindInChild<Button>("Info/btn_suit");
            btn_suit.onClick = (GameObject o) =>
            {
                HideOrShowEffect(false);
                _MonsterAtlasSuitSimpleView.Show((uint) CurType);
            };
            toggleGrid = this.FindInChild<UIGrid>("Info/toggle/grid");
            itemGrid = this.FindInChild<UIGrid>("Info/Items/Grid");
            toggleMode = this.FindChild("Info/toggle/grid/0");
            itemMode = this.FindChild("Info/Items/Grid/0");
            sp_fightBg = FindInChild<UISprite>("Info/power/bg");

            _MonsterAtlasSimpleTipsView = new MonsterAtlasSimpleTipsView();
            _MonsterAtlasSimpleTipsView.buildView(FindChild("ItemTips"));
            _MonsterAtlasSimpleTipsView.Hide();

            _MonsterAtlasRemoveSimpleView = new MonsterAtlasRemoveSimpleView();
            _MonsterAtlasRemoveSimpleView.buildView(FindChild("RemoveTips"));
            _MonsterAtlasRemoveSimpleView.Hide();

            _MonsterAtlasSuitSimpleView = new MonsterAtlasSuitSimpleView();
            _MonsterAtlasSuitSimpleView.buildView(FindChild("SuitTips"));
            _MonsterAtlasSuitSimpleView.Hide();
        }

        private UILabel power;
        private UILabel item;
        private Button btn_remove;
        private Button btn_suit;

        private UIGrid toggleGrid;
        private UIGrid itemGrid;
        private GameObject toggleMode;
        private GameObject itemMode;

        private List<SysBossManual> _SysBossManual;
        public MonsterAtlasSimpleTipsView _MonsterAtlasSimpleTipsView;
        public MonsterAtlasRemoveSimpleView _MonsterAtlasRemoveSimpleView;
        public MonsterAtlasSuitSimpleView _MonsterAtlasSuitSimpleView;

        private UISprite sp_fightBg;
        /// <summary>
        /// items is keyed by SysBossManual id and refilled for each type. hhhds is keyed by type
        /// value and holds each toggle's "hhhd" marker.
        /// </summary>
        private Dictionary<uint, MonsterAtlasItem> items = new Dictionary<uint, MonsterAtlasItem>();
        private Dictionary<uint, GameObject> hhhds = new Dictionary<uint, GameObject>();
        private GameObject Effect;

        /// <summary>
        /// The type whose items are shown, also passed to the suit popup. It starts at the
        /// ItemType_MoShou value.
        /// </summary>
        private int CurType = (int) ItemType.ItemType_MoShou;

        protected override void HandleAfterOpenView()
        {
            _SysBossManual = BaseDataMgr.instance.GetDataListByType<SysBossManual>();
            UpdateToggle();
            UpdateInfo();
            UpdateHhhd();
            LoadEffect();
        }

        void UpdateToggle()
        {
            // The last row's type divided by 100 gives the toggle count; for example, a last type
            // of 500 makes 5 toggles.
            uint count = _SysBossManual[_SysBossManual.Count - 1].type/100;
            for (int i = 0; i < count; i++)
            {
                GameObject item = toggleGrid.FindChild(i.ToString());
                if (item == null)
                {
                    item = NGUITools.AddChild(toggleGrid.gameObject, toggleMode);
                    item.name = i.ToString();
                }
                UIToggle toggle = item.GetComponent<UIToggle>();
                toggle.onStateChange = (bool o) =>
                {
                    if (o)
                    {
                        // The index is parsed back from the toggle's name, so toggle "2" selects
                        // type 300.
                        CurType = (int.Parse(item.name) + 1)*100;
                        UpdateItemsInfo();
                    }
                };
                item.FindInChild<UILabel>("name").text = _SysBossManual.Find(o => o.type == (int.Parse(item.name) + 1)*100).type_name;
                item.FindInChild<UISprite>("background").spriteName =getToggleSpriteName((int.Parse(item.name) + 1) * 100);
                item.FindInChild<UISprite>("hightlight").spriteName = getToggleSpriteName((int.Parse(item.name) + 1) * 100) + "_1";
                hhhds[(uint.Parse(item.name) + 1)*100] = NGUITools.FindChild(item, "hhhd");
            }
            toggleGrid.Reposition();
        }
        

        public void HideOrShowEffect(bool state)
        {
            // Effect is null until the asynchronous load finishes, so calls before then change
            // nothing.
            if (Effect!=null)
            {
                NGUITools.FindChild(Effect, "effect/lizi_Fire_huoxing").SetActive(state);
                NGUITools.FindChild(Effect, "effect/Baodian_Glow").SetActive(state);
            }
        }
        void LoadEffect()
        {
            // The effect loads only if absent. The callback parents it under the power background
            // and sets its depth relative to that sprite.
            if (!Effect)
            {
                AssetManager.Instance.LoadAsset<GameObject>("Effect/UI/10457.assetbundle",
                    (GameObject obj) =>
                    {
                        if (obj != null)
                        {
                            obj.name = "effect";
                            Effect = NGUITools.AddChild(sp_fightBg.gameObject, obj);
                            EffectDepth script = NGUITools.AddMissingComponent<EffectDepth>(Effect);
                            script.AddLayer(sp_fightBg, "NGUI");
                        }
                    });
            }
        }
        void DisposeEffect()
        {
            // Unity's null check reports a destroyed object as missing, so the next LoadEffect
            // loads it afresh.
            if(Effect)
            {
                UnityEngine.Object.Destroy(Effect);
            }
        }
        /// <summary>
        /// Maps a type value to the base sprite name for its toggle, with "moshou" for any unlisted
        /// type. The highlight sprite adds "_1".
        /// </summary>
        string getToggleSpriteName(int CurType)
        {
            string tempStr = string.Empty;
            switch (CurType)
            {
                case (int) ItemType.ItemType_MoShou:
                    tempStr = "moshou";
                    break;
                case (int) ItemType.ItemType_MoShou_Lang:
                    tempStr = "lang";
                    break;
                case (int) ItemType.ItemType_MoShou_XieZi:
                    tempStr = "xiezi";
                    break;
                case (int) ItemType.ItemType_MoShou_ZhiZhu:
                    tempStr = "zhizhu";
                    break;
                case (int) ItemType.ItemType_MoShou_Long:
                    tempStr = "long";
                    break;
                default:
                    tempStr = "moshou";
                    break;
            }
            return tempStr;
        }

        void UpdateItemsInfo()
        {
            items.Clear();
            List<SysBossManual> temp = _SysBossManual.FindAll(o => o.type == CurType);
            for (int i = 0; i < temp.Count; i++)
            {
                SysBossManual vo = temp[i];

                GameObject item = itemGrid.FindChild(i.ToString());
                if (item == null)
                {
                    item = NGUITools.AddChild(itemGrid.gameObject, itemMode);
                    item.name = i.ToString();
                }
                // data is null when the player has no handbook for this entry.
                PHandbook data = Singleton<MonsterAtlasMode>.Instance.Atlaslist.Find(o => o.id == vo.id&&o.type==CurType);

                MonsterAtlasItem mai = new MonsterAtlasItem();
                mai.InItMonsterAtlasItem(item, vo, data);
                items.Add(vo.id, mai);
            }
            itemGrid.Reposition();
        }

        void UpdateItemInfoById(uint id, PHandbook data)
        {
            // Ids outside the currently shown type are ignored.
            if (items.ContainsKey(id))
            {
                items[id].Data = data;
            }
        }

        void UpdateInfo()
        {
            power.text = Singleton<MonsterAtlasMode>.Instance.Power.ToString();
            item.text = Singleton<MonsterAtlasMode>.Instance.essence.ToString();
        }

        void UpdateHhhd(uint type = 0)
        {
            // A nonzero type refreshes only that toggle's marker.
            if (type != 0)
            {
                hhhds[type].SetActive(Singleton<MonsterAtlasMode>.Instance.UpdateToggleTips(type));
            }
            else
            {
                for (uint i = 0; i < hhhds.Count; i++)
                {
                    // Keys are rebuilt as 100, 200 and so on from the count, so 3 toggles refresh
                    // 100, 200 and 300.
                    hhhds[(i + 1) * 100].SetActive(Singleton<MonsterAtlasMode>.Instance.UpdateToggleTips((i + 1) * 100));
                }
            }
        }

        protected override void HandleBeforeCloseView()
        {
            // The popups are cleared and the effect destroyed before the base close handling runs.
            _MonsterAtlasSimpleTipsView.Clear();
            _MonsterAtlasRemoveSimpleView.Clear();
            _MonsterAtlasSuitSimpleView.Clear();

            DisposeEffect();
            base.HandleBeforeCloseView();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<MonsterAtlasMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<MonsterAtlasMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            // A full list update needs no redraw here.
            if ((int)MonsterAtlasMode.DataUpateCode.ATLASLIST == code)
            {
            }
            else if ((int)MonsterAtlasMode.DataUpateCode.UPDATEATLASLIST == code)
            {
                var temp = Singleton<MonsterAtlasMode>.Instance.updateAtlaslist;
                for (int i = 0; i < temp.Count; i++)
                {
                    UpdateItemInfoById(temp[i].id, temp[i]);
                }
                UpdateInfo();
            }
            else if ((int)MonsterAtlasMode.DataUpateCode.POWER == code)
            {
                UpdateInfo();
            }
            else if ((int)MonsterAtlasMode.DataUpateCode.ACTIONATLAS == code)
            {
                UpdateItemInfoById(Singleton<MonsterAtlasMode>.Instance.ActionAtlas.id,
                    Singleton<MonsterAtlasMode>.Instance.ActionAtlas);
                UpdateInfo();
                // After an activation, only the current type's hint marker is recomputed.
                UpdateHhhd((uint)CurType);
            }
        }
    }
}
