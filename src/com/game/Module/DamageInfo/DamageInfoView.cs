/*
 * Shows the end-of-fight screen that compares each side's attack and defence, and in arena mode
 * first shows a rank result panel with rewards and a countdown that closes it. OpenView stores the
 * arena flag and callback before opening. Init binds the widgets, and HandleAfterOpenView resets
 * the rank panel, chooses which panel to show and fills both damage grids through UpdateValue and
 * SetPlayer. In arena mode the view closes through TipsCloseOnClick or the countdown, and both
 * call ArenaMode.ApplyArenaInfo before CloseView. HandleBeforeCloseView then runs the stored
 * callback and clears the player's SoloMapPetList.
 */
using Com.Game.Module.Arena;
using com.game.module.effect;
using com.game.module.fight.arpg;
using com.game.module.test;
using com.game.vo;
using UnityEngine;

namespace com.game.module.DamageInfo
{
    /// <summary>
    /// Has two panels: Damageinfo holds the per-member attack and defence bars, and NewRankTips
    /// holds the arena result. Only arena mode uses NewRankTips.
    /// </summary>
    class DamageInfoView : BaseView<DamageInfoView>
    {
        UIGrid gri_left, gri_right;
        Callback callBack;

        static CacheDamageVo[] _DamageVos;
        UILabel time;
        GameObject Damageinfo;
        bool isArena;
        GameObject NewRankTips;
        UISprite zs1, zs2, zs3;
        UILabel curRank,
                historyTopRank,
                upRank,
                challengeAward1,
                challengeAward2,
                challengeAward3;
        Button btn_damageinfo;

        /// <summary>
        /// Static rank used as the rank before the fight. OpenNewRankTips subtracts the new arena
        /// rank from it to show how many places were gained.
        /// </summary>
        public static uint curMyRank = 0;
        ArenaVo arenaViewInfo = new ArenaVo();

        private GameObject myInfo, otherInfo, rankChange, rankNoChange, rewardTips, reward, effect;
        private UISprite spr_tips, spr_bg, spr_titleBg;
        /// <summary>
        /// Handle for the arena countdown timer, so a new countdown can cancel an old one instead
        /// of running beside it.
        /// </summary>
        private vp_Timer.Handle autoStepHandler = new vp_Timer.Handle();

        public override string url
        {
            get { return "UI/DamageInfo/DamageInfoView.assetbundle"; }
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
            Damageinfo = FindChild("Damageinfo");
            gri_left = FindInChild<UIGrid>("Damageinfo/Left/list");
            gri_right = FindInChild<UIGrid>("Damageinfo/Right/list");
            spr_titleBg = FindInChild<UISprite>("Damageinfo/bg/bg");
            // In arena mode this only hides the damage panel and leaves the rank panel beneath it.
            // Otherwise it closes the whole view.
            FindInChild<Button>("Damageinfo/btn_close").onClick = delegate
            {
                if (isArena)
                {
                    Damageinfo.SetActive(false);
                }
                else
                {
                    CloseView();
                }
            };
            // Starts hidden; HandleAfterOpenView decides whether to show it.
            Damageinfo.SetActive(false);

            // Reward
            NewRankTips = FindInChild<Transform>("NewRankTips").gameObject;
            curRank = FindInChild<UILabel>("NewRankTips/window/body/txt_title");
            historyTopRank = FindInChild<UILabel>("NewRankTips/window/body/HistoryTop/Value");
            upRank = FindInChild<UILabel>("NewRankTips/window/body/RankChange/Value");
            challengeAward1 = FindInChild<UILabel>("NewRankTips/window/body/ChallengeAward/Value1");
            challengeAward2 = FindInChild<UILabel>("NewRankTips/window/body/ChallengeAward/Value2");
            challengeAward3 = FindInChild<UILabel>("NewRankTips/window/body/ChallengeAward/Value3");
            zs1 = FindInChild<UISprite>("NewRankTips/window/body/ChallengeAward/zs1");
            zs2 = FindInChild<UISprite>("NewRankTips/window/body/ChallengeAward/zs2");
            zs3 = FindInChild<UISprite>("NewRankTips/window/body/ChallengeAward/zs3");
            FindInChild<Button>("NewRankTips/window/btn_close").onClick = TipsCloseOnClick;
            time = FindInChild<UILabel>("NewRankTips/window/time");
            time.text = string.Empty;
            NewRankTips.SetActive(false);
            btn_damageinfo = FindInChild<Button>("NewRankTips/window/btn_Damageinfo");
            // Lets the arena result panel open the damage panel on top of itself; the damage
            // panel's close button hides it again.
            btn_damageinfo.onClick = delegate { Damageinfo.SetActive(true); };

            myInfo = FindChild("NewRankTips/window/body/my");
            otherInfo = FindChild("NewRankTips/window/body/other");
            rankChange = FindChild("NewRankTips/window/body/RankChange");
            rankNoChange = FindChild("NewRankTips/window/body/RankNoChange");
            rewardTips = FindChild("NewRankTips/window/body/reward");
            reward = FindChild("NewRankTips/window/body/ChallengeAward");
            effect = FindChild("NewRankTips/window/head");
            spr_bg = FindInChild<UISprite>("NewRankTips/window/body/background");

            spr_tips = FindInChild<UISprite>("NewRankTips/window/body/reward/bg");
        }

