/*
 * Shows the pass level and experience progress, and a list of experience packs that can be bought.
 * Init loads config entry 1 for the pack table and finds the widgets. build then creates one row
 * per pack and fills a map from each pack's experience amount to its description label. Show fills
 * in the level, the experience text and the slider. Each row's buy button sends the purchase
 * request through TaierPassControl. When TaierPassMode raises its experience-and-level update, the
 * level display and every row's reachable-level text are refreshed.
 */
using com.game.module.test;
using com.game.Public.Message;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.com.game.module.TaierPass
{
    public class TaierPassBuyExpView : SimpleView
    {
        private UILabel lab_lvl;
        private UILabel lab_Exp;
        private UISlider slider_Exp;
        private UIGrid grid;
        private GameObject itemMode;

        /// <summary>
        /// Config row with id 1. Each entry of its exp array is a pair: index 0 is the experience
        /// granted and is used as the row's key, and index 1 is the value shown on the buy button.
        /// </summary>
        private global::com.game.data.SysGiftPassportOther Data;
        /// <summary>
        /// Maps each pack's experience amount to its description label. Amounts must be unique,
        /// because Dictionary.Add throws on a repeated key.
        /// </summary>
        private Dictionary<uint, UILabel> dic = new Dictionary<uint, UILabel>();

        protected override void Init()
        {
            base.Init();
            Data = global::com.game.manager.BaseDataMgr.instance.GetDataById<global::com.game.data.SysGiftPassportOther>(1);
            this.FindInChild<Button>("btn_close").onClick = (GameObject o) => { Hide(); };
            lab_lvl = this.FindInChild<UILabel>("lvlInfo/Lvl");
            lab_Exp = this.FindInChild<UILabel>("lvlInfo/slider/label");
            slider_Exp = this.FindInChild<UISlider>("lvlInfo/slider");
            grid = this.FindInChild<UIGrid>("grid");
            // The child named "0" serves as the first row and as the template that
            // UpdateBuyTypeInfo clones for the rest.
            itemMode = this.FindChild("grid/0");
        }

        /// <summary>
        /// Rows are built once here. Show only refreshes the level and experience display, not the
        /// rows.
        /// </summary>
        public void build(GameObject go)
        {
            buildView(go);
            UpdateBuyTypeInfo();
        }

        public override void Show()
        {
            base.Show();
            UpdateLvlAndExpInfo();
        }

        private void UpdateLvlAndExpInfo()
        {
            uint lvl = Singleton<TaierPassMode>.Instance.CurTaierPassLvl;
            // The bar shows progress toward the next level, so the threshold comes from the row
            // for lvl + 1. At the last level there is no such row, and the current level's row is
            // used instead. For example, level 3 with 40 exp, and level 4 needing 100, gives
            // "40/100".
            global::com.game.data.SysGiftPassportLevel data=global::com.game.manager.BaseDataMgr.instance.GetDataById<global::com.game.data.SysGiftPassportLevel>(lvl + 1);
            if (data == null)
            {
                data = global::com.game.manager.BaseDataMgr.instance.GetDataById<global::com.game.data.SysGiftPassportLevel>(lvl);
            }
            lab_lvl.text = Singleton<TaierPassMode>.Instance.CurTaierPassLvl.ToString();
            lab_Exp.text = string.Format("经验值：{0}/{1}",Singleton<TaierPassMode>.Instance.CurTaierPassExp, data.exp);
            // The float cast avoids integer division. Continuing the example, 40 / 100f sets the
            // slider to 0.4.
            slider_Exp.value = Singleton<TaierPassMode>.Instance.CurTaierPassExp / (float)data.exp;
            grid.Reposition();
        }

        private void UpdateBuyTypeInfo()
        {
            dic.Clear();
            for (int i=0;i< Data.exp.Length;i++)
            {
                uint[] expinfo = Data.exp[i];
                // Rows are named by index, so a rebuild reuses existing rows ("0" is the template
                // itself) and clones only when no row with that name exists.
                GameObject ob = NGUITools.FindChild(grid.gameObject,i.ToString());
                if (ob == null)
                {
                    ob = NGUITools.AddChild(grid.gameObject,itemMode);
                    ob.name =i.ToString();
                }
                NGUITools.FindInChild<UILabel>(ob,"val").text ="exp+"+ expinfo[0];
                dic.Add(expinfo[0],NGUITools.FindInChild<UILabel>(ob,"desc"));
                Button btn_buy = NGUITools.FindInChild<Button>(ob,"btn_buy");
                btn_buy.label.text = expinfo[1].ToString();
                // expinfo is declared inside the loop, so each lambda captures its own pack and
                // sends that pack's experience amount.
                btn_buy.onClick = (GameObject o) => 
                {
                    Singleton<TaierPassControl>.Instance.send_29_124(expinfo[0]);
                };                 
            }
            UpdateCanUpLvlInfo();
        }

        private void UpdateCanUpLvlInfo()
        {
            foreach(KeyValuePair<uint, UILabel> kv in dic)
            {
                kv.Value.text = string.Format("[601706]可升至[FFF800]{0}[-]级[-]", Singleton<TaierPassMode>.Instance.CanUpLvlByExp( kv.Key));
            }
        }

        private void updateDataHandler(object sender, int code)
        {
            // Only code 6, the experience-and-level update, is handled. Every other TaierPassMode
            // notification is ignored by this view.
            if (code == TaierPassMode.UPDATE_EXPANDLVL)/// 1.全部信息 2.领取成功 3.进度更新 4.等级奖励 5.升级进阶 6.通行证经验和等级更新
            {
                UpdateLvlAndExpInfo();
                UpdateCanUpLvlInfo();
            }
        }
        protected override void OnRegiest()
        {
            base.OnRegiest();
            // Paired with the removal in OnRemove, so the handler stops running once the view is
            // removed.
            Singleton<TaierPassMode>.Instance.dataUpdated += updateDataHandler;
        }

        protected override void OnRemove()
        {
            base.OnRemove();
            Singleton<TaierPassMode>.Instance.dataUpdated -= updateDataHandler;
        }
    }
}
