namespace Assets.Scripts.com.game.consts
{
    public class GuideCons
    {
        public const int TASK_IDTYPE = 0;
        public const int OPEN_TRIALTOWER = 0;
    }
}
