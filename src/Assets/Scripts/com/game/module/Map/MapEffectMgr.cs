/*
 * Listens for map data updates and, on update code 40010, picks effect handling by the current map
 * id. createEffects lays one scene effect per 20-by-20 cell over the map size scaled by 0.01.
 * effectCreateCallBack records the name of each created object in listUrls, and clearEffect walks
 * that list to remove those effects through EffectMgr. init must run first, since it is what hooks
 * update to MapMode.
 */
using System.Collections.Generic;
using com.game;
using com.game.module.effect;
using com.game.module.map;
using com.game.module.test;
using UnityEngine;
using System;

namespace Assets.Scripts.com.game.module.map
{
    class MapEffectMgr : Singleton<MapEffectMgr>
    {
        private const string ID_RAIN = "20061";
        private const string ID_SNOW = "20062";
        const int EFFECT_WIDTH = 20;
        const int EFFECT_HEIGHT = 20;
        private List<GameObject> listFollowEffects = new List<GameObject>();
        private List<String> listUrls = new List<string>();

        public MapEffectMgr()
        {

        }

        public void init()
        {
            MapMode.Instance.dataUpdated += update;
        }


        private void update(object sender, int code)
        {
            // Events raised by any sender other than the MapMode singleton are ignored.
            if (sender == MapMode.Instance)
            {
                switch (code)
                {
                    case 40010:
                        updateEffect();
                        break;
                }				
			} 
		}

		private void updateEffect ()
		{
			if(MapParser.Instance.MapId == 10002){
			}else if(MapParser.Instance.MapId == 10003){
			}
		}

        private void clearEffect()
        {
            for (int i = 0; i < listUrls.Count; i++)
            {
                string url = listUrls[i];
                EffectMgr.Instance.RemoveEffect(url, true);
            }
        }

        private void createEffects(string id)
        {
            // For a MapWh of (4000, 3000), mapSize is (40, 30), which gives ceil(40/20) = 2
            // columns and ceil(30/20) = 2 rows, so four effects.
            Vector2 mapSize = MapParser.Instance.MapWh * 0.01f;
            byte widthCount = (byte)Math.Ceiling((mapSize.x / EFFECT_WIDTH));
            byte heightCount = (byte)Math.Ceiling((mapSize.y / EFFECT_HEIGHT));
            for (int h = 0; h < widthCount; h++)
            {
                for (int l = 0; l < heightCount; l++)
                {
                    // The first cell sits at 10 and each later one 20 further on, so with two
                    // columns x is 10 and 30, and z follows the same rule.
                    byte x = (byte)((h == 0) ? 10 : (10 + (h * EFFECT_WIDTH)));
                    byte z = (byte)((l == 0) ? 10 : (10 + (l * EFFECT_HEIGHT)));
                    EffectMgr.Instance.CreateMainEffect(id, new Vector3(x, 0, z), false, null, true, 0, 0, effectCreateCallBack, false, false, Priority.sceneEff);
                }
            }
        }

        private void effectCreateCallBack(GameObject go)
        {
            // Null results are skipped, so listUrls holds only the names of effects that were
            // actually created.
            if (go != null)
            {
                listUrls.Add(go.name);
            }
        }
    }
}
