using System.Collections.Generic;
using com.game.module.test;
using com.game.vo;
using PCustomDataType;
using UnityEngine;

namespace Assets.Scripts.com.game.module.Mining
{
    /// <summary>
    /// 挖矿日志: the whole raid log of the player's miners, opened by a click on the short log of
    /// the mining battle view. Opening asks the server for the log again; a row that carries a
    /// replay plays it when clicked.
    /// </summary>
    public class MiningLogView : BaseView<MiningLogView>
    {
        private UIGrid gri_log;
        private GameObject go_item;
        private Button btn_close;

        public override string url
        {
            get { return "UI/MiningWar/MiningLogView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        protected override void Init()
        {
            gri_log = FindInChild<UIGrid>("scrollview/grid");
            go_item = FindChild("scrollview/item");
            btn_close = FindInChild<Button>("btn_close");
            btn_close.onClick = (go) => CloseView();
        }

        protected override void HandleAfterOpenView()
        {
            UpdateLog();
            Singleton<MiningWarControl>.Instance.Sen_160_10();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<MiningWarMode>.Instance.dataUpdated += UpdateData;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<MiningWarMode>.Instance.dataUpdated -= UpdateData;
        }

        private void UpdateData(object sender, int code)
        {
            if (code == MiningWarMode.UPDATE_PILLAGE_LOG)
            {
                UpdateLog();
            }
        }

        /// <summary>
        /// One row a log entry, worded as the battle view's short log: a raid on the player's
        /// miner (with a replay), or a recovery by the player or by a helper (no replay).
        /// </summary>
        private void UpdateLog()
        {
            List<PMiningPillageLog> list = Singleton<MiningWarMode>.Instance.pillageList;
            List<GameObject> rows = VoUtils.GetGameObjList(gri_log, go_item, list.Count, true);
            for (int i = 0; i < rows.Count; i++)
            {
                PMiningPillageLog log = list[i];
                string text;
                if (log.replayId == 0)
                {
                    text = log.pillager == MeVo.instance.Name
                        ? "[ffffff]成功夺回了挖矿奖励"
                        : "[e1513b]" + log.pillager + "[ffffff]帮你夺回了挖矿奖励";
                }
                else
                {
                    text = "[e1513b]" + log.pillager + "[ffffff]掠夺了你的矿工";
                }
                rows[i].FindInChild<UILabel>("label").text = text;
                uint replayId = log.replayId;
                UIEventListener.Get(rows[i]).onClick = (go) =>
                {
                    if (replayId != 0)
                    {
                        Singleton<MiningWarControl>.Instance.Sen_160_11(replayId);
                    }
                };
            }
        }
    }
}
