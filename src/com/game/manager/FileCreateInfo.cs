namespace com.game.manager
{
    /// <summary>
    /// A downloaded file handed to the thread that writes it: the download, the folder it goes
    /// under (its url is the path below that) and its bytes.
    /// </summary>
    public struct FileCreateInfo
    {
        public DownLoadItem item;
        public string path;
        public byte[] bytes;
    }
}
