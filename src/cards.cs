/*
 * Holds small value types for character actions and appearance. Two cache structs record a pending
 * action and a warning action. HeadVo resolves the model and skin numbers for a role's head and
 * hair, plus its hat, glasses and scarf pieces, and builds the asset bundle paths from them. Head
 * and hair take the first available source in a fixed order, falling back to per-job-and-sex
 * defaults from role base config. Each skin setter relies on its model setter having run first.
 */
using com.game.data;
using com.game.manager;
using com.game.module.test;

internal struct CacheAction
{
    public string action;
    public bool force;
    public bool isStop;
    public float time;

    /// <summary>
    /// Resets only action and isStop; force and time keep their values.
    /// </summary>
    public void Clear()
    {
        this.action = null;
        this.isStop = false;
    }
}

internal struct WarnAction
{
    public string action;
    public float normalWarnTime;

    public void Clear()
    {
        this.action = null;
        this.normalWarnTime = 0f;
    }
}

/// <summary>
/// Each setter rewrites its related URL fields, so the paths always match the model and skin
/// numbers it just chose.
/// </summary>
public struct HeadVo
{
	/// <summary>
	/// A wardrobe hair value of 99 marks an entry that hides hair; the methods below compare
	/// against the literal 99.
	/// </summary>
	public const int HIDE_VALUE = 99;
	public uint pieceId;
	public string pieceModUrl;
	public uint glassId;
	public string glassModUrl;
	public uint hatId;
	public string hatModUrl;
	public uint headId;
	public bool hideHairAndHat; //隐藏头发和帽子
	public uint headModel { get; private set; }
	public uint headSkin { get; private set; }
	public string modUrl;
	public string textureUrl;
	public uint hairId { get; private set; }
	public uint hairModel { get; private set; }
	public uint hairSkin { get; private set; }
	public string hairModUrl;
	public string hairTextureUrl;

	private void SetHairStyle(uint val, byte job, byte sex)
	{
		hairModel = val;
		if (hairModel == 0)
		{
			// Role base config is keyed by job * 10 + sex, so job 2 and sex 1 read entry 21; the
			// first listed hairstyle is the default.
			SysRoleBaseInfoVo suv = BaseDataMgr.instance.GetDataById<SysRoleBaseInfoVo>(job * 10u + sex);
			hairModel = suv.Hairstyle[0];
		}
	}

	private void SetHairSkin(uint val, byte job, byte sex)
	{
		hairSkin = val;
		if (hairSkin == 0)
		{
			SysRoleBaseInfoVo suv = BaseDataMgr.instance.GetDataById<SysRoleBaseInfoVo>(job * 10u + sex);
			// The default skin is model * 100 plus the first hair colour, so model 5 with colour 3
			// gives 503. This is why hairModel must already be set.
			hairSkin = hairModel*100 + suv.Haircolor[0];
		}
	}

	/// <summary>
	/// 设置发型
	/// </summary>
	/// <param name="hairModel"></param>
	/// <param name="hairskin"></param>
	/// <param name="job"></param>
	/// <param name="sex"></param>
	public void SetHair(uint hairModel, uint hairskin, byte job, byte sex)
	{
		SetHairStyle(hairModel, job, sex);
		SetHairSkin(hairskin, job, sex);
        // Looks up the closet entry matching this model and skin to recover hairId, leaving 0 when
        // none matches.
        SysWardrobe sw = Singleton<Com.Game.Module.Closet.ClosetMode>.Instance.GetWardrobe(this.hairModel, this.hairSkin, Com.Game.Module.Closet.ClosetPartType.hair);
        if (sw == null)
        {
            this.hairId = 0;
        }
        else
        {
            this.hairId = sw.id;
        }
        // With model 5 and skin 503, the paths become Model/Role/Hair/5/Model/5.assetbundle and
        // Model/Role/Hair/5/FBX/Materials/503.assetbundle.
        hairModUrl = "Model/Role/Hair/" + this.hairModel + "/Model/" + this.hairModel + ".assetbundle";
        hairTextureUrl = "Model/Role/Hair/" + this.hairModel + "/FBX/Materials/" + this.hairSkin + ".assetbundle";
	}

	/// <summary>
	/// 发型ID
	/// </summary>
	/// <param name="hairId"></param>
	/// <param name="job"></param>
	/// <param name="sex"></param>
	/// <param name="fashionId">时装ID</param>
	public void SetHairId(uint hairId, byte job, byte sex,uint fashionId)
	{
		this.hairId = hairId;
        bool usedFashion = false;
        // A fashion outfit overrides the hair only when its hair column is nonzero and not 99.
        if (fashionId != 0)
        {
            SysWardrobe sysWd = BaseDataMgr.instance.GetDataById<SysWardrobe>(fashionId);
            if (sysWd != null && sysWd.hair != 0 && sysWd.hair!=99)
            {
                hairModel = sysWd.hair;
                hairSkin = sysWd.hair_print;
                usedFashion = true;
            }
        }
		if (!usedFashion)
		{
			// A nonzero hairId with no wardrobe entry leaves hairModel and hairSkin at their
			// previous values; only hairId 0 falls back to role defaults.
			if (hairId!=0)
			{
				SysWardrobe sw = BaseDataMgr.instance.GetDataById<SysWardrobe>(hairId);
				if (sw != null)
				{
					hairModel = sw.model;
					hairSkin = sw.print;
				}
			}
			else
			{
			SetHairStyle(0, job, sex);
			SetHairSkin(0, job, sex);
			}
		}
		hairModUrl = "Model/Role/Hair/" + hairModel + "/Model/" + hairModel + ".assetbundle";
		hairTextureUrl = "Model/Role/Hair/" + hairModel + "/FBX/Materials/" + hairSkin + ".assetbundle";
	}

