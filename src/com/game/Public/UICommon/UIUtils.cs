/*
 * Static helpers for NGUI screens: paging a set of item groups with a matching row of page dots,
 * cloning transforms, finding a child's index, formatting countdown labels, fading press
 * highlights and projecting scene positions into UI space. The rest map game values such as VIP
 * level, star count, item colour and rank to sprite names, colours or NGUI colour-tag templates
 * meant for string.Format. UpdateItemAndPoint grows both hierarchies with CloneObj and keeps each
 * dot row's starting x in a static dictionary, so repeated calls centre the row from the same
 * origin.
 */
using UnityEngine;
using com.u3d.bases.display;
using Assets.Scripts.com.game.utils;
using System;
using System.Collections.Generic;

namespace com.game.Public.UICommon
{
public class UIUtils
{
    public const string SmallBlueButtonBackground = "anniul";
    public const string SmallBlueButtonHighlight = "anniul1";

    public const string SmallYellowButtonBackground = "anniuh1";
    public const string SmallYellowButtonHighlight = "anniuh";

    public const string SmallGreenButtonBackground = "ann1";
    public const string SmallGreenButtonHighlight = "ann11";

    public const string SmallGrayButtonBackground = "anniuhui1";
    public const string SmallGrayButtonHighlight = "anniuhui2";

    public const string BigBlueButtonBackground = "";
    public const string BigBlueButtonHighlight = "";

    public const string BigYellowButtonBackground = "danh1";
    public const string BigYellowButtonHighlight = "danh";

    public const string BigGreenButtonBackground = "anniulv";
    public const string BigGrennButtonHighlight = "anniulv1";

    // Dot row x from the first update of each row, used as the centre for later updates.
    private static readonly Dictionary<Transform, float> fanyeBaseX = new Dictionary<Transform, float>();
    /// <summary>
    /// 动态更新页签数量
    /// </summary>
    public static void UpdateItemAndPoint(int itemNum, Transform itemGroups, Transform fanye, int itemNumPerGroup)
    {
        // Rounds up to whole pages: 7 items at 3 per group gives 2 + 1 = 3 groups. An
        // itemNumPerGroup of zero throws DivideByZeroException here.
        int groupNum = itemNum / itemNumPerGroup + (itemNum % itemNumPerGroup > 0 ? 1 : 0);
        int groupNumB = itemGroups.childCount;
        // Both hierarchies need a child named "1" as the template, and the existing children must
        // be named "1" to childCount, because new clones are named after the running count.
        Transform lastGroup = itemGroups.Find("1");
        Transform lastpoint = fanye.Find("1");
        // The page set only grows; groups and dots beyond groupNum are hidden below, never
        // destroyed.
        while (groupNumB < groupNum)
        {
            groupNumB++;
            // Clones copy group "1" with its Items children as they currently are, which is why
            // the next loop reactivates every item slot of each visible group.
            var g = CloneObj(lastGroup);
            g.name = groupNumB.ToString();
            var p = CloneObj(lastpoint);
            p.name = groupNumB.ToString();
        }
        for (int i = 1; i <= groupNumB; i++)
        {
            if (i <= groupNum)
            {
                itemGroups.Find(i.ToString()).gameObject.SetActive(true);
                fanye.Find(i.ToString()).gameObject.SetActive(true);
                // Item slots must be named "1" to itemNumPerGroup under an "Items" child of each
                // group.
                for (int j = 1; j <= itemNumPerGroup; j++)
                {
                    itemGroups.Find(i + "/Items/" + j).gameObject.SetActive(true);
                }
            }
            else
            {
                itemGroups.Find(i.ToString()).gameObject.SetActive(false);
                fanye.Find(i.ToString()).gameObject.SetActive(false);
            }
        }
        //最后一页
        Transform transform = itemGroups.Find(groupNum.ToString());
        // Counts the items on the last page, where a remainder of zero means a full page: 7 items
        // at 3 per group leaves 1, hiding slots 2 and 3 of group 3, while 6 items leaves 3 and
        // hides nothing. With itemNum 0 this is also a full page, so the loop never touches the
        // group looked up as "0".
        int lastItemNum = itemNum % itemNumPerGroup > 0 ? itemNum % itemNumPerGroup : itemNumPerGroup;
        for (int i = lastItemNum + 1; i <= itemNumPerGroup; i++)
        {
            transform.Find("Items/" + i).gameObject.SetActive(false);
        }
        //设置item排序
        itemGroups.GetComponent<UIGrid>().Reposition();
        itemGroups.GetComponent<UICenterOnChild>().CenterOn(itemGroups.Find("1"));
        // Shifts the dot row left by half the width of all but one cell so the row sits centred on
        // its original x; for example, 3 dots with cellWidth 20 move 20 to the left.
        float baseX;
        // Caching x on the first call keeps the shift below from piling up when the same row is
        // updated again with a new page count.
        if (!fanyeBaseX.TryGetValue(fanye, out baseX))
        {
            baseX = fanye.localPosition.x;
            fanyeBaseX[fanye] = baseX;
        }
        fanye.localPosition = new Vector3(baseX - (groupNum - 1) * fanye.GetComponent<UIGrid>().cellWidth / 2, fanye.localPosition.y, 0);
        fanye.GetComponent<UIGrid>().Reposition();
        // Selects the first dot to agree with the centring on group "1" above.
        fanye.Find("1").GetComponent<UIToggle>().value = true;
    }