        protected override void HandleAfterOpenView()
        {
            // Resets every optional child of the rank panel so the win and lose branches in
            // OpenNewRankTips start from a hidden state.
            myInfo.SetActive(false);
            otherInfo.SetActive(false);
            rankChange.SetActive(false);
            rankNoChange.SetActive(false);
            rewardTips.SetActive(false);
            reward.SetActive(false);

            if (isArena)
            {
                OpenNewRankTips();
                NewRankTips.SetActive(true);

                autoStepHandler.Cancel();
                // The label first shows step + 1, which is 10. The timer then fires 10 times, one
                // second apart, showing 9 down to 0. On the tenth tick step drops to -1 and the
                // view closes after about 10 seconds.
                int step = 9;
                time.text = string.Format(LanguageManager.GetWord("DamageInfoView_500"), step + 1);
                vp_Timer.In(1f, () =>
                {
                    time.text = string.Format(LanguageManager.GetWord("DamageInfoView_500"), step);
                    step--;
                    // Closes only while the view's object still exists and is active, so a view
                    // already closed by the button is not handled twice.
                    if (step < 0 && gameObject != null && gameObject.activeSelf)
                    {
                        Singleton<ArenaMode>.Instance.ApplyArenaInfo();
                        CloseView();
                    }
                }, step + 1, autoStepHandler);
            }
            else
            {
                Damageinfo.SetActive(true);
            }
            // Runs in both modes, so the damage grids are filled even while the arena panel hides
            // them.
            UpdateValue();
        }

        protected override void HandleBeforeCloseView()
        {
            if (callBack != null) callBack();
            // UpdateValue adds up this list, so clearing it here means the next open counts only
            // pets added after this point.
            MeVo.instance.SoloMapPetList.Clear();
        }

        /// <summary>
        /// Adds each side's player value to the values of its pets to get the side's totals. These
        /// totals are the denominators for that side's bars. Example: player attack 600 and pets
        /// 300 and 100 give a total of 1000, so the player's bar is 0.6.
        /// </summary>
        private void UpdateValue()
        {
            double att1 = MeVo.instance.CacheDamageVo.Att;
            double def1 = MeVo.instance.CacheDamageVo.Def;
            double att2 = Singleton<ArenaMode>.Instance.vsPlayerAttr.CacheDamageVo.Att;
            double def2 = Singleton<ArenaMode>.Instance.vsPlayerAttr.CacheDamageVo.Def;

            for (int i = 0; i < MeVo.instance.SoloMapPetList.Count; i++)
            {
                PetVo vo = MeVo.instance.SoloMapPetList[i];
                att1 += vo.CacheDamageVo.Att;
                def1 += vo.CacheDamageVo.Def;
            }
            for (int i = 0; i < Singleton<ArenaMode>.Instance.vsPlayerAttr.SoloMapPetList.Count; i++)
            {
                PetVo vo = Singleton<ArenaMode>.Instance.vsPlayerAttr.SoloMapPetList[i];
                att2 += vo.CacheDamageVo.Att;
                def2 += vo.CacheDamageVo.Def;
            }
            SetPlayer(att1, def1, MeVo.instance, gri_left);
            SetPlayer(att2, def2, Singleton<ArenaMode>.Instance.vsPlayerAttr, gri_right);
        }

