/*
 * Plays a flower-drop event on the top UI layer. An effect or a timer bounds how long the view
 * stays open, while clickable flowers appear one at a time. Each click may reveal one of the award
 * items carried by the server message. Awards from FlowerEffectMsg_52_9 are expanded into one list
 * entry per unit and drawn down as flowers are clicked, and each item won is reported with
 * request10. Only the head of the flowers list is ever active, so list order is click order.
 * Closing the view asks FlowerControl for the next queued drop.
 */
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.module.effect;
using com.game.module.test;
using com.game.Public.Message;
using com.game.sound;
using com.game.utils;
using UnityEngine;
using Random = UnityEngine.Random;
using Com.Game.Module.Manager;
using System;
using PCustomDataType;
using Proto;
namespace Assets.Scripts.com.game.module.Flower
{
    class FlowerDropView : BaseView<FlowerDropView>
    {
        private GameObject effectParent;
        private GameObject flowerParent;
        private GameObject flowerBaseSp;
        private int flowerWidth;
        /// <summary>
        /// Margins kept between the random flower positions and the edges of the 960-wide layout
        /// area.
        /// </summary>
        private int xPadding = 100;
        private int yPadding = 90;
        /// <summary>
        /// Remaining flowers in click order; only index 0 is shown at a time.
        /// </summary>
        private List<GameObject> flowers;
        private Bezier[] flowerBeziers;
        private int[] flowerFrames;
        private EffectControler effectControler;
        private FlowerEffectMsg_52_9 data;
        private FlowerType flowerType;
        /// <summary>
        /// Holds one entry per award unit, so an item with count 2 appears twice.
        /// </summary>
        private List<uint> awardList = new List<uint>();
        private bool startDrop = false;
        public override bool IsCloseCantrol
        {
            get
            {
                return false;
            }
        }
        public override string url
        {
            get { return "UI/Flower/FlowerDropView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopUILabyer; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        protected override void Init()
        {
            effectParent = FindChild("effect");
            flowerParent = FindChild("flower");
            flowerBaseSp = FindChild("flower/0");
            flowerWidth = NGUITools.FindInChild<UISprite>(flowerBaseSp, "flower").width;
        }
        /// <summary>
        /// Opening without a message leaves awardList empty, so every click is a miss and request10
        /// is never sent.
        /// </summary>
        public void OpenView(FlowerType type)
        {
            data = null;
            flowerType = type;
            OpenView();
        }

        public void OpenView(FlowerEffectMsg_52_9 data)
        {
            this.data = data;
            flowerType = (FlowerType)data.type;
            OpenView();
        }

        private void EffectPlayEnd()
        {
          CloseView();
        }

        private void EffectLoadComplete(GameObject go)
        {
            if (effectParent != null)
            {
                // The controller is kept so ClearEffect can stop it, and the layer change makes
                // the effect render with this view.
                effectControler = go.GetComponent<EffectControler>();
                NGUITools.SetLayer(go, effectParent.layer);
                
            }
        }

        private void ClearEffect()
        {
            if (effectControler != null)
            {
                if (effectControler.Effect != null)
                {
                    // The played callback is detached first, so a discarded effect does not call
                    // EffectPlayEnd and close the view.
                    effectControler.Effect.PlayedCallback = null;
                }
                effectControler.Clear(false);
                effectControler = null;
            }
        }

       protected override void HandleBeforeCloseView()
        {
            ClearEffect();
            startDrop = false;
            flowers.Clear();
            awardList.Clear();
        }
       
        public override void CloseView()
        {
            base.CloseView();
            // Runs after the base close with the open check off, so the next queued drop in
            // FlowerMode starts right away.
            Singleton<FlowerControl>.Instance.CheckPlayFlowerDrop(false);
        }

        protected override void HandleAfterOpenView()
        {
            
            SoundMgr.Instance.PlayUIAudio("3027");
            ClearEffect();
            
            //播放特效 时间
            if (flowerType == FlowerType.three)
            {
                var effectUrl = "20045";
                EffectMgr.Instance.CreateMainEffect(effectUrl, Vector3.zero, true, EffectPlayEnd, true, 0, 0.0f, EffectLoadComplete
                    );
            } else
            {
                vp_Timer.In(12.233f, () => { EffectPlayEnd(); });
            }

            awardList.Clear();
            // For example, awardGoods of id 501 count 2 and id 502 count 1 give awardList [501,
            // 501, 502].
            if (data != null)
            foreach (PCustomDataType.PGoodsSimple award in data.awardGoods)
            {
                for (int i = 0; i < award.count; i++)
                {
                    awardList.Add(award.id);
                }

            }

            createFlowers();

            // The first flower appears 2 s after opening; the later ones are revealed one by one
            // from onFlowerClick.
            vp_Timer.In(2, () =>
            {
                if (gameObject != null && flowers != null && 0 < flowers.Count)
                {
                    flowers[0].SetActive(true);
                }
            });
        }

        private void createFlowers()
        {
            flowers = null;
            int num = 0; ;
            // Type three gets 2 or 3 flowers, since integer Range excludes 4. Every other type
            // gets none, so only the timer runs.
            if (flowerType == FlowerType.three)
            {
                num = UnityEngine.Random.Range(2, 4);
            }
            flowers = new List<GameObject>();

            float width = 960;
            // Height keeps the screen's aspect ratio in the 960-wide space. On a 1920x1080 screen
            // it is 540, so x falls in -380..380 and y in -180..180.
            float height = width * Screen.height / Screen.width;
            Transform tf = null;
            // Loops up to the larger of the existing child count and the wanted count. Existing
            // children are reused, surplus ones are hidden, and missing ones are cloned from the
            // template.
            for (int i = 0; i < Math.Max(num, flowerParent.transform.childCount); i++)
            {
                if (i < flowerParent.transform.childCount) tf = flowerParent.transform.GetChild(i);
                else tf = null;

                if (i >= num)
                {
                    if (tf != null) tf.gameObject.SetActive(false);
                    continue;
                }
                if (tf == null)
                {
                    tf = NGUITools.AddChild(flowerParent, flowerBaseSp).transform;
                    tf.gameObject.name = i.ToString();
                }
                tf.gameObject.SetActive(true);
                UISprite sp = NGUITools.FindInChild<UISprite>(tf.gameObject, "flower");
                NGUITools.SetActive(sp, true);
                NGUITools.FindChild(tf.gameObject, "itemIcon").SetActive(false);
                sp.spriteName = flowerType == FlowerType.three ? "flower_icon_2" : "flower_icon_2";
                tf.localRotation = Quaternion.AngleAxis(UnityEngine.Random.Range(0, 360), Vector3.forward);
                tf.localPosition = new Vector2(
                    Random.Range(-width / 2 + xPadding, width / 2 - xPadding),
                    Random.Range(-height / 2 + yPadding, height / 2 - yPadding));
                tf.GetComponent<UIWidgetContainer>().onClick = onFlowerClick;
                // Each flower is hidden after setup; HandleAfterOpenView and onFlowerClick reveal
                // them in order.
                tf.gameObject.SetActive(false);
                flowers.Add(tf.gameObject);
            }
        }

        private void onFlowerClick(GameObject go)
        {
            // Removing the handler first stops a second click on the same flower from drawing
            // another award.
            go.GetComponent<UIWidgetContainer>().onClick = null;
            uint awardId = 0;
            // The win chance is awards left divided by flowers left, so 2 awards over 3 flowers
            // gives about 0.67. When awards are at least as many as flowers the rate is at least 1
            // and every click wins.
            float rate = awardList.Count / (flowers.Count * 1.0f);
            if (rate > 0 && Random.Range(0.0f, 1.0f) <= rate)
            {
                int index = UnityEngine.Random.Range(0, awardList.Count);
                awardId = awardList[index];
                awardList.RemoveAt(index);
            }

            if (awardId > 0)
            {
                SoundMgr.Instance.PlayUIAudio("3005");
                NGUITools.SetActive(NGUITools.FindInChild<UISprite>(go, "flower"), false);
                SysItemVo item = BaseDataMgr.instance.GetDataById<SysItemVo>(awardId);
                UISprite icon = NGUITools.FindInChild<UISprite>(go, "itemIcon");
                NGUITools.SetActive(icon, true);
                icon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
                icon.spriteName = item.icon.ToString();
                TweenScale tween = icon.GetComponent<TweenScale>();
                tween.PlayForward();
                vp_Timer.In(tween.duration + 0.01f, () =>
                {
                    if (gameObject != null && go != null)
                    {
                        go.SetActive(false);
                    }
                });
                // Tells the server which award was taken for this drop effect.
                Singleton<FlowerControl>.Instance.request10(data.effectId, awardId);
                MessageManager.Show(string.Format(LanguageManager.GetWord("FlowerDropView_100"), item.name), MessageManager.ShowType.NORMAL);
            }
            else
            {
                go.SetActive(false);
                MessageManager.Show(string.Format(LanguageManager.GetWord("FlowerDropView_200")), MessageManager.ShowType.NORMAL);
            }
            // The clicked flower is always the head, because only the head is active. Removing it
            // and showing the next one keeps that true.
            flowers.RemoveAt(0);
            if (flowers.Count > 0)
            {
                flowers[0].SetActive(true);
            }
        }
    }
}
