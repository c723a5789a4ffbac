/*
 * Shows the player's kill-streak counter with a draining timer bar, and plays an upgrade effect
 * when a tracked global buff gains a level. Update polls SkillMode.SeqKill every frame and shows
 * or hides the whole view from it. A SkillMode event with code 9 replays the streak effect and
 * clears the labels. UpdateBuffList keeps the last seen level of buff 100091 in curBuffLvl so it
 * can tell a level-up from a first sighting.
 */
using com.game.module.effect;
using com.game.module.test;
using com.game.module.Role;
using com.game.utils;
using UnityEngine;
using Com.Game.Module.Buff;
using com.game.manager;
using com.game.module.Mall;
using com.game.Public.Message;
using com.net.debug;
using com.net;
using Com.Game.Module.Story;
using System.Collections.Generic;
using Com.Game.Module.Role;
using com.game.module.core;
using com.game.module.Task;
using com.game.data;
using com.game.vo;
using com.game.module.map;

using vp_timer = global::vp_Timer;
using com.game;

namespace com.game.module.main
{
    class SeqKillView : BaseView<SeqKillView>
    {
        private UILabel labKill;
        private UILabel labBuff;
        private UISprite sliderTime;


        private UISprite lv;
        GameObject seqEffect;

        GameObject disPlay;

        private EffectControler _effectBgControler;

        bool is_haveBuff;

        List<BuffData> buffVolist;
        /// <summary>
        /// -1 means the buff has not been seen yet; 0 means it was seen before and is now gone.
        /// </summary>
        int curBuffLvl = -1;

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        protected override void Init()
        {
            labKill = FindInChild<UILabel>("seq");
            labBuff = FindInChild<UILabel>("buff");
            sliderTime = FindInChild<UISprite>("time");
            lv = FindInChild<UISprite>("lv");

            // The effect loads asynchronously; until the callback runs seqEffect stays null and
            // code 9 events skip replaying it.
            if(seqEffect==null)
            {
                string url = UrlUtils.GetUIEffectUrl("40701");
                AssetManager.Instance.LoadAsset<GameObject>(url, (obj) =>
                {
                    seqEffect = GameObject.Instantiate(obj);

                    CommonEffectControler.DoGameObject(seqEffect, url);

                    // Placed at the timer sprite's origin and moved onto the sprite's layer; it
                    // starts hidden until the first code 9 event.
                    seqEffect.transform.parent = sliderTime.transform;
                    seqEffect.transform.localPosition = Vector3.zero;
                    seqEffect.transform.localScale = Vector3.one;
                    seqEffect.SetActive(false);
                    NGUITools.SetLayer(seqEffect, sliderTime.gameObject.layer);
                });
            }
            
        }

        protected override void HandleAfterOpenView()
        {
            // Hidden on open; Update shows it once there is a live streak.
            gameObject.SetActive(false);
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<SkillMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
        }

        public override void CancelUpdateHandler() 
        {
            Singleton<SkillMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
        }

        void DataUpdatedWithParam(object sender, int code, object param)
        {
            if (code == 9)
            {
                // Turning the effect off and on again restarts it even if it is still playing.
                if (seqEffect != null)
                {
                    seqEffect.SetActive(false);
                    seqEffect.SetActive(true);
                }
                labKill.text = null;
                NGUITools.SetActive(lv, false);
                labBuff.text = null;
            }
        }

        public void UpdateBuffList()
        {
            is_haveBuff = false;
            // Only global buffs are considered; the loop then looks for id 100091 among them.
            buffVolist = MeVo.instance.FindtBuffAll(e => VoUtils.IsGlobalBuff(e.pBuff));
            for (int i = 0; i < buffVolist.Count; i++)
            {
                // Trace: starting at -1, level 2 appears, is stored, and the method returns with
                // no effect; later level 3 appears, 2 < 3, so the upgrade effect plays and 3 is
                // stored. If the buff then disappears the level drops to 0, so when it returns at
                // level 1 the effect plays again.
                if(buffVolist[i].id == 100091 && curBuffLvl < buffVolist[i].pBuff.lvl)
                {
                    if(curBuffLvl == -1)
                    {
                        curBuffLvl = buffVolist[i].pBuff.lvl;
                        return;
                    }
                    else
                    {
                        curBuffLvl = buffVolist[i].pBuff.lvl;
                        //加升级表现
                        disPlay = GameObject.Find("MeDisplay");
                        Effect effect = new Effect();
                        effect.URL = UrlUtils.GetMainEffectUrl("66951");
                        effect.BasePosition = disPlay.transform.position;
                        effect.Target = disPlay;
                        EffectMgr.Instance.CreateSkillEffect(effect, true, true);
                    }
                }
                if(buffVolist[i].id == 100091)
                {
                    
                    is_haveBuff = true;

                    curBuffLvl = buffVolist[i].pBuff.lvl;
                }
                
            }
            // Resetting to 0 rather than -1 means the buff's next appearance counts as an upgrade.
            if(!is_haveBuff)
            {
                curBuffLvl = 0;
            }
            
        }

        void UpdateSeqKill(SeqKillData seqKill)
        {
            // Hidden when there is no streak, the count is zero or below, or its end time has
            // passed on the real-time clock.
            if(seqKill == null  || seqKill.count <= 0 || seqKill.endTime < Time.realtimeSinceStartup)
            {
                gameObject.SetActive(false);
            }
            else
            {
                gameObject.SetActive(true);
                labKill.text = "" + seqKill.count;

                // Fraction of the streak window left, e.g. cd 10 with 4 s remaining gives a fill
                // of 0.4.
                sliderTime.fillAmount = (seqKill.endTime - Time.realtimeSinceStartup) / seqKill.cd;
            }
        }

        public override void Update()
        {
            UpdateSeqKill(Singleton<SkillMode>.Instance.SeqKill);
        }
    }
}
