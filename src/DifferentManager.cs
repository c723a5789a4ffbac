/*
 * Holds the behaviour that differs between game editions and SDK builds. Each method checks the
 * GameConst version flags and returns the value for the matching edition. Callers reach it through
 * the static instance. The only state it keeps is the last share type, written after a share
 * request has been sent. Sharing reads the player's level, the SDK type and localized text, then
 * hands a title, an image string and message text to the SDK manager in one call.
 */
using com.game;
using com.game.utils;
using com.game.consts;
using com.game.vo;
using com.game.manager;
using System;
using UnityEngine;
using Assets.Plugins;
using SDKManager = Assets.Plugins.SDKManager;

/// <summary>
/// Marks the class for xLua hotfix patching in stateless mode.
/// </summary>
[XLua.HotfixAttribute(XLua.HotfixFlag.Stateless)]
public class DifferentManager
{    
    /// <summary>
    /// Created eagerly when the class is first used.
    /// </summary>
    public static DifferentManager instance = new DifferentManager();

    /// <summary>
    /// Holds the type of the last share actually sent; every early return in FacebookShare leaves
    /// it unchanged.
    /// </summary>
    FacebookShareType currType = FacebookShareType.LEVEL_UP;
    /// <summary>
    /// 购买体力的数值
    /// </summary>
    /// <returns></returns>
    public string GetBuyTiLiVal()
    {
        // Every edition gets the same value, returned as text rather than as a number.
        string num = "40";
        return num;
    }
    
    /// <summary>
    /// 不同的分享
    /// </summary>
    /// <param name="type"></param>
    public void FacebookShare(FacebookShareType type)
    {
        // Players below level 20 never share; a level 19 player returns here before any version
        // check.
        if (MeVo.instance.Level < 20)
            return;

        string title = string.Empty;
        string imageUrl = string.Empty;
        string link = string.Empty;
        // Each branch fills title, image and message. An edition that matches neither branch
        // returns without calling the SDK.
        if (GameConst.IsFantiVer())
        {
            title = LanguageManager.GetWord("DifferentManager_800");
            imageUrl = @"https://fbcdn-photos-f-a.akamaihd.net/hphotos-ak-xap1/t39.2081-0/p128x128/11057204_1571313436461935_656297006_n.png";
            if (type == FacebookShareType.LEVEL_UP)
            {
                link = LanguageManager.GetWord("DifferentManager_900");
            }
            else
            {
                link = LanguageManager.GetWord("DifferentManager_1000");
            }

            // Only this branch registers the share callback; the English branch leaves whatever
            // callback was set before.
            CPFCShareSdk.ShareCallback = FacebookShareCallBack;
            
        }
        else if (GameConst.IsEnglishVer())
        {
            // The image string starts as a page address. Each recognised SDK then appends "|" plus
            // its own image address, so the SDK receives two addresses joined by a pipe.
            imageUrl = "https://www.facebook.com/cm.elbelia";
            // These four English SDK builds share one title and image; each later branch covers a
            // single SDK type.
            if (
                SDKManager.SDKType.GetValue() == GameConst.SDK_OFFICIAL_ENGLISH_AD ||
                SDKManager.SDKType.GetValue() == GameConst.SDK_WELMERIA_ENG ||
                SDKManager.SDKType.GetValue() == GameConst.SDK_TCL_ENG ||
                SDKManager.SDKType.GetValue() == GameConst.SDK_APUS_ENG
                )
            {
                title = "Create Myth";
                imageUrl += @"|http://cmen.elbelia.example/uploads/allimg/150730/1_1354181671.png";
            }
            else if (SDKManager.SDKType.GetValue() == GameConst.SDK_OFFICIAL_ENGLISH2)
            {
                title = "Original Myth";
                imageUrl += @"|http://cmen.elbelia.example/uploads/allimg/150730/1_1354186642.png";
            }
            else if (SDKManager.SDKType.GetValue() == GameConst.SDK_OFFICIAL_ENGLISH)
            {
                title = "Scuffle Myth";
                imageUrl += @"|http://cmen.elbelia.example/uploads/allimg/150730/1_1354189333.png";
            }
            else if (SDKManager.SDKType.GetValue() == GameConst.SDK_OFFICIAL_ENGLISH3)
            {
                title = "Sky Blade";
                imageUrl += @"|http://cmen.elbelia.example/uploads/allimg/150907/2_1517227791.png";
            }
            else
                return;

            // In this branch the link variable carries the share message text itself, not a
            // language key lookup.
            if (type == FacebookShareType.LEVEL_UP)
            {
                link = "Level up again, wow! My combat power is outrageous, seems play low is impossible! Come and play with me right now.";
            }
            else
            {
                link = "Fantastic! Another talisman, Lady luck is with me, come and try our luck together!";
            }
        }
        else
            return;
        // Reached only after one of the recognised branches has filled all three strings.
        com.game.Main.MySDKManager.FacebookShare(title, imageUrl, link);

        this.currType = type;
    }

