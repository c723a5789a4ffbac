/*
 * Result screen with a damage comparison panel. OpenView(callback, type) closes all other views,
 * records the type and callback, then opens this one; the callback runs before the view closes.
 * For Arena it fills rank progress, dan name, rewards and result art from ArenaMode. It also
 * starts a countdown that refreshes arena info and closes the view, and keeps the damage panel
 * behind a button. For any other type the damage panel shows at once. The panel compares attack
 * and defence of the player, the opponent and their pets as shares of each side's totals.
 */
using UnityEngine;
using Proto;
using System;
using com.game.module.effect;
using com.game.module.test;
using com.game.vo;
using com.game.consts;
using com.game.manager;
using com.game.data;
using com.game.module.Role;
using com.net;

namespace com.game.module.Settlement
{
   public  class SettlementView : BaseView<SettlementView> 
   {
       public delegate void Callback();

        public override string url
        {
            get
            {
                return "UI/Settlement/SettlementView.assetbundle";
            }
        }
       
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopUILabyer;
            }
        }
        public override bool IsCloseCantrol { get { return false; } }
        public override bool isDestroy
        {
            get
            {
                return false;
            }
        }


        private UIGrid gri_left;
        private UIGrid gri_right;
		private Callback callBack;
        /// <summary>
        /// Timer handle reused across openings so a running countdown can be cancelled.
        /// </summary>
        private vp_Timer.Handle autoStepHandler = new vp_Timer.Handle();


        // auto step
        private const int autoCloseTime = 9;
        private UILabel time;

		//伤害信息面板+按钮
		private GameObject Damageinfo;
        private UISlider ExpSider;
        private UILabel ExpLab;
        private UILabel UpNum;
        private UILabel DanName;
        private UIGrid AwardGrid;
		private Button btn_damageinfo;

        private GameObject effect;
        private UISprite spr_tips;
        private UISprite spr_bg;
        private UISprite spr_titleBg;
        public enum OpenType
        {
            Arena,

        }

        public OpenType CurType;
        protected override void Init()
        {
            Damageinfo = FindChild("Damageinfo");
            gri_left = FindInChild<UIGrid>("Damageinfo/Left/list");
            gri_right = FindInChild<UIGrid>("Damageinfo/Right/list");
            spr_titleBg = FindInChild<UISprite>("Damageinfo/bg/bg");
            // In Arena mode this only hides the damage panel and returns to the result window; for
            // other types it closes the view.
            FindInChild<Button>("Damageinfo/btn_close").onClick = delegate  {
                if (CurType == OpenType.Arena)
                {
                    Damageinfo.SetActive(false);
                }
                else
                {
                    CloseView();
                }
            };

			Damageinfo.SetActive (false);
            AwardGrid = FindInChild<UIGrid>("window/body/Award");
            FindInChild<Button>("window/btn_close").onClick = TipsCloseOnClick;
			time = FindInChild<UILabel>("window/time");
			time.text = string.Empty;

			btn_damageinfo = FindInChild<Button>("window/btn_Damageinfo");
			btn_damageinfo.onClick = delegate (GameObject d) {
				Damageinfo.SetActive (true);
			};

            effect = FindChild("window/head");
            spr_bg = FindInChild<UISprite>("window/body/background");

            spr_tips = FindInChild<UISprite>("window/body/reward/bg");
            ExpSider = FindInChild<UISlider>("window/body/Up/slier");
            ExpLab = FindInChild<UILabel>("window/body/Up/slier/score");
            UpNum = FindInChild<UILabel>("window/body/Up/UpNum");
            DanName = FindInChild<UILabel>("window/body/Up/DanName");
        }
		protected override void HandleAfterOpenView(){
            if (CurType == OpenType.Arena)
            {
                OpenNewRankTips();
                // auto close view
                autoStepHandler.Cancel();
                int count;
                count = autoCloseTime;
                time.text = string.Format(LanguageManager.GetWord("DamageInfoView_500"), count + 1);
                // Runs once a second for count + 1 calls that share the captured count. Starting
                // from 9, the label shows 10, then 9 down to 0. After the last call count is -1,
                // so arena info is refreshed and the view closes if it is still active.
                vp_Timer.In(1, delegate ()
                {
                    time.text = string.Format(LanguageManager.GetWord("DamageInfoView_500"), count);

                    count--;
                    if (count < 0 && gameObject != null && gameObject.activeSelf)
                    {
                        Singleton<Com.Game.Module.Arena.ArenaMode>.Instance.ApplyArenaInfo();
                        CloseView();
                    }
                }, count + 1, autoStepHandler);
            }
            else
            {
				Damageinfo.SetActive (true);
            }

            UpdateValue();
        }

		protected override void HandleBeforeCloseView(){
			if (callBack != null) {
				callBack ();
			}
			// The pet list is cleared after the callback runs, so it no longer holds these pets
			// once the view closes.
			MeVo.instance.SoloMapPetList.Clear ();
		}


        /// <summary>
        /// Each side's totals add the player's values to each pet's, so a row's bar is its share of
        /// its own side. For example, attack 600 with pets at 300 and 100 gives a total of 1000 and
        /// a player bar of 0.6.
        /// </summary>
        private void UpdateValue()
        {
            double MyAtt = MeVo.instance.CacheDamageVo.Att;
            double MyDef = MeVo.instance.CacheDamageVo.Def;
            double HisAtt = Singleton<Com.Game.Module.Arena.ArenaMode>.Instance.vsPlayerAttr.CacheDamageVo.Att;
            double HisDef = Singleton<Com.Game.Module.Arena.ArenaMode>.Instance.vsPlayerAttr.CacheDamageVo.Def;
            for (int i = 0; i < MeVo.instance.SoloMapPetList.Count; i++)
            {
                var vo = MeVo.instance.SoloMapPetList[i];
                MyAtt += vo.CacheDamageVo.Att;
                MyDef += vo.CacheDamageVo.Def;
            }
            for (int i = 0; i < Singleton<Com.Game.Module.Arena.ArenaMode>.Instance.vsPlayerAttr.SoloMapPetList.Count; i++)
            {
                var vo = Singleton<Com.Game.Module.Arena.ArenaMode>.Instance.vsPlayerAttr.SoloMapPetList[i];
                HisAtt += vo.CacheDamageVo.Att;
                HisDef += vo.CacheDamageVo.Def;
            }

            SetPlayer(MyAtt, MyDef, MeVo.instance, gri_left);
            SetPlayer(HisAtt, HisDef, Singleton<Com.Game.Module.Arena.ArenaMode>.Instance.vsPlayerAttr, gri_right);
        }

        void SetPlayer(double maxAtt, double maxDef, PlayerVo vo, UIGrid grid)
        {
            // Asks for one row per pet plus one: row 0 is the player, and row i shows pet i - 1.
            var miGrids = VoUtils.GetGameObjList(grid, vo.SoloMapPetList.Count + 1);
            for (int i = 0; i < miGrids.Count; i++)
            {
                if (i == 0)
                {
                    NGUITools.FindInChild<UISprite>(miGrids[i], "icon").SetHeadIcon(vo.custom_icon, vo.job, vo.sex, vo._changJobLevel);
                    NGUITools.FindInChild<UILabel>(miGrids[i], "name").text = vo.Name;
                    UpdateValue(miGrids[i], vo.CacheDamageVo.Att, maxAtt, vo.CacheDamageVo.Def, maxDef);

                }
                else
                {
                    NGUITools.FindInChild<UILabel>(miGrids[i], "name").text = vo.SoloMapPetList[i - 1].SysPet.name;
                    NGUITools.FindInChild<UISprite>(miGrids[i], "icon").SetItemIcon(vo.SoloMapPetList[i - 1].SysPet.head_icon);
                    NGUITools.FindInChild<UISprite>(miGrids[i], "iconBg").SetBg((int)vo.SoloMapPetList[i - 1].SysPet.quality);
                    UpdateValue(miGrids[i], vo.SoloMapPetList[i - 1].CacheDamageVo.Att, maxAtt, vo.SoloMapPetList[i - 1].CacheDamageVo.Def, maxDef);
                }
            }



        }

        void UpdateValue(GameObject obj, double att, double maxAtt, double def, double maxDef)
        {
            // A zero total gives empty bars and 0% instead of dividing by zero.
            NGUITools.FindInChild<UISlider>(obj, "att").value = maxAtt == 0 ? 0 : (float)(att / maxAtt);
            NGUITools.FindInChild<UISlider>(obj, "def").value = maxDef == 0 ? 0 : (float)(def / maxDef);
            // The percentage is truncated to two decimals: a share of 1/3 becomes 3333, shown as
            // 33.33%.
            NGUITools.FindInChild<UILabel>(obj, "att/value").text = (maxAtt == 0 ? 0 : ((int)(att / maxAtt * 10000))/100f) + "%";
            NGUITools.FindInChild<UILabel>(obj, "def/value").text = (maxDef == 0 ? 0 : ((int)(def / maxDef * 10000))/100f) + "%";
            NGUITools.FindInChild<UILabel>(obj, "att/num").text = att.ToString();
            NGUITools.FindInChild<UILabel>(obj, "def/num").text = def.ToString();
        }

		/// <summary>
		/// CurType and callBack are set before OpenView because HandleAfterOpenView and
		/// HandleBeforeCloseView read them.
		/// </summary>
		public void OpenView(Callback callBack , OpenType type)
		{
            ViewManager.CloseAllView();
            CurType = type;
			this.callBack = callBack;
			OpenView ();
		}

        /// <summary>
        /// The main window's close button refreshes arena info before closing, as the end of the
        /// countdown does.
        /// </summary>
        private void TipsCloseOnClick(GameObject go)
        {
            Singleton<Com.Game.Module.Arena.ArenaMode>.Instance.ApplyArenaInfo();
            CloseView();
        }


        public void OpenNewRankTips()
        {
            var arenaVo = Singleton<Com.Game.Module.Arena.ArenaMode>.Instance.myArenaVo;
            // Progress is measured against the rank record of the next dan. Score 450 against a
            // threshold of 600 gives a bar of 0.75 and the text 450 / 600. With no next record the
            // bar is full and the current dan's threshold is shown.
            var levelScore = BaseDataMgr.instance.GetDataById<SysArenaRank>((uint)(arenaVo.dan + 1));
            if (levelScore != null)
            {
                ExpSider.value = arenaVo.score / (float)levelScore.rank_score;
                ExpLab.text = arenaVo.score + " / " + levelScore.rank_score;
            }
            else {
                levelScore = BaseDataMgr.instance.GetDataById<SysArenaRank>(arenaVo.dan);
                ExpSider.value = 1;
                ExpLab.text = arenaVo.score + " / " + levelScore.rank_score;
            }
            var danInfo = Singleton<Com.Game.Module.Arena.ArenaMainView>.Instance.GetDanInfo((Com.Game.Module.Arena.ArenaMainView.Dan)arenaVo.dan);
            DanName.text = danInfo.name;
            // Dans flagged IsChange use a top-to-bottom gradient from their colours; the others
            // use a flat colour.
            if (danInfo.IsChange)
            {
                DanName.color = Color.white;
                DanName.applyGradient = true;
                DanName.gradientTop = danInfo.colorTog;
                DanName.gradientBottom = danInfo.colorButtom;
            }
            else {
                DanName.applyGradient = false;
                DanName.color = danInfo.colorTog;
            }
            DanName.effectColor = danInfo.colorEffect;
            UpNum.text = "+"+arenaVo.UpScore;
            // One award cell per reward pair: val is the amount shown, and key is the item id
            // whose icon is used.
            var AwardCells = VoUtils.GetGameObjList(AwardGrid, arenaVo.reward.Count);
            for (int i = 0; i <AwardCells.Count; i++)
            {
                AwardCells[i].FindInChild<UILabel>().text = arenaVo.reward[i].val.ToString();
               
                var sysItemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(arenaVo.reward[i].key);
                AwardCells[i].FindInChild<UISprite>("icon").SetItemIcon(sysItemVo.icon);
            }

            // A challengeResult of 0 picks one set of background, tips and title sprites and one
            // UI effect; any other value picks the other set.
            if (arenaVo.challengeResult == 0)
            {
                EffectMgr.Instance.CreateUIEffect("10030", Vector3.zero, null, true, EffectLoadCallBack);
                spr_bg.spriteName = "TP_ditu02";
                spr_tips.spriteName = "mingcheng_diban2";
                spr_titleBg.spriteName = "tu_sjsl";
            }
            else {
                spr_bg.spriteName = "TP_ditu03";
                spr_tips.spriteName = "mingcheng_diban4";
                EffectMgr.Instance.CreateUIEffect("10031", Vector3.zero, null, true, EffectLoadCallBack);
                spr_titleBg.spriteName = "tu_sjsb";
            }





            Singleton<Com.Game.Module.Arena.ArenaMode>.Instance.UpdateMyBestRank(Singleton<Com.Game.Module.Arena.ArenaMode>.Instance.myArenaVo.rank);// 设置我的历史最高排名

        }

        void EffectLoadCallBack(GameObject obj)
        {
            // A missing or destroyed effect object is ignored.
            if (!obj)
            {
                return;
            }
            var control = obj.GetComponent<EffectControler>();
            if (control != null)
            {
                control.Clear(true);
            }
           
            obj.SetActive(true);
            // The effect is parented under the window head and reset to the local origin and unit
            // scale, with its first child also set to unit scale.
            obj.transform.parent = effect.transform;
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;
            obj.transform.GetChild(0).transform.localScale = Vector3.one;

            //调整特效Render队列
            MeshRenderer[] meshs = obj.transform.GetComponentsInChildren<MeshRenderer>();
            for (int i = 0; i < meshs.Length; i++)
            {
                for (int j = 0; j < meshs[i].materials.Length; j++)
                {
                    meshs[i].materials[j].renderQueue = 5000;
                }
            }
            var depth = NGUITools.AddMissingComponent<Assets.Scripts.com.game.module.effect.EffectDepth>(obj);
            depth.AddLayer(spr_bg, "TopUI", true, 1, false);
        }
    }
}
