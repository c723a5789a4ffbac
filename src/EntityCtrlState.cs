/// <summary>
/// Action states of an entity's ActionEventController (curActionState) that the views test.
/// </summary>
public class EntityCtrlState
{
    public const int Idle = ActionMgr.STAND;
}
