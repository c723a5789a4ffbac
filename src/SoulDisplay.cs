using com.u3d.bases.display;
using UnityEngine;

/// <summary>
/// A companion figure (blood soul, guarder, deed sprite) that follows its master, keeping dis
/// units behind it.
/// </summary>
public class SoulDisplay : ActionDisplay
{
    /// <summary>
    /// How far behind the master the figure stays.
    /// </summary>
    protected float dis = 1.2f;
    /// <summary>
    /// The display followed (null stands still).
    /// </summary>
    protected BaseDisplay master;
    private const float followSpeed = 5f;

    public BaseDisplay Master
    {
        get { return master; }
    }

    public void SetMaster(BaseDisplay master)
    {
        this.master = master;
    }

    public override void Update(float deltaTime)
    {
        base.Update(deltaTime);
        if (master == null || master.transform == null || transform == null)
        {
            return;
        }
        Vector3 masterPos = master.Position;
        float behind = master.GetDirect() == com.u3d.bases.consts.Directions.LEFT ? dis : -dis;
        Vector3 target = new Vector3(masterPos.x + behind, masterPos.y, masterPos.z);
        Vector3 pos = Position;
        float step = followSpeed * deltaTime;
        Vector3 d = target - pos;
        if (d.magnitude <= step)
        {
            SetPos(target.x, target.y);
        }
        else
        {
            Vector3 next = pos + d.normalized * step;
            SetPos(next.x, next.y);
        }
        if (Mathf.Abs(d.x) > 0.01f)
        {
            ChangeDirect(d.x < 0 ? com.u3d.bases.consts.Directions.LEFT : com.u3d.bases.consts.Directions.RIGHT);
        }
    }
}
