/*
 * Owns the four controllers of one monster display and ticks them each frame after the base
 * manager, in AI, skill, move and hit order. The base update runs even when no display is set, but
 * the four controllers do not. The other members forward to the AI or skill controller, casting it
 * to the monster-specific type. They fall back to null, false or a zero vector when that
 * controller is missing.
 */
using System.Collections.Generic;
using com.u3d.bases.controller;
using com.u3d.bases.display;

using PCustomDataType;
using UnityEngine;

namespace Assets.Scripts.com.u3d.bases.display.controler
{
  public class MonsterControlerMgr:BaseControlerMgr
  {
    
    public MonsterControlerMgr():base()
        {


        }
    public override void Update(float deltaTime)
    {
      base.Update(deltaTime);
      if (display == null)
      {
        return;
      }
      aiController.Update(deltaTime);
      skillControler.Update(deltaTime);
      moveController.Update(deltaTime);
      beAttackController.Update(deltaTime);
    }

    public override void AddContorlers(ActionDisplay display)
    {
        base.AddContorlers(display);
        // All four controllers are replaced here, after the base set-up has run for the display.
        skillControler = new MonsterSkillController(display);
        aiController = new MonsterAIController(display);
        moveController = new MonsterMoveController(display);
        beAttackController = new MonsterBeAttackedController(display);
    }

    public void CheckHurtDrop()
    {
      if (aiController != null)
      {
        (aiController as MonsterAIController).CheckHurtDrop();
      }
    }

    public bool IsTurningArround
    {
      get
      {
        if (aiController != null)
        {
          return (aiController as MonsterAIController)._isTurningArround;
        }
        return false;
      }
    }


    public List<PGoodsSimple> GetDropItems()
    {
      if (aiController != null)
      {
        return (aiController as MonsterAIController).GetDropItems();
      }
      return null;
    }

    public void TryToUseSpecialSkill(uint skill, Vector3 target)
    {
      if (aiController != null && skillControler != null)
      {
        // The target point is stored first so that the special skill the AI starts can use it.
        skillControler.syncTargetPoint = target;
        (aiController as MonsterAIController).TryToUseSpecialSkill(skill, false);
      }
    }

      /// <summary>
      /// 同步目标点（BOSS用）
      /// </summary>
    public void SynTargetPoint(Vector3 target)
    {
        if (skillControler != null)
        {
            skillControler.syncTargetPoint = target;
        }
    }

    public override Vector3 FindNearestEnemyPosInLine(int tile)
    {
      if (skillControler != null)
      {
        return (skillControler as MonsterSkillController).FindNearestEnemyPosInLine(tile);
      }

      return Vector3.zero;
    }
  }
}
