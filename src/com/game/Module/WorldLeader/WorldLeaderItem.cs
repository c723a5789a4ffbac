/*
 * Fills one row of the World Leader boss list from a SysBossFight record: monster name and level,
 * the map name as an underlined link that starts auto-pathing there and closes ExperienceView, and
 * the reward preview built through ItemAsynCreater. setInfo runs Awake itself, and the isInit flag
 * keeps the child lookups and click binding to a single run whichever call comes first.
 */
namespace com.game.module.WorldLeader
{
    using com.game.autoroad;
    using com.game.data;
    using com.game.manager;
    using com.game.module.test;
    using com.game.vo;
    using UnityEngine;

    public class WorldLeaderItem : MonoBehaviour
    {
        private UILabel lab_lv;
        private UILabel lab_name;
        private UILabel lab_map;
        private UISprite sp_dead;
        private ItemAsynCreater gr_items;
        public SysBossFight bossVO;
        private UISprite bg;
        private bool isInit = false;

        private void Awake()
        {
            if (!this.isInit)
            {
                this.isInit = true;
                this.bg = base.gameObject.GetComponent<UISprite>();
                this.lab_lv = NGUITools.FindInChild<UILabel>(base.gameObject, "lab_lv");
                this.lab_name = NGUITools.FindInChild<UILabel>(base.gameObject, "lab_name");
                this.lab_map = NGUITools.FindInChild<UILabel>(base.gameObject, "lab_map");
                this.sp_dead = NGUITools.FindInChild<UISprite>(base.gameObject, "sp_dead");
                NGUITools.SetActive(this.sp_dead, false);
                // The click reads bossVO at click time, so it follows the record set by the latest
                // setInfo.
                NGUITools.FindInChild<UIWidgetContainer>(this.lab_map.gameObject, null).onClick = e => {
                    AutoRoad.intance.moveTo(new RunPathVo(this.bossVO.map, 0, 0, string.Empty, string.Empty, 1, false), null, false);
                    Singleton<ExperienceView>.Instance.CloseView();
                };
                this.gr_items = NGUITools.AddMissingComponent<ItemAsynCreater>(NGUITools.FindChild(base.gameObject, "gr_items"));
                this.gr_items.itemTemplete = NGUITools.FindChild(base.gameObject, "gr_items/item");
            }
        }

        private void InitReward()
        {
            uint[][] dropVo = BaseDataMgr.instance.GetDropVo(this.bossVO.show_reward[0]).drop_list;
            for (int i = 0; i < dropVo.Length; i++)
            {
                // Copied into a local per iteration so each callback keeps its own goods id
                // instead of reading dropVo whenever it runs.
                uint goodsID = dropVo[i][0];
                this.gr_items.Add<ItemContainer>(e => {
                    e.initContainer();
                    e.setGoods(goodsID, 0, true);
                    e.updateGoodsSprite();
                });
            }
            this.gr_items.Reposition();
        }

        private void OnEnterClick(GameObject go)
        {
        }

        public void setInfo(SysBossFight bossVO, int i)
        {
            this.Awake();
            // Rows alternate backgrounds by index parity: even i gets "liebiaodi2", odd i
            // "liebiaodi1".
            if ((i % 2) == 0)
            {
                this.bg.spriteName = "liebiaodi2";
            }
            else
            {
                this.bg.spriteName = "liebiaodi1";
            }
            this.bossVO = bossVO;
            SysMonsterVo vo = BaseDataMgr.instance.GetDataById<SysMonsterVo>(bossVO.monster);
            this.lab_name.text = vo.name;
            this.lab_lv.text = vo.lvl.ToString();
            SysMapVo vo2 = BaseDataMgr.instance.GetDataById<SysMapVo>(bossVO.map);
            // [u] and [-] are NGUI markup that underline the name, marking it as the clickable
            // link.
            this.lab_map.text = "[u]" + vo2.name + "[-]";
            this.InitReward();
        }

        public void SetState(uint state)
        {
            // Only state 2 shows the dead marker; every other value hides it.
            NGUITools.SetActive(this.sp_dead, state == 2);
        }
    }
}
