/*
 * Parses packed binary map data into a dictionary of three tables: "map" (map id to MapDataVo),
 * "tile" (tile-set id to byte grid) and "jumpTile" (tile-set id to jump table). The stream is read
 * strictly in order through proto_util: first a counted block of tile sets, then a counted block
 * of maps whose elements, transfers, barriers and jump routes follow one another. Each read has to
 * match the layout exactly, or every later field shifts. This method does not put the byte grids
 * or jump tables into the MapDataVo objects.
 */
using Proto;

using System;
using System.IO;

using System.Collections.Generic;
using UnityEngine;
namespace Assets.Scripts.com.game.utils.Tile
{
    public class MapRead
    {
        public static Dictionary<string, object> Read(byte[] data)
        {
            // Copies the bytes into a new stream and rewinds it so reading starts at the first
            // byte.
            MemoryStream mainStream = new MemoryStream();

            mainStream.Write(data, 0, data.Length);
            mainStream.Position = 0;
            Dictionary<string, object> result = new Dictionary<string, object>();
            Dictionary<UInt32, byte[,]> tileDictionary = new Dictionary<UInt32, byte[,]>();
            Dictionary<UInt32, Dictionary<UInt32, List<UInt32>>> jumpTileDictionary = new Dictionary<UInt32, Dictionary<UInt32, List<UInt32>>>();
            Dictionary<UInt32, MapDataVo> dictionary = new Dictionary<UInt32, MapDataVo>();
            result.Add("map", dictionary);
            result.Add("tile", tileDictionary);
            result.Add("jumpTile", jumpTileDictionary);

            // Each tile set is a uint id, a ushort column count and a ushort row count, followed
            // by rows × columns bytes read row by row into tileData[row, column].
            UInt16 tileSize = proto_util.readUShort(mainStream);
            for (int i = 0; i < tileSize; ++i)
            {

                UInt32 id = proto_util.readUInt(mainStream);
                UInt16 colSize = proto_util.readUShort(mainStream);
                UInt16 rowSize = proto_util.readUShort(mainStream);
                byte[,] tileData = new byte[rowSize, colSize];
                for (int j = 0; j < rowSize; ++j)
                {
                    for (int k = 0; k < colSize; ++k)
                    {
                        tileData[j, k] = proto_util.readUByte(mainStream);
                    }
                }
                tileDictionary.Add(id, tileData);

                // A uint count of jump entries follows, each a uint key, a byte length and that
                // many uints. The table is stored only when the count is non-zero, and a repeated
                // key or tile-set id makes Dictionary.Add throw.
                UInt32 jumpTileSize = proto_util.readUInt(mainStream);
                if (jumpTileSize > 0)
                {
                    Dictionary<UInt32, List<UInt32>> jumpTileList = new Dictionary<UInt32, List<UInt32>>();
                    for (int j = 0; j < jumpTileSize; ++j)
                    {
                        UInt32 key = proto_util.readUInt(mainStream);
                        int size = proto_util.readUByte(mainStream);
                        List<UInt32> valueList = new List<UInt32>();
                        jumpTileList.Add(key, valueList);
                        for (int k = 0; k < size; ++k)
                        {
                            valueList.Add(proto_util.readUInt(mainStream));
                        }
                    }
                    jumpTileDictionary.Add(id, jumpTileList);
                }
            }

            // Map block: a ushort count, then per map a header of id, name, image link, tile row
            // and column counts, offsets and size.
            tileSize = proto_util.readUShort(mainStream);
            for (int i = 0; i < tileSize; ++i)
            {
                MapDataVo vo = new MapDataVo();
                vo.map_id = proto_util.readInt(mainStream);
                vo.name = proto_util.readString(mainStream);
                vo.imageLinkId = proto_util.readUInt(mainStream);
                vo.tileRow = proto_util.readInt(mainStream);
                vo.tileCol = proto_util.readInt(mainStream);
                vo.offsetX = proto_util.readInt(mainStream);//纹理为128*73的倍数
                vo.offsetY = proto_util.readInt(mainStream);//纹理为128*73的倍数
                vo.width = proto_util.readInt(mainStream);
                vo.height = proto_util.readInt(mainStream);

                // Elements: a ushort count, then per element its config id, tile coordinates,
                // world x and z, type, avatar and monster group.
                UInt16 mapElementSize = proto_util.readUShort(mainStream);
                vo.elements = new MapElementVo[mapElementSize];
                for (int j = 0; j < mapElementSize; ++j)
                {
                    MapElementVo mapElement = new MapElementVo();
                    vo.elements[j] = mapElement;
                    mapElement.id = proto_util.readInt(mainStream);//配置id
                    mapElement.tx = proto_util.readInt(mainStream);
                    mapElement.ty = proto_util.readInt(mainStream);
                    // Positions are stored as integer thousandths, so 12500 becomes 12.5.
                    mapElement.x = proto_util.readInt(mainStream) * 0.001f;
                    mapElement.z = proto_util.readInt(mainStream) * 0.001f;
                    mapElement.itemType = proto_util.readInt(mainStream);//ItemType
                    mapElement.avatarId = proto_util.readString(mainStream);
                    mapElement.monsterGroup = proto_util.readInt(mainStream);
                }

                // Transfers follow the same way; the element and transfer arrays are created even
                // when their count is 0.
                mapElementSize = proto_util.readUShort(mainStream);
                vo.transfers = new MapTransferVo[mapElementSize];
                for (int j = 0; j < mapElementSize; ++j)
                {
                    MapTransferVo mapElement = new MapTransferVo();
                    vo.transfers[j] = mapElement;
                    mapElement.id = proto_util.readInt(mainStream);//配置id
                    mapElement.tx = proto_util.readInt(mainStream);
                    mapElement.ty = proto_util.readInt(mainStream);
                    mapElement.x = proto_util.readInt(mainStream) * 0.001f;
                    mapElement.y = proto_util.readInt(mainStream) * 0.001f;
                    mapElement.tar_Map = proto_util.readInt(mainStream);
                    mapElement.tar_tx = proto_util.readInt(mainStream);
                    mapElement.tar_ty = proto_util.readInt(mainStream);
                    mapElement.tar_x = proto_util.readInt(mainStream) * 0.001f;
                    mapElement.tar_z = proto_util.readInt(mainStream) * 0.001f;
                    mapElement.hw = proto_util.readInt(mainStream);
                    mapElement.yl = proto_util.readInt(mainStream);
                    mapElement.wl = proto_util.readInt(mainStream);
                    mapElement.minLevel = proto_util.readInt(mainStream);
                    mapElement.maxLevel = proto_util.readInt(mainStream);
                    mapElement.avatarId = proto_util.readString(mainStream);
                }


                // Barriers are allocated only for a non-zero count, otherwise vo.barriers stays
                // null; each entry fills only the barrier fields of MapElementVo.
                mapElementSize = proto_util.readUShort(mainStream);
                if (mapElementSize > 0)
                {
                    vo.barriers = new MapElementVo[mapElementSize];
                    for (int j = 0; j < mapElementSize; ++j)
                    {
                        vo.barriers[j] = new MapElementVo();
                        vo.barriers[j].monsterBarrierGroup = proto_util.readInt(mainStream);//阻挡组
                        // Tile indices become world units at the tile centre, (tile + 0.5) × 0.2,
                        // so tile 10 gives 2.1.
                        vo.barriers[j].openPtX = (proto_util.readInt(mainStream) + 0.5f) * 0.2f;
                        vo.barriers[j].openPtZ = (proto_util.readInt(mainStream)+0.5f)*0.2f;
                        vo.barriers[j].openEndPtX = (proto_util.readInt(mainStream) + 0.5f) * 0.2f;
                        vo.barriers[j].openEndPtZ = (proto_util.readInt(mainStream) + 0.5f) * 0.2f;
                        vo.barriers[j].openPtDistance = Vector3.Distance(new Vector3(vo.barriers[j].openPtX, 0, vo.barriers[j].openPtZ)
                            , new Vector3(vo.barriers[j].openEndPtX, 0, vo.barriers[j].openEndPtZ));
                        vo.barriers[j].barrierPt1X = (proto_util.readInt(mainStream) + 0.5f) * 0.2f;
                        vo.barriers[j].barrierPt1Z = (proto_util.readInt(mainStream) + 0.5f) * 0.2f;
                        vo.barriers[j].barrierPt2X = (proto_util.readInt(mainStream) + 0.5f) * 0.2f;
                        vo.barriers[j].barrierPt2Z = (proto_util.readInt(mainStream) + 0.5f) * 0.2f;
                        // An int count of blocked tiles follows, each an x then a z int, stored at
                        // matching positions in barriersX and barriersZ.
                        int tileCount = proto_util.readInt(mainStream);
                        vo.barriers[j].barriersX = new int[tileCount];
                        vo.barriers[j].barriersZ = new int[tileCount];
                        for(int k=0;k<tileCount;++k){
                            vo.barriers[j].barriersX[k] = proto_util.readInt(mainStream);
                            vo.barriers[j].barriersZ[k] = proto_util.readInt(mainStream);
                        }
                    }
                }

                // Jump routes: a ushort count, then per route a byte point count and, per point,
                // int x, int y and a byte appended to nodes as one triple.
                mapElementSize = proto_util.readUShort(mainStream);
                if (mapElementSize > 0)
                {
                    Dictionary<UInt32, Dictionary<UInt32, MapJumpVo>> jumps = new Dictionary<UInt32, Dictionary<UInt32,MapJumpVo>>();
                    vo.jumpNodes = jumps;
                    for (int j = 0; j < mapElementSize; ++j)
                    {
                        MapJumpVo jumpVo = new MapJumpVo();
                        int jumpPointCount = proto_util.readUByte(mainStream);
                        for (int m = 0; m < jumpPointCount; ++m)
                        {
                            jumpVo.nodes.Add(proto_util.readInt(mainStream));
                            jumpVo.nodes.Add(proto_util.readInt(mainStream));
                            jumpVo.nodes.Add(proto_util.readUByte(mainStream));
                        }
                        // Groups routes by first-point key, then by last-point key; a later route
                        // with the same pair replaces the earlier one, and jumpNodes stays null
                        // when there are none.
                        UInt32 firstpt = jumpVo.FirstKey;
                        UInt32 lastpt = jumpVo.LastKey;
                        if (!jumps.ContainsKey(firstpt))
                        {
                            jumps[firstpt] = new Dictionary<uint, MapJumpVo>();
                        }
                        jumps[firstpt][lastpt] = jumpVo;
                    }
                }
                // A repeated map id makes Dictionary.Add throw.
                dictionary.Add((UInt32)vo.map_id, vo);
            }
            return result;
        }
    }
}
