/*
 * A button that shows a monster head icon on top of a background frame. Init finds or creates the
 * "background" and "icon" child objects, sets their atlases, depths and default sizes, and can add
 * a click box. setMonster then fills the icon from the monster table, can register a tooltip, and
 * resizes both sprites depending on whether the monster is a boss. setMonster uses bgSprite and
 * SpriteIcon, and only Init assigns them, so Init has to be called first.
 */
using Com.Game.Module.Tips;
using com.game.module.test;
using UnityEngine;
using RoleType = global::RoleType;
using com.game.manager;
using Com.Game.Module.Manager;
using com.game.data;
using com.game.public_enum;

/// <summary>
/// 怪物的容器
/// </summary>
[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class MonsterContainer : Button
{
    public SysMonsterVo monsterVo;
	
	
    public UISprite SpriteIcon { get; private set; }

	private UISprite bgSprite;

    private bool isInit = false;
    public MonsterContainer Init(bool AddBox = true)
    {
        if (!isInit)
        {
            // An existing child named "background" is reused. Otherwise one is created, and in
            // both cases its local position and scale are reset.
            GameObject bgObj = this.FindChild("background");
            if (bgObj == null)
            {
                bgObj = new GameObject("background");
                bgObj.transform.parent = this.gameObject.transform;
            }

            bgObj.transform.localPosition = Vector3.zero;
            bgObj.transform.localScale = Vector3.one;
            bgSprite = NGUITools.AddMissingComponent<UISprite>(bgObj);
            bgSprite.atlas = Singleton<AtlasManager>.Instance.GetAtlas("common");
            bgSprite.spriteName = "frame_item4";
            // The depth of 88 sits just below the icon's 89, so the icon is drawn over the frame.
            bgSprite.depth = 88;
            bgSprite.SetDimensions(88, 88);

            GameObject iconObj = this.FindChild("icon");
            if (iconObj == null)
            {
                iconObj = new GameObject("icon");
                iconObj.transform.parent = this.gameObject.transform;
            }

            iconObj.transform.localPosition = Vector3.zero;
            iconObj.transform.localScale = Vector3.one;
            SpriteIcon = NGUITools.AddMissingComponent<UISprite>(iconObj);
            SpriteIcon.depth = 89;
            SpriteIcon.SetDimensions(68, 68);
			
			if(AddBox){
				BoxCollider box = this.gameObject.AddComponent<BoxCollider>();
				// The box takes the icon's size at this point, which is 68×68, and setMonster does
				// not resize it later.
				box.size = SpriteIcon.localSize;
			}
            

            // Head sprites set later in setMonster are looked up in this atlas.
            SpriteIcon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("MonsterHeadAtlas");
        }
        return this;
    }

    /// <summary>
    /// 设置 怪物信息
    /// </summary>
    public void setMonster(uint monsterId, ViewLayer layerType = ViewLayer.TopUILabyer, bool bigDiemension = false, bool showTips = true)
    {
        // The monster's numeric icon field becomes the sprite name, for example icon 3001 becomes
        // "3001".
        SpriteIcon.spriteName = BaseDataMgr.instance.getSysMonsterVo(monsterId).icon.ToString();
        if (showTips)
        {
            // The tooltip is bound to this button through TipsManager, using the requested view
            // layer.
            Singleton<TipsManager>.Instance.openTipsByMonsterId(monsterId, this, PopupRule.A_AutoRule, layerType);
        }
		SysMonsterVo vo = BaseDataMgr.instance.getSysMonsterVo(monsterId);
		// A boss, or a call that passes bigDiemension, gets an 88 frame with a 77 icon. Every
		// other monster gets a 68 frame with a 48 icon.
		if(bigDiemension || vo.quality == (int)EnumMonsterQuality.BOSS){
			bgSprite.SetDimensions(88, 88);
			SpriteIcon.SetDimensions(77, 77);
		} else{
			bgSprite.SetDimensions(68, 68);
			SpriteIcon.SetDimensions(48, 48);
		}
    }
}