    public void FacebookShareCallBack()
    {
    }

    #region 翅膀
    /// <summary>
    /// 翅膀获取 及 进度修改
    /// </summary>
    /// <returns></returns>
    public int WingGetLevel()
    {
        // The IsFantiVer edition gets 2, every other edition gets 5.
        if (GameConst.IsFantiVer())
        {
            return 2;
        }

        return 5;
    }
    #endregion

    #region 混沌秘境
    /// <summary>
    /// 是否显示混沌秘境界面
    /// </summary>
    /// <returns></returns>
    public bool ShowHunxiaView()
    {
        if (GameConst.IsFantiVer())
        {
            return true;
        }

        // Other editions show the view only from VIP 4 upward, so a VIP 3 player gets false.
        return MeVo.instance.vip >= 4;
    }
    #endregion

    #region 18礼包随机
    public int GiftLuckyRouletteRandomTime()
    {
        if (GameConst.IsFantiVer())
        {
            return 10 * 60; // 十分钟
        }

        // The integer overload of Range excludes its upper bound, so this yields 5 to 14, far less
        // than the 600 returned above.
        return UnityEngine.Random.Range(5, 15);
    }
    #endregion

    #region 队伍副本双倍产出替换
    /// <summary>
    /// 队伍副本双倍产出替换
    /// </summary>
    /// <returns></returns>
    public string GetTeamCopyDoubleText()
    {
        // Both branches resolve the same language key, so the text does not vary by edition;
        // GetTeamCopyDoubleText2 behaves the same.
        if (GameConst.IsFantiVer())
        {
            return LanguageManager.GetWord("DifferentManager_700");
        }

        return LanguageManager.GetWord("DifferentManager_700");
    }

    public string GetTeamCopyDoubleText2()
    {
        if (GameConst.IsFantiVer())
        {
            return LanguageManager.GetWord("DifferentManager_700");
        }

        return LanguageManager.GetWord("DifferentManager_700");
    }
    #endregion

    #region 随机名称
    /// <summary>
    /// Each inner array is one name pattern, a sequence of part codes. A new jagged array is built
    /// on every call, so a caller may change it without affecting later calls.
    /// </summary>
    public string[][] GetRandomRoleNameLayout()
    {
        // English names use four patterns of one to three parts, drawn only from the "s" and "t"
        // codes.
        if (GameConst.IsEnglishVer())
        {
            return new string[][]
            {
                new string[] { "s" },
                new string[] { "t", "s" },
                new string[] { "s", "t" },
                new string[] { "t", "s", "t" }
            };
        }

        // Every other edition picks from nine patterns of three or four parts, which also use "d"
        // and "x".
        return new string[][]
        {
            new string[]{"s","t","d"},
            new string[]{"t","s","s","d"},
            new string[]{"s","s","t","d"},
            new string[]{"t","s","d","t"},
            new string[]{"d","t","s"},
            new string[]{"d","s","s"},
            new string[]{"x","s","t"},
            new string[]{"x","t","d"},
            new string[]{"x","s","t","s"}
        };
    }
    #endregion

}
