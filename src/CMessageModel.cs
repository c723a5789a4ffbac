using com.game.module.test;
using XLua;

/// <summary>
/// Holds no state and only raises the update codes below.
/// </summary>
[Hotfix(HotfixFlag.Stateless)]
public class CMessageModel : BaseMode<CMessageModel>
{
    public const int UPDATE_MODELINUI = 255;
    public const int UPDATE_MODELOUTUI = 250;

    public const int UPDATE_MAINICON_IN = 251;
    public const int UPDATE_MAINICON_OUT = 252;

    /// <summary>
    /// The main icon group codes under the names some views compare them by: the group coming in
    /// (UPDATE_MAINICON_IN) and going out (UPDATE_MAINICON_OUT).
    /// </summary>
    public enum DATAUPDATED
    {
        SHOW_ADD_FRIEND_NAVER_VIEW = UPDATE_MAINICON_IN,
        SHOW_DELETE_FRIEND_NAVER_VIEW = UPDATE_MAINICON_OUT,
    }

    public void TriggerModelInUI()
    {
        DataUpdate(CMessageModel.UPDATE_MODELINUI);
    }

    public void TriggerModelOutUI()
    {
        DataUpdate(CMessageModel.UPDATE_MODELOUTUI);
    }

    public void TriggerMainIconGroupAction(bool _in)
    {
        // true raises UPDATE_MAINICON_IN, and false raises UPDATE_MAINICON_OUT.
        DataUpdate(_in ? UPDATE_MAINICON_IN : UPDATE_MAINICON_OUT);
    }

}