        /// <summary>
        /// Asks for one row per pet plus one. Row 0 is the player, with head icon and name, and row
        /// i is pet i - 1, with item icon and quality background.
        /// </summary>
        private void SetPlayer(double maxAtt, double maxDef, PlayerVo vo, UIGrid grid)
        {
            var list = VoUtils.GetGameObjList(grid, vo.SoloMapPetList.Count + 1);
            for (int i = 0; i < list.Count; i++)
            {
                if (i == 0)
                {
                    NGUITools.FindInChild<UISprite>(list[i], "icon").SetHeadIcon(vo.custom_icon, vo.job, vo.sex, vo._changJobLevel, true);
                    NGUITools.FindInChild<UILabel>(list[i], "name").text = vo.Name;
                    UpdateValue(list[i], vo.CacheDamageVo.Att, maxAtt, vo.CacheDamageVo.Def, maxDef);
                }
                else
                {
                    NGUITools.FindInChild<UILabel>(list[i], "name").text = vo.SoloMapPetList[i - 1].SysPet.name;
                    NGUITools.FindInChild<UISprite>(list[i], "icon").SetItemIcon(vo.SoloMapPetList[i - 1].SysPet.head_icon);
                    NGUITools.FindInChild<UISprite>(list[i], "iconBg").SetBg((int)vo.SoloMapPetList[i - 1].SysPet.quality);
                    UpdateValue(list[i], vo.SoloMapPetList[i - 1].CacheDamageVo.Att, maxAtt, vo.SoloMapPetList[i - 1].CacheDamageVo.Def, maxDef);
                }
            }
        }

        /// <summary>
        /// Each bar is the member's share of its side's total. A zero total gives 0 instead of
        /// dividing by zero. The percent label is truncated to two decimals, not rounded: 1234 of
        /// 5000 gives 0.2468, then 2468, then 24.68%.
        /// </summary>
        private void UpdateValue(GameObject obj, double att, double maxAtt, double def, double maxDef)
        {
            NGUITools.FindInChild<UISlider>(obj, "att").value = (float)(maxAtt == 0 ? 0 : att / maxAtt);
            NGUITools.FindInChild<UISlider>(obj, "def").value = (float)(maxDef == 0 ? 0 : def / maxDef);
            NGUITools.FindInChild<UILabel>(obj, "att/value").text = (maxAtt == 0 ? 0 : (int)(att / maxAtt * 10000) / 100f) + "%";
            NGUITools.FindInChild<UILabel>(obj, "def/value").text = (maxDef == 0 ? 0 : (int)(def / maxDef * 10000) / 100f) + "%";
            NGUITools.FindInChild<UILabel>(obj, "att/num").text = att.ToString();
            NGUITools.FindInChild<UILabel>(obj, "def/num").text = def.ToString();
        }

        public void OpenView(bool isMy, Callback callBack = null, bool isArena = false)
        {
            // Every other view is closed before this one opens.
            ViewManager.CloseAllView();
            this.isArena = isArena;
            if (isArena)
                arenaViewInfo = Singleton<ArenaMode>.Instance.myArenaVo;

            this.callBack = callBack;
            OpenView();
        }

        void TipsCloseOnClick(GameObject go)
        {
            // Stops the win animation if it was started, so it does not keep tweening objects that
            // are being closed.
            if (coroutine != null)
            {
                CoroutineManager.StopCoroutine(coroutine);
            }
            Singleton<ArenaMode>.Instance.ApplyArenaInfo();
            CloseView();
        }

