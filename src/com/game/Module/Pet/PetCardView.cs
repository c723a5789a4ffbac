/*
 * Drives the card devour screen, where the player picks a card type and feeds pets or lower cards
 * into it for progress. UdpateTog builds the card list and selects the first entry when none is
 * current. Selecting a card loads its stored exp and rebuilds the candidate grid of CardItem
 * renders, which edit sellectList and exp directly. The up button collects ids and starts a timed
 * chain: PlayOver, then PlaySlider, then ShowAddItemEffect on level up, then PlayShowAddItemOver.
 * PlayOver also sends the devour request. IsShowEffect blocks input during the chain, and the vp
 * fields hold timer ids so the chain can be cut short.
 */
using Assets.Scripts.com.game.module.effect;
using Assets.Scripts.com.game.Public;
using Assets.Scripts.com.game.utils;
using com.game.data;
using com.game.manager;
using com.game.module.effect;
using com.game.module.test;
using com.game.vo;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Com.Game.Module.Pet
{
    class PetCardView : BaseView<PetCardView>
    {
        #region 界面组件
        UIToggle curTog;
        Transform targetTog;
        UIGrid gri_pet;
        UIGrid gri_tog;
        UIGrid gri_star;
        Button btn_onkey;
        Button btn_up;
        UILabel lab_value;
        UILabel lab_name;
        UILabel lab_desc;
        UISprite sp_mainIcon;
        UISprite sp_mainBg;
        UISprite sp_mainName;
        UISlider sli_exp;
        SysPetStarCard curStarVo;
        UIScrollView sc_pet;
        SliderMove sliderMove;
        UISlider sliderBg;
        #endregion

        #region 临时变量
        /// <summary>
        /// Grade labels with colour markup; Init reads one entry per distinct recyclable type, so
        /// this array needs at least that many entries.
        /// </summary>
        string[] lvl = { "[00aeee]B[-]", "[d248fa]A[-]", "[ff7e00]S[-]", "[DB0606]SS[-]" };

        /// <summary>
        /// Pets chosen as devour material; CardItem adds and removes entries, and UpdateInfo clears
        /// the list whenever the card changes.
        /// </summary>
        public List<PetVo> sellectList = new List<PetVo>();
        /// <summary>
        /// Progress of the current card: it starts at the stored server value and rises by each
        /// selected pet's recycle value.
        /// </summary>
        public uint exp;
        public bool isOneKey;
        GameObject g_effect1;
        GameObject g_effect2;
        GameObject trumb;
        public bool IsShowEffect;
        bool isPlayOverDone;
        /// <summary>
        /// Filled when the up button is pressed and sent with the devour request in PlayOver.
        /// </summary>
        List<ulong> ids = new List<ulong>();
        /// <summary>
        /// Timer ids for the effect chain, kept so PlayOver and PlayShowAddItemOver can cancel
        /// steps that have not fired yet.
        /// </summary>
        int vp1;
        int vp2;
        int vp3;
        int vp4;
        int vp5;
        /// <summary>
        /// False while the pet grid is being built; OneKey does nothing until CallBack sets it.
        /// </summary>
        bool CreateItemEnd;
        public List<PetVo> petList;
        public List<PetVo> petListCanSellect;

        /// <summary>
        /// Maps each rendered pet to its card toggle; CardItem fills it and OneKey reads it.
        /// </summary>
        public Dictionary<PetVo, UIToggle> dic = new Dictionary<PetVo, UIToggle>();

        SysPetBase curVo;
        GameObject effect1;
        GameObject effect2;
        GameObject effect2_1;
        #endregion
        #region 接口
        protected override void Init()
        {
            FindInChild<Button>("btn_rule").onClick = delegate (GameObject o)
            {
                com.game.Public.Rules.RulesView.instance.ShowWindow(568);
            };

            gri_pet = FindInChild<UIGrid>("item/grid");
            sc_pet = FindInChild<UIScrollView>("item");
            gri_tog = FindInChild<UIGrid>("scrollview/grid");
            btn_onkey = FindInChild<Button>("btn_oneKey");
            btn_onkey.onClick = OneKey;
            btn_up = FindInChild<Button>("btn_up");
            lab_name = FindInChild<UILabel>("name/name");
            lab_value = FindInChild<UILabel>("slider/value");
            sp_mainIcon = FindInChild<UISprite>("icon/icon");
            sp_mainBg = FindInChild<UISprite>("icon/bg");
            sli_exp = FindInChild<UISlider>("slider");
            sliderBg = FindInChild<UISlider>("sliderFor");
            sliderMove = sli_exp.gameObject.gameObject.AddComponent<SliderMove>();
            gri_star = FindInChild<UIGrid>("stars");
            lab_desc = FindInChild<UILabel>("desc");
            g_effect1 = FindChild("effect1");
            g_effect2 = FindChild("effect2");
            trumb = FindChild("slider/trumb");
            btn_up.onClick = delegate (GameObject o)
            {
                // An empty selection only shows a message and starts no effect or request.
                if(sellectList.Count == 0)
                {
                    com.game.Public.Message.MessageManager.Show("材料不足");
                    return;
                }

                ids = new List<ulong>();
                // For each selected entry, an Id below MeVo.instance.Id sends its PetId; any other
                // Id is sent as it is.
                for (int i = 0; i < sellectList.Count; i++)
                {
                    if (sellectList[i].Id < MeVo.instance.Id)
                    {

                        ids.Add(sellectList[i].PetId);
                    }
                    else
                    {

                        ids.Add(sellectList[i].Id);
                    }
                }
                // effect1 starts at its holder, moves under the slider thumb after 1 second, and
                // PlayOver runs at 1.7 seconds unless it has already run.
                effect1.SetActive(true);
                IsShowEffect = true;
                isPlayOverDone = false;
                vp1 = vp_Timer.In(1, delegate ()
                {
                    effect1.transform.parent = trumb.transform;
                    TweenPosition.Begin(effect1, 0.5f, Vector3.zero);
                });

                vp2 = vp_Timer.In(1.7f, delegate ()
                {
                    PlayOver();
                });
            };
            // Counts distinct type values among recyclable SysPetBase rows. For example, types 3
            // and 5 give a description listing lvl[0] and lvl[1] joined by a separator.
            var list = BaseDataMgr.instance.GetDataListByType<SysPetBase>();
            List<uint> types = new List<uint>();
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].recycle == 1 && !types.Contains(list[i].type))
                {
                    types.Add(list[i].type);
                }
            }

            lab_desc.text = "[925d3c]当前可吞噬" + lvl[0];
            for (int i = 1; i < types.Count; i++)
            {
                lab_desc.text += "、" + lvl[i];
            }
            lab_desc.text += "级宠物";
        }

        /// <summary>
        /// isPlayOverDone makes this run once per press, so the 1.7 second timer and a forced call
        /// from closing or reselection cannot both send the request. It returns effect1 to its
        /// holder, animates the slider, then sends curVo.id with ids.
        /// </summary>
        void PlayOver()
        {
            if (isPlayOverDone)
            {
                return;
            }
            isPlayOverDone = true;
            vp_Timer.CancelById(vp1);
            vp_Timer.CancelById(vp2);
            effect1.SetActive(false);
            effect1.transform.parent = g_effect1.transform;
            effect1.transform.localPosition = Vector3.zero;
            // The target is the remainder within one progress span, and level up is flagged once
            // exp reaches progress. With progress 100 and exp 250, the bar goes to 0.5 and level
            // up is true.
            PlaySlider((float)(exp % curStarVo.progress) / curStarVo.progress, exp >= curStarVo.progress, lab_value);
            Singleton<PetControl>.Instance.requset25(curVo.id, ids);
        }

        /// <summary>
        /// Moves effect2 toward the chosen card's num label at 0.7 seconds, shows the burst child
        /// at 1.5 seconds and ends the chain at 2.1 seconds.
        /// </summary>
        void ShowAddItemEffect()
        {
            if (effect2_1)
            {
                effect2_1.SetActive(false);
            }
            if (effect2)
            {
                effect2.SetActive(true);
            }
            vp3 = vp_Timer.In(0.7f, delegate ()
            {
                // targetTog is set in PlaySlider just before this chain starts, so it points at
                // the card that gained progress.
                effect2.transform.parent = targetTog.parent.Find("num").transform;
                TweenPosition.Begin(effect2, 0.5f, Vector3.right * -20);
            });
            vp4 = vp_Timer.In(1.5f, delegate ()
            {
                effect2_1.SetActive(true);
            });

            vp5 = vp_Timer.In(2.1f, delegate ()
            {
                effect2_1.SetActive(false);
                PlayShowAddItemOver();
            });
        }

        /// <summary>
        /// Ends the chain by clearing IsShowEffect, cancelling pending timers and returning effect2
        /// to its holder. It then rebuilds the card list so the owned counts refresh.
        /// </summary>
        void PlayShowAddItemOver()
        {
            IsShowEffect = false;
            vp_Timer.CancelById(vp3);
            vp_Timer.CancelById(vp4);
            vp_Timer.CancelById(vp5);
            effect2.SetActive(false);
            effect2.transform.parent = g_effect2.transform;
            effect2.transform.localPosition = Vector3.zero;
            UdpateTog();
        }
        /// <summary>
        /// Ignored during effects or while the grid is still building. Selecting calls
        /// ForceSetValueTrue on each non-embattled pet, so each toggle's own handler adds its pet
        /// and exp; cancelling sets every toggle false. Every pet in petList must have an entry in
        /// dic.
        /// </summary>
        public void OneKey(GameObject go)
        {
            if (IsShowEffect || !CreateItemEnd)
            {
                return;
            }
            if (!isOneKey)
            {
                for (int i = petList.Count - 1; i >= 0; i--)
                {
                    int pos = PetLogic.GetEmbattlePos(petList[i].Id);
                    if (pos != 0)
                    {
                        continue;
                    }
                    dic[petList[i]].ForceSetValueTrue();
                }
                SetOneKey(true);
            }
            else
            {
                for (int i = petList.Count - 1; i >= 0; i--)
                {
                    dic[petList[i]].value = false;
                }
                SetOneKey(false);
            }
        }

        public void SetOneKey(bool isOneKey)
        {
            this.isOneKey = isOneKey;
            if (isOneKey)
            {
                btn_onkey.label.text = "一键取消";
            }
            else
            {
                btn_onkey.label.text = "一键全选";
            }
        }

        /// <summary>
        /// curVo is reset so UdpateTog selects the first card, then both effects are loaded;
        /// IsShowEffect is cleared last.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            curVo = null;
            sellectList.Clear();
            UdpateTog();
            SetEffect(g_effect1.transform, "550004", "effect1");
            SetEffect(g_effect2.transform, "550005", "effect2");
            IsShowEffect = false;

        }

        protected override void HandleBeforeCloseView()
        {
            // If a devour is mid-animation, both end steps run now, so the request is sent and the
            // state reset before the effects are destroyed.
            if (IsShowEffect)
            {
                PlayOver();
                PlayShowAddItemOver();
            }
            DestroyEffect();
        }

        void DestroyEffect()
        {
            if (effect1)
            {
                GameObject.Destroy(effect1);
                effect1 = null;
            }
            if (effect2)
            {
                GameObject.Destroy(effect2);
                effect2 = null;
            }
        }

        /// <summary>
        /// Lists SysPetBase rows of kind 2, one grid object each, with owned counts from
        /// PetMode.cardDic, or 0 when a card is missing. vo and tog are declared inside the loop,
        /// so each handler captures its own card. Switching a card on ends any running effect,
        /// records the card and its star-card data at star_max, and reloads through UpdateInfo.
        /// </summary>
        void UdpateTog()
        {
            var list = BaseDataMgr.instance.GetDataListByType<SysPetBase>().FindAll(
                o => o.kind == 2);
            var objs = VoUtils.GetGameObjList(gri_tog, list.Count);
            for (int i = 0; i < objs.Count; i++)
            {
                var vo = list[i];
                objs[i].FindInChild<UILabel>("name").text = vo.name;
                objs[i].FindInChild<UISprite>("icon").SetItemIcon(vo.head_icon);
                objs[i].FindInChild<UISprite>("tog").spriteName = vo.star_max + "xing_1";
                if (Singleton<PetMode>.Instance.cardDic.ContainsKey(vo.id))
                {
                    objs[i].FindInChild<UILabel>("num").text = string.Format("已有数量X{0}", Singleton<PetMode>.Instance.cardDic[vo.id].Count);
                }
                else
                {
                    objs[i].FindInChild<UILabel>("num").text = "已有数量X0";
                }
                var tog = objs[i].FindInChild<UIToggle>("tog");
                tog.onStateChange = delegate (bool b)
                {
                    if (b)
                    {
                        if (IsShowEffect)
                        {
                            PlayOver();
                            PlayShowAddItemOver();
                        }
                        curTog = tog;
                        curVo = vo;
                        curStarVo = BaseDataMgr.instance.GetDataById<SysPetStarCard>(vo.id, vo.star_max);
                        SetOneKey(false);
                        UpdateInfo();
                    }
                };
            }
            // The first card is forced on only when none is current, which fires its handler;
            // later rebuilds keep the current card. At least one kind-2 row must exist.
            if (curVo == null)
            {
                objs[0].FindInChild<UIToggle>("tog").ForceSetValueTrue();
            }
        }

        /// <summary>
        /// Loads the stored progress for curVo from devourList, or 0 when absent, then clears the
        /// selection and resets one-key. It sets both bars without animation and rebuilds the pet
        /// grid.
        /// </summary>
        void UpdateInfo()
        {
            if (curVo == null)
            {
                return;
            }

            var vo = Singleton<PetMode>.Instance.cardInfo.devourList.Find(
                 o => o.key == curVo.id);
            if (vo != null)
            {
                exp = vo.val;
            }
            else
            {
                exp = 0;
            }
            sellectList.Clear();
            if (isOneKey)
            {
                SetOneKey(false);
            }
            UdpateExpValue(false);
            lab_name.text = curVo.name;
            sp_mainIcon.SetItemIcon(curVo.head_icon);
            sp_mainBg.spriteName = curVo.star_max + "xing";
            VoUtils.GetGameObjList(gri_star, (int)curVo.star[0][0]);
            gri_star.Reposition();
            UpdaPetList();
        }



        void UpdaPetList()
        {
            CreateItemEnd = false;
            // Candidates are recyclable pets whose star is below the card's star_max, sorted
            // first. Every stored card list whose key is below curVo.id is then appended unsorted.
            petList = Singleton<PetMode>.Instance.AllPets.FindAll(o => o.SysPet.recycle == 1
&& o.pPet.star < curVo.star_max);
            petList.Sort(PetLogic.SortPetList);
            foreach (var item in Singleton<PetMode>.Instance.cardDic)
            {
                if (item.Key < curVo.id)
                {
                    petList.AddRange(item.Value);
                }
            }
            // Embattled pets are excluded from the selectable set; CardItem compares the selection
            // count against this list to switch one-key on.
            petListCanSellect = petList.FindAll(o => PetLogic.GetEmbattlePos(o.Id) == 0);
            gri_pet.CreateItemrenders<CardItem, PetVo>(petList, InitItemCallBack, null, 3, 18, CallBack);
        }
        /// <summary>
        /// Runs after CreateItemrenders finishes; only from then on can OneKey act.
        /// </summary>
        void CallBack()
        {
            CreateItemEnd = true;
            gri_pet.Reposition();
            sc_pet.ResetPosition();

        }

        void InitItemCallBack(CardItem item, PetVo data, int index)
        {
            item.UpdateData(data);
        }

        /// <summary>
        /// With isShow false both bars jump to exp/progress; with true only the background bar
        /// moves, leaving the main bar to PlaySlider. Exp 150 with progress 100 shows the label
        /// 150/100.
        /// </summary>
        public void UdpateExpValue(bool isShow)
        {
            if (!isShow)
            {
                sli_exp.value = (float)exp / curStarVo.progress;
            }
            sliderBg.value = (float)exp / curStarVo.progress;
            lab_value.text = exp + "/" + curStarVo.progress;
        }
        #endregion

        #region 事件绑定
        public override void RegisterUpdateHandler()
        {
            Singleton<PetMode>.Instance.dataUpdated += UdpatedInfo;
        }
        public override void CancelUpdateHandler()
        {
            Singleton<PetMode>.Instance.dataUpdated -= UdpatedInfo;
        }

        void UdpatedInfo(object sender, int code)
        {
            // Only pet-add events reload, and reloading also clears the current selection.
            if (code == (int)PetModeEvent.Event_PetAdd)
            {
                UpdateInfo();
            }

        }

        #endregion
        //播放滑动
        void PlaySlider(float toValue, bool isLevelUp, UILabel lab)
        {
            int level = 0;
            // level counts whole progress spans filled, capped at 10; exp 250 with progress 100
            // gives 2.
            level = Mathf.Min(10, (int)exp / curStarVo.progress);
            // On level up, the slider animation ends by snapping the background bar and starting
            // the card effect, which keeps IsShowEffect set; otherwise the chain ends here.
            if (isLevelUp)
            {
                targetTog = curTog.transform;
                sliderMove.SetSlider(toValue, level, 0.8f, lab, null, () =>
                {
                    sliderBg.value = toValue;
                    ShowAddItemEffect();
                }, 0.5f);
            }
            else
            {
                IsShowEffect = false;

                sliderMove.SetSlider(toValue, level, lab: lab);
            }

        }


        /// <summary>
        /// If a child named effName already exists, it is hidden and nothing new is loaded.
        /// Otherwise the effect loads asynchronously, and the callback keeps it only while the view
        /// is open: it replaces any same-named child, loops it, parents it under item with depth
        /// tied to item's icon, hides it and stores it in effect1 or effect2. For effect2 it also
        /// stores the burst child. If the view has closed by then, the loaded object is destroyed.
        /// </summary>
        public void SetEffect(Transform item, string effectId, string effName)
        {
            var effectContain = item.Find(effName);

            if (effectContain != null)
            {

                effectContain.gameObject.SetActive_EX(false);
                return;
            }

            EffectMgr.Instance.CreateUIEffect(
                effectId,
                item.position,
                null,
                false,
                (child) =>
                {
                    if (child != null)
                    {
                        if (IsOpened)
                        {
                            if (item.Find(effName) != null)
                            {
                                GameObject.Destroy(item.Find(effName).gameObject);
                            }

                            child.name = effName;
                            NGUITools.FindInChild<EffectControler>(child, null).SetLoop(true);

                            UtilsHelper.AddChild(item, child.transform);

                            var depth = NGUITools.AddMissingComponent<EffectDepth>(child);

                            depth.AddLayer(NGUITools.FindInChild<UIWidget>(item.gameObject, "icon"), "TopUI", ignoreChlidren: true);

                            child.SetActive_EX(false);

                            if (effName == "effect1")
                            {
                                effect1 = child;
                            }
                            else if (effName == "effect2")
                            {

                                effect2 = child;

                                effect2_1 = NGUITools.FindChild(child, "550005(Clone)/EFFECT/baokai");
                            }
                        }
                        else
                        {
                            GameObject.Destroy(child);
                        }

                    }
                },
                false,
                false);
        }
    }
}
