/*
 * String checks and a helper that parents one GameObject under another.
 */
using UnityEngine;

namespace com.bases.utils {

internal class StringUtils {

    /// <summary>
    /// Returns true for null or whitespace-only input, e.g. "  " trims to length 0.
    /// </summary>
    internal static bool isEmpty(string param) {
        return param != null && param.Trim().Length > 0 ? false : true;
    }

    internal static bool isEquals(string param1, string param2) {
        if (param1 == null || param2 == null) {
            return false;
        }
        return param1.Equals(param2);
    }

    /// <summary>
    /// Unlike isEquals, two blank strings never match: " " against " " returns false.
    /// </summary>
    internal static bool isEqualsExcFree(string param1, string param2) {
        if (isEmpty(param1) || isEmpty(param2)) {
            return false;
        }
        return param1.Equals(param2);
    }

    /// <summary>
    /// Places the child at the parent's origin with identity rotation, unit scale and the parent's
    /// layer.
    /// </summary>
    internal static void addChild(GameObject parent, GameObject child) {
        Transform t = child.transform;
		t.parent = parent.transform;
		t.localPosition = new Vector3(0, 0, 0);
		t.localRotation = Quaternion.identity;
		t.localScale = Vector3.one;
        child.layer = parent.layer;
	}

}

}
