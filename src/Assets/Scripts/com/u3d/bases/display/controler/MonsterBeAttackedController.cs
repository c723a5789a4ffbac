/*
 * Handles how a monster reacts when hit and, for collectable monsters, drives the local player's
 * pick-up each frame. BeAttacked runs the shared hit handling first and then a fixed chain of
 * early exits: instant kill, shield, stagger immunity, floating, turning, state and stiffness. A
 * hit that gets through snaps the monster to the hit destination, plays a hit or knock-up reaction
 * and reports it to the server on synced maps. Update starts or cancels a collection from the
 * player's distance; the collect, tip and stop flags are static, so all monsters of this class
 * share one set and the timers that reset them.
 */
using System;

using com.u3d.bases.display;
using com.game.module.fight.arpg;
using UnityEngine;
using com.u3d.bases.display.character;
using com.game.data;
using com.game.module.test;
using com.game.module.map;
using Com.Game.Module.Buff;
using com.game;
using com.game.vo;
using com.game.module.Task;
using Assets.Scripts.com.game.consts;

namespace Assets.Scripts.com.u3d.bases.display.controler
{
  public class MonsterBeAttackedController:BaseBeAttackedController
  {
    private const float Hurt1Time = 0.8f;//Hit
    private const float Hurt2Time = 0.8f;//HitFly
    private const float Hurt3Time = 0.8f;//Down
    /// <summary>
    /// Gates starting a new collection; cleared when one starts or is cancelled, and set again by a
    /// timer 1 s or 2.5 s later.
    /// </summary>
    private static bool canCollect = true;
    private static bool isTips = true;
    private static float lastcollect = 0;//收藏技能间隔时间
    /// <summary>
    /// Set 1 s after a collection starts, so moving away within that first second does not cancel
    /// it; cleared again when a cancel happens.
    /// </summary>
    private static bool canStop = false;

    public MonsterBeAttackedController(ActionDisplay display):base(display)
    {
                
    }

    /// <summary>
    /// 换一次连击状态，除了死亡，其他状态都抵挡不了任何攻击
    /// </summary>
    private void ResetCombHurtStatu()
    {
        display.SetState(ArpgConstant.ACT_REST);
    }

    /// <summary>
    /// 受击变色去除
    /// </summary>
    private void RemoveModelEffect()
    {
        display.EndModelColorEffect();
    }


    private void ShowBlood(bool isDed)
    {
    }

    public override void Update(float deltaTime)
    {
      base.Update(deltaTime);
      // Only collection-type monsters do anything further here; the base update above runs for all
      // monsters.
      SysMonsterVo vo =display.MonsterVo.SysMonsterVO;
      //采集
      if (vo.type == MonsterType.TYPE_COLLECTION_TASK || vo.type == MonsterType.TYPE_COLLECTION)
      {
        if (AppMap.Instance.me == null)
        {
          return;
        }
        if (Time.time - lastcollect > .5f)
        {
          bool collectState = Singleton<CollectMode>.Instance.IsCollecting();
          float rawdis = Vector3.Distance(this.transform.position, AppMap.Instance.me.Position);
          if (collectState)
          {
            // Cancels only when the player is 2.5 to 5 units away and only for the monster the
            // collect view is showing; farther than 5 units leaves the collection alone here.
            if ((rawdis > 2.5) && rawdis < 5 && Singleton<CollectView>.Instance.collectId == display.GetVo().Id && canStop)
            {
              Singleton<CollectMode>.Instance.CollectOut((uint)display.GetVo().Id);
              // Cancelling by the callback's name before rescheduling keeps repeated triggers from
              // stacking timers for the same flag.
              vp_Timer.CancelAll("monsterBeAttackedSetCanCollect");
              vp_Timer.In(2.5f, monsterBeAttackedSetCanCollect);
              canCollect = false;
              vp_Timer.CancelAll("monsterBeAttackedSetIsTips");
              vp_Timer.In(7, monsterBeAttackedSetIsTips);
              canStop = false;
            }

          }
          else
          {
            // Starting needs the player within 1.5 units, and only the task variant of collection
            // monster can start here.
            if (rawdis < 1.5)
            {
              if (canCollect && vo.type == MonsterType.TYPE_COLLECTION_TASK)
              {
                // Also blocked when the task model does not list this monster id for collection,
                // or while the waiting view is open.
                if (vo.type == MonsterType.TYPE_COLLECTION_TASK && !Singleton<TaskModel>.Instance.IsCollectionMonster(vo.id) || Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.IsOpened) { return; }
                Singleton<CollectMode>.Instance.CollectIn(display.GetVo(), CollectType.Monster);
                vp_Timer.CancelAll("monsterBeAttackedSetCanCollect");
                vp_Timer.In(1, monsterBeAttackedSetCanCollect);
                vp_Timer.CancelAll("monsterBeAttackedSetIsTips");
                vp_Timer.In(4, monsterBeAttackedSetIsTips);
                vp_Timer.CancelAll("monsterBeAttackedCanStop");
                vp_Timer.In(1, monsterBeAttackedCanStop);
                canCollect = false;
              }
              else
              {
                if (!isTips)
                {
                  isTips = true;
                }
              }
            }
          }
        }
      }
    }
    private void monsterBeAttackedCanStop()
    {
        canStop = true;
    }

    /// <summary>
    /// 技能收藏空闲时间
    /// </summary>
    private void monsterBeAttackedSetIsTips()
    {
      isTips = false;
    }

