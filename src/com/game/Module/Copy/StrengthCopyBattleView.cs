/*
 * Battle HUD panel shown only on maps that FiveRefineMode reports as strength-stone maps. It shows
 * wave progress, current energy, a star rating based on energy spent, and counts for three reward
 * tiers. TryOpen, called from the battle view, opens the panel on those maps. HandleAfterOpenView
 * resets every display to a zero state and hides the object until TryOpen activates it. Energy
 * updates reach UpdateFiveRefineInfo through the dataUpdated handler registered in
 * RegisterUpdateHandler, and UpdateInfo sets tier counts. SetActive slides the main container on
 * or off screen.
 */
using UnityEngine;
using System.Collections.Generic;
using PCustomDataType;
using Com.Game.Module.FiveRefine;
using com.game;
using com.game.vo;
using com.game.consts;
using com.game.module.test;
using com.game.module.battle;
using com.game.module.main;

namespace Com.Game.Module.Copy
{
    public class StrengthCopyBattleView : BaseView<StrengthCopyBattleView>, BattleViewNode
    {
        /// <summary>
        /// Holds the two star sprites found under the child names "0" and "1"; index 0 lights
        /// first.
        /// </summary>
        private List<UISprite> sprStars = new List<UISprite>();

        private UISlider sli_vigor;

        private UILabel lab_useVigor;

        private UILabel lab_wave;

        private UILabel lab_wipe;

        private UILabel lab_award;

        private UILabel lab_middle;

        private UILabel lab_high;

        private UILabel lab_vigor;

        private UILabel lab_low;

        private UISprite spr_gx;

        private Button btnLeft;
        /// <summary>
        /// Passed by ref to FunctionMenuSwitch, which updates it each time the left button folds or
        /// unfolds the inner container.
        /// </summary>
        private bool isOpen=true;
        GameObject container;
        GameObject mainContainer;

        public StrengthCopyBattleView()
        {
        }

        public override ViewLayer layerType { get { return ViewLayer.NoneLayer; } }

        public override bool IsLazyUI { get { return true; } }

        protected override void Init()
        {
            mainContainer = FindChild("container");
            btnLeft = FindInChild<Button>("container/btnLeft");
            // The lambda reads the container field when clicked, so assigning container on the
            // following line is still in time.
            btnLeft.onClick = (o) => {
                FunctionMenuSwitch(container,ref isOpen,btnLeft);
            };
            container = FindChild("container/container");
            for(int i=0;i<2;++i)
                sprStars.Add(FindInChild<UISprite>("container/container/stars/"+i));
            sli_vigor = FindInChild<UISlider>("container/container/useVigor/slider");
            lab_award = FindInChild<UILabel>("container/container/award/award");
            lab_useVigor = FindInChild<UILabel>("container/container/time");
            lab_useVigor.text = string.Empty;
            lab_wave = FindInChild<UILabel>("container/container/wave/wave");
            lab_wipe = FindInChild<UILabel>("container/container/wipe/label");
            lab_middle = FindInChild<UILabel>("container/container/award/middle/middle");
            lab_high = FindInChild<UILabel>("container/container/award/high/high");
            lab_low = FindInChild<UILabel>("container/container/award/low/low");
            lab_vigor = FindInChild<UILabel>("container/container/vigor/vigor");
            spr_gx = FindInChild<UISprite>("container/container/wipe");
            FindInChild<UISprite>("container/container/award/low").SetItemIcon(100001);
            FindInChild<UISprite>("container/container/award/middle").SetItemIcon(100002);
            FindInChild<UISprite>("container/container/award/high").SetItemIcon(100003);
        }

        protected override void HandleAfterOpenView()
        {
            lab_useVigor.text = string.Empty;
            this.gameObject.SetActive(false);
            if (Singleton<FiveRefineMode>.Instance.refineList != null)
            {
                // Find is dereferenced directly, so refineList must contain an entry for the
                // current map; its energyCost is the vigor spent to enter.
                useVigor = Singleton<FiveRefineMode>.Instance.refineList.Find(i => i.mapid == MapParser.Instance.MapId).energyCost;
            }
            // Zero means no starting energy has been recorded yet; the first energy update
            // captures it.
            haveVigor = 0;
            sli_vigor.value = 0;
            lab_high.text = "X0";
            lab_middle.text = "X0";
            lab_low.text = "X0";
            lab_vigor.text = string.Empty;
            lab_wave.text = string.Empty;
            lab_wipe.color = ColorConst.GREEN_COLOR;
            spr_gx.spriteName = "g";
            sprStars[1].spriteName = "star02";
            sprStars[0].spriteName = "star02";
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<FiveRefineMode>.Instance.dataUpdated += Hander;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<FiveRefineMode>.Instance.dataUpdated -= Hander;
        }

