/*
 * Binds one monster atlas entry GameObject to its SysBossManual config and, once the monster is
 * owned, to its PHandbook record. InItMonsterAtlasItem must run first: it caches the child
 * widgets, sets the name color, frame and head sprite, and then assigns Data. The Data setter
 * depends on those cached widgets. Clicking the entry opens the atlas tips view with the config
 * and the current Data.
 */
using com.game.consts;
using com.game.data;
using com.game.module.test;
using Com.Game.Module.Role;
using Com.Game.Module.Manager;
using com.game.utils;
using PCustomDataType;
using System.Collections.Generic;
using UnityEngine;

namespace Com.Game.Module.MonsterAtlas
{
    public class MonsterAtlasItem
    {
        private GameObject go;
        private bool IsAction;
        private SysBossManual vo;
        private PHandbook _data;
        private GameObject StarMode;
        private GameObject star;
        private UILabel power;
        private UISprite head;
        private GameObject hhhd;
        private GameObject effect;

        /// <summary>
        /// Setting null shows the unowned state: stars hidden, head grayed, and a power label with
        /// the fight point computed from the config's attributes. hhhd and effect are shown only
        /// while the bag holds vo.item. A record shows its stars and its own fight point.
        /// </summary>
        public PHandbook Data
        {
            get
            {
                return _data;
            }
            set
            {
                _data = value;
                IsAction = (_data != null);

                star.SetActive(IsAction);
                head.IsGray = !IsAction;
                if (IsAction)
                {
                    // 已经获得
                    UpdateStar(_data);
                    power.text = _data.fightpoint.ToString();
                    hhhd.SetActive(false);
                    effect.SetActive(false);
                }
                else
                {
                    Dictionary<uint, uint> attrs = new Dictionary<uint, uint>();
                    // vo.attr[0] holds [attribute id, value] pairs; a repeated id makes
                    // Dictionary.Add throw.
                    for (int i = 0; i < vo.attr[0].Length; i++)
                    {
                        attrs.Add(vo.attr[0][i][0], vo.attr[0][i][1]);
                    }
                    uint needPower = GoodsConst.CalcFightPoint(VoUtils.RevertFormatAttr(attrs), true);
                    power.text = needPower.ToString();
                    if (GoodsMode.Instance.getGoodsCountInBag(vo.item, -1) > 0)
                    {
                        hhhd.SetActive(true);
                        effect.SetActive(true);
                    }
                    else
                    {
                        hhhd.SetActive(false);
                        effect.SetActive(false);
                    }
                }
            }
        }

        public MonsterAtlasItem() { }

        public void InItMonsterAtlasItem(GameObject go, SysBossManual vo, PHandbook Data)
        {
            this.go = go;
            this.vo = vo;
            hhhd = go.FindChild("hhhd");
            StarMode = go.FindChild("star/0");
            star = go.FindChild("star");
            power = go.FindInChild<UILabel>("power");
            UILabel _name = go.FindInChild<UILabel>("name");
            _name.text = ColorUtils.GetEquipColor((int)vo.color / 10 ,vo.name);
            UISprite kuang = go.FindInChild<UISprite>("kuang");
			kuang.spriteName = MonsterAtlasMode.Instance.GetFrameByColor (vo.color);
            head = go.FindInChild<UISprite>("head");
            effect = go.FindChild("effect");
            head.atlas = AtlasManager.Instance.GetAtlas("MonsterHeadAtlas");
            head.spriteName = vo.resource_id.ToString();
            this.Data = Data;
            Button btnItem = go.GetComponent<Button>();
            btnItem.onClick = delegate (GameObject o)
            {
                // Reads this.Data at click time, so later Data changes show up in the tips.
                MonsterAtlasView.Instance._MonsterAtlasSimpleTipsView.Show(vo,this.Data);
            };
        }

        private void UpdateStar(PHandbook data)
        {
            // Loops over the larger of lvl and the existing star count so surplus stars left by an
            // earlier, higher level get hidden. For example, lvl 3 with 5 children shows stars 0
            // to 2 and hides 3 and 4.
            int number = data.lvl >= star.transform.childCount ? data.lvl : star.transform.childCount;
            for (int i = 0; i < number; i++)
            {
                if (i < data.lvl)
                {
                    GameObject m_star;
                    m_star = star.FindChild(i.ToString());
                    if (m_star == null)
                    {
                        // Missing stars are cloned from star/0 and laid out 20 apart, e.g. star 2
                        // at x = -70.
                        m_star = NGUITools.AddChild(star, StarMode);
                        m_star.name = i.ToString();
                        m_star.transform.localPosition = new Vector3(-110 + 20 * i, 0, 0);
                    }
                    m_star.SetActive(true);
                }
                else
                {
                    star.FindChild(i.ToString()).SetActive(false);
                }
            }
        }
    }
}
