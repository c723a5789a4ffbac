using com.game.data;
using com.game.manager;
using com.game.module.Task;
using com.game.module.test;
using NewTaskOrNpc;
using UnityEngine;

namespace com.game.module.NpcDialog
{
    /// <summary>
    /// Npc对话: opened on the npc of NpcDialogModel.CurrentNpcId. A held task whose current step
    /// is talked to this npc is shown (accept / commit through NewTaskView); otherwise the npc's
    /// words and functions are.
    /// </summary>
    public class NpcDialogView : BaseView<NpcDialogView>
    {
        /// <summary>
        /// Instance id of the server npc clicked (type 201 npcs).
        /// </summary>
        public uint ServerNpcId;

        /// <summary>
        /// Where the camera looks while the dialog is open (the npc); Vector3.zero when closed.
        /// </summary>
        public Vector3 npcDisPlay = Vector3.zero;

        public override string url
        {
            get { return "UI/NpcDialog/NpcDialogView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        protected override void HandleAfterOpenView()
        {
            NpcDialogModel model = Singleton<NpcDialogModel>.Instance;
            SysNpcVo npcVo = BaseDataMgr.instance.GetDataById<SysNpcVo>(model.CurrentNpcId);
            model.CurrentTaskVo = FindNpcTask(model.CurrentNpcId);
            com.u3d.bases.display.BaseDisplay display = AppMap.Instance.GetNpcDisplay(model.CurrentNpcId);
            npcDisPlay = display != null ? display.gameObject.transform.position : Vector3.zero;
            if (model.CurrentTaskVo != null)
            {
                Singleton<NewTaskView>.Instance.OpenView(model.CurrentTaskVo);
            }
            else if (npcVo != null)
            {
                Singleton<NewTaskView>.Instance.OpenView(npcVo);
            }
        }

        protected override void HandleBeforeCloseView()
        {
            npcDisPlay = Vector3.zero;
            ServerNpcId = 0;
            if (Singleton<NewTaskView>.Instance.IsOpened)
            {
                Singleton<NewTaskView>.Instance.CloseView();
            }
        }

        /// <summary>
        /// The first held task whose current step names this npc.
        /// </summary>
        private TaskVo FindNpcTask(uint npcId)
        {
            foreach (TaskVo vo in Singleton<TaskModel>.Instance.TaskList.Values)
            {
                if (vo.SysTaskVo != null && vo.TargetNpcId == npcId)
                {
                    return vo;
                }
            }
            return null;
        }
    }
}
