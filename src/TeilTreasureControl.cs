using System.IO;
using com.game;
using com.game.module.test;
using Proto;

/// <summary>
/// The treasure event's requests (module 165). Their replies have no messages in Proto/ yet, so
/// nothing is registered for them and TeilTreasureModel is not filled from the server.
/// </summary>
public class TeilTreasureControl : BaseControl<TeilTreasureControl>
{
    //请求界面信息
    public void Request_165_1()
    {
        MemoryStream ms = Module_165.write_165_1();
        AppNet.gameNet.send(ms);
    }

    //请求填充卡片: opens the event for the whole server
    public void Request_165_2()
    {
        MemoryStream ms = Module_165.write_165_2();
        AppNet.gameNet.send(ms);
    }

    //请求充值回调: joins the opened event
    public void Request_165_3()
    {
        MemoryStream ms = Module_165.write_165_3();
        AppNet.gameNet.send(ms);
    }

    //请求开宝箱: claims the path box with this reward id
    public void Request_165_4(uint boxId)
    {
        MemoryStream ms = Module_165.write_165_4(boxId);
        AppNet.gameNet.send(ms);
    }

    //请求直接领取宝箱: claims the score of this treasure task
    public void Request_165_5(uint eventId)
    {
        MemoryStream ms = Module_165.write_165_5(eventId);
        AppNet.gameNet.send(ms);
    }
}
