/*
 * Shows a top-layer panel with two sections, only one visible at a time, chosen by
 * MeVo.instance.IsSingleDog. The "go" section holds a proposal button that checks the team before
 * opening MarryPrayView. The "choose" section lists three options from the SysLoveChoic table,
 * each with icon, name, price and reward items. Its button passes the ticked option number to
 * MarryOrderRoomView.
 */
namespace com.game.module.marry
{
    using com.game.data;
    using com.game.module.Team;
    using com.game.manager;
    using com.game.module.test;
    using com.game.Public.Message;
    using com.game.vo;
    using System.Collections.Generic;
    using UnityEngine;

    public class MarryGoView : BaseView<MarryGoView>
    {
        private UnityEngine.GameObject go;
        private UnityEngine.GameObject go_choose;
        private Button btn_go;
        private Button btn_choose;
        /// <summary>
        /// Option number taken from the name of the last toggle switched on; HandleAfterOpenView
        /// ticks toggle 1 on every open.
        /// </summary>
        private byte type;

        public override com.game.module.test.ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopLayer;
            }
        }

        public override string url
        {
            get
            {
                return "UI/Marry/MarryGoView.assetbundle";
            }
        }

        protected override void Init()
        {
            this.go = this.FindChild("go");
            this.go_choose = this.FindChild("choose");
            this.btn_choose = base.FindInChild<Button>("choose/btn_go");
            this.btn_go = base.FindInChild<Button>("go/btn_go");
            this.btn_go.onClick = delegate (GameObject o)
            {
                // A proposal needs the player to lead a team of exactly two, where list entry 1
                // has a different sex from the player. Otherwise a notice states that rule.
                if (Singleton<TeamMode>.Instance.IsLeader() && Singleton<TeamMode>.Instance.MyTeamInfo.list.Count == 2 && Singleton<TeamMode>.Instance.MyTeamInfo.list[1].sex != MeVo.instance.sex)
                {
                    Singleton<MarryPrayView>.Instance.OpenTheView(true, false);
                    base.CloseView();
                }
                else
                {
                    MessageManager.Show("异性单身双方组队，队长可发起求婚", MessageManager.ShowType.NORMAL);
                }
            };
            this.btn_choose.onClick = delegate (GameObject o)
            {
                Singleton<MarryOrderRoomView>.Instance.OpenView(this.type);
                base.CloseView();
            };
            base.FindInChild<UIToggle>("choose/1").onStateChange = base.FindInChild<UIToggle>("choose/2").onStateChange = base.FindInChild<UIToggle>("choose/3").onStateChange = new UIToggle.OnStateChange(this.OnStateChange);
        }

        private void OnStateChange(bool b)
        {
            if (b)
            {
                // The toggle's GameObject name is parsed as the option number, so the toggles must
                // stay named 1, 2 and 3; a name that is not a number makes byte.Parse throw.
                this.type = byte.Parse(UIToggle.current.name);
            }
        }

        protected override void HandleAfterOpenView()
        {
            base.FindInChild<UIToggle>("choose/1").value = true;
            List<SysLoveChoic> dataListByType = BaseDataMgr.instance.GetDataListByType<SysLoveChoic>();
            this.go.SetActive(MeVo.instance.IsSingleDog);
            this.go_choose.SetActive(!MeVo.instance.IsSingleDog);
            // Table rows 0–2 fill the children named 1–3, so the table needs at least three rows.
            // Each row's reward id looks up a SysDrop, and its drop_list length sets how many grid
            // cells GetGameObjList provides.
            for (int i = 0; i < 3; i++)
            {
                UnityEngine.GameObject root = NGUITools.FindChild(this.go_choose, (i + 1).ToString());
                ItemSpriteExt.SetItemIcon(NGUITools.FindInChild<UISprite>(root, "icon"), dataListByType[i].icon);
                NGUITools.FindInChild<UILabel>(root, "name").text = dataListByType[i].name;
                NGUITools.FindInChild<UILabel>(root, "price").text = dataListByType[i].diam.ToString();
                ItemSpriteExt.SetPrice(NGUITools.FindInChild<UISprite>(root, "priceType"), dataListByType[i].monetype);
                UIGrid grid = NGUITools.FindInChild<UIGrid>(root, "item");
                SysDrop dataById = BaseDataMgr.instance.GetDataById<SysDrop>((uint)dataListByType[i].reward);
                List<UnityEngine.GameObject> list = VoUtils.GetGameObjList(grid, dataById.drop_list.Length);
                for (int j = 0; j < list.Count; j++)
                {
                    ItemContainer container = NGUITools.AddMissingComponent<ItemContainer>(list[j]).initContainer();
                    // The first element of each drop entry is passed to setGoods; Reposition then
                    // lays out the filled cells.
                    container.setGoods(dataById.drop_list[j][0], 0, true);
                    container.updateGoodsSprite();
                }
                grid.Reposition();
            }
        }
    }
}
