/*
 * Wraps PlayerPrefs with a static in-memory cache of string values. Keys get the current player's
 * id in front, so each character keeps separate values; only the int accessors can skip that
 * prefix through isWorld. Setters write to both the cache and PlayerPrefs. Getters return the
 * cached text when it is present; otherwise they read PlayerPrefs with the default and cache the
 * result. Values are stored as text and parsed back on read.
 */
using System;
using com.game.data;
using com.game.vo;
using UnityEngine;
using System.Collections.Generic;
using com.net.debug;

namespace com.game.Public.LocalVar{
	public class LocalVarManager {
        /// <summary>
        /// Keyed by the prefixed key, so for example id 1001 with key "Guild_View_Has_Open" is
        /// stored as "1001Guild_View_Has_Open".
        /// </summary>
        public static Dictionary<String, String> cache = new Dictionary<String, String>();
		public LocalVarManager(){
		}

		public static void SetInt(String key, int value, Boolean isWorld = false){
            if (!isWorld)
            {
                // Setting and reading the same value needs the same isWorld flag, because the two
                // calls otherwise touch different keys.
                key = MeVo.instance.Id + key;
            }
		    if (cache.ContainsKey(key))
		    {
                cache[key] = value.ToString();
		    }
		    else
		    {
                cache.Add(key, value.ToString());
		    }
			PlayerPrefs.SetInt(key, value);
		}
		public static int GetInt(String key, int defaultValue = 0, Boolean isWorld = false){
            if (!isWorld)
            {
                key = MeVo.instance.Id + key;
            }
            if (cache.ContainsKey(key))
            {
                return int.Parse(cache[key]);
            } else{
                int value = PlayerPrefs.GetInt(key, defaultValue);
                // The default is cached too, so a later GetInt on the same key with a different
                // default still returns the first default until something is set.
                cache.Add(key, value.ToString());
                return value;
            }
		}

		public static void SetBool(String key, Boolean value ){
		    key = MeVo.instance.Id + key;
            if (cache.ContainsKey(key))
            {
                cache[key] = value ? "1" : "0";
            }
            else
            {
                cache.Add(key, value ? "1" : "0");
            }
			PlayerPrefs.SetInt(key, value ? 1 : 0);
		}
		public static Boolean GetBool(String key){
            key = MeVo.instance.Id + key;
            if (cache.ContainsKey(key))
            {
                // Any nonzero cached value reads as true, while SetBool itself writes only "1" or
                // "0".
                return int.Parse(cache[key]) == 0 ? false : true;
            }
            else
            {
                int value = PlayerPrefs.GetInt(key, 0);
                cache.Add(key, value.ToString());
                return value == 0 ? false : true;
            }
		}

		public static void SetString(String key, String value){
            key = MeVo.instance.Id + key;
            if (cache.ContainsKey(key))
            {
                cache[key] = value;
            }
            else
            {
                cache.Add(key, value);
            }
			PlayerPrefs.SetString(key, value);
		}
		public static String GetString(String key, String defaultValue = ""){
            key = MeVo.instance.Id + key;
            if (cache.ContainsKey(key))
            {
                return cache[key];
            }
            else
            {
                String value = PlayerPrefs.GetString(key, defaultValue);
                // As with GetInt, a missing key caches the default passed on the first read.
                cache.Add(key, value);
                return value;
            }
		}
		public static void SetFloat(String key, float value) {
            key = MeVo.instance.Id + key;
            if (cache.ContainsKey(key))
            {
                cache[key] = value.ToString();
            }
            else
            {
                cache.Add(key, value.ToString());
            }
			PlayerPrefs.SetFloat(key, value);
		}
		public static float GetFloat(String key, float defaultValue = 0.0f){
            key = MeVo.instance.Id + key;
            if (cache.ContainsKey(key))
            {
                // This parses the text that ToString wrote, either on set or on the first read.
                return float.Parse(cache[key]);
            }
            else
            {
                float value = PlayerPrefs.GetFloat(key, defaultValue);
                cache.Add(key, value.ToString());
                return value;
            }
		}

		public static void ResetData() {
			// Walks StatisLog.StepAll from the last entry down: (i = i - 1) > -1 stops after index
			// 0, so a length of 3 visits 2, 1 and 0, and an empty array does nothing. Each step's
			// send flag is set to false for the current player.
			int i = StatisLog.StepAll.Length;
			while((i= i -1)>-1){
                SetBool(LocalVarConst.NEWBIE_STEP_SEND + StatisLog.StepAll[i], false);
			}
		}



	}
}
