/*
 * Shows the end-of-battle result of a cross-server team duel. The controller passes the battle
 * message to OpenView, and on open the view picks the win or loss banner and fills up to three
 * rows each from the up and down lists. The close button asks CopyMode to quit the copy and closes
 * the view. On close, the duel view opens again if the activity is still running.
 */
using UnityEngine;
using com.game.module.test;
using Com.Game.Copy;
using Com.Game.Module.Copy;
using Com.Game.Module.Role;
using com.game.vo;
using Proto;
using com.u3d.bases.debug;
using PCustomDataType;

namespace com.game.module.CrossTeamDuel
{
    class CrossTeamDuelResultView : BaseView<CrossTeamDuelResultView>
    {
        public override string url
        {
            get
            {
                return "UI/CrossTeamDuel/CrossTeamDuelResultView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        private MultiDuelBattleResultMsg_93_8 MultiDuelBattleResult;
        private GameObject slobj;
        private GameObject sbobj;
        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = (o) =>
            {
                Singleton<CopyMode>.Instance.ApplyQuitCopy(false, 0, 0, 0);
                CloseView();
            };
            slobj = FindChild("bg/sl");
            sbobj = FindChild("bg/sb");
        }
        protected override void HandleAfterOpenView()
        {
            // Result 1 shows the sl banner; any other value shows sb. sb always takes the opposite
            // state of sl.
            slobj.SetActive(MultiDuelBattleResult.result == 1);
            sbobj.SetActive(!slobj.activeSelf);
            for (int i = 0; i < 3; i++)
            {
                // Rows beyond a list's length receive null and are hidden; with two up entries,
                // winner2 is hidden.
                updatePMdResult(FindChild("winner" + i), MultiDuelBattleResult.up.Count > i ? MultiDuelBattleResult.up[i] : null);
                updatePMdResult(FindChild("loser" + i), MultiDuelBattleResult.down.Count > i ? MultiDuelBattleResult.down[i] : null);
            }
        }
        private void updatePMdResult(GameObject obj, PMdResult result)
        {
            if (result == null)
            {
                obj.SetActive(false);
                return;
            }
            obj.SetActive(true);
            NGUITools.FindInChild<UILabel>(obj, "name").text = result.name;
            NGUITools.FindInChild<UILabel>(obj, "lvl").text = result.lvl.ToString();
            NGUITools.FindInChild<UILabel>(obj, "kill").text = result.kill.ToString();
            NGUITools.FindInChild<UILabel>(obj, "die").text = result.die.ToString();
            // With a positive coinTimes, the coin label uses a localized format with crossCoin and
            // coinTimes as its two arguments. Otherwise it shows crossCoin alone.
            if (result.coinTimes > 0)
            {
                NGUITools.FindInChild<UILabel>(obj, "num").text = string.Format(LanguageManager.GetWord("CrossTeamDuelResultView_100"), result.crossCoin, result.coinTimes);
            }
            else
            {
                NGUITools.FindInChild<UILabel>(obj, "num").text = result.crossCoin.ToString();
            }
        }

        public void OpenView(MultiDuelBattleResultMsg_93_8 msg)
        {
            // The message must be set before base.OpenView, because HandleAfterOpenView reads it.
            MultiDuelBattleResult = msg;
            base.OpenView();
        }

        protected override void HandleBeforeCloseView()
        {
            // IsStart is false once a CLOSE state has arrived, and then nothing reopens.
            if (Singleton<CrossTeamDuelMode>.Instance.IsStart)
            {
                Singleton<CrossTeamDuelView>.Instance.OpenView();
            }
        }
    }
}