        /// <summary>
        /// 显示排名
        /// </summary>
        public void OpenNewRankTips()
        {
            // Moves the rank panel and its children onto the Viewport layer.
            NGUITools.SetLayer(NewRankTips, LayerMask.NameToLayer("Viewport"));
            ArenaVo arenaVo = Singleton<ArenaMode>.Instance.myArenaVo;
            // Shows the new rank in a coloured tag only when ArenaMode reports a new rank.
            // Otherwise it shows a fixed message.
            if (Singleton<ArenaMode>.Instance.IsGetNewRank)
            {
                curRank.text = LanguageManager.GetWord("ArenaMainView_200") + string.Format("[ff8400]{0}[-]", arenaVo.rank) + LanguageManager.GetWord("ArenaMainView_300");
            }
            else
            {
                curRank.text = LanguageManager.GetWord("ArenaMainView_500");
            }
            historyTopRank.text = arenaVo.bestRank.ToString();
            // The rank is unsigned, so the check stops the subtraction from wrapping around. Going
            // from 50 to 30 shows 20, and a worse or equal rank shows 0.
            upRank.text = (curMyRank > arenaVo.rank ? curMyRank - arenaVo.rank : 0).ToString();
            // The reward list must hold at least one entry, because the first slot is always
            // filled.
            zs1.SetItemIcon(arenaVo.reward[0].key);
            challengeAward1.text = arenaVo.reward[0].val.ToString();
            // With three or more entries, all three slots are shown and any extra entries are
            // ignored. With two, the third slot is hidden. With one, only the first slot stays
            // visible.
            if (arenaVo.reward.Count > 2)
            {
                zs2.SetItemIcon(arenaVo.reward[1].key);
                challengeAward2.text = arenaVo.reward[1].val.ToString();
                NGUITools.SetActive(zs2, true);
                NGUITools.SetActive(challengeAward2, true);

                zs3.SetItemIcon(arenaVo.reward[2].key);
                challengeAward3.text = arenaVo.reward[2].val.ToString();
                NGUITools.SetActive(zs3, true);
                NGUITools.SetActive(challengeAward3, true);
            }
            else if (arenaVo.reward.Count > 1)
            {
                zs2.SetItemIcon(arenaVo.reward[1].key);
                challengeAward2.text = arenaVo.reward[1].val.ToString();
                NGUITools.SetActive(zs2, true);
                NGUITools.SetActive(challengeAward2, true);

                NGUITools.SetActive(zs3, false);
                NGUITools.SetActive(challengeAward3, false);
            }
            else
            {
                NGUITools.SetActive(zs2, false);
                NGUITools.SetActive(challengeAward2, false);
                NGUITools.SetActive(zs3, false);
                NGUITools.SetActive(challengeAward3, false);
            }

            SetPlayerInfo(myInfo, MeVo.instance);
            myInfo.SetActive(true);
            // A challengeResult of 0 takes the win branch. On a win the opponent card starts above
            // the player's card at y 20, the player's card at -60, and WinTween then swaps them.
            // On a loss the no-change and reward parts are shown at once.
            if (arenaVo.challengeResult == 0)
            {
                // 胜利
                EffectMgr.Instance.CreateUIEffect("10030", Vector3.zero, null, true, EffectLoadCallBack);
                SetPlayerInfo(otherInfo, Singleton<ArenaMode>.Instance.vsPlayerAttr);
                otherInfo.SetActive(true);
                otherInfo.transform.localPosition = new Vector3(0, 20, 0);
                myInfo.transform.localPosition = new Vector3(0, -60, 0);
                reward.SetActive(false);
                rewardTips.SetActive(false);
                spr_bg.spriteName = "TP_ditu02";
                spr_tips.spriteName = "mingcheng_diban2";
                coroutine = CoroutineManager.StartCoroutine(WinTween());
                spr_titleBg.spriteName = "tu_sjsl";
            }
            else
            {
                // 失败
                spr_bg.spriteName = "TP_ditu03";
                spr_tips.spriteName = "mingcheng_diban4";
                EffectMgr.Instance.CreateUIEffect("10031", Vector3.zero, null, true, EffectLoadCallBack);
                rankNoChange.SetActive(true);
                reward.SetActive(true);
                rewardTips.SetActive(true);
                spr_titleBg.spriteName = "tu_sjsb";
            }
            // Runs after historyTopRank has been written, so the label shows the best rank as it
            // was before this update.
            Singleton<ArenaMode>.Instance.UpdateMyBestRank(Singleton<ArenaMode>.Instance.myArenaVo.rank);
        }

