/*
 * A simpler reward panel with no player info and no sorting. OpenView stores the caller's list and
 * a five-second countdown, then opens the view. HandleAfterOpenView fills the grid, and Update
 * shows the remaining seconds on the exit button each second before Exit closes every view and
 * asks CopyMode to quit. Closing sets the countdown to -1.
 */
using System;
using System.Collections.Generic;
using com.game.module.test;
using UnityEngine;
using PCustomDataType;
using com.game.module.map;
using com.game.utils;
using Com.Game.Module.Copy;
using com.game.vo;
using com.game.module.main;


    public class SuccessView1 : BaseView<SuccessView1>
    {
        /// <summary>
        /// Holds the caller's list by reference, so any change the caller makes before the grid is
        /// filled will appear in it.
        /// </summary>
        private List<PGoodsSimple> rewards;
        private int exitTime = -1;
        private UIGrid gri_reward;
        private Button btn_exit;
        private HeadSpriteIcon icon;
        private float time;

        public override string url { get { return "UI/SuccussView/SuccessView1.assetbundle"; } }

        public override ViewLayer layerType { get { return ViewLayer.TopLayer; } }


        public override bool isDestroy { get { return true; } }

        protected override void Init()
        {
            base.Init();
            gri_reward = FindInChild<UIGrid>("scrollview/grid_reward");
            btn_exit = FindInChild<Button>("btn_continue");
            // Bound once, in Init, so it stays in place for every opening of this instance.
            btn_exit.onClick = (o) => { Exit(); };
        }

        protected override void HandleAfterOpenView()
        {
            UpdateRewards();
            base.HandleAfterOpenView();
        }
        public void OpenView(List<PGoodsSimple> rewards)
        {
            // Trace: the button reads 4, 3, 2, 1 and 0 on successive ticks, and the tick after 0
            // calls Exit.
            this.exitTime = 5;
            this.rewards = rewards;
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
            // Uses scaled game time; time is kept between openings, so the first tick can fire
            // right away.
            if (Time.time - time > 1f)
            {
                time = Time.time;
                if (exitTime > 0)
                {
                    btn_exit.label.text = "退出(" + --exitTime + "秒)";
                }
                else if (exitTime == 0)
                {
                    Exit();
                    // -1 stops later ticks from calling Exit again.
                    exitTime = -1;
                }
            }
        }
        private void UpdateRewards()
        {
            List<GameObject> goldRewards = VoUtils.GetGameObjList(gri_reward, rewards.Count);
            // Objects beyond the reward count are hidden so that earlier entries don't stay
            // visible.
            for (int i = 0; i < goldRewards.Count; i++)
            {
                ItemContainer container = NGUITools.AddMissingComponent<ItemContainer>(goldRewards[i]).initContainer();
                if (i < rewards.Count)
                {
                    container.setGoods(rewards[i].id, 0, true);
                    container.setItemCount(rewards[i].count, true, false, false);
                    container.updateGoodsSprite();
                    container.gameObject.SetActive(true);
                }
                else
                {
                    container.gameObject.SetActive(false);
                }
            }
            gri_reward.Reposition();
        }

        protected override void HandleBeforeCloseView()
        {
            base.HandleBeforeCloseView();
            exitTime = -1;
        }


    }
