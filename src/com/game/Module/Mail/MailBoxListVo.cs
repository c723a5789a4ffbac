/*
 * Holds the mailbox: a total count, the full mail list, and two cached views built from it on
 * demand. Assigning MailList marks both views stale. The next read of ListMail then copies in
 * every mail, and the next read of ListGuild copies in mails whose sort is 3. The views only grow
 * until Clear empties one of them.
 */
using System.Collections.Generic;
using PCustomDataType;
namespace com.game.module.Mail{
    public class MailBoxListVo
    {
        /// <summary>
        /// 总数量
        /// </summary>
        private uint totalCount;
        public uint TotalCount
        {
            get { return totalCount; }
            set { totalCount = value; }
        }
        /// <summary>
        /// 邮件列表
        /// </summary>
        List<PMailBasicInfo> mailList = new List<PMailBasicInfo>();
        public List<PMailBasicInfo> MailList
        {
            get { return mailList; }
            set { mailList = value;
            // Only replacing the whole list marks the views stale; editing its contents in place
            // does not.
            needUpdateListMail = needUpdateListGuild = true;
            }
        }
        List<PMailBasicInfo> listMail = new List<PMailBasicInfo>();
        List<PMailBasicInfo> listFlower = new List<PMailBasicInfo>();
        /// <summary>
        /// 需不需重刷邮件列表
        /// </summary>
        public bool needUpdateListMail=true;
        /// <summary>
        /// 需不需重刷公会列表
        /// </summary>
        public bool needUpdateListGuild=true;
        public void Clear(byte type)
        {
            // type 1 empties the mail view; any other value empties the guild view through its
            // getter, which may rebuild it first.
            if(type==1)
            {
                listMail.Clear();
            }
            else
            {
                ListGuild.Clear();
            }
            // Walks backward so RemoveAt doesn't shift entries not yet visited; e.g. Clear(3)
            // drops every mail with sort 3 but leaves the stale flags unchanged.
            for (int i = MailList.Count - 1; i >= 0; i--)
            {
                if (MailList[i].sort == type)
                {
                    MailList.RemoveAt(i);
                }
            }
        }
        /// <summary>
        /// 邮件列表
        /// </summary>
        public List<PMailBasicInfo> ListMail
        {
            get 
            {
                if (needUpdateListMail)
                {
                    // The flag is cleared before copying, and the Contains check skips items
                    // already present, so repeated rebuilds never add an item twice.
                    needUpdateListMail = false;

                    foreach (var item in MailList)
                    {
                        if (!listMail.Contains(item))
                        {
                            listMail.Add(item);
                        }
                    }
                }
                return listMail;
            }
            set { listMail = value; }
        }
        /// <summary>
        /// 公会列表
        /// </summary>
        public List<PMailBasicInfo> ListGuild
        {
            get
            {
                if (needUpdateListGuild)
                {
                    needUpdateListGuild = false;

                    foreach (var item in MailList)
                    {
                        if (item.sort == 3)
                        {
                            if (!listFlower.Contains(item))
                            {
                                listFlower.Add(item);
                            }
                        }
                        
                    }
                }
                return listFlower;
            }
            set { listFlower = value; }
        }
      
    }
}
