/*
 * Runs a monster's death: movement stops, and a coroutine clears skill effects, idles the model
 * and makes it keep animating off-screen. Monsters whose table death type is 1 play a floating
 * death, and its callback starts the final step. All other monsters fall back to the base death.
 */
using System.Collections;
using System.Collections.Generic;
using com.u3d.bases.display;
using com.game.module.fight.arpg;
using com.game.data;
using com.game.manager;
using UnityEngine;
using com.game.module.test;

using Com.Game.Module.Story;
using com.game.utils;
using com.game.module.map;
using com.game;
using com.game.vo;
using PCustomDataType;
using com.u3d.bases.debug;
using com.u3d.bases.display.character;
using com.game.module.fight;

namespace Assets.Scripts.com.u3d.bases.display.controler
{
  public class MonsterMoveController : BaseMoveController 
  {
    public MonsterMoveController(ActionDisplay display)
      : base(display)
    {

    }

    //结束了
    public override void DoDeath()
    {
      StopMoveMent();
      CoroutineManager.StartCoroutine(StartDeath(), true);
    }

    IEnumerator StartDeath()
    {
        display.ClearSkillEffect();
        display.Idel();
        // AlwaysAnimate keeps the death motion playing even when the renderer is culled.
        display.SetCullingType(AnimationCullingType.AlwaysAnimate);

        if (display.MonsterVo.SysMonsterVO.death_type == 1)
        {
            yield return CoroutineManager.StartCoroutine(DeathFloating(delegate(float param)
            {
                CoroutineManager.StartCoroutine(DeathFloatEnd(param));
            }), true);
        }
        else
        {
            base.DoDeath();
        }

        yield break;
    }
  

    IEnumerator DeathFloatEnd(float param)
    {
      // If the model is already gone, the monster is only removed from the manager by its id.
      if (!display.body)
      {
        //for obj destoryed  
        Singleton<MonsterMgr>.Instance.RemoveMonster(display.GetVo().Id.ToString());
        yield break;
      }
      display.Death();
      if (display.transform)
      {
        display.SetFootShowdowVisible(false);
      }
      yield break;
    }
  }
}
