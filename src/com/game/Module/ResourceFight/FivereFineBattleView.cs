/*
 * Battle side panel for maps that FiveRefineMode reports as stone maps. It shows the current wave,
 * energy out of 100 and three tallies, one per child of container/tones. TryOpen claims the battle
 * view's top slot on such maps. While registered, the panel refreshes wave and energy whenever
 * FiveRefineMode signals its UPDATE_ENERGY code. Init fills the labels once, so they hold values
 * before the first update arrives.
 */
namespace com.game.module.ResourceFight
{
    using com.game;
    using com.game.module.battle;
    using com.game.module.test;
    using com.game.vo;
    using Com.Game.Module.FiveRefine;
    using System.Collections.Generic;
    using UnityEngine;

    internal class FivereFineBattleView : BaseView<FivereFineBattleView>, BattleViewNode, com.game.module.test.IView
    {
        private UILabel wave;
        private UILabel energy;
        private UILabel dungeonInfo;
        private Button btnLeft;
        private GameObject container;
        /// <summary>
        /// Children of container/tones. UpdateInfo addresses entries 0 to 2, so at least three
        /// children are needed.
        /// </summary>
        private List<GameObject> tones;
        private bool isOpen = true;

        protected override void Init()
        {
            this.btnLeft = base.FindInChild<Button>("btnLeft");
            // The lambda reads container at click time, so assigning container after it is still
            // in time.
            this.btnLeft.onClick = obj => FunctionMenuSwitch(container, ref isOpen, btnLeft);
            container = FindChild("container");
            wave = FindInChild<UILabel>("container/wave");
            energy = FindInChild<UILabel>("container/energy");
            dungeonInfo = FindInChild<UILabel>("container/dungeonInfo");
            tones = NGUITools.GetChildren(FindChild("container/tones"));
            // Seeds the wave and energy labels and sets all three tallies to 0.
            UpdateFiveRefineInfo();
            for (int i = 0; i < 3; i++)
            {
                UpdateInfo(i, 0);
            }
        }

        public void SetActive(bool active)
        {
            if (active)
            {
                TweenUtils.AddTweenAlphaComponent(gameObject, 0f, 1f, 0.5f, true);
                Vector3 localPosition = base.gameObject.transform.localPosition;
                TweenUtils.AddTweenPositionComponent(gameObject, new Vector3(-595f, localPosition.y, localPosition.z), new Vector3(-293.2f, localPosition.y, localPosition.z), 0.5f, true, UITweener.Method.EaseIn);
            }
            else
            {
                TweenUtils.AddTweenAlphaComponent(gameObject, 1f, 0f, 0.5f, true);
                Vector3 localPosition = base.gameObject.transform.localPosition;
                TweenUtils.AddTweenPositionComponent(gameObject, new Vector3(-293.2f, localPosition.y, localPosition.z), new Vector3(-595f, localPosition.y, localPosition.z), 0.5f, true, UITweener.Method.EaseIn);
            }
        }

        public override void CancelUpdateHandler()
        {
            Singleton<FiveRefineMode>.Instance.dataUpdated -= new DataUpateHandler(this.UpdateEnergyHandler);
        }

        /// <summary>
        /// Other dataUpdated codes are ignored.
        /// </summary>
        private void UpdateEnergyHandler(object sender, int type)
        {
            if (type == Singleton<FiveRefineMode>.Instance.UPDATE_ENERGY)
            {
                this.UpdateFiveRefineInfo();
            }
        }

        private void UpdateFiveRefineInfo()
        {
            // Checks the player's own map id from MeVo, while TryOpen checks MapParser's map id.
            // Outside a stone map the labels are left as they are.
            if (Singleton<FiveRefineMode>.Instance.IsStrenStoneMap(MeVo.instance.mapId))
            {
                wave.text = LanguageManager.GetWord("BattleView_400") + Singleton<FiveRefineMode>.Instance.curWave + "/" + Singleton<FiveRefineMode>.Instance.maxWave;
                // Energy is shown against a fixed 100; e.g. 45 reads as 45/100 after the localized
                // prefix.
                energy.text = LanguageManager.GetWord("BattleView_500") + Singleton<FiveRefineMode>.Instance.CurEnergy + "/" + 100;
            }
        }

        /// <summary>
        /// type picks one of three tone labels, each with its own localized word, and types outside
        /// 0 to 2 change nothing. E.g. UpdateInfo(1, 7) sets the second label to that word plus " x
        /// 7".
        /// </summary>
        public void UpdateInfo(int type, uint num)
        {
            switch (type)
            {
                case 0:
                    this.tones[0].GetComponent<UILabel>().text = LanguageManager.GetWord("BattleView_3300") + " x " + num;
                    break;

                case 1:
                    this.tones[1].GetComponent<UILabel>().text = LanguageManager.GetWord("BattleView_3400") + " x " + num;
                    break;

                case 2:
                    this.tones[2].GetComponent<UILabel>().text = LanguageManager.GetWord("BattleView_3500") + " x " + num;
                    break;
            }
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<FiveRefineMode>.Instance.dataUpdated += new DataUpateHandler(this.UpdateEnergyHandler);
        }

        /// <summary>
        /// Opens only on a stone map, after closing the battle view's current top view; otherwise
        /// it returns false and changes nothing.
        /// </summary>
        public bool TryOpen(com.game.module.battle.BattleView battle)
        {
            if (Singleton<FiveRefineMode>.Instance.IsStrenStoneMap(MapParser.Instance.MapId))
            {
                battle.CloseTopView(false);
                base.OpenView();
                return true;
            }
            return false;
        }

        public override com.game.module.test.ViewLayer layerType
        {
            get
            {
                return com.game.module.test.ViewLayer.NoneLayer;
            }
        }
    }
}
