using com.game;
using com.game.module.test;
using com.net;
using Proto;

/// <summary>
/// The chapter (trial) rewards' requests. The chapter replies belong to ChapterMode, which is not
/// in src yet.
/// </summary>
public class ChapterControl : BaseControl<ChapterControl>
{
    /// <summary>
    /// Claims the reward of one chapter target.
    /// </summary>
    public void Request_150_2(ushort id)
    {
        AppNet.gameNet.send(Module_150.write_150_2(id));
    }

    /// <summary>
    /// Claims a chapter's reward.
    /// </summary>
    public void Request_150_6(byte chapter)
    {
        AppNet.gameNet.send(Module_150.write_150_6(chapter));
    }
}
