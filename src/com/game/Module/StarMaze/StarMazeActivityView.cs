/*
 * Holds the star-maze activity panel and the client side of the star-maze network messages.
 * StarMazeControl binds eleven command ids to reply handlers. Its request methods write a message
 * with Module_74 and send it; some of them open WaitingView, which the matching handler closes
 * before parsing the reply. Replies update StarMazeMode state (position, entry permission, tips,
 * today's pass, the exchange list) or show an error code. The panel stays hidden from Init until a
 * 1002 update from StarMazeMode hands it the activity info. It then fills pooled item rows and
 * counts down the remaining activity time in real time.
 */
using System;
using System.Collections.Generic;
using System.IO;

using UnityEngine;

using PCustomDataType;

using Proto;


using com.game.module.Experience;
using com.game.data;
using com.game.manager;
using com.game.module.SystemData;
using com.game.Public.Message;
using com.game.consts;
using com.game.utils;
using com.game.module.map;
using com.game.Public.Rules;

using com.net;
using com.net.interfaces;
using com.game.module.test;
using Com.Game.Module.Waiting;

using Com.Game.Module.Role;

using Assets.Scripts.com.game.utils.Tile;

namespace com.game.module.StarMaze
{
  class StarMazeActivityView : BaseView<StarMazeActivityView>
  {
    public override string url
    {
      get
      {
        return "UI/StarMazeActivity/StarMazeActivityView.assetbundle";
      }
    }

    public override ViewLayer layerType
    {
      get
      {
        return ViewLayer.MiddleLayer;
      }
    }

    public override bool isDestroy
    {
      get
      {
        return true;
      }
    }

    public override int panelID
    {
      get
      {
        return 158;
      }
    }

    protected override void Init()
    {
      FindInChild<Button>("btn_close").onClick = delegate(GameObject o)
      {
        this.CloseView();
      };
      FindInChild<UIWidgetContainer>("rule").onClick = delegate(GameObject e)
      {
        RulesView.instance.ShowWindow(this.panelID, null);
      };
      lab_countDown = FindInChild<UILabel>("lab_countDown");
      itemList = FindChild("panel/grid").AddMissingComponent<ItemAsynCreater>();
      itemList.itemTemplete = FindChild("panel/grid/item");
      // The view is hidden and GetMazeInfo requested; dataUpdatedWithParam shows it again after
      // the 1002 data arrives, so the panel is not seen before its rows are filled.
      gameObject.SetActive(false);
      Singleton<StarMazeControl>.Instance.GetMazeInfo();
    }

    public override void RegisterUpdateHandler()
    {
      Singleton<StarMazeMode>.Instance.dataUpdatedWithParam += dataUpdatedWithParam;
    }

    public override void CancelUpdateHandler()
    {
      Singleton<StarMazeMode>.Instance.dataUpdatedWithParam -= dataUpdatedWithParam;
    }

    private void dataUpdatedWithParam(object sender, int code, object param)
    {
      if (code == 1002)
      {
        // param is cast directly, so every 1002 notification must carry a
        // StarMazeActivityInfoMsg_74_8.
        Proto.StarMazeActivityInfoMsg_74_8 vo = (Proto.StarMazeActivityInfoMsg_74_8)param;

        List<PCustomDataType.PStarMazeInfo> datas = vo.list;


        for (int i = 0; i < datas.Count; i++)
        {
          PCustomDataType.PStarMazeInfo info = datas[i];

          // Rows come from the ItemAsynCreater pool by index, and each StarMazeItem receives its
          // info and its index.
          StarMazeItem item = itemList.GetPoolItem<StarMazeItem>(i);
          item.setInfo(info, i);
        }

        // remainTime becomes an absolute realtimeSinceStartup deadline, so the countdown ignores
        // Time.timeScale and needs no further server data.
        actTimes = Time.realtimeSinceStartup + vo.remainTime;
        lab_countDown.text = GetDownCountStr();

        gameObject.SetActive(true);
        itemList.Reposition();
      }
    }

    public override void Update()
    {
      if (!IsOpened)
      {
        return;
      }

      // lastUpdateDownCountTime starts at -1, so the first frame after opening refreshes the label
      // at once; after that it is rewritten about once per real second.
      if (Time.realtimeSinceStartup > lastUpdateDownCountTime && lab_countDown != null)
      {
        lab_countDown.text = GetDownCountStr();
        lastUpdateDownCountTime = Time.realtimeSinceStartup + 1;
      }
    }

    public string GetDownCountStr()
    {
      // Seconds left are truncated toward zero: a deadline of 1000.0 at a clock of 940.6 gives 59.
      // Zero or less yields an empty string, which blanks the label when the activity ends.
      int time = (int)(actTimes - Time.realtimeSinceStartup);
      if (time <= 0)
      {
        return string.Empty;
      }
      return TimeUtil.GetTimeHhmmss2(time);
    }

    UILabel lab_countDown;
    ItemAsynCreater itemList;
    float lastUpdateDownCountTime = -1f;
    float actTimes = 0;
  }

