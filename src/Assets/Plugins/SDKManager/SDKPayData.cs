namespace Assets.Plugins.SDKManager
{
    /// <summary>
    /// One purchase as handed to the platform SDK by MySDKManager.SDKPay: the price, the goods,
    /// the role and server that pay, and the channel's extra fields (extInfo, extInfo2, extInfo3).
    /// </summary>
    public class SDKPayData
    {
        public int amount;
        public string orderId;
        public string serverId;
        public string serverName;
        public string productId;
        public string zoneId;
        public string roleId;
        public string roleLevel;
        public string roleName;
        public string productNum;
        public string productName;
        public string extInfo;
        public string extInfo2;
        public string extInfo3;
        public int payMode;
        public bool sandboxMode;
        public string channel;
        public int itemType;
    }
}
