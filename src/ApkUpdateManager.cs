/*
 * Decides whether a newer APK is needed, then drives its download and its install on Android, all
 * through shared static state. SetServerVersion and SetLocalVersion fill the version, URL, size
 * and channel fields. CheckUpdate must run after them: it compares the versions, may switch to a
 * channel-specific package, and reuses or deletes a cached file. It then calls the stored
 * callback, either directly or after a confirm tip when not on WiFi. DownloadFromHttp polls a
 * DownloadHelp1 each frame, updates the label and slider, and on success hands the file to
 * InstallApk, which starts the Android installer and quits.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using XLua;
using Assets.Plugins;
using com.game.start;
using com.game.utils;

[Hotfix(HotfixFlag.Stateless)]
public class ApkUpdateManager
{
    public static string UpdatePkgUrl = "update.zip";

    /// <summary>
    /// Expected package size in bytes. It is compared with the cached file's length and divided by
    /// 1024 to give the KB length that progress uses.
    /// </summary>
    public static int UpdatePkgSize = 0;

    /// <summary>
    /// CheckUpdate parses this with Convert.ToUInt32, so a non-numeric value makes it throw; the
    /// value is also part of the cached APK's file name.
    /// </summary>
    public static string ServerApkVersion = "0";

    /// <summary>
    /// With the defaults ("0" here, "10000" locally), CheckUpdate sees no update until
    /// SetServerVersion supplies a higher number.
    /// </summary>
    public static string LocalApkVersion = "10000";

    public static string SubChannelId = string.Empty;

    /// <summary>
    /// SetServerVersion replaces the whole list when the XML has apk nodes; CheckChannelApk
    /// searches it by Id.
    /// </summary>
    private static List<ChannelApkInfo> channelApks = new List<ChannelApkInfo>();

    /// <summary>
    /// Starts at COMPLETE, so CheckUpdating reports false until CheckUpdate begins a download; no
    /// method in this class sets it back to COMPLETE.
    /// </summary>
    private static UPDATE_PROGRESS_TYPE UpdateProgress = UPDATE_PROGRESS_TYPE.COMPLETE;   

    /// <summary>
    /// slider, tipObj, the buttons and labTip are looked up lazily from UpdateView.Instance.obj and
    /// cached in these statics.
    /// </summary>
    private static UISlider slider;

    private static GameObject tipObj;

    /// <summary>
    /// Set only by CheckUpdate, and DownloadFromHttp writes to this path, so CheckUpdate must run
    /// first.
    /// </summary>
    private static string LocalApkFilePath = string.Empty;

    /// <summary>
    /// The callback given to CheckUpdate; it is invoked again when the user retries or when a
    /// partial download fails.
    /// </summary>
    private static EventDelegate.Callback downloadFunc;

    private static Button btnOne;

    private static Button btnTwo;

    private static UILabel labTip;

    /// <summary>
    /// A new instance is made on each DownloadFromHttp run; UpdateDownloadProgress reads it and
    /// fails if no run has started.
    /// </summary>
    private static DownloadHelp1 dl;

    /// <summary>
    /// Set once any bytes have arrived. A failure after that retries through downloadFunc instead
    /// of showing the network-failure tip.
    /// </summary>
    private static bool goDown = false;

    public enum UPDATE_PROGRESS_TYPE
    {
        DOWNLOADING = 1, INSTALLING = 2, COMPLETE = 3
    };

    public static void CheckUpdate(EventDelegate.Callback callback)
    {
        downloadFunc = callback;
        SubChannelId = GetChannelId();
        // The cache file name carries the server version, so each server version gets its own
        // file.
        LocalApkFilePath = AppStart.PersistentDataPath + "/dzapk_" + ServerApkVersion + ".apk";
        // Example: server "10001" against local "10000" means an update. Equal or lower deletes
        // any leftover file and returns without calling the callback.
        if (Convert.ToUInt32(ServerApkVersion) <= Convert.ToUInt32(LocalApkVersion))
        {
            if (File.Exists(LocalApkFilePath)) File.Delete(LocalApkFilePath);
            return;
        }
        DownloadHelp1.SaveLogFile("CheckUpdate:" + ServerApkVersion + "," + LocalApkVersion + "\n");
        // Runs before the cached-file check because it may change UpdatePkgSize, which that check
        // compares against.
        CheckChannelApk();
        if (File.Exists(LocalApkFilePath))
        {
            FileInfo file = new FileInfo(LocalApkFilePath);
            // A file of exactly the expected size is installed without downloading; a larger one
            // is deleted; a shorter one is left in place.
            if (file.Length == UpdatePkgSize)
            {
                InstallApk(LocalApkFilePath);
                return;
            }
            else if (file.Length > UpdatePkgSize)
            {
                File.Delete(LocalApkFilePath);
            }
        }
        // Set before the WiFi prompt, so CheckUpdating is true even while the prompt is still
        // waiting for a choice.
        UpdateProgress = UPDATE_PROGRESS_TYPE.DOWNLOADING;
        Debug.LogWarning("updatepkg:" + UpdatePkgUrl + "," + LocalApkFilePath);
        if (!AppStart.IsWiFi)
        {
            // Size shown in whole MB, truncated: 52428800 bytes gives 50.
            string str = string.Format(LanguageManager.GetWord("ApkUpdateManager_100"), (int)(UpdatePkgSize / 1024f / 1024f),0);
            ShowInfo(str);
            // The first button closes the tip and runs the callback; the second quits the
            // application.
            UpdateView.Instance.ShowTip(str, "下载", "取消",
                delegate()
                {
                    UpdateView.Instance.CloseTip();
                    if (null != downloadFunc) downloadFunc();
                }, delegate() { Application.Quit(); });
           
        }
        else
            if (null != downloadFunc) downloadFunc();

        
    }

    /// <summary>
    /// Acts only when the SDK type is "000028". The first entry whose Id equals SubChannelId
    /// overrides the URL and size; with no match, the server defaults stay.
    /// </summary>
    private static void CheckChannelApk()
    {
        if (Assets.Plugins.SDKManager.SDKType.GetValue() != "000028") return;
        DownloadHelp1.SaveLogFile("channelId:"+SubChannelId+"\n");
        for (int i = 0;i<channelApks.Count;i++)
        {
            if (channelApks[i].Id == SubChannelId)
            {
                DownloadHelp1.SaveLogFile("Find SubchannelId:" + channelApks[i].url);
                UpdatePkgUrl = channelApks[i].url;
                UpdatePkgSize = channelApks[i].size;
                break;
            }
        }
    }

    public static bool CheckUpdating()
    {
        // True while downloading or installing.
        return !(UpdateProgress == UPDATE_PROGRESS_TYPE.COMPLETE);
    }

    public static void SetServerVersion(string text)
    {
        // Reads attributes of the first child of root. If parsing fails or @apkVersion2 is absent,
        // it returns early and keeps all earlier values.
        XMLNode node = XMLParser.Parse(text);
        if (node == null) return;
        Hashtable h1 = node.GetNode("root>0");
        object apkVersion = h1["@apkVersion2"];
        if (apkVersion == null) return;
        ServerApkVersion=apkVersion as string;
        object url = h1["@pkg_url"];
        if (url != null) UpdatePkgUrl = StringUtils.GetDecodeUrl(url as string);
        object size = h1["@pkg_size"];
        // int.Parse throws if @pkg_size is not a number.
        if (size != null) UpdatePkgSize = int.Parse(size as string);

        XMLNodeList nodeList = node.GetNodeList("root>0>apk");
        // Without apk nodes the previous channel list is kept.
        if (nodeList == null) return;
        channelApks = new List<ChannelApkInfo>();
        for (int i = 0;i < nodeList.Count;i++)
        {
            XMLNode item = nodeList[i] as XMLNode;
            ChannelApkInfo apk = new ChannelApkInfo();
            apk.Id = (item as Hashtable)["@id"] as string;
            apk.url = StringUtils.GetDecodeUrl((item as Hashtable)["@url"] as string);
            // Every apk node needs a numeric @size, otherwise int.Parse throws.
            apk.size = int.Parse((item as Hashtable)["@size"] as string);
            channelApks.Add(apk);
           
        }
    }

    public static void SetLocalVersion(string text)
    {
        string[] ver = getLocalVersionString(text);
        // getLocalVersionString always returns two slots, so the length test always passes. ver[0]
        // is null unless the text had exactly two lines.
        if (ver.Length == 2 && ver[0] != null)
        {
            LocalApkVersion = ver[0];
        }
    }

    private static string[] getLocalVersionString(string str)
    {
        //使用换行符切割字符串，得到：【gamebase:1】   【patch:1】
        char[] delimiter = new char[] { '\r', '\n' };
        string[] subStrings = str.Split(delimiter, System.StringSplitOptions.RemoveEmptyEntries);
        string[] newArray = new string[2];
        if (subStrings.Length == 2)
        {
            // Example: "gamebase:10002\r\npatch:3" gives {"10002", "3"}. A line without ':' makes
            // [1] throw IndexOutOfRangeException.
            newArray[0] = subStrings[0].Split(new char[] { ':' })[1];
            newArray[1] = subStrings[1].Split(new char[] { ':' })[1];
        }
        return newArray;
    }

    public static void UpdateDownloadProgress()
    {
        // Position and Leng are both in KB. DownloadFromHttp calls this only when Leng is above
        // zero, so the division is safe there.
        float n = dl.Position / (float)dl.Leng;
        // Truncates the percentage to two decimals: a ratio of 0.123456 becomes 1234 / 100 =
        // 12.34, and the slider gets 0.1234.
        n = (int)(n * 10000) / 100.0f;
        ShowInfo(string.Format(LanguageManager.GetWord("ApkUpdateManager_200"), getBytesDes(dl.Leng), n));
        ShowProgress(n / 100.0f);
    }

    public static void ShowInfo(string info)
    {
        if (UpdateView.Instance.labelLoading != null)
        {
            UpdateView.Instance.SetInfo(info);
        }
    }

    public static void ShowProgress(float percent)
    {
        // The lookup is retried on later calls while the view object is still null.
        if (slider == null && UpdateView.Instance.obj != null)
        {
            slider = UpdateView.Instance.obj.transform.Find("silder").gameObject.GetComponent<UISlider>();			
        }
        if (slider != null)
        {
            slider.value = percent;
            slider.gameObject.SetActive(true);			
        }
    }

    private static void ShowNetFailTip()
    {
        if (tipObj == null)
        {
            tipObj = UpdateView.Instance.obj.transform.Find("tip").gameObject;			
        }
        if (tipObj == null) return;
        // The buttons are wired only on the first call; the texts below are refreshed on every
        // call.
        if (btnOne == null)
        {
            btnOne = UpdateView.Instance.obj.transform.Find("tip/tanchuang1/btn_one").gameObject.GetComponent<Button>();
            btnTwo = UpdateView.Instance.obj.transform.Find("tip/tanchuang1/btn_two").gameObject.GetComponent<Button>();
            // Retry hides the tip and runs the download callback again.
            btnOne.onClick = delegate(GameObject obj)
            {
                tipObj.SetActive(false);
                if (downloadFunc != null)
                    downloadFunc();
            };
            btnTwo.onClick = delegate(GameObject obj)
            {
                Application.Quit();
            };
			
            labTip = UpdateView.Instance.obj.transform.Find("tip/tanchuang1/tip").gameObject.GetComponent<UILabel>();			
        }
        btnOne.label.text = LanguageManager.GetWord("ApkUpdateManager_300");
        btnTwo.label.text = LanguageManager.GetWord("ApkUpdateManager_400");
        labTip.text = LanguageManager.GetWord("ApkUpdateManager_500");
        tipObj.SetActive(true);
    }

    /// <summary>
    /// Takes a size in KB. Example: 800 gives "800KB"; 1536 gives 1.5 and "1.5MB"; sizes in MB are
    /// truncated to two decimals.
    /// </summary>
    private static string getBytesDes(int Kbytes)
    {
        if (Kbytes < 1024)
        {
            return Kbytes + "KB";
        }
        else
        {
            float MB = Kbytes / (float)1024.0f;
            return (int)(MB * 100) / 100.0f + "MB";
        }

    }

    public static IEnumerator DownloadFromHttp()
    {				
        ShowInfo(LanguageManager.GetWord("ApkUpdateManager_600"));
        dl = new DownloadHelp1(UpdatePkgUrl, LocalApkFilePath);
        // The length is in KB, to match dl.Position: 52428800 bytes gives 51200.
        dl.Leng = (int)(UpdatePkgSize / 1024f);
        while (!dl.IsDone && dl.Err == null)
        {			            
            if (dl.Leng > 0)
            {
                UpdateDownloadProgress();
                if (dl.Download > 0) goDown = true;
            }
            // Yields once per frame until the download finishes or reports an error.
            yield return 0;
        }
        // Success also needs the received length to equal the expected length; anything else goes
        // to the failure branch.
        if (dl.IsDone && dl.Err == null && dl.Position == dl.Leng)
        {     
            InstallApk(LocalApkFilePath);
        }
        else
        {
            Debug.Log(dl.Err);
            // A failure after partial progress restarts through the callback; a failure with no
            // progress shows the retry-or-quit tip.
            if (goDown)
            {
                goDown = false;
                if (downloadFunc != null)
                {
                    downloadFunc();
                }
            }
            else
            {
                ShowNetFailTip();
            }
            
        }
    }

    public static void InstallApk(string path)
    {
        ShowInfo(LanguageManager.GetWord("ApkUpdateManager_700"));
        // On platforms other than Android, only the label and this state change; nothing is
        // launched.
        UpdateProgress = UPDATE_PROGRESS_TYPE.INSTALLING;
        if (Application.platform == RuntimePlatform.Android)
        {			
            // Builds a VIEW intent on a file Uri with the APK MIME type and starts it from Unity's
            // current activity. The nested usings release each Java reference.
            using (AndroidJavaObject intent = new AndroidJavaObject("android.content.Intent", new object[] { "android.intent.action.VIEW" }))
            {
                using (AndroidJavaObject file = new AndroidJavaObject("java.io.File", new object[] { path }))
                {
                    using (AndroidJavaClass uri_class = new AndroidJavaClass("android.net.Uri"))
                    {
                        using (AndroidJavaObject uri_file = uri_class.CallStatic<AndroidJavaObject>("fromFile", new object[] { file }))
                        {
							
                            using (intent.Call<AndroidJavaObject>("setDataAndType", new object[] { uri_file, "application/vnd.android.package-archive" }))
                            {
                                //					/**通过Activity调起apk安装**/
                                using (AndroidJavaClass player_class = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                                {
                                    using (AndroidJavaObject currentActivity = player_class.GetStatic<AndroidJavaObject>("currentActivity"))
                                    {
                                        currentActivity.Call("startActivity", new object[] { intent });
                                        // The application quits right after starting the
                                        // installer.
                                        Application.Quit();
                                    }

                                }
                            }
                        }
                    }
                }
		
            }
        }
    }

    public static string GetChannelId()
    {
        // Calls the WGPlatform channel query through JNI only on Android with SDK type "000028";
        // otherwise it returns an empty string.
        if (Application.platform == RuntimePlatform.Android && Assets.Plugins.SDKManager.SDKType.GetValue() == "000028")
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.tencent.msdk.api.WGPlatform"))
            {
                //调用返回值为string的方法
                string channelId = jc.CallStatic<string>("WGGetChannelId");
                return channelId;    
            }    
        }
        else
        {
            return string.Empty;
        }
    }

    public static string GetRegisterChannelId()
    {
        // Same guard and fallback as GetChannelId, but asks for the register channel id.
        if (Application.platform == RuntimePlatform.Android && Assets.Plugins.SDKManager.SDKType.GetValue() == "000028")
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.tencent.msdk.api.WGPlatform"))
            {
                //调用返回值为string的方法
                string registerChannelId = jc.CallStatic<string>("WGGetRegisterChannelId");
                return registerChannelId;    
            }
        }
        else
        {
            return string.Empty;
        }   
    }
		
    private void Close(GameObject obj, bool isOk)
    {
        Application.Quit();
    }
}
