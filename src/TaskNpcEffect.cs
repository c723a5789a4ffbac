/*
 * Shows a follow effect above an NPC's box collider whenever EffectId is set to a positive id, and
 * clears it when the id is set to zero or below. The effect object arrives later through
 * EffectCreateCallback, and OnDestroy clears it through its EffectControler.
 */
using com.u3d.bases.display;
using UnityEngine;

/// <summary>
/// npc特效
/// </summary>
[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class TaskNpcEffect : MonoBehaviour
{
    private int effectId;
    private GameObject effect;
    public BaseDisplay Display { get; set; }

	public int EffectId 
	{
		get
		{
			return effectId;
		}
		set 
		{
			if (effectId == value) 
			{
				return;
			}

            // Without a BoxCollider among the children the setter returns before storing the id,
            // so setting the same id again retries the creation.
            BoxCollider box = transform.GetComponentInChildren<BoxCollider>();
            if (box == null)
            {
                return;
            }
			effectId = value;
			if (effectId > 0) 
			{
                Vector3 offset = Vector3.zero;
                // The height is the collider's top, scaled by the body's y scale, plus 0.5:
                // center.y 1, size.y 2 and scale 1.5 give (1+1)*1.5+0.5 = 3.5.
                offset.y = (box.center.y + box.size.y * 0.5f) * Display.body.transform.localScale.y + 0.5f;
                com.game.module.effect.EffectMgr.Instance.CreateMainFollowEffect(effectId.ToString(), gameObject, offset, true, null, EffectCreateCallback, true, false, true, false, Priority.sceneEff);
			}
			else
			{
				OnDestroy();
			}
		}
	}

    private void EffectCreateCallback(GameObject effectObj)
    {
        // Any earlier effect is cleared first, and the effect is not kept if this component has
        // already been destroyed.
        OnDestroy();
        if (this == null || gameObject == null)
        {
            return;
        }
        effect = effectObj;
    }


    private void OnDestroy()
    {
        if (effect != null)
        {
            com.game.module.effect.EffectControler effector = effect.GetComponent<com.game.module.effect.EffectControler>();
            if(effector != null)
            {
                effector.Clear(true);
            }
            effect = null;
        }
    }
}
