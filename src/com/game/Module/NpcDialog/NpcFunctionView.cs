/*
 * Builds a vertical menu of function buttons for the NPC picked in the dialog and sends each click
 * to the matching game feature. SetData must run before ShowView. It stores the NPC's static
 * record and fetches the shared NpcDialogView, which ShowView, BtnChange and the click handler all
 * read. ShowView parses the NPC's function ids and keeps those whose feature is open and that have
 * a guide-limit record. It lays out one button per kept id by reusing or cloning children of the
 * button list. Each button's name holds its index in the id array, which onFunctionClick parses
 * back to pick the action before closing the dialog.
 */
namespace com.game.module.NpcDialog
{
    using com.game.vo;
    using com.game.data;
    using com.game.module.test;
    using UnityEngine;
    using com.game.consts;
    using com.game.module.Task;
    using com.game.manager;
    using com.game.utils;
    using Com.Game.Module.Guild;
    using Assets.Scripts.com.game.consts;
    using com.game.module.StarMaze;
    using System.Collections.Generic;
    using com.game.module.map;

    public class NpcFunctionView : SimpleView
    {
        private GameObject _btnListGo;
        private Button _btnTemplate;
        private UISprite _bg;
        private UILabel autotips;
        private int _currentNpcId;
        private SysNpcVo _currentSysNpcVo;
        private NpcDialogView npcDialogView = null;

        /// <summary>
        /// Guild robber buttons keyed by the dialog's server NPC id, so UpdateRobberButtonInfo can
        /// relabel the button for whichever NPC the dialog currently shows.
        /// </summary>
        private IDictionary<uint, Button> guildRobberBtns = new Dictionary<uint, Button>();
        private vp_Timer.Handle autoStepHandler = new vp_Timer.Handle();

        public NpcFunctionView()
            : base()
        {

        }


        protected override void Init()
        {
            base.Init();
            _btnListGo = FindChild("btnList");
            _bg = FindInChild<UISprite>("bg");
            // The template is the list's first child, so index 0 reuses it, and indexes beyond the
            // current child count are cloned from it.
            _btnTemplate = FindInChild<Button>("btnList/0");
            _btnTemplate.SetActive(false);

            autotips = FindInChild<UILabel>("autotips");
        }

        public void SetData(SysNpcVo _currentSysNpcVo)
        {
            this._currentSysNpcVo = _currentSysNpcVo;
            this._currentNpcId = _currentSysNpcVo.npcId;
            this.npcDialogView = Singleton<NpcDialogView>.Instance;
        }

        public void ShowView()
        {
            autotips.SetActive(false);
            _bg.SetActive(false);
            // A function string of two characters or fewer counts as no functions: the method
            // returns before Show(), with the background hidden and no buttons built.
            if (_currentSysNpcVo.function.Length <= 2)
            {
                return;
            }
            _bg.SetDimensions(234, 66);
            _bg.SetActive(true);
            Show();

            // Every existing button is hidden first so buttons from a previously shown NPC do not
            // linger; only ids that pass the checks below are switched back on.
            for (int i = 0; i < _btnListGo.transform.childCount; i++)
            {
                _btnListGo.transform.GetChild(i).gameObject.SetActive(false);
            }
            bool haveBtn = false;

            Button tempBtn = null;
            int[] functionArray = StringUtils.GetStringToInt(_currentSysNpcVo.function);
            int buttonNum = 0;
            for (int i = 0; i < functionArray.Length; i++)
            {
                SysGuideLimitVo sysGuideLimitVo = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>((uint)functionArray[i]);
                //显示此npc的功能按钮在对应系统没开启的时候也会显示，这里加判断一下
                if (!GameConfig.isFuncOpen(functionArray[i]))
                {
                    continue;
                }
                if (null != sysGuideLimitVo)
                {
                    // The slot follows the id's position i, not the count of shown buttons, so a
                    // skipped id leaves its slot hidden; the vertical position uses buttonNum
                    // instead, so shown buttons stack without gaps.
                    if (i < _btnListGo.transform.childCount)
                    {
                        tempBtn = _btnListGo.transform.GetChild(i).GetComponent<Button>();
                        // The name stores the index into functionArray; onFunctionClick parses it
                        // back with int.Parse, so it must stay a plain integer.
                        tempBtn.name = i.ToString();
                    }
                    else
                    {
                        tempBtn = NGUITools.AddChild(_btnListGo, _btnTemplate.gameObject).GetComponent<Button>();
                        tempBtn.name = i.ToString();
                    }
                    tempBtn.SetActive(true);
                    // Each shown button sits 66 units above the previous one, matching the 66-unit
                    // background height per button.
                    tempBtn.transform.localPosition = new Vector3(0, 66 * buttonNum, 0);
                    tempBtn.label.text = sysGuideLimitVo.name;
                    BtnChange(tempBtn, sysGuideLimitVo);
                    tempBtn.onClick = onFunctionClick;
                    if (tempBtn.gameObject.activeSelf) buttonNum++;
                    haveBtn = (haveBtn || tempBtn.gameObject.activeSelf);
                }
            }
            // The background grows to 66 per shown button (with 0 or 1 it keeps the 234x66 set
            // above) and is then centered on the stack: for 3 buttons the height is 198 and y =
            // -176 + 66*2/2 = -110.
            if (buttonNum > 1) _bg.SetDimensions(234, 66 * buttonNum);
            _bg.transform.localPosition = new Vector3(0, -176, 0);
            Vector3 temppos = _bg.transform.localPosition; temppos.y = _bg.transform.localPosition.y + 66f * (buttonNum - 1) / 2.0f;
            _bg.transform.localPosition = temppos;

            // When the dialog view is open, ShowView runs the click action of the last button it
            // set up right away, and that action also closes the dialog.
            if (tempBtn != null && npcDialogView.IsOpened && (npcDialogView.gameObject != null))
            {
                this.onFunctionClick(tempBtn.gameObject);
            }
        }

