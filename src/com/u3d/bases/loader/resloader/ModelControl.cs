using UnityEngine;

namespace com.u3d.bases.loader.resloader
{
    /// <summary>
    /// Called with a display's model once it has loaded (the load-init callback a caller hands to
    /// MarryDisplay.CreateMarry).
    /// </summary>
    public delegate void ModelControl(GameObject model);
}
