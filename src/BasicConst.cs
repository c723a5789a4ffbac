/// <summary>
/// Misc config (SysMiscClient) and confirm-dialog ids named by number, like PanelConst.
/// </summary>
public class BasicConst
{
    public const int NUM1038 = 1038;                    // world boss attempts: buy confirm and misc row
}