  public class StarMazeControl : BaseControl<StarMazeControl>
  {
    protected override void NetListener()
    {
      // Each command id is bound to the handler for its reply; the request methods below only
      // send, and all results arrive through these handlers.
      AppNet.main.addCMD(18945, Fun_74_1);
      AppNet.main.addCMD(18946, Fun_74_2);
      AppNet.main.addCMD(18947, Fun_74_3);
      AppNet.main.addCMD(18948, Fun_74_4);
      AppNet.main.addCMD(18949, Fun_74_5);
      AppNet.main.addCMD(18950, Fun_74_6);
      AppNet.main.addCMD(18951, Fun_74_7);
      AppNet.main.addCMD(18952, Fun_74_8);
      AppNet.main.addCMD(18953, Fun_74_9);
      AppNet.main.addCMD(18954, Fun_74_10);
      AppNet.main.addCMD(18955, Fun_74_11);
    }

    private void Fun_74_11(INetData data)
    {
      StarMazeRightPosMsg_74_11 vo = new StarMazeRightPosMsg_74_11();
      vo.read(data.GetMemoryStream());
      // Pos is stored even when it is 0; only a positive position prunes map points.
      Singleton<StarMazeMode>.Instance.Pos = vo.pos;
      if (vo.pos > 0)
      {
        MapDataVo map = MapParser.Instance.mapDataVo;
        foreach (MapTransferVo transfer in map.transfers)
        {
          SysTransPosVo mapTransPosVo = BaseDataMgr.instance.GetDataById<SysTransPosVo>((uint) transfer.id);
          if (mapTransPosVo != null)
          {
            // Among transfers whose SysTransPosVo type is 4, only those whose sub_type equals Pos
            // keep their map point; the others are disposed.
            if (mapTransPosVo.type == 4 && mapTransPosVo.sub_type != Singleton<StarMazeMode>.Instance.Pos)
            {
              com.u3d.bases.display.effect.MapPointDisplay mapPoint = AppMap.Instance.GetMapPoint(transfer.id.ToString());
              if (mapPoint != null)
              {
                mapPoint.Dispose();
              }
            }
          }
        }
      }
    }

    public void ReqStarMazeEnter()
    {
      MemoryStream ms = Module_74.write_74_1();
      AppNet.gameNet.send(ms);
    }

    private void Fun_74_1(INetData data)
    {
      StarMazeEnterMsg_74_1 msg = new StarMazeEnterMsg_74_1();
      msg.read(data.GetMemoryStream());

      if (msg.code != 0)
      {
        ErrorCodeManager.ShowError(msg.code);
        return;
      }

      // A successful entry resets lastStarMazeMapID to 0 before StarMaze runs.
      Singleton<StarMazeMode>.Instance.lastStarMazeMapID = 0;
      Singleton<StarMazeMode>.Instance.StarMaze();
    }

    public void ReqStarMazeEnterPortal(int pos)
    {
      // Nothing is sent while StarMazeMode.CanEnter is false; Fun_74_6 sets that flag from the
      // server's reply.
      if (!Singleton<StarMazeMode>.Instance.CanEnter)
      {
        return;
      }
      // pos is narrowed to a byte for the message. StarMaze is called right after sending, without
      // waiting for Fun_74_2, which only reports error codes.
      MemoryStream ms = Module_74.write_74_2((byte)pos);
      AppNet.gameNet.send(ms);
      Singleton<StarMazeMode>.Instance.StarMaze();
    }

    private void Fun_74_2(INetData data)
    {
      StarMazeEnterPortalMsg_74_2 msg = new StarMazeEnterPortalMsg_74_2();
      msg.read(data.GetMemoryStream());

      if (msg.code != 0)
      {
        ErrorCodeManager.ShowError(msg.code);
        return;
      }
    }

    public void ReqExchange()
    {
      MemoryStream ms = Module_74.write_74_3();
      AppNet.gameNet.send(ms);
      Singleton<WaitingView>.Instance.OpenView();
    }

    private void Fun_74_3(INetData data)
    {
      // WaitingView is closed first, so it also closes when the reply carries an error code.
      Singleton<WaitingView>.Instance.CloseView();
      StarMazeExchangeMsg_74_3 vo = new StarMazeExchangeMsg_74_3();
      vo.read(data.GetMemoryStream());

      if (vo.code != 0)
      {
        ErrorCodeManager.ShowError(vo.code);
        return;
      }

      // Every reward item is queued in the new-items alert, and addComplete is called once after
      // the loop.
      for (int i = 0; i < vo.reward.Count; i++)
      {
        Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addOneGoods(vo.reward[i].id, vo.reward[i].count, vo.reward[i].bind, false, false);
      }

      Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addComplete(false, false);
    }

    public void ReqExchangeList()
    {
      MemoryStream ms = Module_74.write_74_4();
      AppNet.gameNet.send(ms);
      Singleton<WaitingView>.Instance.OpenView();
    }