    /// <summary>
    /// 技能收藏间隔
    /// </summary>
    private void monsterBeAttackedSetCanCollect()
    {
      canCollect = true;
    }

    public override void ShowBeAttackedEffect(global::com.game.module.fight.vo.ActionVo actionVo)
    {
        base.ShowBeAttackedEffect(actionVo);
        if (actionVo.isDead)
        {
            ShowBlood(true);
        }
    }

    /// <summary>
    /// 被打了
    /// </summary>
    public override void BeAttacked(global::com.game.module.fight.vo.ActionVo actionVo)
    {
      // Shared hit handling runs first, so every return below skips only the monster-specific
      // reaction.
      base.BeAttacked(actionVo);
      //瞬杀技能
      if (DamageCheck.isFirstMeAttack)
      {
        return;
      }

      MonsterDisplay monster = display as MonsterDisplay;
      // Anger is updated only when the monster is not already standing at the hit destination.
      if (this.transform.position != actionVo.HurtDestination)
      {
        monster.GeneralAngryParam(actionVo);
      }

      actionVo.Target = monster.body;
      //受击时显示的特效，如显血，飘字，设置控制器等等
      float effDelay = UnityEngine.Random.Range(5, 10) / 5f;
      float effAngle = UnityEngine.Random.Range(0, 360);

      // Buff wake-up, break check and hit drops run before the shield and stagger checks, so
      // shielded or immune monsters still get them.
      Singleton<BuffMode>.Instance.AwakeAfterBeAttack(monster, MapParser.Instance.NeedSyn);

      MonsterVo monsterVo = monster.MonsterVo;

      monster.CheckBreak();
      monster.CheckHurtDrop();//怪物受击掉落

      if (monsterVo.CurSheldDef > 0)
      {
        //显血秀，但没有硬直
        return;
      }

      if (monsterVo.SysMonsterVO.id == MonsterConst.FengTianling)
      {
        //风暴天灵免疫硬直
        return;
      }

      // A float value above the monster's table resistance only marks it floating and skips the
      // ground hit reaction.
      if (actionVo.FloatingValue > monsterVo.SysMonsterVO.Floating_Resist)
      {

        monster.IsFloating = true;
        return;
      }
      //怪物反击
      if (monster.IsTurningArround)
      {
          return;
      }
      //待机最高优先级，第二为普通攻击
      if (monster.ActState != ArpgConstant.ACT_ATTACK && monster.ActState != ArpgConstant.ACT_REST && monster.ActState != (int)StatuConst.aiHit && monster.ActState != (int)StatuConst.aiTaunt)
      {
          // Only attack, rest, hit and taunt states go on; any other action is left uninterrupted.
          return;
      }
      //非普通怪，暂时不反击
      if (monster.ActState == ArpgConstant.ACT_ATTACK || monster.ActState == ArpgConstant.ACT_REST)
      {
            // Traps, and monsters on map 60008, keep their facing; other monsters in attack or
            // rest turn toward the point the skill was used from.
            if (monsterVo.SysMonsterVO.type != MonsterType.Trap && MapParser.Instance.MapId != 60008)
            {
                monster.LookAt(actionVo.SkillUsePoint);
            }
      }

      if (!CheckHurtStiff(actionVo.SkillId, actionVo.isFollow))
      {
        return;
      }

      if (monster.IsTurningArround)
      {
        return;
      }

      // Together with the earlier state filter, only attack, rest and hit states get past these
      // two checks to the reaction below.
      if (monster.ActState == (int)StatuConst.aiDie)
      {
        return;
      }

      if (monster.ActState == (int)StatuConst.aiTaunt)
      {
        return;
      }
      
      transform.position = actionVo.HurtDestination;//防止多次受击定位不准

      int statuId = -1;
      // Hurt types other than these two leave statuId at -1, so nothing is played or synced.
      switch (actionVo.HurtType)
    {
        case (uint)HurtType.HURT_DOWN_TYPE_HIT:
        {
          statuId = (int)StatuConst.aiHit;

          monster.BreakAction();
          monster.PlayAction(ArpgConstant.ACTION_HIT1, true, true, true);
        }
        break;
        case (uint)HurtType.HURT_DOWN_TYPE_UP:
        {
            // Knock-up resistance builds up hit by hit: each weaker knock-up adds 5, and once it
            // reaches 100 and a fly animation exists the next one launches and resets it to the
            // table value. From 80, four hits raise it to 85, 90, 95 and 100, and the fifth
            // launches.
            if (monsterVo.HurtDownResist >= 100 && monster.HasAnimation((int)StatuConst.aiHitFly))
          {
                    statuId = (int)StatuConst.aiHitFly;

            monster.BreakAction();
            monster.PlayAction(ArpgConstant.ACTION_HIT2, true, true, true);
                    monster.MonsterVo.HurtDownResist = (uint)monsterVo.SysMonsterVO.hurt_down_resist;
          }
          else
          {
            monsterVo.HurtDownResist += 5;
                    statuId = (int)StatuConst.aiHit;

            monster.BreakAction();
            monster.PlayAction(ArpgConstant.ACTION_HIT1, true, true, true);
          }
        }
        break;
    }

      if (statuId != -1)
      {
          // On synced maps the chosen reaction is sent with the monster's id, type and facing.
          if (MapParser.Instance.NeedSyn)
          {
	          Singleton<MapControl>.Instance.SendSynBeAttack(monster.ID, monster.Type, monster.GetDirect(), statuId);
          }
      }
      if (!actionVo.isDead)
      {
        ShowBlood(false);
      }
    }
  }
}
