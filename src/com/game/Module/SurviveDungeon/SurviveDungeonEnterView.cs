/*
 * Entry panel for the survival dungeon on map 97102. On open it hides itself, asks
 * SurviveDungeonControl for info and ranking, and fills in the rules text. SurviveDungeonMode's
 * UPDATE_INFO refreshes the best time and the free entries left, and UPDATE_RANK shows the panel
 * and rebuilds the ranking grid. Entering is immediate while free entries remain; otherwise a
 * confirm dialog quotes a diamond price first.
 */
using UnityEngine;
using com.game.manager;
using System.Collections.Generic;
using com.game.Public.Confirm;
using com.game.module.map;
using com.game.module.test;
using PCustomDataType;
using com.game.data;
using System;

namespace com.game.module.SurviveDungeon
{
    class SurviveDungeonEnterView : BaseView<SurviveDungeonEnterView>
    {
        override public string url { get { return "UI/SurviveDungeon/SurviveDungeonEnterView.assetbundle"; } }
        override public bool isDestroy { get { return true; } }

        override public ViewLayer layerType { get { return ViewLayer.MiddleLayer; } }
        override public int panelID { get { return 220; } }

        UIGrid grids;
        UILabel labelTips;
        UILabel labelBestTime;
        UILabel labelTimesLeft;
        GameObject goTemplate;
        static ClickCallback efm;

        protected override void Init()
        {
            base.Init();

            grids = FindInChild<UIGrid>("scrollView/grids");
            labelTips = FindInChild<UILabel>("tips");
            labelBestTime = FindInChild<UILabel>("bestTime");
            labelTimesLeft = FindInChild<UILabel>("timesLeft");
            // Child "0" of the grid is both the clone template and the first ranking row.
            goTemplate = FindChild("scrollView/grids/0");

            FindInChild<Button>("btn_close").onClick = o =>
            {
                CloseView();
            };

            FindInChild<Button>("btnEnter").onClick = onEnter;
        }

        void onEnter(GameObject go)
        {
            if (Singleton<SurviveDungeonMode>.Instance.HasFreeCount())
            {
                Singleton<MapMode>.Instance.changeScene(97102);
            }
            else
            {
                // Price row 4775 holds one diam price per paid entry, and the index is the number
                // of paid entries already used, capped at the last price. Example with 3 prices
                // and TimesFree 3: EnterTimes 3 gives index 0, and EnterTimes 7 gives min(2, 4) =
                // 2. This branch only runs when EnterTimes is at least TimesFree, so the unsigned
                // difference does not wrap.
                SysPriceVo vo = BaseDataMgr.instance.GetDataById<SysPriceVo>(4775);
                int i = vo.diam.Length -1;
                int index = (int)Math.Min(i, Singleton<SurviveDungeonMode>.Instance.EnterTimes - Singleton<SurviveDungeonMode>.Instance.TimesFree);
                ConfirmMgr.Instance.ShowCommonAlert(string.Format(LanguageManager.GetWord("SurviveDungeonEnterView_100"), vo.diam[index]), "OK_CANCEL", delegate ()
                {
                    Singleton<MapMode>.Instance.changeScene(97102);

                }, string.Empty);
            }
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            // The panel stays hidden until the rank reply raises UPDATE_RANK in DataUpdated.
            gameObject.SetActive(false);
            Singleton<SurviveDungeonControl>.Instance.GetInfo();
            Singleton<SurviveDungeonControl>.Instance.GetRank();

            setRule();
        }


        public override void RegisterUpdateHandler()
        {
            base.RegisterUpdateHandler();
            // Register and Cancel must be paired; removing a new delegate instance works because
            // delegates compare equal by target and method.
            Singleton<SurviveDungeonMode>.Instance.dataUpdated += new DataUpateHandler(DataUpdated);
        }

        public override void CancelUpdateHandler()
        {
            base.CancelUpdateHandler();
            Singleton<SurviveDungeonMode>.Instance.dataUpdated -= new DataUpateHandler(DataUpdated);
        }


        public override void DataUpdated(object sender, int code)
        {
            base.DataUpdated(sender, code);

            if (sender == Singleton<SurviveDungeonMode>.Instance)
            {
                if (code == SurviveDungeonMode.UPDATE_INFO)
                {
                    updateInfo();

                }
                else if (code == SurviveDungeonMode.UPDATE_RANK)
                {
                    gameObject.SetActive(true);

                    updateRank(Singleton<SurviveDungeonMode>.Instance.ListRank);
                }
            }
        }

        /// <summary>
        /// Rows are reused in place: existing children up to the list length are refilled, missing
        /// ones are cloned from goTemplate, and surplus ones are hidden. Example: 3 children and 5
        /// entries refill rows 0 to 2 and clone two more; 5 children and 2 entries hide rows 2 to
        /// 4.
        /// </summary>
        void updateRank(List<PDungeonLiveRank> list)
        {
            int curCount = grids.transform.childCount;
            int reqCount = list.Count;
            int max = Math.Max(curCount, reqCount);
            for (int i = 0; i < max; i++)
            {
                if (i >= curCount)
                {
                    GameObject go = NGUITools.AddChild(grids.gameObject, goTemplate);
                    setInfo(go, list[i], i);
                }
                else if (i >= reqCount)
                {
                    grids.transform.GetChild(i).gameObject.SetActive(false);
                }
                else
                {
                    GameObject go = grids.transform.GetChild(i).gameObject;
                    setInfo(go, list[i], i);
                }
            }

            grids.Reposition();
        }

        void setInfo(GameObject go, PDungeonLiveRank vo, int index)
        {
            // Backgrounds alternate: even indexes use liebiaodi1 and odd ones use liebiaodi2.
            go.GetComponent<UISprite>().spriteName = "liebiaodi" + (index % 2 + 1);
            NGUITools.FindInChild<UILabel>(go, "rank").text = vo.pos.ToString();
            NGUITools.FindInChild<UILabel>(go, "name").text = vo.name;
            NGUITools.FindInChild<UILabel>(go, "time").text = vo.record + "s";
        }

        void updateInfo()
        {
            labelBestTime.text = Singleton<SurviveDungeonMode>.Instance.BestTime + "s";

            // The unsigned difference is cast to int before clamping. With TimesFree 3 and
            // EnterTimes 5 it wraps to 4294967294, which casts to -2 in unchecked code and clamps
            // to 0.
            int count = Math.Max((int)(Singleton<SurviveDungeonMode>.Instance.TimesFree - Singleton<SurviveDungeonMode>.Instance.EnterTimes), 0);
            labelTimesLeft.text = count.ToString();
        }

        void setRule()
        {
            // The rules text comes from the guide-limit row keyed by this panel's panelID, 220.
            SysGuideLimitVo vo = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>((uint)panelID);
            labelTips.text = vo.rules;
        }
    }
}