	/// <summary>
	/// 设置头形
	/// </summary>
	/// <param name="val"></param>
	/// <param name="job"></param>
	/// <param name="sex"></param>
	private void SetHeadStyle(uint val, byte job, byte sex)
	{
		headModel = val;
		if (headModel == 0)
		{
			SysRoleBaseInfoVo suv = BaseDataMgr.instance.GetDataById<SysRoleBaseInfoVo>(job * 10u + sex);
			headModel = (uint) suv.head;
		}
	}

	private void SetHeadSkin(uint val, byte job, byte sex)
	{
		headSkin = val;
		if (headSkin == 0)
		{
			SysRoleBaseInfoVo suv = BaseDataMgr.instance.GetDataById<SysRoleBaseInfoVo>(job * 10u + sex);
			// Uses the same model * 100 scheme as hair, with the first face value.
			headSkin = headModel * 100 + suv.Face[0];
		}
	}

	/// <summary>
	/// 设置头形
	/// </summary>
	/// <param name="headModel"></param>
	/// <param name="headSkin"></param>
	/// <param name="job"></param>
	/// <param name="sex"></param>
	public void SetHead(uint headModel, uint headSkin, byte job, byte sex)
	{
		SetHeadStyle(headModel, job, sex);
		SetHeadSkin(headSkin, job, sex);
        // Recovers headId from the closet entry for this model and skin, or 0 when none matches.
        SysWardrobe sw = Singleton<Com.Game.Module.Closet.ClosetMode>.Instance.GetWardrobe(this.headModel, this.headSkin, Com.Game.Module.Closet.ClosetPartType.head);
        if (sw == null)
        {
            this.headId = 0;
        }
        else
        {
            this.headId = sw.id;
        }
		modUrl = "Model/Role/Head/" + this.headModel + "/Model/" + this.headModel + ".assetbundle";
		textureUrl = "Model/Role/Head/" + this.headModel + "/FBX/Materials/" + this.headSkin + ".assetbundle";
	}

	/// <summary>
	/// 头形ID
	/// </summary>
	/// <param name="headId"></param>
	/// <param name="job"></param>
	/// <param name="sex"></param>
	/// <param name="fashionId">时装</param>
	public void SetHeadId(uint headId, byte job, byte sex,uint fashionId)
	{
		// Cleared first, so a flag from an earlier call does not survive when the new head or
		// outfit hides nothing.
		hideHairAndHat = false;
		bool usedFashion = false;
		// Priority runs from the head wardrobe entry, to the fashion outfit's head model, to role
		// defaults.
		if (headId !=0)
		{
			SysWardrobe so = BaseDataMgr.instance.GetDataById<SysWardrobe>(headId);
			if (so != null)
			{
				headModel = so.model;
				headSkin = so.print;
				usedFashion = true;
				if (so.hair==99)
				{
					hideHairAndHat = true;
				}
			}
		}
        if (!usedFashion && fashionId != 0)
        {
            SysWardrobe sysWd = BaseDataMgr.instance.GetDataById<SysWardrobe>(fashionId);
            if (sysWd != null && sysWd.head_model != 0)
            {
                headModel = sysWd.head_model;
                headSkin = sysWd.head_print;
                usedFashion = true;
                if (sysWd.hair == 99)
                {
                    hideHairAndHat = true;
                }
            }
        }
        if (!usedFashion)
        {
            SetHeadStyle(0, job, sex);
            SetHeadSkin(0, job, sex);
        }
		modUrl = "Model/Role/Head/" + headModel + "/Model/" + headModel + ".assetbundle";
		textureUrl = "Model/Role/Head/" + headModel + "/FBX/Materials/" + headSkin + ".assetbundle";
	}

	/// <summary>
	/// 设置编织围巾
	/// </summary>
	/// <param name="id"></param>
	public void SetPieceId(uint id)
	{
		pieceId = id;
		// Cleared first, so an id of 0, or one with no wardrobe entry, leaves no URL from a
		// previous piece.
		pieceModUrl = null;
		if (id != 0)
		{
			SysWardrobe so = BaseDataMgr.instance.GetDataById<SysWardrobe>(id);
			if (so != null)
			{
				// Scarf pieces load from the Hat model folder, as glasses and hats do.
				pieceModUrl = "Model/Role/Hat/" + so.model + "/Model/" + so.model + ".assetbundle";
			
			}
		}
	}

	/// <summary>
	/// 设置眼镜
	/// </summary>
	/// <param name="id"></param>
	public void SetGlassId(uint id, ref bool special)
	{
		glassId = id;
		glassModUrl = null;
		if (id != 0)
		{
			SysWardrobe so = BaseDataMgr.instance.GetDataById<SysWardrobe>(id);
			if (so != null)
			{
				// An entry with a non-empty other list is marked special and gets no model URL.
				// special is only ever set to true here, so otherwise the caller's starting value
				// stands.
				if (so.other != null && so.other.Length > 0)
					special = true;
				else
					glassModUrl = "Model/Role/Hat/" + so.model + "/Model/" + so.model + ".assetbundle";
			}
		}
	}

	/// <summary>
	/// 设置帽子
	/// </summary>
	/// <param name="id"></param>
	public void SetHatId(uint id)
	{
		hatId = id;
		// Cleared first, so id 0 or an unknown id leaves no hat URL.
		hatModUrl = null;
		if (id != 0)
		{
			SysWardrobe so = BaseDataMgr.instance.GetDataById<SysWardrobe>(id);
			if (so != null)
			{
				hatModUrl = "Model/Role/Hat/" + so.model + "/Model/" + so.model + ".assetbundle";
			}
		}
	}
}
