/*
 * Decides whether a dungeon sweep may start and then sends the request. FastFightJudge stores the
 * copy id, count, button and auto flag in fields and checks the VIP level for single sweeps. When
 * fubennum is positive and the bag holds too few of a required item, it shows a diamond-priced
 * confirm dialog instead of sweeping. Confirming the dialog calls fastFight with the stored
 * fields, so FastFightJudge must run before buyVigourFastFight or any callback.
 */
using UnityEngine;
using com.game.manager;
using com.game.utils;
using com.game.vo;
using com.game.Public.Message;
using com.game.data;
using com.game.consts;
using Com.Game.Module.Guild;
using Proto;
using PCustomDataType;
using Com.Game.Module.Role;
using com.game.module.map;
using com.game.Public.Confirm;
using com.game.sound;
using com.game.module.test;
using Assets.Scripts.com.game.module.VIP;

namespace Com.Game.Module.Copy
{
    /// <summary>
    /// 副本扫荡帮助类
    /// </summary>
    public class FastFightHelp : Singleton<FastFightHelp>
    {
        private int fightCountTemp;
        private Button curFastFightBtn;
        private uint copyId;
        public bool auto;

        public FastFightHelp() { }

        public void FastFightJudge(uint copyId,int fightCount,Button btn = null,bool auto = false,uint fubennum=0)
        {
            this.auto = auto;
            this.copyId = copyId;

            int status = -1;

            if (copyId != 0)
                status = BaseDataMgr.instance.GetMapVo(copyId).withhold_vigour;

            fightCountTemp = fightCount;
            curFastFightBtn = btn;

            // Only single sweeps are VIP-gated: a player below the lowest qualifying grade gets
            // the VIP prompt, and no sweep is started.
            if (fightCount == 1)
            {
                int vipLevel = BaseDataMgr.instance.GetVIPLowestGrade(17);
                if (MeVo.instance.vip < vipLevel)
                {
                    Singleton<VIPControl>.Instance.OpenVipConfirm(vipLevel);
                    return;
                }
            }


            //某些副本需要材料
            if ((int)Singleton<GoodsMode>.Instance.getGoodsCountInBag(100238) < fightCountTemp && fubennum>0)
            {
                // Passes only the shortfall; with a count of 5 and 2 items in the bag, the dialog
                // prices 3 items.
                openDiamSD(fightCountTemp - (int)Singleton<GoodsMode>.Instance.getGoodsCountInBag(100238));
                return;
            }


            fastFight();

        }

        

        //点击立即购买
        public void buyVigourFastFight()
        {
            // Replays the check with the stored values, but auto becomes false and fubennum
            // defaults to 0, which skips the material check.
            FastFightJudge(copyId, fightCountTemp, curFastFightBtn, false);
        }

        private void fastFight()
        {
            // With copyId 0 the map lookup is skipped and the pray count is stored as 0.
            if (copyId != 0 && BaseDataMgr.instance.GetMapVo(copyId).subtype == 1)
            {
                Singleton<FastFightView>.Instance.oldPrayCount = (short)GuildMode.Instance.AnimalPrayCount;
            }
            else
            {
                Singleton<FastFightView>.Instance.oldPrayCount = 0;
            }
            Singleton<CopyPointMode>.Instance.fightNum = fightCountTemp;
            // The count is cast to byte, so values above 255 wrap.
            Singleton<CopyPointMode>.Instance.ApplyFastFight(copyId, (byte)fightCountTemp, auto);
        }

        private void openDiamSD(int count)
        {
            string material_name = BaseDataMgr.instance.getGoodsVo(100238).name;
            uint divideOnecost = BaseDataMgr.instance.GetSysPriceVos(1100).diam[0];
            // Multiplies the first diamond price by the missing count, for example 20 × 3 = 60.
            int material_cost = (int)divideOnecost*count;
            ConfirmMgr.Instance.ShowCommonAlert2(string.Format(LanguageManager.GetWord("FastFightView_700"), material_name, material_cost), "DAMIN_SD", new ClickCallback(diamSDCallBack), LanguageManager.GetWord("ConfirmView.Ok"), null, LanguageManager.GetWord("ConfirmView.Cancel"));
        }

        private void diamSDCallBack()
        {
            // Sweeps directly without re-running the VIP or material checks.
            fastFight();
        }

        

        public void ResetCopyCount(PDungeonMapInfo copyPointData)
        {
        }

        private void resetCopyCountCallback()
        {
            
            // Uses the copyId stored by the last FastFightJudge call.
            Singleton<CopyPointMode>.Instance.ResetCopyCount(copyId);
        }

    }
}
