/*
 * Previews the first two rewards of function-trailer record 6 in slots item0 and item1. The close
 * button closes the view. Get closes it and plays main effect 20045, which is moved to the
 * UIEffect layer once loaded. The view also closes itself about 10 seconds after Init.
 */
using com.game.data;
using com.game.manager;

using com.game.module.test;
using com.game.module.effect;
using UnityEngine;
using com.game;

namespace com.game.module.Task
{
    class TaskLoveView : BaseView<TaskLoveView>
    {
        public override string url
        {
            get
            {
                return "UI/Task/TaskLoveView.assetbundle";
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
        SysFunctionTrailerVo ftVo;
        float closeTime;
        protected override void Init()
        {
            FindInChild<UIWidgetContainer>("btn_close").onClick = delegate (GameObject o) {
                CloseView();
            };

            FindInChild<UIWidgetContainer>("btn_get").onClick = OnGet;
            // reward must hold at least two entries, since indexes 0 and 1 are read below.
            ftVo = BaseDataMgr.instance.GetDataById<SysFunctionTrailerVo>(6);

            ItemContainer item0 = FindChild("item0").AddComponent<ItemContainer>().initContainer();
            item0.setGoods(ftVo.reward[0]);
            item0.updateGoodsSprite();

            ItemContainer item1 = FindChild("item1").AddComponent<ItemContainer>().initContainer();
            item1.setGoods(ftVo.reward[1]);
            item1.updateGoodsSprite();

            // realtimeSinceStartup is unaffected by Time.timeScale, so the 10-second timeout runs
            // even while the game is paused.
            closeTime = Time.realtimeSinceStartup + 10f;
        }


        private void OnGet(GameObject go)
        {
            CloseView();

            string effectId = "20045";
            EffectMgr.Instance.CreateMainEffect(effectId, Vector3.zero, true, null, true, 0, 0, EffectLoadComplete);
        }

        private void EffectLoadComplete(GameObject go)
        {
            // Moves the loaded effect and its children onto the UIEffect layer.
            NGUITools.SetLayer(go,LayerMask.NameToLayer("UIEffect"));
        }

        public override void Update()
        {
            // Checked every frame; once the deadline set in Init passes, the view closes without
            // any click.
            if(Time.realtimeSinceStartup > closeTime){
                CloseView();
            }
        }

    }
}
