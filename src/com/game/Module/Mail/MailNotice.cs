/*
 * Wraps a received mail notice, copying its id, link and title and adding a local read flag.
 */
using com.game.manager;
using Com.Game.Module.Mail;
using com.game.Public.Message;
using com.game.utils;
using PCustomDataType;
using Proto;

namespace com.game.module.Mail
{
	public class MailNotice : PMailNotice
	{
		public bool isRead;

		public MailNotice (PMailNotice p,bool isRed)
		{
			this.id = p.id;
			this.link = p.link;
			this.title = p.title;
			this.isRead = isRed;
		}
	}
}
