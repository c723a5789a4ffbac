/*
 * Routes a panel id to the screen that matches it, and holds small UI helpers. OpenGoodsGuidePanel
 * forwards to OpenPanel, which handles a few ids without closing anything. For every other id it
 * closes all views, re-shows the main view object, then picks a target by id and falls back to the
 * UI guide lookup. The tween, scale and parent helpers share no state with the routing or with
 * each other.
 */
using com.game.module.test;
using XLua;

/**
* @info 常规跳转处理集中处理
*
*/
[Hotfix(HotfixFlag.Stateless)]
public class CommonMode : BaseMode<CommonMode>
{
    
    //打开商城物品的引导界面
    public void OpenGoodsGuidePanel(int panelId, com.game.module.Mall.OpenShopViewCallBack openShopCallBack, uint goodsId, Assets.Scripts.com.game.module.Role.Goods.GuideSourceItemVO vo)
    {
        // Only reorders the arguments; all of the routing happens in OpenPanel.
        this.OpenPanel(panelId, goodsId, openShopCallBack, vo);
    }

    /**
     *  parm1:shoptype parm2:shopIndex
    */
    public void OpenPanel(int panelId, uint goodsId = 0, com.game.module.Mall.OpenShopViewCallBack openShopCallBack = null, Assets.Scripts.com.game.module.Role.Goods.GuideSourceItemVO vo = null)
    {
        // With guildId 0, id 47 only shows an alert with no callback; with a guild it falls
        // through to the default case below. Ids 42, 446 and 309 and the default case read
        // vo.parm1, so callers must pass a non-null vo for them.
        if (panelId == 47 && com.game.vo.MeVo.instance.guildId == 0)
        {
            com.game.Public.Confirm.ConfirmMgr.Instance.ShowOkCancelAlert(LanguageManager.GetWord("GoodsGuideToGetView_500"), com.game.Public.Confirm.ConfirmCommands.OK_CANCEL, null);
        }
        else if (panelId == 140)
        {
            Singleton<Assets.Scripts.com.game.module.Role.Goods.GoodsGuideToGetView>.Instance.OpenTheView(900003);
        }
        else if (panelId == 42)
        {
            if (vo.parm1 > 0)
            {
                // Nothing opens when parm1 is 0 or less; otherwise parm1 is narrowed to a byte.
                Singleton<Com.Game.Module.OffHook.OffHookQuickBuyView>.Instance.InitOpenView(goodsId, (byte)vo.parm1);
            }
        }
        else
        {
            ViewManager.CloseAllView();
            // After CloseAllView, the main view object is set active again if it is still in the
            // open list.
            if (ViewManager.openViewList.Contains(Singleton<com.game.module.main.MainView>.Instance))
            {
                Singleton<com.game.module.main.MainView>.Instance.gameObject.SetActive(true);
            }
            switch (panelId)
            {
                case 138:
                    {
                        Singleton<ExperienceView>.Instance.OpenSubView(ExperienceView.SubViewType.DailyTask, panelId);

                        break;
                    }

                case 446:
                    {
                        if (vo.parm1 > 0)
                        {
                            // parm1 picks the shop type for the lookup. The shop opens only when
                            // the goods are found, and this is the only case that forwards
                            // openShopCallBack.
                            PCustomDataType.PLimitGoods plimitGoods = Singleton<com.game.module.Mall.MallMode>.Instance.GetPLimitgoods((byte)vo.parm1, goodsId);
                            if (plimitGoods == null)
                            {
                                com.game.Public.Message.MessageManager.Show("商城暂无该商品");
                            }
                            else {
                                Singleton<com.game.module.Mall.MallShopView>.Instance.OpenView((com.game.module.Mall.MallShopView.OpenType)vo.parm1, (byte)vo.parm2, openShopCallBack, false);
                            }
                        }
                        break;
                    }

                case 309:
                    {
                        if (vo.parm1 > 0)
                        {
                            Singleton<Assets.Scripts.com.game.module.MagicCrystalExchange.ExchangeView>.Instance.OpenView((uint)vo.parm1, goodsId);
                        }
                        break;
                    }

                case 329:
                    {
                        // goodsId reaches the conversion view through its field, so it is set
                        // before the credit shop opens.
                        Singleton<com.game.module.Mall.ConversionView>.Instance.goodsid = goodsId;
                        Singleton<com.game.module.Mall.MallShopView>.Instance.OpenView(com.game.module.Mall.MallShopView.OpenType.Credit);
                        break;
                    }

                case 423:
                    {
                        // Closes views a second time, then opens the daily-task sub view with 7
                        // rather than the panel id.
                        ViewManager.CloseAllView();
                        Singleton<ExperienceView>.Instance.OpenSubView(ExperienceView.SubViewType.DailyTask, 7);
                        break;
                    }

                case 532:
                    {
                        com.game.module.Task.TaskVo taskVo = Singleton<com.game.module.Task.TaskModel>.Instance.GetTaskVoByType(com.game.module.Task.TaskType.Exp);
                        com.game.module.Task.TaskUtil.DoTask(taskVo);
                        break;
                    }

                default:
                    // Any id not matched above, including 47 for a player with a guild, is passed
                    // on together with parm1.
                    Assets.Scripts.com.game.consts.UIGuideConst.openByUIGuideID(panelId, vo.parm1);
                    break;
            }
        }


    }
    //获取统一的弹框动画效果
    public TweenPlay GetOpenViewAlphaTween(UnityEngine.GameObject gameObject)
    {
        // Settings are applied only to a newly added TweenAlpha (0 to 1 over 0.5 seconds, ease
        // in-out), and an existing one is kept as it is. The TweenPlay is returned, not the alpha
        // tween.
        TweenAlpha tw = gameObject.FindInChild<TweenAlpha>();
        if (tw == null)
        {
            tw = gameObject.AddComponent<TweenAlpha>();
            tw.duration = 0.5f;
            tw.from = 0f;
            tw.to = 1f;
            tw.method = UITweener.Method.EaseInOut;
        }
        TweenPlay tp = gameObject.FindInChild<TweenPlay>();
        if (tp == null)
        {
            tp = gameObject.AddComponent<TweenPlay>();
        }
        return tp;
    }

    //获取最小时间缩放
    public float GetfloatMinValue(float value)
    {
        // Returns the larger of value and 1, so 0.5 gives 1 and 2.5 gives 2.5. NaN gives 1 because
        // the comparison is false.
        float min = 1;

        if (value > 1)
        {
            min = value;
        }

        return min;
    }


    /**
* 判断child 是否是parent的子
*
* 
*/
    public static bool IsChild(UnityEngine.GameObject parent, UnityEngine.GameObject child)
    {
        // Walks up one parent at a time, so any ancestor counts. With A over B over C, IsChild(A,
        // C) checks B, then finds that B's parent is A and returns true. Reaching a root returns
        // false.
        if (child.transform.parent == null)
        {
            return false;
        }
        if (child.transform.parent == parent.transform)
        {
            return true;
        }
        return IsChild(parent, child.transform.parent.gameObject);
    }


}
