/*
 * Holds which NPC the player is dealing with, plus one NPC dialog to open later. SetCurNpc records
 * the NPC id along with an id and type used for the later lookup. WaitDialogNpc is set ahead of
 * time, and OpenWaitNpc opens NpcDialogView once that NPC is current and its display is hit.
 */
using com.game.module.Task;
using com.game.module.test;
using com.game.vo;
using com.u3d.bases.display;
using UnityEngine;

namespace com.game.module.NpcDialog
{

    public class NpcDialogModel : BaseMode<NpcDialogModel>
    {
        public uint CurrentNpcId;
        public TaskVo CurrentTaskVo;
        private uint _WaitDialogNpc;
	    private uint id;
	    private int type;
        public uint Id
        {
            get { return id; }
        }

		public void SetCurNpc(uint npcId, uint id, int type)
		{
			CurrentNpcId = npcId;
			this.id = id;
			this.type = type;
		}
        /// <summary>
        /// 用于在切换地图时 打开 某个NPC的对话框
        /// </summary>
        public uint WaitDialogNpc
        {
            get { return _WaitDialogNpc; }
            set { _WaitDialogNpc = value; }
        }

        public bool OpenWaitNpc()
        {
            bool isOpen = false;
            if (WaitDialogNpc != 0)
            {
                if (WaitDialogNpc == CurrentNpcId)
                {
                    BaseDisplay disp = null;
                    // Type 201 finds the NPC as a server NPC by the stored id; other types look it
                    // up by the NPC id.
                    if(type == 201)
                        disp = AppMap.Instance.GetServerNpc(id.ToString());
                    else
                         disp = AppMap.Instance.GetNpcDisplay(WaitDialogNpc);
                    if (disp != null && com.u3d.bases.display.controler.ClickEventHandler.IsHit(disp))
                    {
                        Singleton<NpcDialogView>.Instance.OpenView();
                        isOpen = true;
                    }
                }
                // The pending NPC is cleared after any check, so each request is tried once,
                // whether or not the dialog opened.
                WaitDialogNpc = 0;
            }
            return isOpen;
        }
    }
}
