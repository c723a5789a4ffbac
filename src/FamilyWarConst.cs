/// <summary>
/// Clan war constants. FamilyWarDataState names the FamilyWarModel update codes the clan war
/// panel redraws on: the war state (55_1) and the guild's week rank and score (55_10).
/// </summary>
public class FamilyWarConst
{
    public enum FamilyWarDataState
    {
        DATA_UPDATE_STATE = FamilyWarModel.Update_55_1,
        CHANGE_MAP = FamilyWarModel.Update_55_10
    }
}