        private void Hander(object sender,int code)
        {
            // Only energy updates are handled; other dataUpdated codes are ignored.
            if (code == Singleton<FiveRefineMode>.Instance.UPDATE_ENERGY)
            {
                UpdateFiveRefineInfo();
            }
        }

        private void UpdateFiveRefineInfo()
        {
            if (Singleton<FiveRefineMode>.Instance.IsStrenStoneMap(MeVo.instance.mapId))
            {
                // The baseline is captured once per opening, so later updates measure spending
                // against the energy at the first update.
                if (haveVigor == 0)
                {
                    haveVigor = Singleton<FiveRefineMode>.Instance.CurEnergy;
                }
                lab_wave.text = Singleton<FiveRefineMode>.Instance.curWave+"/"+Singleton<FiveRefineMode>.Instance.maxWave;
				// Current energy is shown against a fixed maximum of 100.
				lab_vigor.text = Singleton<FiveRefineMode>.Instance.CurEnergy+"/"+(byte)100;
				
                // Spent vigor is energy used since the baseline plus the entry cost. Example:
                // baseline 100, current 70 and entry cost 10 give 40, which lands in the 30–60
                // branch.
                curUseVigor = haveVigor - Singleton<FiveRefineMode>.Instance.CurEnergy + useVigor;
                // Thresholds are checked from the highest down, and each branch returns. Above 60
                // both stars are lit with the over-limit text; exactly 60 still falls into the
                // next branch.
                if (curUseVigor > 60)
                {
                    lab_useVigor.text = LanguageManager.GetWord("MaterialsCopyBattleView_200");
                    sprStars[1].spriteName = "star01";
                    sprStars[0].spriteName = "star01";
                    return;
                }
                // From 30 to 60 only the first star is lit, and the wipe marker turns red and
                // shows the "x" sprite.
                if (curUseVigor >= 30)
                {
                    lab_useVigor.text = string.Format(LanguageManager.GetWord("StrengthCopyBattleView_100"), curUseVigor, 60, 1);
                    sprStars[0].spriteName = "star01";
					
					lab_wipe.color = ColorConst.red;
					spr_gx.spriteName = "x";
					return;
                }
                // Below 30 no star changes, and the text shows the 30 limit with 2 as its third
                // argument.
                lab_useVigor.text = string.Format(LanguageManager.GetWord("StrengthCopyBattleView_100"), curUseVigor, 30, 2);
            }
        }

        private int useVigor;

        private int curUseVigor;

        private int haveVigor;
        public void UpdateInfo(int type, uint num)
        {
            // Type 0, 1 and 2 set the low, middle and high counts; any other type is ignored.
            switch (type)
            {
                case 0:
                    lab_low.text = "X" + num;
                    PlayTween(lab_low.gameObject);
                    break;
                case 1:
                    lab_middle.text = "X" + num;
                    PlayTween(lab_middle.gameObject);
                    break;
                case 2:
                    lab_high.text = "X" + num;
                    PlayTween(lab_high.gameObject);
                    break;
            }
        }

        private void PlayTween(GameObject go)
        {
            // Scale is reset before tweening so repeated calls restart from 1. The label grows to
            // 1.5 over 0.2 s and is forced back to 1 after 0.3 s.
            go.transform.localScale = Vector3.one;
            TweenScale.Begin(go, 0.2f, new Vector3(1.5f, 1.5f));
            vp_Timer.In(0.3f, delegate () {
                go.transform.localScale = Vector3.one;
            });
        }

        public bool TryOpen(BattleView battle)
        {
            if (Singleton<FiveRefineMode>.Instance.IsStrenStoneMap(MapParser.Instance.MapId))
            {
                // The default top view is closed and the exit button shown before this panel opens
                // and becomes visible.
                battle.CloseTopView();
                Singleton<MainTopRightView>.Instance.SetShowExit(true);
                OpenView();
                gameObject.SetActive(true);
				return true; 
			}
			return false;
        }

        public void SetActive(bool active)
        {
            if (!fdh)
            {
                return; 
            }
            // Showing slides from x = -250 to 0 over 0.5 s; hiding runs the reverse. y and z keep
            // their current values.
            if (active)
            {
                Vector3 pos = mainContainer.transform.localPosition;
                TweenUtils.AddTweenPositionComponent(mainContainer, new Vector3(-250f, pos.y, pos.z), new Vector3(0, pos.y, pos.z), 0.5f, true);
            }
            else
            {
                Vector3 pos = mainContainer.transform.localPosition;
                TweenUtils.AddTweenPositionComponent(mainContainer, new Vector3(0f, pos.y, pos.z), new Vector3(-250f, pos.y, pos.z), 0.5f, true);
            }
        }

    }
}
