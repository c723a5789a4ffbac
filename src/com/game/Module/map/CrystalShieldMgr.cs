/*
 * Keeps the active crystal shields, at most one per player, as a list plus a hash set of owner
 * ids. addShield creates and registers a shield, execute expires shields every half second, and
 * CheckAbsorb asks the owner's shield whether it takes a hit. The set gives a quick reject in
 * CheckAbsorb before the list is scanned, and RemoveItem keeps both collections in step.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.game.module.effect;
using com.game.data;
using com.game.manager;
using com.game.vo;
using com.game.module.test;
using Com.Game.Module.Role;

namespace com.game.module.map
{
    public class CrystalShieldMgr
    {
        /// <summary>
        /// Shared instance, also used by a shield to remove itself once its HP runs out.
        /// </summary>
        public static CrystalShieldMgr instance = new CrystalShieldMgr();
        readonly List<CrystalShieldItem> shieldList;
        static HashSet<ulong> playerList;
        bool isRuning;

        public CrystalShieldMgr()
        {
            shieldList = new List<CrystalShieldItem>();
            playerList = new HashSet<ulong>();
        }

       internal CrystalShieldItem addShield(ulong playerId, uint skillId, Vector3 pos)
        {
            // Refused for remote players unknown to PlayerMgr and for players who already have a
            // shield; null is returned in both cases.
            if (playerId != MeVo.instance.Id && PlayerMgr.instance.getPlayer(playerId) == null)
            {
                return null;
            }

            if (getItem(playerId) != null)
            {
                return null;
            }

            CrystalShieldItem item = new CrystalShieldItem();
            item.SetData(skillId, pos, playerId);
            shieldList.Add(item);
            playerList.Add(playerId);
            return item;
        }

        internal void removeShield(ulong playerId)
        {
			// Walks backwards so that RemoveAt does not shift unvisited entries and skip one.
			for (int i = shieldList.Count - 1; i >= 0; i--) {
				CrystalShieldItem item = shieldList[i];
				if (item.PlayerId == playerId) {
					RemoveItem(i);
				}
			}
        }

        internal CrystalShieldItem getItem(ulong playerId)
        {
            for (int i = 0; i < shieldList.Count; i++)
            {
                if (shieldList[i].PlayerId == playerId)
                {
                    return shieldList[i];
                }
            }
            return null;
        }

        public void Clear()
        {
            shieldList.Clear();
            playerList.Clear();
        }

        float nextCheckTime = 0F;
        public void execute()
        {
            // Throttled: the removal scan runs at most once every 0.5 seconds of game time.
            if (Time.time >= nextCheckTime)
            {
                nextCheckTime = Time.time + 0.5f;
                for (int i = shieldList.Count - 1; i >= 0; i--)
                {
                    CrystalShieldItem item = shieldList[i];
                    if (item.CheckCanRemove())
                    {
                        RemoveItem(i);
                    }
                }
            }
        }

        void RemoveItem(int index)
        {
            // The owner id is read and removed from the set before the item's Clear runs, because
            // Clear sets PlayerId to 0.
            playerList.Remove(shieldList[index].PlayerId);
            shieldList[index].Clear();
            shieldList.RemoveAt(index);
        }

	    public bool CheckAbsorb(ulong playerId, Vector3 pos,ulong hurt) {
		    if (!playerList.Contains(playerId)) 
            {
			    return false;
		    }
		    CrystalShieldItem item = getItem(playerId);
		    if (item == null) 
            {
			    return false;
		    }
            
		    // True only when the owner's shield exists and the hit position lies within its
		    // radius.
		    if (item.CheckAbsorb(pos,hurt)) 
            {
			    return true;
		    }
		    return false;
	    }

    }
}
