using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.Copy;

namespace com.game.module.battle
{
    /// <summary>
    /// 战斗界面. The in-battle part of the main screen: MainView assigns its object ("BattleView").
    /// On open it asks every BattleViewNode (the per-map battle screens) to open on the current
    /// map, and on close it closes them all. It holds the shared battle widgets: the top info
    /// (time bar), the dropped-item counter, the skill guide text, the half-auto status and the
    /// player's pet hp. Stop is set once the copy is cleared, so skill buttons stop working.
    /// </summary>
    public class BattleView : BaseView<BattleView>
    {
        private List<BattleViewNode> nodes;

        private GameObject _guideText;
        private GameObject _timeBarView;
        private GameObject topView;
        private GameObject dropItem;
        private GameObject halfAiStatus;
        private UISlider petHp;

        /// <summary>
        /// Skill guide stage (see BattleSkillsView): -1 no guide, 0 to 3 running, 4 cancelled.
        /// </summary>
        public int _guideStage = -1;

        /// <summary>
        /// 战斗已结束(副本已通关)
        /// </summary>
        public bool Stop;

        public override ViewType viewType
        {
            get { return ViewType.BattleView; }
        }

        public GameObject guideText
        {
            get
            {
                if (_guideText == null)
                {
                    _guideText = FindChild("guideText");
                }
                return _guideText;
            }
        }

        public GameObject timeBarView
        {
            get
            {
                if (_timeBarView == null)
                {
                    _timeBarView = FindChild("top/timeBar");
                }
                return _timeBarView;
            }
        }

        /// <summary>
        /// Every class of the game that implements BattleViewNode, through its singleton.
        /// </summary>
        private List<BattleViewNode> Nodes
        {
            get
            {
                if (nodes == null)
                {
                    nodes = new List<BattleViewNode>();
                    List<Type> types = new List<Type>();
                    foreach (Type type in typeof(BattleViewNode).Assembly.GetTypes())
                    {
                        if (type.IsClass && !type.IsAbstract && typeof(BattleViewNode).IsAssignableFrom(type))
                        {
                            types.Add(type);
                        }
                    }
                    types.Sort((a, b) => string.CompareOrdinal(a.FullName, b.FullName));
                    foreach (Type type in types)
                    {
                        PropertyInfo instance = type.GetProperty("Instance", BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy);
                        if (instance != null)
                        {
                            nodes.Add((BattleViewNode)instance.GetValue(null, null));
                        }
                    }
                }
                return nodes;
            }
        }

        protected override void Init()
        {
            topView = FindChild("top");
            dropItem = FindChild("top/dropItem");
            halfAiStatus = FindChild("halfAiStatus");
            petHp = FindInChild<UISlider>("pet/hp");
        }

        protected override void HandleAfterOpenView()
        {
            Stop = false;
            OpenTopView();
            foreach (BattleViewNode node in Nodes)
            {
                GiveObject(node);
                node.TryOpen(this);
            }
        }

        /// <summary>
        /// The battle screens are parts of this view (they have no prefab of their own and use
        /// their object in TryOpen): a screen without an object gets this view's child named
        /// after its class, as MainView gives this view its "BattleView" child.
        /// </summary>
        private void GiveObject(BattleViewNode node)
        {
            IView view = node as IView;
            PropertyInfo property = node.GetType().GetProperty("gameObject", typeof(GameObject));
            if (view != null && view.gameObject == null && property != null && property.CanWrite)
            {
                property.SetValue(node, FindChild(node.GetType().Name), null);
            }
        }

        protected override void HandleBeforeCloseView()
        {
            foreach (BattleViewNode node in Nodes)
            {
                IView view = node as IView;
                if (view != null && view.IsOpened)
                {
                    view.CloseView();
                }
            }
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<CopyMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<CopyMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<CopyMode>.Instance && code == CopyMode.UPDATE_COPY_CLEAR)
            {
                Stop = true;
            }
        }

        /// <summary>
        /// Shows the top info with its time bar.
        /// </summary>
        public void OpenTopView()
        {
            if (topView != null)
            {
                topView.SetActive(true);
            }
            if (timeBarView != null)
            {
                timeBarView.SetActive(true);
            }
        }

        /// <summary>
        /// Hides the top info for a map whose own screen shows it; keepTimeBar false hides the
        /// time bar as well.
        /// </summary>
        public void CloseTopView(bool keepTimeBar = true)
        {
            if (topView != null)
            {
                topView.SetActive(false);
            }
            if (timeBarView != null)
            {
                timeBarView.SetActive(keepTimeBar);
            }
        }

        public void SetDropItemPos(Vector3 pos)
        {
            if (dropItem != null)
            {
                dropItem.SetActive(true);
                dropItem.transform.localPosition = pos;
            }
        }

        public void SetDropItemIocn(string icon)
        {
            UISprite sprite = FindInChild<UISprite>("top/dropItem/icon");
            if (sprite != null)
            {
                sprite.spriteName = icon;
            }
        }

        public void HideHalfAiStatus()
        {
            if (halfAiStatus != null)
            {
                halfAiStatus.SetActive(false);
            }
        }

        /// <summary>
        /// The player's own pet hp bar.
        /// </summary>
        public void UpdatePetHp(PetVo petVo)
        {
            if (petHp != null && petVo != null && petVo.Hp > 0)
            {
                petHp.value = (float)petVo.CurHp / petVo.Hp;
            }
        }
    }
}
