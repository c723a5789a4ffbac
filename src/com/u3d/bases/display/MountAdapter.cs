using UnityEngine;

namespace com.u3d.bases.display
{
    /// <summary>
    /// Marks a model as a mount carried by a display (AddMount puts it on every mount model).
    /// </summary>
    public class MountAdapter : MonoBehaviour
    {
    }
}