    private void Fun_74_4(INetData data)
    {
      Singleton<WaitingView>.Instance.CloseView();
      Proto.StarMazeExchangeInfoMsg_74_4 msg = new Proto.StarMazeExchangeInfoMsg_74_4();
      msg.read(data.GetMemoryStream());
      // No result code is checked here, unlike the refresh reply; the list replaces
      // exchangeGoodsList and DataUpdate(1001) notifies StarMazeMode listeners.
      Singleton<StarMazeMode>.Instance.exchangeGoodsList = msg.info;
      Singleton<StarMazeMode>.Instance.DataUpdate(1001);
    }

    public void ReqRefreshExchange()
    {
      MemoryStream ms = Module_74.write_74_5();
      AppNet.gameNet.send(ms);
      Singleton<WaitingView>.Instance.OpenView();
    }

    private void Fun_74_5(INetData data)
    {
      Singleton<WaitingView>.Instance.CloseView();
      StarMazeRefreshExchangeMsg_74_5 msg = new StarMazeRefreshExchangeMsg_74_5();
      msg.read(data.GetMemoryStream());

      if (msg.code != 0)
      {
        ErrorCodeManager.ShowError(msg.code);
        return;
      }

      // A successful refresh replaces the list the same way as Fun_74_4 and raises 1001 again.
      Singleton<StarMazeMode>.Instance.exchangeGoodsList = msg.info;
      Singleton<StarMazeMode>.Instance.DataUpdate(1001);
    }

    private void Fun_74_6(INetData data)
    {
      global::Proto.StarMazeIsPassMsg_74_6 vo = new global::Proto.StarMazeIsPassMsg_74_6();
      vo.read(data.GetMemoryStream());
      // A nonzero info creates the current map's map points and allows portal entry; zero makes
      // ReqStarMazeEnterPortal send nothing.
      if (vo.info != 0)
      {
        Singleton<MapControl>.Instance.CreateMapPoint(MapParser.Instance.MapId);
        Singleton<StarMazeMode>.Instance.CanEnter = true;
      }
      else
      {
        Singleton<StarMazeMode>.Instance.CanEnter = false;
      }
    }

    private void Fun_74_7(INetData data)
    {
      global::Proto.StarMazeIsInActivityMsg_74_7 vo = new global::Proto.StarMazeIsInActivityMsg_74_7();
      vo.read(data.GetMemoryStream());

      // ShowTips follows info only while the level gate for 158 is open; the hint view below still
      // opens whenever info is nonzero, whatever that gate says.
      if (OpenLevelLimitManager.CheckOpenState(158))
      {
        Singleton<StarMazeMode>.Instance.ShowTips = vo.info != 0 ? true : false;
      }
      else
      {
        Singleton<StarMazeMode>.Instance.ShowTips = false;
      }

      if (vo.info != 0)
      {
        Singleton<ExperienceMode>.Instance.OpenActivityOpenHintView(158);
      }
    }

    public void GetMazeInfo()
    {
      MemoryStream ms = Module_74.write_74_8();
      AppNet.gameNet.send(ms);
      Singleton<WaitingView>.Instance.OpenView();
    }

    private void Fun_74_8(INetData data)
    {
      Singleton<WaitingView>.Instance.CloseView();
      global::Proto.StarMazeActivityInfoMsg_74_8 vo = new global::Proto.StarMazeActivityInfoMsg_74_8();
      vo.read(data.GetMemoryStream());
      // Parsing the rows and notifying the view are left to StarMazeMode.OnUpdateMazeInfo.
      Singleton<StarMazeMode>.Instance.OnUpdateMazeInfo(vo);
    }

    private void Fun_74_9(INetData data)
    {
      global::Proto.StarMazeTodayPassMsg_74_9 vo = new global::Proto.StarMazeTodayPassMsg_74_9();
      vo.read(data.GetMemoryStream());
      // Any nonzero state counts as passed today.
      Singleton<StarMazeMode>.Instance.TodayPass = vo.state == 0 ? false : true;
    }

    // 请求扫荡
    public void RequestSaoDang()
    {
      // The sweep count is the number of item 100021 in the bag; with none, a message is shown and
      // nothing is sent.
      uint count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(100021, -1);

      if (count <= 0)
      {
        MessageManager.Show(LanguageManager.GetWord("StarMazeControl_100"));
        return;
      }

      // The count is capped at 255 so it fits the byte field: 300 items send 255.
      count = Math.Min(255, count);
      RequestSaoDang((byte)count);
    }

    /// <summary>
    /// Sends the given count with no bag check; the reply is handled in Fun_74_10.
    /// </summary>
    public void RequestSaoDang(byte times)
    {
      MemoryStream ms = Proto.Module_74.write_74_10(times);
      AppNet.gameNet.send(ms);
    }

    private void Fun_74_10(INetData data)
    {
      global::Proto.StarMazeMopUpMsg_74_10 msg = new global::Proto.StarMazeMopUpMsg_74_10();
      msg.read(data.GetMemoryStream());

      // Only a failure code is acted on; a successful reply leads to no further step in this
      // handler.
      if (msg.code != 0)
      {
        ErrorCodeManager.ShowError(msg.code);
        return;
      }
    }
    
  }
}
