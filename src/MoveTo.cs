/*
 * Slides this object in a straight line toward its parent's local origin for a fixed time. When
 * the time runs out, the object is reattached to the stored parent, or destroyed if no parent was
 * given.
 */
using UnityEngine;

[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class MoveTo : MonoBehaviour
{
    private Transform parent;
    private bool play = false;
    private Vector3 target;
    private float speed;
    private float timer;
    Vector3 dir;
    public void Set(Transform parent, Vector3 pos, float time)
    {
        this.parent = parent;
        target = pos;
        play = true;
        // Speed is the distance to the origin divided by the time. For example, a local position
        // of (300,400,0) with time 0.5 gives a distance of 500 and a speed of 1000 units per
        // second.
        speed = transform.localPosition.magnitude / time;
        timer = time;
        dir = (Vector3.zero - transform.localPosition).normalized;
    }

    public void Close()
    {
        play = false;
        UtilsHelper.AddChild(parent, transform, false);
    }


    void Update()
    {
        if (play)
        {
            timer -= Time.deltaTime;
            transform.localPosition += dir * speed * Time.deltaTime;
            if (timer <= 0)
            {
                if (null != parent)
                {
                    Close();
                }
                else
                {
                    // When there is no parent to return to, the whole GameObject is destroyed.
                    Destroy(gameObject);
                }
            }
        }
    }
}
