using com.game;
using com.game.vo;
using com.u3d.bases.display.character;
using UnityEngine;

/// <summary>
/// An NPC the server places on the map (including the invading NPCs that players challenge):
/// while challenged it shows the challenge effect and a label, and a boss NPC counts down to
/// cdEndTime (server seconds) before it can be challenged again.
/// </summary>
public class ServerNpcDisplay : NpcDisplay
{
    public bool isBoss;
    public bool isInvasionNpc;
    /// <summary>
    /// When the NPC can be challenged again (server time, seconds; 0 = now).
    /// </summary>
    public uint cdEndTime;
    /// <summary>
    /// 0 free, 1 being challenged, 2 beaten.
    /// </summary>
    public byte Invasionstate;

    private GameObject challengeEffect;
    private GameObject challengeLabel;

    /// <summary>
    /// Takes the invasion data of the NPC's vo again (boss flag, cooldown, state).
    /// </summary>
    public void UpdateInvasionNpc()
    {
        NpcVo npcVo = GetVo() as NpcVo;
        if (npcVo == null)
        {
            return;
        }
        isBoss = npcVo.isBoss;
        isInvasionNpc = npcVo.isInvasionNpc;
        cdEndTime = npcVo.endTime;
        Invasionstate = npcVo.Invasionstate;
    }

    public void SetChallengeEffectVisible(bool visible)
    {
        if (challengeEffect == null)
        {
            if (!visible || transform == null)
            {
                return;
            }
            challengeEffect = new GameObject("challengeEffect");
            challengeEffect.transform.parent = transform;
            challengeEffect.transform.localPosition = Vector3.zero;
        }
        challengeEffect.SetActive(visible);
    }

    /// <summary>
    /// The label over the NPC's head ("challenging..."); empty hides it.
    /// </summary>
    public void SetChallengeStateStr(string text)
    {
        if (challengeLabel == null)
        {
            if (string.IsNullOrEmpty(text) || transform == null)
            {
                return;
            }
            challengeLabel = HudView.Instance.AddItem("challengeState", transform, HudView.Type.Npc, 18, new Vector3());
        }
        UILabel label = NGUITools.FindInChild<UILabel>(challengeLabel, "Label");
        if (label != null)
        {
            label.text = text;
        }
        challengeLabel.SetActive(!string.IsNullOrEmpty(text));
    }

    public override void Dispose()
    {
        if (challengeLabel != null)
        {
            GameObject.Destroy(challengeLabel);
            challengeLabel = null;
        }
        challengeEffect = null;
        base.Dispose();
    }
}
