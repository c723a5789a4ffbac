namespace com.game.module.Mail
{
    /// <summary>
    /// Mail row states. The numeric order of the enum members matters because values are compared
    /// against byte fields.
    /// </summary>
    public  class MailConst
    {
        /// <summary>
        /// 是否已读类型
        /// </summary>
        public enum readStatus
        {
            /// <summary>
            /// 已读
            /// </summary>
            AleadyRead,
            /// <summary>
            /// 未读
            /// </summary>
            UnRead
        }

        /// <summary>
        /// 是否有附件的类型
        /// </summary>
        public enum attachStatus
        {
            /// <summary>
            /// 无附件
            /// </summary>
            HasNoAttachment,
            /// <summary>
            /// 有附件
            /// </summary>
            HasAttachment,
            /// <summary>
            /// 已领取附件
            /// </summary>
            HasGetAttachment
        }


    }
}
