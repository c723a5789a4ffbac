/*
 * Requests page 1 of FlowerMode's current log type when shown. It fills one grid row per entry
 * once FlowerMode raises UPDATE_CODE_11 with a log in hand. The log red dot flag on FlowerMode is
 * cleared as soon as the view opens, before any reply arrives. Names and flower text are wrapped
 * in NGUI color markup, and the time column is the elapsed time since the gift's presentTime.
 */
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using PCustomDataType;
using Proto;
using UnityEngine;

namespace Assets.Scripts.com.game.module.Flower
{
    /// <summary>
    /// The flower log: opening it asks for the first page of the current log type and clears the
    /// log red dot; the answer (52_11) is shown a gift a row, worded as the flower view's server
    /// history rows (sender, sent or thrown, receiver, the flowers, how long ago).
    /// </summary>
    public class FlowerLogView : BaseView<FlowerLogView>
    {
        private UIGrid grid;
        private GameObject item;

        public override string url
        {
            get { return "UI/Flower/FlowerLogView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        protected override void Init()
        {
            grid = FindInChild<UIGrid>("Scroll View/Grid");
            item = FindChild("Scroll View/Grid/0");
            FindInChild<Button>("btn_close").onClick = go => CloseView();
        }

        protected override void HandleAfterOpenView()
        {
            Singleton<FlowerControl>.Instance.request11(Singleton<FlowerMode>.Instance.logType, 1);
            Singleton<FlowerMode>.Instance.isShowLogRed = false;
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<FlowerMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<FlowerMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            FlowerFlowerLogMsg_52_11 log = Singleton<FlowerMode>.Instance.FlowerLog;
            // Any other update code, or a log not yet received, leaves the rows as they are.
            if (code != Singleton<FlowerMode>.Instance.UPDATE_CODE_11 || log == null)
            {
                return;
            }
            // Asks the grid for log.list.Count rows based on the template row at Grid/0, so the
            // number of rows follows the log.
            List<GameObject> rows = grid.GetGameObjList(item, log.list.Count, true);
            for (int i = 0; i < rows.Count; i++)
            {
                PFlowerGlobal gift = log.list[i];
                SysItemVo flower = Singleton<FlowerMode>.Instance.getSysFlowerByType((FlowerType)gift.type);
                NGUITools.FindInChild<UILabel>(rows[i], "name").text = string.Format("[FED600]{0}[-]", gift.sender.name);
                NGUITools.FindInChild<UILabel>(rows[i], "target").text = string.Format("[FED600]{0}[-]", gift.receiver.name);
                // Gift type 4 uses the FlowerView_1300 wording; every other type uses
                // FlowerView_300.
                NGUITools.FindInChild<UILabel>(rows[i], "desc").text = LanguageManager.GetWord(gift.type == 4 ? "FlowerView_1300" : "FlowerView_300");
                // The flower name is tinted by its item color, and " X" plus the count is added
                // only when the count is above one: 3 flowers read "name X3", while a single
                // flower shows the name alone.
                NGUITools.FindInChild<UILabel>(rows[i], "num").text = ColorUtils.GetEquipColor(flower.color, flower.name + (gift.num > 1 ? " X" + gift.num : string.Empty));
                NGUITools.FindInChild<UILabel>(rows[i], "time").text = string.Format("[00cc2d]{0}[-]", TimeUtil.GetElapesdTimeDesc(gift.presentTime));
            }
        }
    }
}
