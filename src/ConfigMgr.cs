/// <summary>
/// Where the client finds its assets: view urls are written relative to UIAssestsPath.
/// </summary>
public class ConfigMgr
{
    public const string UIAssestsPath = "UI/";
}
