/*
 * Checks the loaded config tables against known rows: items, composite relations, maps, error
 * codes, map layouts and the tables looked up by two keys. The constructor calls Init before each
 * test, so the data is in place before any lookup. The different lookup paths (GetDataById,
 * getGoodsVo, GetItem and GetTable) hand back the very same objects, which the Same asserts prove.
 * An id with no row gives null.
 */
using System.Collections.Generic;
using Assets.Scripts.com.game.utils.Tile;
using com.game.data;
using com.game.manager;
using Xunit;

namespace Game.Tests.Config
{
    // Reads the shipped config blob (src/Assets/Resources/config.bytes, made from data/config.txt)
    // through the load the start calls.
    [Collection("AppNet")]
    public class BaseDataMgrTests
    {
        public BaseDataMgrTests()
        {
            BaseDataMgr.instance.Init();
        }

        [Fact]
        public void LoadsTheShippedFile()
        {
            Assert.True(BaseDataMgr.instance.inited);

            SysItemVo item = BaseDataMgr.instance.GetDataById<SysItemVo>(100001);
            Assert.NotNull(item);
            Assert.Equal(100001, item.id);
            Assert.Equal("Small potion", item.name);
            Assert.Equal(99, item.max_stack);
            Assert.True(item.can_use);
            Assert.Same(item, BaseDataMgr.instance.getGoodsVo(100001));

            List<SysItemVo> items = BaseDataMgr.instance.GetDataListByType<SysItemVo>();
            // The rows in the file's order, the two potions first.
            Assert.Equal(new[] { 100001, 100002 }, items.ConvertAll(o => o.id).GetRange(0, 2).ToArray());
            // GetItem finds the row by a predicate. This formula string matches the second potion,
            // and the result is the same object as the one in the list.
            Assert.Same(items[1], BaseDataMgr.instance.GetItem<SysItemVo>(o => o.formula == "[100001,3,20]"));
            // The relation maps 100001 to 100002, which is the item whose formula lists 100001.
            Assert.Equal(100002u, BaseDataMgr.instance.getCompositeRelations()[100001]);

            Assert.Equal("Main city", BaseDataMgr.instance.GetMapVo(10000).name);
            Assert.Equal("[[99999,0,0]]", BaseDataMgr.instance.GetMapVo(99999).resource);
            Assert.Equal("The server is full", BaseDataMgr.instance.GetErrorCodeVo(3).desc);
            Assert.Same(BaseDataMgr.instance.GetTable("SysItemVo"), BaseDataMgr.instance.GetDicByType<SysItemVo>());
        }

        [Fact]
        public void MapLayoutOfTheFirstMap()
        {
            MapDataVo map = BaseDataMgr.instance.GetMapDataVo(99999);
            Assert.NotNull(map);
            Assert.Equal("99999", map.name);
            // The tile grid is 10 long on its first axis, tile (5,5) holds 1, and the start point
            // is at tx 5.
            Assert.Equal(10, map.tiles.GetLength(0));
            Assert.Equal(1, map.tiles[5, 5]);
            Assert.Equal(5, map.getStartPointVo().tx);
            // A map id with no layout gives null rather than throwing.
            Assert.Null(BaseDataMgr.instance.GetMapDataVo(12345));
        }

        [Fact]
        public void TwoKeyLookupPacksKey1Times100PlusKey2()
        {
            // The two keys are packed as key1 * 100 + key2, so (3, 13) looks up 313 and (5, 3)
            // below looks up 503.
            SysVipDroitVo droit = BaseDataMgr.instance.GetDataById<SysVipDroitVo>(3, 13);
            Assert.NotNull(droit);
            Assert.Equal(3, droit.vip);
            Assert.Equal(13, droit.type);
            Assert.Equal("2", droit.value);
            Assert.Same(droit, BaseDataMgr.instance.GetGrowFreeTime(3, 13));
            Assert.Equal(3, BaseDataMgr.instance.GetVIPLowestGrade(13));

            SysFightPointTitleVo title = BaseDataMgr.instance.GetDataById<SysFightPointTitleVo>(5, 3);
            Assert.NotNull(title);
            Assert.Equal(5u, title.level);
            Assert.Equal(3u, title.grade);
        }

        [Fact]
        public void AbsentIdIsNull()
        {
            Assert.Null(BaseDataMgr.instance.GetDataById<SysItemVo>(999999));
            // (3, 14) packs to 314, and no row has that id.
            Assert.Null(BaseDataMgr.instance.GetDataById<SysVipDroitVo>(3, 14));
            Assert.Null(BaseDataMgr.instance.GetErrorCodeVo(65000));
            // Item drops for id 1 and a suit predicate that matches nothing also give null.
            Assert.Null(BaseDataMgr.instance.GetDropItems(1));
            Assert.Null(BaseDataMgr.instance.GetItem<SysSuit>(o => o.goods1 == 999999));
        }
    }
}
