class ChannelApkInfo
{
    public string Id;//版本号
    public string url;//下载连接
    public int size;//大小kb
}