    /// <summary>
    /// Assigning transform.parent keeps the copy's world pose, so the source's local position,
    /// rotation and scale are applied again afterwards. The copy ends up overlapping the original
    /// under the same parent, as its last sibling.
    /// </summary>
    public static GameObject CloneObj(Transform obj)
    {
        GameObject copy = UnityEngine.Object.Instantiate(obj.gameObject,obj.localPosition,obj.localRotation);
        copy.transform.parent = obj.parent;
        copy.transform.localPosition = obj.localPosition;
        copy.transform.localRotation = obj.localRotation;
        copy.transform.localScale = obj.localScale;

        return copy;
    }

    /// <summary>
    /// Returns the position of child among the direct children of go, or -1 when either argument is
    /// null or child is not a direct child.
    /// </summary>
    public static int GetChildIndex(GameObject go, GameObject child)
    {
        if (child == null || go == null)
        {
            return -1;
        }
        for (int i = 0; i < go.transform.childCount; i++)
        {
            if (go.transform.GetChild(i).Equals(child.transform))
            {
                return i;
            }
        }
        return -1;
    }
    /// <summary>
    /// 3725 seconds gives hours 1, then 125 left, minute 2 and second 5, shown as "01:02:05". Hours
    /// are not capped, so 100 hours prints three digits.
    /// </summary>
    public static void ShowTimeToHMS(int time, UILabel cd)
    {
        int hours = time / 3600;
        time = time - hours * 3600;
        int minute = time / 60;
        int second = time - minute * 60;
        cd.text = (hours < 10 ? "0" : string.Empty) + hours + ":" + (minute < 10 ? "0" : string.Empty) + minute + ":" + (second < 10 ? "0" : string.Empty) + second;
    }
    /// <summary>
    /// Minutes are not wrapped into hours: 3725 seconds shows as "62:05".
    /// </summary>
    public static void ShowTimeToMS(int time, UILabel cd)
    {
        int minute = time / 60;
        int second = time - minute * 60;
        cd.text =  (minute < 10 ? "0" : string.Empty) + minute + ":" + (second < 10 ? "0" : string.Empty) + second;
    }

    /// <summary>
    /// 按钮显示点击状态
    /// </summary>
    /// <param name="go"></param>
    /// <param name="isPress"></param>
    public static void TogglePress(GameObject go, bool isPress)
    {
        // Fades a child sprite named "highlight" to full alpha on press and back to zero on
        // release over 0.15 seconds. Buttons without that child are left as they are.
        UISprite sprite = NGUITools.FindInChild<UISprite>(go, "highlight");
        if (sprite != null)
        {
            TweenAlpha.Begin(sprite.gameObject, 0.15f, isPress ? 1 : 0);
        }
    }

    /// <summary>
    /// 场景里的坐标转换成ui上的坐标
    /// </summary>
    /// <returns></returns>
    public static Vector3 ChangeScenePosToUIPos(Transform sceneTarget)
    {
        // Uses the camera that renders the target's layer. Viewport coordinates run from 0 to 1,
        // so subtracting 0.5 and scaling by the screen size gives pixel offsets from the screen
        // centre: viewport x 0.75 on a 1280-wide screen becomes 320. The z value stays the
        // viewport depth.
        Camera camera = GameUtils.FindCameraForLayer(sceneTarget.gameObject.layer);
        Vector3 viewPoint = camera.WorldToViewportPoint(sceneTarget.position);
        Vector3 pos = new Vector3((viewPoint.x - 0.5f) * Screen.width, (viewPoint.y - 0.5f) * Screen.height, viewPoint.z);
        return pos;
    }

