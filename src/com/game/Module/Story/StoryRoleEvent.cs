/*
 * Unity component whose public checkDamanage method does nothing when called.
 */
using UnityEngine;

namespace Com.Game.Module.Story
{
    public class StoryRoleEvent : MonoBehaviour
    {
        public void checkDamanage()
        {
        }
    }
}
