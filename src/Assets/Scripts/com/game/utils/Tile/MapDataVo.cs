/*
 * Holds one map's parsed data (size, tile and jump tables, elements, transfers, barriers and jump
 * routes) and offers lookups over it. Most lookups scan an array in order and return the first
 * match or null. The transfer lookups read each transfer's config through BaseDataMgr and choose
 * by its type. getMonstersInMap reads monster config so that it counts only must-kill monsters.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.game.data;
using com.game.manager;
using MonsterData = com.game.data.SysMonsterVo;

namespace Assets.Scripts.com.game.utils.Tile
{
    [Serializable]
    public class MapDataVo
    {
        public int map_id;
        public string name;
        public UInt32 imageLinkId;
        public int tileRow;
        public int tileCol;
        public int offsetX;//纹理为  128  *  73
        public int offsetY;

        public int width;
        public int height;

        public byte[,] tiles;
        public Dictionary<UInt32, List<UInt32>> jumpTiles;
        public MapElementVo[] elements;
        public MapTransferVo[] transfers;

        public MapElementVo[] barriers;
        /// <summary>
        /// First-point key, then last-point key, then the route, as MapRead fills it; Grid offers
        /// the inner keys as fly links.
        /// </summary>
        public Dictionary<UInt32, Dictionary<UInt32,MapJumpVo>> jumpNodes;
        public MapDataVo()
        {

        }


        /// <summary>
        /// Matches itemType 1 (PLAYGROUND) with id 10000 (BackGroundTypeConst.START_POINT).
        /// </summary>
        public MapElementVo getStartPointVo()
        {
            foreach (MapElementVo vo in this.elements)
            {
                if (vo.itemType == 1 && vo.id==10000)
                {
                    return vo;
                }
            }
            return null;
        }

        /// <summary>
        /// Measures 3D distance from position to each monster element's (x, 0, z); returns
        /// Vector3.zero when the map has no monster element.
        /// </summary>
        public Vector3 GetNearestMonsterPosition(Vector3 position)
        {
            float dis = System.Single.MaxValue;
            Vector3 point =  Vector3.zero;
            for(int i=0;i<elements.Length;++i){
                if(elements[i].itemType == ItemTypeConstant.MONSTER){
                    Vector3 vec = new Vector3(elements[i].x,0,elements[i].z);
                    float distance = Vector3.Distance(position,vec);
                    if( distance<dis){
                        point = vec;
                        dis = distance;
                        
                    }
                }
            }
            return point;
        }


        /// <summary>
        /// Skips monsters whose config is not must_kill; with isExceptMyGroup, camp 1 is also
        /// skipped. Three monsters, two must_kill and one of those in camp 1, give 1 with the flag
        /// and 2 without.
        /// </summary>
        public int getMonstersInMap(bool isExceptMyGroup)
        {
            int size = 0;
            for (int i = 0; i < elements.Length; ++i )
            {
                if (elements[i].itemType == ItemTypeConstant.MONSTER)
                {
                    MonsterData data = BaseDataMgr.instance.GetDataById<MonsterData>((uint)elements[i].id);
                    if (data.must_kill == false)
                        continue;
                    if (isExceptMyGroup)
                    {
                        if (data.camp != 1)
                        {
                            size++;
                        }
                    }
                    else
                    {
                        size++;
                    }
                }
            }
            return size;

        }

        public MapElementVo getEndPointVo()
        {
            foreach (MapElementVo vo in this.elements)
            {
                if (vo.itemType == 1 && vo.id==10001)
                {
                    return vo;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns null, not an empty list, when no element has the background type.
        /// </summary>
        public List<MapElementVo> getMapBackGroundVos()
        {
            List<MapElementVo> result = null;
            foreach (MapElementVo vo in this.elements)
            {
                if (vo.itemType == ItemTypeConstant.BACKGROUD)
                {
                    if (result == null)
                    {
                        result = new List<MapElementVo>();
                    }
                    result.Add(vo);
                }
            }
            return result;
        }

        /// <summary>
        /// Picks the first transfer whose config type is 1; transfers without a config entry are
        /// passed over.
        /// </summary>
        public MapTransferVo getCopyPointVo()
        {
            if (this.transfers == null || this.transfers.Length <= 0)
            {
                return null;
            }
            for (int i = 0; i < this.transfers.Length;++i){
                SysTransPosVo vo = BaseDataMgr.instance.GetDataById<SysTransPosVo>((uint)transfers[i].id);

                if (vo!=null && vo.type == 1)
                {
                    return transfers[i];
                }
            }
            return null;

        }
        /// <summary>
        /// Same scan as getCopyPointVo but for config type 2.
        /// </summary>
        public MapTransferVo getTransPointVo()
        {
            if (this.transfers == null || this.transfers.Length <= 0)
            {
                return null;
            }
            for(int i=0;i<this.transfers.Length;++i){
                SysTransPosVo vo = BaseDataMgr.instance.GetDataById<SysTransPosVo>((uint)transfers[i].id);

                if (vo != null && vo.type == 2)
                {
                    return transfers[i];
                }
            }
            return null;
        }
        public MapTransferVo getTransferVoById(int id)
        {
            if (this.transfers == null || this.transfers.Length <= 0)
            {
                return null;
            }
            for (int i = 0; i < this.transfers.Length;++i){
                if(transfers[i].id == id){
                    return transfers[i] ;
                }
            }
            return null;
        }

        /// <summary>
        /// itemType 3 is ItemTypeConstant.BORN_POINT.
        /// </summary>
        public MapElementVo getBornPointVo()
        {
            foreach (MapElementVo vo in this.elements)
            {
                if (vo.itemType == 3)
                {
                    return vo;
                }
            }
            return null;
        }
    }

    [Serializable]
    public class MapElementVo
    {
        public int id;//配置id
        public int tx;
        public int ty;
        /// <summary>
        /// World position from the file's integer thousandths.
        /// </summary>
        public float x;
        public float z;
        public int itemType;//ItemType

        public string avatarId;
        public int monsterGroup;
        public int monsterBarrierGroup;

		/// <summary>
		/// The open and barrier points are world coordinates of tile centres, set only on entries
		/// in MapDataVo.barriers; openPtDistance is their distance in the XZ plane.
		/// </summary>
		public float openPtX;
		public float openPtZ;
		public float openEndPtX;
		public float openEndPtZ;
        public float openPtDistance;
		public float barrierPt1X;
		public float barrierPt1Z;
		public float barrierPt2X;
		public float barrierPt2Z;
        /// <summary>
        /// Parallel arrays of blocked tile coordinates with the same length.
        /// </summary>
        public int[] barriersX;
        public int[] barriersZ;

        public MapElementVo()
        {

        }
    }




}
