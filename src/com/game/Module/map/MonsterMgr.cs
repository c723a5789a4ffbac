using System.Collections.Generic;
using com.game.data;
using com.game.module.test;
using com.game.vo;
using com.u3d.bases.display.character;

namespace com.game.module.map
{
    /// <summary>
    /// The monsters of the loaded map: the ones the client makes itself (summons, story and guide
    /// monsters), how many are alive, the boss waiting for its blood to be caught, and a cache of
    /// dead monsters' displays that new monsters of the same kind reuse (emptied on each map).
    /// </summary>
    public class MonsterMgr : BaseMode<MonsterMgr>
    {
        /// <summary>
        /// False holds every monster's AI (a fight's start countdown).
        /// </summary>
        public static bool CanSetAi = true;

        private Dictionary<string, MonsterVo> monsters = new Dictionary<string, MonsterVo>();
        private List<MonsterDisplay> monCache = new List<MonsterDisplay>();
        private List<MonsterDisplay> bloodMonsters = new List<MonsterDisplay>();

        /// <summary>
        /// Monsters on the map that are not dead.
        /// </summary>
        public int LiveMonsterNumber
        {
            get
            {
                int num = 0;
                foreach (MonsterDisplay monster in AppMap.Instance.monsterList)
                {
                    if (!monster.IsDie)
                    {
                        num++;
                    }
                }
                return num;
            }
        }

        /// <summary>
        /// Makes monster vo on map mapId (when it is the loaded one).
        /// </summary>
        public void addMonster(string mapId, MonsterVo vo)
        {
            if (vo == null || mapId != MapParser.Instance.MapId.ToString())
            {
                return;
            }
            monsters[vo.Id.ToString()] = vo;
            MonsterDisplay display = DisplayCreater.CreateMonster(vo, true, null);
            if (display != null && vo.SysMonsterVO != null && vo.SysMonsterVO.blood_effect)
            {
                bloodMonsters.Add(display);
            }
        }

        /// <summary>
        /// Takes the monster id off the map (its display stays for the cache).
        /// </summary>
        public void RemoveMonster(string id)
        {
            monsters.Remove(id);
            MonsterDisplay display = AppMap.Instance.GetMonster(id);
            if (display != null)
            {
                AppMap.Instance.remove(display);
            }
        }

        public MonsterDisplay GetMonster(string id)
        {
            return AppMap.Instance.GetMonster(id);
        }

        /// <summary>
        /// A monster of the map made from table row configId, null when there is none.
        /// </summary>
        public MonsterVo GetMonsterWithConfigId(uint configId)
        {
            foreach (MonsterDisplay monster in AppMap.Instance.monsterList)
            {
                if (monster.MonsterVo != null && monster.MonsterVo.monsterId == configId)
                {
                    return monster.MonsterVo;
                }
            }
            foreach (MonsterVo vo in monsters.Values)
            {
                if (vo.monsterId == configId)
                {
                    return vo;
                }
            }
            return null;
        }

        /// <summary>
        /// Every monster of the map stops where it is.
        /// </summary>
        public void stop()
        {
            foreach (MonsterDisplay monster in AppMap.Instance.monsterList)
            {
                monster.StopMove();
            }
        }

        /// <summary>
        /// True while a monster of table row configId waits for its blood to be caught.
        /// </summary>
        public bool IsBloodMonster(uint configId)
        {
            foreach (MonsterDisplay monster in bloodMonsters)
            {
                if (monster.MonsterVo != null && monster.MonsterVo.monsterId == configId)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The blood of monster has been caught.
        /// </summary>
        public void RemoveBloodMonster(MonsterDisplay monster)
        {
            bloodMonsters.Remove(monster);
        }

        public void AddMonCache(MonsterDisplay monster)
        {
            if (!monCache.Contains(monster))
            {
                monCache.Add(monster);
            }
        }

        /// <summary>
        /// A cached display of a monster of row sysVo, taken out of the cache; null when none.
        /// </summary>
        public MonsterDisplay TryGetMonCache(SysMonsterVo sysVo)
        {
            if (sysVo == null)
            {
                return null;
            }
            for (int i = 0; i < monCache.Count; i++)
            {
                if (monCache[i].SysMonsterVo != null && monCache[i].SysMonsterVo.id == sysVo.id)
                {
                    MonsterDisplay display = monCache[i];
                    monCache.RemoveAt(i);
                    return display;
                }
            }
            return null;
        }

        /// <summary>
        /// Before another map loads: the cached displays are destroyed and the lists emptied.
        /// </summary>
        public void ClearMonCache()
        {
            foreach (MonsterDisplay monster in monCache)
            {
                monster.Dispose();
            }
            monCache.Clear();
            monsters.Clear();
            bloodMonsters.Clear();
        }
    }
}
