/*
 * Holds a friend's user id and name as plain public fields.
 */
namespace Com.Game.Module.Activity
{
    public class InviteFriend
    {
        public string userid;
        public string name;
    }
}