        /// <summary>
        /// 加载特效回调
        /// </summary>
        private void EffectLoadCallBack(GameObject obj)
        {
            if (!obj) return;
            var controler = obj.GetComponent<EffectControler>();
            if (controler != null)
            {
                controler.Clear();
            }
            obj.SetActive(true);
            obj.transform.parent = effect.transform;
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;
            // Expects the effect to have at least one child.
            obj.transform.GetChild(0).transform.localScale = Vector3.one;

            // Reading materials in Unity gives per-renderer material instances, so the render
            // queue change does not touch shared materials.
            MeshRenderer[] arrMesh = obj.transform.GetComponentsInChildren<MeshRenderer>();
            for (int j = 0; j < arrMesh.Length; j++)
            {
                for (int k = 0; k < arrMesh[j].materials.Length; k++)
                {
                    arrMesh[j].materials[k].renderQueue = 5000;
                }
            }
            NGUITools.SetLayer(obj, LayerMask.NameToLayer("TopUI"));
        }

        private void SetPlayerInfo(GameObject go, PlayerVo vo)
        {
            NGUITools.FindInChild<UILabel>(go, "name").text = vo.Name;
            UISprite headIcon = NGUITools.FindInChild<UISprite>(go, "head");
            headIcon.SetHeadIcon(vo.custom_icon, vo.job, vo.sex, vo._changJobLevel, true);
            // The player's card shows the current arena rank, and the opponent's card shows
            // ArenaMode.lastRank, after a fixed prefix.
            NGUITools.FindInChild<UILabel>(go, "rank").text = "排名     " + (vo == MeVo.instance ? Singleton<ArenaMode>.Instance.myArenaVo.rank : Singleton<ArenaMode>.Instance.lastRank);
        }

        /// <summary>
        /// Holds the running WinTween so TipsCloseOnClick can stop it.
        /// </summary>
        CoroutineTask coroutine;
        /// <summary>
        /// Win animation. After 2 s the player's card moves up to y 20 with a scale pulse to 1.5
        /// and back to 1, while the opponent's card moves down to -60 and fades out. About 0.5 s
        /// later rankChange appears, then rewardTips 0.2 s after that, then reward 0.2 s later.
        /// Each one overshoots by 3 units and settles back, for example 83 then 80.
        /// </summary>
        System.Collections.IEnumerator WinTween()
        {
            yield return new WaitForSeconds(2f);
            TweenPosition.Begin(myInfo, 0.5f, new Vector3(0, 20, 0));
            TweenScale ts = TweenScale.Begin(myInfo, 0.25f, Vector3.one * 1.5f);
            EventDelegate.Add(ts.onFinished, () =>
            {
                TweenScale.Begin(myInfo, 0.25f, Vector3.one * 1f);
            });
            TweenPosition.Begin(otherInfo, 0.5f, new Vector3(0, -60, 0));
            TweenAlpha.Begin(otherInfo, 0.5f, 0);
            yield return new WaitForSeconds(0.5f);
            rankChange.SetActive(true);
            TweenPosition tp = TweenPosition.Begin(rankChange, 0.1f, new Vector3(0, 83, 0));

            EventDelegate.Add(tp.onFinished, () =>
            {
                TweenPosition.Begin(rankChange, 0.1f, new Vector3(0, 80, 0));
            });
            yield return new WaitForSeconds(0.2f);
            rewardTips.SetActive(true);
            TweenPosition tp1 = TweenPosition.Begin(rewardTips, 0.1f, new Vector3(0, -40, 0));
            EventDelegate.Add(tp1.onFinished, () =>
            {
                TweenPosition.Begin(rewardTips, 0.1f, new Vector3(0, -43, 0));
            });
            yield return new WaitForSeconds(0.2f);
            reward.SetActive(true);
            TweenPosition tp2 = TweenPosition.Begin(reward, 0.1f, new Vector3(0, -37, 0));
            EventDelegate.Add(tp2.onFinished, () =>
            {
                TweenPosition.Begin(reward, 0.1f, new Vector3(0, -40, 0));
            });
            yield return 0;
        }

        /// <summary>
        /// Type of the callback that HandleBeforeCloseView runs when the view closes.
        /// </summary>
        public delegate void Callback();
    }
}
