using System.Collections.Generic;
using com.game.vo;
using com.u3d.bases.display;
using com.u3d.bases.display.character;

namespace com.game.module.map
{
    /// <summary>
    /// The other players of the loaded map (teammates, robots, players the server tells of) by
    /// id: their data, their displays, and the look of their heads (name colour, health bar)
    /// under the map's fight mode.
    /// </summary>
    public class PlayerMgr
    {
        public static PlayerMgr instance = new PlayerMgr();

        private Dictionary<ulong, PlayerVo> players = new Dictionary<ulong, PlayerVo>();

        /// <summary>
        /// The player id on the map, null when there is none.
        /// </summary>
        public PlayerVo getPlayer(ulong id)
        {
            PlayerVo vo;
            if (players.TryGetValue(id, out vo))
            {
                RoleDisplay display = AppMap.Instance.GetRoleDisplay(id);
                if (display != null)
                {
                    return vo;
                }
                players.Remove(id);
            }
            return null;
        }

        /// <summary>
        /// Puts player vo on the map; vo.CreateCallBack runs once its display is made.
        /// </summary>
        public void addPlayer(PlayerVo vo)
        {
            if (vo == null || vo.Id == MeVo.instance.Id)
            {
                return;
            }
            players[vo.Id] = vo;
            RoleDisplay display = DisplayCreater.CreatePlayer(vo, true, delegate(BaseDisplay created)
            {
                InitPlayerHud(created as RoleDisplay);
                if (vo.CreateCallBack != null)
                {
                    vo.CreateCallBack(created as RoleDisplay);
                }
            });
        }

        /// <summary>
        /// The follower followId of player masterId is gone: it leaves the map.
        /// </summary>
        public void removeFollow(ulong followId, ulong masterId)
        {
            FollowDisplay follow = AppMap.Instance.GetFollow(followId.ToString());
            if (follow != null)
            {
                AppMap.Instance.remove(follow);
            }
        }

        /// <summary>
        /// Name and health bar of display: the enemy look for other players of another guild on
        /// a PvP map; the player's own look for itself.
        /// </summary>
        public static void InitPlayerHud(RoleDisplay display)
        {
            if (display == null || display.GetVo() == null)
            {
                return;
            }
            bool isMe = display.GetVo().Id == MeVo.instance.Id;
            bool isEnemy = false;
            PlayerVo vo = display.GetVo() as PlayerVo;
            if (!isMe && vo != null && MapParser.Instance.fightMode == FightMode.PVP)
            {
                isEnemy = vo.guildId == 0 || vo.guildId != MeVo.instance.guildId;
            }
            display.InitGoName();
            display.ResetNameColor(isMe, isEnemy);
            display.ResetHealth(isEnemy);
        }
    }
}
