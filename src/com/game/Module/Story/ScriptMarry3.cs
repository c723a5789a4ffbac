/*
 * Equals matches any ScriptMarry3 regardless of SceneId or other inherited fields.
 */
namespace Com.Game.Module.Story
{
    public class ScriptMarry3 : ScriptBaseSceneEntry
    {
        public ScriptMarry3()
            : base()
        {
        }

        public override bool Equals(object other)
        {
            return other is ScriptMarry3;
        }
    }
}
