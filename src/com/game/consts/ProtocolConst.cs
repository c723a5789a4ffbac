/*
 * Defines integer module numbers 1 to 10 for the protocol, plus two extra names that reuse
 * existing values.
 */
namespace com.game.consts
{
    public class ProtocolConst
    {
        public const int MODULE_ONE              = 0x01;

        public const int MODULE_TWO              = 0x02;

        public const int MODULE_THREE            = 0x03;

        public const int MODULE_FOUR             = 0x04;

        public const int MODULE_FIVE             = 0x05;

        public const int MODULE_SIX              = 0x06;

        public const int MODULE_SEVEN            = 0x07;

        public const int MODULE_EIGHT            = 0x08;

        public const int MODULE_NINE             = 0x09;

        public const int MODULE_TEN             = 0x0A;

        //-----------兼容旧版升级协议号
        public const int MODULE_EIGHT_SIX = 0x06;

        public const int MODULE_EIGHT_SEVEN = 0x07;
        
       
    }
}
