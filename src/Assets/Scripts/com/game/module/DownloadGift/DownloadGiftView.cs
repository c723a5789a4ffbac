/*
 * Shows a resource-download panel that rewards a finished download with gift 1000048. Init builds
 * the reward grid by cloning a hidden template for each goods entry of that gift. It also wires
 * the download, stop and claim buttons to GameDownLoadingManager and LoginAwardMode. Each frame
 * Update calls the manager's DownLoad and, every 0.3 seconds, refreshes button state, the current
 * file name, the counts and the progress bar. UpdateState also reruns when LoginAwardMode reports
 * UPDATE_SPLIT_REWARD, so the claim button follows whether the gift was taken.
 */
using System;
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using UnityEngine;
using Assets.Scripts.com.game.utils;
using com.game.module.LoginAward;

namespace Assets.Scripts.com.game.module.DownloadGift
{
    class DownloadGiftView : BaseView<DownloadGiftView>
    {
        UIGrid m_Grid;
        GameObject m_GridItemObj;
        UISlider sli_slider;
        UILabel lab_name;
        UILabel lab_txt;
        UILabel lab_gettxt;
        Button btn_down;
        Button btn_stop;
        Button btn_get;
        /// <summary>
        /// Time at which the periodic refresh may next run. Starting at 0 makes the first Update
        /// refresh at once.
        /// </summary>
        float f_UpdateTime;

        public override string url
        {
            get { return "UI/DownloadGift/DownloadGiftView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override int panelID
        {
            get { return 292; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = (obj =>
                {
                    CloseView();
                });

            m_Grid = FindInChild<UIGrid>("body/grid");
            m_GridItemObj = NGUITools.FindChild(m_Grid.gameObject, "item0");
            // The template stays hidden and Initialize clones it, so it must be found before that
            // call.
            m_GridItemObj.SetActive(false);
            Initialize();

            sli_slider = FindInChild<UISlider>("body/slider");
            lab_name = FindInChild<UILabel>("body/lab_name");
            lab_txt = FindInChild<UILabel>("body/lab_txt");
            lab_gettxt = FindInChild<UILabel>("body/lab_gettxt");
            btn_down = FindInChild<Button>("body/btn_down");
            btn_down.onClick = o => { GameDownLoadingManager.instance.StartDownload(); };
            btn_stop = FindInChild<Button>("body/btn_stop");
            btn_stop.onClick = o => { GameDownLoadingManager.instance.StopDownload(); };
            btn_get = FindInChild<Button>("body/btn_get");
            // Uses the same gift id as the one that builds the reward grid.
            btn_get.onClick = o => { Singleton<LoginAwardMode>.Instance.ApplyDownloadGift(1000048); };
        }
        protected override void HandleAfterOpenView()
        {
            UpdateState();
        }

        protected override void HandleBeforeCloseView()
        {
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<LoginAwardMode>.Instance.dataUpdated += this.updateGetCodeHandler;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<LoginAwardMode>.Instance.dataUpdated -= this.updateGetCodeHandler;
        }

        private void updateGetCodeHandler(object sender, int code)
        {
            // Events from any other sender, or with any other code, are ignored.
            if (sender == Singleton<LoginAwardMode>.Instance && code == Singleton<LoginAwardMode>.Instance.UPDATE_SPLIT_REWARD)
            {
                UpdateState();
            }
        }

        private void Initialize()
        {
            List<SysGiftVo> _list = BaseDataMgr.instance.GetGiftListByID(1000048);
            // Each entry of the first goods list is a pair: id at index 0, count at index 1.
            foreach (uint[] rewardItem in _list[0].goods[0])
            {
                GameObject itemObj = NGUITools.AddChild(m_Grid.gameObject, m_GridItemObj);
                ItemContainer container = NGUITools.AddMissingComponent<ItemContainer>(itemObj);
                container.initContainer();
                container.setGoods(rewardItem[0], 0, true);
                container.setItemCount(rewardItem[1], true);
                container.updateGoodsSprite();
                // Clones copy the template's hidden state, so each one is shown explicitly.
                container.SetActive(true);
            }
            m_Grid.Reposition();
        }

        public override void Update()
        {
            if (GameDownLoadingManager.instance._currentWWW != null && GameDownLoadingManager.instance._currentWWW.error != null)
            {
                UnityEngine.Debug.Log(GameDownLoadingManager.instance._currentWWW.error);
            }
            if (f_UpdateTime - UnityEngine.Time.time < 0)
            {
                UpdateState();
                f_UpdateTime = UnityEngine.Time.time + 0.3f;
                string url = GameDownLoadingManager.instance.GetCurrentItemUrl();
                // Keeps only the part after the last slash, e.g. "a/b/c.assetbundle" becomes
                // "c.assetbundle".
                url = url.Remove(0, url.LastIndexOf('/') + 1);
                lab_name.text = GameDownLoadingManager.instance.GetDownloadFinish() ? LanguageManager.GetWord("DownloadGiftView_100") : string.Format(LanguageManager.GetWord("DownloadGiftView_200"), url);
                int count = GameDownLoadingManager.instance.totalCount;
                int downCount = GameDownLoadingManager.instance.DownCount();
                int errorCount = GameDownLoadingManager.instance.ErrorCount();

                // Progress fraction, where an empty queue (count 0) counts as done. For example,
                // 40 of 200 gives 0.2, shown as 20 percent.
                float a = count == 0 ? 1 : downCount * 1.0f / count;
                lab_txt.text = string.Format(LanguageManager.GetWord("DownloadGiftView_300"), count, downCount, a * 100, errorCount);
                sli_slider.value = a;
            }
            // Called every frame, outside the 0.3 second throttle.
            GameDownLoadingManager.instance.DownLoad();
        }

        void UpdateState()
        {
            // The download button shows until the download is done and is disabled while one runs.
            // The claim button shows once it is done; it is disabled, and the claimed text shown,
            // after SplitStatus is set.
            btn_down.SetActive(!GameDownLoadingManager.instance.GetDownloadFinish());
            btn_down.isEnabled = !GameDownLoadingManager.instance.IsDownloading();
            btn_get.SetActive(GameDownLoadingManager.instance.GetDownloadFinish());
            btn_get.isEnabled = !Singleton<LoginAwardMode>.Instance.SplitStatus;
            NGUITools.SetActive(lab_gettxt, Singleton<LoginAwardMode>.Instance.SplitStatus);
        }
    }
}
