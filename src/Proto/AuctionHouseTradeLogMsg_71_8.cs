/*
 * Decodes two trade-log lists from one stream, sales before purchases.
 */
using System.Collections.Generic;
using Proto;
using System.IO;
using PCustomDataType;


namespace Proto
{
    public class AuctionHouseTradeLogMsg_71_8
    {
        public List<PTradeLog> saleLog = new List<PTradeLog>();
        public List<PTradeLog> buyLog = new List<PTradeLog>();
        public static int getCode()
        {
            return 18184;
        }

        public  void read(MemoryStream msdata)
        {
            PTradeLog.readLoop(msdata, saleLog);
            // Must follow the sale read, since both consume the same stream in turn.
            PTradeLog.readLoop(msdata, buyLog);
        }
    }
}
