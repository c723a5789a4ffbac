using com.game.module.test;
using com.game.vo;
using com.net.interfaces;
using com.game.Public.Message;
using Proto;

namespace com.game.module.ChangeName
{
    /// <summary>
    /// Renaming the character: opens the rename view, sends the new name (3_7) and takes the
    /// server's answer, which names the hero or shows why it was refused (an empty or taken name).
    /// </summary>
    public class ChangeNameControl : BaseControl<ChangeNameControl>
    {
        private string newName = string.Empty;

        protected override void NetListener()
        {
            AppNet.main.addCMD(775u, Fun_3_7);//3-7 修改角色名称
        }

        public void OpenChangeMeNameView()
        {
            Singleton<ChangeMeNameView>.Instance.OpenView();
        }

        public void ChangeMeName(string name)
        {
            newName = name;
            AppNet.gameNet.send(Module_3.write_3_7(name));
        }

        private void Fun_3_7(INetData data)
        {
            RoleRenameMsg_3_7 msg = new RoleRenameMsg_3_7();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            MeVo.instance.Name = newName;
            Singleton<ChangeMeNameView>.Instance.CloseView();
            MeVo.instance.DataUpdate(12);//the attribute panel shows the name again on code 12
        }
    }
}