    /// <summary>
    /// Gray overrides the level. Otherwise levels fall into bands of up to 4, 8, 12, 16 and 17,
    /// each with its own colour tag; 0 and negative levels get the first band and anything above 17
    /// returns an empty string.
    /// </summary>
    public static string GetVipString(int vip, bool isGray = false)
    {
        if (isGray)
        {
            return string.Format("[7c7c7c]{0}[-]", "VIP" + vip);
        }
        if (vip <= 4)
        {
            return string.Format("[00cc2d]{0}[-]", "VIP" + vip);
        }
        if (vip <= 8)
        {
            return string.Format("[00aeee]{0}[-]", "VIP" + vip);
        }
        if (vip <= 12)
        {
            return string.Format("[d248fa]{0}[-]", "VIP" + vip);
        }
        if (vip <= 16)
        {
            return string.Format("[ff7e00]{0}[-]", "VIP" + vip);
        }
        if (vip <= 17)
        {
            return string.Format("[FED600]{0}[-]", "VIP" + vip);
        }
        return string.Empty;
    }

    /// <summary>
    /// Wraps text in NGUI's bold tags.
    /// </summary>
    public static string LableTextBold(string text)
    {
        return "[b]" + text + "[/b]";
    }

    /// <summary>
    /// Only 1 and 2 have localized names; any other value returns an empty string.
    /// </summary>
    public static string ElementName(int elem)
    {
        switch (elem)
        {
            case 1:
                return LanguageManager.GetWord("Common.AttPhy");
            case 2:
                return LanguageManager.GetWord("Common.AttMag");
            default:
                return string.Empty;
        }
    }
    /// <summary>
    /// Every id other than 1 gets the same icon as 2.
    /// </summary>
    public static string GetAttTypeImageName(int id)
    {
        switch (id)
        {
            case 1:
                return "chongwu_wg";
            case 2:
                return "chongwu_fg";
            default:
                return "chongwu_fg";
        }
    }
    /// <summary>
    /// The int is cast straight to ItemColorType. Values with no case, including undefined ones,
    /// fall back to the white frame, and two pairs of colour types share the purple and orange
    /// frames.
    /// </summary>
    public static string getItemFrameBorder(int color)
    {
        switch ((com.game.consts.ItemColorType)color)
        {
            case com.game.consts.ItemColorType.WHITE:
                return "frame_item_W";
            case com.game.consts.ItemColorType.GREEN:
                return "frame_item_G";
            case com.game.consts.ItemColorType.BLUE:
                return "frame_item_B";
            case com.game.consts.ItemColorType.PURPLE:
            case com.game.consts.ItemColorType.PURPLES:
                return "frame_item_P";
            case com.game.consts.ItemColorType.ORANGESS:
            case com.game.consts.ItemColorType.REDS:
                return "frame_item_O";
            case com.game.consts.ItemColorType.REDSS:
                return "frame_item_R";
            case com.game.consts.ItemColorType.GOLD:
                return "frame_item_Y";
            default:
                return "frame_item_W";
        }
    }

    /// <summary>
    /// Built from the border name, so each border sprite needs a matching "_1" background sprite.
    /// </summary>
    public static string getItemFrameBg(int color)
    {
        return getItemFrameBorder(color) + "_1";
    }

    /// <summary>
    /// Also derived from the border name, with an "_eff" suffix, and it follows the same fallbacks.
    /// </summary>
    public static string getItemFrameEffect(int color)
    {
        return getItemFrameBorder(color) + "_eff";
    }

    /// <summary>
    /// Star bands: 0 to 2 white, 3 to 5 green, 6 to 8 blue, 9 to 11 purple, 12 and above orange;
    /// negative stars count as white.
    /// </summary>
    public static Color polishAttrColor(int star)
    {
        if (star <= 2) return com.game.consts.ColorConst.WHITE_COLOR;
        if (star <= 5) return com.game.consts.ColorConst.GREEN_COLOR;
        if (star <= 8) return com.game.consts.ColorConst.BLUE_COLOR;
        if (star <= 11) return com.game.consts.ColorConst.PURPLE_COLOR;
        return com.game.consts.ColorConst.ORANGE_COLOR;
    }

