/*
 * Scene entry whose Equals matches any ScriptMarry1, without comparing SceneId or other base
 * fields.
 */
namespace Com.Game.Module.Story
{
    /// <summary>
    /// 播片阶段
    /// </summary>
    public class ScriptMarry1 : ScriptBaseSceneEntry
    {
        public ScriptMarry1()
            : base()
        {
        }

        public override bool Equals(object other)
        {
            return other is ScriptMarry1;
        }
    }
}
