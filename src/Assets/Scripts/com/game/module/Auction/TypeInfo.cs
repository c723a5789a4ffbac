/*
 * Plain data holders for auction category filters: TypeInfo pairs a type id with its name, and
 * ScreeningInfo groups a type and sub-type with a list of TypeInfo entries.
 */
using System.Collections.Generic;
namespace Assets.Scripts.com.game.module.Auction
{
    public class TypeInfo
    {
        public TypeInfo(uint type,string name)
        {
            this.type = type;
            type_name = name;
        }
        public uint type;
        public string type_name;
    }

    public class ScreeningInfo
    {
        public ScreeningInfo(uint type, uint SubType,List<TypeInfo> list)
        {
            this.type = type;
            this.SubType = SubType;
            this.list = list;
        }
        public uint type;
        public uint SubType;

        public List<TypeInfo> list;

        private byte filter;

        public string type_name;
    }
}
