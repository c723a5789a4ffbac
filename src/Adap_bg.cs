/*
 * Stretches the attached UIWidget to the size of the root UI panel plus an offset, checked on
 * Start and every Update. Adaptive compares the panel size with the last size it applied and
 * returns early when it is unchanged. Otherwise it sets the width and/or height, and unless
 * ignoreParentScale is set, divides them by the product of the local scales from this transform up
 * to the root's child.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
///  多分辨率下背景放大
/// </summary>
public class Adap_bg : MonoBehaviour
{
    /// <summary>
    /// Panel size seen on the last resize; both start at 0, so the first call always resizes.
    /// </summary>
    public float lastW = 0;
    public float lastH = 0;
    
    /// <summary>
    /// Added to the panel size in pixels: a panel width of 1280 with offSet.x of -20 gives a widget
    /// width of 1260.
    /// </summary>
    public Vector2 offSet;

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
    public bool adapHor = true;
    public bool adapVer = true;
    public bool ignoreParentScale = true;

    void Awake()
    {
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

    void Adaptive()
    {
        if ((lastH == Panel.height && lastW == Panel.width))
        {
            return;
        } 

        UIWidget item = transform.GetComponent<UIWidget>();

        
        if (adapHor)
        {
           item.width = (int)(Panel.width + offSet.x);
        }
        if (adapVer)
        {
            item.height = (int)(Panel.height + offSet.y);
        }

        // Undoes ancestor scaling: with a combined x scale of 2, a target width of 1260 becomes
        // 630, so it still spans 1260 after scaling.
        if(!ignoreParentScale)
        {
            Vector2 scale = GetScale(transform);
            if (adapHor)
            {
                item.width = (int)( item.width /scale.x) ;
            }
            if (adapVer)
            {
                item.height = (int)(item.height / scale.y);
            }
        }

        lastH = Panel.height;
        lastW = Panel.width;
    }


    /// <summary>
    /// Collects the localScale of tra and of each ancestor, stopping once the parent is the UIRoot
    /// transform, so the root's own scale is left out.
    /// </summary>
    void GetScale(Transform tra, ref List<Vector2> list)
    {
        list.Add(tra.localScale);
        if (tra.parent != AdaptionConst.UIRoot.transform)
        {
            GetScale(tra.parent, ref list);
        }
    }

    /// <summary>
    /// Multiplies the collected scales component by component: (2,1) and (0.5,3) give (1,3).
    /// </summary>
    Vector2 GetScale(Transform tra)
    {
        List<Vector2> list = new List<Vector2>();
        GetScale(tra, ref list);
        Vector2 result = Vector2.one;
        foreach (var item in list)
        {
            result.x = result.x * item.x;
            result.y = result.y * item.y;
        }
        return result;
    }
}
