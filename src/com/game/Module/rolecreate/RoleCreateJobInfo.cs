namespace com.game.module.login.rolecreate
{
    /// <summary>
    /// The job description panel of the role screen (RoleCreateView keeps a field of it; the
    /// panel's object is hidden there).
    /// </summary>
    public class RoleCreateJobInfo
    {
    }
}
