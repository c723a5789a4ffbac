/*
 * Pet skill controller: InitControler fills the pet's normal skill list when it is missing and
 * sets cooldowns from that list. IsSkillCdReady checks that a slot is learned and off cooldown.
 */
using System.Collections.Generic;
using Assets.Scripts.com.u3d.bases.display.controler;
using com.game.vo;
using com.u3d.bases.display;
using XLua;

[Hotfix(HotfixFlag.Stateless)]
public class PetSkillController : BaseSkillControler
{
   
	public PetSkillController( ActionDisplay display ) : base(display) { }
		
	public override void InitControler()
	{
		PetVo _vo = display.GetVo() as PetVo;
		if( null == _vo.normalSkillList )
		{
			_vo.SetSkill();
		}
		List<uint> normalSkillList = _vo.normalSkillList;
		InitCd(normalSkillList);
	}
	public void AddAroundSkillEffect() {}
    public void CheckPrivateSkill(){}

    /// <summary>
    /// An index out of range returns false before the list is read.
    /// </summary>
    public bool IsSkillCdReady( int skillType )
    {
        return skillType < learnedSkills.Count && learnedSkills[skillType] > 0 && IsCdReady((uint)skillType );
    }
}
