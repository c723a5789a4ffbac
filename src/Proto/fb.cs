/*
 * Four message classes each pair a static message code with a read method that fills one public
 * list by passing the stream to that element type's readLoop. Each code packs the two numbers from
 * the class name suffix into a high and a low byte.
 */
namespace Proto
{
    using PCustomDataType;
    using System.Collections.Generic;
    using System.IO;

    public class SmeltAppraiseInfoMsg_14_33 : BaseProto
    {
        public List<PEquipAppraiseList> list = new List<PEquipAppraiseList>();

        /// <summary>
        /// Static, so the code can be read without an instance; 0xe21 = 14 * 256 + 33.
        /// </summary>
        public static int getCode()
        {
            return 0xe21;
        }

        public void read(MemoryStream msdata)
        {
            // Element parsing is left to PEquipAppraiseList.readLoop.
            PEquipAppraiseList.readLoop(msdata, this.list);
        }
    }

    public class SmeltGetEquipInfoMsg_14_2 : BaseProto
    {
        public List<PEquipPos> info = new List<PEquipPos>();

        public static int getCode()
        {
            // 0xe02 = 14 * 256 + 2.
            return 0xe02;
        }

        public void read(MemoryStream msdata)
        {
            PEquipPos.readLoop(msdata, this.info);
        }
    }

    public class SmeltPolishAttrsMsg_14_10 : BaseProto
    {
        public List<PEquipAttrs> attrs = new List<PEquipAttrs>();

        public static int getCode()
        {
            // 0xe0a = 14 * 256 + 10.
            return 0xe0a;
        }

        public void read(MemoryStream msdata)
        {
            PEquipAttrs.readLoop(msdata, this.attrs);
        }
    }

    public class SmeltRefineAddRateMsg_14_35 : BaseProto
    {
        public List<PKeyValue> list = new List<PKeyValue>();

        public static int getCode()
        {
            // 0xe23 = 14 * 256 + 35.
            return 0xe23;
        }

        public void read(MemoryStream msdata)
        {
            PKeyValue.readLoop(msdata, this.list);
        }
    }
}
