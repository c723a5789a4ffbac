/*
 * Builds floating head text such as damage, healing and drop numbers above ActionDisplay targets.
 * The Show methods place the start point above the target's BoxCollider, choose a color prefix
 * from the text type, the sign and whether the target is a RoleDisplay or the local player, and
 * rewrite the value so each character carries that prefix. The resulting HeadInfoItemVO goes into
 * a static queue, except crit texts, which are shown at once. Update drains that queue at most
 * every 0.1 seconds, keeps only the six newest entries, shows one through HeadInfoItemPool and
 * merges consecutive gold drops into the gold text still on screen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using com.game.module.test;
using Assets.Scripts.com.game.module.ChallengeTheLords;
using Assets.Scripts.com.game.consts;
using com.game.module.map;
using com.game.vo;
namespace com.game.Public.Hud
{
    public class HeadInfoItemManager
    {

        /// <summary>
        /// Single shared instance; the queue is static as well, so every caller feeds the same
        /// queue.
        /// </summary>
        public static HeadInfoItemManager Instance = new HeadInfoItemManager();


        /// <summary>
        /// 颜色数值前置后缀名
        /// </summary>
        public string[] ColorPrefix = {"1_", "2_", "3_", "4_", "5_", "6_", "7_", "8_"};



        /// <summary>
        /// 伤害颜色
        /// </summary>
        public enum NumColor : int
        {
            Color_gray = 0,     //灰色
            Color_Green = 1,    //绿色
            Color_Red = 2,      //红色
            Color_purple = 3,   //紫色
            Color_blue = 4,     //蓝色
            Color_yellow = 5,   //黄色
            Color_pet_crit = 6, //宠物暴击
            Color_pet = 7, //宠物
        }

        /// <summary>
        /// Pending texts drained by Update; crit texts from ShowHeadInfoByTarget never enter it.
        /// </summary>
        public static Queue<HeadInfoItemVO> itemQueue = new Queue<HeadInfoItemVO>();
        public const int frameShowNum = 1;
        /// <summary>
        /// Minimum seconds between Update drains; time holds when the last drain ran.
        /// </summary>
        private float nextTime = 0.1f;
        private float time ;
        /// <summary>
        /// The gold text shown most recently, kept so a following gold drop can be merged into it.
        /// </summary>
        HeadInfoItem goldItem;

        /// <summary>
        /// Reused buffer for ConvertToColorStr, emptied at the start of each call.
        /// </summary>
        private System.Text.StringBuilder stb = new System.Text.StringBuilder();


        public HeadInfoItemManager()
        {
        }


        public string GetColor(NumColor color)
        {
            return ColorPrefix[(int)color];
        }

        #region 展示 HeadInfo
        /// <summary>
        /// 展示 HeadInfo
        /// </summary>
		public void ShowHeadInfo(string value, Color color, Vector3 startPosition, int dir, HeadInfoItemType type, float totalShowTime = 1.4f, int labelSize = 32)
        {
        }


        /// <summary>
        /// 显示HeadInfo
        /// </summary>
        /// <param name="target"></param>
        /// <param name="val"></param>
        /// <param name="signBit">符号位，0以下没有符号</param>
        public void ShowHeadInfoByTarget(ActionDisplay target, HeadInfoItemType type, string val, int signBit = 1, int dir = 4, float totalShowTime = 1f, float yRatio = 1f, int labelSize = 32,bool isMe=false,bool split=false,long cutHp=0,bool isCrit=false,int spacingX=-8)
        {

            // The start point is raised by (collider height + 1.5) * (yRatio + 0.2); with height 2
            // and yRatio 1 that is 3.5 * 1.2 = 4.2. A target without a BoxCollider shows nothing.
            Vector3 startPosition = target.Position;
            if (target.BoxCollider == null)
            {
                return;
            }
            startPosition.y += (target.BoxCollider.size.y + 1.5f) * (yRatio + 0.2f);


            string colorPrefix = GetColorPrefix(target, type, signBit, isMe);
 
            StringPlus colorStr = ConvertToColorStr(val, colorPrefix);

            // On this map id, cutHp is also passed to ChallengeLordsBattleView.UpdateScore.
            if (MeVo.instance.mapId == 12001u)
            {
                Singleton<ChallengeLordsBattleView>.Instance.UpdateScore(cutHp);
            }

            // Pet and PetCrit texts get a fixed marker in front of the colored characters, while
            // MY replaces the whole text with the fixed string "my".
            if (type == HeadInfoItemType.Pet)
            {
                colorStr = "p_1" + colorStr;
            }
            else if (type == HeadInfoItemType.PetCrit)
            {
                colorStr = "p_2" + colorStr;
            }
            else if (type == HeadInfoItemType.MY)
            {
                colorStr = "my";
            }


            //立刻展示
            if (isCrit) { 
                HeadInfoItem item = HeadInfoItemPool.Instance.GetInfoItem();
                item.SetValue(new HeadInfoItemVO(colorStr, startPosition, dir, type, totalShowTime, labelSize,isCrit,null,null,null,spacingX));
            }
            else
            {
                itemQueue.Enqueue(new HeadInfoItemVO(colorStr, startPosition, dir, type, totalShowTime, labelSize, isCrit, null, null, null, spacingX));
            }
        
        }

        /// <summary>
        /// 显示HeadInfo
        /// </summary>
        /// <param name="target"></param>
        /// <param name="value"></param>
        public void ShowHeadInfoByTarget2(ActionDisplay target, HeadInfoItemType type, int dir, int labelSize, string prefix, string value, float totalShowTime = 1f, float yRatio = 1f,int spacingX=-8)
        {

            Vector3 startPosition = target.Position;
            if (target.BoxCollider == null)
            {
                return;
            }
            startPosition.y += (target.BoxCollider.size.y + 1.5f) * (yRatio + 0.2f);


            // The caller's prefix is used directly as the per-character color prefix, with no
            // GetColorPrefix lookup and no crit path.
            StringPlus colorStr = ConvertToColorStr(value, prefix);

            itemQueue.Enqueue(new HeadInfoItemVO(colorStr, startPosition, dir, type, totalShowTime, labelSize, false, null, null, null, spacingX));
        }



        public void ShowElemHeadInfoByTarget(ActionDisplay target, PropertyConst elemType, string val, float totalShowTime = 1f, float yRatio = 1f,bool isMe=false)
        {
 
            // Only fire, thunder and ice produce text; any other element type is ignored. The
            // extra prefix is "e_" followed by the enum's integer value.
            switch (elemType)
            {
                case PropertyConst.hurt_fire_wall:
                    ShowTextByTarget(target, HeadInfoItemType.ElemFire, "e_"+(int)elemType, val, totalShowTime, yRatio,isMe);
                    break;
                case PropertyConst.hurt_thunder:
                    ShowTextByTarget(target, HeadInfoItemType.ElemThunder, "e_" + (int)elemType, val, totalShowTime, yRatio,isMe);
                    break;
                case PropertyConst.hurt_ice_frost:
                    ShowTextByTarget(target, HeadInfoItemType.ElemIce, "e_" + (int)elemType, val, totalShowTime, yRatio, isMe);
                    break;
            }
        }

        /// <summary>
        /// Raises the start point by collider height * yRatio with no extra offset, and passes
        /// signBit -1, so HP and Attr types take their non-positive colors. The VO keeps the
        /// prefix, raw value and colorPrefix separately, which Update needs to rebuild a merged
        /// gold text. Returns null when the target has no BoxCollider.
        /// </summary>
        private HeadInfoItemVO ShowTextByTarget(ActionDisplay target, HeadInfoItemType type, string prefix, string val, float totalShowTime = 1f, float yRatio = 1f,bool isMe=false)
        {

            Vector3 startPosition = target.Position;
            if (target.BoxCollider == null)
            {
                return null;
            }
            startPosition.y += (target.BoxCollider.size.y) * yRatio;


            string colorPrefix = GetColorPrefix(target, type, -1, isMe);

            StringPlus colorStr = ConvertToColorStr(val, colorPrefix);

            var headInfoItemVO = new HeadInfoItemVO(prefix + colorStr, startPosition, 101, type, totalShowTime, 32, false, prefix, val, colorPrefix, -8);
            itemQueue.Enqueue(headInfoItemVO);
            return headInfoItemVO;
        }


        /// <summary>
        /// 掉落提示(文本型)
        /// </summary>
        public void ShowDropTextByTarget(ActionDisplay target, HeadInfoItemType type, string val,bool isMe=true)
        {
            // Gold and Exp get their own marker; any other type gets an empty prefix. Drop texts
            // last 0.75 seconds.
            string prefix = string.Empty;
            switch (type)
            {
                case HeadInfoItemType.Gold:
                    prefix = "t_1";
                    break;
                case HeadInfoItemType.Exp:
                    prefix = "t_2";
                    break;
            }

            ShowTextByTarget(target, type, prefix, val, 0.75f,isMe:isMe);
        }

        /// <summary>
        /// 转换为带颜色前缀的字符串
        /// </summary>
        /// <param name="val"></param>
        /// <param name="colorPrefix"></param>
        /// <returns></returns>
        private StringPlus ConvertToColorStr(string val, string colorPrefix)
        {
            // Puts colorPrefix before every character and drops spaces: "+1 2" with "2_" becomes
            // "2_+2_12_2".
            stb.Remove(0, stb.Length);

            int len = val.Length;
            for (int i = 0; i < len; i++)
            {
                char charVal = val[i];
                if (charVal.Equals(' '))
                    continue;

                stb.Append(colorPrefix);
                stb.Append(charVal);

            }
            return stb.ToString();
        }
        #endregion
        private string GetColorPrefix(ActionDisplay target, HeadInfoItemType type, int signBit,bool isMe=false)
        {

            // Player colors apply when the target is a RoleDisplay, and for Crit and HP isMe is
            // checked before this. Types with no case, and Attr with signBit 0, get an empty
            // prefix.
            bool isPlayer = target is RoleDisplay;
            string colorPrefix = string.Empty;
            switch (type)
            {
                //miss
                case HeadInfoItemType.Miss:
                    colorPrefix = GetColor(NumColor.Color_gray);
                    break;
                //增益或减益
                case HeadInfoItemType.Attr:
                    if (isPlayer)
                    {
                        if (signBit > 0)
                        {
                            colorPrefix = GetColor(NumColor.Color_Green);
                        }
                        else if (signBit < 0)
                        {
                            colorPrefix = GetColor(NumColor.Color_Red);
                        }
                    }
                    else
                    {
                        if (signBit > 0)
                        {
                            colorPrefix = GetColor(NumColor.Color_purple);
                        }
                        else if (signBit < 0)
                        {
                            colorPrefix = GetColor(NumColor.Color_gray);
                        }
                    }
                    break;
                //暴击
                case HeadInfoItemType.Crit:
                    if (isMe)
                    {
                        colorPrefix = GetColor(NumColor.Color_yellow);

                    }
                    else if (isPlayer)
                    {
                        colorPrefix = GetColor(NumColor.Color_Red);
                    }
                    else
                    {
                        colorPrefix = GetColor(NumColor.Color_gray);
                    }
                    break;

                case HeadInfoItemType.PetCrit:
                    colorPrefix = GetColor(NumColor.Color_pet_crit);
                    break;
                case HeadInfoItemType.Pet:
                    colorPrefix = GetColor(NumColor.Color_pet);
                    break;


                //生命
                case HeadInfoItemType.HP:
                    if (isMe)
                    {
                        // A gain (signBit > 0) is green for every target; a loss is gray for the
                        // local player and for targets that are not a RoleDisplay, red for other
                        // RoleDisplay targets.
                        colorPrefix = signBit > 0 ? GetColor(NumColor.Color_Green) : GetColor(NumColor.Color_gray);

                    }
                    else if (isPlayer)
                    {
                        colorPrefix = signBit > 0 ? GetColor(NumColor.Color_Green) : GetColor(NumColor.Color_Red);
                    }
                    else
                    {
                        colorPrefix = signBit > 0 ? GetColor(NumColor.Color_Green) : GetColor(NumColor.Color_gray);

                    }
                    break;
                //元素-火属性
                case HeadInfoItemType.ElemFire:
                    colorPrefix = GetColor(NumColor.Color_Red);
                    break;
                //元素-冰冻属性
                case HeadInfoItemType.ElemIce:

                    if (isPlayer)
                    {
                        colorPrefix = GetColor(NumColor.Color_Red);

                    }
                    else
                    {
                        colorPrefix = GetColor(NumColor.Color_blue);
                    }
                    break;
                //元素-雷属性
                case HeadInfoItemType.ElemThunder:

                    if (isPlayer)
                    {
                        colorPrefix = GetColor(NumColor.Color_Red);
                    }
                    else
                    {
                        colorPrefix = GetColor(NumColor.Color_purple);
                    }
                    break;
                //护盾
                case HeadInfoItemType.Shield:

                    if (isPlayer)
                    {
                        colorPrefix = GetColor(NumColor.Color_Green);

                    }
                    else
                    {
                        colorPrefix = GetColor(NumColor.Color_purple);
                    }
                    break;
                //法力
                case HeadInfoItemType.MP:
                    colorPrefix = GetColor(NumColor.Color_blue);
                    break;
                //金币
                case HeadInfoItemType.Gold:
                    colorPrefix = GetColor(NumColor.Color_yellow);
                    break;
                //经验
                case HeadInfoItemType.Exp:
                    colorPrefix = GetColor(NumColor.Color_Green);
                    break;
            }
            return colorPrefix;
        }

        public void Update()
        {
            // Drains at most once per 0.1 seconds of game time, and only when something is queued.
            if (itemQueue.Count == 0 || Time.time - time <= nextTime)
            {
                return;
            }
            time = Time.time;
            // During a scene change all pending texts are discarded.
            if (Singleton<MapMode>.Instance.IsChangingScene)
            {
                itemQueue.Clear();
                return;
            }

            // Drops the oldest entries until six remain, so a burst shows only the most recent
            // texts.
            while (itemQueue.Count > 6)
            {
                itemQueue.Dequeue();
            }

            // frameShowNum is 1, so one text is shown per drain.
            int i = Math.Min(frameShowNum, itemQueue.Count);
            while (--i > -1)
            {
                HeadInfoItemVO itemVO = itemQueue.Dequeue();
                var isGold = itemVO.type == HeadInfoItemType.Gold;
                // When the previous gold text is still active and of Gold type, both baseVals lose
                // their leading character and the numbers are added, so "+30" and "+20" become
                // "+50"; the old text is disposed and the new one shows the sum. int.Parse throws
                // if the remainder is not an integer.
                if (isGold && goldItem && goldItem.gameObject.activeSelf && goldItem.Type == HeadInfoItemType.Gold)
                {
                    var curGoldVal = int.Parse(itemVO.baseVal.Remove(0, 1));
                    curGoldVal += int.Parse(goldItem.baseVal.Remove(0, 1));
                    itemVO.baseVal = "+" + curGoldVal; 
                    var setVal = ConvertToColorStr(itemVO.baseVal, itemVO.colorPrefix);
                    itemVO.value = itemVO.prefix + setVal;
                    goldItem.Dispose();
                }
               
                var item = HeadInfoItemPool.Instance.GetInfoItem();
                item.SetValue(itemVO);

                // Remembered so the next gold drop can merge into it.
                if (isGold)
                {
                    goldItem = item;
                }
            }

        }

        /// <summary>
        /// Discards queued texts only; texts already on screen are untouched.
        /// </summary>
        public void Clear()
        {
            itemQueue.Clear();
        }
    }
}
