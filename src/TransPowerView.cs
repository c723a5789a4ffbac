/*
 * MonoBehaviour marked for XLua hotfix, with empty Start and Update bodies.
 */
using UnityEngine;

[XLua.Hotfix]
public class TransPowerView: MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
        
    }
}
