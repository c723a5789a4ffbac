/*
 * Battle overlay for the refine trial maps. TryOpen opens it only when the current map id is one
 * of FiveRefineMode's refine maps, and also sets the drop item position and icon. Over shows a
 * result label and sets a quit time two seconds ahead. Update then quits the copy if the player is
 * alive, or takes the revive-return path if dead.
 */
using com.game;
using com.game.module.battle;
using com.game.module.core;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.Copy;

namespace Com.Game.Module.FiveRefine
{
    public class FiveRefineTipsView : BaseView<FiveRefineTipsView>,BattleViewNode
    {
        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        public override bool IsLazyUI
        {
            get
            {
                return true;
            }
        }
        private UILabel labOver;

        /// <summary>
        /// Time.time at which Update leaves the map; 0 means no exit is pending.
        /// </summary>
        private float quitTime = 0;

        protected override void Init()
        {
            labOver = FindInChild<UILabel>("over");
        }

        /// <summary>
        /// Resetting quitTime keeps an exit scheduled in an earlier run from firing after the view
        /// reopens.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            NGUITools.SetActive(labOver, false);
            quitTime = 0;
        }

        public override void RegisterUpdateHandler()
        {
        }

        public override void CancelUpdateHandler()
        {
        }

        private void UpdateBossHandler(object sender, int code)
        {
        }

        public override void Update()
        {
            if (quitTime > 0 && UnityEngine.Time.time > quitTime)
            {
                quitTime = 0;
                if (MeVo.instance.CurHp>0)
                {
                    Singleton<CopyMode>.Instance.ApplyQuitCopy();
                }
                else
                {
                    Singleton<CopyFailView>.Instance.ReviveReturnCity();
                }
            }
        }

        /// <summary>
        /// Only types 1 to 3 show a label; any other type returns without scheduling an exit. The
        /// label starts at three times its size and shrinks to normal over 0.2 s.
        /// </summary>
        public void Over(byte type)
        {
            switch (type)
            {
                case 1:
                    labOver.text = LanguageManager.GetWord("FiveRefineTipsView_300");
                    break;
                case 2:
                    labOver.text = LanguageManager.GetWord("FiveRefineTipsView_400");
                    break;
                case 3:
                    labOver.text = LanguageManager.GetWord("FiveRefineTipsView_500");
                    break;
                default:
                    return;
            }
            NGUITools.SetActive(labOver, true);
            labOver.transform.localScale = new UnityEngine.Vector3(3, 3, 3);
            TweenScale.Begin(labOver.gameObject, 0.2f, UnityEngine.Vector3.one);
            quitTime = UnityEngine.Time.time + 2;
        }

        public bool TryOpen(BattleView battle)
        {
            // IsStrenStoneMap also refreshes FiveRefineMode's isFiveRedinr flag for the current
            // map.
            if (Singleton<FiveRefineMode>.Instance.IsStrenStoneMap(MapParser.Instance.MapId))
            {
                battle.OpenTopView();
                OpenView();
                battle.SetDropItemPos(new UnityEngine.Vector3(-55, -184.6f, 0.0f));
                battle.SetDropItemIocn("100001");
                return true;
            }
            else
            {
                CloseView();
                return false;
            }
        }

    }
}