        /// <summary>
        /// Changes a button's label or registration for a few function ids after the default name
        /// is set; other ids keep the guide-limit name.
        /// </summary>
        private void BtnChange(Button btn, SysGuideLimitVo sysGuideLimitVo)
        {
            if (sysGuideLimitVo.ID == 110)//仙盟邀请
            {
                if (MeVo.instance.IsMarry)
                {
                    btn.label.text = LanguageManager.GetWord("NpcDialogView_100");
                }
            }
            else if (sysGuideLimitVo.ID == 138)//仙盟护送传送门,替换为仙盟山贼
            {
                // Remove then Add replaces any button already registered for this NPC, because
                // Dictionary.Add throws on a duplicate key; Remove on a missing key does nothing.
                this.guildRobberBtns.Remove(this.npcDialogView.ServerNpcId);
                this.guildRobberBtns.Add(this.npcDialogView.ServerNpcId, btn);
                this.UpdateRobberButtonInfo();
            }
            else if (sysGuideLimitVo.ID == 156 && Singleton<StarMazeMode>.Instance.TodayPass)
            {
                btn.label.text = LanguageManager.GetWord("NpcFunctionView_100");
            }
        }

        /// <summary>
        /// Relabels the robber button registered for the dialog's current server NPC with
        /// GuildMode's text; does nothing while the dialog is missing or inactive, or when no
        /// robber button is registered for that NPC.
        /// </summary>
        public void UpdateRobberButtonInfo()
        {
            if ((this.npcDialogView == null) || (this.npcDialogView.gameObject == null) || !this.npcDialogView.gameObject.activeInHierarchy)
            {
                return;
            }
            if (this.guildRobberBtns.ContainsKey(this.npcDialogView.ServerNpcId))
            {
                Button btn = this.guildRobberBtns[this.npcDialogView.ServerNpcId];
                btn.label.text = Singleton<GuildMode>.Instance.GetRobberStr(this.npcDialogView.ServerNpcId);
            }
        }

        private void onFunctionClick(GameObject go)
        {
            if ((_currentSysNpcVo == null) || _currentSysNpcVo.function.Length <= 2)
            {
                return;
            }
            // Recovers the index that ShowView stored in the button name and re-parses the same
            // function string, so the index lines up with the ids the buttons were built from.
            int index = int.Parse(go.name);
            int[] functionArray = StringUtils.GetStringToInt(_currentSysNpcVo.function);

            // Ids 138 and 173 both open the guild robber view; 206 switches to scene 19001.
            if (functionArray[index] == 138)
            {
                Singleton<GuildRobberView>.Instance.OpenView();
            }
            else if (206 == functionArray[index])
            {
                Singleton<MapMode>.Instance.changeScene(19001, true);
            }
            else if (functionArray[index] == 173)
            {
                Singleton<GuildRobberView>.Instance.OpenView();
            }
            else if (functionArray[index] == 159 || functionArray[index] == 160)
            {
                // For ids 159 and 160 the guide opens with the first in-progress task whose NPC
                // record, looked up from its npcMid, is the current NPC; with no match nothing
                // opens, but the dialog still closes.
                List<TaskVo> TaskList2 = Singleton<TaskModel>.Instance.GetDoingTaskTZNPC();
                foreach (TaskVo vo in TaskList2)
                {
                    SysNpcVo npcvo = BaseDataMgr.instance.GetNpcVoById(uint.Parse(vo.SysTaskVo.npcMid));
                    if (npcvo.npcId == this._currentNpcId)
                    {
                        UIGuideConst.openByUIGuideID2(functionArray[index], vo);
                        break;
                    }
                }
            }
            else if (functionArray[index] == 156 && Singleton<StarMazeMode>.Instance.TodayPass)
            {
                //打开扫荡界面
                Singleton<StarMazeControl>.Instance.RequestSaoDang();
            }
            else
            {
                UIGuideConst.openByUIGuideID2(functionArray[index], null);
            }
            // Every branch reaches this line, so the dialog closes after any function is chosen.
            npcDialogView.CloseView();
        }
    }
}
