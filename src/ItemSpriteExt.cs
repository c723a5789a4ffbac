/*
 * Extension methods on NGUI UISprite that choose an atlas and a sprite name for different kinds of
 * icon: player heads, items, equipment, common styles, quality effects, skills, titles, frame
 * borders and price currencies. Most of them resolve an atlas through AtlasManager, assign it only
 * when it differs from the current one, and then set spriteName to the icon id. When the atlas
 * lookup returns null, these methods leave the sprite unchanged. The numeric overloads convert the
 * id to a string and call the string version. Head icons go through SetItemIcon once RoleMode has
 * produced a sprite name.
 */
using Com.Game.Module.Role;
using Com.Game.Module.Manager;
using com.game.Public.UICommon;
using com.game.module.test;
using com.game.vo;
using UnityEngine;

[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public static class ItemSpriteExt
{
    /// 为头像加载图标
    public static void SetHeadIcon(this UISprite sp, string customIcon, byte job = 0, byte sex = 0, byte trunLv = 0, bool isCircle = true)
    {
        // A non-empty customIcon takes priority, and job, sex and trunLv are then ignored.
        if (!string.IsNullOrEmpty(customIcon))
        {
            uint printId = 0;
            // For a numeric custom icon, the second argument to GetPlayerHeadSpriteName comes from
            // the head table rather than from isCircle. An entry with spec == 1 passes true, and a
            // missing entry or any other spec passes false. A non-numeric icon passes isCircle
            // through.
            bool flag = uint.TryParse(customIcon, out printId);
            if (flag)
            {
                // Searches the whole SysHeadVo list for the first entry whose print equals the
                // parsed id, and yields null when there is none.
                com.game.data.SysHeadVo vo = com.game.manager.BaseDataMgr.instance.GetDataListByType<com.game.data.SysHeadVo>().Find(o => o.print == printId);
                if (vo != null && vo.spec == 1)
                {
                    sp.SetItemIcon(Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName(customIcon, true));
                }
                else
                {
                    sp.SetItemIcon(Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName(customIcon, false));
                }
            }
            else
            {
                sp.SetItemIcon(Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName(customIcon, isCircle));
            }
        }
        else
        {
            // With no custom icon, the head is built from job, sex and trunLv, each of which
            // defaults to 0.
            sp.SetItemIcon(Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName(job, sex, trunLv, isCircle));
        }
    }

    /// 为Sprite设置图片
    public static void SetItemIcon(this UISprite sp, long iconId)
    {
        // For example, iconId 10101 becomes the sprite name "10101".
        sp.SetItemIcon(iconId.ToString());
    }

    /// 为Sprite设置装备图标
    public static void SetEquiptIcon(this UISprite sp, long iconId)
    {
        sp.SetEquiptIcon(iconId.ToString());
    }

    /// <summary>
    /// 为Sprite设置图片
    /// </summary>
    public static void SetItemIcon(this UISprite sp, string iconId)
    {
        // The atlas is derived from the icon id, so items in different atlases can share this one
        // method.
        string atlasName = Singleton<ItemManager>.Instance.GetAtlasFromeIconId(iconId,true);
        UIAtlas atlas = Singleton<AtlasManager>.Instance.GetAtlas(atlasName);
        if (atlas != null)
        {
            if (sp.atlas != atlas)sp.atlas = atlas;
            sp.spriteName = iconId;
        }
    }
    //装备图标
    public static void SetEquiptIcon(this UISprite sp, string iconId)
    {
        // First tries "CommonIcon1". It falls back to "CommonIcon" when that atlas is missing or
        // has no sprite named iconId, so an id found only in CommonIcon still resolves.
        string atlasName = "CommonIcon1";
        UIAtlas atlas = Singleton<AtlasManager>.Instance.GetAtlas(atlasName);
        if (atlas == null || atlas.GetSprite(iconId.ToString()) == null)
        {
            atlasName = "CommonIcon";
            atlas = Singleton<AtlasManager>.Instance.GetAtlas(atlasName);
        }
        // The fallback atlas can also be null, in which case the sprite keeps its previous atlas
        // and name.
        if (atlas != null)
        {
            if (sp.atlas != atlas)
                sp.atlas = atlas;
            sp.spriteName = iconId;
        }
    }
    // 样式 用的图集
    public static void SetCommon(this UISprite sp, string iconId)
    {
        // AtlasManager picks the common-style atlas from the icon id itself.
        UIAtlas atlas = Singleton<AtlasManager>.Instance.GetCommonAtlas(iconId);
        if (atlas != null)
        {
            if (sp.atlas != atlas)sp.atlas = atlas;
            sp.spriteName = iconId;
        }
    }
    /// <summary>
    /// 为道具sprite添加品级光效
    /// </summary>
    public static void SetItemColorEffect(this UISprite sp,string name)
    {
        // Here name is the atlas name, and spriteName is not set. The sprite is fixed at 114×114
        // and gets a looping UISpriteAnimation at 20 fps, which is added if missing or reused if
        // present. With markPerfect off, the animation does not resize the sprite on each frame.
        UIAtlas atlas = Singleton<AtlasManager>.Instance.GetAtlas(name);
        if (atlas != null)
        {
            if (sp.atlas != atlas)sp.atlas = atlas;
            sp.width = 114;
            sp.height = 114;
            UISpriteAnimation sa = NGUITools.AddMissingComponent<UISpriteAnimation>(sp.gameObject);
            sa.enabled = true;
            sa.loop = true;
            sa.framesPerSecond = 20;
            sa.markPerfect = false;
        }
    }

    /// <summary>
    /// 设置技能图片
    /// </summary>
    public static void SetSkillIcon(this UISprite sp, long iconId)
    {
        sp.SetSkillIcon(iconId.ToString());
    }

    /// <summary>
    /// 设置技能图片
    /// </summary>
    public static void SetSkillIcon(this UISprite sp, string iconId)
    {
        // Always uses the fixed "SkillIcon" atlas, with no null check before it is assigned.
        UIAtlas atlas = Singleton<AtlasManager>.Instance.GetAtlas("SkillIcon");
        if (sp.atlas != atlas)sp.atlas = atlas;
        sp.spriteName = iconId.ToString();
    }

    /// <summary>
    /// 设置称号图片
    /// </summary>
    public static void SetTitleIcon(this UISprite sp, long iconId)
    {
        sp.SetTitleIcon(iconId.ToString());
    }

    /// <summary>
    /// 设置称号图片
    /// </summary>
    public static void SetTitleIcon(this UISprite sp, string iconId)
    {
        UIAtlas atlas = Singleton<AtlasManager>.Instance.GetAtlas("TitleIcon");
        if (sp.atlas != atlas)sp.atlas = atlas;
        sp.spriteName = iconId;
        // Resizes the sprite to its native pixel size, so each title keeps its own dimensions.
        sp.MakePixelPerfect();
    }


    /// <summary>
    /// 设置背景
    /// </summary>
    public static void SetBg(this UISprite sp, int color)
    {
        // The color value is mapped to a frame sprite name by UIUtils, and the current atlas is
        // kept.
        sp.spriteName = UIUtils.getItemFrameBorder(color);
    }

    /// <summary>
    /// A type of 1 selects "icon_ls_1" and 2 clears the sprite name so nothing is shown. Any other
    /// value, including 0, selects "icon_bz_1".
    /// </summary>
    public static void SetPrice(this UISprite sp, int type)
    {
        if (type == 1)
        {
            sp.spriteName = "icon_ls_1";
        }
        else if (type == 2)
        {
            sp.spriteName = string.Empty;
        }
        else
        {
            sp.spriteName = "icon_bz_1";
        }
    }
}
