/*
 * Runs a pre-fight countdown: the UI camera, input and AI are switched off, a UI effect is
 * created, and after at most 3 seconds the effect is cleared, control comes back and an optional
 * callback runs. The effect's controller is kept in a static field, so ClearTimeEffect can also be
 * called directly.
 */
using System;
using com.game.module.effect;
using com.game.module.map;
using com.game.module.test;
using UnityEngine;

internal class PkStartCountdownControl
{
    private static EffectControler TimeEffect;

    //x倒计时
    public static void SetGameControl(bool isEnable)
    {
        Singleton<MapControl>.Instance.doUICamera(isEnable);
        MapMode.DisableInput = !isEnable;
        MapMode.AIPause = !isEnable;
    }

    public static void StartCountdown(uint time, Action callback = null)
    {
        // Longer delays are capped, so a time of 5 waits 3 s, while 2 stays 2.
        if (time > 3)
        {
            time = 3;
        }
        SetGameControl(false);
        EffectMgr.Instance.CreateUIEffect("30021", Vector3.zero, () =>
        {
            TimeEffect = null;
        }, false, (obj) => { TimeEffect = obj.GetComponent<EffectControler>(); }, false, false, true, Priority.UIObj);
        vp_Timer.In(time, () =>
        {
            ClearTimeEffect();
            if (callback != null) callback();
        });
    }

    public static void ClearTimeEffect()
    {
        if (TimeEffect)
        {
            TimeEffect.Clear(true);
            TimeEffect = null;
        }
        SetGameControl(true);
    }
}
