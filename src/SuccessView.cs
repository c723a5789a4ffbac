/*
 * Displays a result panel with a player's head icon and name, a tips line and a grid of rewards
 * sorted by quality colour, then leaves after a countdown. Callers use OpenView with arguments: it
 * turns each reward into a PKvt whose type is the item colour, stores all values in fields and
 * then opens the view. HandleAfterOpenView copies those fields into the labels, icon and grid.
 * Update counts exitTime down once per second, and Exit closes every view and asks CopyMode to
 * quit. Closing sets exitTime to -1, which stops the countdown.
 */
using System;
using Com.Game.Module.Copy;
using com.game.manager;
using com.game.module.effect;
using com.game.module.main;
using com.game.module.test;
using PCustomDataType;
using UnityEngine;
using System.Collections.Generic;
using com.game.utils;
using com.game.vo;
using Assets.Scripts.com.game.module.effect;
using com.game.data;
using com.game.consts;


    public class SuccessView : BaseView<SuccessView>
    {
        private int guideId;
        /// <summary>
        /// Reused across openings and cleared at the start of each OpenView call; key is the goods
        /// id, val the count and type the colour.
        /// </summary>
        private List<PKvt> rewards=new List<PKvt>();
        /// <summary>
        /// -1 means no countdown, a positive value is the number of seconds left, and 0 triggers
        /// Exit on the next tick.
        /// </summary>
        private int exitTime=-1;
        private string strTips;
        private GameObject go_touxiang;
        private UILabel lab_name;
        private UILabel lab_tips;
        private UIGrid grid_reward;
        private Button btn_continue;
        private UILabel lab_exitSecond;
        private UITextureLoader tex_rest;
        private GameObject go_award;
        private UILabel lab_help;
        private HeadSpriteIcon icon;
        private byte sex;
        private UInt64 roleID;
        private string customIcon;
        private string name;
        private byte job;
        private byte turnLvl;
        /// <summary>
        /// Game time of the last countdown tick; it is kept between openings, so the first tick can
        /// fire as soon as the view updates.
        /// </summary>
        private float time;

        public override string url { get { return "UI/SuccussView/SuccessView.assetbundle"; } }

        public override ViewLayer layerType { get { return ViewLayer.TopUILabyer; } }

        public override bool isDestroy { get { return true; } }

        protected override void Init()
        {
            base.Init();
            go_award = FindChild("go_award");
            go_touxiang = this.FindChild("bg/go_touxiang");
            lab_name = this.FindInChild<UILabel>("bg/lab_name");
            lab_tips = this.FindInChild<UILabel>("go_award/lab_tips");
            grid_reward = this.FindInChild<UIGrid>("go_award/scrollview/grid_reward");
            btn_continue = this.FindInChild<Button>("btn_continue");
            lab_exitSecond = FindInChild<UILabel>("btn_continue/lab_exitSecond");
            tex_rest = FindInChild<UITextureLoader>("bg/tex_rest");
            lab_help = FindInChild<UILabel>("lab_help");
        }


        protected override void AfterInit()
        {
            base.AfterInit();
            icon = NGUITools.AddMissingComponent<HeadSpriteIcon>(go_touxiang);
        }


        protected override void DisposeLangText()
        {
            base.DisposeLangText();
            lab_help.text = "恭喜你成功协助家族成员取得归属！";
        }


        protected override void HandleAfterOpenView()
        {
            lab_help.gameObject.SetActive_EX(false);
            go_award.SetActive_EX(true);
            // Assigning with = replaces the earlier handler, so opening the view again does not
            // stack clicks.
            btn_continue.onClick = (o) => { Exit(); };
            lab_tips.text = strTips;
            lab_name.text = name;
            icon.SetInfo(roleID, job, turnLvl, customIcon, true, false, sex, true);
            UpdateRewards();
            base.HandleAfterOpenView();
        }
        public void OpenView(List<PGoodsSimple> rewards,string name,byte sex,UInt64 roleID,string customIcon,byte job,byte turnLvl, int guideId = 0, int exitTime = 10, string tips = "")
        {
            this.guideId = guideId;
            this.rewards.Clear();
            // The parameter shadows the field here; this.rewards is the stored copy being rebuilt.
            for (int i = 0; i < rewards.Count;i++ )
            {
                PKvt kvt = new PKvt();
                kvt.key = rewards[i].id;
                kvt.val = rewards[i].count;
                // Equipment ids are looked up in the equip table and all other ids in the item
                // table; every id must have a row there, or reading color fails.
                if (GoodsConst.IsEquip(rewards[i].id))
                {
                    kvt.type =(uint) BaseDataMgr.instance.GetDataById<SysEquipVo>(rewards[i].id).color;
                }
                else
                {
                    kvt.type = (uint)BaseDataMgr.instance.GetDataById<SysItemVo>(rewards[i].id).color;
                }
                this.rewards.Add(kvt);
            }
            
            this.exitTime = exitTime;
            this.name = name;
            this.roleID = roleID;
            this.customIcon = customIcon ;
            this.sex = sex;
            this.job = job;
            this.turnLvl = turnLvl;
            this.strTips = tips;
            // The fields must be set before this call, because HandleAfterOpenView reads them
            // while the view opens.
            OpenView();
        }
        private void Exit()
        {
            ViewManager.CloseAllView();
            Singleton<CopyMode>.Instance.ApplyQuitCopy();
        }
        public override void Update()
        {
            base.Update();
            // With the default exitTime of 10, the label reads 9, 8 … 0 on successive ticks, and
            // the tick after 0 calls Exit.
            if (Time.time - time > 1f)
            {
                time = Time.time;
                if (exitTime > 0)
                {
                    lab_exitSecond.text = "退出(" + --exitTime + "秒)";
                }
                else if (exitTime == 0)
                {
                    Exit();
                    // Setting -1 stops later ticks from calling Exit again.
                    exitTime = -1;
                }
            }
        }
        private void UpdateRewards()
        {
            List<GameObject> goldRewards = VoUtils.GetGameObjList(grid_reward, rewards.Count);
            // Sorts by descending colour; for example b=3 and a=5 gives a uint that wraps around,
            // and the unchecked int cast turns it back into -2.
            rewards.Sort((a, b) =>
            {
                return (int)(b.type - a.type);
            });
            // More than seven rewards use a horizontal row at the origin; seven or fewer use
            // CellSnap, shifted right by 288*1.5 = 432.
            if (rewards.Count > 7)
            {
                grid_reward.arrangement = UIGrid.Arrangement.Horizontal;
                grid_reward.transform.localPosition = new Vector3(0, 0, 0);
            }
            else
            {
                grid_reward.arrangement = UIGrid.Arrangement.CellSnap;
                grid_reward.transform.localPosition = new Vector3(288, 0, 0)*1.5f;
            }
            // Any objects beyond the reward count are hidden, not removed.
            for (int i = 0; i < goldRewards.Count; i++)
            {
                ItemContainer container = NGUITools.AddMissingComponent<ItemContainer>(goldRewards[i]).initContainer();
                if (i < rewards.Count)
                {
                    uint goodsId = rewards[i].key;
                    uint goodsCount = rewards[i].val;
                    container.setGoods(goodsId, 0, true);
                    container.setItemCount(goodsCount, true, false, false);
                    container.updateGoodsSprite();
                    container.gameObject.SetActive(true);
                }
                else
                {
                    container.gameObject.SetActive(false);
                }
            }
            // The grid is laid out again after the arrangement changes and children are shown or
            // hidden.
            grid_reward.Reposition();
        }

        protected override void HandleBeforeCloseView()
        {
            base.HandleBeforeCloseView();
            exitTime = -1;
        }
    }
