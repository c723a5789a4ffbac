/*
 * Drives the in-map party HUD: a round countdown refreshed once per second, a change-time counter,
 * a quit countdown that leaves the copy when it reaches zero, and a fireworks button. Update reads
 * PartyMode's State and Countdown each second. UpdatedDataWithParam reacts to PartyMode's three
 * event codes: it refreshes the fireworks count, loads the change-time seconds, or starts a
 * ten-second quit countdown when the state becomes 0. Using fireworks first asks for confirmation
 * and then calls PartyControl.UseFireworks. On open, the HUD deactivates itself unless the current
 * map is a party map.
 */
using com.game.data;
using com.game.manager;
using com.game.Public.Confirm;
using com.game.Public.Message;
using Com.Game.Module.Copy;
using Com.Game.Module.Manager;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using Proto;
using UnityEngine;

namespace com.game.module.Party
{
    class PartyMainUI : BaseView<PartyMainUI>
    {
        private Button btn_fireworks;
        /// <summary>
        /// Remaining fireworks uses. This stays at its last value until PartyMode holds a
        /// fireworks-info message, and it is reset to 0 when the view closes.
        /// </summary>
        private int fireTimes = 0;
        /// <summary>
        /// Diamond price per fireworks use, read once in Init from the first entry of the price
        /// record's diam array.
        /// </summary>
        private uint fireDiam;

        private UILabel labTime;
        private UILabel labChangeTime;
        private UILabel labQuitTime;
        private GameObject goChangeTime;
        private Button btn_quit;
        /// <summary>
        /// Seconds shown in the change-time panel; set from an UPDATE_CHANGETIME event and lowered
        /// by one on each Update tick.
        /// </summary>
        private float changeTime;
        /// <summary>
        /// Seconds left before the view quits the copy automatically; 0 means no countdown is
        /// running.
        /// </summary>
        private int quitTime;
        /// <summary>
        /// Time.time at which Update may next do its work, which limits refreshes to about once per
        /// second.
        /// </summary>
        private float nextTime;

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        protected override void Init()
        {
            var priceData = BaseDataMgr.instance.GetDataById<SysPriceVo>(4510);
            uint[] arr = priceData.diam;
            // Requires the diam array to hold at least one entry; only the first entry is used.
            fireDiam = arr[0];
            btn_fireworks = FindInChild<Button>("topright/btn_fireworks");
            btn_fireworks.onClick = OnFireworks;
            var icon = FindInChild<UISprite>("topright/btn_fireworks/icon");
            icon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            icon.spriteName = BaseDataMgr.instance.GetDataById<SysItemVo>(400042).icon.ToString();
            labTime = FindInChild<UILabel>("topright/time");

            goChangeTime = FindChild("changeTime");
            labChangeTime = FindInChild<UILabel>("changeTime/time");
            labQuitTime = FindInChild<UILabel>("quitTime");
            btn_quit = FindInChild<Button>("quitTime/btn_quit");
            btn_quit.onClick = OnQuit;
        }

        private void OnQuit(GameObject obj)
        {
            Singleton<CopyMode>.Instance.ApplyQuitCopy();
        }

