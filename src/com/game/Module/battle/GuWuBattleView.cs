/*
 * Battle-view node for the encourage buff. TryOpen opens the view only when the map's embrave
 * setting parses to a non-empty int array, and returns whether it did. On open, the button and
 * timer start hidden and MapControl is asked for the current encourage info. Clicking shows a
 * confirm dialog built from the embrave numbers and, on OK, sends RequestGuWu for the map. Update
 * runs a countdown from durationTime, but only while lab_time is active.
 */
using UnityEngine;
using com.game.module.test;
using com.game.module.map;
using com.game.consts;
using com.game.utils;
using com.game;
using com.game.Public.Confirm;

namespace com.game.module.battle
{
    /// <summary>
    /// 战场鼓舞(家族战)
    /// </summary>
    public class GuWuVO
    {
        public uint hurtRate;
        public int time;
        public uint mapID;
    }
    public class GuWuBattleView : BaseView<GuWuBattleView>, BattleViewNode
    {
        public Button btn_guwu;
        public UILabel lab_time;
        GuWuVO vo;

        public override bool IsLazyUI
        {
            get
            {
                return true;
            }
        }

        protected override void Init()
        {
            btn_guwu = FindInChild<Button>("btn_guwu");
            btn_guwu.onClick = OnGuWuClick;
            lab_time = FindInChild<UILabel>("lab_time");
        }

        protected override void HandleAfterOpenView()
        {
            // Both controls start hidden; nothing in this view shows them again.
            ShowView(false);
            Singleton<MapControl>.Instance.RequestGuWuInfo(MapParser.Instance.MapVo.id);
        }
        void ShowView(bool val)
        {
            btn_guwu.SetActive(val);
            NGUITools.SetActive(lab_time, val);
        }
        /// <summary>
        /// Seconds left on the countdown; it goes down to -1, and at -1 Update stops counting.
        /// </summary>
        private int durationTime = 80;
        int guwuNum;
        private void OnGuWuClick(GameObject go)
        {
            // Indexes 0 to 3 are read, so the embrave setting needs at least four numbers; the
            // check below only rejects a missing or empty array.
            int[] ss = MapParser.Instance.MapVo.embrave.GetStringToInt();
            if (ss == null || ss.Length==0) return;
            // Multiplies as integers before the float divide. For example, ss[1] 500 and ss[3] 20
            // give 500*20/100 = 100, and ss[1]/100 shows as 5.
            float temp_value_2 = ss[1] * ss[3] / 100.0f;
            string strs = LanguageManager.GetWord("GuWuBattleView_100") + ss[0] + LanguageManager.GetWord("GuWuBattleView_200") +
                          ss[1] / 100.0f + LanguageManager.GetWord("GuWuBattleView_800") + temp_value_2 + LanguageManager.GetWord("GuWuBattleView_900") +
                          ss[2] + LanguageManager.GetWord("GuWuBattleView_400");
            ConfirmMgr.Instance.ShowCommonAlert(strs,
                "OK_CANCEL", delegate
                {
                    Singleton<MapControl>.Instance.RequestGuWu(MapParser.Instance.MapVo.id);
                }, LanguageManager.GetWord("GuWuBattleView_500"), null, LanguageManager.GetWord("GuWuBattleView_600"), 0, null);
        }
        float lastTime;
        public override void Update()
        {
            // From 80, the label shows 80s, 79s and so on. At 0 the button text gets a 0% suffix
            // and the timer hides. The decrement to -1 then stops further ticks.
            if (durationTime >= 0 && lab_time.gameObject.activeInHierarchy)
            {
                if (Time.time - lastTime > 1.0f)
                {
                    lastTime = Time.time;
                    lab_time.text = string.Format("{0}s", durationTime);
                    if (durationTime == 0)
                    {
                        btn_guwu.label.text = LanguageManager.GetWord("GuWuBattleView_700") + "0%";
                        NGUITools.SetActive(lab_time, false);
                    }
                    else
                    {
                        NGUITools.SetActive(lab_time, true);
                    }
                    durationTime--;
                }

            }
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<MapMode>.Instance.dataUpdatedWithParam += DataHandlerParm;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<MapMode>.Instance.dataUpdatedWithParam -= DataHandlerParm;
        }
        void DataHandlerParm(object sender, int code, object param)
        {
        }

        /// <summary>
        /// The same parse decides both whether the view opens and what the method returns.
        /// </summary>
        public bool TryOpen(BattleView battle)
        {
            int[] vals = MapParser.Instance.MapVo.embrave.GetStringToInt();
            if (vals != null && vals.Length > 0)
            {
                OpenView();
            }
            else
            {
                CloseView();
            }
            return vals != null && vals.Length > 0;
        }
    }
}
