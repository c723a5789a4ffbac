/*
 * Battle side panel for maps where MapParser reports IsGoldCopy or IsExpCopy. It shows either a
 * gold block (wave, an extra value and a gold tally) or an exp block (wave and an exp tally).
 * TryOpen lets the battle view hand the panel the top slot on those maps, and HandleAfterOpenView
 * then picks which block to show. While registered, the panel takes progress updates with code 1
 * from DailyDungeonMode. UpdateInfo writes whatever tally it is given.
 */
namespace com.game.module.ResourceFight
{
    using Assets.Scripts.com.game.module.DungeonEnter;
    using com.game;
    using com.game.module.battle;
    using com.game.module.test;
    using UnityEngine;

    internal class DungeonInfoBattleView : BaseView<DungeonInfoBattleView>, BattleViewNode, com.game.module.test.IView
    {
        private UILabel crystalCount;
        private Button btnLeft;
        private GameObject container;
        private GameObject exp;
        private UILabel expboshu;
        private UILabel expnum;
        private GameObject gold;
        private UILabel goldboshu;
        private UILabel taopaonum;
        private UILabel goldnum;
        /// <summary>
        /// Open or closed state of the container toggled by btnLeft; it is passed by ref so
        /// FunctionMenuSwitch can change it.
        /// </summary>
        private bool isOpen = true;

        protected override void Init()
        {
            this.btnLeft = base.FindInChild<Button>("btnLeft");
            // The lambda reads container when the button is clicked, not now, so assigning
            // container on the next line is still in time.
            this.btnLeft.onClick = (GameObject o) => FunctionMenuSwitch(container, ref isOpen, btnLeft);
            this.container = base.FindChild("container");
            this.exp = base.FindChild("container/exp");
            // Both blocks start hidden with empty labels, and HandleAfterOpenView reveals one of
            // them.
            this.exp.SetActive(false);
            this.expboshu = base.FindInChild<UILabel>("container/exp/expboshu");
            this.expboshu.text = string.Empty;
            this.expnum = base.FindInChild<UILabel>("container/exp/expnum");
            this.expnum.text = string.Empty;
            this.gold = base.FindChild("container/gold");
            this.gold.SetActive(false);
            this.goldboshu = base.FindInChild<UILabel>("container/gold/goldboshu");
            this.goldboshu.text = string.Empty;
            this.taopaonum = base.FindInChild<UILabel>("container/gold/taopaonum");
            this.taopaonum.text = string.Empty;
            this.goldnum = base.FindInChild<UILabel>("container/gold/goldnum");
            this.goldnum.text = string.Empty;
        }

        private void updateDailyDungeonInfo(DailyDungeonProcessVo vo)
        {
            // A type of 0x15 fills the gold block's wave and extra-parameter labels; any other
            // type fills only the exp block's wave label. E.g. wave 3 with waveSum 10 is passed to
            // BattleView_1800 as those two arguments.
            if (vo.type == 0x15)
            {
                this.goldboshu.text = string.Format(LanguageManager.GetWord("BattleView_1800"), vo.wave, vo.waveSum);
                this.taopaonum.text = string.Format(LanguageManager.GetWord("BattleView_1700"), vo.extraParam);
            }
            else
            {
                this.expboshu.text = string.Format(LanguageManager.GetWord("BattleView_1800"), vo.wave, vo.waveSum);
            }
        }

        public void SetActive(bool active)
        {
            // Fades in over 0.5 s while sliding x from -595 to -293.2 and keeping y and z; hiding
            // runs the same two tweens in reverse.
            if (active)
            {
                TweenUtils.AddTweenAlphaComponent(base.gameObject, 0f, 1f, 0.5f, true);
                Vector3 localPosition = base.gameObject.transform.localPosition;
                TweenUtils.AddTweenPositionComponent(base.gameObject, new Vector3(-595f, localPosition.y, localPosition.z), new Vector3(-293.2f, localPosition.y, localPosition.z), 0.5f, true, UITweener.Method.EaseIn);
            }
            else
            {
                TweenUtils.AddTweenAlphaComponent(base.gameObject, 1f, 0f, 0.5f, true);
                Vector3 localPosition = base.gameObject.transform.localPosition;
                TweenUtils.AddTweenPositionComponent(base.gameObject, new Vector3(-293.2f, localPosition.y, localPosition.z), new Vector3(-595f, localPosition.y, localPosition.z), 0.5f, true, UITweener.Method.EaseIn);
            }
        }

        public override void CancelUpdateHandler()
        {
            Singleton<DailyDungeonMode>.Instance.dataUpdatedWithParam -= new DataUpateHandlerWithParam(this.DataUpdatedWithParam);
        }

        private void DataUpdatedWithParam(object sender, int code, object param)
        {
            // Handles only code 1 from the DailyDungeonMode singleton; other senders and codes are
            // ignored.
            if ((sender == Singleton<DailyDungeonMode>.Instance) && (code == 1))
            {
                this.updateDailyDungeonInfo(param as DailyDungeonProcessVo);
            }
        }

        protected override void HandleAfterOpenView()
        {
            // Resets the tally to 0 before choosing which block to show; UpdateInfo picks the gold
            // or exp label from the same map flag.
            this.UpdateInfo(0);
            if (MapParser.Instance.IsGoldCopy)
            {
                this.gold.SetActive(true);
                this.exp.SetActive(false);
            }
            else
            {
                this.expboshu = base.FindInChild<UILabel>("container/exp/expboshu");
                this.expnum = base.FindInChild<UILabel>("container/exp/expnum");
                this.gold.SetActive(false);
                this.exp.SetActive(true);
            }
        }

        /// <summary>
        /// Pairs with CancelUpdateHandler. Delegates compare equal by target and method, so the
        /// removal there matches this addition.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<DailyDungeonMode>.Instance.dataUpdatedWithParam += new DataUpateHandlerWithParam(this.DataUpdatedWithParam);
        }

        /// <summary>
        /// Writes the tally into the gold label on a gold map and into the exp label otherwise;
        /// e.g. 5 gives the localized word followed by " x 5".
        /// </summary>
        public void UpdateInfo(int num)
        {
            if (MapParser.Instance.IsGoldCopy)
            {
                this.goldnum.text = LanguageManager.GetWord("BattleView_2400") + " x " + num;
            }
            else
            {
                this.expnum.text = LanguageManager.GetWord("BattleView_2300") + " x " + num;
            }
        }

        public bool TryOpen(com.game.module.battle.BattleView battle)
        {
            // Takes over only on gold or exp maps, and closes the battle view's current top view
            // first. Otherwise it returns false and leaves the battle view untouched.
            if (MapParser.Instance.IsGoldCopy || MapParser.Instance.IsExpCopy)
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
