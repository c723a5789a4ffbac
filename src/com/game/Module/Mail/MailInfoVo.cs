using System.Collections.Generic;

namespace Com.Game.Module.Mail
{
    /// <summary>
    /// The ids of the mails in the list and the ids the player ticked for a batch action.
    /// </summary>
    public class MailInfoVo
    {
        public List<uint> MailIdList = new List<uint>();
        public List<uint> SelectMail = new List<uint>();
    }
}
