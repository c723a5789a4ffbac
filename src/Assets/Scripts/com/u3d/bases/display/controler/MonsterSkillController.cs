/*
 * Gives monsters their skill list, damage checks and summoning. InitControler builds the skill id
 * list from the runtime record or the monster table and hands it to cooldown set-up. CheckDmage
 * resolves a skill hit against the enemy list, and ShowSkillEffect reads a skill's summon array
 * and places the summoned monsters ahead of the caster. FindNearestEnemyPosInLine picks the
 * closest living enemy on the caster's row.
 */
using System.Collections.Generic;
using com.u3d.bases.display;
using com.game.manager;
using com.u3d.bases.controller;
using com.game.module.fight.arpg;


using com.game;
using com.game.consts;
using com.game.data;
using Assets.Scripts.com.game.consts;

using Assets.Scripts.com.game.utils;
using com.u3d.bases.display.character;
using com.game.utils;
using com.game.module.test;
using System.Linq;
using com.game.module.map;
using com.game.vo;
using Com.Game.Module.Buff;
using UnityEngine;

namespace Assets.Scripts.com.u3d.bases.display.controler
{

  public class MonsterSkillController : BaseSkillControler
  {
    /// <summary>
    /// Counter shared by every monster skill controller and used to vary summoned monster ids; only
    /// its value mod 64 is used.
    /// </summary>
    private static uint monsterCreatedNo = 0;
    public MonsterSkillController(ActionDisplay display) : base(display) { }

    public override void InitControler()
    {
      List<uint> skills = new List<uint>();

      MonsterVo vo = this.display.MonsterVo;
      if (vo != null)
      {
        var monster = vo.SysMonsterVO;
        // Runtime skills take priority over the table; robots get the normal skill list filled in
        // from SkillConst.
        if (vo.skills.Count > 0)
        {
          if (vo.isRobot)
          {
            //机器人补全技能
            skills = SkillConst.AddNomalSkillList(vo);
          }
          else
          {
            skills = vo.skills.ToList();
          }
        }
        else
        {
          // With ai type 2 each table entry is a formula whose first comma field is the skill id;
          // otherwise skill_ids is a plain comma list. Any entry that is not a number makes
          // uint.Parse throw.
          if (monster.ai != 2)
          {
            string[] arr = StringUtils.GetValueListFromString(monster.skill_ids, ',');
            foreach (var i in arr)
            {
              skills.Add(uint.Parse(i));
            }
          }
          else
          {
            string[] formulas = StringUtils.GetValueListFromString1(monster.skill_ids);
            foreach (var i in formulas)
            {
              string[] arr = StringUtils.GetValueListFromString(i, ',');
              skills.Add(uint.Parse(arr[0]));
            }
          }
        }

        for (int i = 0; i < skills.Count; i++)
        {
          SysSkillBaseVo sysSkillVo = BaseDataMgr.instance.GetSysSkillBaseVo(skills[i]);
          if (sysSkillVo == null) continue;
          SysSkillActionVo actionVo = BaseDataMgr.instance.GetSysSkillActionVo(sysSkillVo.skill_group);
        }
      }
      InitCd(skills);
    }

    protected override bool CheckDmage(Damage damage, SysSkillBaseVo skillVo, bool isBullet, int index, bool noBeAttackSound)
    {
      bool isHit = false;
      bool needSyn = MapParser.Instance.NeedSyn;
      IList<ActionDisplay> enemyDisplay = GetEnemyDisplay(damage.skillVo);

      for (int i = 0; i < enemyDisplay.Count; i++)
      {
        // The monster's info is shown when the local player is among the skill's possible targets.
        if (enemyDisplay[i] is MeDisplay)
        {
          MonsterDisplay currentDisplay = this.display as MonsterDisplay;
          currentDisplay.ShowInfo();
        }
      }

      isHit = DamageCheck.Instance.CheckMonsterInjured2D(display, damage, display.MonsterVo, enemyDisplay, isBullet, needSyn);

      // Only hits computed locally play their sound here; on synced maps this sound is not played.
      if (!needSyn && isHit && !noBeAttackSound)
      {
        PlayBeAttackedSound(skillVo.unikey);
      }

      return isHit;
    }

