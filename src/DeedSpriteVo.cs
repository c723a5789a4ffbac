/*
 * Display data for a deed sprite. SetSoulId stores the id as DeedId, looks up the wardrobe row and
 * its goods item, and fills the name, model id and monster model bundle path from them.
 */
using com.game.data;
using com.game.module.test;
using com.u3d.bases.display.vo;
using Assets.Scripts.com.u3d.bases.display.vo;
using com.game.manager;
[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class DeedSpriteVo:SoulVo
{
    public ulong DeedId { get; set; }
    public DeedSpriteVo()
    {

    }

	public override void SetSoulId(ulong id)
	{
		this.DeedId = id;
		
		SysWardrobe wardrobe = BaseDataMgr.instance.GetDataById<SysWardrobe>((uint)id);
		SysItemVo vo = BaseDataMgr.instance.getGoodsVo(wardrobe.goods);
		
        this.Name = vo.name;
        this.ModelID = wardrobe.model.ToString();
        this.ClothUrl = "Model/Monster/" + this.ModelID + "/Model/" + this.ModelID + ".assetbundle";        
    }
}
