/*
 * Scene entry equal to any other ScriptMarry2; SceneId and base fields are not part of the
 * comparison.
 */
namespace Com.Game.Module.Story
{
    /// <summary>
    /// 成婚后走路，跳出小剧情
    /// </summary>
    public class ScriptMarry2 : ScriptBaseSceneEntry
    {
        public ScriptMarry2()
            : base()
        {
        }

        public override bool Equals(object other)
        {
            return other is ScriptMarry2;
        }
    }
}