    public override void ShowSkillEffect(SysSkillActionVo actionVo, SysSkillBaseVo skillVo)
    {
      base.ShowSkillEffect(actionVo, skillVo);
      //召唤怪物
      int[] callArray = skillVo.callMonster;
      // Layout: [0] monster id, [1] count, [2] call type, [3] born skill and, for self-bomb calls
      // only, [4] bomb skill. Arrays with fewer than four entries summon nothing.
      if (callArray != null && callArray.Length > 3)
      {
        MonsterCallType monsterType = (MonsterCallType)callArray[2];
        // On synced maps only self-bomb summons are created locally.
        if ((MapParser.Instance.NeedSyn && (monsterType != MonsterCallType.selfBomb)))
        {
          return;
        }

        int monsterId = callArray[0];
        int amount = callArray[1];
        int bornSkill = callArray[3];
        int bombSkill = 0;
        if (monsterType == MonsterCallType.selfBomb)
        {
          bombSkill = callArray[4];
        }

          for (int i = 0; i < amount; i++)
          {
            CreateSummonMonster(monsterId, monsterType, bornSkill, bombSkill, i);
          }
      }
    }



    /// <summary>
    /// 创建召唤怪
    /// </summary>
    private void CreateSummonMonster(int monsterId, MonsterCallType callType, int bornSkill, int bombSkill = 0, int index = 0)
    {
      MonsterVo vo = new MonsterVo();
      vo.SetCallMonster(callType, (uint)bornSkill, (uint)bombSkill);
      vo.job = RoleType.ROLE_HELPER;
      vo.monsterId = (uint)monsterId;
      // The id packs the table id with the counter mod 64: monster 2001 with counter 130 gets 2001
      // * 64 + 2 = 128066, so ids for one monster type repeat every 64 summons.
      vo.Id = vo.monsterId * 64 + (monsterCreatedNo % 64);
      vo.Name = "monster_" + vo.monsterId;
      ushort x;
      ushort y;

        this.display.GetTilePos(out x, out y);
        int dir = this.display.GetDirect();
        // Each summon stands farther along the caster's facing: index 0 at 5 tiles, 1 at 8, 2 at
        // 11, then the tile is converted to pixels.
        Vector2 desTile = VectorUtils.FindTile(x, y, dir, 5 + index * 3);
        desTile = Assets.Scripts.com.game.utils.Tile.TileConstant.ToPiexls((Vector3)desTile);
        vo.X = desTile.x;
        vo.Y = desTile.y;

      // Full health comes from the monster table entry for the id set above.
      vo.Hp = vo.CurHp = (uint)vo.SysMonsterVO.hp;

      //召唤怪由各自单机创建
      Singleton<MonsterMgr>.Instance.addMonster(MapParser.Instance.MapId.ToString(), vo);
      monsterCreatedNo++;
    }

    /// <summary>
    /// 查找同行最近的敌人
    /// </summary>
    public Vector3 FindNearestEnemyPosInLine(int tile)
    {
      Vector3 pos = Vector3.zero;
      // Squared search radius, counting 0.2 units per tile: tile 10 gives 2 units, stored as 4.
      float lowX = tile * 0.2f * tile * 0.2f;
      IList<ActionDisplay> monsters = GetEnemyDisplay(null);
      foreach (ActionDisplay d in monsters)
      {
        if ((d.GetVo() as BaseRoleVo).CurHp == 0)
        {
          continue;
        }
        Vector3 dpos = d.Position;
        bool jump = d.IsJumping;
        // The row test allows 4 units of height difference for a jumping enemy and 0.5 otherwise.
        if (!VectorUtils.IsInLine(d.Position.y, this.display.Position.y, jump?4:.5f))
        {
          continue;
        }
        // Height is flattened to the caster's, so any returned point lies on the caster's row.
        dpos.y=this.display.Position.y;

        ushort x1;
        ushort y1;
        this.display.GetTilePos(out x1, out y1);
        ushort x2;
        ushort y2;
        d.GetTilePos(out x2, out y2);
        //若两者在同一列直接返回
        if (x1 == x2)
        {
          return dpos;
        }

        
        // A closer enemy replaces the current pick only if FindTile, stepping tile times toward
        // the enemy's side, does not give a z of -1. When no enemy is accepted the result stays
        // Vector3.zero.
        float dis = (dpos - this.display.Position).sqrMagnitude;
        //修正直线距离
        if(VectorUtils.FindTile(x1,y1,x1>x2?4:2,tile).z!=-1&&dis < lowX)
        {
          pos = dpos;
          lowX = dis;
        }
      }
      return pos;
    }
  }  
}
