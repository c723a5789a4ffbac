using UnityEngine;
namespace Com.Game.Module.Story
{
    public class StoryCameraMove : MonoBehaviour
    {
    }
}
