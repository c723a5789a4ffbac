using UnityEngine;

/// <summary>
/// Sits on a model whose skinned meshes are drawn as one. There is no rendering here, so it
/// only marks such models.
/// </summary>
public class SkinnedMeshCombiner : MonoBehaviour
{
}
