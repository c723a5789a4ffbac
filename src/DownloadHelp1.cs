/*
 * Downloads one URL to a local file on a background thread, resuming from the size of any file
 * already at that path by asking the server only for the remaining bytes. The constructor starts
 * the worker at once, so callers poll IsDone, Err, Position and Download while run writes them.
 * Close only asks the loop to stop. Static helpers report an existing file's length and append
 * text to a log file under the persistent data path.
 */
using System;
using System.IO;
using System.Net;
using System.Threading;
using UnityEngine;
using System.Text;
using com.game.start;

class DownloadHelp1
{
    private String StrUrl;
    private String StrFileName;
    private Boolean isDone;
    private String err;
    private int leng;
    /// <summary>
    /// Progress in whole kilobytes, counting bytes already on disk before this session; run updates
    /// it after each chunk.
    /// </summary>
    private int position;
    //自定义
    public long Download = 0;
    private bool isRun = true;
    private Thread thred;

    public DownloadHelp1(String strUrl, String strFileName)
    {
        StrUrl = strUrl;
        StrFileName = strFileName;
        isRun = true;
        Download = 0;
        thred = new Thread(run);
        thred.Start();
    }

    public Boolean IsDone
    {
        get { return isDone; }
    }

    public String Err
    {
        get { return err; }
    }

    public int Leng
    {
        get { return leng; }
        set { leng = value; }
    }

    public int Position
    {
        get { return position; }
    }

    public void Close()
    {
        // Only clears the flag; run checks it between 512-byte reads, so the partial file stays on
        // disk and IsDone is still set once the loop exits.
        isRun = false;
    }

    /*获取已经下载的文件的大小*/
    public static long GetFileLeng(string StrFileName)
    {
        if (File.Exists(StrFileName))
        {
            FileStream f = File.OpenRead(StrFileName);
            long l = f.Length;
            f.Close();
            return l;
        }
        return 0;
    }

    public void run()
    {
        long startPos = 0;
        FileStream fs = null;
        try
        {
        if (File.Exists(StrFileName))
        {
            // File.OpenWrite opens at position 0 without truncating, so seeking by the existing
            // length from the current position moves to the end and new bytes are appended.
            fs = File.OpenWrite(StrFileName);
            startPos = fs.Length;
            fs.Seek(startPos, SeekOrigin.Current);//移动文件流中的当前指针
        }
        else
        {
            fs = new FileStream(StrFileName, FileMode.Create);
            startPos = 0;
        }
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(StrUrl);
            if (startPos > 0)
            {
                // Requests bytes from startPos to the end, e.g. a 4096-byte partial file asks for
                // offset 4096 onward.
                request.AddRange((int)startPos);
            }
            Stream ns = request.GetResponse().GetResponseStream();
            // Example: 5120 bytes already on disk gives position 5 before any new data arrives.
            position = (int)(startPos / 1024f);
            byte[] nbytes = new byte[512];
            int nReadSize = 0;
            nReadSize = ns.Read(nbytes, 0, 512);
            while (nReadSize > 0 && isRun)
            {
                Download += nReadSize;
                fs.Write(nbytes, 0, nReadSize);
                startPos += nReadSize;
                position = (int)(startPos / 1024f);
                nReadSize = ns.Read(nbytes, 0, 512);
            }
            fs.Close();
            ns.Close();
            isDone = true;
        }
        catch (Exception ex)
        {
            Debug.Log(ex.ToString());
            if (fs != null)
                fs.Close();
            err = ex.ToString();
        }
    }

    public static void SaveLogFile(string msg)
    {
        string FilePath = AppStart.PersistentDataPath + "/log.txt";
        FileStream stream = null;
        Encoding encode = Encoding.UTF8;
        byte[] bytes = encode.GetBytes(msg);
        try
        {
            stream = File.OpenWrite(FilePath);
            // Moving to the end makes each call append rather than overwrite from the start.
            stream.Position = stream.Length;//追加文件
            stream.Write(bytes, 0, bytes.Length);
        }
        catch (Exception ex)
        {
            Console.WriteLine(LanguageManager.GetWord("ApkUpdateManager_900"), ex.ToString());
        }
        finally
        {
            if (stream != null)
                stream.Close();
        }
    }

    private byte[] GetSendHeaders(Uri uri, long lStartPos)
    {
        string strHost = null;
        string strPostData = null;

        string strRequest =
            "{0} {1} HTTP/1.1\r\n" +
            "Accept: text/html, application/xhtml+xml, */*\r\n" +
            "Referer: {2}\r\n" +
            "Accept-Language: zh-CN\r\n" +
            "User-Agent: Mozilla/5.0 (compatible; MSIE 9.0; Windows NT 6.1; WOW64; Trident/5.0)\r\n" +
            "Accept-Encoding: gzip, deflate\r\n" +
            "Host: {3}\r\n" +
            "Connection: Keep-Alive\r\n" +
            "Cache-Control: no-cache\r\n";

        if (lStartPos > 0)
            strRequest += string.Format("Range:bytes={0}-\r\n", lStartPos);

        // Both locals are null here, so this always builds a GET whose Referer is the absolute
        // URI, ending the headers with a blank line.
        strRequest = string.Format(strRequest,
            string.IsNullOrEmpty(strPostData) ? "GET" : "POST",
            uri.PathAndQuery,
            string.IsNullOrEmpty(strHost) ? uri.AbsoluteUri : strHost,
            uri.Host);

        if (string.IsNullOrEmpty(strPostData))
        {
            strRequest += "\r\n";
        }
        else
        {
            int nPostDataLen = System.Text.Encoding.UTF8.GetBytes(strPostData).Length;

            strRequest += string.Format(
                "Content-Type: application/x-www-form-urlencoded\r\n" +
                "Content-Length: {0}\r\n" +
                "\r\n" +
                "{1}\r\n", strPostData.Length, strPostData);
        }
        return Encoding.UTF8.GetBytes(strRequest);
    }
}
