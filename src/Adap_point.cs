/*
 * Scales and shifts an object to follow the aspect-fitted area that NormalAdap computes. Awake
 * stores the original scale. On each Update in which the panel's view size differs from the last
 * one handled, it multiplies that scale by NormalAdap's ratio and moves the object toward the
 * chosen panel edges. It then broadcasts OnAdapCB with the new x scale to this object and its
 * children.
 */
using UnityEngine;
using com.game.basescript;

/// <summary>
/// 多分辨率锚点自适应
/// </summary>
public class Adap_point : MonoBehaviour {
    public AdapModeHor HorAdap;
    public AdapModeVer VerAdap;
    private Vector3 startScale;
    private Vector2 lastHW = new Vector2();
    private Vector2 nowHW;
    private UIPanel panel;
    private UIPanel Panel
    {//父级panel，一般都为UIRoot里的panel  
        get
        {
            if (panel == null)
            {

                GameObject go = AdaptionConst.UIRoot;
                panel = go != null ? go.GetComponent<UIPanel>() : null;

            }
            return panel;
        }
    }


	void Awake () {
        startScale = transform.localScale;
	}

    // Use this for initialization
    void Start()
    {
        Adaptive();
    }

    // Update is called once per frame
    void Update()
    {
        Adaptive();
    }

    private void Adaptive()
    {
        nowHW = Singleton<NormalAdap>.Instance.GetAdapWH();
        if(lastHW == Panel.GetViewSize())
        {
            return;
        }
       
        float scaleRatio = Singleton< NormalAdap>.Instance.ScaleRatio();

        transform.localScale = startScale * scaleRatio;

        Vector2 pos = new Vector2();
        if (HorAdap != AdapModeHor.Middle)
        {
            int value = HorAdap == AdapModeHor.Right ? 1 : -1;
            // Half the gap between the panel width and the fitted width, signed by side: a panel
            // of 1280 and a fitted width of 1136 give +72 for Right and -72 for Left.
            pos += (Panel.width - nowHW.x) / 2 * value * Vector2.right;
        }
        if (VerAdap != AdapModeVer.Middle)
        {
            int value = VerAdap == AdapModeVer.Top ? 1 : -1;
            pos += (Panel.height - nowHW.y) / 2 * value * Vector2.up;
        }
        // The Vector2 converts to a Vector3 with z set to 0, and any axis left at Middle stays at
        // 0.
        transform.localPosition = pos;

        lastHW = Panel.GetViewSize();
        BroadcastMessage("OnAdapCB", transform.localScale.x, SendMessageOptions.DontRequireReceiver);
	}


    public enum AdapModeHor
    {
        Middle,
        Left,
        Right,
    }

    public enum AdapModeVer
    {
        Middle,
        Top,
        Bottom,
    }
}