    /// <summary>
    /// Uses the same star bands as polishAttrColor but returns colour-tag templates with a {0} slot
    /// for string.Format.
    /// </summary>
    public static string polishAttrColorFormat(int star)
    {
        if (star <= 2) return  "[FFFFFF]{0}[-]";
        if (star <= 5) return "[00cc2d]{0}[-]";
        if (star <= 8) return "[00aeee]{0}[-]";
        if (star <= 11) return "[d248fa]{0}[-]";
        return "[ff7e00]{0}[-]";
    }

    /// <summary>
    /// Since star is a byte, the first check matches only 0. After that come bands 1 to 3, 4 to 6,
    /// 7 to 9, and 10 and above.
    /// </summary>
    public static string wingAwakenColorFormat(byte star)
    {
        if (star <= 0) return "[FFFFFF]{0}[-]";
        if (star <= 3) return "[00cc2d]{0}[-]";
        if (star <=  6) return "[00aeee]{0}[-]";
        if (star <= 9) return "[d248fa]{0}[-]";
        return "[ff7e00]{0}[-]";
    }

    /// <summary>
    /// The lower boundary is exclusive and the upper one inclusive: 60 is already purple, 100 is
    /// still purple, and 100.5 is orange.
    /// </summary>
    public static string ziZhiColorFormat(float num)
    {
        if (num < 60) return "[00aeee]{0}[-]";
        if (num <= 100) return "[d248fa]{0}[-]";
        return "[ff7e00]{0}[-]";
    }

    /// <summary>
    /// Ranks 1 to 3 have icons; any other rank returns an empty string.
    /// </summary>
    public static string GetRankSpriteName( byte rank=1)
    {
        switch (rank)
        {
            case 1:
                return "icon_LVone";
            case 2:
                return "icon_LVtwo";
            case 3:
                return "icon_LVthree";
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// 获取vip文字图片名称 vip最大等级为10
    /// </summary>
    /// <param name="vip">vip等级</param>
    /// <returns></returns>
    public static string GetVipSpriteName(byte vip, UILabel lab = null)
    {
        // Levels share a sprite in groups of three: 1 to 3 use "Vip_ch_1", 4 to 6 use "Vip_ch_4"
        // and 7 to 9 use "Vip_ch_7". Only these bands restyle the optional label's gradient and
        // outline.
        if (vip >= 1 && vip <= 3)
        {
            if (lab != null)
            {
                lab.gradientTop = com.game.consts.ColorConst.VIP1_COLOR1;
                lab.gradientBottom = com.game.consts.ColorConst.VIP1_COLOR2;
                lab.effectColor = com.game.consts.ColorConst.VIP1_COLOR3;
            }
            return "Vip_ch_" + 1;
        }

        if (vip >= 4 && vip <= 6)
        {
            if (lab != null)
            {
                lab.gradientTop = com.game.consts.ColorConst.VIP3_COLOR1;
                lab.gradientBottom = com.game.consts.ColorConst.VIP3_COLOR2;
                lab.effectColor = com.game.consts.ColorConst.VIP3_COLOR3; 
            }
            return "Vip_ch_" + (1 + 3);
        }

        if (vip >= 7 && vip <= 9)
        {
            if (lab != null)
            {
                lab.gradientTop = com.game.consts.ColorConst.VIP6_COLOR1;
                lab.gradientBottom = com.game.consts.ColorConst.VIP6_COLOR2;
                lab.effectColor = com.game.consts.ColorConst.VIP6_COLOR3; 
            }
            return "Vip_ch_" + (1 + 6);
        }
        // Level 10 and above gives "Vip_ch_10" and leaves any label's colours as they were. Level
        // 0 falls through to null.
        if (vip >= 10)
        {
            return "Vip_ch_" + (1 + 9);
        }
        return null;
    }

    /// <summary>
    /// Never passes a label, so only the sprite changes. Level 0 clears the sprite name instead of
    /// taking the null that GetVipSpriteName returns for it.
    /// </summary>
    public static void SetVipSprite(UISprite sprite, byte vipLevel)
    {
        if (sprite == null)
        {
            return;
        }
        if (vipLevel > 0)
        {
            sprite.spriteName = UIUtils.GetVipSpriteName(vipLevel);
        }
        else
        {
            sprite.spriteName = string.Empty;
        }
    }
 }
}
