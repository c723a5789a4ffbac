// Stand-in for iTween (a tween library): RotateTo with an argument table and FadeTo. Each tween is
// an iTween component on the target GameObject; its Update moves the value by Time.deltaTime, and
// at the end it removes itself and runs "oncomplete".
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        easeOutCubic
    }

    private float time;
    private float elapsed;
    private EaseType? easeType;
    private Action oncomplete;
    private Action<float> apply;

    /// <summary>
    /// Turns the object's rotation (euler angles, not the shortest way: -3348 is nine turns and
    /// more) to args["rotation"] over args["time"] seconds.
    /// </summary>
    public static void RotateTo(GameObject target, Hashtable args)
    {
        Hashtable a = Lower(args);
        Transform transform = target.transform;
        Vector3 from = transform.eulerAngles;
        Vector3 to = (Vector3)a["rotation"];
        iTween tween = target.AddComponent<iTween>();
        tween.time = a.ContainsKey("time") ? Convert.ToSingle(a["time"]) : 1f;
        if (a.ContainsKey("easetype")) tween.easeType = (EaseType)a["easetype"];
        tween.oncomplete = a["oncomplete"] as Action;
        tween.apply = t => transform.eulerAngles = new Vector3(from.x + (to.x - from.x) * t, from.y + (to.y - from.y) * t, from.z + (to.z - from.z) * t);
    }

    /// <summary>
    /// Fades the colour alpha of the materials of the object's renderers (and its children's) to
    /// alpha over time seconds.
    /// </summary>
    public static void FadeTo(GameObject target, float alpha, float time)
    {
        List<Material> materials = new List<Material>();
        foreach (Renderer renderer in target.GetComponentsInChildren<Renderer>(true))
        {
            foreach (Material material in renderer.materials)
            {
                if (material != null) materials.Add(material);
            }
        }
        float[] from = new float[materials.Count];
        for (int i = 0; i < from.Length; i++)
        {
            from[i] = materials[i].color.a;
        }
        iTween tween = target.AddComponent<iTween>();
        tween.time = time;
        tween.apply = t =>
        {
            for (int i = 0; i < from.Length; i++)
            {
                Color c = materials[i].color;
                c.a = from[i] + (alpha - from[i]) * t;
                materials[i].color = c;
            }
        };
    }

    private static Hashtable Lower(Hashtable args)
    {
        Hashtable a = new Hashtable();
        foreach (DictionaryEntry entry in args)
        {
            a[((string)entry.Key).ToLowerInvariant()] = entry.Value;
        }
        return a;
    }

    private void Update()
    {
        elapsed += Time.deltaTime;
        float t = time > 0f ? Math.Min(1f, elapsed / time) : 1f;
        float eased = t;
        if (easeType == EaseType.easeOutCubic)
        {
            float u = 1f - t;
            eased = 1f - u * u * u;
        }
        apply(eased);
        if (t < 1f) return;
        Destroy(this);
        if (oncomplete != null)
        {
            oncomplete();
        }
    }
}
