/*
 * Draws the battle overlay for a cross-server team duel. It shows up to three players per side
 * with HP bar, HP text, name and job icon, plus a remaining-time label. TryOpen opens it only on a
 * cross-team-duel map. HandleAfterOpenView then builds minimal PlayerVo entries from the mode's
 * match result. Once per second Update replaces any entry whose Hp is 0 with the live vo of that
 * role on the map and redraws the heads. When MapMode reports deaths, the matching entries are
 * rebuilt from Id, job and Name only, so Update looks them up again.
 */
using com.game.module.map;
using com.game.module.SystemData;
using com.game.module.test;
using com.game.vo;
using com.u3d.bases.display.character;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.game.module.CrossTeamDuel
{
    class CrossTeamDuelFightView : BaseView<CrossTeamDuelFightView>, BattleViewNode
    {
        public override ViewLayer layerType { get { return ViewLayer.NoneLayer; } }
        public override bool IsLazyUI { get { return true; } }

        /// <summary>
        /// Slot i of left and right matches leftHead[i] and rightHead[i] and the child objects
        /// "a"+i and "b"+i. A null entry means an empty slot, whose object is hidden.
        /// </summary>
        private PlayerVo[] left = new PlayerVo[3];
        private PlayerVo[] right = new PlayerVo[3];

        private UILabel remainTimeLabel;

        private PalyerHead[] leftHead = new PalyerHead[3];
        private PalyerHead[] rightHead = new PalyerHead[3];
        protected override void Init()
        {
            remainTimeLabel = FindInChild<UILabel>("time/dik/time");
        }
        /// <summary>
        /// This is a struct, so SetHeadData gets a copy. That still works because it only changes
        /// the widgets the fields refer to.
        /// </summary>
        struct PalyerHead
        {
            public UISlider sl_hp;
            public UILabel hp;
            public UILabel name;
            public UISprite head;
            public GameObject Go;
        }
        /// <summary>
        /// Binds one slot's widgets and starts it grayed with "???" as HP. The object is shown only
        /// for a non-null vo, and only then are the icon and name filled in.
        /// </summary>
        private PalyerHead initPalyerHead(GameObject obj,PlayerVo vo)
        {
            PalyerHead head = new PalyerHead();
            head.Go = obj;
            head.sl_hp = NGUITools.FindInChild<UISlider>(obj, "sld_hp");
            head.hp = NGUITools.FindInChild<UILabel>(obj, "sld_hp/hp");
            head.hp.text = "???";
            head.head = NGUITools.FindInChild<UISprite>(obj, "icon_touxiang");
            head.head.IsGray = true;
            head.name = NGUITools.FindInChild<UILabel>(obj, "name");
            obj.SetActive(vo!=null);
            if (vo!=null)
            {
                head.head.SetHeadIcon(String.Empty, vo.job, 1);
                head.name.text = vo.Name;
            }
            return head;
        }
        private void SetHeadData(PalyerHead head,PlayerVo vo)
        {
            // The head is grayed first, so a null vo or one with Hp 0 keeps a gray icon and gray
            // name. The Hp check also prevents a division by zero.
            head.head.IsGray = true;
            head.name.color = com.game.consts.ColorConst.GRAY_COLOR;
            if (vo == null)
            {
                return;
            }
            if (vo.Hp == 0)
            {
                return;
            }
            // The fill is CurHp / Hp; for example, 300 / 1200 gives 0.25. CurHp of 0 or less gives
            // a red name with a gray icon, and above 0 gives a white name with a colored icon.
            head.sl_hp.value = (float)(vo.CurHp) / vo.Hp;
            head.hp.text = vo.CurHp.ToString();
            if (vo.CurHp <= 0)
            {
                head.name.color = com.game.consts.ColorConst.RED_COLOR;
            }
            else
            {
                head.name.color = com.game.consts.ColorConst.WHITE_COLOR;
                head.head.IsGray = false;
            }
        }
        protected override void HandleAfterOpenView()
        {
            for (int i = 0; i < 3; i++)
            {
                left[i] = null;
                right[i] = null;
                // The match result may list fewer than three players on a side; the rest stay
                // null.
                if (i < Singleton<CrossTeamDuelMode>.Instance.matchResult.left.Count)
                {
                    left[i] = PMdMatchPlayerToPlayerVo(Singleton<CrossTeamDuelMode>.Instance.matchResult.left[i]);
                }
                if (i < Singleton<CrossTeamDuelMode>.Instance.matchResult.right.Count)
                {
                    right[i] = PMdMatchPlayerToPlayerVo(Singleton<CrossTeamDuelMode>.Instance.matchResult.right[i]);
                }
                leftHead[i] = initPalyerHead(FindChild("a"+i), left[i]);
                rightHead[i] = initPalyerHead(FindChild("b" + i), right[i]);
            }
        }
        private PlayerVo PMdMatchPlayerToPlayerVo(PCustomDataType.PMdMatchPlayer mp)
        {
            // Only id, job and name come from the match data; HP values come later from the map
            // role in Update.
            return new PlayerVo {Id = mp.roleId, job = mp.job, Name = mp.name };
        }
        public  bool TryOpen(com.game.module.battle.BattleView battle)
        {
            if (com.game.MapParser.Instance.IsCrossTeamDuel)
            {
                // Blocks game control until the countdown message with time 0 calls
                // SetGameControl(true).
                PkStartCountdownControl.SetGameControl(false);
                battle.OpenTopView();
                this.OpenView();
                // The timer starts hidden; Update shows it once MapMode.expire is not 999999.
                remainTimeLabel.gameObject.SetActive(false);
                Singleton<com.game.module.battle.ChangeCamaraTORView>.Instance.OpenView();
                return true;
            }
            return false;
        }
        float next = 0;
        public override void Update()
        {
            // Limits the refresh to once per second of real time. next starts at 0, so the first
            // call runs.
            if(Time.realtimeSinceStartup - next < 0)
            {
                return;
            }
            next = Time.realtimeSinceStartup + 1;
            for(int i=0;i<3;i++)
            {
                if(left[i]!=null&&left[i].Hp==0)
                {
                    RoleDisplay role = com.game.AppMap.Instance.GetPlayer(left[i].Id.ToString());
                    if(role!=null)
                    {
                        left[i] = role.GetVo() as PlayerVo;
                    }
                }
                SetHeadData(leftHead[i],left[i]);
            }
            for (int i = 0; i < 3; i++)
            {
                if (right[i] != null && right[i].Hp == 0)
                {
                    RoleDisplay role = com.game.AppMap.Instance.GetPlayer(right[i].Id.ToString());
                    if (role != null)
                    {
                        right[i] = role.GetVo() as PlayerVo;
                    }
                }
                SetHeadData(rightHead[i], right[i]);
            }
            if (MapMode.expire == 999999)
            {
                remainTimeLabel.gameObject.SetActive(false);
            }
            else
            {
                remainTimeLabel.gameObject.SetActive(true);
                this.SetLeftTimeValue();
            }
        }

        private void SetLeftTimeValue()
        {
            // Remaining seconds, clamped at 0 and shown as zero-padded mm:ss; 125 gives "02:05".
            // Minutes are not capped, so 6000 gives "100:00".
            int time = MapMode.EndTimestamp - ServerTime.Instance.Timestamp;
            if (time < 0)
                time = 0;
            int m = time / 60;
            string minText = m < 10 ? "0" + m : m + "";
            int s = time % 60;
            string secText = s < 10 ? "0" + s : s + "";
            this.remainTimeLabel.text = minText + ":" + secText;
        }


        public override void RegisterUpdateHandler()
        {
            Singleton<MapMode>.Instance.dataUpdatedWithParam += dataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<MapMode>.Instance.dataUpdatedWithParam -= dataUpdatedWithParam;
        }

        private void dataUpdatedWithParam(object sender, int code, object param)
        {
            if(code == (int)MapMode.DataUpateCode.DEATH_ROLE)
            {
                // param is cast to a list of role ids; an empty list changes nothing.
                List<ulong> roles = (List<ulong>)param;
                if (roles.Count == 0) return;
                for(int i=0;i<3;i++)
                {
                    if(left[i]!=null&&roles.FindIndex((ulong id)=> { return id == left[i].Id; })>=0)
                    {
                        // The entry is replaced with a new vo holding only Id, job and Name,
                        // dropping the live reference, so Update handles it like a freshly built
                        // entry.
                        left[i] = new PlayerVo { Id = left[i].Id, job = left[i].job, Name = left[i].Name };
                    }
                    if (right[i] != null && roles.FindIndex((ulong id) => { return id == right[i].Id; }) >= 0)
                    {
                        right[i] = new PlayerVo { Id = right[i].Id, job = right[i].job, Name = right[i].Name };
                    }
                }
            }
        }
    }
}
