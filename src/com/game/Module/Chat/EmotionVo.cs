/*
 * Pairs an emotion name with its local position, both set once by the constructor.
 */
using UnityEngine;

namespace Com.Game.Module.Chat 
{
    public class EmotionVo 
    {
	    public Vector3 loacalPos;
	    public string emoName;
        public EmotionVo(Vector3 Pos,string Name)
        {
            loacalPos = Pos;
            emoName = Name;
        }
    }
}
