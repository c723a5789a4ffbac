/*
 * Guard tips view on the middle layer with its own open sequence: it initializes on first use,
 * activates the object and runs the after-open step without calling base.OpenView.
 */
using UnityEngine;
using Proto;
using com.game.module.test;
using Assets.Scripts.com.game.module.Tips;

using com.game.Public.Message;
using com.game.data;
 

internal class GuardTips : GuardTipsView
{

    UIPanel panel;
    UIPanel ScrollPanel;


    public GuardTips()
    { 
       
    }
      
    public override ViewLayer layerType
    {
        get { return ViewLayer.MiddleLayer; }
    }
   

    protected override void Init()
    {
        base.Init();

        // The panel found with a null path is the depth base for the scroll panel.
        panel = this.FindInChild<UIPanel>(null);
        ScrollPanel = this.FindInChild<UIPanel>("panel");
    }

    public override void OpenView()
    {
        if (!isInit)
        {
            isInit = true;
            Init(); 
        }

        gameObject.SetActive(true);
        HandleAfterOpenView();
        // Raising the scroll panel one above the outer panel makes its contents draw on top. This
        // is reapplied on every open.
        ScrollPanel.depth = panel.depth + 1;
    }
}