        public override void Update()
        {
            // Runs only while the HUD is active in the hierarchy and at most once per second, so
            // every counter below moves in whole seconds.
            if (gameObject.activeInHierarchy && Time.time > nextTime)
            {
                nextTime = Time.time + 1;
                // labTime keeps its text until a state message has arrived.
                if (Singleton<PartyMode>.Instance.State != null)
                {
                    // States 1 and 2 show the round number and the countdown truncated to whole
                    // seconds; any other state shows a fixed text.
                    if (Singleton<PartyMode>.Instance.State.state == 1)
                    {
                        labTime.text = string.Format(LanguageManager.GetWord("PartyMainUI_100"),
                            Singleton<PartyMode>.Instance.State.round,
                            TimeUtil.GetCountdown((int) Singleton<PartyMode>.Instance.Countdown));
                    }
                    else if (Singleton<PartyMode>.Instance.State.state == 2)
                    {
                        // Round 15 gets its own text; all other rounds in state 2 share
                        // PartyMainUI_300.
                        if (Singleton<PartyMode>.Instance.State.round == 15)
                        {
                            labTime.text = string.Format(LanguageManager.GetWord("PartyMainUI_200"),
                                Singleton<PartyMode>.Instance.State.round,
                                TimeUtil.GetCountdown((int) Singleton<PartyMode>.Instance.Countdown));
                        }
                        else
                        {
                            labTime.text = string.Format(LanguageManager.GetWord("PartyMainUI_300"),
                                Singleton<PartyMode>.Instance.State.round,
                                TimeUtil.GetCountdown((int) Singleton<PartyMode>.Instance.Countdown));
                        }
                        
                    }
                    else
                    {
                        labTime.text = LanguageManager.GetWord("PartyMainUI_400");
                    }
                }

                // Visibility uses the value before the decrement, so a value of 1 shows "0" on
                // this tick and hides the panel on the next one.
                goChangeTime.SetActive(changeTime > 0);
                if (changeTime > 0)
                {
                    changeTime--;
                    labChangeTime.text = changeTime.ToString();
                }

                // The label shows the count before the decrement. Starting at 10 it shows 10 down
                // to 1, and on the tick that reaches 0 OnQuit sends the player out of the copy.
                labQuitTime.SetActive(quitTime > 0);
                if (quitTime > 0)
                {
                    labQuitTime.text = string.Format(LanguageManager.GetWord("PartyMainUI_500"), quitTime);
                    quitTime--;
                    if (quitTime <= 0)
                    {
                        OnQuit(null);
                    }
                }
            }
        }

        protected override void HandleAfterOpenView()
        {
            // Clears any auto-quit countdown left over from an earlier opening.
            quitTime = 0;
            // Outside a party map the HUD is deactivated, which also stops Update's work because
            // Update checks activeInHierarchy.
            gameObject.SetActive(MapParser.Instance.IsPartyMap);
            SetFireworksTimesSt();
        }

        private void SetFireworksTimesSt()
        {
            // Skipped while the button is inactive in the hierarchy, so the labels refresh only
            // while the HUD is showing.
            if (btn_fireworks != null && btn_fireworks.gameObject.activeInHierarchy)
            {
                BallFireworksInfoMsg_94_3 msg = Singleton<PartyMode>.Instance.MarryFireworksInfoMsg;
                if (msg != null)
                {
                    // Remaining uses are total minus used: for example, 5 total and 2 used shows
                    // 3.
                    fireTimes = msg.totalTimes - msg.useTimes;
                }
                btn_fireworks.gameObject.FindInChild<UILabel>("times").text = fireTimes.ToString();
                btn_fireworks.gameObject.FindInChild<UILabel>("price").text = fireDiam.ToString();
            }
        }

        protected override void HandleBeforeCloseView()
        {
            fireTimes = 0;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<PartyMode>.Instance.dataUpdatedWithParam -= UpdatedDataWithParam;
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<PartyMode>.Instance.dataUpdatedWithParam += UpdatedDataWithParam;
        }

        private void UpdatedDataWithParam(object sender, int code, object param)
        {
            if (code == PartyMode.UPDATE_FIREWORKSINFO)
            {
                SetFireworksTimesSt();
            }
            else if (code == PartyMode.UPDATE_CHANGETIME)
            {
                // The param is the int boxed by PartyMode.UpdateChangeTime; the next Update tick
                // starts counting it down.
                changeTime = (int) param;
            }
            else if (code == PartyMode.UPDATE_STATE)
            {
                // State 0 makes IsStart false; the HUD then starts a 10-second countdown that ends
                // by quitting the copy.
                if (Singleton<PartyMode>.Instance.State.state == 0)
                {
                    quitTime = 10;
                }
            }
            
        }

        public void OnFireworks(GameObject obj)
        {
            // With no uses left, a message is shown and no confirmation or request follows.
            if (fireTimes <= 0)
            {
                MessageManager.Show(LanguageManager.GetWord("MarryMainUI_400"),
                    MessageManager.ShowType.NORMAL);
                return;
            }
            // The price is wrapped in an NGUI colour tag inside the confirmation text; only the OK
            // callback sends the fireworks request.
            ConfirmMgr.Instance.ShowOkCancelAlert2(
                string.Format(LanguageManager.GetWord("MarryMainUI_500"),
                    string.Format("[FED600]{0}[-]", fireDiam + LanguageManager.GetWord("MarryMainUI_600"))),
                "Fireworks",
                delegate()
                {
                    Singleton<PartyControl>.Instance.UseFireworks();
                    
                });
        }
    }
}
